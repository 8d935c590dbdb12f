using System.Collections.Generic;

namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// What a connected device tells about itself, as read on connect.
    /// </summary>
    public class DeviceInformation
    {
        public List<string> Commands { get; set; }

        public string FirmwarePackageVersion { get; set; }

        public List<string> DeviceDerating { get; set; }

        public bool FRTEnabled { get; set; }
    }
}
