/*
 * Adapter that shows a voltage as a phase-to-phase effective value while the parameter holds a
 * phase-to-neutral peak value. Read takes the factored value and converts it for display. Save,
 * inherited, converts back and writes through ParameterService. Both conversions pass the
 * parameter's DecimalFactorLevel to VoltageManager. It shows whole volts with the unit "V".
 */
using InverterConfig.Core.Managers;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class VoltageParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public VoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        /// <summary>
        /// Uses index 0.
        /// </summary>
        public VoltageParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0)
        {    
        }

        #endregion Constructors

        #region Protected Methods

        protected override void Read()
        {
            // Calls GetFactoredValue with no argument, unlike the base Read, which passes true.
            var serviceValue = Parameter.GetFactoredValue();
            ControlValue = ConvertParameterValueToControlValue(serviceValue);
        }

        protected override double ConvertParameterValueToControlValue(double factoredValue)
        {
            // Voltage parameters should be stored in phase to neutral voltage (VDWIN, VgrRa, VgrRb, VgrRc)
            return VoltageManager.ConvertPhaseToNeutralPeakToPhaseToPhaseEffective(factoredValue, Parameter.Parameter.DecimalFactorLevel);
        }

        protected override double ConvertControlValueToParameterValue()
        {
            // Voltage parameters should be stored in phase to neutral voltage (VDWIN, VgrRa, VgrRb, VgrRc)
            return VoltageManager.ConvertPhaseToPhaseEffectiveToPhaseToNeutralPeak(ControlValue, Parameter.Parameter.DecimalFactorLevel);
        }

        #endregion Protected Methods

        #region Public Methods

        public override void SetLimits()
        {
            // ushort.MinValue is 0, so MinLimit is 0. With a factor of 0.1, MaxLimit is 6553.5.
            MinLimit = ushort.MinValue * Parameter.Parameter.DecimalFactor;
            MaxLimit = ushort.MaxValue * Parameter.Parameter.DecimalFactor;
        }

        #endregion Public Methods

        #region Getters and Setters

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "V";
            }
        }

        #endregion Getters and Setters
    }
}
