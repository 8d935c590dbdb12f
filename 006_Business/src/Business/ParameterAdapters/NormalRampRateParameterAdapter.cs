namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// Increasing or decreasing ramp rate of normal operation, in percent per second.
    /// </summary>
    public class NormalRampRateParameterAdapter : SavingParameterAdapter
    {
        public NormalRampRateParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MeasurementUnit = "%/s";
            FormatString = "N2";
        }

        /// <summary>
        /// The limits are those of the normal ramp rate limits parameter, set by the view model
        /// after reading; they are kept.
        /// </summary>
        public override void SetLimits()
        {
        }
    }
}
