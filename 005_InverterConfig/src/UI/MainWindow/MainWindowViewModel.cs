/*
 * Drives the main configuration window: it exposes the menu commands, the connection status and
 * progress text, and the list of monitoring tabs the view binds to. SetUp receives the connection,
 * password, reboot and updater services. InitConnectingWorker rebuilds the fixed tabs and creates
 * a BackgroundWorker, and ConnectAndInitialize runs that worker, which connects, detects device
 * capabilities, adds the matching tabs, reads static details and then reads each tab's parameters.
 * On completion the UI is enabled, cyclic actual-data reading starts and the registered success
 * callback fires. Reboot events, messenger notifications and connection-loss handlers all lead
 * back into the same reconnect and new-connection paths.
 */
namespace InverterConfig.UI.MainWindow
{
    #region Using Directives

    #region Using System Directives
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Shell;
    using System.Linq;
    #endregion

    #region Using Galaxy Directives
    using Galaxy.Constants;
    using Galaxy.Extensions;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.WPF;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    #endregion

    #region Using ComDLL
    using ComDLL.Device;
    using ComDLL.Device.DeviceParameters;
    #endregion

    #region Using InverterConfig.Core
    using Core.DeviceCapabilities;
    using Core.Reboot;
    using Core.Parameters;
    using Core.CountryCode;
    using Core.Enums;
    using Core.Constants;
    using Core.Exceptions;
    using Core.ParameterAdapters;
    using Core.Entities;
    using Core.Managers;
    using Core.Extensions;
    #endregion

    #region Using InverterConfig.UI
    using UI.ActualData;
    using UI.MonitoringTabs;
    using UI.InverterDetails;
    using UI.FirmwareUpdate;

    #endregion

    #region Using InverterConfig Directives

    using ExceptionTranslation;
    using Helpers;
    using Properties;
    using Resources;

    using MainWindowResources = InverterConfig.Resources.MainWindow;
    using ReactivePowerSettingsWindowResources = InverterConfig.Resources.ReactivePowerSettingsWindow;
    using CountryBasedSettingsWindowResources = InverterConfig.Resources.CountryBasedSettingsWindow;

    #endregion

    #region Using InverterConfig.FrameworkExtensions
    using FrameworkExtensions;
    using Galaxy.Data;
    #endregion

    #endregion

    /// <summary>
    /// Main-window view model built on SavingViewModel, which supplies ProgressViewModel,
    /// requestService, passwordService, Connection, the nominal values and CultureLanguage used
    /// throughout. It is built in two steps: the constructor prepares UI state without a device,
    /// and SetUp must then be called before any command that touches Connection or the services
    /// runs.
    /// </summary>
    public class MainWindowViewModel : SavingViewModel
    {
        #region Private members

        #region Commands

        /// <summary>
        /// Cache used by GetRelayCommand, keyed by the command name each property passes, so every
        /// command property returns the same instance on each read instead of a new one per binding
        /// evaluation.
        /// </summary>
        private Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();

        #endregion

        #region Other private members

        /// <summary>
        /// Replaced by a new BackgroundWorker on each InitConnectingWorker call;
        /// ConnectAndInitialize and ReadParametersProgress use whichever instance was created last.
        /// </summary>
        private BackgroundWorker connectingWorker;

        /// <summary>
        /// Count of parameters reported so far by the connection's read-progress callback; reset to
        /// 0 in the constructor and at the start of each ConnectingWork so the percentage restarts
        /// for every connect.
        /// </summary>
        private int readingProgress;

        /// <summary>
        /// True until the first successful connect that reaches parameter reading, so the
        /// tab-selection request is sent only once per view model lifetime.
        /// </summary>
        private bool isFirstLoad;

        /// <summary>
        /// Assigned in SetUp from the third argument; its RebootRequested event is wired to
        /// WaitAndDoActionEvent and it is passed on to windows that may trigger a reboot.
        /// </summary>
        private RebootService rebootService;

        /// <summary>
        /// Only assigned in ConnectingWork, after the device is connected, so the password-level
        /// handler and ProgressReadParameters depend on a connect having run first.
        /// </summary>
        private CountryService countryService;

        #region ApplicationUpdater

        /// <summary>
        /// Fourth SetUp argument; OnCheckForUpdates initialises it lazily when its SparkleUpdater
        /// is still null.
        /// </summary>
        private ApplicationUpdater appUpdater;

        #endregion

        /// <summary>
        /// Converts business exceptions caught during connecting into the message text shown to the
        /// user.
        /// </summary>
        private readonly ExceptionMngr exceptionMngr;

        /// <summary>
        /// Result of DeviceCapabilitiesDetector in ConnectingWork; it decides which optional tabs
        /// are added and is handed to the portal settings window.
        /// </summary>
        private DeviceCapabilities deviceCapabilities;

        /// <summary>
        /// Looks tabs up by grid option in the collection created in the constructor; it keeps that
        /// instance, so lookups only match while MonitoringTabs still holds the same collection.
        /// </summary>
        private readonly TabAccessor tabAccessor;

        /// <summary>
        /// Created in SetUp; its country and grid code adapters supply values for the firmware
        /// update window, and ProgressReadParameters reads its parameters.
        /// </summary>
        private CountryViewModel countryViewModel;

        /// <summary>
        /// Set through setCallbackConnectionSuccess and invoked at the end of the worker's
        /// completion handler, except when the worker ended with an error.
        /// </summary>
        private CallbackConnectionSuccess connectedCallback;

        private bool isEnabledIndividualPortalServerMenuItem;

        private bool isEnabledAnalogueInputConfigurationMenuItem;

        /// <summary>
        /// Ordered tabs shown by the view: the four always-visible tabs first, then one per
        /// capability option in detection order.
        /// </summary>
        private ObservableCollection<IMonitoringTab> monitoringTabs;

        private string portalName;

        private string title;

        private string connectedInformation;

        private System.Windows.Markup.XmlLanguage xmlLanguage;

        private bool isEnabled;

        private bool connected;

        private string connectedState;

        private bool isCountryCodeMenuVisible;

        private bool isRemotePowerControlMenuVisible;

        private string connectionDetailsString;

        /// <summary>
        /// True between starting a new connection or reconnect and the worker completing
        /// successfully; while set, disconnect-on-error notifications are ignored.
        /// </summary>
        private bool newConnectionInProgress;

        /// <summary>
        /// Starts as true and is overwritten from the detected capabilities during each connect.
        /// </summary>
        private bool isPartcipantScanAvailable = true;

        #endregion

        #endregion

        #region Bindable Properties

        #region Commands

        /// <summary>
        /// Commands are created lazily on first read of each property and then served from the
        /// cache; the lambdas read fields such as Connection only when executed, so they see the
        /// values current at click time.
        /// </summary>
        public ICommand CloseCommand
        {
            get { return this.GetRelayCommand(param => this.CloseApplication(), "CloseCommand"); }
        }

