namespace InverterConfig.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class CountryBasedSettingsWindow {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CountryBasedSettingsWindow() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("InverterConfig.Resources.CountryBasedSettingsWindow", typeof(CountryBasedSettingsWindow).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActiveFallbackPower {
            get {
                return ResourceManager.GetString("ActiveFallbackPower", resourceCulture);
            }
        }
        
        public static string ActualFrequencyCutoffText {
            get {
                return ResourceManager.GetString("ActualFrequencyCutoffText", resourceCulture);
            }
        }
        
        public static string ActualVoltageCutoffText {
            get {
                return ResourceManager.GetString("ActualVoltageCutoffText", resourceCulture);
            }
        }
        
        public static string AverageVoltageCutoffText {
            get {
                return ResourceManager.GetString("AverageVoltageCutoffText", resourceCulture);
            }
        }
        
        public static string CommunicationTimeout {
            get {
                return ResourceManager.GetString("CommunicationTimeout", resourceCulture);
            }
        }
        
        public static string CompanyNameForDeclaration {
            get {
                return ResourceManager.GetString("CompanyNameForDeclaration", resourceCulture);
            }
        }
        
        public static string ConnectionTimeAfterGridFault {
            get {
                return ResourceManager.GetString("ConnectionTimeAfterGridFault", resourceCulture);
            }
        }
        
        public static string ConnectionTimeField {
            get {
                return ResourceManager.GetString("ConnectionTimeField", resourceCulture);
            }
        }
        
        public static string DeclarationFilename {
            get {
                return ResourceManager.GetString("DeclarationFilename", resourceCulture);
            }
        }
        
        public static string DeclarationOfInverterOutputPowerLimitation {
            get {
                return ResourceManager.GetString("DeclarationOfInverterOutputPowerLimitation", resourceCulture);
            }
        }
        
        public static string DecreasingPowerRampRateField {
            get {
                return ResourceManager.GetString("DecreasingPowerRampRateField", resourceCulture);
            }
        }
        
        public static string EndACVoltage {
            get {
                return ResourceManager.GetString("EndACVoltage", resourceCulture);
            }
        }
        
        public static string FallbackPowerLevel {
            get {
                return ResourceManager.GetString("FallbackPowerLevel", resourceCulture);
            }
        }
        
        public static string FaultRideThroughText {
            get {
                return ResourceManager.GetString("FaultRideThroughText", resourceCulture);
            }
        }
        
        public static string FrequencyDeratingRecoveryGradient {
            get {
                return ResourceManager.GetString("FrequencyDeratingRecoveryGradient", resourceCulture);
            }
        }
        
        public static string FrequencyDeratingSlopeFactor {
            get {
                return ResourceManager.GetString("FrequencyDeratingSlopeFactor", resourceCulture);
            }
        }
        
        public static string GenerateDeclarationButton {
            get {
                return ResourceManager.GetString("GenerateDeclarationButton", resourceCulture);
            }
        }
        
        public static string GridConnectConditionsText {
            get {
                return ResourceManager.GetString("GridConnectConditionsText", resourceCulture);
            }
        }
        
        public static string IncreaseFactor {
            get {
                return ResourceManager.GetString("IncreaseFactor", resourceCulture);
            }
        }
        
        public static string IncreaseFactor1 {
            get {
                return ResourceManager.GetString("IncreaseFactor1", resourceCulture);
            }
        }
        
        public static string IncreaseFactor2 {
            get {
                return ResourceManager.GetString("IncreaseFactor2", resourceCulture);
            }
        }
        
        public static string IncreaseFactor3 {
            get {
                return ResourceManager.GetString("IncreaseFactor3", resourceCulture);
            }
        }
        
        public static string IncreasingPowerRampRateField {
            get {
                return ResourceManager.GetString("IncreasingPowerRampRateField", resourceCulture);
            }
        }
        
        public static string KFactorField {
            get {
                return ResourceManager.GetString("KFactorField", resourceCulture);
            }
        }
        
        public static string KFactorText {
            get {
                return ResourceManager.GetString("KFactorText", resourceCulture);
            }
        }
        
        public static string LastActualSetpoint {
            get {
                return ResourceManager.GetString("LastActualSetpoint", resourceCulture);
            }
        }
        
        public static string LastPowerControlSetpoint {
            get {
                return ResourceManager.GetString("LastPowerControlSetpoint", resourceCulture);
            }
        }
        
        public static string LevelText {
            get {
                return ResourceManager.GetString("LevelText", resourceCulture);
            }
        }
        
        public static string LocationForDeclaration {
            get {
                return ResourceManager.GetString("LocationForDeclaration", resourceCulture);
            }
        }
        
        public static string LockInThresholdField {
            get {
                return ResourceManager.GetString("LockInThresholdField", resourceCulture);
            }
        }
        
        public static string LockOutThresholdField {
            get {
                return ResourceManager.GetString("LockOutThresholdField", resourceCulture);
            }
        }
        
        public static string MacAddress {
            get {
                return ResourceManager.GetString("MacAddress", resourceCulture);
            }
        }
        
        public static string MaximalDevicePower {
            get {
                return ResourceManager.GetString("MaximalDevicePower", resourceCulture);
            }
        }
        
        public static string MaximumFrequencyAfterGridFault {
            get {
                return ResourceManager.GetString("MaximumFrequencyAfterGridFault", resourceCulture);
            }
        }
        
        public static string MaximumFrequencyChangeRate {
            get {
                return ResourceManager.GetString("MaximumFrequencyChangeRate", resourceCulture);
            }
        }
        
        public static string MaximumFrequencyDisconnectionField {
            get {
                return ResourceManager.GetString("MaximumFrequencyDisconnectionField", resourceCulture);
            }
        }
        
        public static string MaximumFrequencyField {
            get {
                return ResourceManager.GetString("MaximumFrequencyField", resourceCulture);
            }
        }
        
        public static string MaximumObservationTime {
            get {
                return ResourceManager.GetString("MaximumObservationTime", resourceCulture);
            }
        }
        
        public static string MaximumVoltageAfterGridFault {
            get {
                return ResourceManager.GetString("MaximumVoltageAfterGridFault", resourceCulture);
            }
        }
        
        public static string MaximumVoltageAverageField {
            get {
                return ResourceManager.GetString("MaximumVoltageAverageField", resourceCulture);
            }
        }
        
        public static string MaximumVoltageDisconnectionField {
            get {
                return ResourceManager.GetString("MaximumVoltageDisconnectionField", resourceCulture);
            }
        }
        
        public static string MaximumVoltageField {
            get {
                return ResourceManager.GetString("MaximumVoltageField", resourceCulture);
            }
        }
        
        public static string MinimumFrequencyAfterGridFault {
            get {
                return ResourceManager.GetString("MinimumFrequencyAfterGridFault", resourceCulture);
            }
        }
        
        public static string MinimumFrequencyChangeRate {
            get {
                return ResourceManager.GetString("MinimumFrequencyChangeRate", resourceCulture);
            }
        }
        
        public static string MinimumFrequencyDisconnectionField {
            get {
                return ResourceManager.GetString("MinimumFrequencyDisconnectionField", resourceCulture);
            }
        }
        
        public static string MinimumFrequencyField {
            get {
                return ResourceManager.GetString("MinimumFrequencyField", resourceCulture);
            }
        }
        
        public static string MinimumObservationTime {
            get {
                return ResourceManager.GetString("MinimumObservationTime", resourceCulture);
            }
        }
        
        public static string MinimumVoltageAfterGridFault {
            get {
                return ResourceManager.GetString("MinimumVoltageAfterGridFault", resourceCulture);
            }
        }
        
        public static string MinimumVoltageAverageField {
            get {
                return ResourceManager.GetString("MinimumVoltageAverageField", resourceCulture);
            }
        }
        
        public static string MinimumVoltageDisconnectionField {
            get {
                return ResourceManager.GetString("MinimumVoltageDisconnectionField", resourceCulture);
            }
        }
        
        public static string MinimumVoltageField {
            get {
                return ResourceManager.GetString("MinimumVoltageField", resourceCulture);
            }
        }
        
        public static string NominalDevicePower {
            get {
                return ResourceManager.GetString("NominalDevicePower", resourceCulture);
            }
        }
        
        public static string NominalFrequencyField {
            get {
                return ResourceManager.GetString("NominalFrequencyField", resourceCulture);
            }
        }
        
        public static string NominalVoltageAndFrequencyText {
            get {
                return ResourceManager.GetString("NominalVoltageAndFrequencyText", resourceCulture);
            }
        }
        
        public static string NominalVoltageField {
            get {
                return ResourceManager.GetString("NominalVoltageField", resourceCulture);
            }
        }
        
        public static string OpenGeneratedDeclaration {
            get {
                return ResourceManager.GetString("OpenGeneratedDeclaration", resourceCulture);
            }
        }
        
        public static string OuterConductorCutoffText {
            get {
                return ResourceManager.GetString("OuterConductorCutoffText", resourceCulture);
            }
        }
        
        public static string OvervoltageTresholdField {
            get {
                return ResourceManager.GetString("OvervoltageTresholdField", resourceCulture);
            }
        }
        
        public static string PermanentPowerLimitation {
            get {
                return ResourceManager.GetString("PermanentPowerLimitation", resourceCulture);
            }
        }
        
        public static string PowerRampAfterGridFaultText {
            get {
                return ResourceManager.GetString("PowerRampAfterGridFaultText", resourceCulture);
            }
        }
        
        public static string PowerReductionAtOverFrequencyText {
            get {
                return ResourceManager.GetString("PowerReductionAtOverFrequencyText", resourceCulture);
            }
        }
        
        public static string PowerReductionFallbackPower {
            get {
                return ResourceManager.GetString("PowerReductionFallbackPower", resourceCulture);
            }
        }
        
        public static string PowerReductionWithVoltageLockInOutText {
            get {
                return ResourceManager.GetString("PowerReductionWithVoltageLockInOutText", resourceCulture);
            }
        }
        
        public static string PVGeneratorPower {
            get {
                return ResourceManager.GetString("PVGeneratorPower", resourceCulture);
            }
        }
        
        public static string RampDownGradientField {
            get {
                return ResourceManager.GetString("RampDownGradientField", resourceCulture);
            }
        }
        
        public static string RampTimeAfterGridConnection {
            get {
                return ResourceManager.GetString("RampTimeAfterGridConnection", resourceCulture);
            }
        }
        
        public static string RampTimeField {
            get {
                return ResourceManager.GetString("RampTimeField", resourceCulture);
            }
        }
        
        public static string RampUpGradientField {
            get {
                return ResourceManager.GetString("RampUpGradientField", resourceCulture);
            }
        }
        
        public static string ReductionFactorInPercentField {
            get {
                return ResourceManager.GetString("ReductionFactorInPercentField", resourceCulture);
            }
        }
        
        public static string RemotePowerControl {
            get {
                return ResourceManager.GetString("RemotePowerControl", resourceCulture);
            }
        }
        
        public static string ReturnFrequencyField {
            get {
                return ResourceManager.GetString("ReturnFrequencyField", resourceCulture);
            }
        }
        
        public static string ReturnLowerLimit {
            get {
                return ResourceManager.GetString("ReturnLowerLimit", resourceCulture);
            }
        }
        
        public static string ReturnUpperLimit {
            get {
                return ResourceManager.GetString("ReturnUpperLimit", resourceCulture);
            }
        }
        
        public static string RocofCutOffText {
            get {
                return ResourceManager.GetString("RocofCutOffText", resourceCulture);
            }
        }
        
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string StartACVoltage {
            get {
                return ResourceManager.GetString("StartACVoltage", resourceCulture);
            }
        }
        
        public static string StartFrequencyForReductionField {
            get {
                return ResourceManager.GetString("StartFrequencyForReductionField", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string TimeoutExplained {
            get {
                return ResourceManager.GetString("TimeoutExplained", resourceCulture);
            }
        }
        
        public static string UndervoltageTresholdField {
            get {
                return ResourceManager.GetString("UndervoltageTresholdField", resourceCulture);
            }
        }
        
        public static string UserNameForDeclaration {
            get {
                return ResourceManager.GetString("UserNameForDeclaration", resourceCulture);
            }
        }
        
        public static string WaitingPeriod {
            get {
                return ResourceManager.GetString("WaitingPeriod", resourceCulture);
            }
        }
        
        public static string ZeroPowerModeText {
            get {
                return ResourceManager.GetString("ZeroPowerModeText", resourceCulture);
            }
        }
    }
}
