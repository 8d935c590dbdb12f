/*
 * Shows a voltage as a whole percentage of a nominal voltage given at construction. Read converts
 * it through VoltageManager, and Save scales it back by the nominal value.
 */
using InverterConfig.Core.Managers;
using ComDLL.Device;
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PercentOfNominalVoltageParameterAdapter: PercentParameterAdapter
    {
        private double nominalVoltage;
        
        public PercentOfNominalVoltageParameterAdapter(ushort parameterNumber, ushort index, double nominalValue) : base(parameterNumber, index)
        {
            nominalVoltage = nominalValue;
        }

        protected override void Read()
        {
            // With a nominal voltage of 0 nothing is read, which avoids dividing by zero, and
            // ControlValue keeps its previous value.
            if(nominalVoltage != 0)
                base.Read();
        }

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            // This override replaces PercentParameterAdapter's multiply-by-100. Example: a
            // converted 230 with a nominal of 400 gives 57.5, rounded to |DecimalFactorLevel|
            // decimals, so a level of 0 yields 58.
            return Math.Round(VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(factoredValue, Parameter.Parameter.DecimalFactorLevel) * 100 / nominalVoltage, Math.Abs(Parameter.Parameter.DecimalFactorLevel));
        }

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            service.CheckConnectHandlerWhenReading = true;
            // Example: 50 with a nominal of 400 writes 200.
            var value = ControlValue * nominalVoltage / 100d;
            service.WriteParameterValue(Parameter, value);
        }

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }

        public override double Increment
        {
            get
            {
                return 1;
            }
        }
    }
}
