/*
 * Saves a percentage whose read scaling and display decimals can come from a custom decimal factor
 * given at construction, instead of from the parameter's own factor.
 */
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class PercentCustomParameterAdapter : SavingParameterAdapter
    {
        #region Private fields

        /// <summary>
        /// double.MinValue marks that no custom factor was given, so a caller that passes
        /// double.MinValue also gets the default path.
        /// </summary>
        private readonly double customDecimalFactor = double.MinValue;

        #endregion Private fields

        #region Constructors

        public PercentCustomParameterAdapter(ushort parameterNumber, double customDecimalFactor) : base(parameterNumber, 0)
        {
            this.customDecimalFactor = customDecimalFactor;
            MinLimit = 0;
            MaxLimit = 65535;
            // NullValue and the 0..65535 range are set here, after the base constructor. SetLimits
            // later replaces that range with the parameter's boundaries.
            NullValue = short.MinValue;
        }

        #endregion Constructors

        #region Protected methods

        protected override void Read()
        {
            if (customDecimalFactor == double.MinValue)
            {
                ControlValue = Parameter.GetFactoredValue();
            }
            else
            {
                ControlValue = Parameter.GetFactoredValue(customDecimalFactor);
            }
        }

        #endregion Protected methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                if (customDecimalFactor == double.MinValue)
                {
                    return "N0";
                }
                // The factor's base-10 exponent becomes the decimal count: for 0.01, -log10 gives
                // 2, hence "N2".
                return string.Format("N{0}", -Math.Log10(customDecimalFactor));
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "%";
            }
        }

        #endregion Public properties

        public override void SetLimits()
        {
            // Both boundaries must be boxed ushort values for these unboxing casts to work.
            MinLimit = (ushort)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor;
            MaxLimit = (ushort)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor;
        }
    }
}
