namespace InverterConfig.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class MainWindow {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainWindow() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("InverterConfig.Resources.MainWindow", typeof(MainWindow).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutMenu {
            get {
                return ResourceManager.GetString("AboutMenu", resourceCulture);
            }
        }
        
        public static string ACStatus {
            get {
                return ResourceManager.GetString("ACStatus", resourceCulture);
            }
        }
        
        public static string ActivateRemoteShutdown {
            get {
                return ResourceManager.GetString("ActivateRemoteShutdown", resourceCulture);
            }
        }
        
        public static string ActivePower {
            get {
                return ResourceManager.GetString("ActivePower", resourceCulture);
            }
        }
        
        public static string ActivePowerLimit {
            get {
                return ResourceManager.GetString("ActivePowerLimit", resourceCulture);
            }
        }
        
        public static string ActualFault {
            get {
                return ResourceManager.GetString("ActualFault", resourceCulture);
            }
        }
        
        public static string ActualFrequencyCutoffText {
            get {
                return ResourceManager.GetString("ActualFrequencyCutoffText", resourceCulture);
            }
        }
        
        public static string ActualInverterDataText {
            get {
                return ResourceManager.GetString("ActualInverterDataText", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumAC {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumAC", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumDashboard {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumDashboard", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumDC {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumDC", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumGridManagement {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumGridManagement", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumProduction {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumProduction", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumSensors {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumSensors", resourceCulture);
            }
        }
        
        public static string ActualInverterValuesEnumStatus {
            get {
                return ResourceManager.GetString("ActualInverterValuesEnumStatus", resourceCulture);
            }
        }
        
        public static string ActualVoltageCutoffText {
            get {
                return ResourceManager.GetString("ActualVoltageCutoffText", resourceCulture);
            }
        }
        
        public static string AnalogueInputMenu {
            get {
                return ResourceManager.GetString("AnalogueInputMenu", resourceCulture);
            }
        }
        
        public static string AnalogueSensorEnumPanelTemperature {
            get {
                return ResourceManager.GetString("AnalogueSensorEnumPanelTemperature", resourceCulture);
            }
        }
        
        public static string AnalogueSensorEnumRadiation {
            get {
                return ResourceManager.GetString("AnalogueSensorEnumRadiation", resourceCulture);
            }
        }
        
        public static string ApplicationUpToDate {
            get {
                return ResourceManager.GetString("ApplicationUpToDate", resourceCulture);
            }
        }
        
        public static string ArnPowerOverFrequency {
            get {
                return ResourceManager.GetString("ArnPowerOverFrequency", resourceCulture);
            }
        }
        
        public static string AverageVoltageMonitoring {
            get {
                return ResourceManager.GetString("AverageVoltageMonitoring", resourceCulture);
            }
        }
        
        public static string CANMenu {
            get {
                return ResourceManager.GetString("CANMenu", resourceCulture);
            }
        }
        
        public static string CANMenuOverview {
            get {
                return ResourceManager.GetString("CANMenuOverview", resourceCulture);
            }
        }
        
        public static string CANMenuScan {
            get {
                return ResourceManager.GetString("CANMenuScan", resourceCulture);
            }
        }
        
        public static string ChangeCountryCodeMenu {
            get {
                return ResourceManager.GetString("ChangeCountryCodeMenu", resourceCulture);
            }
        }
        
        public static string CharacteristicTypeLagging {
            get {
                return ResourceManager.GetString("CharacteristicTypeLagging", resourceCulture);
            }
        }
        
        public static string CharacteristicTypeLeading {
            get {
                return ResourceManager.GetString("CharacteristicTypeLeading", resourceCulture);
            }
        }
        
        public static string CheckCapabilitiesTask {
            get {
                return ResourceManager.GetString("CheckCapabilitiesTask", resourceCulture);
            }
        }
        
        public static string CheckForUpdates {
            get {
                return ResourceManager.GetString("CheckForUpdates", resourceCulture);
            }
        }
        
        public static string ConnectedOn {
            get {
                return ResourceManager.GetString("ConnectedOn", resourceCulture);
            }
        }
        
        public static string ConnectedStatus {
            get {
                return ResourceManager.GetString("ConnectedStatus", resourceCulture);
            }
        }
        
        public static string ConnectingTask {
            get {
                return ResourceManager.GetString("ConnectingTask", resourceCulture);
            }
        }
        
        public static string ConnectionInProgressStatus {
            get {
                return ResourceManager.GetString("ConnectionInProgressStatus", resourceCulture);
            }
        }
        
        public static string ConnectionMenu {
            get {
                return ResourceManager.GetString("ConnectionMenu", resourceCulture);
            }
        }
        
        public static string ConnectText {
            get {
                return ResourceManager.GetString("ConnectText", resourceCulture);
            }
        }
        
        public static string CosPhi {
            get {
                return ResourceManager.GetString("CosPhi", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CountryPasswordMenu {
            get {
                return ResourceManager.GetString("CountryPasswordMenu", resourceCulture);
            }
        }
        
        public static string CountrySettingsMenu {
            get {
                return ResourceManager.GetString("CountrySettingsMenu", resourceCulture);
            }
        }
        
        public static string CurrentL1Field {
            get {
                return ResourceManager.GetString("CurrentL1Field", resourceCulture);
            }
        }
        
        public static string CurrentL2Field {
            get {
                return ResourceManager.GetString("CurrentL2Field", resourceCulture);
            }
        }
        
        public static string CurrentL3Field {
            get {
                return ResourceManager.GetString("CurrentL3Field", resourceCulture);
            }
        }
        
        public static string CurrentOperatingState {
            get {
                return ResourceManager.GetString("CurrentOperatingState", resourceCulture);
            }
        }
        
        public static string CurrentPhaseShift {
            get {
                return ResourceManager.GetString("CurrentPhaseShift", resourceCulture);
            }
        }
        
        public static string CurrentPowerReduction {
            get {
                return ResourceManager.GetString("CurrentPowerReduction", resourceCulture);
            }
        }
        
        public static string DailyEnergyField {
            get {
                return ResourceManager.GetString("DailyEnergyField", resourceCulture);
            }
        }
        
        public static string DailySunEnergyField {
            get {
                return ResourceManager.GetString("DailySunEnergyField", resourceCulture);
            }
        }
        
        public static string DataExportMenu {
            get {
                return ResourceManager.GetString("DataExportMenu", resourceCulture);
            }
        }
        
        public static string DataLoggerMenu {
            get {
                return ResourceManager.GetString("DataLoggerMenu", resourceCulture);
            }
        }
        
        public static string DcCurrentText {
            get {
                return ResourceManager.GetString("DcCurrentText", resourceCulture);
            }
        }
        
        public static string DCStatus {
            get {
                return ResourceManager.GetString("DCStatus", resourceCulture);
            }
        }
        
        public static string DcVoltageText {
            get {
                return ResourceManager.GetString("DcVoltageText", resourceCulture);
            }
        }
        
        public static string DeactivateRemoteShutdown {
            get {
                return ResourceManager.GetString("DeactivateRemoteShutdown", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string DisconnectedStatus {
            get {
                return ResourceManager.GetString("DisconnectedStatus", resourceCulture);
            }
        }
        
        public static string ErrorEventMenuItem {
            get {
                return ResourceManager.GetString("ErrorEventMenuItem", resourceCulture);
            }
        }
        
        public static string ExitMenu {
            get {
                return ResourceManager.GetString("ExitMenu", resourceCulture);
            }
        }
        
        public static string ExportParameterStatus {
            get {
                return ResourceManager.GetString("ExportParameterStatus", resourceCulture);
            }
        }
        
        public static string ExtrasMenu {
            get {
                return ResourceManager.GetString("ExtrasMenu", resourceCulture);
            }
        }
        
        public static string FaultRideThroughText {
            get {
                return ResourceManager.GetString("FaultRideThroughText", resourceCulture);
            }
        }
        
        public static string FileMenu {
            get {
                return ResourceManager.GetString("FileMenu", resourceCulture);
            }
        }
        
        public static string FirmwarePackageVersion {
            get {
                return ResourceManager.GetString("FirmwarePackageVersion", resourceCulture);
            }
        }
        
        public static string FirmwareUpdateMenu {
            get {
                return ResourceManager.GetString("FirmwareUpdateMenu", resourceCulture);
            }
        }
        
        public static string FrequencyField {
            get {
                return ResourceManager.GetString("FrequencyField", resourceCulture);
            }
        }
        
        public static string FrequencyL1Field {
            get {
                return ResourceManager.GetString("FrequencyL1Field", resourceCulture);
            }
        }
        
        public static string FrequencyL2Field {
            get {
                return ResourceManager.GetString("FrequencyL2Field", resourceCulture);
            }
        }
        
        public static string FrequencyL3Field {
            get {
                return ResourceManager.GetString("FrequencyL3Field", resourceCulture);
            }
        }
        
        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }
        
        public static string GiveUserClearance {
            get {
                return ResourceManager.GetString("GiveUserClearance", resourceCulture);
            }
        }
        
        public static string HeartbeatSettingsMenu {
            get {
                return ResourceManager.GetString("HeartbeatSettingsMenu", resourceCulture);
            }
        }
        
        public static string HeatSink1Field {
            get {
                return ResourceManager.GetString("HeatSink1Field", resourceCulture);
            }
        }
        
        public static string HeatSink2Field {
            get {
                return ResourceManager.GetString("HeatSink2Field", resourceCulture);
            }
        }
        
        public static string HelpFileLocation {
            get {
                return ResourceManager.GetString("HelpFileLocation", resourceCulture);
            }
        }
        
        public static string HelpMenu {
            get {
                return ResourceManager.GetString("HelpMenu", resourceCulture);
            }
        }
        
        public static string ImportParameterStatus {
            get {
                return ResourceManager.GetString("ImportParameterStatus", resourceCulture);
            }
        }
        
        public static string IndividualPortalServer {
            get {
                return ResourceManager.GetString("IndividualPortalServer", resourceCulture);
            }
        }
        
        public static string Interior1Field {
            get {
                return ResourceManager.GetString("Interior1Field", resourceCulture);
            }
        }
        
        public static string Interior2Field {
            get {
                return ResourceManager.GetString("Interior2Field", resourceCulture);
            }
        }
        
        public static string InverterConfigurationMenu {
            get {
                return ResourceManager.GetString("InverterConfigurationMenu", resourceCulture);
            }
        }
        
        public static string InverterDataLabel {
            get {
                return ResourceManager.GetString("InverterDataLabel", resourceCulture);
            }
        }
        
        public static string InverterNotCompatible {
            get {
                return ResourceManager.GetString("InverterNotCompatible", resourceCulture);
            }
        }
        
        public static string IPSettingsMenu {
            get {
                return ResourceManager.GetString("IPSettingsMenu", resourceCulture);
            }
        }
        
        public static string LanguageMenu {
            get {
                return ResourceManager.GetString("LanguageMenu", resourceCulture);
            }
        }
        
        public static string ManualReset {
            get {
                return ResourceManager.GetString("ManualReset", resourceCulture);
            }
        }
        
        public static string MeasuredIsolationResistanceNegative {
            get {
                return ResourceManager.GetString("MeasuredIsolationResistanceNegative", resourceCulture);
            }
        }
        
        public static string MeasuredIsolationResistancePositive {
            get {
                return ResourceManager.GetString("MeasuredIsolationResistancePositive", resourceCulture);
            }
        }
        
        public static string Monitoring {
            get {
                return ResourceManager.GetString("Monitoring", resourceCulture);
            }
        }
        
        public static string NewConnectionMenu {
            get {
                return ResourceManager.GetString("NewConnectionMenu", resourceCulture);
            }
        }
        
        public static string NominalText {
            get {
                return ResourceManager.GetString("NominalText", resourceCulture);
            }
        }
        
        public static string OperatingHoursField {
            get {
                return ResourceManager.GetString("OperatingHoursField", resourceCulture);
            }
        }
        
        public static string PanelTemperatureField {
            get {
                return ResourceManager.GetString("PanelTemperatureField", resourceCulture);
            }
        }
        
        public static string ParameterExportField {
            get {
                return ResourceManager.GetString("ParameterExportField", resourceCulture);
            }
        }
        
        public static string ParameterImportField {
            get {
                return ResourceManager.GetString("ParameterImportField", resourceCulture);
            }
        }
        
        public static string ParameterQueryMenu {
            get {
                return ResourceManager.GetString("ParameterQueryMenu", resourceCulture);
            }
        }
        
        public static string PasswordsMenu {
            get {
                return ResourceManager.GetString("PasswordsMenu", resourceCulture);
            }
        }
        
        public static string PhaseToPhaseMonitoring {
            get {
                return ResourceManager.GetString("PhaseToPhaseMonitoring", resourceCulture);
            }
        }
        
        public static string PowerField {
            get {
                return ResourceManager.GetString("PowerField", resourceCulture);
            }
        }
        
        public static string PowerRampText {
            get {
                return ResourceManager.GetString("PowerRampText", resourceCulture);
            }
        }
        
        public static string PowerReductionReason {
            get {
                return ResourceManager.GetString("PowerReductionReason", resourceCulture);
            }
        }
        
        public static string PowerReductionText {
            get {
                return ResourceManager.GetString("PowerReductionText", resourceCulture);
            }
        }
        
        public static string PreferencesMenu {
            get {
                return ResourceManager.GetString("PreferencesMenu", resourceCulture);
            }
        }
        
        public static string RadiationField {
            get {
                return ResourceManager.GetString("RadiationField", resourceCulture);
            }
        }
        
        public static string ReactiveCharacteristicHysteresis {
            get {
                return ResourceManager.GetString("ReactiveCharacteristicHysteresis", resourceCulture);
            }
        }
        
        public static string ReactiveCharacteristicLinear {
            get {
                return ResourceManager.GetString("ReactiveCharacteristicLinear", resourceCulture);
            }
        }
        
        public static string ReactivePower {
            get {
                return ResourceManager.GetString("ReactivePower", resourceCulture);
            }
        }
        
        public static string ReadingParametersValuesTask {
            get {
                return ResourceManager.GetString("ReadingParametersValuesTask", resourceCulture);
            }
        }
        
        public static string ReadingParameterTask {
            get {
                return ResourceManager.GetString("ReadingParameterTask", resourceCulture);
            }
        }
        
        public static string ReadingStaticInformationTask {
            get {
                return ResourceManager.GetString("ReadingStaticInformationTask", resourceCulture);
            }
        }
        
        public static string RebootField {
            get {
                return ResourceManager.GetString("RebootField", resourceCulture);
            }
        }
        
        public static string ReconnectMenu {
            get {
                return ResourceManager.GetString("ReconnectMenu", resourceCulture);
            }
        }
        
        public static string RemainingTimeToReconnect {
            get {
                return ResourceManager.GetString("RemainingTimeToReconnect", resourceCulture);
            }
        }
        
        public static string RemotePowerControl {
            get {
                return ResourceManager.GetString("RemotePowerControl", resourceCulture);
            }
        }
        
        public static string RevokeUserClearance {
            get {
                return ResourceManager.GetString("RevokeUserClearance", resourceCulture);
            }
        }
        
        public static string RocofCutOffText {
            get {
                return ResourceManager.GetString("RocofCutOffText", resourceCulture);
            }
        }
        
        public static string RS485SettingsMenu {
            get {
                return ResourceManager.GetString("RS485SettingsMenu", resourceCulture);
            }
        }
        
        public static string SelftestMenuItem {
            get {
                return ResourceManager.GetString("SelftestMenuItem", resourceCulture);
            }
        }
        
        public static string SerialNumber {
            get {
                return ResourceManager.GetString("SerialNumber", resourceCulture);
            }
        }
        
        public static string SetTimeMenu {
            get {
                return ResourceManager.GetString("SetTimeMenu", resourceCulture);
            }
        }
        
        public static string SettingsMenu {
            get {
                return ResourceManager.GetString("SettingsMenu", resourceCulture);
            }
        }
        
        public static string ShowHelpMenu {
            get {
                return ResourceManager.GetString("ShowHelpMenu", resourceCulture);
            }
        }
        
        public static string SimulationMenu {
            get {
                return ResourceManager.GetString("SimulationMenu", resourceCulture);
            }
        }
        
        public static string StaticInverterDataText {
            get {
                return ResourceManager.GetString("StaticInverterDataText", resourceCulture);
            }
        }
        
        public static string SystemOfUnitsMenu {
            get {
                return ResourceManager.GetString("SystemOfUnitsMenu", resourceCulture);
            }
        }
        
        public static string TemperatureStatus {
            get {
                return ResourceManager.GetString("TemperatureStatus", resourceCulture);
            }
        }
        
        public static string ThrottledBy {
            get {
                return ResourceManager.GetString("ThrottledBy", resourceCulture);
            }
        }
        
        public static string ToggleRemoteShutdown {
            get {
                return ResourceManager.GetString("ToggleRemoteShutdown", resourceCulture);
            }
        }
        
        public static string ToggleUserClearance {
            get {
                return ResourceManager.GetString("ToggleUserClearance", resourceCulture);
            }
        }
        
        public static string TotalEnergyField {
            get {
                return ResourceManager.GetString("TotalEnergyField", resourceCulture);
            }
        }
        
        public static string TotalGeneratedPower {
            get {
                return ResourceManager.GetString("TotalGeneratedPower", resourceCulture);
            }
        }
        
        public static string TotalOperationTime {
            get {
                return ResourceManager.GetString("TotalOperationTime", resourceCulture);
            }
        }
        
        public static string TotalPowerLimit {
            get {
                return ResourceManager.GetString("TotalPowerLimit", resourceCulture);
            }
        }
        
        public static string TranslationsMenu {
            get {
                return ResourceManager.GetString("TranslationsMenu", resourceCulture);
            }
        }
        
        public static string UnknownText {
            get {
                return ResourceManager.GetString("UnknownText", resourceCulture);
            }
        }
        
        public static string UpdateSettings {
            get {
                return ResourceManager.GetString("UpdateSettings", resourceCulture);
            }
        }
        
        public static string UserPasswordMenu {
            get {
                return ResourceManager.GetString("UserPasswordMenu", resourceCulture);
            }
        }
        
        public static string VoltageL12Field {
            get {
                return ResourceManager.GetString("VoltageL12Field", resourceCulture);
            }
        }
        
        public static string VoltageL1Field {
            get {
                return ResourceManager.GetString("VoltageL1Field", resourceCulture);
            }
        }
        
        public static string VoltageL23Field {
            get {
                return ResourceManager.GetString("VoltageL23Field", resourceCulture);
            }
        }
        
        public static string VoltageL2Field {
            get {
                return ResourceManager.GetString("VoltageL2Field", resourceCulture);
            }
        }
        
        public static string VoltageL31Field {
            get {
                return ResourceManager.GetString("VoltageL31Field", resourceCulture);
            }
        }
        
        public static string VoltageL3Field {
            get {
                return ResourceManager.GetString("VoltageL3Field", resourceCulture);
            }
        }
        
        public static string WaitingForRebootStatus {
            get {
                return ResourceManager.GetString("WaitingForRebootStatus", resourceCulture);
            }
        }
    }
}
