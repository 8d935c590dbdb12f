/*
 * Localizes an enum value for display, choosing the resource set by the Type passed as
 * ConverterParameter. InverterState uses the InverterStates resources, and every other type uses
 * the DcAcTemperatureStatus resources. ConvertBack parses text back to the enum's int value, or
 * returns -1 without a Type parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Utils;

namespace InverterConfig.Converters
{
    public class EnumToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum val = null;

            val = (Enum)value;
            // The parameter is required here: if it is null or not a Type, the as-cast yields null
            // and calling Equals on it throws NullReferenceException.
            return (parameter as Type).Equals(typeof(InverterState))
                ? InverterConfig.Core.Utils.EnumsLocalizer.GetDisplayName(val,
                    typeof(InverterConfig.Resources.InverterStates))
                : InverterConfig.Core.Utils.EnumsLocalizer.GetDisplayName(val,
                    typeof(InverterConfig.Resources.DcAcTemperatureStatus));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var retVal = -1;
            if (parameter is Type) // enums need type to be compared
            {
                // Parses the member name or number and unboxes it as int, which requires an
                // int-based enum.
                retVal = (int)Enum.Parse(parameter as Type, value.ToString());
                return retVal;
            }
            return retVal;
        }
    }
}
