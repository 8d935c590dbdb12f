// Stand-in for ComDLL, the maker's device-communication library (README, "Stand-ins"):
// the connection settings and the line link to the device (TCP, or a serial port).
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using ComDLL.ConnectionSettings;
using ComDLL.Protocols.Rtp;

namespace ComDLL.ConnectionSettings
{
    public abstract class ConnectionSettingsBase
    {
        public byte UssAddress { get; set; }
        public bool UseUssProtocol { get; set; }
    }

    public class EthernetConnectionSettings : ConnectionSettingsBase
    {
        public string IpAddress { get; set; }
        public ushort Port { get; set; }
    }

    public class SerialConnectionSettings : ConnectionSettingsBase
    {
        public string ComPort { get; set; }
        public Parity Parity { get; set; }
        public int BaudRate { get; set; }
    }
}

namespace ComDLL.Connection
{
    /// <summary>
    /// The link to one device.
    /// </summary>
    public interface IConnection
    {
        void Connect();
        void Disconnect();
    }

    /// <summary>
    /// One open link: a request line goes out, one reply line comes back, "OK payload" or
    /// "ERR code text". The serial port speaks the same lines as TCP.
    /// </summary>
    internal class LineLink : IDisposable
    {
        private const int ConnectTimeout = 2000;
        private readonly IDisposable owner;
        private readonly Stream stream;
        private readonly StreamReader reader;

        internal LineLink(ConnectionSettingsBase settings)
        {
            if (settings is SerialConnectionSettings serial)
            {
                var port = new SerialPort(serial.ComPort, serial.BaudRate, serial.Parity);
                port.Open();
                owner = port;
                stream = port.BaseStream;
            }
            else
            {
                var ethernet = (EthernetConnectionSettings)settings;
                var client = new TcpClient();
                owner = client;
                // A refused connect fails at once; a host that does not answer fails after the
                // short connect timeout, so a scan of many addresses stays fast.
                var pending = client.BeginConnect(ethernet.IpAddress, ethernet.Port, null, null);
                if (!pending.AsyncWaitHandle.WaitOne(ConnectTimeout))
                {
                    client.Close();
                    throw new TimeoutException("No device answers at " + ethernet.IpAddress + ":" + ethernet.Port);
                }

                client.EndConnect(pending);
                stream = client.GetStream();
            }

            reader = new StreamReader(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Sends one request and returns the payload of the OK reply.
        /// </summary>
        /// <exception cref="RtpException">The device answered with an error reply.</exception>
        internal string Exchange(string request, int timeoutMs)
        {
            stream.ReadTimeout = timeoutMs;
            stream.WriteTimeout = timeoutMs;
            byte[] line = Encoding.UTF8.GetBytes(request + "\n");
            stream.Write(line, 0, line.Length);
            string reply;
            try
            {
                reply = reader.ReadLine();
            }
            catch (IOException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.TimedOut)
            {
                throw new TimeoutException("The device did not answer: " + request, e);
            }

            if (reply == null)
            {
                throw new SocketException((int)SocketError.ConnectionReset);
            }

            if (reply == "OK" || reply.StartsWith("OK ", StringComparison.Ordinal))
            {
                return reply.Length > 3 ? reply.Substring(3) : string.Empty;
            }

            throw new RtpException(reply.StartsWith("ERR ", StringComparison.Ordinal) ? reply.Substring(4) : reply);
        }

        public void Dispose()
        {
            reader.Dispose();
            owner.Dispose();
        }
    }
}
