/*
 * Renders an enum value as localized text from the ActiveDeratingFunction resources through
 * EnumsLocalizer. ConvertBack reverses it by parsing the text with the enum Type given as
 * ConverterParameter and returning the int value, or -1 when no Type is supplied.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Core.Utils;
using InverterConfig.Resources;

namespace InverterConfig.Converters
{
    internal class DeratingFunctionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (Enum)value; // may throw exception
            return
                InverterConfig.Core.Utils.EnumsLocalizer.GetDisplayName(val,
                    typeof(ActiveDeratingFunction));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = -1;
            if (parameter is Type) // enums need type to be compared
            {
                // Throws on text that is not a member name or number of the given enum, and the
                // (int) unboxing requires an int-based enum.
                retVal = (int)Enum.Parse(parameter as Type, value.ToString());
                return retVal;
            }
            return retVal;
        }
    }
}
