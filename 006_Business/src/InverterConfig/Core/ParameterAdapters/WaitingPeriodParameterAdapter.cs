using Galaxy.Entities.Parameters;
using Galaxy.Services.Parameters;
using Galaxy.Constants;
using Galaxy.Extensions;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to waiting 
    /// period parameters that either represent a single waiting period variable
    /// or a list of such variables.
    /// </summary>
    public class WaitingPeriodParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="WaitingPeriodParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public WaitingPeriodParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index)
        {
            // Three decimals allow waiting periods to be set down to the millisecond when the unit
            // is seconds.
            FormatString = "N3";
        }

        /// <summary>
        /// Construct an instance of the <see cref="WaitingPeriodParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        public WaitingPeriodParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, index: 0) { }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of time
        /// interval parameter are proper.
        /// </summary>
        public override void SetLimits()
        {
            // A waiting period cannot be negative, so zero is the floor whatever boundaries the
            // device reports.
            MinLimit = 0.0;
            // 900 is a fixed ceiling that does not depend on the parameter's data type or its
            // device boundaries.
            MaxLimit = 900.0;
        }

        #endregion
    }
}
