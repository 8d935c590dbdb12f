/*
 * Saves a value with three decimals. Its minimum is 0 and its maximum comes from the base helper
 * GetMaxLimitBasedOnParameterDataType.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class RampTimeParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public RampTimeParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0d;
            // Same range rule as FrequencyParameterAdapter; only the format differs.
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }

        #endregion Public properties
    }
}
