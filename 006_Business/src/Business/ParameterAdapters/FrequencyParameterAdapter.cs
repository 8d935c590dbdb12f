/*
 * Saves a frequency in Hz with two decimals. The lower limit is fixed at 0, and the upper limit
 * comes from the base helper GetMaxLimitBasedOnParameterDataType.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class FrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public FrequencyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public FrequencyParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0;
            // The parameter's own boundaries are never consulted for the minimum, so it is 0
            // whatever the device reports.
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "Hz";
            }
        }

        #endregion Public properties
    }
}
