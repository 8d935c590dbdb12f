using System;
using Galaxy.Entities.Parameters;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// have the SIGNED INT or UNSIGNED INT data type and any reasonable limits.
    /// </summary>
    public class IntParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="IntParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber">The number of the inverter parameter that the 
        /// instance should hold a value for.
        /// </param>
        /// <param name="index">
        /// The 0-based index in the inverter parameter vector or matrix of the parameter that 
        /// the instance should hold a value for, or 0 if the inverter parameter is a scalar.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the specified parameter 
        /// number does not exist in the parameter map table of the controller parameter service.</exception>
        public IntParameterAdapter(
            ushort parameterNumber,
            byte index)
            : base(parameterNumber, index)
        {
            // The full Int32 range is the starting range and stays in place when the boundary type
            // is neither Int32 nor String.
            MinLimit = Int32.MinValue;
            MaxLimit = Int32.MaxValue;
        }

        #endregion

        #region Virtual property implementations

        /// <summary>
        /// Overridden property that will return a proper format string depending on the decimal 
        /// factor of the underlying parameter. If no parameter is available, then
        /// no decimals are displayed.
        /// </summary>
        public override String FormatString
        {
            get
            {
                // A null parameter gives "N0", so the format can be read before a parameter is
                // assigned.
                return (Parameter != null) ? "N" + 
                    Math.Abs(Parameter.Parameter.DecimalFactorLevel) : "N0";
            }
        }
        #endregion


        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of integer parameter
        /// are proper.
        /// </summary>
        public override void SetLimits()
        {
            // Both bounds are cast according to the lower limit's type only, so they must share
            // one type.
            Type limitsType = Parameter.Parameter.Boundaries.LowerLimit.GetType();

            if (limitsType == typeof (Int32))
            {
                // Scaling by the decimal factor converts raw units to display units. For example,
                // 1000 with a factor of 0.01 gives 10.
                MinLimit = (Int32)(object)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (Int32)(object)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else if (limitsType == typeof(String))
            {
                Int32 minValue = Int32.MinValue;
                Int32 maxValue = Int32.MaxValue;
                // If parsing fails, the limit is left as it was, which is the full Int32 range set
                // in the constructor unless something changed it since.
                if (Int32.TryParse((String)(object)Parameter.Parameter.Boundaries.LowerLimit, out minValue))
                {
                    MinLimit = minValue * Parameter.Parameter.DecimalFactor;
                }
                if (Int32.TryParse((String)(object)Parameter.Parameter.Boundaries.UpperLimit, out maxValue))
                {
                    MaxLimit = maxValue * Parameter.Parameter.DecimalFactor;
                }
            }
        }
        #endregion
    }
}
