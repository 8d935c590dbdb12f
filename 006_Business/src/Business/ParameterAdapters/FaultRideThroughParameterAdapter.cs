/*
 * Saves a parameter whose range runs from 0 up to its upper boundary, scaled by the decimal count
 * taken from FormatString.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class FaultRideThroughParameterAdapter : SavingParameterAdapter
    {
        public FaultRideThroughParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public override void SetLimits()
        {
            try
            {
                MinLimit = 0;
                // "N2" gives 2 decimals, so the factor is 0.01 and an UpperLimit of 500 makes a
                // MaxLimit of 5. The cast unboxes, so a boundary that is not a ushort throws
                // InvalidCastException; that is logged, and MinLimit is already 0 by then.
                MaxLimit = (ushort)Parameter.Parameter.Boundaries.UpperLimit * Math.Pow(10, -ushort.Parse(FormatString.Substring(1)));
            }
            catch (InvalidCastException e)
            {
                Log.Warn(string.Format("Unable to set limits for parameter {0}", parameterNumber), e);
            }
        }

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }
    }
}
