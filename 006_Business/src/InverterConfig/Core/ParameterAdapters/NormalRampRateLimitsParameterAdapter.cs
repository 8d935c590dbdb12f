using System;
using Galaxy.Services.Parameters;
using Galaxy.Constants;
using Galaxy.Extensions;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="ReadingParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single normal ramp rate boundary value in percent per second or
    /// a list of such variables.
    /// </summary>
    public class NormalRampRateLimitsParameterAdapter : ReadingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="NormalRampRateLimitsParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber">The number of the controller parameter that the 
        /// instance should hold a value for.
        /// </param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the specified parameter 
        /// number does not exist in the parameter map table of the controller parameter query
        /// service.</exception>
        public NormalRampRateLimitsParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index) { }

        #endregion
    }
}
