using Galaxy.Entities.Parameters;
using Galaxy.Services.Parameters;
using Galaxy.Constants;
using Galaxy.Extensions;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to ramp time 
    /// parameters that either represent a single ramp time variable or a list of such 
    /// variables.
    /// </summary>
    public class RampTimeParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="RampTimeParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public RampTimeParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index)
        {
            // Three decimals match the waiting period and disconnection time adapters, so all time
            // values are shown with the same precision.
            FormatString = "N3";
        }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of ramp time
        /// parameter are proper.
        /// </summary>
        public override void SetLimits()
        {
            // Ramp times cannot be negative, so zero is the floor.
            MinLimit = 0.0;
            // The upper limit comes from the data type's maximum, so no fixed ceiling applies to
            // ramp times.
            MaxLimit = GetMaxLimitBasedOnParameterDataType();
        }

        #endregion
    }
}
