/*
 * Scaled time adapter that keeps ControlValue in seconds, shows it in hours with no decimals and
 * shows only whole hours in the text.
 */
using InverterConfig.Core.Constants;
using InverterConfig.Core.Managers;
using System;
using Cureos.Measures.Quantities;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.TimeHoursParameterAdapter
    public class TimeHoursParameterAdapter : ScaledParameterAdapter<Time>
    {
        #region Constructors

        /// <summary>
        /// Hour is the display unit and Second the metric unit that ControlValue is stored in.
        /// </summary>
        public TimeHoursParameterAdapter(ushort parameterNumber, byte index)
            : base(parameterNumber, index, Time.Hour, Time.Second, "N0") { }

        public TimeHoursParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

        #endregion Constructors

        #region OverriddenMethods

        protected override void UpdateScaledText()
        {
            if (IsNullScaledValue() || ControlValue.Equals(NullValue))
            {
                ScaledText = "-";
            }
            else
            {
                // For example, a ControlValue of 5400 s gives 1.5 h, which Floor turns into "1".
                // ScaledValue itself keeps the fraction.
                ScaledText = Math.Floor(ScaledValue).ToString(FormatString, CultureLanguage);
            }
        }
        #endregion OverriddenMethods
    }
}
