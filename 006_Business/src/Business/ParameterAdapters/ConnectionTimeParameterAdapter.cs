/*
 * Presents a saved parameter as a whole number. SetLimits fixes its editable range at 0 through
 * 3600, and the "N0" format shows no decimals.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class ConnectionTimeParameterAdapter : SavingParameterAdapter
    {
        public ConnectionTimeParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 3600;
        }

        public override string FormatString
        {
            get
            {
                return "N0";
            }
        }
    }
}
