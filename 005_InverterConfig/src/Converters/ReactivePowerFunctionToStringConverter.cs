/*
 * Displays an enum value as localized text taken from the ReactivePowerSettingsWindow resources
 * through EnumsLocalizer. ConvertBack parses the text back to the enum's int value, using the Type
 * given as ConverterParameter, and returns -1 without one.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Core.Utils;
using InverterConfig.Resources;

namespace InverterConfig.Converters
{
    //Enum value to LocalizedString
    internal class ReactivePowerFunctionToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var val = (Enum)value; // may throw exception
            return
                InverterConfig.Core.Utils.EnumsLocalizer.GetDisplayName(
                    val,
                    typeof(ReactivePowerSettingsWindow));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = -1;
            if (parameter is Type) // enums need type to be compared
            {
                // Text that names no member or number of the given enum throws, and the (int)
                // unboxing needs an int-based enum.
                retVal = (int)Enum.Parse(parameter as Type, value.ToString());
                return retVal;
            }
            return retVal;
        }
    }
}
