using System;
using InverterConfig.Core.DeviceCapabilities;

namespace InverterConfig.Core.InverterScan
{
    [Serializable]
    public class InverterScanRecord
    {
        public string IPAddress { get; set; }

        public ushort Port { get; set; }

        public string Serial { get; set; }

        public string InverterType { get; set; }

        public string Firmware { get; set; }

        public DeviceCompatibility Compatibility { get; set; }

        /// <summary>
        /// Records are equal when address, serial and type match; port, firmware and compatibility
        /// are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            var rec = obj as InverterScanRecord;
            if (rec == null)
            {
                // Non-record arguments fall back to reference equality.
                return base.Equals(obj);
            }

            return IPAddress == rec.IPAddress && Serial == rec.Serial && InverterType == rec.InverterType;
        }
    }
}
