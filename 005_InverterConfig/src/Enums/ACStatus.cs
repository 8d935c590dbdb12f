namespace InverterConfig.Enums
{
    /// <summary>
    /// Grid check state of the inverter, as its raw code; None while nothing was read.
    /// </summary>
    public enum ACStatus
    {
        None = -1,
        Ok = 0,
        OkWaiting = 1,
        UnderVoltage = 2,
        OverVoltage = 3,
        UnderFrequency = 4,
        OverFrequency = 5,
    }
}
