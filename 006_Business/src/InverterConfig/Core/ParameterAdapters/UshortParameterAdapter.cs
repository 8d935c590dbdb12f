
/*
 * Adapts a ushort parameter. The constructor starts the limits at 0 to 65535, and SetLimits later
 * scales the parameter's own boundaries.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class UshortParameterAdapter : SavingParameterAdapter
    {
        public UshortParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            MinLimit = 0;
            MaxLimit = 65535;
        }

        public UshortParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, 0)
        {
        }

        public override void SetLimits()
        {
            // This writes 65535 into the shared parameter's Boundaries, so the upper limit becomes
            // 65535 times DecimalFactor whatever the boundary held before.
            Parameter.Parameter.Boundaries.UpperLimit = (ushort)65535;
            MinLimit = (ushort)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
            MaxLimit = (ushort)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
        }
    }
}
