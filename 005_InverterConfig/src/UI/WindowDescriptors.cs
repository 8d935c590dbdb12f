/*
 * Declares the program's window registry: each static field pairs a window type with its view
 * model type under a string Id. Every Id is the field name followed by Descriptor, and every field
 * is built once by its static initializer before the class is first used. MainWindow is the only
 * descriptor with IsRoot set. The three characteristic curve descriptors share ChartWindow and
 * ChartWindowViewModel; what each one draws depends on the ChartWindowViewModelArguments its view
 * model receives.
 */
using log4net;
using Galaxy.WPF;
using InverterConfig.UI.MainWindow;
using InverterConfig.UI.Chart;
using InverterConfig.UI.AnalogInputs;
using InverterConfig.UI.Connect;
using InverterConfig.UI.ErrorEvents;
using InverterConfig.UI.FirmwareUpdate;
using InverterConfig.UI.Heartbeat;
using InverterConfig.UI.IndividualPortalServer;
using InverterConfig.UI.ManualRestart;

namespace InverterConfig.UI
{
    public static class WindowDescriptors
    {
        /// <summary>
        /// typeof resolves ManualRestartWindow as the type imported from
        /// InverterConfig.UI.ManualRestart, not as this field, because type lookup skips fields.
        /// The same holds for every field here that shares a type's name.
        /// </summary>
        public static WindowDescriptor ManualRestartWindow = new WindowDescriptor
        {
            Id = "ManualRestartWindowDescriptor",
            WindowType = typeof(ManualRestartWindow),
            ViewModelType = typeof(ManualRestartViewModel)
        };

        public static WindowDescriptor IndividualPortalServerWindow = new WindowDescriptor
        {
            Id = "IndividualPortalServerWindowDescriptor",
            WindowType = typeof(IndividualPortalServerWindow),
            ViewModelType = typeof(IndividualPortalServerViewModel)
        };

        /// <summary>
        /// Reboot, like the other prefixes in this class, is a namespace under InverterConfig.UI
        /// and resolves relative to the enclosing namespace without a using.
        /// </summary>
        public static WindowDescriptor RebootWindow = new WindowDescriptor
        {
            Id = "RebootWindowDescriptor",
            WindowType = typeof(Reboot.RebootWindow),
            ViewModelType = typeof(Reboot.RebootWindowViewModel)
        };

        /// <summary>
        /// Here the field name and the window type name differ: EthernetConfigWindow registers
        /// EthernetConfigurationWindow, and the Id follows the field name.
        /// </summary>
        public static WindowDescriptor EthernetConfigWindow = new WindowDescriptor
        {
            Id = "EthernetConfigWindowDescriptor",
            WindowType = typeof(EthernetConfig.EthernetConfigurationWindow),
            ViewModelType = typeof(EthernetConfig.EthernetConfigurationViewModel)
        };

        public static WindowDescriptor CountryCodeWindow = new WindowDescriptor
        {
            Id = "CountryCodeWindowDescriptor",
            WindowType = typeof(CountryCode.CountryCodeWindow),
            ViewModelType = typeof(CountryCode.CountryCodeWindowViewModel)
        };

        public static WindowDescriptor RemotePowerControlWindow = new WindowDescriptor
        {
            Id = "RemotePowerControlWindowDescriptor",
            WindowType = typeof(RemotePowerControl.RemotePowerControlWindow),
            ViewModelType = typeof(RemotePowerControl.RemotePowerControlWindowViewModel)
        };

        public static WindowDescriptor RS485SettingsWindow = new WindowDescriptor
        {
            Id = "RS485SettingsWindowDescriptor",
            WindowType = typeof(RS485.RS485SettingsWindow),
            ViewModelType = typeof(RS485.RS485SettingsViewModel)
        };

        /// <summary>
        /// The heartbeat types come through the using for InverterConfig.UI.Heartbeat, so they need
        /// no prefix.
        /// </summary>
        public static WindowDescriptor HeartbeatSettingsWindow = new WindowDescriptor
        {
            Id = "HeartbeatSettingsWindowDescriptor",
            WindowType = typeof(HeartbeatSettingsWindow),
            ViewModelType = typeof(HeartbeatSettingsViewModel)
        };

        public static WindowDescriptor ErrorEventWindow = new WindowDescriptor
        {
            Id = "ErrorEventWindowDescriptor",
            WindowType = typeof(ErrorEventWindow),
            ViewModelType = typeof(ErrorEventWindowViewModel)
        };

