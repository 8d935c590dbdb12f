using System.Linq;
using InverterConfig.Core.DeviceCapabilities;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using ComDLL.Protocols.Rtp;
using ComDLL.Util;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.Extensions
{
    public static class DeviceExtensions
    {
        private static readonly int[] frtTypes = new[] { 2, 3 };

        private const int SOL_SR_VERSION = 300;

        private const ushort NO_COUNTRY = 0;

        /// <summary>
        /// Checks if device is compatible based on firmware version
        /// </summary>
        /// <param name="inverter">Device Object</param>
        /// <returns>Device compatibility</returns>
        public static DeviceCompatibility GetDeviceCompatibility(this IDevice inverter)
        {
            ParameterService service = new ParameterService() { Inverter = inverter, CheckConnectHandlerWhenReading = false };
            string firmware = inverter.ReadSrFirmwareVersion();
            // Only the first dot-separated field is compared; for example 312.4 gives 312.
            int firmwareVersion = int.Parse(firmware.Split('.')[0]);

            // Check if device is old
            if (firmwareVersion < SOL_SR_VERSION)
            {
                return DeviceCompatibility.OldDevice;
            }

            // Only a value of 1 in parameter 200 counts as compatible on firmware 300 or later.
            SimpleParameterValue compatibilityParameter = service.GetParameterValue(200) as SimpleParameterValue;

            // Check if device is old regarding compatibility
            if ((byte)compatibilityParameter.Value != 1)
            {
                return DeviceCompatibility.NotCompatible;
            }

            return DeviceCompatibility.Compatible;
        }

        public static bool CheckIsFRTEnabled(this IDevice inverter)
        {
            ParameterService parameterService = new ParameterService() { Inverter = inverter, CheckConnectHandlerWhenReading = true };
            // Types 2 and 3 mean FRT is enabled.
            var type = (int)parameterService.ReadInverterParameter(600, 3);
            return frtTypes.Contains(type);
        }

        public static bool IsCountryCodeSet(this IDevice inverter)
        {
            ParameterService parameterService = new ParameterService() { Inverter = inverter, CheckConnectHandlerWhenReading = true };
            SimpleParameterValue countryCode = parameterService.GetParameterValue((ushort)600, (ushort)0) as SimpleParameterValue;
            var countryCodeValue = (ushort)countryCode.Value;
            // Zero means no country is set.
            return countryCodeValue != NO_COUNTRY;
        }

        public static double ReadMaxPeakVoltage(this IDevice inverter)
        {
            ParameterService parameterService = new ParameterService() { Inverter = inverter, CheckConnectHandlerWhenReading = true };
            return parameterService.ReadInverterParameter(1450, 1);
        }

        public static double ReadRatedPower(this IDevice inverter)
        {
            ParameterService parameterService = new ParameterService() { Inverter = inverter, CheckConnectHandlerWhenReading = true };
            // Divides by 1000, so a raw 5000 gives 5.
            return parameterService.ReadInverterParameter(1450, 0) / 1000;
        }

        public static void ReadParameterListOptimized(this IDevice inverter, ParameterList plist, int atomicReadSize = 20)
        {
            try
            {
                if (plist.Any())
                {
                    // Reads in chunks of atomicReadSize; 45 items with size 20 give reads of 20,
                    // 20 and 5.
                    for (int paramIter = 0; paramIter < (plist.Count() / atomicReadSize) + (plist.Count() % atomicReadSize == 0 ? 0 : 1); paramIter++)
                    {
                        var size = paramIter == plist.Count() / atomicReadSize ? plist.Count() % atomicReadSize : atomicReadSize;
                        inverter.ReadParameterList(new ParameterList(plist.GetRange(atomicReadSize * paramIter, size)));
                    }
                }
            }
            catch (RtpException)
            {
                // After an RTP error, unread values get the default of their data type so callers
                // never see null.
                foreach (ParameterValue parameter in plist)
                {
                    if ((parameter as SimpleParameterValue).Value == null)
                    {
                        (parameter as SimpleParameterValue).Value = System.Activator.CreateInstance(TypeUtils.GetCorrespondingType(parameter.Parameter.DataType));
                    }
                }
            }
        }
    }
}
