/*
 * Backs the connection dialog, where the user picks either a serial port or an Ethernet target (IP
 * address or host name) plus a USS address. The constructor fills the fields from application
 * settings. The connect command, when the view has marked the TCP and USS inputs valid, puts
 * ComDLL connection settings on the shared Connection and saves the settings. It then launches the
 * "DoConnect" request if the inputs are complete, and records the connection in
 * KnownConnections.xml under the local app data folder. The connection history window gets
 * SetConnectionData as a callback to fill the fields from a saved entry, and the indexer gives the
 * view its validation messages.
 */
using System;
using System.Linq;
using ComSettings = ComDLL.ConnectionSettings;
using System.Collections.ObjectModel;
using ComDLL;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Managers;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using Galaxy.Data;
using System.IO.Ports;
using System.Windows.Input;
using InverterConfig.Core.Utils;
using InverterConfig.Properties;
using InverterConfig.Resources;
using InverterConfig.UI.ConnectionHistoryWindow;
using InverterConfig.UI.XmlConnectionMgmt;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;

namespace InverterConfig.UI.Connect
{
    public class StaticIPViewModel : InverterConfigViewModelBase
    {
        /// <summary>
        /// Starting value of IPAddress, so the address field is never empty before settings are
        /// read.
        /// </summary>
        private const string EmptyIPAddress = "0.0.0.0";
        /// <summary>
        /// Used by both SaveSettings and SetConnectionSettings whenever the selected baud rate is
        /// null or 0.
        /// </summary>
        private const int DefaultBaudRate = 57600;

        private bool addressChecked;
        private ICommand connectCommand;
        private ICommand cancelCommand;
        private ICommand openConnectionHistoryCommand;
        private string hostName;
        private bool hostNameChecked;
        private string ipAddress;
        /// <summary>
        /// Set true during a connect attempt and reset to false when validation fails. The indexer
        /// only reports a missing COM port while it is true, so the error does not show before the
        /// first press.
        /// </summary>
        private bool OkButtonPressed;
        private ComPortInfo selectedComPort;
        private bool showScanResults;
        private ushort tcpPort;
        private bool useCom;
        private bool useEthernet;
        private byte ussAddress;
        private int? selectedBaudRate;


        public StaticIPViewModel(Core.Connection connection) : base(connection)
        {
            // IPAddress must get its default before ReadParameters, which overwrites it only when
            // the stored host is an IPv4 address.
            ShowScanResults = false;
            IPAddress = EmptyIPAddress;
            ReadParameters();
        }

        public bool AddressChecked
        {
            get
            {
                return addressChecked;
            }
            set
            {
                addressChecked = value;
                RaisePropertyChanged("AddressChecked");
            }
        }

        public int? SelectedBaudRate
        {
            get
            {
                return selectedBaudRate;
            }
            set
            {
                selectedBaudRate = value;
                RaisePropertyChanged("SelectedBaudRate");
            }
        }

        public ObservableCollection<ComPortInfo> ComPorts
        {
            // Each read enumerates the ports again and builds a new collection, so newly attached
            // ports show up.
            get { return new ObservableCollection<ComPortInfo>(ComPortManager.GetComPortsInfo()); }
        }

        /// <summary>
        /// The command to be used when the connect button is pressed.
        /// </summary>
        public ICommand ConnectCommand
        {
            get
            {
                if (connectCommand == null)
                {
                    // Created once on first access; the command parameter is ignored.
                    connectCommand = new RelayCommand((param) => ExecuteConnect());
                }
                return connectCommand;
            }
        }