        public static WindowDescriptor ConnectWindow = new WindowDescriptor
            {
                Id = "ConnectWindowDescriptor",
                WindowType = typeof (ConnectWindow),
                ViewModelType = typeof (ConnectWindowViewModel)
            };

        public static WindowDescriptor AnalogInputsWindow = new WindowDescriptor
            {
                Id = "AnalogInputsWindowDescriptor",
                WindowType = typeof(AnalogInputsWindow),
                ViewModelType = typeof(AnalogInputsWindowViewModel)
            };

        /// <summary>
        /// The field says PortalSettings while the registered types are PortalWindow and
        /// PortalViewModel; as everywhere, the Id follows the field name.
        /// </summary>
        public static WindowDescriptor PortalSettingsWindow = new WindowDescriptor
            {
                Id = "PortalSettingsWindowDescriptor",
                WindowType = typeof(Portal.PortalWindow),
                ViewModelType = typeof(Portal.PortalViewModel)
            };

        public static WindowDescriptor FirmwareUpdateWindow = new WindowDescriptor
            {
                Id = "FirmwareUpdateWindowDescriptor",
                WindowType = typeof(FirmwareUpdateWindow),
                ViewModelType = typeof(FirmwareUpdateWindowViewModel)
            };

        public static WindowDescriptor DataLoggerSettingsWindow = new WindowDescriptor
            {
                Id = "DataLoggerSettingsWindowDescriptor",
                WindowType = typeof(DataLogger.DataLoggerSettingsWindow),
                ViewModelType = typeof(DataLogger.DataLoggerSettingsViewModel)
            };


        /// <summary>
        /// Registers SystemOfUnitsViewModel, whose SetUp reads the stored unit setting and fills
        /// the choices.
        /// </summary>
        public static WindowDescriptor SystemOfUnitsWindow = new WindowDescriptor
            {
                Id = "SystemOfUnitsWindowDescriptor",
                WindowType = typeof(SystemOfUnits.SystemOfUnitsWindow),
                ViewModelType = typeof(SystemOfUnits.SystemOfUnitsViewModel)
            };

        /// <summary>
        /// Registers UpdateSettingsWindowViewModel, whose SetUp copies DisableUpdateCheck from
        /// application settings.
        /// </summary>
        public static WindowDescriptor UpdateSettingsWindow = new WindowDescriptor
            {
                Id = "UpdateSettingsWindowDescriptor",
                WindowType = typeof(UpdateSettings.UpdateSettingsWindow),
                ViewModelType = typeof(UpdateSettings.UpdateSettingsWindowViewModel)
            };

        public static WindowDescriptor LanguageWindow = new WindowDescriptor
            {
                Id = "LanguageWindowDescriptor",
                WindowType = typeof(Language.LanguageWindow),
                ViewModelType = typeof(Language.LanguageWindowViewModel)
            };

        public static WindowDescriptor PasswordWindow = new WindowDescriptor
            {
                Id = "PasswordWindowDescriptor",
                WindowType = typeof (Passwords.PasswordWindow),
                ViewModelType = typeof(Passwords.PasswordWindowViewModel)
            };

        /// <summary>
        /// The trailing comma after ViewModelType is allowed in an object initializer and changes
        /// nothing.
        /// </summary>
        public static WindowDescriptor AboutWindow = new WindowDescriptor
            {
                Id = "AboutWindowDescriptor",
                WindowType = typeof (About.AboutWindow),
                ViewModelType = typeof (About.AboutViewModel),
            };

        /// <summary>
        /// TranslationsWindow.TranslationsWindow names a type inside a namespace of the same name;
        /// the simulation, parameter query, set time and connection history entries follow the same
        /// pattern.
        /// </summary>
        public static WindowDescriptor TranslationsWindow = new WindowDescriptor
            {
                Id = "TranslationsWindowDescriptor",
                WindowType = typeof (TranslationsWindow.TranslationsWindow),
                ViewModelType = typeof (TranslationsWindow.TranslationsViewModel)
            };

        public static WindowDescriptor SimulationWindow = new WindowDescriptor
            {
                Id = "SimulationWindowDescriptor",
                WindowType = typeof(SimulationWindow.SimulationWindow),
                ViewModelType = typeof(SimulationWindow.SimulationViewModel)
            };

