/*
 * Reading adapter for an actual current value. It reads the parameter only while the adapter is
 * visible, and it shows the value with one decimal and the unit A, so 12.345 is shown as 12.3 A.
 */
using System.Diagnostics.CodeAnalysis;

namespace InverterConfig.Core.ParameterAdapters
{
    public class ActualCurrentParameterAdapter : ReadingParameterAdapter
    {
        public ActualCurrentParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public ActualCurrentParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, 0)
        {
        }

        protected override void Read()
        {
            if (this.IsVisible)
            {
                base.Read();
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "A";
            }
        }

        public override string FormatString
        {
            get
            {
                return "N1";
            }
        }
    }

}
