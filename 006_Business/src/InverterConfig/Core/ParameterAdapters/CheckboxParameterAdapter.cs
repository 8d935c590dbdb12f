namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    ///     Adapter for saving parameters that a represented by checkbox UI elements.
    /// </summary>
    public class CheckboxParameterAdapter : SavingParameterAdapter
    {
        /// <inheritdoc />
        public CheckboxParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        /// <inheritdoc />
        public override void SetLimits()
        {
            // A checkbox maps to exactly two states, so unchecked stores 0 and checked stores 1;
            // no other value is accepted.
            MinLimit = 0;
            MaxLimit = 1;
        }
    }
}
