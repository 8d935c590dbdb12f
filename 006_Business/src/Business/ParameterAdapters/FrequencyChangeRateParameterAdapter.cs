/*
 * Saves a rate in Hz/s with two decimals. Its range comes from the parameter's boundaries, parsed
 * as unsigned integers and scaled by DecimalFactor.
 */
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    public class FrequencyChangeRateParameterAdapter : SavingParameterAdapter
    {
        #region Constructors

        public FrequencyChangeRateParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            // Only this constructor seeds the 0..UInt32.MaxValue range. The single-argument
            // constructor leaves the limits to the base class and to SetLimits.
            MinLimit = 0;
            MaxLimit = UInt32.MaxValue;
        }

        public FrequencyChangeRateParameterAdapter(ushort parameterNumber) : base(parameterNumber, 0) { }

        #endregion Constructors

        #region Public methods

        public override void SetLimits()
        {
			if (Parameter != null && Parameter.Parameter != null)
			{
				string minValue = Parameter.Parameter.Boundaries.LowerLimit.ToString();
				string maxValue = Parameter.Parameter.Boundaries.UpperLimit.ToString();

				// Blank text falls back to 0 for the minimum or UInt32.MaxValue for the maximum.
				// Any other text must parse as a uint, or UInt32.Parse throws. Example: "250" with
				// a factor of 0.01 gives 2.5, and the cast to uint stores 2.
				MinLimit = (uint)((string.IsNullOrWhiteSpace(minValue) ? 0 : UInt32.Parse(minValue)) * Parameter.Parameter.DecimalFactor);
				MaxLimit = (uint)((string.IsNullOrWhiteSpace(maxValue) ? UInt32.MaxValue : UInt32.Parse(maxValue)) * Parameter.Parameter.DecimalFactor);
			}
		}

        #endregion Public methods

        #region Public properties

        public override string FormatString
        {
            get
            {
                return "N2";
            }
        }

        public override string MeasurementUnit
        {
            get
            {
                return "Hz/s";
            }
        }

        #endregion Public properties
    }
}
