namespace InverterConfig.Enums
{
    /// <summary>
    /// DC check state of the inverter, as its raw code.
    /// </summary>
    public enum DCStatus
    {
        None = 0,
        UnderVoltage = 2,
        OverVoltage = 3,
    }
}
