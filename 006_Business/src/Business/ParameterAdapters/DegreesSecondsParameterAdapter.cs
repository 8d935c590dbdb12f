/*
 * Saves a parameter whose editable range SetLimits fixes at 0 through 180. Formatting and reading
 * come unchanged from SavingParameterAdapter.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class DegreesSecondsParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public DegreesSecondsParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 180;
        }

        #endregion Public methods
    }
}
