/*
 * Reads an energy value for display in kWh with one decimal, dividing the base class's reading by
 * 1000.
 */
namespace InverterConfig.Core.ParameterAdapters
{
    public class EnergyParameterAdapter : ReadingParameterAdapter
    {
        public EnergyParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public EnergyParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        public override string FormatString
        {
            get
            {
                return "N1";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "kWh";
            }
        }

        protected override void Read()
        {
            base.Read();
            // Example: a base reading of 12345 becomes 12.345, which "N1" shows as 12.3.
            ControlValue /= 1000;
        }
    }
}