        public ICommand IPSettingsCommand
        {
            get
            {
                // Passes the reboot service along so that a change requiring a device restart can
                // raise RebootRequested, which this view model handles in WaitAndDoActionEvent.
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.EthernetConfigWindow, this.Connection, this.passwordService, this.rebootService),
                                                    "IPSettingsCommand");
            }
        }

        public ICommand AnalogueInputCommand
        {
            get
            {
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.AnalogInputsWindow, this.Connection, this.passwordService),
                                                    "AnalogueInputCommand");
            }
        }

        public ICommand OpenParameterExportWindowCommand
        {
            get
            {
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.ParameterExportWindow, this.Connection, this.passwordService),
                                                    "OpenParameterExportWindowCommand");
            }
        }

        public ICommand OpenParameterImportWindowCommand
        {
            // Import goes through OnOpenParameterImportWindow so that the parameters are read
            // again after a successful import.
            get { return this.GetRelayCommand(param => this.OnOpenParameterImportWindow(), "OpenParameterImportWindowCommand"); }
        }

        public ICommand OpenRebootWindowCommand
        {
            get
            {
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.RebootWindow, this.Connection, this.passwordService, this.rebootService),
                                                    "OpenRebootWindowCommand");
            }
        }


        /// <summary>
        /// Windows opened with only the connection need no password service, so they cannot change
        /// password-protected settings through it.
        /// </summary>
        public ICommand OpenErrorEventWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.ErrorEventWindow, this.Connection), "OpenErrorEventWindowCommand"); }
        }

        public ICommand PortalSettingsCommand
        {
            // Needs deviceCapabilities, which is only set after ConnectingWork has run.
            get { return GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.PortalSettingsWindow, this.Connection, this.passwordService, this.deviceCapabilities), "PortalSettingsCommand"); }
        }

        public ICommand OpenManualRestartCommand
        {
            // Checks that the restart parameters exist and hold data before the window is opened;
            // see ExecuteOpenManualRestartCommand.
            get { return GetRelayCommand(param => ExecuteOpenManualRestartCommand(), "OpenManualRestartCommand"); }
        }

        public ICommand ChangeCountryCodeCommand
        {
            // Also executed from ConnectingDoWork on the UI thread when the device has no country
            // or configuration set.
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.CountryCodeWindow, this.Connection, this.passwordService, this.rebootService), "ChangeCountryCodeCommand"); }
        }

        public ICommand RemotePowerControlCommand
        {
            get { return GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.RemotePowerControlWindow, this.Connection, this.passwordService), "RemotePowerControlCommand"); }
        }

        public ICommand FirmwareUpdateCommand
        {
            get
            {
                // Builds the update details at execution time from InverterDetailsVM and the
                // country view model; the adapters are cast to ReadingParameterAdapter and their
                // control values narrowed to ushort, so the country parameters must have been read
                // before this runs.
                return GetRelayCommand(param =>
                this.requestService.OpenWindow(WindowDescriptors.FirmwareUpdateWindow,
                new UpdateWindowDetails()
                {
                    DeviceType = this.InverterDetailsVM.DeviceType,
                    SerialNumber = this.InverterDetailsVM.SerialNumber,
                    MacAddress = this.InverterDetailsVM.MacAddress,
                    CountryName = this.InverterDetailsVM.CountryName,
                    CountryCode = (ushort) ((ReadingParameterAdapter) this.countryViewModel.CountryCodeAdapter).ControlValue,
                    GridCode = (ushort) ((ReadingParameterAdapter) this.countryViewModel.GridCodeAdapter).ControlValue,
                    FirmwarePackageVersion = this.InverterDetailsVM.FirmwarePackageVersion
                },
                 this.Connection),
                 "FirmwareUpdateCommand");
            }
        }

        public ICommand DataExportCommand
        {
            get
            {
                // Passes the MAC address shown in the details panel, which may be the unknown-text
                // placeholder when the device reported none.
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.DataExportWindow, this.Connection, this.passwordService, this.InverterDetailsVM.MacAddress),
                                                    "DataExportCommand");
            }
        }

        public ICommand RS485SettingsCommand
        {
            get
            {
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.RS485SettingsWindow, this.Connection, this.passwordService, this.rebootService),
                                                    "RS485SettingsCommand");
            }
        }

        public ICommand HeartbeatSettingsCommand
        {
            get
            {
                return this.GetRelayCommand(param =>
                                                this.requestService.OpenWindow(WindowDescriptors.HeartbeatSettingsWindow, this.Connection, this.passwordService),
                                                    "HeartbeatSettingsCommand");
            }
        }

        public ICommand ParticipantScanCommand
        {
            // Both participant commands execute an empty action, so invoking them has no effect
            // here.
            get { return this.GetRelayCommand(param => { }, "ParticipantScanCommand"); }
        }

        public ICommand ParticipantOverviewCommand
        {
            get { return this.GetRelayCommand(param => { }, "ParticipantOverviewCommand"); }
        }

        public ICommand DataLoggerSettingsCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.DataLoggerSettingsWindow, this.Connection, this.passwordService), "DataLoggerSettingsCommand"); }
        }

        public ICommand LanguageCommand
        {
            // Settings-only windows get null instead of a connection and work without a connected
            // device.
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.LanguageWindow, null), "LanguageCommand"); }
        }

        public ICommand SystemOfUnitsCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.SystemOfUnitsWindow, null), "SystemOfUnitsCommand"); }
        }

        public ICommand UpdateSettingsCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.UpdateSettingsWindow, null), "UpdateSettingsCommand"); }
        }

        public ICommand OpenPasswordWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.PasswordWindow, this.passwordService), "OpenPasswordWindowCommand"); }
        }

        public ICommand HelpAboutCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.AboutWindow, null), "HelpAboutCommand"); }
        }

        public ICommand HelpShowHelpCommand
        {
            // Opens the help file through OpenHelpPDF, which checks that the file exists and that
            // a PDF reader is registered first.
            get { return this.GetRelayCommand(param => this.OpenHelpPDF(), "HelpShowHelpCommand"); }
        }
        public ICommand CheckForUpdatesCommand
        {
            get { return this.GetRelayCommand(param => this.OnCheckForUpdates(), "CheckForUpdatesCommand"); }
        }

        public ICommand NewConnectionCommand
        {
            // Tears down the current connection, hides the main window and hands control to the
            // connect window.
            get { return this.GetRelayCommand(param => this.OpenNewConnection(), "NewConnectionCommand"); }
        }

        public ICommand ReconnectCommand
        {
            // Reconnects in place with the same Connection object, without going back to the
            // connect window.
            get { return this.GetRelayCommand(param => this.Reconnect(), "ReconnectCommand"); }
        }

        public ICommand SetTimeCommand
        {
            // Writes the PC's local time to the device immediately; OpenSetTimeWindowCommand
            // instead shows the device time first and asks.
            get { return this.GetRelayCommand(param => this.ExecuteSetTime(), "SetTimeCommand"); }
        }

        public ICommand OpenSetTimeWindowCommand
        {
            get { return this.GetRelayCommand(param => this.OpenSetTimeWindow(), "OpenSetTimeWindowCommand"); }
        }

        public ICommand ToggleUserClearanceCommand
        {
            // The two toggles read their parameter from the device, write the opposite value and
            // then raise PropertyChanged so the bound check state is read again.
            get { return this.GetRelayCommand(param => this.ToggleUserClearance(), "ToggleUserClearanceCommand"); }
        }

        public ICommand ToggleRemoteShutdownCommand
        {
            get { return this.GetRelayCommand(param => this.ToggleRemoteShutdown(), "ToggleRemoteShutdownCommand"); }
        }

        public ICommand OpenIndividualPortalServerCommand
        {
            get { return this.GetRelayCommand(param => this.OpenIndividualPortalServer(), "OpenIndividualPortalServerCommand"); }
        }

        public ICommand OpenTranslationsWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.TranslationsWindow, null), "OpenTranslationsWindowCommand"); }
        }

        #region SimulationCommand
        public ICommand OpenSimWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.SimulationWindow, this.Connection), "OpenSimWindowCommand"); }
        }
        #endregion

        public ICommand OpenQueryWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.ParameterQueryWindow, this.Connection), "OpenQueryWindowCommand"); }
        }

        public ICommand OpenConnectionHistoryWindowCommand
        {
            get { return this.GetRelayCommand(param => this.requestService.OpenWindow(WindowDescriptors.ConnectionHistoryWindow, this.Connection), "OpenConnectionHistoryWindowCommand"); }
        }

        #endregion

        /// <summary>
        /// Registers the delegate called when the connecting worker completes; it must be set
        /// before ConnectAndInitialize, because the completion handler invokes it without a null
        /// check on the cancelled and success paths.
        /// </summary>
        public void setCallbackConnectionSuccess(CallbackConnectionSuccess inConnectedCallback)
        {
            this.connectedCallback = inConnectedCallback;
        }

        #endregion 
        /// <summary>
        /// Can't use the DeviceParameterProvider, because in the ConnectionState before connecting a different set 
        /// of DeviceParameters should be used.
        /// </summary>
        public MainWindowViewModel()
        {
            // Sets a fixed portal name shown by the view; nothing else in this class changes it.
            this.PortalName = "REFUlog";
            this.exceptionMngr = new ExceptionMngr();

            // Update the ParameterProvider from the Common Data file --->
            ParametersProvider parametersProvider = new ParametersProvider();
            // Refreshes the shared parameter definitions from the common data before any device is
            // connected, so the later parameter lookups use the current definitions.
            parametersProvider.RefreshParametersFromCommonData();
            // <---

            this.isFirstLoad = true;
            
            // Progress starts hidden and without a taskbar state; StartTask and FinishTask switch
            // it on and off for each phase of connecting.
            this.ProgressViewModel.TaskbarProgressState = TaskbarItemProgressState.None;

            // The details panel shares this ProgressViewModel so its progress appears in the same
            // bar.
            this.InverterDetailsVM = new InverterDetailsViewModel()
                                         {
                                             ProgressViewModel = this.ProgressViewModel
                                         };
            this.MonitoringTabs = new ObservableCollection<IMonitoringTab>();
            // The accessor is built over the same collection instance just assigned, which is why
            // the tabs are later cleared and refilled rather than replaced.
            this.tabAccessor = new TabAccessor(this.MonitoringTabs);

            // Both the WPF XmlLanguage and the .NET culture come from the saved CurrentLanguage
            // setting; RefreshLanguage re-reads them the same way when the language changes.
            this.XmlLanguage = System.Windows.Markup.XmlLanguage.GetLanguage(Settings.Default.CurrentLanguage);
            this.CultureLanguage = System.Globalization.CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);
            // The initial title includes the product version; UpdateLocalizableText later sets it
            // to the product name alone.
            this.Title = AssemblyInformation.ProductName + " " + AssemblyInformation.ProductVersion;

            this.ProgressViewModel.ProgressVisibility = System.Windows.Visibility.Collapsed;

            this.ConnectionDetailsString = string.Empty;

            // Subscribes to messenger notifications for unit, language, reconnect and
            // missing-country events, handled in NotificationMessageHandler.
            this.readingProgress = 0;

            // Register the handlers for System Of Units and Language change
            RegisterNotificationHandlers();
        }


#region SavingViewModel Overrides

        /// <summary>
        /// Expects args in the order connection, password service, reboot service, application
        /// updater. Each is cast with as, so a wrong type gives null; the reboot and password
        /// services are dereferenced right away when their events are subscribed.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.Connection = args[0] as Core.Connection;
            this.passwordService = args[1] as PasswordService;
            this.rebootService = args[2] as RebootService;
            this.appUpdater = args[3] as ApplicationUpdater;

            // Subscribing here means every reboot requested through the shared reboot service,
            // from any window that received it, routes into WaitAndDoActionEvent.
            this.rebootService.RebootRequested += WaitAndDoActionEvent;

            // pwChanged to react to password change on device side
            this.passwordService.PasswordLevelChanged += PasswordLevelChangedHandler;

            // Both child view models are built with the connection received here, so SetUp must
            // run before the actual data view or the firmware update command is used.
            this.TheActualInverterDataViewModel = new ActualInverterDataViewModel(this.Connection);
            this.countryViewModel = new CountryViewModel() { Connection = this.Connection };
        }
        
        #endregion


        

        #region Bindable Properties

        /// <summary>
        /// The individual portal server item is currently always disabled after connecting; see
        /// CheckIndividualPortalServerMenuItemAvailability.
        /// </summary>
        public bool IsEnabledIndividualPortalServerMenuItem
        {
            get { return this.isEnabledIndividualPortalServerMenuItem; }
            set 
            { 
                this.isEnabledIndividualPortalServerMenuItem = value;
                this.RaisePropertyChanged("IsEnabledIndividualPortalServerMenuItem");
            }
        }

        /// <summary>
        /// Enabled after connecting only when isFirmwareForV3OrOlder returns true.
        /// </summary>
        public bool IsEnabledAnalogueInputConfigurationMenuItem
        {
            get { return this.isEnabledAnalogueInputConfigurationMenuItem; }
            set 
            { 
                this.isEnabledAnalogueInputConfigurationMenuItem = value;
                RaisePropertyChanged("IsEnabledAnalogueInputConfigurationMenuItem");
            }
        }

