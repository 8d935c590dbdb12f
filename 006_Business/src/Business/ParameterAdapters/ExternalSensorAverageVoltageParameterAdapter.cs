/*
 * Changes only the display of a signed short parameter, to three decimals. Reading, saving and
 * limits are inherited from ShortParameterAdapter.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class ExternalSensorAverageVoltageParameterAdapter : ShortParameterAdapter
    {
        public ExternalSensorAverageVoltageParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index){ }

        public override string FormatString
        {
            get
            {
                return "N3";
            }
        }
    }
}
