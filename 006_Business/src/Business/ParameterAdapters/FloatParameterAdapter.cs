/*
 * Saves a floating-point parameter shown with two decimals. Its range comes from the parameter's
 * boundaries, scaled by DecimalFactor.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class FloatParameterAdapter : SavingParameterAdapter
    {
        public FloatParameterAdapter(ushort parameterNumber, byte index) : base(parameterNumber, index)
        {
            FormatString = "N2";
        }

        public override  void SetLimits()
        {
            Type type = Parameter.Parameter.Boundaries.LowerLimit.GetType();
            // The runtime type of LowerLimit alone picks the branch, and UpperLimit is cast or
            // parsed the same way. Any other type leaves both limits unchanged.
            if(type == typeof(Single))
            {
                MinLimit = (float)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (float)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else if(type == typeof(string))
            {
                float limit = float.MinValue;
                float max = float.MaxValue;
                // A failed parse skips only that one limit. For example, a blank UpperLimit keeps
                // the previous MaxLimit, while a LowerLimit of "5" with a DecimalFactor of 0.1
                // sets MinLimit to 0.5.
                if (Single.TryParse((string)Parameter.Parameter.Boundaries.LowerLimit, out limit))
                {
                    MinLimit = limit * Parameter.Parameter.DecimalFactor;
                }
                if (Single.TryParse((string)Parameter.Parameter.Boundaries.UpperLimit, out max))
                {
                    MaxLimit = max * Parameter.Parameter.DecimalFactor;
                }
            }
        }
    }
}
