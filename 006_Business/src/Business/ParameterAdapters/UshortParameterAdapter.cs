/*
 * Adapter for an unsigned 16-bit parameter. The constructor gives the range 0 to 65535. SetLimits
 * first sets the bound parameter's upper boundary to ushort.MaxValue and then scales both
 * boundaries by DecimalFactor.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    // Business.ParameterAdapters.UshortParameterAdapter
    public class UshortParameterAdapter : SavingParameterAdapter
    {

        #region Constructors

        public UshortParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MinLimit = 0;
            MaxLimit = ushort.MaxValue;
        }

        public UshortParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
        {
        }

        #endregion Constructors

        #region OverridenMethods

        public override void SetLimits()
        {
            // This assignment changes the Boundaries of the bound parameter itself, not a local
            // copy.
            Parameter.Parameter.Boundaries.UpperLimit = ushort.MaxValue;
            MinLimit = (ushort)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
            // For example, a factor of 0.1 gives a MaxLimit of 6553.5.
            MaxLimit = (ushort)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
        }

        #endregion OverridenMethods
    }
}
