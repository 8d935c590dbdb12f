/*
 * Produces the user-facing compatibility message for a DeviceCompatibility value by picking a
 * Messages resource. The two firmware-mismatch texts are filled in with the product name through
 * SafeFormat. Any unlisted value yields an empty string. The binding is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using Galaxy.Extensions;

namespace InverterConfig.Converters
{
    public class CompatibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays empty for any DeviceCompatibility value without a case below.
            var returnMessage = string.Empty;

            // Unboxing a null value throws NullReferenceException.
            var deviceCompatibility = (DeviceCompatibility)value;

            switch (deviceCompatibility)
            {
                case DeviceCompatibility.Compatible:
                    returnMessage = Messages.DeviceCompatible;
                    break;

                case DeviceCompatibility.OldFirmware:
                    // Split('.')[0] keeps only the text before the first period of the formatted
                    // message. For example, "First sentence. Second sentence" becomes "First
                    // sentence".
                    returnMessage = Messages.OldHardwareVersion.SafeFormat(AssemblyInformation.ProductName).Split('.')[0];
                    break;

                case DeviceCompatibility.NewFirmware:
                    returnMessage = Messages.HardwareNotSupported.SafeFormat(AssemblyInformation.ProductName);
                    break;
            }
            return returnMessage;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws, so this converter only supports OneWay bindings.
            throw new NotImplementedException();
        }
    }
}
