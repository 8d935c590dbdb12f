using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using log4net;

namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// IPv4 address helpers used by the scanner; addresses are handled as big-endian unsigned
    /// integers.
    /// </summary>
    public class NetworkService
    {
        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IList<NetworkInterface> GetOperationalInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(i => i.OperationalStatus == OperationalStatus.Up && i.NetworkInterfaceType != NetworkInterfaceType.Loopback).ToList();
        }

        public string GetNextIpAddress(string ipAddress)
        {
            var ip = IPAddress.Parse(ipAddress).GetAddressBytes();
            var next = reverseBytesArray(ipToUint(ip) + 1u);
            string last = new IPAddress(next).ToString();
            return last;
        }

        public IPAddressRange GetRangeOfSubnet(string networkAddress, string subnetMask)
        {
            IPAddressRange ipR = new IPAddressRange();
            byte[] netAddress = GetNetAddress(IPAddress.Parse(networkAddress).GetAddressBytes(), IPAddress.Parse(subnetMask).GetAddressBytes());
            byte[] globAddress = GetBroadcastAddress(IPAddress.Parse(networkAddress).GetAddressBytes(), IPAddress.Parse(subnetMask).GetAddressBytes());

            uint start = ipToUint(netAddress);
            uint end = ipToUint(globAddress);
            start++;
            end--;
            ipR.Start = new IPAddress(reverseBytesArray(start)).ToString();
            ipR.End = new IPAddress(reverseBytesArray(end)).ToString();
            return ipR;
        }

        public List<UnicastIPAddressInformation> GetUnicastAddressInformation(NetworkInterface nInterface)
        {
            if (nInterface == null)
            {
                return new List<UnicastIPAddressInformation>();
            }

            var adapterProperties = nInterface.GetIPProperties();
            var uniAddresses = adapterProperties.UnicastAddresses.Where(ua => ua.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ua.Address)).ToList();
            return uniAddresses;
        }

        /// <summary>
        /// Expects four-byte IPv4 arrays; the result is always four bytes.
        /// </summary>
        public static byte[] GetNetAddress(byte[] ipAddress, byte[] mask)
        {
            byte[] result = new byte[4];
            for (int i = 0; i < ipAddress.Length; ++i)
            {
                result[i] = (byte)(ipAddress[i] & mask[i]);
            }

            return result;
        }

        public static byte[] GetBroadcastAddress(byte[] ipAddress, byte[] mask)
        {
            byte[] result = new byte[4];
            for (int i = 0; i < ipAddress.Length; ++i)
            {
                result[i] = (byte)(ipAddress[i] | (byte)~mask[i]);
            }

            return result;
        }

        public bool TryPingInverter(string ipAddress)
        {
            Ping ping = new Ping();
            // Waits up to 3000 ms for each reply.
            var response = ping.Send(ipAddress, 3000);
            if (response.Status != IPStatus.Success)
            {
                Log.DebugFormat("No response for ping from {0}", ipAddress);
                return false;
            }

            return true;
        }

        public bool IsValidIpAddress(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            IPAddress value;
            IPAddress.TryParse(ipAddress, out value);
            return value != null;
        }

        public bool IsGreaterThan(string ip1, string ip2)
        {
            uint by1 = ipToUint(IPAddress.Parse(ip1).GetAddressBytes());
            uint by2 = ipToUint(IPAddress.Parse(ip2).GetAddressBytes());
            return by1 > by2;
        }

        /// <summary>
        /// Swaps byte order of the value, for example 0x0A000001 becomes 0x0100000A.
        /// </summary>
        private static uint reverseBytesArray(uint ip)
        {
            return (uint)BitConverter.ToInt32(BitConverter.GetBytes(ip).Reverse().ToArray(), 0);
        }

        private static uint ipToUint(byte[] ipBytes)
        {
            ByteConverter bc = new ByteConverter();
            uint ip = 0;
            int i = 24;
            foreach (byte b in ipBytes)
            {
                if (ip == 0)
                {
                    ip = (uint)bc.ConvertTo(b, typeof(uint)) << i;
                    i -= 8;
                    continue;
                }

                if (i >= 8)
                {
                    ip += (uint)bc.ConvertTo(b, typeof(uint)) << i;
                }
                else
                {
                    ip += (uint)bc.ConvertTo(b, typeof(uint));
                }

                i -= 8;
            }

            return ip;
        }
    }
}
