namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    ///     Parameter adapter for reading external sensor voltage.
    /// </summary>
    public class ExternalSensorVoltageParameterAdapter : UshortParameterAdapter
    {
        /// <inheritdoc />
        public ExternalSensorVoltageParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            // Three decimals are shown, so 1.2345 displays as 1.235; no unit is set.
            FormatString = "N3";
        }
    }
}
