/*
 * Wraps one inverter connection. Connect picks a protocol manager from the serial or Ethernet
 * settings, creates the Device, checks compatibility, loads parameter descriptions and starts
 * pinging. Disconnect stops pinging, drops the handlers and releases the manager. Most other
 * methods send one DORBETEC RTP command through the protocol manager and turn the text reply into
 * a value, a date, a list or a deserialized selftest answer. Failures are mostly logged and mapped
 * to a fallback value, and the portal date getters also raise DisconnectOnError. Methods that use
 * the protocolManager field directly need a successful Connect first, and a new Connect after
 * Disconnect, which sets the field to null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using InverterConfig.Core.Constants;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Exceptions;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.InverterScan;
using InverterConfig.Core.Managers;
using ComDLL.ConnectionSettings;
using ComDLL.Device;
using ComDLL.Protocols.Rtp;
using Galaxy.Extensions;
using log4net;

namespace InverterConfig.Core
{
    public class Connection
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set by Connect and cleared by Disconnect; CurrentConnectedState reports false while it
        /// is null.
        /// </summary>
        private IProtocolManager protocolManager;
        public string CompanyName { get; set; }

        public ConnectionSettingsBase ConnectionSettings { get; set; }

        /// <summary>
        /// Assigned in Connect before the device handshake, so it stays set even when Connect then
        /// throws.
        /// </summary>
        public Device Inverter { get; internal set; }

        /// <summary>
        /// Subscribed to the Device's ReadingParametersProgress inside Connect, so it must be set
        /// before Connect to take effect.
        /// </summary>
        public Device.ReadingParameterInfoProgress ReadParametersProgress { get; set; }

        public delegate void DisconnectOnErrorEvent(object sender, EventArgs e);

        public event DisconnectOnErrorEvent DisconnectOnError;

        /// <summary>
        /// Endpoint text in the form "ComPort, USS:UssAddress" for serial links or "IpAddress:Port"
        /// for Ethernet, filled by Connect and by SetConnectionDetails.
        /// </summary>
        public string ConnectionDetailsString { get; private set; }

        /// <summary>
        /// DeviceType, FirmwarePackageVersion and SerialNumber read through Inverter and need
        /// Connect to have assigned it.
        /// </summary>
        public string DeviceType => Inverter.Properties.DeviceType;

        public string FirmwarePackageVersion => Inverter.Properties.FirmwareVersion.PackageVersion;

        public string SerialNumber => Inverter.Properties.SerialNumber;

        /// <summary>
        /// ConnectHandler and DisconnectHandler are installed on the protocol manager in Connect,
        /// and only when they are set before that call.
        /// </summary>
        public Action ConnectHandler { get; set; }

        public Action DisconnectHandler { get; set; }

        public bool CurrentConnectedState => protocolManager != null && protocolManager.ConnectedState;

        /// <summary>
        /// Reads and writes the user-scoped UseStandardProtocol setting on the shared synchronized
        /// settings instance; a change stays in memory until Save is called on
        /// BusinessSettings.Default.
        /// </summary>
        public static bool UseStandard
        {
            get
            { return BusinessSettings.Default.UseStandardProtocol; }
            set { BusinessSettings.Default.UseStandardProtocol = value; }
        }

        public bool IsApplicationConnectedToInverter { get; set; }

        /// <summary>
        ///     Whether RTP is spoken over USS (scans use USS then).
        /// </summary>
        public bool UseRtpOverUss { get; set; }

        public string CompatibleFirmwarePrefix { get; set; }

        /// <summary>
        ///     Retrieves the compatibility number: the second field of the firmware package version
        ///     ("100-01-10-09" gives 1); 0 for a customized package version.
        /// </summary>
        public byte GetCompatibilityNumber()
        {
            // Further examples: "100-300-10-09" gives 0 because 300 does not fit in a byte, and
            // "100-01-10" gives 0 because it has only three fields.
            string[] fields = FirmwarePackageVersion.Split('-');
            return fields.Length == 4 && byte.TryParse(fields[1], out byte number) ? number : (byte)0;
        }

        /// <summary>
        ///     Retrieves the inverter's country name
        /// </summary>
        public string ReadCountryName()
        {
            // Returns the special function's string result; errors from the call are not caught
            // here.
            return Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.COUNTRY.Get");
        }

        /// <summary>
        ///     Retrieves the inverter's name
        /// </summary>
        public string ReadInverterName()
        {
            // Passed as the {0} argument of the special function's format string.
            const ushort inverterNameParameter = 19;
            return Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetStringParameter {0}", inverterNameParameter);
        }

        /// <summary>
        ///     Checks the connection to FTS is Enabled or Disabled
        /// </summary>
        public bool SendPortalTestFunction()
        {
            bool isError = false;
            string response = string.Empty;

            try
            {
                // RTP and timeout failures give false; any other exception propagates to the
                // caller.
                response = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_Testfunktion");
            }
            catch (RtpException rtpexception)
            {
                log.Warn("RTP exception during TestFunction", rtpexception);
                return false;
            }
            catch (TimeoutException tc)
            {
                log.Warn("TimeoutException during TestFunction", tc);
                return false;
            }

            // The result is true only for an HTTP 200 reply that contains ">OK<" and not ">NOK<";
            // every other reply, including a non-200 one, gives false.
            if (response.Contains("HTTP/1.1 200 OK"))
            {
                if (response.Contains(">NOK<"))
                {
                    isError = false;
                }
                else if (response.Contains(">OK<"))
                {
                    isError = true;
                }
            }

            return isError;
        }

        /// <summary>
        ///     Retrieves the last sending time of the values given to the portal or Shows nothing when there has
        ///     not yet been any sending
        /// </summary>
        public DateTime GetLastDateData()
        {
            DateTime dateTime;

            try
            {
                // Reads slot 0 of the portal flash. GetLastDateError reads slot 1 and
                // GetLastDateGAK reads slot 2, and the three SetSend methods write the same slots.
                dateTime = GetDateTimeFromString(protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_GetFlash 0"));
            }
            catch (RtpException rtpException)
            {
                // An RTP failure is treated as a lost connection: subscribers are notified and
                // DateTime's default value is returned.
                log.Error("Unable to get the last date data in the Portal settings window ", rtpException);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }
            catch (FormatException formatexception)
            {
                // A reply that fails to parse is rethrown as a new FormatException without the
                // original as inner exception, and no disconnect is signalled, so callers must
                // catch it.
                log.Info("GetLastDateData():Date came in an incorrect format", formatexception);
                throw new FormatException();
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null reply reaching GetDateTimeFromString, also
                // notifies disconnect and returns the default date.
                log.Error("Unable to get the last date data in the Portal settings window.", ex);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }

            return dateTime;
        }

        /// <summary>
        ///     Retrieves the last time an error was sent to the the portal in the portal's settings window
        /// </summary>
        public DateTime GetLastDateError()
        {
            DateTime dateTime;

            try
            {
                // Same pattern as GetLastDateData, against flash slot 1.
                dateTime = GetDateTimeFromString(protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_GetFlash 1"));
            }
            catch (RtpException rtpException)
            {
                log.Error("Unable to get the last date error in the REFUlog settings window", rtpException);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }
            catch (FormatException formatexception)
            {
                log.Info("GetLastDateError():Date came in an incorrect format", formatexception);
                throw new FormatException();
            }
            catch (Exception e)
            {
                log.Error("Unable to get the last date data in the Portal settings window", e);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }

            return dateTime;
        }

        /// <summary>
        /// Reads flash slot 2 with the same error handling as GetLastDateData.
        /// </summary>
        public DateTime GetLastDateGAK()
        {
            DateTime dateTime;

            try
            {
                dateTime = GetDateTimeFromString(protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_GetFlash 2"));
            }
            catch (RtpException rtpException)
            {
                log.Error("Unable to get the last date error in the Portal settings window", rtpException);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }
            catch (FormatException formatexception)
            {
                log.Info("GetLastDateGAK():Date came in an incorrect format", formatexception);
                throw new FormatException();
            }
            catch (Exception e)
            {
                log.Error("Unable to get the last date data in the Portal settings window", e);
                NotifyDisconnect();
                dateTime = default(DateTime);
            }

            return dateTime;
        }

        public void NotifyDisconnect()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            DisconnectOnErrorEvent disconnectOnError = DisconnectOnError;
            if (disconnectOnError != null)
            {
                disconnectOnError(this, new EventArgs());
            }
        }

        /// <summary>
        /// Returns the raw XML reply, or an empty string on an RTP failure; other exceptions
        /// propagate.
        /// </summary>
        public string GetParticipantOverviewData()
        {
            string xmlParticipansOverview;
            try
            {
                xmlParticipansOverview = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.GAKMANAGER_GetAllGakIdsAsXml");
            }
            catch (RtpException)
            {
                log.Info("Unable to get the participants overview information");
                return string.Empty;
            }

            return xmlParticipansOverview;
        }

        /// <summary>
        /// Starts the participant scan, which UpdateSCBsScanProcess then polls; both map an RTP
        /// failure to an empty string.
        /// </summary>
        public string StartSCBsScanProcess()
        {
            string xmlParticipansOverview;
            try
            {
                xmlParticipansOverview = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.GAKMANAGER_ParticipantScan_Start");
            }
            catch (RtpException)
            {
                log.Info("Unable to get the participants scan start procces information");
                return string.Empty;
            }

            return xmlParticipansOverview;
        }

        public string UpdateSCBsScanProcess()
        {
            string scbsScanUpdateProcess;
            try
            {
                scbsScanUpdateProcess = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.GAKMANAGER_ParticipantScan_Update");
            }
            catch (RtpException)
            {
                log.Info("Unable to get the participants scan update procces information");
                return string.Empty;
            }

            return scbsScanUpdateProcess;
        }

        /// <summary>
        ///     Sends new date to the portal, to specify the last send time
        /// </summary>
        public void SetSendDataDate(DateTime date)
        {
            try
            {
                // The date is sent as whole seconds after GlobalConfig.MinimumDate.
                // Convert.ToInt32 rounds the value, and a span beyond Int32 range throws
                // OverflowException, which is not caught here.
                string response = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_SetFlash 0," + Convert.ToInt32((date - GlobalConfig.MinimumDate).TotalSeconds));
                log.Info(response);
            }
            catch (RtpException)
            {
                log.Info("Unable to set the send data date in the Portal settings window");
            }
        }

        /// <summary>
        ///     Sends new date to the REFUlog, to specify the last error time
        /// </summary>
        public void SetSendErrorDate(DateTime date)
        {
            try
            {
                // Seconds since the Unix epoch, with date used as given and no time zone
                // conversion; a date exactly one day after the epoch sends 86400.
                string response = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_SetFlash 1," + Convert.ToInt32((date - new DateTime(1970, 1, 1)).TotalSeconds));
                log.Info(response);
            }
            catch (RtpException)
            {
                log.Info("Unable to set the send data date in the Portal settings window");
            }
        }

        /// <summary>
        ///     Sends new date to the AppManager, to specify the last GetAllGaKIds time
        /// </summary>
        public void SetSendGAKDataDate(DateTime date)
        {
            try
            {
                // Writes slot 2 in the same way as SetSendErrorDate.
                string response = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PORTAL_SetFlash 2," + Convert.ToInt32((date - new DateTime(1970, 1, 1)).TotalSeconds));
                log.Info(response);
            }
            catch (RtpException)
            {
                log.Info("Unable to set the send data date in the REFUlog settings window");
            }
        }

        /// <summary>
        ///     Connects to a device.
        /// </summary>
        /// <exception cref="BusinessConnectException">Thrown when the device is not in the network or is in use by another application.</exception>
        public void Connect()
        {
            NetworkService networkService = new NetworkService();
            // Only Ethernet targets are pinged before connecting. Serial settings skip the check,
            // and any settings that are not serial are cast to Ethernet for the ping.
            if (!(ConnectionSettings is SerialConnectionSettings) && !networkService.TryPingInverter((ConnectionSettings as EthernetConnectionSettings).IpAddress))
            {
                throw new BusinessConnectException("Connect failed");
            }

            // Serial settings get a protocol manager and a details string such as "ComPort,
            // USS:UssAddress".
            if (ConnectionSettings is SerialConnectionSettings)
            {
                protocolManager = ConnectionManager.Instance.GetProtocolManager(ConnectionSettings);
                SerialConnectionSettings serialConnectionSettings = ConnectionSettings as SerialConnectionSettings;
                ConnectionDetailsString = string.Format(CultureInfo.InvariantCulture, "{0}, USS:{1}", serialConnectionSettings.ComPort, serialConnectionSettings.UssAddress);
            }
            else if (ConnectionSettings is EthernetConnectionSettings)
            {
                var ethernetConnectionSettings = ConnectionSettings as EthernetConnectionSettings;
                // The settings object itself is changed before the protocol manager is requested,
                // so the manager is created for RTP without USS.
                if (ethernetConnectionSettings.Port == InverterConstants.RtpOnlyPort)
                {
                    ethernetConnectionSettings.UseUssProtocol = false;
                    log.Info("Use of RTP only port detected. Will use 'RTP only' protocol for communication.");
                }

                protocolManager = ConnectionManager.Instance.GetProtocolManager(ConnectionSettings);
                ConnectionDetailsString = "{0}:{1}".SafeFormat(ethernetConnectionSettings.IpAddress, ethernetConnectionSettings.Port);
            }
            else
            {
                throw new BusinessConnectException("Unknown connection type!");
            }

            // A handler left null does not overwrite whatever handler the manager already has.
            if (DisconnectHandler != null)
            {
                protocolManager.DisconnectDetectedHandler = DisconnectHandler;
            }

            if (ConnectHandler != null)
            {
                protocolManager.ConnectDetectedHandler = ConnectHandler;
            }

            // A new Device wraps the manager on each Connect, and its cache path and progress
            // handler are set before Inverter.Connect is called.
            Inverter = new Device(protocolManager);
            // GetDataDirectory puts CompanyName into the path, so CompanyName must be set before
            // Connect, or Path.Combine throws.
            Inverter.CacheFilePath = GetDataDirectory();
            Inverter.ReadingParametersProgress += ReadParametersProgress;
            if (Inverter.Connect(false))
            {
                // The compatibility check runs before the parameter descriptions load. On a
                // mismatch, the CompatibilityException leaves Inverter and protocolManager
                // assigned and pinging not started.
                DeviceCompatibility compatibility = Inverter.GetDeviceCompatibility();
                if (compatibility != DeviceCompatibility.Compatible)
                {
                    throw new CompatibilityException()
                    {
                        Compatibility = compatibility
                    };
                }

                Inverter.LoadParameterDescriptions();
                // Pinging starts last, with the calling thread's culture, and only after a
                // compatible device has loaded its descriptions.
                protocolManager.StartPinging(Thread.CurrentThread.CurrentCulture);
            }
            else
            {
                // A failed handshake throws the same exception as a failed ping.
                throw new BusinessConnectException("Connect failed");
            }
        }

        /// <summary>
        ///     Disconnects from the device.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                // Only a connected session is torn down; otherwise the method returns false and
                // changes nothing.
                if (Inverter != null && CurrentConnectedState)
                {
                    // Pinging, both handlers and all DisconnectOnError subscribers are detached
                    // before the device disconnect. After this, CurrentConnectedState is false,
                    // and callers must subscribe again after a new Connect.
                    protocolManager.StopPinging();
                    protocolManager.ConnectDetectedHandler = null;
                    protocolManager.DisconnectDetectedHandler = null;
                    DisconnectOnError = null;
                    protocolManager = null;
                    bool disconnectResult = Inverter.Disconnect();
                    return disconnectResult;
                }

                return false;
            }
            catch (NullReferenceException nullRefEx)
            {
                log.Info("NullReferenceException is thrown in Business.Connection.Disconect() method for method that calls a method in Com.dll!", nullRefEx);
                return false;
            }
        }

        /// <summary>
        ///     Sets the connection information.
        /// </summary>
        public void SetConnectionDetails()
        {
            // Rebuilds ConnectionDetailsString in the same formats as Connect without connecting;
            // any other settings type leaves it unchanged.
            if (ConnectionSettings is SerialConnectionSettings)
            {
                SerialConnectionSettings serialConnectionSettings = ConnectionSettings as SerialConnectionSettings;
                ConnectionDetailsString = string.Format(CultureInfo.InvariantCulture, "{0}, USS:{1}", serialConnectionSettings.ComPort, serialConnectionSettings.UssAddress);
            }
            else if (ConnectionSettings is EthernetConnectionSettings)
            {
                EthernetConnectionSettings ethernetConnectionSettings = ConnectionSettings as EthernetConnectionSettings;
                ConnectionDetailsString = "{0}:{1}".SafeFormat(ethernetConnectionSettings.IpAddress, ethernetConnectionSettings.Port);
            }
        }

        public void DisableSRAutoFlush()
        {
            // Unlike EnableSRAutoFlush, this does not check for a null protocolManager, so it
            // needs an active connection.
            protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PARAM_AutoFlushing_Disable");
        }

        public void EnableSRAutoFlush()
        {
            if (protocolManager != null)
            {
                protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.PARAM_AutoFlushing_Enable");
            }
            else
            {
                log.Warn("EnableSRAutoFlush: protocolManager is null");
            }
        }

        public void PersistLTParameters()
        {
            try
            {
                // Any failure is logged and wrapped in ParametersPersistLtException, so callers
                // only have to handle that one type.
                string response = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.GLOBPPC_WS_WriteFlash");
                log.Info(response);
            }
            catch (Exception e)
            {
                log.Error("Saving crashed when PersistLtParameters.", e);
                throw new ParametersPersistLtException(e);
            }
        }

        public SelftestAnswer SelftestStart(params int[] param)
        {
            string selftestCmd = string.Empty;
            // Only the first argument is used. With no arguments, the command stays an empty
            // string and is still sent.
            if (param.Count() > 0)
            {
                selftestCmd += string.Format("DORBETEC.SelftestStart {0}", param[0]);
            }

            string selftestResponse = string.Empty;
            try
            {
                selftestResponse = protocolManager.RtpProtocol.SendRtpCommand(selftestCmd);
            }
            catch (RtpException rtpException)
            {
                // Each caught failure clears SelftestManager.IsSelftestRunning and returns an
                // Error answer with code -1. Other exceptions, and a reply that fails to
                // deserialize, propagate.
                log.Error("Selftest could not be started.", rtpException);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (TimeoutException te)
            {
                log.Error("Selftest could not be started.", te);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (SocketException se)
            {
                log.Error("Selftest could not be started.", se);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (IOException ie)
            {
                log.Error("Selftest could not be updated.", ie);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }

            return DeserializeResponse(selftestResponse);
        }

        public SelftestAnswer SelftestUpdate()
        {
            string selftestResponse = string.Empty;
            try
            {
                selftestResponse = protocolManager.RtpProtocol.SendRtpCommand("DORBETEC.SelftestUpdate");
            }
            catch (TimeoutException te)
            {
                log.Error("Selftest could not be updated.", te);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (System.IndexOutOfRangeException ie)
            {
                log.Error("Selftest could not be updated.", ie);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (SocketException se)
            {
                log.Error("Selftest could not be updated.", se);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }
            catch (IOException ioe)
            {
                log.Error("Selftest could not be updated.", ioe);
                SelftestManager.IsSelftestRunning = false;
                return new SelftestAnswer { Code = -1, Type = Enums.AnswerType.Error };
            }

            // Update replies go through TemporaryParsing before they are deserialized, while Start
            // replies are deserialized as received.
            if (TemporaryParsing.ResponseNeedsParsing(selftestResponse))
            {
                selftestResponse = TemporaryParsing.Parse(selftestResponse);
            }

            return DeserializeResponse(selftestResponse);
        }

        /// <summary>
        /// Lists the command names the device returns for DORBETEC.GetCommandList.
        /// </summary>
        public List<string> GetCommands()
        {
            List<string> result = new List<string>();
            object[] commandList = (object[])Inverter.ProtocolManager.RtpProtocol.CallSpecialFunctionArray("DORBETEC.GetCommandList", new[] { typeof(string) });
            // The foreach casts each element to string, so a non-string entry throws
            // InvalidCastException.
            foreach (string command in commandList)
            {
                result.Add(command);
            }

            return result;
        }

        public List<string> ReadDeviceCapabilities()
        {
            // Unlike GetCommands, elements are converted with ToString, so non-string entries are
            // kept as text.
            return ((object[])Inverter.ProtocolManager.RtpProtocol.CallSpecialFunctionArray("DORBETEC.Inverter.GetConfig \"DeviceDerating\"", new[] { typeof(string) })).Select(i => i.ToString()).ToList();
        }

        private DateTime GetDateTimeFromString(string dateString)
        {
            // Skips the five characters of "Date:" plus one separator character, then strips
            // trailing quotes. If "Date:" is missing, IndexOf gives -1 and the text is taken from
            // index 5.
            string newDate = dateString.Substring(dateString.IndexOf("Date:") + 6);
            newDate = newDate.TrimEnd('"');
            CultureInfo germanCI = new CultureInfo("de");
            // The "de" culture is used, so day comes before month in the parsed text.
            return DateTime.Parse(newDate, germanCI);
        }

        private static SelftestAnswer DeserializeResponse(string responseXml)
        {
            // Surrounding quotes from the RTP reply are removed so that XmlSerializer sees bare
            // XML.
            responseXml = responseXml.TrimStart('"');
            responseXml = responseXml.TrimEnd('"');

            // A new serializer for SelftestAnswer is built on each call; malformed XML makes
            // Deserialize throw InvalidOperationException to the caller.
            System.IO.StringReader reader = new System.IO.StringReader(responseXml);
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SelftestAnswer));
            return (SelftestAnswer)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Cache folder for parameter descriptions:
        /// LocalApplicationData\CompanyName\ParamDescriptions.
        /// </summary>
        public string GetDataDirectory() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyName, "ParamDescriptions");
    }
}
