/*
 * Converts a voltage between the device's stored form and the form the user edits. Read passes the
 * factored value through one VoltageManager call, and Save applies the inverse call before
 * writing.
 */
using InverterConfig.Core.Managers;
using ComDLL.Device;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PhaseToPhaseEffectiveFromNeutralVoltageParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public PhaseToPhaseEffectiveFromNeutralVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors
        
        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }
        #endregion

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            service.CheckConnectHandlerWhenReading = true;
            // The same DecimalFactorLevel goes to both VoltageManager calls, which keeps Save
            // paired with ConvertParameterValueToControlValue.
            var value = VoltageManager.ConvertPhaseToPhaseEffectiveToPhaseToNeutralPeak(ControlValue, Parameter.Parameter.DecimalFactorLevel);
            service.WriteParameterValue(Parameter, value);
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            // The upper bound is the largest raw ushort times DecimalFactor; for example, 65535 ×
            // 0.1 = 6553.5.
            MaxLimit = ushort.MaxValue * Parameter.Parameter.DecimalFactor;
        }

        protected override void Read()
        {
            double value = Parameter.GetFactoredValue();
            // Read is overridden to route the factored value explicitly through
            // ConvertParameterValueToControlValue.
            ControlValue = ConvertParameterValueToControlValue(value);
        }

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            return VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(factoredValue, Parameter.Parameter.DecimalFactorLevel);
        }
    }
}
