/*
 * Saving adapter for a byte-sized parameter. SetLimits fixes the allowed range to 0 through 255,
 * and values are shown as whole numbers with format N0; the one-argument constructor uses index 0.
 */
using ComDLL.Parameter;
using System.Diagnostics.CodeAnalysis;

namespace InverterConfig.Core.ParameterAdapters
{
    public class ByteParameterAdapter: SavingParameterAdapter
    {
        public ByteParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public ByteParameterAdapter(ushort parameterNumber)
            : this(parameterNumber, 0)
        {
        }

        public override void SetLimits()
        {
            MinLimit = 0;
            MaxLimit = 255;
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
