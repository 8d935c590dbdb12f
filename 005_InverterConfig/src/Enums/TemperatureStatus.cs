namespace InverterConfig.Enums
{
    /// <summary>
    /// Temperature check state of the inverter, as its raw code.
    /// </summary>
    public enum TemperatureStatus
    {
        None = 0,
    }
}
