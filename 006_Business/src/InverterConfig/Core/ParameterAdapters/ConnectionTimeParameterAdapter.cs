/*
 * Sets up a saving adapter whose value is displayed as a whole number and limited to 0 through
 * 3600.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    ///     Parameter adapter for grid connection time.
    /// </summary>
    public class ConnectionTimeParameterAdapter : SavingParameterAdapter
    {
        /// <inheritdoc />
        public ConnectionTimeParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            // N0 shows group separators and no decimals, so 1200 displays as 1,200.
            FormatString = "N0";
        }

        /// <inheritdoc />
        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 3600;
        }
    }
}