        /// <summary>
        /// The command to be used when the cancel button in the connectionWindow is pressed.
        /// </summary>
        public ICommand ConnWinCancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Cancel does not just close the window: ConnWinExecuteCancel ends the whole
                    // process.
                    cancelCommand = new RelayCommand((param) => ConnWinExecuteCancel());
                }
                return cancelCommand;
            }
        }

        public ICommand OpenConnectionHistoryCommand
        {
            get
            {
                if (openConnectionHistoryCommand == null)
                {
                    openConnectionHistoryCommand = new RelayCommand((param) => OpenConnectionHistoryWindow());
                }
                return openConnectionHistoryCommand;
            }
        }

        public string HostName
        {
            get
            {
                return hostName;
            }
            set
            {
                hostName = value;
                RaisePropertyChanged("HostName");
            }
        }

        public bool HostNameChecked
        {
            get
            {
                return hostNameChecked;
            }
            set
            {
                hostNameChecked = value;
                RaisePropertyChanged("HostNameChecked");
            }
        }

        public string IPAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
                RaisePropertyChanged("IPAddress");
            }
        }


        public ComPortInfo SelectedComPort
        {
            get
            {
                return selectedComPort;
            }
            set
            {
                selectedComPort = value;
                RaisePropertyChanged("SelectedComPort");
            }
        }

        public bool ShowScanResults
        {
            get
            {
                return showScanResults;
            }
            set
            {
                showScanResults = value;
                RaisePropertyChanged("ShowScanResults");
            }
        }

        public ushort TcpPort
        {
            get
            {
                return tcpPort;
            }
            set
            {
                tcpPort = value;
                RaisePropertyChanged("TcpPort");
            }
        }

        public bool UseCom
        {
            get
            {
                return useCom;
            }
            set
            {
                useCom = value;
                RaisePropertyChanged("UseCom");
            }
        }

        public bool UseEthernet
        {
            get
            {
                return useEthernet;
            }
            set
            {
                useEthernet = value;
                RaisePropertyChanged("UseEthernet");
            }
        }

        public byte UssAddress
        {
            get
            {
                return ussAddress;
            }
            set
            {
                ussAddress = value;
                RaisePropertyChanged("UssAddress");
            }
        }

        /// <summary>
        /// Always set to false to make validation in the view work.
        /// </summary>
        public bool ValidTcp { get; set; }

        /// <summary>
        /// Always set to false to make validation in the view work.
        /// </summary>
        public bool ValidUss { get; set; }

        /// <summary>
        /// Implementation of the IDataErrorInfo which when
        /// getting an invalid value from the view causes binding with an error. 
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public override string this[string columnName]
        {
            get
            {
                // A HostName error is given only in host name mode over Ethernet. The check is
                // against the empty string, so a null HostName gives no error here.
                if (columnName == "HostName" && HostNameChecked &&
                    UseEthernet && HostName == string.Empty)
                {
                    return Messages.HostnameRequiredMessageText;
                }

                // The missing COM port error appears only after connect was pressed while serial
                // mode is chosen.
                if (columnName == "SelectedComPort" && UseCom &&
                    OkButtonPressed && SelectedComPort == null)
                {
                    return Messages.ComPortRequiredMessageText;
                }
                // Null means the property is valid.
                return null;
            }
        }

        /// <summary>
        /// Read parameters from settings.
        /// </summary>        
        public void ReadParameters()
        {
            try
            {

                // UseCom is derived as the opposite of UseEthernet, so after reading settings
                // exactly one transport is chosen.
                UseEthernet = Settings.Default.UseEthernet;
                UseCom = !UseEthernet;
                SelectedBaudRate = Settings.Default.BaudRate;

                try
                {
                    TcpPort = Settings.Default.TcpPort;
                }
                catch (NullReferenceException)
                {
                    Log.Error("TcpPort can be un-initialized, which will cause a null reference exception when reading the settings. " +
                        "This is not a critical exception as the TCPPort mustn't necessarily have default values.");
                }

                // The stored port name is upper-cased and matched against the current port names.
                // If none match, SelectedComPort becomes null. If the stored name is null, ToUpper
                // throws and the outer catch falls back to address mode.
                SelectedComPort = ComPorts.FirstOrDefault(comPort => comPort.Port == Settings.Default.ComPort.ToUpper());
                UssAddress = Settings.Default.UssAddress;

                var hostName = Settings.Default.HostName;
                if (string.IsNullOrWhiteSpace(hostName))
                {
                    AddressChecked = true;
                }
                else if (IPManager.IsIPv4(hostName))
                {
                    IPAddress = hostName;
                    AddressChecked = true;
                }
                else
                {
                    HostName = hostName;
                    HostNameChecked = true;
                }

            }
            catch (Exception ex)
            {
                // Any failure while reading settings leaves the dialog in IP address mode.
                Log.Error(Messages.InitSettingsException, ex);
                AddressChecked = true;
            }
        }


        #region private methods

        /// <summary>
        /// The method called when the connect button is pressed.
        /// </summary>
        private void ExecuteConnect()
        {
            // Nothing happens unless the view has set both validation flags.
            if (ValidTcp && ValidUss)
            {
                new CommandLineHelper().ParseCommandLineParameters();
                // Set before the settings are built so the indexer can flag a missing COM port for
                // this attempt.
                OkButtonPressed = true;
                // Save the connection settings to the connection object                
                SetConnectionSettings();
                // Save the settings to the settings file
                SaveSettings();

                // Connection settings and saved settings are written before validation, so even an
                // incomplete choice is stored. Validation then only decides whether the connect
                // request is launched.
                ValidateInputsAndRequestConnect();

                // The history entry is written after validation, whether or not the request was
                // launched.
                SaveConnectionToKnownConnections();
            }
        }

        private void SaveConnectionToKnownConnections()
        {
            //Read all entries to xml file.           
            string companyName = AssemblyInformation.CompanyName;
            string productName = AssemblyInformation.ProductName;
            PathUtil pathUtil = new PathUtil { CompanyName = companyName, ProductName = productName };
            // The history file sits in the local app data folder built from the company and
            // product names.
            string knownConnectionsFile = pathUtil.GetLocalAppDataPath() + "\\KnownConnections.xml";
            XmlSerializer SerializerObj = new XmlSerializer(typeof(XmlConnections));
            Stream stream = null;

            //Should be empty on the first time and when no old lines exist.
            XmlConnections knownConnections = null;
            try
            {
                stream = File.OpenRead(knownConnectionsFile);
                // Any failure to open or read the file, such as a missing file on the first run,
                // leads to a new empty list in the catch.
                knownConnections = SerializerObj.Deserialize(stream) as XmlConnections;
                stream.Close();
            }
            catch (Exception)
            {
                knownConnections = new XmlConnections();
            }
            
            XmlConnection newEntry = getCurrentGuiConnection();

            // A matching entry only gets a new timestamp, so the same connection is never stored
            // twice.
            if (!hasFoundOldEntry(newEntry, knownConnections)) 
            {
                knownConnections.KnownInverterConnections.Add(newEntry);
            }

            const string germanTimeFormat = "HH:mm dd.MM.yyyy";
            var provider = new CultureInfo("de-DE");
            // Entries are sorted by their parsed timestamp ascending and then reversed, so the
            // newest comes first. ParseExact throws if any stored timestamp does not follow the
            // "HH:mm dd.MM.yyyy" pattern.
            ObservableCollection<XmlConnection> newKnownConnections = new ObservableCollection<XmlConnection>(knownConnections.KnownInverterConnections.OrderBy(p => DateTime.ParseExact(p.LastConnectionDate, germanTimeFormat, provider)).Reverse());
            knownConnections.KnownInverterConnections = newKnownConnections;

            //Finally save current connections to file again.
            SerializerObj = new XmlSerializer(typeof(XmlConnections));            
            // The whole list, with the new or updated entry, is written back to the same file.
            Stream outStream = File.OpenWrite(knownConnectionsFile);
            SerializerObj.Serialize(outStream, knownConnections);
            outStream.Close();
        }

        private XmlConnection getCurrentGuiConnection()
        {
            XmlConnection newConnection = new XmlConnection();
            newConnection.IsEth = UseEthernet; 
            newConnection.IsIp = AddressChecked;
            // Null fields become empty strings so that hasFoundOldEntry compares plain strings.
            newConnection.Ip = IPAddress == null ? "" : IPAddress;
            newConnection.Hostname = HostName == null ? "" : HostName;
            newConnection.TcpPort = TcpPort.ToString();
            newConnection.SerialCommPort = "";
            if (null != SelectedComPort && SelectedComPort.Port != null) 
            {
                string input = SelectedComPort.Port;
                // Only the digits of the port name are stored, for example "COM12" becomes "12".
                // SetComPort matches on these digits later.
                newConnection.SerialCommPort = GetNumbers(input);
            }
            newConnection.Baudrate = SelectedBaudRate == null ? "" : SelectedBaudRate.Value.ToString();
            newConnection.UssAddr = UssAddress.ToString();
            // Written in the same pattern that SaveConnectionToKnownConnections parses when
            // sorting.
            newConnection.LastConnectionDate = DateTime.Now.ToString("HH:mm dd.MM.yyyy", DateTimeFormatInfo.InvariantInfo).ToString();
            return newConnection;
        }

        /// <summary>
        /// An entry matches when its transport is the same. For Ethernet, IsIp and TCP port must
        /// also match, plus the IP address or the host name depending on IsIp. For serial, the port
        /// digits and baud rate must match. The USS address is never compared. The first match gets
        /// the new timestamp and the search stops.
        /// </summary>
        private bool hasFoundOldEntry(XmlConnection inGuiEntry, XmlConnections inKnownConnections) 
        {
            bool hasFoundOldEntry = false;
            foreach (var row in inKnownConnections.KnownInverterConnections)
            {
                if (inGuiEntry.IsEth == row.IsEth)
                {
                    if (inGuiEntry.IsEth)
                    {
                        if (inGuiEntry.IsIp != row.IsIp ||
                            (inGuiEntry.TcpPort != row.TcpPort) ||
                            (inGuiEntry.IsIp ? inGuiEntry.Ip != row.Ip : inGuiEntry.Hostname != row.Hostname))
                        {
                            continue;
                        }

                    }
                    else 
                    {
                        if (inGuiEntry.SerialCommPort != row.SerialCommPort ||
                            inGuiEntry.Baudrate != row.Baudrate)
                        {
                            continue;
                        }
                    }
                    row.LastConnectionDate = inGuiEntry.LastConnectionDate;
                    hasFoundOldEntry = true;
                    break;

                }
            }
            return hasFoundOldEntry;
        }
     

        /// <summary>
        /// Method for handling when the cancel button in the connectionWindow is pressed.
        /// </summary>
        private void ConnWinExecuteCancel()
        {            
            // Exits the process with code 0 at once, without any further close handling.
            Environment.Exit(0);
        }

        private void OpenConnectionHistoryWindow()
        {
            // The history window gets this model's SetConnectionData, so choosing an entry there
            // fills these fields.
            ConnectionHistoryViewModel.SetConnectionDataCallback callback = SetConnectionData;
            requestService.OpenWindow(WindowDescriptors.ConnectionHistoryWindow, new object[] { callback });
        }

        private void SaveSettings()
        {
            // One setting holds either the IP address or the host name. ReadParameters later tells
            // them apart with the IPv4 check.
            Settings.Default.HostName = AddressChecked ? IPAddress : HostName;
            // If no port is selected, the previously stored port is kept.
            Settings.Default.ComPort = SelectedComPort != null ? SelectedComPort.Port : Settings.Default.ComPort;
            Settings.Default.TcpPort = TcpPort;
            Settings.Default.UssAddress = UssAddress;
            Settings.Default.UseEthernet = UseEthernet;
            // For example, a null or 0 selection is saved as 57600, and 115200 is saved as is.
            Settings.Default.BaudRate = SelectedBaudRate.HasValue && SelectedBaudRate.Value != 0 ? SelectedBaudRate.Value : DefaultBaudRate;
            try
            {
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Log.Error("Unable to save configuration", ex);
            }
        }

        /// <summary>
        /// Sets the connection settings depending on the choice 
        /// of connection type (RS232/Ethernet).
        /// </summary>
        private void SetConnectionSettings()
        {
            Connection.CompanyName = AssemblyInformation.CompanyName;

            ComSettings.ConnectionSettingsBase connectionSettings;
            if (UseCom)
            {
                // Serial links always use even parity. With no port selected, ComPort is null.
                connectionSettings = new ComSettings.SerialConnectionSettings
                {
                    ComPort = SelectedComPort?.Port,
                    Parity = Parity.Even,
                    BaudRate = SelectedBaudRate.HasValue && SelectedBaudRate.Value != 0 ? SelectedBaudRate.Value : DefaultBaudRate
                };
            }
            else
            {
                connectionSettings = new ComSettings.EthernetConnectionSettings
                {
                    IpAddress = HostNameChecked ? HostName : IPAddress,
                    Port = TcpPort
                };
            }
            // The USS address and the USS protocol flag apply to both serial and Ethernet
            // settings.
            connectionSettings.UssAddress = UssAddress;
            connectionSettings.UseUssProtocol = true;
            Connection.ConnectionSettings = connectionSettings;
        }

   
        private void ValidateInputsAndRequestConnect()
        {
            // SelectedComPort == 'Choose port', no port selected.
            if (UseCom && SelectedComPort == null)
            {
                // Resetting the flag means the COM port error is no longer reported until the next
                // connect press.
                OkButtonPressed = false;
                return;
            }

            // Hostname but no hostname was entered.
            if (UseEthernet && HostNameChecked && string.IsNullOrWhiteSpace(HostName))
            {
                OkButtonPressed = false;
                return;
            }

            // Only reached when the chosen transport has its port or host name filled in.
            requestService.LaunchRequest("DoConnect");
        }

        #endregion
        #region DataFetchExtention

        /// <summary>
        ///  Set the  Ethernet/RS232 connection data when choosing from the ConnectionsHistory.
        /// </summary>
        /// <param name="inConnectionData"></param>
        public void SetConnectionData(XmlConnection inConnectionData)
        {
            // Switches the mode flags to match the saved transport before copying its values, so
            // the indexer and SaveSettings see a consistent state.
            if (inConnectionData.IsEth)
            {
                UseEthernet = true;
                UseCom = false;

                if (inConnectionData.IsIp == true)
                {
                    AddressChecked = true;
                    HostNameChecked = false;
                    IPAddress = inConnectionData.Ip;
                }
                else
                {
                    AddressChecked = false;
                    HostNameChecked = true;
                    HostName = inConnectionData.Hostname;
                }
                ushort tempTcpPort = 0;
                // TryParse gives 0 on failure, so an empty or non-numeric port such as "" ends up
                // as TcpPort 0.
                ushort.TryParse(inConnectionData.TcpPort, out tempTcpPort);
                TcpPort = tempTcpPort;
            }
            else
            {
                UseEthernet = false;
                UseCom = true;
                // Serial entries reset to address mode, the same default ReadParameters uses for a
                // blank host.
                AddressChecked = true;
                HostNameChecked = false;
                SetComPort(inConnectionData);

                int bAudRate = 0;
                int.TryParse(inConnectionData.Baudrate, out bAudRate);
                // An unreadable baud rate becomes 0, which SaveSettings and SetConnectionSettings
                // replace with 57600.
                SelectedBaudRate = bAudRate;
            }
            byte tempUssAddr = 0;
            byte.TryParse(inConnectionData.UssAddr, out tempUssAddr);
            // Values outside 0 to 255, such as "300", fail to parse and give USS address 0.
            UssAddress = tempUssAddr;
        }

        private void SetComPort(XmlConnection inConnectionData)
        {
            int tempComPort = 0;
            // The stored value holds only port digits, so it is compared numerically with the
            // digits of each current port, and "3" matches "COM3". The first match is selected;
            // without one, SelectedComPort keeps its previous value.
            int.TryParse(inConnectionData.SerialCommPort, out tempComPort);
            foreach (ComPortInfo comPortInfo in ComPorts)
            {
                string input = GetNumbers(comPortInfo.Port);
                int tempComPortBox = -1;
                int.TryParse(input, out tempComPortBox);
                if (tempComPort == tempComPortBox) 
                {
                    SelectedComPort = comPortInfo;
                    break;
                }
            }
        }
        #endregion
        #region Default

        /// <summary>
        /// Get numbers from an input string
        /// </summary>
        /// <param name="input"></param>
        /// <returns>Pure digits (as a string) from the input</returns>
        private static string GetNumbers(string input)
        {
            // Keeps only the digit characters in their order, for example "COM12" gives "12" and a
            // name without digits gives an empty string.
            return new string(input.Where(c => char.IsDigit(c)).ToArray());
        }
        #endregion
    }
}
