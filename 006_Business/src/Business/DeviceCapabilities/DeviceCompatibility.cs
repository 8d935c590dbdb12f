namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// Result of the compatibility check. The check names OldDevice and NotCompatible; the UI
    /// names the same two results in its own words, so those names are the same values.
    /// </summary>
    public enum DeviceCompatibility
    {
        Compatible = 0,

        /// <summary>
        /// Firmware older than the supported generation.
        /// </summary>
        OldDevice = 1,
        OldFirmware = OldDevice,
        Incompatible = OldDevice,
        TotallyIncompatible = OldDevice,
        NOT_OK = OldDevice,

        /// <summary>
        /// Device not set compatible (parameter 200 is not 1).
        /// </summary>
        NotCompatible = 2,
        NewFirmware = NotCompatible,
        FirmwareUpgradeRequired = NotCompatible,
        NOT_SUPPORTED = NotCompatible
    }
}
