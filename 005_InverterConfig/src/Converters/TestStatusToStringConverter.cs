/*
 * Maps a TestStatus to its localized text from the SelftestWindow resources for Running, Passed
 * and Failed. Any other value gives null, and changes on the target side are never written back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using InverterConfig.Core.Enums;
using InverterConfig.Resources;

namespace InverterConfig.Converters
{
    [ValueConversion(typeof(TestStatus), typeof(String))]
    public class TestStatusToStringConverter : ConverterBase, IValueConverter
    {
        public TestStatusToStringConverter() { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing a null value throws NullReferenceException.
            var statusIn = (TestStatus)value;

            String statusOut = null;
            switch (statusIn)
            {
                case TestStatus.Running:
                    statusOut = SelftestWindow.Running;
                    break;

                case TestStatus.Passed:
                    statusOut = SelftestWindow.Passed;
                    break;

                case TestStatus.Failed:
                    statusOut = SelftestWindow.Failed;
                    break;
            }

            // Stays null for any TestStatus other than the three cases above.
            return statusOut;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // DoNothing tells WPF to skip updating the source.
            return Binding.DoNothing;
        }
    }
}
