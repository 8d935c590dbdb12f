using InverterConfig.Core.DeviceCapabilities;

namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// Identity data read from an inverter during a scan; the type text may stay null when it
    /// cannot be read.
    /// </summary>
    public class InverterInformation
    {
        public InverterInformation()
            : this(null, null)
        {
        }

        public InverterInformation(string serial, string inverterType)
        {
            Serial = serial;
            InverterType = inverterType;
        }

        public string Serial { get; set; }

        public string InverterType { get; set; }

        public string InverterTypeCode { get; set; }

        public DeviceCompatibility Compatibility { get; set; }
    }
}
