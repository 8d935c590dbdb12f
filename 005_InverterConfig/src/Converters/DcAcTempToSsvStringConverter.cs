/*
 * Displays an enum value as localized text, looking up the display name through EnumsLocalizer in
 * the StateStatus resources. ConvertBack parses the displayed name back into the enum's integer
 * value. That only works when the ConverterParameter is the enum Type; otherwise it returns -1.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Resources;
using InverterConfig.Core.Utils;

namespace InverterConfig.Converters
{
    //Enum value to LocalizedString
    class DcAcTempToSsvStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum val = (Enum)value; // may throw exception
            return
                            InverterConfig.Core.Utils.EnumsLocalizer.GetDisplayName(
                                val,
                                typeof(StateStatus));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int retVal = -1;
            if (parameter is Type) // enums need type to be compared
            {
                // Enum.Parse needs the text to be a member name or number; the (int) unboxing
                // succeeds only for enums whose underlying type is int.
                retVal = (int)Enum.Parse(parameter as Type, value.ToString());
                return retVal;
            }
            // -1 is returned whenever no enum Type was supplied as the parameter.
            return retVal;
        }
    }
}
