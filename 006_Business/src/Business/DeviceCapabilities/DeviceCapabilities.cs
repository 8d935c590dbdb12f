/*
 * Holds the capability flags, grid options and frequency variant of one device. Only code in this
 * assembly can set them; all other code can only read them.
 */
using System.Collections.Generic;
using InverterConfig.Core.Enums;

namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// What a connected device supports.
    /// </summary>
    public class DeviceCapabilities
    {
        public bool SCBScan { get; internal set; }

        public bool CustomizedFirmware { get; internal set; }

        public IEnumerable<GridOptions> GridOptions { get; internal set; }

        public FrequencyType FrequencyType { get; internal set; }
    }
}
