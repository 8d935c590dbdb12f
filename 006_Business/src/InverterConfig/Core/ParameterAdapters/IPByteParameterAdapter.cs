using System;
using System.Linq;
using Galaxy.Entities.Parameters;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// represent a single byte variable (typically, an element of an IP address) or a list 
    /// of such variables.
    /// </summary>
    public class IPByteParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="IPByteParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the specified parameter 
        /// number does not exist in the parameter map table of the controller parameter query
        /// service.</exception>
        public IPByteParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index) { }

        #endregion
 
        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for an IP address byte
        /// parameter are always from 0 to 255.
        /// </summary>
        public override void SetLimits()
        {
            // Each element of an IP address fits in one byte, so the range is fixed at 0 to 255
            // whatever the parameter type allows.
            MinLimit = 0.0;
            MaxLimit = 255.0;
        }
        #endregion
    }
}
