/*
 * Sets up a saving adapter for a percentage value that is displayed as a whole number.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    ///     Parameter adapter for fallback power.
    /// </summary>
    public class FallbackPowerParameterAdapter : SavingParameterAdapter
    {
        /// <inheritdoc />
        public FallbackPowerParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            MeasurementUnit = "%";
            FormatString = "N0";
        }

        /// <inheritdoc />
        public override void SetLimits()
        {
            MinLimit = 0;
            // The upper limit is ushort.MaxValue (65535), so any ushort value is accepted.
            MaxLimit = ushort.MaxValue;
        }
    }
}
