/*
 * Adapts an unsigned integer parameter whose display decimals and limits come from the parameter's
 * decimal factor and boundaries.
 */
using System;
using InverterConfig.Core.Interfaces.Services;

namespace InverterConfig.Core.ParameterAdapters
{
    public class UintParameterAdapter : SavingParameterAdapter
    {
        public UintParameterAdapter(ushort parameterNumber, ushort index)
            : base(parameterNumber, index)
        {
        }

        public UintParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0)
        { }

        public override string FormatString
        {
            // DecimalFactorLevel has its sign stripped to give a decimal count, so level -2
            // formats as "N2". With no Parameter yet, whole numbers are shown.
            get { return Parameter == null ? "N0" : "N" + Math.Abs(Parameter.Parameter.DecimalFactorLevel); }
        }

        public override void SetLimits()
        {
            object lowerLimitValue = Parameter.Parameter.Boundaries.LowerLimit;
            Type lowerLimitType = lowerLimitValue.GetType();
            
            // The boundary may be a uint or a string. Any other type leaves both limits untouched.
            if (lowerLimitType == typeof(uint))
            {
                // The cast binds before the multiplication, so the boundary is unboxed as uint and
                // then scaled by DecimalFactor.
                MinLimit = (uint) (uint) Parameter.Parameter.Boundaries.LowerLimit*
                           Parameter.Parameter.DecimalFactor;
                MaxLimit = (uint) (uint) Parameter.Parameter.Boundaries.UpperLimit*
                           Parameter.Parameter.DecimalFactor;
            }
            else if (lowerLimitType == typeof(string))
            {
                uint parameterMinLimitNumericValue = 0;
                uint parameterMaxLimitNumericValue = uint.MaxValue;
                
                // A boundary string that fails to parse leaves that limit as it was. A string of
                // "5" with a DecimalFactor of 10 gives 50.
                if (uint.TryParse((string)lowerLimitValue, out parameterMinLimitNumericValue))
                {
                    MinLimit = parameterMinLimitNumericValue * Parameter.Parameter.DecimalFactor;
                }

                if (uint.TryParse((string)Parameter.Parameter.Boundaries.UpperLimit, out parameterMaxLimitNumericValue))
                {
                    MaxLimit = parameterMaxLimitNumericValue * Parameter.Parameter.DecimalFactor;
                }
            }
        }
    }
}
