/*
 * Holds a data server's name, IP address and URL as settable strings.
 */
namespace InverterConfig.UI.Portal
{
    public class DataServer
    {
        public string Name { get; set; }
        public string IpAddress { get; set; }
        public string UrlAddress { get; set; }
    }
}
