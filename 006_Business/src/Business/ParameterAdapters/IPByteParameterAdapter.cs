/*
 * Saves a byte-sized value and limits edits to 0 through 255. Reading and formatting are inherited
 * unchanged from SavingParameterAdapter.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class IPByteParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public IPByteParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 255;
        }

        #endregion Public methods
    }
}
