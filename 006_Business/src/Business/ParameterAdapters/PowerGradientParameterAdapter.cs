/*
 * Edits a gradient in %/min between 0 and 100 as a whole number. It reads the device's raw value
 * directly and writes it back without scaling through WriteSimpleParameter.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PowerGradientParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public PowerGradientParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public PowerGradientParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Protected methods

        protected override void Read()
        {
            ControlValue = Convert.ToDouble(((SimpleParameterValue)Parameter).Value);
        }
        #endregion

        #region Public properties

        public override string MeasurementUnit
        {
            get
            {
                return "%/min";
            }
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 100;
        }

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }

        #endregion Public properties

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService();
            service.Inverter = inverter;
            service.CheckConnectHandlerWhenReading = true;
            // ControlValue goes out as edited, after the CheckConnectHandlerWhenReading flag has
            // been set on the new service.
            service.WriteSimpleParameter(Parameter, ControlValue);
        }
    }
}
