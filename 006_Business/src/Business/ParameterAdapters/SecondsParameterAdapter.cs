/*
 * Adapter for a duration in seconds, shown with three decimals, with the range 0 to 3600 applied
 * on the first edit after a read.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class SecondsParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public SecondsParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        #region Getters and Setters

        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }

        /// <summary>
        /// With "N3", Increment is 0.001.
        /// </summary>
        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 3600; //1 h
        }

        #endregion Getters and Setters
    }
}
