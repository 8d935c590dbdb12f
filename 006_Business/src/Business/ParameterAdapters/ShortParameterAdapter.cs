/*
 * Adapter for a signed 16-bit parameter. The number of decimals comes from the parameter's
 * DecimalFactorLevel. The limits come from the parameter's boundaries times its DecimalFactor. The
 * constructor sets the short range as the starting limits, and SetLimits replaces them on the
 * first edit after a read.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.ShortParameterAdapter

    public class ShortParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public ShortParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MinLimit = short.MinValue;
            MaxLimit = short.MaxValue;
        }
        #endregion Constructors

        #region Getters And Setters

        public override string FormatString
        {
            get 
            {
                //Parameter is still null when InitOptions
                if (Parameter != null)
                {
                    // A level of -2 gives "N2", which also makes Increment 0.01.
                    return "N" + Math.Abs(Parameter.Parameter.DecimalFactorLevel);
                }

                return "N0";
            }
        }
        #endregion Getters And Setters

        #region Public Methods

        public override void SetLimits()
        {
            // Only short and string boundaries are handled. With any other type the current limits
            // stay as they are.
            var type = Parameter.Parameter.Boundaries.LowerLimit.GetType();

            if (type == typeof(short))
            {
                // For example, boundaries of -500 and 500 with a factor of 0.1 give limits of -50
                // and 50.
                MinLimit = (short)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (short)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else if (type == typeof(string))
            {
                short min = short.MinValue;
                short max = short.MaxValue;

                // A string that does not parse leaves that side's previous limit unchanged. "-100"
                // with a factor of 0.1 gives -10.
                if (short.TryParse((string)Parameter.Parameter.Boundaries.LowerLimit, out min))
                    MinLimit = min * Parameter.Parameter.DecimalFactor;

                if (short.TryParse((string)Parameter.Parameter.Boundaries.UpperLimit, out max))
                    MaxLimit = max * Parameter.Parameter.DecimalFactor;
            }
        }

        #endregion Public Methods
    }
}
