/*
 * Saves a value shown with one decimal. SetLimits bounds it only by the float range, so any value
 * within plus or minus float.MaxValue passes.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class MonitoringSensorParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        /// <summary>
        /// This constructor takes a byte index, not a ushort.
        /// </summary>
        public MonitoringSensorParameterAdapter(ushort parameterNumber, byte index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N1";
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