        public static WindowDescriptor ParameterQueryWindow = new WindowDescriptor
            {
                Id = "ParameterQueryWindowDescriptor",
                WindowType = typeof(ParameterQueryWindow.ParameterQueryWindow),
                ViewModelType = typeof(ParameterQueryWindow.ParameterQueryViewModel)
            };

        /// <summary>
        /// The hysteresis chart has its own window and view model in ReactivePower, separate from
        /// the shared ChartWindow used below.
        /// </summary>
        public static WindowDescriptor HysteresisGraphWindow = new WindowDescriptor
            {
                Id = "HysteresisGraphWindowDescriptor",
                WindowType = typeof(ReactivePower.HysteresisChartWindow),
                ViewModelType = typeof(ReactivePower.HysteresisChartWindowViewModel)
            };

        /// <summary>
        /// Same window and view model types as the two descriptors after it; only the Id tells the
        /// three apart.
        /// </summary>
        public static WindowDescriptor CosPhiOverPGraphWindow = new WindowDescriptor
            {
                Id = "CosPhiOverPGraphWindowDescriptor",
                WindowType = typeof (ChartWindow),
                ViewModelType = typeof (ChartWindowViewModel)
            };

        public static WindowDescriptor CosPhiOverVoltageGraphWindow = new WindowDescriptor
            {
                Id = "CosPhiOverVoltageGraphWindowDescriptor",
                WindowType = typeof (ChartWindow),
                ViewModelType = typeof (ChartWindowViewModel)
            };

        /// <summary>
        /// The third descriptor that shares ChartWindow; its content can come from the
        /// QOverGridVoltageChartArguments overload of ChartWindowViewModelFactory.
        /// </summary>
        public static WindowDescriptor QOverGridVoltageGraphWindow = new WindowDescriptor
            {
                Id = "QOverGridVoltageGraphWindowDescriptor",
                WindowType = typeof (ChartWindow),
                ViewModelType = typeof (ChartWindowViewModel)
            };

        /// <summary>
        /// The only descriptor with IsRoot set; every other one leaves it unset.
        /// MainWindow.MainWindow names the type inside namespace InverterConfig.UI.MainWindow,
        /// while MainWindowViewModel resolves through its using.
        /// </summary>
        public static WindowDescriptor MainWindow = new WindowDescriptor
            {
                Id = "MainWindowDescriptor",
                WindowType = typeof (MainWindow.MainWindow),
                ViewModelType = typeof (MainWindowViewModel),
                IsRoot = true
            };

        public static WindowDescriptor ParameterExportWindow = new WindowDescriptor
        {
            Id = "ParameterExportWindowDescriptor",
            WindowType = typeof(ParameterExport.ParameterExportWindow),
            ViewModelType = typeof(ParameterExport.ParameterExportViewModel)
        }; 
        
        /// <summary>
        /// The import view model is named ParameterImportWindowViewModel, unlike
        /// ParameterExportViewModel above, so the two names do not follow one pattern.
        /// </summary>
        public static WindowDescriptor ParameterImportWindow = new WindowDescriptor
        {
            Id = "ParameterImportWindowDescriptor",
            WindowType = typeof(ParameterImport.ParameterImportWindow),
            ViewModelType = typeof(ParameterImport.ParameterImportWindowViewModel)
        };

        /// <summary>
        /// The only entry named a dialog; its Id is still the field name plus Descriptor, while its
        /// types come from SetInverterTimeWindow.
        /// </summary>
        public static WindowDescriptor SetTimeDialog = new WindowDescriptor
            {
                Id = "SetTimeDialogDescriptor",
                WindowType = typeof (SetInverterTimeWindow.SetInverterTimeWindow),
                ViewModelType = typeof (SetInverterTimeWindow.SetInverterTimeWindowViewModel)
            };

        public static WindowDescriptor DataExportWindow = new WindowDescriptor
        {
            Id = "DataExportWindowDescriptor",
            WindowType = typeof(DataExport.DataExportWindow),
            ViewModelType = typeof(DataExport.DataExportWindowViewModel)
        };

        /// <summary>
        /// ConnectionHistoryWindow is both the namespace and the type name, hence the doubled
        /// qualifier.
        /// </summary>
        public static WindowDescriptor ConnectionHistoryWindow = new WindowDescriptor
            {
                Id = "ConnectionHistoryWindowDescriptor",
                WindowType = typeof (ConnectionHistoryWindow.ConnectionHistoryWindow),
                ViewModelType = typeof(ConnectionHistoryWindow.ConnectionHistoryViewModel)
            };

    }
}
