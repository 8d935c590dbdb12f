// Stand-in for ComDLL, the maker's device-communication library (README, "Stand-ins"):
// the device, its protocol manager and the requests of the line protocol.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ComDLL.Connection;
using ComDLL.ConnectionSettings;
using ComDLL.Device.DeviceParameters;
using ComDLL.Protocols.Rtp;
using ComDLL.Protocols.Uss;
using ComDLL.Util;

namespace ComDLL.Device
{
    public interface IProtocolManager
    {
        bool ConnectedState { get; }
        RtpProtocol RtpProtocol { get; }
        Action DisconnectDetectedHandler { get; set; }
        Action ConnectDetectedHandler { get; set; }
        void StartPinging(CultureInfo culture);
        void StopPinging();
        IConnection GetConnection();
    }

    public class ConnectionManager
    {
        public static ConnectionManager Instance { get; } = new ConnectionManager();

        public IProtocolManager GetProtocolManager(ConnectionSettingsBase settings)
        {
            return new ProtocolManager(settings);
        }

        public IProtocolManager GetProtocolManager(byte ussAddress, string ipAddress, ushort port)
        {
            return new ProtocolManager(new EthernetConnectionSettings { UssAddress = ussAddress, UseUssProtocol = true, IpAddress = ipAddress, Port = port });
        }

        public IProtocolManager GetProtocolManager(string ipAddress, ushort port)
        {
            return new ProtocolManager(new EthernetConnectionSettings { IpAddress = ipAddress, Port = port });
        }
    }

    /// <summary>
    /// Owns the link to one device and serialises the requests on it. A request that finds no
    /// answer closes the link, reports the drop and throws TimeoutException; the next request
    /// after a Connect opens it again and reports the link as up.
    /// </summary>
    internal class ProtocolManager : IProtocolManager, IConnection
    {
        internal const int DefaultTimeout = 3000;
        private const int PingInterval = 1000;
        private readonly object sync = new object();
        private readonly ConnectionSettingsBase settings;
        private LineLink link;
        private bool connectWanted;
        private ManualResetEvent stopPinging;

        internal ProtocolManager(ConnectionSettingsBase settings)
        {
            this.settings = settings;
            RtpProtocol = new RtpProtocol(this);
        }

        public bool ConnectedState { get; private set; }
        public RtpProtocol RtpProtocol { get; }
        public Action DisconnectDetectedHandler { get; set; }
        public Action ConnectDetectedHandler { get; set; }

        public IConnection GetConnection() => this;

        public void Connect()
        {
            connectWanted = true;
            Request("PING");
        }

        public void Disconnect()
        {
            lock (sync)
            {
                connectWanted = false;
                link?.Dispose();
                link = null;
                ConnectedState = false;
            }
        }

        /// <summary>
        /// Pings the device every second; a failed ping reports the drop, a later successful
        /// one the return of the link.
        /// </summary>
        public void StartPinging(CultureInfo culture)
        {
            StopPinging();
            var stop = stopPinging = new ManualResetEvent(false);
            new Thread(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                while (!stop.WaitOne(PingInterval))
                {
                    try
                    {
                        Request("PING", PingInterval);
                    }
                    catch (Exception)
                    {
                        // Request has already reported the drop; the next ping tries again.
                    }
                }
            }) { IsBackground = true, Name = "ComDLL ping" }.Start();
        }

        public void StopPinging()
        {
            stopPinging?.Set();
            stopPinging = null;
        }

