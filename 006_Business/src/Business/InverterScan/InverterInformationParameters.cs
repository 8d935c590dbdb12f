namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// String parameters of the device read during a scan.
    /// </summary>
    public enum InverterInformationParameters : ushort
    {
        INFO_TYPE_DESIGNATION = 21
    }
}
