using System.Xml.Serialization;

namespace InverterConfig.Core.Enums
{
    /// <summary>
    /// What the UI does once a reset was sent. Disconnect / DisconnectReconnect are the names
    /// RebootService raises, OpenConnectionWindow / TriggerReconnect the names the main window
    /// tests: each pair is one value.
    /// </summary>
    public enum ActionAfterReboot
    {
        Disconnect = 0,
        OpenConnectionWindow = Disconnect,
        DisconnectReconnect = 1,
        TriggerReconnect = DisconnectReconnect
    }

    /// <summary>
    /// Type attribute of a self-test answer (&lt;answer type="done" .../&gt;).
    /// </summary>
    public enum AnswerType
    {
        [XmlEnum("done")] Done,
        [XmlEnum("run")] Run,
        [XmlEnum("error")] Error
    }

    /// <summary>
    /// RS485 baud rates; each value is the rate itself.
    /// </summary>
    public enum BaudRate : uint
    {
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200
    }

    public enum CharacteristicType
    {
        Lagging = 0,
        Leading = 1
    }

    /// <summary>
    /// Value of the active derating function parameter.
    /// </summary>
    public enum DeratingFunction : uint
    {
        None = 0,
        MaxCurrentInverter = 1,
        SimpleDeviceTemperature = 2,
        AcDcPowerCurve = 3,
        CustomerInverter = 4,
        RemoteInverter = 5,
        StartUpInverter = 6,
        GridFrequencyNSR = 7,
        GridFrequencyMSR = 8,
        GridFrequencyCEI016 = 9,
        GridVoltageCEI016 = 10
    }

    /// <summary>
    /// Over-frequency power reduction variant of a device.
    /// </summary>
    public enum FrequencyType
    {
        OverFrequency,
        OverFrequencyDidt,
        OverFrequencyHysteresis
    }

    /// <summary>
    /// Device state code (parameter 501), as stored with an error event: the codes the actual
    /// data tells apart. 6 and 7 both show the fault view.
    /// </summary>
    public enum InverterState
    {
        Standby = 1,
        Operation = 4,
        Fault6 = 6,
        Fault7 = 7,
        NoGridCode = 9
    }

    /// <summary>
    /// Device state codes other than 4 (operation) that the actual data tells apart, and the
    /// sub-states of operating state 4, numbered apart from the codes.
    /// </summary>
    public enum InverterStateV4
    {
        eInverterStateV4Standby = 1,
        eInverterStateV4Fault6 = 6,
        eInverterStateV4Fault7 = 7,
        eInverterStateV4NoGridCode = 9,
        eInverterStateV4NormalOperation = 0x100,
        eInverterStateV4ForcedOperation,
        eInverterStateV4CircuitryForceChargeOPeration,
        eInverterStateV4CircuitryForceDischargeOperation,
        eInverterStateV4ExtendetForceChargeOperation,
        eInverterStateV4ExtendedForceDischargingOperation
    }

    /// <summary>
    /// Value of the last reactive power set point source parameter.
    /// </summary>
    public enum LastReactivePowerSource : uint
    {
        CosPhi = 0,
        ReactivePower = 1
    }

    /// <summary>
    /// Data logger intervals in seconds.
    /// </summary>
    public enum LoggingIntervals : uint
    {
        OneMinute = 60,
        FiveMinutes = 300,
        TenMinutes = 600,
        FifteenMinutes = 900,
        ThirtyMinutes = 1800,
        SixtyMinutes = 3600
    }

    public enum ReactiveCharacteristic
    {
    }

    /// <summary>
    /// Reactive power operating modes (parameter 1164). The Q(U) entry's two characteristics
    /// (QTable1 linear, ActiveKappaTable1 hysteresis) are the Secondary_QOverGridVoltage values
    /// the read maps onto that entry: each pair is one value.
    /// </summary>
    public enum ReactivePowerMode
    {
        CosPhiSaved = 0,
        CosPhiUnSaved = 1,
        QSaved = 2,
        QUnsaved = 3,
        QSavedActivePowerReduction = 4,
        QUnsavedActivePowerReduction = 5,
        Voltage = 6,
        QOverGridVoltage_QTable1 = 7,
        CosPhiOverPActive = 8,
        CosPhiOverPActivePromptTriggerOnly = 9,
        QOverActiveVoltage_ActiveKappaTable1 = 10,
        QOffset_CosPhiOffset = 11,
        Autoselect = 12,
        Secondary_QOverGridVoltage_Save = QOverGridVoltage_QTable1,
        Secondary_QOverGridVoltage_NoSave = QOverActiveVoltage_ActiveKappaTable1,
        Secondary_Remote_Secondary = 15
    }

    public enum RS485Protocol
    {
        UssRpc = 0,
        Meteocontrol = 1,
        ModBus = 2
    }

    public enum SystemOfUnits
    {
        Metric,
        Imperial
    }

    public enum TestStatus
    {
        Running,
        Passed,
        Failed
    }

    /// <summary>
    /// Error type code, as stored with an error event.
    /// </summary>
    public enum ErrorType
    {
        Critical = 1,
        Error = 2
    }
}
