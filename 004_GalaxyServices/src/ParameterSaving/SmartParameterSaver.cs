using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using ComDLL.Protocols.Uss;
using Galaxy.Services.Parameters;

namespace Galaxy.Services.ParameterSaving
{
    /// <summary>
    /// Writes a list of parameter values to the device one after another, in list order.
    /// </summary>
    public class SmartParameterSaver
    {
        private const int WriteTimeout = 5000;

        public IDevice Device { get; set; }

        /// <summary>
        /// Stops at the first value the device refuses; the values before it stay written.
        /// </summary>
        public void WriteParameterListToDevice(ParameterList parameterList)
        {
            foreach (ParameterValue parameterValue in parameterList)
            {
                try
                {
                    Device.WriteParameterValue(parameterValue, WriteTimeout);
                }
                catch (UssException exception)
                {
                    throw new ParametersSavingException(parameterValue.ParameterNumber, exception);
                }
            }
        }
    }
}
