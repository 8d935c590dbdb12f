/*
 * Reading adapter for an actual frequency, shown with two decimals and the unit Hz, so 49.987
 * appears as 49.99 Hz; the one-argument constructor uses index 0.
 */
using System.Diagnostics.CodeAnalysis;

namespace InverterConfig.Core.ParameterAdapters
{
    public class ActualFrequencyParameterAdapter : ReadingParameterAdapter
    {
        public ActualFrequencyParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public ActualFrequencyParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, 0)
        {

        }

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "Hz";
            }
        }
    }

}
