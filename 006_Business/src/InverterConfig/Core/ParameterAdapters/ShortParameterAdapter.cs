using System;
using Galaxy.Entities.Parameters;
using Galaxy.Constants;


namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// A <see cref="SavingParameterAdapter"/> subclass with logic specific to parameters that
    /// have the SHORT or UNSIGNED SHORT data type, but any reasonable limits.
    /// </summary>
    public class ShortParameterAdapter : SavingParameterAdapter
    {
        #region Class constructors

        /// <summary>
        /// Construct an instance of the <see cref="ShortParameterAdapter"/> class
        /// based on the specified input parameter number.
        /// </summary>
        /// <param name="parameterNumber"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='parameterNumber']"/></param>
        /// <param name="index"><inheritdoc cref="SavingParameterAdapter" 
        /// path="/param[@name='index']"/></param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the specified parameter 
        /// number does not exist in the parameter map table of the controller parameter query
        /// service.</exception>
        public ShortParameterAdapter(ushort parameterNumber, ushort index) 
            : base(parameterNumber, index) 
        {
            // The full Int16 range is the starting range. SetLimits keeps these values when the
            // boundaries are of neither handled type.
            MinLimit = Int16.MinValue;
            MaxLimit = Int16.MaxValue;
        }

        #endregion
 
        #region Virtual method implementations

        /// <summary>
        /// Overridden method to ensure that the limits used for this type of short
        /// integer parameter are proper.
        /// </summary>
        public override void SetLimits()
        {
            // Only the lower limit's type is checked, and both bounds are assumed to share it. If
            // the upper limit's type differed, the casts below would throw.
            Type limitsType = Parameter.Parameter.Boundaries.LowerLimit.GetType();
            if (limitsType == typeof(Int16))
            {
                // The raw boundary is scaled to display units. For example, -500 with a factor of
                // 0.1 gives -50.
                MinLimit = (Int16)(object)Parameter.Parameter.Boundaries.LowerLimit * 
                                Parameter.Parameter.DecimalFactor;
                MaxLimit = (Int16)(object)Parameter.Parameter.Boundaries.UpperLimit *
                                Parameter.Parameter.DecimalFactor;
            }
            else if (limitsType == typeof(String))
            {
                Int16 minValue = Int16.MinValue;
                Int16 maxValue = Int16.MaxValue;
                // A boundary that cannot be parsed leaves the previous limit unchanged instead of
                // resetting it. Each bound is parsed on its own, so one can fail without affecting
                // the other.
                if (Int16.TryParse((String)(object)Parameter.Parameter.Boundaries.LowerLimit, out minValue))
                {
                    MinLimit = minValue * Parameter.Parameter.DecimalFactor;
                }
                if (Int16.TryParse((String)(object)Parameter.Parameter.Boundaries.UpperLimit,out maxValue))
                {
                    MaxLimit = maxValue * Parameter.Parameter.DecimalFactor;
                }
            }
        }

        #endregion

        #region Virtual property implementations

        /// <summary>
        /// Overridden property that will return a proper format string depending on the decimal 
        /// factor and precision of the underlying parameter. If no parameter is available, then
        /// no decimals are displayed.
        /// </summary>
        public override String FormatString
        {
            get
            {
                // The number of decimals follows the absolute value of the decimal factor level.
                // For example, a level of -2 gives "N2". The null check lets the format be read
                // before any parameter is attached.
                return (Parameter != null) ? "N" + Math.Abs(Parameter.Parameter.DecimalFactorLevel) : "N0";
            }
        }
        #endregion
    }
}