#region Commands
        
        /// <summary>
        /// Reads parameters 953 to 957 and opens the manual restart window only if all five exist
        /// on the device and at least one holds a nonzero value; otherwise it shows the
        /// functionality-not-supported message and returns.
        /// </summary>
        private void ExecuteOpenManualRestartCommand()
        {
            // One missing parameter is enough to reject the command; the checks stop at the first
            // missing one.
            bool parameterNotExists = !ParameterExists(953)
                                      || !ParameterExists(954)
                                      || !ParameterExists(955)
                                      || !ParameterExists(956)
                                      || !ParameterExists(957);

            if (parameterNotExists)
            {
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.FunctionalityNotSupported,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk)
                    , this);
                return;
            }

            // The window receives the five read values in parameter order followed by the
            // connection as the sixth element.
            object[] controlArguments = new object[]
                                      {
                                          GetParameterValueForPNU(953),
                                          GetParameterValueForPNU(954),
                                          GetParameterValueForPNU(955),
                                          GetParameterValueForPNU(956),
                                          GetParameterValueForPNU(957),
                                          this.Connection
                                      };

            // The connection entry is not a ParameterValue, so it always counts as empty here; the
            // result is true only when every read value is zero. Example: values 0, 0, 3, 0, 0
            // give false and the window opens.
            bool noData = controlArguments.All(q => !(q is ParameterValue) || (int)((q as ParameterValue).Value) == 0);
            if (noData)
            {
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.FunctionalityNotSupported,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk)
                    , this);
                return;
            }

            // Opened without the password service, unlike most parameter windows here.
            this.requestService.OpenWindow(WindowDescriptors.ManualRestartWindow, controlArguments);
        }

        /// <summary>
        /// Guards every step of the chain from Connection down to ParametersList, so it returns
        /// false before connecting instead of throwing.
        /// </summary>
        private bool ParameterExists(ushort parameterId)
        {
            if (this.Connection != null && this.Connection.Inverter != null && this.Connection.Inverter.Parameters != null && this.Connection.Inverter.Parameters.ParametersList != null)
            {
                return this.Connection.Inverter.Parameters.ParametersList.ContainsKey(parameterId);
            }

            return false;
        }

#endregion

        /// <summary>
        /// Returns the parameter definition from the connected inverter's parameter list, or null
        /// when the connection, list or key is missing; it does not read a value from the device.
        /// </summary>
        public DeviceParameter GetDeviceParameter(ushort inParameterId)
        {
            if (this.Connection != null && this.Connection.Inverter != null && this.Connection.Inverter.Parameters != null && this.Connection.Inverter.Parameters.ParametersList != null && this.Connection.Inverter.Parameters.ParametersList.ContainsKey(inParameterId))
            {
                return this.Connection?.Inverter?.Parameters?.ParametersList?[inParameterId];
            }

            return null;
        }
        
        /// <summary>
        /// Returns null when the parameter is unknown; otherwise creates a value holder for the
        /// given index (0 by default) and fills it with a device read, so each call costs one round
        /// trip.
        /// </summary>
        public ParameterValue GetParameterValueForPNU(ushort inParameterId, ushort inParameterIndex = 0)
		{
            ParameterValue resultParam = null;

            DeviceParameter devicePara = null;
            if (this.Connection != null && this.Connection.Inverter != null && this.Connection.Inverter.Parameters != null && this.Connection.Inverter.Parameters.ParametersList != null && this.Connection.Inverter.Parameters.ParametersList.ContainsKey(inParameterId))
            {
                devicePara = this.Connection?.Inverter?.Parameters?.ParametersList?[inParameterId];
            }

            if (devicePara != null)
            {
                resultParam = new ParameterValue(devicePara, inParameterIndex);
                // The read fills resultParam in place; the returned object carries the value just
                // read from the device.
                this.Connection.Inverter.ReadParameterValue(resultParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Writes a value to the given parameter and index when the parameter is known, passing
        /// 12000 as the second argument of the write; unknown parameters are skipped without
        /// notice.
        /// </summary>
        public void SetParameterValueForPNU(ushort parameterId, ushort parameterIndex, object parameterValue)
        {
            ParameterValue newParamValue = null;
            DeviceParameter devicePara = null;
            if (this.Connection != null && this.Connection.Inverter != null && this.Connection.Inverter.Parameters != null && this.Connection.Inverter.Parameters.ParametersList != null && this.Connection.Inverter.Parameters.ParametersList.ContainsKey(parameterId))
            {
                devicePara = this.Connection?.Inverter?.Parameters?.ParametersList?[parameterId];
            }

            if (devicePara != null)
            {
                newParamValue = new ParameterValue(devicePara, parameterIndex, parameterValue);
                // Nothing is returned, so callers do not learn here whether the write changed the
                // device value.
                this.Connection.Inverter.WriteParameterValue(newParamValue, 12000);
            }
        }

        
        /// <summary>
        /// Uses the null-conditional call, so nothing opens when requestService is not set.
        /// </summary>
        private void OpenIndividualPortalServer()
        {
            this.requestService?.OpenWindow(WindowDescriptors.IndividualPortalServerWindow, this.Connection);
        }

        /// <summary>
        /// Replacing the collection raises PropertyChanged for the view, but the tab accessor keeps
        /// the instance it was built with.
        /// </summary>
        public ObservableCollection<IMonitoringTab> MonitoringTabs
        {
            get
            {
                return this.monitoringTabs;
            }

            set
            {
                this.monitoringTabs = value;
                this.RaisePropertyChanged("MonitoringTabs");
            }
        }

        /// <summary>
        /// Set in SetUp; drives the cyclic reading of live values, started after connecting and
        /// stopped before disconnecting or rebooting.
        /// </summary>
        public ActualInverterDataViewModel TheActualInverterDataViewModel { get; set; }

        public InverterDetailsViewModel InverterDetailsVM { get; set; }

        public string PortalName
        {
            get
            {
                return this.portalName;
            }
            set
            {
                this.portalName = value;
                this.RaisePropertyChanged("PortalName");
            }
        }

        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                this.RaisePropertyChanged("Title");
            }
        }
        
        public string ConnectedInformation
        {
            get
            {
                return this.connectedInformation;
            }
            set
            {
                this.connectedInformation = value;
                this.RaisePropertyChanged("ConnectedInformation");
            }
        }

        public System.Windows.Markup.XmlLanguage XmlLanguage
        {
            get
            {
                return this.xmlLanguage;
            }
            set
            {
                this.xmlLanguage = value;
                this.RaisePropertyChanged("XmlLanguage");
            }
        }

        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
                this.RaisePropertyChanged("IsEnabled");
            }
        }

        public bool Connected
        {
            get
            {
                return this.connected;
            }
            set
            {
                this.connected = value;
                this.RaisePropertyChanged("Connected");
            }
        }

        /// <summary>
        /// Only raises PropertyChanged when the text actually changes, so repeated status updates
        /// with the same text do not refresh the binding.
        /// </summary>
        public string ConnectedState
        {
            get
            {
                return this.connectedState;
            }

            set
            {
                if (this.connectedState != value)
                {
                    this.connectedState = value;
                    this.RaisePropertyChanged("ConnectedState");
                }
            }
        }

        /// <summary>
        /// Bound availability of the participant scan, copied from the detected capabilities on
        /// each connect.
        /// </summary>
        public bool IsParticipantScanAvailable
        {
            get
            {
                return this.isPartcipantScanAvailable;
            }
            set
            {
                this.isPartcipantScanAvailable = value;
                this.RaisePropertyChanged("IsParticipantScanAvailable");
            }
        }

        public bool IsCountryCodeMenuVisible
        {
            get
            {
                return this.isCountryCodeMenuVisible;
            }
            set
            {
                this.isCountryCodeMenuVisible = value;
                this.RaisePropertyChanged("IsCountryCodeMenuVisible");
            }
        }

        public bool IsRemotePowerControlMenuVisible
        {
            get
            {
                return this.isRemotePowerControlMenuVisible;
            }
            set
            {
                this.isRemotePowerControlMenuVisible = value;
                this.RaisePropertyChanged("IsRemotePowerControlMenuVisible");
            }
        }
        
        /// <summary>
        /// Text describing the current connection, inserted into the connected-status message.
        /// </summary>
        public string ConnectionDetailsString
        {
            get { return this.connectionDetailsString; }
            set
            {
                connectionDetailsString = value;
                RaisePropertyChanged("ConnectionDetailsString");
            }
        }

        /// <summary>
        /// Read by Connection_DisconnectOnError to ignore error disconnects while a new connection
        /// is being set up.
        /// </summary>
        public bool NewConnectionInProgress
        {

            get { return this.newConnectionInProgress; }
            set
            {
                newConnectionInProgress = value;
                RaisePropertyChanged("NewConnectionInProgress");
            }
        }
