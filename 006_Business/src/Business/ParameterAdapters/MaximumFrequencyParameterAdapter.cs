/*
 * Saves a frequency between 0 and 50 with two decimals. It puts the edited value straight into the
 * parameter and writes that parameter through the device.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class MaximumFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Internal constants

        private const short MAX_FREQUENCY_LOWER_LIMIT = 0;
        private const short MAX_FREQUENCY_UPPER_LIMIT = 50;

        #endregion Internal constants


        #region Constructors

        public MaximumFrequencyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0d;
            MaxLimit = 50d;
        }

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        /// <summary>
        /// Parameter must be a SimpleParameterValue, or the cast throws. ControlValue is stored
        /// without scaling, then the whole parameter is written with 5000 as the second argument.
        /// </summary>
        public override void Save(IDevice inverter)
        {
            ((SimpleParameterValue)Parameter).Value = ControlValue;
            inverter.WriteParameterValue(Parameter, 5000);
        }
        #endregion
    }
}
