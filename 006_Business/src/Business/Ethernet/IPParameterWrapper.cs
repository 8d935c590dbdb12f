using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.Core.Ethernet
{
    /// <summary>
    /// Shows the four byte adapters of an IPv4 address as one dotted string, and back.
    /// </summary>
    public class IPParameterWrapper
    {
        public List<SavingParameterAdapter> ControlsList { get; set; }

        public void SetIpFromString(string ip)
        {
            string[] bytes = ip.Split('.');
            for (int i = 0; i < ControlsList.Count; i++)
            {
                ControlsList[i].ControlValue = byte.Parse(bytes[i], CultureInfo.InvariantCulture);
            }
        }

        public string IpToString()
        {
            return string.Join(".", ControlsList.Select(c => c.ControlValue.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
