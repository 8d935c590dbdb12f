using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using InverterConfig.Core.Extensions;
using ComDLL.Connection;
using ComDLL.Device;
using ComDLL.Protocols.Rtp;
using ComDLL.Util;
using log4net;

namespace InverterConfig.Core.InverterScan
{
    public delegate void IpScannedEvent(object sender, IpScannedEventArgs e);

    public delegate void ScanCompletedEvent(object sender, EventArgs e);

    /// <summary>
    /// Scans an address range in parallel, reporting each valid inverter through IpScanned and
    /// collecting its connection details.
    /// </summary>
    public class ScanService
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private CancellationTokenSource cancelSource;
        private NetworkService networkService;

        public ScanService()
        {
            cancelSource = new CancellationTokenSource();
            networkService = new NetworkService();
        }

        public event IpScannedEvent IpScanned;

        public event ScanCompletedEvent ScanCompleted;

        /// <summary>
        /// Filled by parallel scan threads; adds are locked on the list itself.
        /// </summary>
        public List<InverterConnectionDetails> ConnectionSettings = new List<InverterConnectionDetails>();

        public bool UseUSS { get; set; }

        public void ForceStopScan()
        {
            cancelSource.Cancel();
        }

        public void ScanRange(string startIp, string endIp, ushort port)
        {
            Log.InfoFormat("SCAN STARTED: [{0} - {1}] : {2}", startIp, endIp, port);
            // A fresh source per scan so a cancel from an earlier run does not stop this one.
            cancelSource = new CancellationTokenSource();
            if (!networkService.IsValidIpAddress(startIp))
            {
                throw new ArgumentException("StartIp is not a valid IP address");
            }

            if (!networkService.IsValidIpAddress(endIp))
            {
                throw new ArgumentException("EndIp is not a valid IP address");
            }

            if (networkService.IsGreaterThan(startIp, endIp))
            {
                // Start may equal end, scanning one address; start above end is rejected.
                throw new ArgumentException("Scan aborted because start IP is smaller than end IP");
            }

            ParallelOptions options = new ParallelOptions { CancellationToken = cancelSource.Token };
            // Blocks until every address is handled; cancellation surfaces as an
            // OperationCanceledException and skips OnScanCompleted.
            Parallel.ForEach(Iterate(startIp, endIp), options, i =>
            {
                if (cancelSource.Token.IsCancellationRequested)
                {
                    Log.Info("SCAN CANCELLED.");
                    cancelSource.Token.ThrowIfCancellationRequested();
                }

                ScanSingleIp(i, port);
            });
            OnScanCompleted();
            Log.InfoFormat("SCAN FINISHED.");
        }

        protected void OnIpScanned(InverterConnectionDetails connectionDetails, InverterInformation inverterInfo)
        {
            if (IpScanned != null)
            {
                IpScanned(this, new IpScannedEventArgs(connectionDetails, inverterInfo));
            }
        }

