/*
 * Saves a value limited to 0 through 900 and shown with three decimals, so fractions down to a
 * thousandth are displayed.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class LimitedSecondsParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public LimitedSecondsParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public LimitedSecondsParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0;
            // The bound is fixed in code; the parameter's own boundaries are not consulted.
            MaxLimit = 900;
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
