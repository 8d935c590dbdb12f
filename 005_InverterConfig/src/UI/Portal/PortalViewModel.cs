/*
 * Lets the user choose the portal server an inverter reports to, view and reset the last-sent
 * dates for data, errors and GAK data, run a portal test and trigger a configuration send. The
 * read hooks build parameter adapters for the server IP and the send-data-active register, then
 * match the inverter's stored URL or IP against the built-in server list. Saving runs
 * SaveFunctionProgress as a progress task: it writes a changed server URL, writes or rejects the
 * dates and records which dates were out of range in flags. The follow-up action in OnSaveView
 * reads those flags. The configuration-send button state lives in a nested
 * SendConfigurationViewModel whose polling timer starts once InitParameters has read the
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using ComDLL.Protocols.Rtp;
using ComDLL.Protocols.Uss;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Constants;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.Ethernet;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using Galaxy.Extensions;

namespace InverterConfig.UI.Portal
{
    public class PortalViewModel : SavingViewModel, IDisposable
    {
        #region Members

        /// <summary>
        /// ServerIpRegister is read through four adapters at sub-indexes 0 to 3, while
        /// ServerUrlRegister is only read and written as a string through special RTP functions.
        /// </summary>
        private const ushort ServerUrlRegister = 471;
        private const ushort SendDataActiveRegister = 473;
        private const ushort ServerIpRegister = 474;

        /// <summary>
        /// Created in ReadFill; both ReadFinalize and the SelectedServer setter use it, so a
        /// non-null server cannot be selected before ReadFill has run.
        /// </summary>
        private IPParameterWrapper serverIpWrapper;
        /// <summary>
        /// Server matched when the parameters were read, or null if nothing matched;
        /// SaveFunctionProgress writes the URL only when SelectedServer differs from it.
        /// </summary>
        private DataServer initialServer;

        private ICommand resetGakDataDate;
        private ICommand resetErrorDate;
        private ICommand resetDataDate;
        private ICommand sendTestFunctionCommand;

        private ICommand sendConfiguration;
        private ICommand refresh;
        private string portalName;
        private bool areSCBsAvailable;
        private SendConfigurationViewModel sendConfigurationVM;
        private string lastSentData;
        private string lastSentError;
        private string lastSentGakData;
        private DataServer selectedServer;
        private DateTime sendDateData;
        private DateTime sendDateError;
        private DateTime sendDateGakData;
        private SavingParameterAdapter sendDataActiveParameter;
        /// <summary>
        /// Reset to true at the start of each SaveFunctionProgress and cleared there for each date
        /// that falls outside the range from MinimumDate to now; the OnSaveView follow-up action
        /// reads them afterwards.
        /// </summary>
        private bool isDateDataInCorrectFormat = true;
        private bool isDateErrorInCorrectFormat = true;
        private bool isDateGakInCorrectFormat = true;

        #endregion

        #region Properties

        #region Commands

        /// <summary>
        /// Each command is created on the first get and the same instance is returned after that;
        /// the same pattern is used for all six commands.
        /// </summary>
        public ICommand ResetGakDataDate
        {
            get
            {
                if (resetGakDataDate == null)
                {
                    resetGakDataDate = new RelayCommand(param => ResetGAKDataDateFunction());
                }

                return resetGakDataDate;
            }
        }

        public ICommand ResetErrorDate
        {
            get
            {
                if (resetErrorDate == null)
                {
                    resetErrorDate = new RelayCommand(param => ResetErrorDateFunction());
                }

                return resetErrorDate;
            }
        }

        public ICommand ResetDataDate
        {
            get
            {
                if (resetDataDate == null)
                {
                    resetDataDate = new RelayCommand(param => ResetDataDateFunction());
                }

                return resetDataDate;
            }
        }

        public ICommand SendTestFunctionCommand
        {
            get
            {
                if (sendTestFunctionCommand == null)
                {
                    sendTestFunctionCommand = new RelayCommand(param => SendTestFunction());
                }

                return sendTestFunctionCommand;
            }
        }

        public ICommand SendConfiguration
        {
            get
            {
                if (sendConfiguration == null)
                {
                    sendConfiguration = new RelayCommand(param => SendConfigurationFunction());
                }

                return sendConfiguration;
            }
        }

        public ICommand Refresh
        {
            get
            {
                if (refresh == null)
                {
                    refresh = new RelayCommand(param => RefreshFunction());
                }

                return refresh;
            }
        }

        #endregion

        public string PortalName
        {
            get
            {
                return portalName;
            }
            set
            {
                portalName = value;
                RaisePropertyChanged("PortalName");
            }
        }

        public bool AreSCBsAvailable
        {
            get
            {
                return areSCBsAvailable;
            }
            set
            {
                areSCBsAvailable = value;
                RaisePropertyChanged("AreSCBsAvailable");
            }
        }

        public SendConfigurationViewModel SendConfigurationVM
        {
            get
            {
                return sendConfigurationVM;
            }
            set
            {
                sendConfigurationVM = value;
                RaisePropertyChanged("SendConfigurationVM");
            }
        }

        public string LastSentData
        {
            get
            {
                return lastSentData;
            }

            // Only RefreshFunctionProgress sets this text, from SendDateData after the guarded
            // setter has run.
            private set
            {
                lastSentData = value;
                RaisePropertyChanged("LastSentData");
            }
        }

        public string LastSentError
        {
            get
            {
                return lastSentError;
            }

            private set
            {
                lastSentError = value;
                RaisePropertyChanged("LastSentError");
            }
        }

        public string LastSentGakData
        {
            get
            {
                return lastSentGakData;
            }

            set
            {
                lastSentGakData = value;
                RaisePropertyChanged("LastSentGakData");
            }
        }

        /// <summary>
        /// The order matters: ReadFinalize falls back to the first entry when neither the URL nor
        /// the IP matches.
        /// </summary>
        public List<DataServer> Servers { get; set; }

        public DataServer SelectedServer
        {
            get
            {
                return selectedServer;
            }
            set
            {
                selectedServer = value;
                // Selecting a server pushes its IP string into the four IP adapters, so the next
                // save writes that IP; a null selection leaves the adapters unchanged.
                if (value != null)
                {
                    serverIpWrapper.SetIpFromString(value.IpAddress);
                }

                RaisePropertyChanged("SelectedServer");
            }
        }

        public DateTime SendDateData
        {
            get
            {
                return sendDateData;
            }
            set
            {
                // An equal value or DateTime.MinValue is ignored with no change notification, so
                // assigning the default date keeps the previous date; the same guard applies to
                // SendDateError.
                if (sendDateData != value && value > DateTime.MinValue)
                {
                    sendDateData = value;
                    RaisePropertyChanged("SendDateData");
                }
            }
        }

        public DateTime SendDateError
        {
            get
            {
                return sendDateError;
            }
            set
            {
                if (sendDateError != value && value > DateTime.MinValue)
                {
                    sendDateError = value;
                    RaisePropertyChanged("SendDateError");
                }
            }
        }

        public DateTime SendDateGakData
        {
            get
            {
                return sendDateGakData;
            }
            set
            {
                // Unlike the data and error dates, this setter has no guard, so every assignment,
                // including DateTime.MinValue, is stored and raises a notification.
                sendDateGakData = value;
                RaisePropertyChanged("SendDateGakData");
            }
        }

        public SavingParameterAdapter SendDataActiveParameter
        {
            get
            {
                return sendDataActiveParameter;
            }
            set
            {
                sendDataActiveParameter = value;
                RaisePropertyChanged("SendDataActiveParameter");
            }
        }

        #endregion

        #region Constructors

        public PortalViewModel()
        {
            // Two fixed server entries; each pairs a URL with an IP so the inverter's setting can
            // be matched by either value.
            Servers = new List<DataServer>
                     {
                       new DataServer()
                       { Name = "REFUlog", UrlAddress = "dcs.logportal.example", IpAddress = "203.0.113.10" },
                       new DataServer()
                       { Name = "Fleet Monitor", UrlAddress = "is.fleetmonitor.example", IpAddress = "203.0.113.20" }
                     };
        }

        /// <summary>
        /// Expects the arguments in order Connection, PasswordService, DeviceCapabilities; the
        /// casts use as, so a different type at index 2 gives null and reading SCBScan then throws.
        /// </summary>
        public override void SetUp(object[] args)
        {
            Connection = args[0] as Connection;
            passwordService = args[1] as PasswordService;
            AreSCBsAvailable = (args[2] as DeviceCapabilities).SCBScan;
            SendConfigurationVM = new SendConfigurationViewModel(Connection, passwordService);
        }

        #endregion

        #region Methods

        public void InitParameters()
        {
            // StartTimer is passed as the follow-up action, so polling of the send-configuration
            // register starts only after this view's parameters have been read.
            ProgressViewModel.ExecuteProgressTask(
                           "Init parameters",
                           ReadParameters,
                           SendConfigurationVM.StartTimer);
        }

        public void Dispose()
        {
            SendConfigurationVM.Dispose();
        }

        #endregion

        #region Helpers

        #region Overriden Read Methods

        /// <summary>
        /// Sets CultureLanguage from the saved language before the refresh, because
        /// RefreshFunctionProgress applies that culture to the thread before turning the dates into
        /// text.
        /// </summary>
        protected override void ReadInitialize()
        {
            base.ReadInitialize();
            PortalName = "REFUlog";
            CultureLanguage = new CultureInfo(Properties.Settings.Default.CurrentLanguage);

            RefreshFunctionProgress();
        }

        protected override void ReadFill()
        {
            // Builds a fresh wrapper whose four adapters use sub-indexes 0 to 3, then adds them to
            // ControlsList together with the send-data-active adapter so that reading and saving
            // include them.
            serverIpWrapper = new IPParameterWrapper()
            {
                ControlsList = new List<SavingParameterAdapter>()
            };

            for (byte i = 0; i < 4; i++)
            {
                SavingParameterAdapter adapter = new UintParameterAdapter(ServerIpRegister, i);
                serverIpWrapper.ControlsList.Add(adapter);
            }

            ControlsList.AddRange(serverIpWrapper.ControlsList);

            SendDataActiveParameter = new UintParameterAdapter(SendDataActiveRegister);
            ControlsList.Add(SendDataActiveParameter);
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            //Get portal information
            var serverUrl = Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>(
                                    "DORBETEC.GetStringParameter {0}",
                                    ServerUrlRegister);

            // The stored URL is tried first. If it is unknown, the IP built from the four adapters
            // is tried. For example, an unknown URL with an IP equal to the second entry's selects
            // the second entry and stores it as initialServer.
            var server = Servers.FirstOrDefault(i => i.UrlAddress == serverUrl);
            initialServer = server;

            //If can't found using the url searches it using the server ip
            if (server == null)
            {
                var ip = serverIpWrapper.IpToString();
                server = Servers.FirstOrDefault(i => i.IpAddress == ip);
                initialServer = server;
                if (server == null)
                {
                    // When nothing matches, the first server is shown but initialServer stays
                    // null, so the next save sees a difference and writes the first server's URL.
                    server = Servers[0];
                    initialServer = null;
                    requestService.RequestMessageBox(
                                    new MessageBoxArguments(
                                        InverterConfig.Resources.PortalWindow.UnknownServer,
                                        AssemblyInformation.CompanyName,
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Information),
                                    this);
                }
            }

            // The setter writes the chosen entry's IP back into the adapters, replacing the values
            // just read from the inverter.
            SelectedServer = server;
        }

        #region Saving Methods

        protected override void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            // SaveFunctionProgress runs as the progress task and the lambda is its follow-up
            // action. If any date flag is false, the rejected dates are set back to MinimumDate
            // and a no-changes message is shown instead of the base save. RTP and USS errors
            // produce a warning and any other exception is rethrown.
            ProgressViewModel.ExecuteProgressTask(
                            Messages.ProgressTaskSavingMessageText,
                            SaveFunctionProgress,
                            () =>
                            {
                                try
                                {
                                    if (!isDateDataInCorrectFormat
                                            || !isDateErrorInCorrectFormat
                                                || !isDateGakInCorrectFormat)
                                    {
                                        if (!isDateDataInCorrectFormat)
                                        {
                                            SendDateData = GlobalConstants.MinimumDate;
                                        }

                                        if (!isDateErrorInCorrectFormat)
                                        {
                                            SendDateError = GlobalConstants.MinimumDate;
                                        }

                                        // The GAK date is reset here only when SCBs are available.
                                        if (AreSCBsAvailable && !isDateGakInCorrectFormat)
                                        {
                                            SendDateGakData = GlobalConstants.MinimumDate;
                                        }

                                        if (!isDateErrorInCorrectFormat)
                                        {
                                            SendDateGakData = GlobalConstants.MinimumDate;
                                        }

                                        requestService.RequestMessageBox(
                                                        new MessageBoxArguments(
                                                            Messages.NoChangesMadeMessageText,
                                                            AssemblyInformation.CompanyName,
                                                            MessageBoxButton.OK,
                                                            MessageBoxImage.Information),
                                                        this);
                                    }
                                    else
                                    {
                                        // Reached only when all three flags are still true.
                                        base.OnSaveView(callback);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Protocol failures end the action with a warning message;
                                    // other exception types propagate through throw, which keeps
                                    // the original stack.
                                    if (ex is RtpException || ex is UssException)
                                    {
                                        requestService.RequestMessageBox(
                                                   new MessageBoxArguments(
                                                       InverterConfig.Resources.PortalWindow.CannotChangeServer,
                                                       AssemblyInformation.CompanyName,
                                                       MessageBoxButton.OK,
                                                       MessageBoxImage.Warning),
                                                   this);
                                        return;
                                    }

                                    throw;
                                }
                            });
        }

        #endregion

        #region Test Function Methods

        private void SendTestFunctionProgress()
        {
            // The boolean result of the test selects both the message text and the icon:
            // Information on success, Warning otherwise.
            var result = Connection.SendPortalTestFunction();

            var message = result ? Messages.SuccessfulTestMessageText : Messages.NotSuccessfulTestMessageText;
            var image = result ? MessageBoxImage.Information : MessageBoxImage.Warning;

            requestService.RequestMessageBox(
                            new MessageBoxArguments(
                                message,
                                "REFUlog",
                                MessageBoxButton.OK,
                                image),
                            this);
        }

        private void SendTestFunction()
        {
            ProgressViewModel.ExecuteProgressTask(
                           "Send portal test function",
                           SendTestFunctionProgress);
        }

        #endregion

        #region Reset Dates and device Methods
        /// <summary>
        /// Sets the date to MinimumDate; the next save sends it because it then differs from the
        /// date on the inverter and lies within the allowed range.
        /// </summary>
        private void ResetDataDateFunction()
        {
            SendDateData = GlobalConstants.MinimumDate;
        }

        private void ResetGAKDataDateFunction()
        {
            SendDateGakData = GlobalConstants.MinimumDate;
        }

        private void ResetErrorDateFunction()
        {
            SendDateError = GlobalConstants.MinimumDate;
        }

        #endregion

        #region Send Configuration Methods
        /// <summary>
        /// Calls the base save directly, with no callback and no success message, so the date-flag
        /// checks in this class's OnSaveView override are not applied.
        /// </summary>
        private void SendConfigurationFunctionProgress()
        {
            base.OnSaveView(null, false);
        }

        private void SendConfigurationFunction()
        {
            // Busy stays true until FinishSendConfiguration runs as the follow-up action of the
            // progress task.
            Busy = true;
            ProgressViewModel.ExecuteProgressTask(
                            Messages.ProgressTaskSendConfigurationMessageText,
                            SendConfigurationFunctionProgress,
                            FinishSendConfiguration);
        }

        private void FinishSendConfiguration()
        {
            Busy = false;
        }
        #endregion

        #region Refresh Methods

        private void RefreshFunction()
        {
            ProgressViewModel.ExecuteProgressTask(
                                Messages.ProgressTaskRefreshingMessageText,
                                RefreshFunctionProgress);
        }

        /// <summary>
        /// Reads the last-sent dates from the inverter and mirrors them as text; the culture is set
        /// on the running thread so ToString uses the selected language.
        /// </summary>
        private void RefreshFunctionProgress()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureLanguage;
                Thread.CurrentThread.CurrentUICulture = CultureLanguage;
                // The data and error dates are read first and the GAK date only when SCBs exist; a
                // FormatException from any of these reads sends every shown date to MinimumDate.
                SendDateData = Connection.GetLastDateData();
                SendDateError = Connection.GetLastDateError();
                if (AreSCBsAvailable)
                {
                    SendDateGakData = Connection.GetLastDateGAK();
                    LastSentGakData = SendDateGakData.ToString();
                }

                // The text comes from the property, not from the raw reading, so a
                // DateTime.MinValue reading that the setter ignored leaves the previous date in
                // the text.
                LastSentData = SendDateData.ToString();
                LastSentError = SendDateError.ToString();
            }
            catch (FormatException e)
            {
                Log.Warn("RefreshFunctionProgress: Error occurred", e);
                requestService.RequestMessageBox(
                                new MessageBoxArguments(
                                  InverterConfig.Resources.PortalWindow.IncorrectDateFormatMessage.SafeFormat(GlobalConstants.MinimumDate.ToString()),
                                  AssemblyInformation.CompanyName,
                                  MessageBoxButton.OK,
                                  MessageBoxImage.Information),
                                this);

                // MinimumDate is passed through the same setters, so the fields change only if
                // they held a different value.
                SendDateData = GlobalConstants.MinimumDate;
                SendDateError = GlobalConstants.MinimumDate;
                if (AreSCBsAvailable)
                {
                    SendDateGakData = GlobalConstants.MinimumDate;
                    LastSentGakData = SendDateGakData.ToString();
                }

                LastSentData = SendDateData.ToString();
                LastSentError = SendDateError.ToString();
            }
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Runs inside the save progress task and prepares the flags that the OnSaveView follow-up
        /// action checks afterwards.
        /// </summary>
        private void SaveFunctionProgress()
        {
            isDateDataInCorrectFormat = true;
            isDateErrorInCorrectFormat = true;
            isDateGakInCorrectFormat = true;

            //Set the URL Server
            if (initialServer != SelectedServer)
            {
                var status = Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>(
                                    "DORBETEC.SetStringParameter {0}, {1}, \"{2}\"",
                                    ServerUrlRegister,
                                    0,
                                    SelectedServer.UrlAddress);

                initialServer = SelectedServer;
            }

            // Compares against fresh reads from the inverter; the GAK date is not part of this
            // check, so a change to the GAK date alone is not written when the data and error
            // dates are unchanged.
            if (SendDateData == Connection.GetLastDateData() && SendDateError == Connection.GetLastDateError())
            {
                IsDataSavedWithSpecialFunction = false;
                return;
            }

            IsDataSavedWithSpecialFunction = true;

            // Dates are written only when both the data and the error date lie between MinimumDate
            // and the current time. For example, a data date one day in the future sends control
            // to the else branch and nothing is written.
            if (DateTime.Compare(SendDateData, GlobalConstants.MinimumDate) >= 0
                    && DateTime.Compare(SendDateData, DateTime.Now) <= 0
                        && DateTime.Compare(SendDateError, GlobalConstants.MinimumDate) >= 0
                            && DateTime.Compare(SendDateError, DateTime.Now) <= 0)
            {
                Connection.SetSendDataDate(SendDateData);
                Connection.SetSendErrorDate(SendDateError);
                // The data and error dates are already written at this point, so an out-of-range
                // GAK date only clears its own flag.
                if (AreSCBsAvailable)
                {
                    if (DateTime.Compare(SendDateGakData, GlobalConstants.MinimumDate) >= 0
                         && DateTime.Compare(SendDateGakData, DateTime.Now) <= 0)
                    {
                        Connection.SetSendGAKDataDate(SendDateGakData);
                    }
                    else
                    {
                        isDateGakInCorrectFormat = false;
                    }
                }
                else
                {
                    isDateGakInCorrectFormat = true;
                }
            }
            else
            {
                // Each date is checked on its own, so only the out-of-range one is flagged and
                // later reset by the OnSaveView follow-up action.
                if (DateTime.Compare(SendDateData, GlobalConstants.MinimumDate) < 0
                    || DateTime.Compare(SendDateData, DateTime.Now) > 0)
                {
                    isDateDataInCorrectFormat = false;
                }

                if (DateTime.Compare(SendDateError, GlobalConstants.MinimumDate) < 0
                    || DateTime.Compare(SendDateError, DateTime.Now) > 0)
                {
                    isDateErrorInCorrectFormat = false;
                }

                // Cleared because no date was written in this branch.
                IsDataSavedWithSpecialFunction = false;
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
