/*
 * Changes only the display of an unsigned short parameter, to three decimals. Reading, saving and
 * limits come from UshortParameterAdapter.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class ExternalSensorCutoffTimeParameterAdapter : UshortParameterAdapter
    {
        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }

        public ExternalSensorCutoffTimeParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }
    }
}
