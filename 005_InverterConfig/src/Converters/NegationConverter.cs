/*
 * Inverts a bool in both directions and can be used inline in XAML through ConverterBase.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace InverterConfig.Converters
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class NegationConverter : ConverterBase, IValueConverter
    {
        public NegationConverter() { }

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null source is read as false, so it displays as true.
            var val = value == null ? false : (bool)value;
            return !val;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Unlike Convert, a null target value throws here, because a null cannot be unboxed to
            // bool.
            var val = (bool)value;
            return !val;
        }
    }
}
