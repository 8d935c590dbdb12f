/*
 * Formats an unsigned short parameter with three decimals. All other behaviour is inherited
 * unchanged from UshortParameterAdapter.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class ExternalSensorVoltageParameterAdapter : UshortParameterAdapter
    {
        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }

        public ExternalSensorVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }
    }
}