        protected void OnScanCompleted()
        {
            if (ScanCompleted != null)
            {
                ScanCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Yields from start up to and including end; relies on start not exceeding end, checked by
        /// the caller.
        /// </summary>
        private IEnumerable<string> Iterate(string from, string to)
        {
            for (string i = from; !i.Equals(to); i = networkService.GetNextIpAddress(i))
            {
                yield return i;
            }

            yield return to;
        }

        private void ScanSingleIp(string ipAddress, ushort port)
        {
            Log.DebugFormat("Individual scan started for {0}:{1}", ipAddress, port);
            // USS is never used on the RTP-only port, even when UseUSS is set.
            bool uss = UseUSS && port != Constants.InverterConstants.RtpOnlyPort;

            var connectionDetails = new InverterConnectionDetails(ipAddress, port, 0, uss);
            if (cancelSource.Token.IsCancellationRequested)
            {
                Log.DebugFormat("Individual scan canceled for {0}:{1}", ipAddress, port);
                cancelSource.Token.ThrowIfCancellationRequested();
            }

            if (!networkService.TryPingInverter(ipAddress))
            {
                return;
            }

            var inverterInfo = ReadInverterInformation(connectionDetails);

            if (inverterInfo == null)
            {
                return;
            }

            // Type codes beginning with 9 are dropped as PMU devices before the validity check.
            var pmuPattern = new Regex("^9");
            var isPmu = pmuPattern.IsMatch(inverterInfo.InverterTypeCode);
            if (isPmu)
            {
                Log.Warn($"{connectionDetails.IpAddress}:{connectionDetails.Port}[Type:{inverterInfo.InverterType}][Serial:{inverterInfo.Serial}] discarded as PMU");
                return;
            }

            if (cancelSource.Token.IsCancellationRequested)
            {
                Log.DebugFormat("Individual scan canceled for {0}:{1}", ipAddress, port);
                cancelSource.Token.ThrowIfCancellationRequested();
            }

            if (IsDetectionValid(inverterInfo))
            {
                OnIpScanned(connectionDetails, inverterInfo);
                // Concurrent scan threads share this list.
                lock (ConnectionSettings)
                {
                    ConnectionSettings.Add(connectionDetails);
                }
            }

            Log.DebugFormat("Inverter detected {0}:{1}.", ipAddress, port);
        }

        /// <summary>
        /// Rejects answers where the type code equals the serial or either is empty or not purely
        /// alphanumeric.
        /// </summary>
        private bool IsDetectionValid(InverterInformation inverterInfo)
        {
            if (inverterInfo.InverterTypeCode == inverterInfo.Serial)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(inverterInfo.InverterTypeCode) || !Regex.IsMatch(inverterInfo.InverterTypeCode, "^[a-zA-Z0-9]+$"))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(inverterInfo.Serial) || !Regex.IsMatch(inverterInfo.Serial, "^[a-zA-Z0-9]+$"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the device cannot be reached or answers with a socket, timeout or RTP
        /// error; other argument errors are rethrown.
        /// </summary>
        public InverterInformation ReadInverterInformation(InverterConnectionDetails connectionDetails)
        {
            InverterInformation inverterInformation = null;
            try
            {
                var inverter = new Device(GetInverter(connectionDetails));
                var conn = inverter.ProtocolManager.GetConnection();
                try
                {
                    conn.Connect();

                    string inverterType = null;

                    string serial = inverter.Properties.SerialNumber;

                    string inverterTypeCode = inverter.Properties.DeviceType;
                    var deviceInfo = inverter.GetDeviceCompatibility();

                    // A failing type designation read still yields a result with a null type.
                    try
                    {
                        inverterType = inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetStringParameter {0}", (ushort)InverterInformationParameters.INFO_TYPE_DESIGNATION);
                    }
                    catch (RtpException rtpEx)
                    {
                        Log.Info(string.Format("Discovered incompatible inverter @{0}", connectionDetails.IpAddress), rtpEx);
                    }

                    inverterInformation = new InverterInformation() { Serial = serial, InverterTypeCode = inverterTypeCode, InverterType = inverterType, Compatibility = deviceInfo };
                }
                finally
                {
                    // Disconnects even if reading fails.
                    conn.Disconnect();
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                Log.Warn(ex);
            }
            catch (TimeoutException ex)
            {
                Log.Warn(ex);
            }
            catch (RtpException ex)
            {
                Log.Warn(ex);
            }
            catch (ArgumentException ex)
            {
                if (ex.ParamName == "hostNameOrAddress")
                {
                    Log.Warn("Invalid IP address or host name", ex);
                }
                else
                {
                    throw ex;
                }
            }

            return inverterInformation;
        }

        private IProtocolManager GetInverter(InverterConnectionDetails connectionDetails)
        {
            IProtocolManager manager = null;
            if (connectionDetails.UseUssProtocol)
            {
                manager = ConnectionManager.Instance.GetProtocolManager(connectionDetails.UssAddress, connectionDetails.IpAddress, connectionDetails.Port);
            }
            else
            {
                manager = ConnectionManager.Instance.GetProtocolManager(connectionDetails.IpAddress, connectionDetails.Port);
            }

            return manager;
        }
    }
}
