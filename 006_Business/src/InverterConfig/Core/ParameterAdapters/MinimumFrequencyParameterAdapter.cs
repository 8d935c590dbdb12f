using System.Linq;
using Galaxy.Entities.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single minimum frequency variable (-50 Hz to 0 Hz) or a list of such 
    /// variables.
    /// </summary>
    public class MinimumFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Private constants

        /// <summary>
        /// Both limits are negative or zero, so this parameter holds a downward deviation and not
        /// an absolute frequency.
        /// </summary>
        private const short MIN_FREQUENCY_UPPER_LIMIT = 0;
        private const short MIN_FREQUENCY_LOWER_LIMIT = -50;
        #endregion
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="MinimumFrequencyParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public MinimumFrequencyParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index) 
        {
            FormatString = "N2";
        }
        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this minimum frequency 
        /// parameter are from -50 Hz to 0 Hz.
        /// </summary>
        public override void SetLimits()
        {
            // The lower bound, -50, is the more negative constant, which keeps MinLimit below
            // MaxLimit.
            MinLimit = MIN_FREQUENCY_LOWER_LIMIT;
            MaxLimit = MIN_FREQUENCY_UPPER_LIMIT;
        }

        #endregion
    }
}
