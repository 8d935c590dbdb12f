/*
 * Adapter that keeps ControlValue in a metric unit and shows it as ScaledValue in a selectable
 * ScalingUnit, converting through Cureos Measures. When ControlValue is set, a flag makes
 * ScaledValue store the same number as a metric measure without writing back. When ScaledValue is
 * set from outside, the number is read in ScalingUnit, converted to metric and written to
 * ControlValue. A second flag stops that write from updating ScaledValue again. Reading goes
 * through the replaceable ReadDelegate. Saving writes ControlValue with WriteSimpleParameter.
 */
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using Galaxy.Services.Parameters;
using System;
using Cureos.Measures;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.ScaledParameterAdapter`1
    public class ScaledParameterAdapter<T> : SavingParameterAdapter where T : struct, IQuantity<T>
    {

        /// <summary>
        /// Read calls this delegate. It starts as DefaultReadDelegate and can be set to
        /// SimpleReadDelegate or to any other action.
        /// </summary>
        public Action ReadDelegate;

        private Measure<T> scaledValue;
        private IUnit<T> scalingUnit;
        /// <summary>
        /// Set only while the ControlValue setter is pushing its value into ScaledValue.
        /// </summary>
        private bool scaledValueUpdatedFromControlValue;
        /// <summary>
        /// Cleared only while the ScaledValue setter writes ControlValue, so that write does not
        /// update ScaledValue again.
        /// </summary>
        private bool controlValueShouldUpdateScaledValue = true;

        public IUnit<T> MetricScalingUnit { get; private set; }
        private string formatString;
        private string scaledText;

        #region Constructors

        public ScaledParameterAdapter(ushort parameterNumber, ushort index, IUnit<T> scalingUnit,
            IUnit<T> metricScalingUnit, string formatString) : base(parameterNumber, index)
        {
            // The base constructor set ControlValue 0 while ScalingUnit was still null, so the
            // scaled mirror was skipped. From here on, ScaledValue follows ControlValue.
            ScalingUnit = scalingUnit;
            scaledValue = new Measure<T>(0, ScalingUnit);
            AllowVisibleNullValue = false;
            MetricScalingUnit = metricScalingUnit;
            this.formatString = formatString;
            ReadDelegate = DefaultReadDelegate;

        }

        /// <summary>
        /// Each access returns a new lambda. The lambda assigns the parameter's factored value to
        /// ControlValue.
        /// </summary>
        public Action DefaultReadDelegate => () => ControlValue = Parameter.GetFactoredValue(true);
       

        /// <summary>
        /// Uses the raw Value, truncated to int, with no decimal factor applied.
        /// </summary>
        public Action SimpleReadDelegate => () => ControlValue = (int)((SimpleParameterValue)Parameter).Value;

        #endregion Constructors

        #region Getters and Setters

        /// <summary>
        /// MeasurementUnit always follows the current scaling unit. The ScalingUnit setter raises
        /// the matching change notification.
        /// </summary>
        public override string MeasurementUnit => ScalingUnit.Symbol;

        /// <summary>
        /// Returns the format passed to the constructor, not the "N0" that the base constructor
        /// stored.
        /// </summary>
        public override string FormatString => formatString;

        #endregion Getters and Setters

        #region Public Methods

        protected override void Read()
        {
            ReadDelegate();
        }

        #endregion Public Methods

        #region Private Methods   

        /// <summary>
        /// Changing the unit leaves the stored measure as it is and changes only how it is read.
        /// For example, 7200 s shown in hours gives a ScaledValue of 2.
        /// </summary>
        public IUnit<T> ScalingUnit
        {
            get => scalingUnit;
            set
            {
                scalingUnit = value;
                RaisePropertyChanged("ScalingUnit");
                UpdateScaledText();
                RaisePropertyChanged("MeasurementUnit");
            }
        }

        public double ScaledValue
        {
            // Converts the stored measure to ScalingUnit on every read.
            get => scaledValue[ScalingUnit].Amount;
            set
            {
                if (scaledValueUpdatedFromControlValue)
                {
                    // The incoming number is ControlValue, so it is taken as an amount in the
                    // metric unit.
                    scaledValue = new Measure<T>(value, MetricScalingUnit);
                }
                else
                {
                    scaledValue = new Measure<T>(value, ScalingUnit);
                    controlValueShouldUpdateScaledValue = false;
                    // For example, 2 entered with the unit Hour and the metric unit Second sets
                    // ControlValue to 7200.
                    ControlValue = scaledValue[MetricScalingUnit].Amount;
                    controlValueShouldUpdateScaledValue = true;
                }
                RaisePropertyChanged("ScaledValue");
                UpdateScaledText();
            }
        }

        public string ScaledText
        {
            get => scaledText;
            set
            {
                scaledText = value;
                RaisePropertyChanged("ScaledText");
            }
        }

        #endregion Private Methods 

        #region OverriddenMethods

        public override double ControlValue
        {
            get => base.ControlValue;
            set
            {
                // The base setter runs first, for the limit check and the display text. The
                // incoming value is then mirrored when a unit is set and this call does not come
                // from ScaledValue.
                base.ControlValue = value;

                if (ScalingUnit != null && controlValueShouldUpdateScaledValue)
                {
                    scaledValueUpdatedFromControlValue = true;
                    ScaledValue = value;
                    scaledValueUpdatedFromControlValue = false;
                }
            }
        }

        protected virtual void UpdateScaledText()
        {
            // The comparison with NullValue here is an exact equality.
            if (IsNullScaledValue() || ControlValue.Equals(NullValue))
            {
                ScaledText = "-";
            }
            else
            {
                ScaledText = ScaledValue.ToString(FormatString, CultureLanguage);
            }
        }

        protected bool IsNullScaledValue()
        {
            return scaledValue == null;
        }
        #endregion OverriddenMethods

        #region Public Methods

        /// <summary>
        /// Leaves the range unbounded, so coercing never changes the value.
        /// </summary>
        public override void SetLimits()
        {
            MinLimit = double.MinValue;
            MaxLimit = double.MaxValue;
        }

        /// <summary>
        /// Writes ControlValue, which is in the metric unit.
        /// </summary>
        public override void Save(IDevice inverter)
        {
            var parameterService = new ParameterService
            {
                Inverter = inverter,
                CheckConnectHandlerWhenReading = true
            };
            // Writes ControlValue with WriteSimpleParameter. ConvertControlValueToParameterValue
            // is not applied.
            parameterService.WriteSimpleParameter(Parameter, ControlValue);
        }
        #endregion Public Methods 

    }
}
