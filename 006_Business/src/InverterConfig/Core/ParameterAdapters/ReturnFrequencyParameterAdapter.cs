using Galaxy.Entities.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single return frequency variable (40 Hz to 70 Hz) or a list of such 
    /// variables.
    /// </summary>
    public class ReturnFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="ReturnFrequencyParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public ReturnFrequencyParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index)
        {
            FormatString = "N2";
        }
        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this return frequency 
        /// parameter are 40 to 70 Hz.
        /// </summary>
        public override void SetLimits()
        {
            // Return frequencies are held within 40 to 70 Hz, a band that covers both 50 and 60 Hz
            // grids.
            MinLimit = 40.0;
            MaxLimit = 70.0;
        }

        #endregion
    }
}
