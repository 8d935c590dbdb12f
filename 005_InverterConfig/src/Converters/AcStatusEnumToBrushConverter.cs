/*
 * Maps an ACStatus value to a brush for an LED-style indicator: Ok is green, OkWaiting is yellow,
 * the four voltage and frequency fault states are red, and any other value is transparent. A new
 * SolidColorBrush is built on every call, and the binding can only run one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using InverterConfig.Constants;
using InverterConfig.Enums;

namespace InverterConfig.Converters
{
    //retuns color
    internal class AcStatusEnumToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing a null value throws NullReferenceException, and a boxed value of another
            // type throws InvalidCastException.
            var acStatus = (ACStatus)value; // may throw exception
            switch (acStatus)
            {
                case ACStatus.Ok:
                    return new SolidColorBrush(LedColors.GreenLed);
                case ACStatus.OkWaiting:
                    return new SolidColorBrush(LedColors.YellowLed);
                case ACStatus.UnderVoltage:
                    return new SolidColorBrush(LedColors.RedLed);
                case ACStatus.OverVoltage:
                    return new SolidColorBrush(LedColors.RedLed);
                case ACStatus.UnderFrequency:
                    return new SolidColorBrush(LedColors.RedLed);
                case ACStatus.OverFrequency:
                    return new SolidColorBrush(LedColors.RedLed);
            }
            // Reached for any ACStatus member not listed above, including undefined numeric
            // values.
            return new SolidColorBrush(LedColors.TransparentLed);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so a TwoWay binding fails when the target pushes a value back.
            throw new NotImplementedException();
        }
    }
}
