using Galaxy.Entities.Parameters;
using Galaxy.Services.Parameters;
using Cureos.Measures;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="PercentParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single percentage variable (0 to 200%) that is considered a 
    /// lock value or a list of such variables.
    /// </summary>
    public class LockPercentParameterAdapter : PercentParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="LockPercentParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public LockPercentParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index) { }

        /// <summary>
        /// Construct an instance of the <see cref="LockPercentParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        public LockPercentParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, index: 0) { }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of parameter
        /// are 0% and 200%, no matter what limits the underlying parameter holds.
        /// </summary>
        public override void SetLimits()
        {
            // These fixed limits replace the parameter's own boundaries, so a device range wider
            // or narrower than 0 to 200 percent is not reflected here.
            MinLimit = 0.0;
            // 200 is the upper bound, which allows a lock value of up to twice the reference; the
            // ordinary percent range stops lower.
            MaxLimit = 200.0;
        }
        #endregion
    }
}
