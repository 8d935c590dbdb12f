/*
 * Adapter for a waiting period in seconds, shown with three decimals, with the range 0 to 900
 * applied on the first edit after a read.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class WaitingPeriodParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public WaitingPeriodParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        /// <summary>
        /// Uses index 0.
        /// </summary>
        public WaitingPeriodParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
        {
        }

        #endregion Constructors

        #region Getters and Setters

        public override string FormatString
        {
            get { return "N3"; }
        }

        /// <summary>
        /// With "N3", Increment is 0.001. For example, an entry of 1000 is clamped to 900.
        /// </summary>
        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 900; //15 minutos em segundos
        }

        #endregion Getters and Setters
    }
}
