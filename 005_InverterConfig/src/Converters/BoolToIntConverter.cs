/*
 * Binds a checkbox to an int field by comparing it with an integer given as the
 * ConverterParameter. ConvertBack returns that integer when checked and its complement to 1 when
 * unchecked, so the pair behaves as a 0/1 toggle.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace InverterConfig.Converters
{
    /// <summary>
    /// Converter for binding a checkbox to an int
    /// 0 is "unchecked" by default
    /// </summary>
    public class BoolToIntConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int v = (int)value;
            // The parameter is required; a null parameter throws on ToString and a non-integer
            // text throws FormatException.
            int pr = int.Parse(parameter.ToString(), CultureInfo.CurrentCulture);
            return (v == pr);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isChecked = (bool)value;
            int pr = int.Parse(parameter.ToString(), CultureInfo.CurrentCulture);
            // With parameter "1", checked gives 1 and unchecked gives 0; with parameter "0",
            // checked gives 0 and unchecked gives 1.
            return isChecked ? pr : 1 - pr;
        }
    }
}
