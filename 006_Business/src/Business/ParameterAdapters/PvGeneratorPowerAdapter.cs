/*
 * Bounds a saved parameter from zero up to the base class's derived maximum.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// PV generator power target.
    /// </summary>
    public class PvGeneratorPowerAdapter : SavingParameterAdapter
    {
        /// <summary>
        /// Unlike the sibling adapters, this constructor sets no measurement unit of its own.
        /// </summary>
        public PvGeneratorPowerAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }
    }
}
