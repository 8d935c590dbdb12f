namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// A tab of the main window's monitoring area.
    /// </summary>
    public interface IMonitoringTab
    {
        GridOptions TabKey { get; }

        string TabName { get; set; }
    }
}
