/*
 * Gives an unsigned short adapter a bracketed save: the value write is wrapped between two writes
 * to parameter 450.
 */
using ComDLL.Device;
using Galaxy.Services.Parameters;

namespace InverterConfig.Core.ParameterAdapters
{
    public class DataLoggerUshortParameterAdapter : UshortParameterAdapter
    {
        public DataLoggerUshortParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        public override void Save(IDevice inverter)
        {
            ParameterService service = new ParameterService() { Inverter = inverter };
            // Order matters here: 0 goes to parameter 450 first, ControlValue is written next, and
            // 1 goes to parameter 450 last.
            service.WriteParameterValue((ushort)450, 0d);
            service.WriteParameterValue(Parameter, ControlValue);
            service.WriteParameterValue((ushort)450, 1d);
        }
    }
}
