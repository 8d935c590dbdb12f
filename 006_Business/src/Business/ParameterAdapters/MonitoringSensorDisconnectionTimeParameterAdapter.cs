/*
 * Saves a value with three decimals. SetLimits bounds it only by the float range, so any value
 * within plus or minus float.MaxValue passes.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class MonitoringSensorDisconnectionTimeParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        /// <summary>
        /// The index is a byte here, so callers holding a ushort index must convert it.
        /// </summary>
        public MonitoringSensorDisconnectionTimeParameterAdapter(ushort parameterNumber, byte index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }

        public override void SetLimits()
        {
            MinLimit = float.MinValue;
            MaxLimit = float.MaxValue;
        }
        #endregion
    }
}
