using System;
using System.Globalization;
using System.Windows.Data;

namespace InverterConfig.Converters
{
    /// <summary>
    /// Treats a numeric value as a bool, where zero is false and non-zero is true. A bool
    /// ConverterParameter that is true inverts the result in both directions. ConvertBack turns the
    /// bool back into 1.0 or 0.0.
    /// </summary>
    class DoubleToBoolConverter : ConverterBase, IValueConverter
    {
        #region IValueConverter Members
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool negation = false;
            bool result = false;
            if (parameter != null)
            {
                try
                {
                    // Accepts a bool or the strings "True"/"False". Anything unparseable, such as
                    // "x", throws, and the empty catch leaves negation false.
                    negation = System.Convert.ToBoolean(parameter);
                }
                catch { }
            }

            // System.Convert.ToBoolean returns false for a null value, so a null source displays
            // as false unless negated.
            result = System.Convert.ToBoolean(value);
            if (negation) { result = !result; }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool negation = false;

            if (value == null)
            {
                // A null target value is passed back as null instead of a number.
                return null;
            }

            if (parameter != null)
            {
                try
                {
                    negation = System.Convert.ToBoolean(parameter);
                }
                catch { }
            }

            bool doubleValue = (bool)value;
            if (negation) { doubleValue = !doubleValue; }
            // true becomes 1.0 and false becomes 0.0. With negation, a checked target writes 0.0.
            return System.Convert.ToDouble(doubleValue);
        }
        #endregion
    }
}
