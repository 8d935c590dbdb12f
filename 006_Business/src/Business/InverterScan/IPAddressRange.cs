namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// Inclusive start and end addresses as dotted strings.
    /// </summary>
    public class IPAddressRange
    {
        public string Start { get; set; }

        public string End { get; set; }
    }
}
