/*
 * Adapter for an unsigned 32-bit parameter. The number of decimals comes from DecimalFactorLevel.
 * The limits come from the parameter's boundaries times its DecimalFactor. Until SetLimits runs,
 * the inherited full double range applies.
 */
using ComDLL.Device;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.UintParameterAdapter

    public class UintParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public UintParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
        }

        /// <summary>
        /// Uses index 0.
        /// </summary>
        public UintParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0)
        {
        }

        #endregion Constructors

        #region Getters and Setters

        public override string FormatString
        {
            get
            {
                // Parameter is still null when InitOptions
                if (Parameter != null)
                {
                    // A level of -1 gives "N1", and Increment becomes 0.1.
                    return "N" + Math.Abs(Parameter.Parameter.DecimalFactorLevel);
                }

                return "N0";
            }
        }
        #endregion Getters and Setters

        #region Public Methods

        public override void SetLimits()
        {
            // Only uint and string boundaries change the limits. Boundaries of any other type keep
            // the current limits.
            var type = Parameter.Parameter.Boundaries.LowerLimit.GetType();

            if (type == typeof(uint))
            {
                // For example, an upper boundary of 1000 with a factor of 0.1 gives a MaxLimit of
                // 100.
                MinLimit = (uint)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
                MaxLimit = (uint)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
            }
            else if (type == typeof(string))
            {
                uint min = uint.MinValue;
                uint max = uint.MaxValue;

                // A side whose string does not parse keeps its previous limit.
                if (uint.TryParse((string)Parameter.Parameter.Boundaries.LowerLimit, out min))
                    MinLimit = min * Parameter.Parameter.DecimalFactor;
                if (uint.TryParse((string)Parameter.Parameter.Boundaries.UpperLimit, out max))
                    MaxLimit = max * Parameter.Parameter.DecimalFactor;
            }
        }
        #endregion Public Methods
    }
}
