/*
 * Fallback adapter that shows one decimal and leaves values unbounded.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class UnknownParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public UnknownParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        #region Getters and Setters

        /// <summary>
        /// Sets the full double range again, so coercion never changes the value.
        /// </summary>
        public override void SetLimits()
        {
            MinLimit = double.MinValue;
            MaxLimit = double.MaxValue;
        }

        public override string FormatString
        {
            get
            {
                return "N1";
            }
        }

        #endregion Getters and Setters
    }
}
