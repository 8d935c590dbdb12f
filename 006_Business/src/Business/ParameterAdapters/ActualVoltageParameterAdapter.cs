using Business.Managers;
using System.Diagnostics.CodeAnalysis;

namespace Business.ParameterAdapters
{
    public class ActualVoltageParameterAdapter : ReadingParameterAdapter
    {
        public ActualVoltageParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public ActualVoltageParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
        {
        }

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            return VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(factoredValue, this.Parameter.Parameter.DecimalFactorLevel);
        }

        public override string FormatString
        {
            get
            {
                return "N1";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "V";
            }
        }
    }

}
