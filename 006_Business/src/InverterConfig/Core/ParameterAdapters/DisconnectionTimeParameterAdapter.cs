using Galaxy.Entities.Parameters;
using Galaxy.Constants;
using Galaxy.Extensions;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to disconnection 
    /// time parameters that either represent a single disconnection time variable or a 
    /// list of such variables.
    /// </summary>
    public class DisconnectionTimeParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="DisconnectionTimeParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public DisconnectionTimeParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index) 
        {
            // Three decimals are used so that sub-second disconnection times can be entered.
            FormatString = "N3";
        }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of 
        /// disconnection time parameter are proper.
        /// </summary>
        public override void SetLimits()
        {
            // Zero is the floor for a disconnection time.
            MinLimit = 0.0;
            // The fixed ceiling is 3600, which is one hour if the unit is seconds.
            MaxLimit = 3600.0;
        }
        #endregion
    }
}
