/*
 * Saves a frequency between -50 and 0 with two decimals. It places the edited value directly in
 * the parameter and writes that parameter through the device.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class MinimumFrequencyParameterAdapter : SavingParameterAdapter
    {
        #region Internal constants

        private const short MIN_FREQUENCY_UPPER_LIMIT = 0;
        private const short MIN_FREQUENCY_LOWER_LIMIT = -50;

        #endregion Internal constants


        #region Constructors

        public MinimumFrequencyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = -50d;
            MaxLimit = 0d;
        }

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

		/// <summary>
		/// The cast needs Parameter to be a SimpleParameterValue. ControlValue goes in without
		/// scaling, and the device write receives 5000 as its second argument.
		/// </summary>
		public override void Save(IDevice inverter)
		{
            ((SimpleParameterValue)Parameter).Value = ControlValue;
			inverter.WriteParameterValue(Parameter, 5000);
		}

        #endregion
	}
}
