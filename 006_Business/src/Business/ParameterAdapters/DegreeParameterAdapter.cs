/*
 * Edits an angle parameter shown with two decimals and a degree sign. SetLimits takes its range
 * from the parameter's own boundaries when both of them are present.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class DegreeParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public DegreeParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public DegreeParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            // Both boundaries must render as non-blank text. If either one is blank, the range
            // collapses to 0..0 in the else branch.
            if (!string.IsNullOrWhiteSpace(Parameter.Parameter.Boundaries.LowerLimit.ToString())
            && !string.IsNullOrWhiteSpace(Parameter.Parameter.Boundaries.UpperLimit.ToString()))
            {
                // These casts unbox, so each boundary must be a boxed short. Example: a LowerLimit
                // of -18000 with a DecimalFactor of 0.01 gives a MinLimit of -180.
                MinLimit = (short)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (short)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else
            {
                MinLimit = 0;
                MaxLimit = 0;
            }
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "°";
            }
        }

        #endregion Public properties
    }
}
