/*
 * Adapts a seconds parameter that is shown with three decimal places and bounded to 0 through
 * 3600, which is one hour.
 */
using InverterConfig.Core.Managers;

namespace InverterConfig.Core.ParameterAdapters
{
    public class SecondsParameterAdapter : SavingParameterAdapter
    {
        public SecondsParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
            FormatString = "N3";
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 3600;
        }
    }
}
