/*
 * Adapter for a frequency in Hz, shown with two decimals, with limits of 0 to 100. It saves by
 * writing ControlValue straight into the parameter value and sending that value through the
 * device.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.StartReductionFrequencyParameterAdapter
    public class StartReductionFrequencyParameterAdapter : SavingParameterAdapter
    {

        #region Constructors

        public StartReductionFrequencyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        /// <summary>
        /// Uses index 0.
        /// </summary>
        public StartReductionFrequencyParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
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

        public override string MeasurementUnit
        {
            get
            {
                return "Hz";
            }
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            // These limits apply on the first edit after a read. For example, 120 is coerced to
            // 100.
            MaxLimit = 100;
        }

        #endregion Getters and Setters

        #region Public Methods

        /// <summary>
        /// Writes ControlValue raw with no conversion.
        /// </summary>
        public override void Save(IDevice inverter)
        {
            ((SimpleParameterValue)Parameter).Value = ControlValue;
            // The write skips ParameterService and the conversion step. The stored parameter Value
            // has already been changed before this call.
            inverter.WriteParameterValue(Parameter, 5000);
        }

        #endregion Public Methods
    }
}
