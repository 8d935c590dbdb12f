using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using ComDLL.Protocols.Uss;

namespace Galaxy.Services.Parameters
{
    /// <summary>
    /// Reads and writes single parameter values of the inverter. Values given and returned as
    /// double are factored values (raw value times the parameter's decimal factor).
    /// </summary>
    public class ParameterService
    {
        private const int WriteTimeout = 5000;

        public IDevice Inverter { get; set; }

        public bool CheckConnectHandlerWhenReading { get; set; }

        /// <summary>
        /// Returns a fresh value object of the parameter, read from the device.
        /// </summary>
        public ParameterValue GetParameterValue(ushort parameterNumber, ushort index = 0)
        {
            ParameterValue parameterValue = Inverter.Parameters.GetParameterValue(parameterNumber, index);
            Inverter.ReadParameterList(new ParameterList { parameterValue });
            return parameterValue;
        }

        public double ReadInverterParameter(ushort parameterNumber, ushort index = 0)
        {
            return GetParameterValue(parameterNumber, index).GetFactoredValue();
        }

        public void WriteParameterValue(ParameterValue parameterValue, double value)
        {
            WriteSimpleParameter(parameterValue, value);
        }

        public void WriteParameterValue(ushort parameterNumber, double value)
        {
            WriteParameterValue(parameterNumber, 0, value);
        }

        public void WriteParameterValue(ushort parameterNumber, ushort index, double value)
        {
            WriteSimpleParameter(Inverter.Parameters.GetParameterValue(parameterNumber, index), value);
        }

        /// <summary>
        /// Divides the factored value by the decimal factor and writes it; the device takes it in
        /// the parameter's own data type, e.g. 50.00 with factor 0.01 is written as 5000.
        /// </summary>
        public void WriteSimpleParameter(ParameterValue parameterValue, double value)
        {
            try
            {
                parameterValue.Value = value / parameterValue.Parameter.DecimalFactor;
                Inverter.WriteParameterValue(parameterValue, WriteTimeout);
            }
            catch (UssException exception)
            {
                throw new ParametersSavingException(parameterValue.ParameterNumber, exception);
            }
        }
    }
}
