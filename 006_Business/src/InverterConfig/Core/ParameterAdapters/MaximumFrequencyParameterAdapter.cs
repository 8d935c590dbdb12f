using Galaxy.Entities.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single maximum frequency variable (0 Hz to 50 Hz) or a list of such 
    /// variables.
    /// </summary>
    public class MaximumFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Private constants

        /// <summary>
        /// These are short constants and are widened to the limit type on assignment.
        /// </summary>
        private const short MAX_FREQUENCY_LOWER_LIMIT = 0;
        private const short MAX_FREQUENCY_UPPER_LIMIT = 50;

        #endregion
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="MaximumFrequencyParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        public MaximumFrequencyParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            FormatString = "N2";
        }
        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this maximum frequency 
        /// parameter are 0 to 50 Hz.
        /// </summary>
        public override void SetLimits()
        {
            // The fixed range is 0 to 50 and does not use the parameter's own boundaries.
            MinLimit = MAX_FREQUENCY_LOWER_LIMIT;
            MaxLimit = MAX_FREQUENCY_UPPER_LIMIT;
        }

        #endregion
    }
}
