namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// Address, port and USS settings used to open a connection to one scanned inverter.
    /// </summary>
    public class InverterConnectionDetails
    {
        public InverterConnectionDetails(string ipAddress, ushort port, byte UssAddress, bool useUss)
        {
            IpAddress = ipAddress;
            Port = port;
            this.UssAddress = UssAddress;
            this.UseUssProtocol = useUss;
        }

        public InverterConnectionDetails()
            : this(null, 0, 0, false)
        {
        }

        public string IpAddress { get; set; }

        public ushort Port { get; set; }

        public byte UssAddress { get; set; }

        public bool UseUssProtocol { get; set; }

        public string DefaultName
        {
            get
            {
                return $"{IpAddress}-{Port}";
            }
        }
    }
}
