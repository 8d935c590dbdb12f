/*
 * Checks whether a host string is an IPv4 address. It parses the string with IPAddress.TryParse
 * and then checks the address family.
 */
using log4net;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace InverterConfig.Core.Managers
{
    public static class IPManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods

        public static bool IsIPv4(string host)
        {
            IPAddress address;
            return TryParseAsIPv4(host, out address);
        }

        public static bool TryParseAsIPv4(string host, out IPAddress address)
        {
            if (IPAddress.TryParse(host, out address))
            {
                // TryParse also accepts IPv6 text such as "::1". The family check rejects it, but
                // the out parameter still holds the parsed IPv6 address, so callers must go by the
                // return value.
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Public Methods
    }
}