        internal string Request(string request, int timeoutMs = DefaultTimeout)
        {
            bool opened = false;
            string reply;
            try
            {
                lock (sync)
                {
                    if (link == null)
                    {
                        if (!connectWanted)
                        {
                            throw new SocketException((int)SocketError.NotConnected);
                        }

                        link = new LineLink(settings);
                        opened = true;
                    }

                    reply = link.Exchange(request, timeoutMs);
                }
            }
            catch (Exception e) when (!(e is RtpException))
            {
                bool wasConnected;
                lock (sync)
                {
                    link?.Dispose();
                    link = null;
                    wasConnected = ConnectedState;
                    ConnectedState = false;
                }

                if (wasConnected)
                {
                    DisconnectDetectedHandler?.Invoke();
                }

                if (e is SocketException || e is System.IO.IOException || e is UnauthorizedAccessException)
                {
                    // A link that fails (refused, dropped, a busy port) reaches the caller as a
                    // request that found no answer.
                    throw new TimeoutException("The link to the device failed: " + e.Message, e);
                }

                throw;
            }

            if (opened && !ConnectedState)
            {
                ConnectedState = true;
                ConnectDetectedHandler?.Invoke();
            }

            return reply;
        }
    }

    public interface IDevice
    {
        DeviceProperties Properties { get; }
        DeviceParameterCollection Parameters { get; }
        string ReadSrFirmwareVersion();
        void ReadParameterList(ParameterList list);
        void WriteParameterValue(ParameterValue value, int timeoutMs);
    }

    /// <summary>
    /// The device behind a protocol manager. Every call is a request to it.
    /// </summary>
    public class Device : IDevice
    {
        public delegate void ReadingParameterInfoProgress(object sender, int parameterNumber, int total);

        private readonly ProtocolManager manager;
        private DeviceProperties properties;

        public Device(IProtocolManager protocolManager)
        {
            ProtocolManager = protocolManager;
            manager = (ProtocolManager)protocolManager;
            Parameters = new DeviceParameterCollection(manager);
        }

        public event ReadingParameterInfoProgress ReadingParametersProgress;

        /// <summary>
        /// Read from the device on first use.
        /// </summary>
        public DeviceProperties Properties => properties ?? (properties = new DeviceProperties(manager.Request("INFO").Split(' ')));
        public IProtocolManager ProtocolManager { get; }
        public DeviceParameterCollection Parameters { get; }
        public string CacheFilePath { get; set; }

        /// <summary>
        /// Opens the link and reads the device identity; false when nothing answers.
        /// </summary>
        public bool Connect(bool loadParameterDescriptions)
        {
            try
            {
                manager.Connect();
                properties = null;
                _ = Properties;
            }
            catch (TimeoutException)
            {
                return false;
            }

            if (loadParameterDescriptions)
            {
                LoadParameterDescriptions();
            }

            return true;
        }

        public bool Disconnect()
        {
            manager.Disconnect();
            return true;
        }

        /// <summary>
        /// Fills Parameters.ParametersList with the descriptions of every parameter the device
        /// has, raising ReadingParametersProgress for each.
        /// </summary>
        public void LoadParameterDescriptions()
        {
            ushort[] numbers = manager.Request("LIST").Split(' ').Select(n => ushort.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            Parameters.ParametersList.Clear();
            foreach (ushort number in numbers)
            {
                Parameters.ParametersList[number] = Parameters.ReadDescription(number);
                ReadingParametersProgress?.Invoke(this, number, numbers.Length);
            }
        }

        public string ReadSrFirmwareVersion()
        {
            return manager.Request("INFO").Split(' ')[4];
        }

        public void ReadParameterList(ParameterList list)
        {
            foreach (ParameterValue value in list)
            {
                ReadParameterValue(value);
            }
        }

        public void WriteParameterList(ParameterList list)
        {
            foreach (ParameterValue value in list)
            {
                WriteParameterValue(value, global::ComDLL.Device.ProtocolManager.DefaultTimeout);
            }
        }

        /// <summary>
        /// Fills Value of the object passed in, boxed in the parameter's own type.
        /// </summary>
        public void ReadParameterValue(ParameterValue value)
        {
            DataType type = (value.Parameter ?? Parameters.Describe(value.ParameterNumber)).DataType;
            value.Value = TypeUtils.ToDataType(type, manager.Request(string.Format(CultureInfo.InvariantCulture, "READ {0} {1}", value.ParameterNumber, value.Index)));
        }

        /// <summary>
        /// Converts Value to the parameter's own type (in place) and writes it.
        /// </summary>
        /// <exception cref="UssException">The device refused the write.</exception>
        public void WriteParameterValue(ParameterValue value, int timeoutMs)
        {
            value.Value = TypeUtils.ToDataType((value.Parameter ?? Parameters.Describe(value.ParameterNumber)).DataType, value.Value);
            try
            {
                manager.Request(string.Format(CultureInfo.InvariantCulture, "WRITE {0} {1} {2}", value.ParameterNumber, value.Index, TypeUtils.ToText(value.Value)), timeoutMs);
            }
            catch (RtpException e)
            {
                throw new UssException(e.Message);
            }
        }

        public object ReadSimpleParameter(ushort parameterNumber, byte index)
        {
            var value = Parameters.GetParameterValue(parameterNumber, index);
            ReadParameterValue(value);
            return value.Value;
        }

        /// <summary>
        /// The newest entries of the error memory first, at most count of them.
        /// </summary>
        public List<DeviceError> GetLastErrors(int count)
        {
            int stored = int.Parse(manager.Request("ERRORS"), CultureInfo.InvariantCulture);
            return Enumerable.Range(0, Math.Min(count, stored))
                .Select(i => new DeviceError(manager.Request("ERROR " + i.ToString(CultureInfo.InvariantCulture))))
                .ToList();
        }

        /// <summary>
        /// False while the device has no country set (country code 600[0] is 0).
        /// </summary>
        public bool IsNotNoCountryAndNoConfigState()
        {
            return (ushort)ReadSimpleParameter(600, 0) != 0;
        }

        /// <summary>
        /// The device reads the forced value in place of the real one until PurgeForcedParameter.
        /// </summary>
        public void ForceParameter(ushort pnu, ushort id, object value)
        {
            object typed = TypeUtils.ToDataType(Parameters.Describe(pnu).DataType, value);
            manager.Request(string.Format(CultureInfo.InvariantCulture, "FORCE {0} {1} {2}", pnu, id, TypeUtils.ToText(typed)));
        }

        public void PurgeForcedParameter()
        {
            manager.Request("PURGE");
        }
    }

    /// <summary>
    /// Identity of the device: "type serial packageVersion mac srFirmwareVersion".
    /// </summary>
    public class DeviceProperties
    {
        internal DeviceProperties(string[] info)
        {
            DeviceType = info[0];
            SerialNumber = info[1];
            FirmwarePackageVersion = info[2];
            FirmwareVersion = new DeviceFirmware(info[2]);
            MacAddress = info[3];
        }

        public string DeviceType { get; }
        public string SerialNumber { get; }
        public string MacAddress { get; }
        public DeviceFirmware FirmwareVersion { get; }
        /// <summary>
        /// Format "NNN-NN-NN-NN".
        /// </summary>
        public string FirmwarePackageVersion { get; }
    }

    public class DeviceFirmware
    {
        internal DeviceFirmware(string packageVersion)
        {
            PackageVersion = packageVersion;
        }

        public string PackageVersion { get; }
    }

    /// <summary>
    /// An entry of the error memory: "yyyy-MM-ddTHH:mm:ss codeHex type state short long name".
    /// </summary>
    public class DeviceError
    {
        internal DeviceError(string entry)
        {
            string[] f = entry.Split(new[] { ' ' }, 7);
            Date = DateTime.ParseExact(f[0], "s", CultureInfo.InvariantCulture);
            ErrorCode = int.Parse(f[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            ErrorType = int.Parse(f[2], CultureInfo.InvariantCulture);
            DeviceStateBeforeError = int.Parse(f[3], CultureInfo.InvariantCulture);
            ShortValue = int.Parse(f[4], CultureInfo.InvariantCulture);
            LongValue = long.Parse(f[5], CultureInfo.InvariantCulture);
            ErrorName = f[6];
        }

        public DateTime Date { get; }
        public int ErrorCode { get; }
        public string ErrorName { get; }
        public int ErrorType { get; }
        public int DeviceStateBeforeError { get; }
        public int ShortValue { get; }
        public long LongValue { get; }
    }

    /// <summary>
    /// The parameters of the device.
    /// </summary>
    public class DeviceParameterCollection
    {
        private readonly ProtocolManager manager;

        internal DeviceParameterCollection(ProtocolManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Filled by Device.LoadParameterDescriptions.
        /// </summary>
        public Dictionary<ushort, DeviceParameter> ParametersList { get; } = new Dictionary<ushort, DeviceParameter>();

        /// <summary>
        /// A new, unread value.
        /// </summary>
        public ParameterValue CreateParameterValue(ushort parameterNumber, byte index)
        {
            return new SimpleParameterValue(Describe(parameterNumber), index);
        }

        /// <summary>
        /// A new, unread value on every call.
        /// </summary>
        public ParameterValue GetParameterValue(ushort parameterNumber, ushort index)
        {
            return new SimpleParameterValue(Describe(parameterNumber), index);
        }

        /// <summary>
        /// Reads the description and the current values from the device; null if the device has
        /// no such parameter.
        /// </summary>
        public DeviceParameter ReadParameterInfo(ushort parameterNumber)
        {
            try
            {
                DeviceParameter parameter = ReadDescription(parameterNumber);
                parameter.Values = Enumerable.Range(0, parameter.ArraySize)
                    .Select(i => TypeUtils.ToDataType(parameter.DataType, manager.Request(string.Format(CultureInfo.InvariantCulture, "READ {0} {1}", parameterNumber, i))))
                    .ToArray();
                return parameter;
            }
            catch (RtpException)
            {
                return null;
            }
        }

        internal DeviceParameter ReadDescription(ushort parameterNumber)
        {
            return new DeviceParameter(manager.Request("DESC " + parameterNumber.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The loaded description, or the device's one where descriptions are not loaded (a scan).
        /// </summary>
        internal DeviceParameter Describe(ushort parameterNumber)
        {
            return ParametersList.TryGetValue(parameterNumber, out DeviceParameter parameter) ? parameter : ReadDescription(parameterNumber);
        }
    }
}
