/*
 * Adapter for an address value, limited to 0 to 31, using the inherited "N0" format, reading and
 * saving.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class UssAddressParameterAdapter : SavingParameterAdapter
    {   
        #region Constructors

        public UssAddressParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        #endregion Constructors

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 31;
        }
    }
}
