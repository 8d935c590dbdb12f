/*
 * Turns a stored integer into a localized enum description, using the enum Type given as
 * ConverterParameter. InverterState values use the InverterStates resources, and all other enums
 * use the DcAcTemperatureStatus resources. ConvertBack parses the text back to an int, returning
 * -1 when no Type is supplied.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Utils;

namespace InverterConfig.Converters
{
    /// <summary>
    /// For reminding the warning light
    /// </summary>
    public class IntToEnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum val = null;
            if (parameter is Type) // enums need type to be compared
            {
                // may throw exception
                val = (Enum)Enum.Parse(parameter as Type, value.ToString());
            }

            // Without a Type parameter, val stays null and this as-cast also yields null, so
            // Equals throws NullReferenceException.
            return (parameter as Type).Equals(typeof(InverterState))
                ? EnumsLocalizer.GetDisplayName(val,
                    typeof(InverterConfig.Resources.InverterStates))
                : EnumsLocalizer.GetDisplayName(val,
                    typeof(InverterConfig.Resources.DcAcTemperatureStatus));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = -1;
            if (parameter is Type) // enums need type to be compared
            {
                // The (int) unboxing only works for enums whose underlying type is int.
                retVal = (int)Enum.Parse(parameter as Type, value.ToString());
                return retVal;
            }
            return retVal;
        }
    }
}
