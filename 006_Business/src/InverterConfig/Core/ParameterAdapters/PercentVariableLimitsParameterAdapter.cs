using System.Linq;
using Galaxy.Constants;
using Galaxy.Entities.Parameters;
using Galaxy.Extensions;
using Galaxy.Services.Parameters;
using Cureos.Measures;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="PercentParameterAdapter"/> subclass with logic specific to parameters that
    /// either represent a single percentage variable whose limits are not 0% to 100% 
    /// or a list of such variables.
    /// </summary>
    public class PercentVariableLimitsParameterAdapter : PercentParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="PercentVariableLimitsParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        public PercentVariableLimitsParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index) { }

        /// <summary>
        /// Construct an instance of the <see cref="PercentVariableLimitsParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        public PercentVariableLimitsParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, index: 0) { }

        #endregion

        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of parameter
        /// are the ones from the parameter converted to percentage values.
        /// </summary>
        public override void SetLimits()
        {
            // The raw boundary is scaled by the decimal factor and then by 100 to give a
            // percentage. For example, a lower limit of 5 with a factor of 0.01 gives 0.05, which
            // is shown as 5 percent.
            MinLimit = (float)(object)Parameter.Parameter.Boundaries.LowerLimit *
                        Parameter.Parameter.DecimalFactor *
                        100f;
            // The upper bound goes through the same conversion, so both limits stay on the same
            // percent scale as the displayed value.
            MaxLimit = (float)(object)Parameter.Parameter.Boundaries.UpperLimit *
                        Parameter.Parameter.DecimalFactor *
                        100f;
        }
        #endregion
    }
}
