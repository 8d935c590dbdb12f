/*
 * Adapter for a frequency parameter, shown with two decimals. Its limits are 40 to 70 once
 * SetLimits runs. It saves by writing ControlValue straight into the parameter value and sending
 * that value through the device.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.ReturnFrequencyParameterAdapter
    public class ReturnFrequencyParameterAdapter : SavingParameterAdapter
    {

        #region Constructors

        public ReturnFrequencyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }
        #endregion Constructors

        #region Getters and Setters

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override void SetLimits()
        {
            MinLimit = 40;
            // SetLimits runs from the inherited ControlValue setter on the first edit after a
            // read, and the value is clamped then. For example, 75 becomes 70.
            MaxLimit = 70;
        }

        #endregion Getters and Setters

        #region Public Methods

        /// <summary>
        /// Writes ControlValue raw, without ConvertControlValueToParameterValue.
        /// </summary>
        public override void Save(IDevice inverter)
        {
            ((SimpleParameterValue)Parameter).Value = ControlValue;
            // This write bypasses SaveValue and ParameterService. The parameter's Value has
            // already been overwritten, so the adapter keeps the new value even if this call
            // throws.
            inverter.WriteParameterValue(Parameter, 5000);
        }

        #endregion Public Methods
    }
}
