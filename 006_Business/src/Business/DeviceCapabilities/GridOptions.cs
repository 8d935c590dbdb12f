namespace InverterConfig.Core.DeviceCapabilities
{
    /// <summary>
    /// Grid functions a device may have, and the keys of the monitoring tabs. A capability and
    /// the key of the tab that shows it are one value.
    /// </summary>
    public enum GridOptions
    {
        Voltage,
        ActuaVoltage = Voltage,
        Frequency,
        ActualFrequency = Frequency,
        AvgVoltage,
        AverageVoltage = AvgVoltage,
        PhaseToPhase,
        PhaseToPhaseMonitoring = PhaseToPhase,
        FRT,
        FaultRideThrough = FRT,
        ArnPowerReduction,
        PowerReductionOverFrequency,
        PowerReductionBasedOnOverFrequency,
        PowerReduction = PowerReductionBasedOnOverFrequency,
        PowerReductionOverVoltage,
        Rocof,
        RocofCutOff = Rocof,
        Connect,
        PermanentPowerLimitation,
        PowerRamp,
        ChargeControl,
        ReactivePower,
        RemotePowerControl
    }
}
