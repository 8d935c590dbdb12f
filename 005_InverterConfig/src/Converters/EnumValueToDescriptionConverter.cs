/*
 * Supplies enum-to-string conversion for TypeConverter users. The text comes from the member's
 * LocalizedDescriptionAttribute, falling back to the member name.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace InverterConfig.Converters
{
    /// <summary>
    /// Converter EnumValues To {Value: Description} defined in Attributes
    /// </summary>
    public class EnumValueToDescriptionConverter : EnumConverter
    {
        public EnumValueToDescriptionConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Non-string targets go to the base EnumConverter through the overload without context
            // and culture.
            if (destinationType != typeof(string))
                return base.ConvertTo(value, destinationType);
            if (value == null)
                return String.Empty;

            // Finds the enum member by its name. A flags combination renders as "A, B", which
            // matches no field, so it returns empty.
            var fi = value.GetType().GetField(value.ToString());
            if (fi == null)
                return String.Empty;

            var attributes = (LocalizedDescriptionAttribute[])fi.GetCustomAttributes(typeof(LocalizedDescriptionAttribute), false);

            // The member name is used when the attribute is absent or its Description is null or
            // empty.
            return ((attributes.Length > 0) && (!String.IsNullOrEmpty(attributes[0].Description))) ? attributes[0].Description : value.ToString();
        }
    }
}