#endregion

        /// <summary>
        /// Reads and validates the nominal values, pushes them to the details panel and tabs, then
        /// runs the country check and every tab's parameter read while advancing progress. If
        /// validation fails it returns at once and the window has already been cancelled.
        /// </summary>
        private void ProgressReadParameters()
        {
            this.ReadNominalValues();

            // ValidateNominalValues shows a message and executes CancelCommand itself when the
            // values are out of bounds, so nothing below runs with invalid nominal values.
            if (!this.ValidateNominalValues())
            {
                return;
            }

            // Progress budget: 5 for nominal values, 2 and 3 for the country steps, and 90 shared
            // by the tabs, which adds up to about 100.
            this.ProgressViewModel.ProgressValue += 5;

            this.InverterDetailsVM.NominalVoltage = this.NominalVoltage;
            this.InverterDetailsVM.ConventionalGridVoltage = this.ConventionalGridVoltage;
            this.InverterDetailsVM.NominalFrequency = this.NominalFrequency;

            // Each tab is treated as a SavingViewModel here; the foreach cast throws if a tab in
            // the collection is not one.
            foreach (SavingViewModel tab in this.MonitoringTabs)
            {
                tab.NominalFrequency = this.NominalFrequency;
                this.InverterDetailsVM.ConventionalGridVoltage = this.ConventionalGridVoltage;
                tab.NominalVoltage = this.NominalVoltage;
            }

            // Actions are collected first and run in order afterwards, so the country menu check
            // and the country parameter read come before any tab read.
            List<ActionWithDuration> actions = new List<ActionWithDuration>
                                              {
                                                  new ActionWithDuration
                                                      {
                                                          // Uses countryService, which ConnectingWork created
                                                          // during the same connect.
                                                          Action = () =>
                                                                   this.IsCountryCodeMenuVisible = this.countryService.CheckIfCountryChangeAllowed(),
                                                          DurationPercent = 2
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () => this.countryViewModel.ReadParameters(),
                                                          DurationPercent = 3
                                                      }
                                              };

            // The loop variable is captured per iteration, so each action reads its own tab.
            foreach (SavingViewModel tab in this.MonitoringTabs)
            {
                // Integer division spreads 90 across the tabs. Example: 4 fixed tabs plus 3
                // capability tabs give 90 / 7 = 12 each, so the bar ends at 5 + 2 + 3 + 84 = 94
                // rather than exactly 100.
                actions.Add(new ActionWithDuration
                                {
                                    Action = () => tab.ReadParameters(),
                                    DurationPercent = 90 / this.MonitoringTabs.Count
                                });
            }

            // Runs on the calling thread; progress is advanced only after each action returns, so
            // a throwing action leaves the bar at the last completed step.
            foreach (ActionWithDuration action in actions)
            {
                action.Action.Invoke();
                this.ProgressViewModel.ProgressValue += action.DurationPercent;
            }

            // The setters ignore the assigned value and only raise PropertyChanged, so these lines
            // make the bound check states re-read the device through their getters.
            this.IsRemoteShutdownActivated = true;
            this.IsUserClearanceGiven = true;
        }
        
        /// <summary>
        /// Wraps the parameter read in a progress task. Any failure marks the taskbar as error, is
        /// logged and is re-thrown as ParametersReadingException, so callers have a single
        /// exception type to handle.
        /// </summary>
        public void ReadParameters()
        {
            try
            {
                this.StartTask(MainWindowResources.ReadingParametersValuesTask);

                this.ProgressReadParameters();

                this.FinishTask();
            }
            catch (Exception exception)
            {
                this.ShowTaskBarError();
                this.Log.Error("Error while reading parameters.", exception);
                // FinishTask is skipped on failure, so the progress stays visible with the taskbar
                // in the error state.
                throw new ParametersReadingException(exception);
            }
        }

        /// <summary>
        /// Called when a language-change notification arrives; it pushes the new culture to the
        /// actual data view and every tab, then rebuilds the texts this view model owns.
        /// </summary>
        public void RefreshLanguage()
        {
            // When the XML Langage is changed, all the data binding is refreshed.
            this.XmlLanguage = System.Windows.Markup.XmlLanguage.GetLanguage(Settings.Default.CurrentLanguage);
            this.CultureLanguage = System.Globalization.CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);

            // Child view models keep their own CultureLanguage, so each must be updated explicitly
            // or it keeps formatting with the old culture.
            this.TheActualInverterDataViewModel.CultureLanguage = this.CultureLanguage;

            foreach (SavingViewModel viewModel in this.MonitoringTabs)
            {
                viewModel.CultureLanguage = this.CultureLanguage;
            }

            //Refresh the localizable text

            this.UpdateLocalizableText();
        }

        /// <summary>
        /// Rebuilds the title, the progress text and the connection status from resources so they
        /// appear in the new language.
        /// </summary>
        private void UpdateLocalizableText()
        {
            this.Log.Debug("UpdateLocalizableText entered");

            // After a language change the title no longer includes the version that the
            // constructor added.
            this.Title = AssemblyInformation.ProductName;
            this.ProgressViewModel.ProgressText = Default.DoneStatus;

            // The connected text is a format string filled with the current connection details;
            // the disconnected text has no placeholder.
            this.ConnectedState = this.Connected
                                      ? MainWindowResources.ConnectedStatus.SafeFormat(this.ConnectionDetailsString)
                                      : MainWindowResources.DisconnectedStatus;            

            this.Log.Debug("UpdateLocalizableText exited");
        }

        /// <summary>
        /// Only the actual data view is refreshed here; the monitoring tabs are not told about the
        /// unit change by this method.
        /// </summary>
        public override void RefreshSystemOfUnits()
        {
            this.TheActualInverterDataViewModel.RefreshSystemOfUnits();
        }

        /// <summary>
        /// Marks the state as disconnected first, so OpenNewConnection skips the
        /// stop-and-disconnect steps and goes straight to the connect window.
        /// </summary>
        public void EstablishConnection()
        {
            this.Connected = false;
            this.OpenNewConnection();
        }

        /// <summary>
        /// Starts the worker created by InitConnectingWorker; that method must have run first, and
        /// RunWorkerAsync throws if the same worker is still busy.
        /// </summary>
        public void ConnectAndInitialize()
        {
            this.connectingWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Prepares a fresh connect run: clears and re-adds the fixed tabs, then creates a new
        /// worker with progress reporting enabled and the DoWork, progress and completion handlers
        /// attached.
        /// </summary>
        public void InitConnectingWorker()
        {
            try
            {
                // Tabs are rebuilt before connecting so capability tabs from a previous device do
                // not remain; AddEnabledTabs later appends the ones for the new device.
                this.AddAlwaysVisibleTabs();
                // A new worker per run avoids reusing one whose handlers were attached during an
                // earlier connect.
                this.connectingWorker = new BackgroundWorker();
                this.connectingWorker.DoWork += this.ConnectingDoWork;
                // Required for ReadParametersProgress, which calls ReportProgress on this worker;
                // without it ReportProgress throws.
                this.connectingWorker.WorkerReportsProgress = true;
                this.connectingWorker.ProgressChanged += this.ConnectingWorker_ProgressChanged;
                this.connectingWorker.RunWorkerCompleted += this.ConnectingWorker_RunWorkerCompleted;
            }
            catch (BusinessExceptionBase developerExceptionBase)
            {
                this.Log.Error("Error while InitConnectiongWorker", developerExceptionBase);
                var error = developerExceptionBase as Core.CompatibilityException;
                if (error != null && error.Compatibility == DeviceCompatibility.TotallyIncompatible)
                {
                    this.requestService.RequestCompatibilityMessageBox();
                }
                else
                {
                    this.requestService.ShowDisconnectingErrorMessage(Messages.ErrorInitConnectionMessageText,
                                          MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Does nothing unless Connected is true. Cleanup failures are logged as warnings and
        /// swallowed so that Disconnect always runs and the state is reset.
        /// </summary>
        public void DisconnectIfConnected()
        {
            if (this.Connected)
            {
                // Auto-flush is enabled and the passwords are reset on the device before the link
                // is closed, because afterwards the device can no longer be reached.
                try
                {
                    this.Connection.EnableSRAutoFlush();
                    this.ClearPasswordOnDevice();
                }
                catch (Exception exception)
                {
                    this.Log.Warn("Failed to cleanup connection", exception);
                }

                // Runs outside the try, so a failing Disconnect propagates to the caller and
                // Connected stays true.
                this.Connection.Disconnect();
                this.Connected = false;
            }
        }

        /// <summary>
        /// Stops the cyclic live-data reading; called before disconnecting, rebooting or closing so
        /// no reads hit a closed connection.
        /// </summary>
        public void StopMonitoring()
        {
            this.TheActualInverterDataViewModel.StopUpdate();
        }

        /// <summary>
        /// The import window receives the inverter rather than the connection; only when it returns
        /// true are all parameters read again so the tabs show the imported values.
        /// </summary>
        private void OnOpenParameterImportWindow()
        {
            var result = this.requestService.OpenWindow(WindowDescriptors.ParameterImportWindow, this.Connection.Inverter, this.passwordService);
            // The dialog result is a nullable bool, so false and null (closed without confirming)
            // both skip the re-read.
            if (result == true)
            {
                this.ProgressViewModel.ExecuteProgressTask(MainWindowResources.ReadingParametersValuesTask,
                () => this.ReadParameters());
            }
        }

        /// <summary>
        /// Reads the device clock and asks the user through DoSetTime whether to overwrite it with
        /// the PC time.
        /// </summary>
        private void OpenSetTimeWindow()
        {
            string result = this.Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetTime");

            // ParseExact throws a FormatException when the device reply does not match the
            // pattern: two-digit day and month, four-digit year, and hour, minute and second
            // without padding.
            DateTime inverterTime = DateTime.ParseExact(result, "dd.MM.yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture);

            this.DoSetTime(inverterTime);
        }

        /// <summary>
        /// Reads parameter 990 from the device on every get; a missing parameter counts as false
        /// and only the value 1 counts as true. The value is unboxed as uint, so another stored
        /// type throws.
        /// </summary>
        public bool IsUserClearanceGiven
        {
            get
            {
                ParameterValue p = this.GetParameterValueForPNU(990);
                if (p == null)
                {
                    return false;
                }

                // Any value other than 1 gives false.
                return (uint)p.Value == 1;
            }
            set
            {

                // Assigning only notifies the binding; the device is changed by
                // ToggleUserClearance, not by this setter.
                this.RaisePropertyChanged("IsUserClearanceGiven");
            }
        }

        /// <summary>
        /// Same pattern as IsUserClearanceGiven, for parameter 1240: missing gives false, 1 gives
        /// true.
        /// </summary>
        public bool IsRemoteShutdownActivated
        {
            get
            {
                ParameterValue p = this.GetParameterValueForPNU(1240);
                if (p == null)
                {
                    return false;
                }

                return (uint)p.Value == 1;
            }
            set
            {
                this.RaisePropertyChanged("IsRemoteShutdownActivated");
            }
        }

        /// <summary>
        /// Flips parameter 990: a value of 0 is written as 1, any other value is written as 0. The
        /// parameter is read first, so the write goes to the number and index it reports.
        /// </summary>
        private void ToggleUserClearance()
        {
            ParameterValue p = this.GetParameterValueForPNU(990);
            // GetParameterValueForPNU returns null for an unknown parameter, and the dereference
            // here then throws.
            if ((uint)p.Value == 0) 
            // Now user clearance will be given. 
            // Switch parameter and update internal state
            {
                this.SetParameterValueForPNU(p.ParameterNumber, p.Index, 1);
                this.IsUserClearanceGiven = true;
            }
            else
            {
                this.SetParameterValueForPNU(p.ParameterNumber, p.Index, 0);
                this.IsUserClearanceGiven = false;
            }
        }

        /// <summary>
        /// Flips parameter 1240 the same way: 0 becomes 1, anything else becomes 0, then the bound
        /// state is refreshed.
        /// </summary>
        private void ToggleRemoteShutdown()
        {
            ParameterValue p = this.GetParameterValueForPNU(1240);
            if ((uint)p.Value == 0)
            // Now remote shutdown will be switched on. 
            // Switch parameter and update internal state
            {
                this.SetParameterValueForPNU(p.ParameterNumber, p.Index, 1);
                this.IsRemoteShutdownActivated = true;
            }
            else
            {
                this.SetParameterValueForPNU(p.ParameterNumber, p.Index, 0);
                this.IsRemoteShutdownActivated = false;
            }
        }

        /// <summary>
        /// Sends the PC's local time to the device and reports the result in a message box; any
        /// exception is logged and turned into the failure message, so the command itself does not
        /// throw.
        /// </summary>
        private void ExecuteSetTime()
        {
            string messageBoxText = null;
            MessageBoxImage messageBoxImage;

            try
            {
                var now = DateTime.Now;
                // The same pattern is used when parsing the device time, so the device reads and
                // writes times in one format.
                string setNow = now.ToString("dd.MM.yyyy H:m:s"); // Format as it is expected by the device.

                string result = this.Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.SetTime \"{0}\"", setNow);

                // The device's reply string is inserted into the success message.
                messageBoxText = Messages.SetTimeSuccessful.SafeFormat(result);
                messageBoxImage = MessageBoxImage.Information;
            }
            catch (Exception ex)
            {
                this.Log.Warn("Set time failed", ex);

                messageBoxText = Messages.SetTimeFailed;
                messageBoxImage = MessageBoxImage.Warning;
            }

            this.requestService.RequestMessageBox(new MessageBoxArguments(
                messageBoxText,
                AssemblyInformation.ProductName,
                                MessageBoxButton.OK, messageBoxImage), this);
        }


        /// <summary>
        /// The country-change check depends on the password level, so the menu visibility is
        /// recomputed whenever the level changes, including changes made on the device side.
        /// </summary>
        private void PasswordLevelChangedHandler(object sender, PasswordLevelChangedEventArgs e)
        {
            IsCountryCodeMenuVisible = this.countryService.CheckIfCountryChangeAllowed();
        }

        #region Protected methods

        // Called after connection lost
        protected void NotifyConnectionLost()
        {
            // Clears the busy flag, shows the disconnected status and asks the view to handle the
            // lost connection through the ConnectionLost request.
            this.Busy = false;
            this.ConnectedState = MainWindowResources.DisconnectedStatus;
            this.requestService.LaunchRequest("ConnectionLost");
        }

        /// <summary>
        /// Stops live reading before executing the inherited CancelCommand, so reads do not
        /// continue while the window closes.
        /// </summary>
        private void CloseApplication()
        {
            this.StopMonitoring();
            this.CancelCommand.Execute(null);
        }

        /// <summary>
        /// Asks the view to move the selected tab, sent once on the first load.
        /// </summary>
        protected void OnSelectedTabItem()
        {
            this.requestService.LaunchRequest("MoveSelectedTabItem");
        }

        /// <summary>
        /// Resolves the help file next to the executing assembly and opens it with the shell. A
        /// missing file, a missing .pdf registry association or a failed process start each end in
        /// a message box instead of an exception.
        /// </summary>
        protected void OpenHelpPDF()
        {
            string currentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // When the directory starts with file:\, TrimStart removes every leading character
            // from the set f, i, l, e, colon and backslash, not just that prefix.
            if (currentDirectory.StartsWith(@"file:\"))
            {
                currentDirectory = currentDirectory.TrimStart(new char[] { 'f', 'i', 'l', 'e', ':', '\\' });
            }

            string helpFileLocation = System.IO.Path.Combine(currentDirectory, MainWindowResources.HelpFileLocation);
            this.Log.DebugFormat("The location of the help file is: {0}", helpFileLocation);

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(helpFileLocation);

            // FileInfo.Exists also returns false when the file cannot be accessed, which the log
            // message reflects.
            if (!fileInfo.Exists)
            {
                this.Log.WarnFormat("The help file does not exist at {0}, or the user doesn't have enough permissions to view the file.", helpFileLocation);
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.FileNotFoundMessageText,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation)
                    , this);
                return;
            }

            // Only checks that a .pdf key exists under HKEY_CLASSES_ROOT; it does not check which
            // program handles it.
            if (!this.IsPDFReaderInstalled())
            {
                this.Log.WarnFormat("No PDF reader is installed on the user computer - no key in registry");
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.PDFReaderInstalationNotFoundMessageText,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation)
                    , this);
                return;
            }

            try
            {
                // Starting the document path lets the shell pick the associated program; a
                // Win32Exception means no handler could start it.
                System.Diagnostics.Process.Start(helpFileLocation);
            }
            catch (Win32Exception exception)
            {
                this.Log.Warn("OpenHelpPDF: System.Diagnostics.Process.Start failed", exception);
                requestService.RequestMessageBox(
                                new MessageBoxArguments(
                                    Messages.PDFReaderInstalationNotFoundMessageText,
                                    AssemblyInformation.ProductName,
                                    System.Windows.MessageBoxButton.OK,
                                    System.Windows.MessageBoxImage.Exclamation)
                                , this);
            }
        }

        /// <summary>
        /// Initialises the updater on first use, clears any skipped version and asks it to show an
        /// update. If initialisation fails or no update window was shown, the user is told the
        /// application is up to date.
        /// </summary>
        protected void OnCheckForUpdates()
        {
            bool managerOpened = false;

            bool initSucess = true;

            // Init is attempted only while SparkleUpdater is null; a failed init leaves initSucess
            // false and skips the update check.
            if (this.appUpdater.SparkleUpdater == null)
            {
                initSucess = this.appUpdater.Init();
            }

            if (initSucess)
            {
                // Resetting the skip-version setting means a manual check also offers versions the
                // user skipped earlier.
                this.appUpdater.ResetSkipVersionProperty();
                managerOpened = this.appUpdater.ShowUpdateIfRequired();
            }
                                

            // A failed init also ends here, so the user sees the up-to-date message in that case
            // too.
            if (!managerOpened)
            {
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        MainWindowResources.ApplicationUpToDate,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk)
                    , this);
            }
        }

        /// <summary>
        /// Stops monitoring when connected, disconnects, then hides the main window and opens the
        /// connect window, which takes over the rest of the setup with the same Connection object.
        /// </summary>
        public void OpenNewConnection()
        {
            if (this.Connected)
            {
                this.StopMonitoring();
            }

            this.DisconnectIfConnected();

            // Set before the old link is gone and the connect window opens, so error disconnects
            // raised during the switch are ignored.
            this.NewConnectionInProgress = true;

            // The main window is hidden before the connect window opens, so the view handles this
            // request before OpenWindow is called.
            this.requestService.LaunchRequest("HideMainWindow");
            this.requestService.OpenWindow(WindowDescriptors.ConnectWindow, this.Connection); // this will handle the whole setup
        }

#endregion

        #region Private methods
        /// <summary>
        /// Sends the same password to all four password slots, which per the comment below drops
        /// the device's access level; the same SecureString instance fills every slot.
        /// </summary>
        internal void ClearPasswordOnDevice()
        {
            // Setting all passwords have the effect to set the LoL to 1.
            string password = "1";
            System.Security.SecureString secureString = password.ToSecureString();
            // The array length of four matches the four slots the password service sends.
            this.passwordService.SecurePassword = new[] { secureString, secureString, secureString, secureString };
            this.passwordService.SendPasswordToDevice();
        }


        /// <summary>
        /// Restarts the connection in place: it marks a connection in progress, stops and restarts
        /// the live-data loop, disconnects, builds a fresh worker and runs it.
        /// </summary>
        private void Reconnect()
        {
            // Set first so that the disconnect below does not trigger the error-disconnect
            // handling.
            this.NewConnectionInProgress = true;

            this.StopMonitoring();

            // Live reading is restarted right after being stopped, before the disconnect and the
            // new connect.
            this.TheActualInverterDataViewModel.StartUpdate();

            this.DisconnectIfConnected();
            // Must precede ConnectAndInitialize, which runs the worker created here.
            this.InitConnectingWorker();
            this.ConnectAndInitialize();
        }
        
        private void ShowTaskBarError()
        {
            this.ProgressViewModel.TaskbarProgressState = TaskbarItemProgressState.Error;
        }

        /// <summary>
        /// A registered .pdf extension in the registry is taken as an installed PDF reader.
        /// </summary>
        private bool IsPDFReaderInstalled()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@".pdf");
            return (key != null);
        }

        /// <summary>
        /// DoWork handler of the connecting worker, running on a background thread: it connects,
        /// checks the device clock, then either reads all parameters or opens the country code
        /// window. Business exceptions are shown to the user here; any other exception reaches the
        /// completion handler as e.Error.
        /// </summary>
        private void ConnectingDoWork(object sender, DoWorkEventArgs e)
        {
            //workaround: to translate csv in background thread
            LanguageManager.UseLanguage(Settings.Default.CurrentLanguage);

            try
            {
                // Disables the window for the whole connect; the completion handler enables it
                // again on success.
                this.IsEnabled = false;

                ConnectingWork();

                // The device clock is read right after connecting; a reply that does not match the
                // format throws a FormatException, which is not a business exception and so ends
                // in the completion handler's generic error.
                string result = this.Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetTime");
                DateTime inverterTime = DateTime.ParseExact(result, "dd.MM.yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture);

                // The user is only asked when the device clock is more than three days behind the
                // PC clock; a clock ahead of the PC is never questioned here.
                DateTime limit = DateTime.Now.AddDays(-3);

                if (inverterTime < limit)
                {
                    this.DoSetTime(inverterTime);
                }

                // Parameters are only read when the device has a country and configuration;
                // otherwise the country code window is opened so one can be set first.
                if (this.Connection.Inverter.IsNotNoCountryAndNoConfigState())
                {
                    // Sent only once per view model, so later reconnects keep the tab the user
                    // selected.
                    if (this.isFirstLoad)
                    {
                        this.OnSelectedTabItem();
                        this.isFirstLoad = false;
                    }

                    this.ReadParameters();
                }
                else
                {
                    // The command opens a window, so it is marshalled to the UI thread from this
                    // worker thread.
                    this.ExecuteOnUI(() =>
                        this.ChangeCountryCodeCommand.Execute(null));
                }
            }
            catch (BusinessExceptionBase exception)
            {
                // Failures are shown but not re-thrown, so the worker still reports success
                // afterwards and the completion handler enables the window and marks it connected.
                this.Log.Error("Error while connecting (ConnectingDoWork): ", exception);
                this.ShowTaskBarError();
                var error = exception as Core.CompatibilityException;
                if (error != null && error.Compatibility == DeviceCompatibility.TotallyIncompatible)
                {
                    this.requestService.RequestCompatibilityMessageBox();
                }
                else
                {
                    string translatedExceptionMessage = this.exceptionMngr.Translate(exception);

                    this.requestService.ShowDisconnectingErrorMessage(translatedExceptionMessage,
                                          MessageBoxImage.Exclamation);

                }
            }
        }

        /// <summary>
        /// Shows the set-time dialog on the UI thread and, if the user confirms, writes the PC time
        /// through SetTimeCommand. ExecuteOnUI must complete before setTime is read, otherwise the
        /// dialog result is lost.
        /// </summary>
        private void DoSetTime(DateTime inverterTime)
        {
            bool? setTime = null;
            // The result is captured in a local from inside the UI-thread lambda.
            this.ExecuteOnUI(() => { setTime = this.requestService.OpenWindow(WindowDescriptors.SetTimeDialog, inverterTime); });
            // Both false and null mean the dialog was declined or closed, and the clock is left
            // unchanged.
            if (setTime == true)
            {
                this.SetTimeCommand.Execute(null);
            }
        }

        /// <summary>
        /// Runs after the worker finishes: an error shows the generic unhandled-exception message
        /// and returns without the callback; cancellation shows the same message but still invokes
        /// the callback; success enables the window, marks it connected and starts live reading.
        /// </summary>
        private void ConnectingWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error holds any exception not caught in ConnectingDoWork, for example a device
            // time parse failure.
            if (e.Error != null)
            {
                this.Log.Error("Error while connecting", e.Error);
                this.requestService.ShowDisconnectingErrorMessage(Default.UnhandledException,
                                            MessageBoxImage.Exclamation);
                return;
            }

            // The worker here is not created with cancellation support, so this branch is only
            // reached if that changes elsewhere.
            if (e.Cancelled)
            {
                this.Log.Error("Error while connecting");
                this.requestService.ShowDisconnectingErrorMessage(Default.UnhandledException,
                                            MessageBoxImage.Exclamation);
            }
            else
            {
                // NewConnectionInProgress is cleared only on success, so error disconnects stay
                // suppressed after a failed connect.
                this.IsEnabled = true;
                this.Connected = true;
                this.NewConnectionInProgress = false;

                // Start cyclic update my visible data (It's not starting temporary actual data view model directly
                // because SavingViewModels are meant to be only saving Parameters).
                this.TheActualInverterDataViewModel.ReadParameters();

                // Menu availability is derived from parameters the connect has just read, so it is
                // evaluated only after a successful connect.
                this.CheckIndividualPortalServerMenuItemAvailability();
                this.CheckAnalogueInputConfigurationMenuItemAvailability();
                // The remote power control menu is shown when isUniDirectionalFeed returns true.
                this.IsRemotePowerControlMenuVisible = this.isUniDirectionalFeed();
            }

            // Invoked on both the cancelled and the success path.
            this.connectedCallback.Invoke();
        }
        /// <summary>
        /// Always disables the menu item; no device check is made.
        /// </summary>
        private void CheckIndividualPortalServerMenuItemAvailability()
        {
            IsEnabledIndividualPortalServerMenuItem = false;
        }
        /// <summary>
        /// Enables the analogue input item when the firmware test for parameter 200 returns true.
        /// </summary>
        private void CheckAnalogueInputConfigurationMenuItemAvailability()
        {
            this.IsEnabledAnalogueInputConfigurationMenuItem = this.isFirmwareForV3OrOlder();
        }

        /// <summary>
        /// Returns true when parameter 1766 does not exist, when reading it throws, or when it
        /// holds 0; only a readable nonzero value gives false.
        /// </summary>
        private bool isUniDirectionalFeed()
        {
            // A missing parameter is treated the same as a value of 0.
            bool parameterExists = this.ParameterExists(1766);
            if (parameterExists == false)
            {
                return true;
            }

            try
            {
                // The value is unboxed as uint; a different stored type throws and is caught
                // below, giving true.
                ParameterValue p = this.GetParameterValueForPNU(1766);
                return (uint)p.Value == 0;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Checks parameter 200: a missing parameter gives true, a read or cast failure gives
        /// false, and a value of 1 gives true. The value is unboxed as byte, unlike the uint used
        /// for the other parameters.
        /// </summary>
        private bool isFirmwareForV3OrOlder()
        {
            bool parameterExists = this.ParameterExists(200);
            if (parameterExists == false)
            {
                return true;
            }

            try
            {
                ParameterValue p = this.GetParameterValueForPNU(200);
                // Any value other than 1 gives false.
                return (byte)p.Value == 1;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Registered with this instance as recipient, so the messenger routes the notifications of
        /// every matching sender here.
        /// </summary>
        private void RegisterNotificationHandlers()
        {
            Messenger.Default.Register<NotificationMessage<object[]>>(this, NotificationMessageHandler);
        }

        /// <summary>
        /// Dispatches on the notification text; the object array payload is ignored and unknown
        /// texts are ignored too.
        /// </summary>
        private void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
            switch (message.Notification)
            {
                case "SystemOfUnitsChanged":
                    {
                        this.RefreshSystemOfUnits();
                    }
                    break;

                case "LanguageChanged":
                    {
                        this.RefreshLanguage();
                    }
                    break;

                // Reconnect and NoCountrySet are sent by other view models, which lets them
                // restart the connection without holding a reference to this one.
                case "RequestReconnect":
                    {
                        this.Reconnect();
                    }
                    break;
                case "NoCountrySet":
                    {
                        this.OpenNewConnection();
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true only when parameter 1766 exists and holds a nonzero value; missing
        /// parameters and read failures give false, the opposite of the results
        /// isUniDirectionalFeed gives.
        /// </summary>
        private bool IsRemotePowerControlModeVisible()
        {
            try
            {
                bool parameterExists = this.ParameterExists(1766);
                if (parameterExists == false)
                {
                    return false;
                }

                ParameterValue p = this.GetParameterValueForPNU(1766);
                if ((uint)p.Value == 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the tab list and adds the four tabs every device gets, in a fixed order, each
        /// sharing this view model's progress and connection.
        /// </summary>
        private void AddAlwaysVisibleTabs()
        {
            // Clearing first means a reconnect starts with only these four tabs before the
            // capability tabs are added again.
            this.MonitoringTabs.Clear();
            this.MonitoringTabs.Add(new FeedInConditionsViewModel(this.Connection, this.passwordService)
                                        {
                                            ProgressViewModel = this.ProgressViewModel,
                                            TabName = MainWindowResources.ConnectText
                                        });
            this.MonitoringTabs.Add(new PowerRampViewModel(this.Connection, this.passwordService)
                                        {
                                            ProgressViewModel = this.ProgressViewModel,
                                            TabName = MainWindowResources.PowerRampText
                                        });
            this.MonitoringTabs.Add(new ReactivePowerViewModel(this.Connection, this.passwordService)
                                        {
                                            ProgressViewModel = this.ProgressViewModel,
                                            TabName = ReactivePowerSettingsWindowResources.WindowTitle
                                        });
            this.MonitoringTabs.Add(new PermanentPowerLimitationViewModel(this.Connection, this.passwordService)
                                        {
                                            ProgressViewModel = this.ProgressViewModel,
                                            TabName = CountryBasedSettingsWindowResources.PermanentPowerLimitation
                                        });
        }

        /// <summary>
        /// The nominal voltages depend on both the inverter and its firmware package version; the
        /// frequency only on the inverter.
        /// </summary>
        private void ReadNominalValues()
        {
            this.NominalVoltage = NominalValuesManager.GetNominalVoltage(this.Connection.Inverter, this.Connection.FirmwarePackageVersion);
            this.ConventionalGridVoltage = NominalValuesManager.GetConventionalNominalVoltage(this.Connection.Inverter, this.Connection.FirmwarePackageVersion);
            this.NominalFrequency = NominalValuesManager.GetNominalFrequency(this.Connection.Inverter);
        }

        /// <summary>
        /// Returns false and cancels the window when the voltage and frequency are out of bounds,
        /// so parameter reading never runs with invalid nominal values.
        /// </summary>
        private bool ValidateNominalValues()
        {
            if (!NominalValuesManager.NominalValuesOk(this.NominalVoltage, this.NominalFrequency))
            {
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.NominalValuesOutOfBoundsMessageText,
                        Messages.NominalValuesMessageText,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation)
                    , this);

                // Executed before returning false, so the caller only needs to stop.
                this.CancelCommand.Execute(null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get all necessary data
        /// </summary>
        private void ConnectingWork()
        {
            // Connects in three progress phases: opening the link and clearing the passwords,
            // detecting capabilities and adding tabs, then reading the static details for the
            // details panel. Each phase resets the progress bar through StartTask and FinishTask.
            this.StartTask(MainWindowResources.ConnectingTask);

            this.readingProgress = 0;
            // The progress callback is attached only when none is set yet, so repeated connects do
            // not add it twice and the percentage is not counted twice.
            if (this.Connection.ReadParametersProgress == null)
            {
                this.Connection.ReadParametersProgress += this.ReadParametersProgress;
            }

            this.ConnectedState = MainWindowResources.ConnectionInProgressStatus;
            // The handlers are assigned, not added, so each connect replaces the previous ones.
            this.Connection.ConnectHandler = this.ConnectHandler;
            this.Connection.DisconnectHandler = this.DisconnectHandler;

            // Connect and the compatibility number are obtained before anything else uses the
            // inverter, so the actual data view knows which device generation it talks to.
            this.Connection.Connect();
            var compNumber = this.Connection.GetCompatibilityNumber();
            this.TheActualInverterDataViewModel.SetCompatibilityNumber(compNumber);

            // The password service and the new country service both need the connected inverter,
            // so they are set only after Connect.
            this.passwordService.Inverter = this.Connection.Inverter;
            this.countryService = new CountryService(this.Connection, this.passwordService);

            // A static setting shared by all views that decide parameter visibility by device
            // type.
            Core.Entities.DynamicParameterVisibilities.DeviceType = this.Connection.DeviceType;

            // Adds a subscription on each connect; the handler itself ignores events while a new
            // connection is in progress.
            this.Connection.DisconnectOnError += this.Connection_DisconnectOnError;
            this.ConnectionDetailsString = this.Connection.ConnectionDetailsString;

            // We need to check from the Connection state itself
            this.ConnectedState = this.Connection.CurrentConnectedState ? MainWindowResources.ConnectedStatus.SafeFormat(this.ConnectionDetailsString) : MainWindowResources.DisconnectedStatus;

            // It is possible that LoL is saved. We need to clear it!
            this.ClearPasswordOnDevice();

            this.FinishTask();

            this.StartTask(MainWindowResources.CheckCapabilitiesTask);

            // Gathers the commands, firmware package version, derating and FRT flag from the
            // device as input for capability detection.
            DeviceInformation deviceInfo = new DeviceInformation
            {
                Commands = this.Connection.GetCommands(),
                FirmwarePackageVersion = this.Connection.FirmwarePackageVersion,
                DeviceDerating = this.Connection.ReadDeviceCapabilities(),
                FRTEnabled = this.Connection.Inverter.CheckIsFRTEnabled()
            };

            // The detected capabilities decide the scan availability, the customized-firmware
            // notice and the optional tabs below.
            this.deviceCapabilities = new DeviceCapabilitiesDetector(deviceInfo).Detect();

            this.IsParticipantScanAvailable = this.deviceCapabilities.SCBScan;

            // A customized firmware only produces an information message; connecting continues.
            if (this.deviceCapabilities.CustomizedFirmware)
            {
                this.Log.Info("Customized firmware version package discovered");
                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.CustomizedFirmwareDetected,
                        AssemblyInformation.ProductName,
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Asterisk)
                    , this);
            }

            // Adds the optional tabs after the four fixed ones; each add is marshalled to the UI
            // thread.
            this.AddEnabledTabs(this.deviceCapabilities);
            this.FinishTask();

            this.StartTask(MainWindowResources.ReadingStaticInformationTask);
            // The static details are read one after another; the step weights 10, 20, 20, 20, 20
            // and 10 add up to exactly 100.
            List<ActionWithDuration> actions = new List<ActionWithDuration>
                                              {
                                                  new ActionWithDuration
                                                      {
                                                          Action = () =>
                                                                   this.InverterDetailsVM.DeviceType =
                                                                   this.ReadInverterFriendlyName(),
                                                          DurationPercent = 10
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () =>
                                                                   this.InverterDetailsVM.FirmwarePackageVersion =
                                                                   this.Connection.FirmwarePackageVersion,
                                                          DurationPercent = 20
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () =>
                                                                   this.InverterDetailsVM.SerialNumber =
                                                                   this.Connection.SerialNumber,
                                                          DurationPercent = 20
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () =>
                                                                   this.InverterDetailsVM.CountryName =
                                                                   this.ReadCountryName(),
                                                          DurationPercent = 20
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () => VoltageManager.MaxPhaseToNeutralVoltagePeak =
                                                                   this.Connection.Inverter.ReadMaxPeakVoltage(),
                                                          DurationPercent = 20
                                                      },
                                                  new ActionWithDuration
                                                      {
                                                          Action = () =>
                                                                   this.InverterDetailsVM.MacAddress =
                                                                   this.ReadMacAddress(),
                                                          DurationPercent = 10
                                                      }
                                              };

            // A throwing read stops the sequence and propagates out of ConnectingDoWork; the
            // details read before it stay set.
            foreach (ActionWithDuration action in actions)
            {
                action.Action.Invoke();
                this.ProgressViewModel.ProgressValue += action.DurationPercent;
            }

            this.FinishTask();
        }

        /// <summary>
        /// Adds one tab per grid option reported by the device, in the reported order. The two
        /// power reduction options share a single tab and only add items to it.
        /// </summary>
        private void AddEnabledTabs(DeviceCapabilities dc)
        {
            foreach (GridOptions option in dc.GridOptions)
            {
                // MonitoringTabs is bound to the view and this runs on the worker thread, so each
                // add is done synchronously on the UI dispatcher.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    switch (option)
                    {
                        case GridOptions.Voltage:
                            {
                                this.MonitoringTabs.Add(new ActualVoltageViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.ActualVoltageCutoffText
                                });
                            }
                            break;

                        case GridOptions.Frequency:
                            {
                                this.MonitoringTabs.Add(new ActualFrequencyViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.ActualFrequencyCutoffText
                                });
                            }
                            break;

                        case GridOptions.AvgVoltage:
                            {
                                this.MonitoringTabs.Add(new AverageVoltageViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.AverageVoltageMonitoring
                                });
                            }
                            break;

                        case GridOptions.PhaseToPhase:
                            {
                                this.MonitoringTabs.Add(new PhaseToPhaseViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.PhaseToPhaseMonitoring
                                });
                            }
                            break;

                        case GridOptions.FRT:
                            {
                                this.MonitoringTabs.Add(new FaultRideThroughViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.FaultRideThroughText
                                });
                            }
                            break;

                        case GridOptions.ArnPowerReduction:
                            {
                                this.MonitoringTabs.Add(new ArnPowerReductionViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.ArnPowerOverFrequency
                                });
                            }
                            break;

                        case GridOptions.PowerReductionOverFrequency:
                            {
                                // The shared power reduction tab is found through the accessor key
                                // PowerReductionBasedOnOverFrequency for both options and created
                                // only when absent. Example: with both options present the first
                                // creates the tab and adds one item, the second adds a second item
                                // to the same tab.
                                if (this.tabAccessor[GridOptions.PowerReductionBasedOnOverFrequency] == null)
                                {
                                    this.MonitoringTabs.Add(new PowerReductionViewModel(this.Connection, this.passwordService)
                                    {
                                        ProgressViewModel = this.ProgressViewModel,
                                        TabName = MainWindowResources.PowerReductionText
                                    });
                                }

                                // The accessor is asked again after the possible add, so vm refers
                                // to the tab that now exists.
                                PowerReductionViewModel vm = this.tabAccessor[GridOptions.PowerReductionBasedOnOverFrequency] as PowerReductionViewModel;
                                vm.PowerReductionItems.Add(new PowerReductionBasedOnOverFrequencyViewModel(this.Connection, this.passwordService, dc.FrequencyType)
                                {
                                    ProgressViewModel = this.ProgressViewModel
                                });
                            }
                            break;

                        case GridOptions.PowerReductionOverVoltage:
                            {
                                // Uses the same accessor key as the over-frequency case so both
                                // kinds of item end up in one tab.
                                if (this.tabAccessor[GridOptions.PowerReductionBasedOnOverFrequency] == null)
                                {
                                    this.MonitoringTabs.Add(new PowerReductionViewModel(this.Connection, this.passwordService)
                                    {
                                        ProgressViewModel = this.ProgressViewModel,
                                        TabName = MainWindowResources.PowerReductionText
                                    });
                                }

                                PowerReductionViewModel vm = this.tabAccessor[GridOptions.PowerReductionBasedOnOverFrequency] as PowerReductionViewModel;
                                vm.PowerReductionItems.Add(new PowerReductionBasedOnOverVoltageViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel
                                });
                            }
                            break;

                        case GridOptions.Rocof:
                            {
                                this.MonitoringTabs.Add(new RocofMonitoringViewModel(this.Connection, this.passwordService)
                                {
                                    ProgressViewModel = this.ProgressViewModel,
                                    TabName = MainWindowResources.RocofCutOffText
                                });
                            }
                            break;
                    }
                }));
            }
        }

        /// <summary>
        /// Empty or whitespace names are shown as the unknown text; the same fallback is used by
        /// the two readers below.
        /// </summary>
        private string ReadCountryName()
        {
            string countryName = this.Connection.ReadCountryName();
            if (string.IsNullOrWhiteSpace(countryName))
            {
                return MainWindowResources.UnknownText;
            }

            return countryName;
        }

        private string ReadInverterFriendlyName()
        {
            string friendlyName = this.Connection.ReadInverterName();
            if (string.IsNullOrWhiteSpace(friendlyName))
            {
                return MainWindowResources.UnknownText;
            }

            return friendlyName;
        }

        /// <summary>
        /// Reads the MAC address from the inverter properties instead of from a connection call.
        /// </summary>
        private string ReadMacAddress()
        {
            string name = this.Connection.Inverter.Properties.MacAddress;
            if (string.IsNullOrWhiteSpace(name))
            {
                return MainWindowResources.UnknownText;
            }

            return name;
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Ignored while a new connection or reconnect is running, because disconnects during that
        /// time are expected.
        /// </summary>
        private void Connection_DisconnectOnError(object sender, EventArgs e)
        {
            if (!this.NewConnectionInProgress)
            {
                this.DisconnectHandler();
            }
        }

        /// <summary>
        /// Copies the percentage reported through ReportProgress to the progress bar;
        /// BackgroundWorker raises this on the thread that started the worker.
        /// </summary>
        private void ConnectingWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.ProgressViewModel.ProgressValue = e.ProgressPercentage;
        }

        /// <summary>
        /// Updates the UI state first, then records that the application is connected, which
        /// DisconnectHandler checks.
        /// </summary>
        private void ConnectHandler()
        {
            this.ChangeConnectedState(true);
            this.Connection.IsApplicationConnectedToInverter = true;
        }

        /// <summary>
        /// Acts only when the application is recorded as connected, so repeated disconnect
        /// notifications run the lost-connection handling once.
        /// </summary>
        private void DisconnectHandler()
        {
            if (this.Connection.IsApplicationConnectedToInverter)
            {
                this.Connection.IsApplicationConnectedToInverter = false;
                this.ChangeConnectedState(false);
            }
        }

        /// <summary>
        /// Sets the visible status from the new state. On connect it stores fresh connection
        /// details; on disconnect it stops monitoring and reports the lost connection.
        /// </summary>
        private void ChangeConnectedState(bool status)
        {
            // The calling thread's UI culture and culture are set from the saved language so that
            // the resource strings below come out in the user's language.
            Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(Settings.Default.CurrentLanguage);

            if (status) // Connected -> Save the connection details
            {
                this.Connection.SetConnectionDetails();
                this.ConnectionDetailsString = this.Connection.ConnectionDetailsString;
            }

            // Update localizable strings
            string connectedState = MainWindowResources.ConnectedStatus.SafeFormat(this.ConnectionDetailsString);
            string disconnectedState = MainWindowResources.DisconnectedStatus;

            // Both texts are built first, so the status is replaced in a single assignment.
            this.ConnectedState = status ? connectedState : disconnectedState;
            this.Connected = status;
            // A lost link also stops live reading, clears the busy flag and triggers the
            // ConnectionLost request.
            if (!status) // Disconnected -> When the Inverter's Ethernet cable is pulled
            {
                this.StopMonitoring();
                this.NotifyConnectionLost();
            }
        }

        /// <summary>
        /// Called by the connection once per parameter read. The percentage is the running count
        /// over total. Example: the 50th of 200 parameters reports (50 / 200) * 100 = 25.
        /// </summary>
        private void ReadParametersProgress(object sender, int parameterNumber, int total)
        {
            this.readingProgress++;
            // The double division keeps the fraction before scaling; pure integer division would
            // report 0 until the last parameter.
            this.connectingWorker.ReportProgress((int)(((double)this.readingProgress / total) * 100));
            this.ProgressViewModel.ProgressText = string.Format("{0} {1}...", MainWindowResources.ReadingParameterTask, parameterNumber);
        }

        /// <summary>
        /// Starts a phase: sets its text, turns on normal taskbar progress and shows a bar from 0
        /// to 100.
        /// </summary>
        private void StartTask(string taskName)
        {
            this.ProgressViewModel.ProgressText = taskName;
            this.ProgressViewModel.TaskbarProgressState = TaskbarItemProgressState.Normal;
            this.ProgressViewModel.ProgressValue = 0;
            this.ProgressViewModel.ProgressMaximum = 100;
            this.ProgressViewModel.ProgressVisibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Ends a phase: hides the bar, shows the done text, clears the taskbar state and resets
        /// the value, so the next StartTask begins from 0.
        /// </summary>
        private void FinishTask()
        {
            this.ProgressViewModel.ProgressVisibility = System.Windows.Visibility.Collapsed;
            this.ProgressViewModel.ProgressText = Default.DoneStatus;
            this.ProgressViewModel.TaskbarProgressState = TaskbarItemProgressState.None;
            this.ProgressViewModel.ProgressValue = 0;
        }

        /// <summary>
        /// Event handler for hanlding waiting for 32bit inverter reboot.
        /// </summary>
        public void WaitAndDoActionEvent(object sender, ActionAfterRebootEventArgs obj)
        {
            this.ConnectedState = MainWindowResources.WaitingForRebootStatus;
            // The reboot wait is the same in all three cases; only the step after the wait
            // differs: open the connect window, reconnect in place, or close the application for
            // any other action.
            if (obj.Action == ActionAfterReboot.OpenConnectionWindow)
            {
                this.ProgressViewModel.ExecuteProgressTask(MainWindowResources.WaitingForRebootStatus,
                    () => this.waitRebootWorker_DoWork(), () => this.waitRebootWorker_RunWorkerCompleted());
            }
            else if (obj.Action == ActionAfterReboot.TriggerReconnect)
            {
                this.ProgressViewModel.ExecuteProgressTask(MainWindowResources.WaitingForRebootStatus,
                   () => this.waitRebootWorker_DoWork(), () => this.waitRebootWorker_RunWorkerCompleted2());
            }
            else
            {
                this.ProgressViewModel.ExecuteProgressTask(MainWindowResources.WaitingForRebootStatus,
                   () => this.waitRebootWorker_DoWork(), () => this.waitRebootWorker_RunWorkerCompleted3());
            }
        }

        /// <summary>
        /// Runs as the progress task's work: it stops live reading, disconnects and then blocks for
        /// the reboot time before the chosen completion step runs.
        /// </summary>
        private void waitRebootWorker_DoWork()
        {
            this.StopMonitoring();
            this.ProgressViewModel.ProgressText = Default.RebootStatus;
            this.DisconnectIfConnected();
            // Blocks the calling thread with Thread.Sleep, so this must run as the progress task's
            // background work.
            this.SimulateLongWait();
        }

        private void waitRebootWorker_RunWorkerCompleted()
        {
            this.OpenNewConnection();
        }

        private void waitRebootWorker_RunWorkerCompleted2()
        {
            this.Reconnect();
        }

        private void waitRebootWorker_RunWorkerCompleted3()
        {
            this.CloseApplication();
        }

        /// <summary>
        /// Same wait as WaitAndDoActionEvent with a fixed reconnect afterwards, regardless of the
        /// action in the event arguments.
        /// </summary>
        public void WaitAndRConnect(object sender, ActionAfterRebootEventArgs obj)
        {
            this.ConnectedState = MainWindowResources.WaitingForRebootStatus;
            this.ProgressViewModel.ExecuteProgressTask(MainWindowResources.WaitingForRebootStatus,
                 () => this.waitRebootWorker_DoWork(), () => this.waitRebootWorker_RunWorkerCompleted2());
        }

        /// <summary>
        /// Waits InverterRebootTime in one-second sleeps, adding an even share of 100 to the bar
        /// each second. Example: a reboot time of 30000 gives 30 steps of 3, ending at 90 because
        /// of the integer division.
        /// </summary>
        private void SimulateLongWait()
        {
            this.ProgressViewModel.ProgressVisibility = System.Windows.Visibility.Visible;
            // The loop count is the reboot time divided by 1000, matching the 1000 passed to each
            // Thread.Sleep.
            for (int i = 0; i < InverterConstants.InverterRebootTime / 1000; i++)
            {
                this.ProgressViewModel.ProgressValue += 100 / (InverterConstants.InverterRebootTime / 1000);
                Thread.Sleep(1000);
            }
            this.ProgressViewModel.ProgressVisibility = System.Windows.Visibility.Collapsed;
        }

        #endregion

        /// <summary>
        /// Returns the cached command for commandName, creating it on first request; a predicate is
        /// passed to RelayCommand only when one is given. Later calls with the same name return the
        /// first command even if they pass different delegates.
        /// </summary>
        private ICommand GetRelayCommand(Action<object> execute, string commandName, Predicate<object> canExecute = null)
        {
            // The name, not the delegate, is the key, so every command property must use a
            // distinct name.
            if (!this.commands.ContainsKey(commandName))
            {
                this.commands[commandName] =
                    canExecute == null ? new RelayCommand(execute) : new RelayCommand(execute, canExecute);
            }

            return this.commands[commandName];
        }

        

        /// <summary>
        /// Parameterless callback used by setCallbackConnectionSuccess and invoked when the
        /// connecting worker completes.
        /// </summary>
        public delegate void CallbackConnectionSuccess();
    }
}
