/*
 * Saves an integer parameter. Its display decimals follow the parameter's DecimalFactorLevel, and
 * its range starts as the full Int32 range until the parameter's boundaries replace it.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class IntParameterAdapter : SavingParameterAdapter
    {
        public IntParameterAdapter(ushort parameterNumber, byte index) : base(parameterNumber, index)
        {
            // These are assigned after the base constructor has run, so they are the limits in
            // force until SetLimits replaces them.
            MinLimit = Int32.MinValue;
            MaxLimit = Int32.MaxValue;
        }

        public IntParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0)
        {
        }

        public override string FormatString
        {
            get
            {
                if (Parameter != null)
                {
                    // The level is made positive, so a DecimalFactorLevel of -2 gives "N2".
                    // Without a Parameter the format is "N0".
                    return "N" + Math.Abs(Parameter.Parameter.DecimalFactorLevel);
                }
                return "N0";
            }
        }

        public override void SetLimits()
        {
            Type type = Parameter.Parameter.Boundaries.LowerLimit.GetType();
            if (type == typeof(Int32))
            {
                MinLimit = (int)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (int)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else if (type == typeof(string))
            {
                int limit = Int32.MinValue;
                int max = Int32.MaxValue;
                // A failed TryParse skips that limit, which keeps its previous value, such as
                // Int32.MinValue from the constructor.
                if (int.TryParse((string)Parameter.Parameter.Boundaries.LowerLimit, out limit))
                {
                    MinLimit = limit * Parameter.Parameter.DecimalFactor;
                }
                if (int.TryParse((string)Parameter.Parameter.Boundaries.UpperLimit, out max))
                {
                    MaxLimit = max * Parameter.Parameter.DecimalFactor;
                }
            }
        }
    }
}
