/*
 * Turns a list of device errors into an ErrorMessageReport. It takes the serial number, device
 * type and firmware package version from Inverter, which must be set first. Events keep their
 * input order.
 */
using System.Collections.Generic;
using ComDLL.Device;

namespace InverterConfig.Core.ErrorEvents
{
    public class ErrorEventService
    {
        public IDevice Inverter { get; set; }

        public ErrorMessageReport GetErrorMessageReport(List<DeviceError> errors)
        {
            var result=new ErrorMessageReport();


            result.DeviceType = Inverter.Properties.DeviceType;
            result.FirmwarePackageVersion = Inverter.Properties.FirmwareVersion.PackageVersion;
            result.SerialNumber = Inverter.Properties.SerialNumber;
            result.ErrorEvents = new List<ErrorEventPack>();
            foreach (var error in errors)
            {
                // Timestamp uses the general "G" date-time pattern of the current culture. The
                // code becomes six uppercase hex digits, so 0x1A2B gives "001A2B".
                ErrorEventPack pack = new ErrorEventPack
                {
                    Timestamp = error.Date.ToString("G"), ErrorCode = error.ErrorCode.ToString("X6"),
                    ErrorText = error.ErrorName, State = error.DeviceStateBeforeError.ToString(),
                    ShortValue = error.ShortValue, LongValue = error.LongValue
                };
                result.ErrorEvents.Add(pack);
            }
            return result;
        }
    }
}
