/*
 * Keeps PercentParameterAdapter's scaling (multiplied by 100 for display, divided by 100 on save)
 * but allows values up to 200. For example, 150 is saved as 1.5.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class LockPercentParameterAdapter : PercentParameterAdapter
    {
        #region Constructors

        public LockPercentParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public LockPercentParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 200;
        }

        #endregion Public methods
    }
}
