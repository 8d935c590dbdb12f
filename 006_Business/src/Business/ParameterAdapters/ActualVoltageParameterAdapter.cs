/*
 * Reading adapter for an actual voltage, shown with one decimal in V. Before display, the read
 * value is passed with the parameter's decimal factor level to VoltageManager's conversion from
 * phase-to-neutral peak to phase-to-phase effective.
 */
using InverterConfig.Core.Managers;
using System.Diagnostics.CodeAnalysis;

namespace InverterConfig.Core.ParameterAdapters
{
    public class ActualVoltageParameterAdapter : ReadingParameterAdapter
    {
        public ActualVoltageParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            FormatString = "N1";
            MeasurementUnit = "V";
        }

        public ActualVoltageParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
        {
        }

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            return VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(factoredValue, this.Parameter.Parameter.DecimalFactorLevel);
        }
    }

}
