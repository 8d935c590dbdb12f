/*
 * Saves an unsigned short gradient bounded to 0 through 100. It shows as many decimals as the
 * parameter's DecimalFactorLevel gives once a parameter is attached.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PowerReductionGradientParameterAdapter : UshortParameterAdapter
    {
        #region Constructors

        public PowerReductionGradientParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

        public PowerReductionGradientParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
            MinLimit = 0d;
            MaxLimit = 100d;
        }

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                if (Parameter == null)
                {
                    // Before a Parameter is attached, the format falls back to
                    // UshortParameterAdapter's.
                    return base.FormatString;
                }
                // The level is made positive, so a DecimalFactorLevel of -1 gives "N1".
                return string.Format("N{0}",Math.Abs(Parameter.Parameter.DecimalFactorLevel));
            }
        }
        #endregion
    }
}
