/*
 * Turns a bool into Visibility: true always gives Visible, and false gives the Visibility passed
 * as ConverterParameter, or Collapsed when none is given. A parameter that cannot be cast is
 * logged and ignored. Deriving from ConverterBase lets XAML use it inline as a markup extension.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using log4net;

namespace InverterConfig.Converters
{
    [ValueConversion(typeof(Boolean), typeof(Visibility))]
    public class BoolToVisibilityConverter : ConverterBase, IValueConverter
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // convert from bool to visibility
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool boolVal = (bool)value;
            //if parameter is null => default parameter  is collpased
            Visibility visibility = Visibility.Collapsed;
            try
            {
                if (parameter != null)
                {
                    // A ConverterParameter written as plain text in XAML arrives as a string such
                    // as "Hidden", so this cast throws. The catch below then logs it and keeps
                    // Collapsed.
                    visibility = (Visibility)parameter;
                }
            }
            catch (Exception e)
            {
                Log.Error("BoolToVisibilityConverter: Error while converting", e);
            }

            // The parameter only affects the false case.
            return boolVal ? Visibility.Visible : visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DoNothing makes WPF skip the source update, so changes on the target side never flow
            // back.
            return System.Windows.Data.Binding.DoNothing;
        }

        public BoolToVisibilityConverter() { }
    }
}
