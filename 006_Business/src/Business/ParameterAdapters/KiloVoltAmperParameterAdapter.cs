/*
 * Edits a value within a symmetric range set at construction; for example, 30 gives -30 to 30.
 * Read always resets the value to 0, and the empty SetLimits keeps the constructor's range.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class KiloVoltAmperParameterAdapter: SavingParameterAdapter
    {
        public KiloVoltAmperParameterAdapter(double maxValueLimit)
        {
            MaxLimit = maxValueLimit;
            MinLimit = -maxValueLimit;
        }

        protected override void Read()
        {
            ControlValue = 0;
        }

        public override void SetLimits()
        {
        }

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override double Increment { get { return 0.01; } }
    }
}
