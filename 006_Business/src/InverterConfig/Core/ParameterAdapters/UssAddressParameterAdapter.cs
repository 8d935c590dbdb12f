/*
 * Adapts a USS address parameter. SetLimits fixes its range at 0 through 31 regardless of the
 * parameter's own boundaries.
 */
using InverterConfig.Core.Interfaces.Services;
using InverterConfig.Core.Managers;

namespace InverterConfig.Core.ParameterAdapters
{
    public class UssAddressParameterAdapter : SavingParameterAdapter
    {
        public UssAddressParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 31;
        }
    }
}
