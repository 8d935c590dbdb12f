/*
 * Base class for editable parameter adapters. It adds limits, enablement, an increment and saving
 * to the display logic inherited from ReadingParameterAdapter. ReadValue blocks limit changes
 * while it reads, records InitialValue and then allows limit changes again. The next ControlValue
 * that is neither InitialValue nor Math.PI makes the subclass's SetLimits run once and is clamped
 * to the new range. Save converts ControlValue with the overridable
 * ConvertControlValueToParameterValue and writes the result through a new ParameterService.
 */
using InverterConfig.Core.Entities;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using Galaxy.Services.Parameters;
using System;

namespace InverterConfig.Core.ParameterAdapters
{
    //Business.ParameterAdapters.SavingParameterAdapter
    public abstract class SavingParameterAdapter : ReadingParameterAdapter
    {
        /// <summary>
        /// ControlValue as it was right after the last ReadValue. When the control sends this value
        /// back, it does not trigger a limit update.
        /// </summary>
        public double InitialValue { get; set; }

        private double minLimit;
        private double maxLimit;
        private bool isEnabled = true;

        #region Constructors

        /// <summary>
        /// This constructor does not set MinLimit or MaxLimit, so both stay at 0 until SetLimits
        /// runs.
        /// </summary>
        public SavingParameterAdapter() : base(0, 0)
        {
            MeasurementUnit = string.Empty;
            // Subclasses that override only the FormatString getter ignore this stored value.
            FormatString = "N0";
        }

        /// <summary>
        /// The base constructor has already assigned ControlValue 0 through the overriding setter.
        /// At that point AllowValuesLimitsChange is still false, so SetLimits was not called.
        /// </summary>
        public SavingParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index)
        {
            MinLimit = double.MinValue;
            MaxLimit = double.MaxValue;
            MeasurementUnit = string.Empty;
            FormatString = "N0";
        }

        #endregion Constructors

        #region Getters and Setters

        public double MinLimit
        {
            get => minLimit;
            set
            {
                minLimit = value;
                RaisePropertyChanged("MinLimit");

            }
        }

        public double MaxLimit
        {
            get => maxLimit;
            set
            {
                maxLimit = value;
                RaisePropertyChanged("MaxLimit");

            }
        }

        public override ParameterValue Parameter
        {
            get { return base.Parameter; }
            set
            {
                base.Parameter = value;
                // Subclasses derive FormatString, and so Increment, from the bound parameter, so
                // both are announced as changed whenever the parameter changes.
                RaisePropertyChanged("Increment");
                RaisePropertyChanged("FormatString");
            }
        }

        /// <summary>
        /// Increment is 1 while no parameter is bound. After that it is one step in the last
        /// displayed decimal.
        /// </summary>
        public virtual double Increment => Parameter == null ? 1 : GetIncrementFromFormatString();

        private double GetIncrementFromFormatString()
        {
            // The digits after the first character of FormatString are the decimal count, so "N2"
            // gives 10^-2 = 0.01 and "N0" gives 1. A FormatString with no digits after its letter
            // makes int.Parse throw.
            var decimalFactorLevel = int.Parse(FormatString.Substring(1));
            return Math.Pow(10, -1 * decimalFactorLevel);
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        protected bool AllowValuesLimitsChange { get; set; }

        protected bool MustUpdateParameterLimits(double newValue)
        {
            // The check is true only while limit changes are allowed and the value is neither
            // Math.PI nor InitialValue.
            return AllowValuesLimitsChange && !newValue.Equals(Math.PI) && !newValue.Equals(InitialValue);
        }

        #endregion Getters and Setters

        #region OverridenMethods

        public override double ControlValue
        {
            get => base.ControlValue;
            set
            {
                // For example, after a read of 50 and an entry of 80, SetLimits sets the range 40
                // to 70 and the flag is cleared. The value is then coerced to 70. Further entries
                // are not clamped until the next ReadValue sets the flag again.
                if (MustUpdateParameterLimits(value))
                {
                    SetLimits();
                    AllowValuesLimitsChange = false;
                    value = CoerceValue(value);
                }

                base.ControlValue = value;
            }
        }

        /// <summary>
        /// MaxLimit is applied before MinLimit, so if MinLimit is above MaxLimit the result is
        /// MinLimit.
        /// </summary>
        private double CoerceValue(double value)
        {
            if (value > MaxLimit)
                value = MaxLimit;
            if (value < MinLimit)
                value = MinLimit;
            return value;
        }

        public override void ReadValue()
        {
            // The flag is cleared first so that the ControlValue assignment inside Read cannot
            // trigger SetLimits.
            AllowValuesLimitsChange = false;

            if (Parameter != null)
            {
                if (!OverrideVisibility)
                {
                    IsVisible = DynamicParameterVisibilities.GetIsVisible(parameterNumber, index);
                }

                Read();
                // InitialValue holds the value after conversion, as the control shows it.
                InitialValue = ControlValue;
                AllowValuesLimitsChange = true;
            }
        }

        #endregion OverridenMethods

        #region Public Methods

        /// <summary>
        /// Implementations set MinLimit and MaxLimit and may read Parameter, which is bound by the
        /// time an edit triggers this method.
        /// </summary>
        public abstract void SetLimits();

        public virtual void Save(IDevice inverter)
        {
            var serviceValue = ConvertControlValueToParameterValue();
            SaveValue(inverter, serviceValue);
        }

        protected virtual void SaveValue(IDevice inverter, double factoredValue)
        {
            var parameterService = new ParameterService {
                Inverter = inverter,
                CheckConnectHandlerWhenReading = true
            };

            // The value written is the one in parameter units produced by
            // ConvertControlValueToParameterValue.
            parameterService.WriteParameterValue(Parameter, factoredValue);
        }

        #endregion Public Methods

        #region Protected Methods

        protected virtual double ConvertControlValueToParameterValue()
        {
            return ControlValue;
        }

        protected double GetMaxLimitBasedOnParameterDataType()
        {
            object type = ((SimpleParameterValue)Parameter).Value;
            // Reflection reads the static MaxValue field of the runtime type of the parameter's
            // Value. That type must declare a public static MaxValue field.
            double maxValue = Convert.ToDouble(type.GetType().GetField("MaxValue").GetValue(null));
            var decimalFactorLevel = Parameter.Parameter.DecimalFactorLevel;

            // The DecimalFactor is rounded to Abs(DecimalFactorLevel) digits before multiplying.
            // For example, a ushort maximum of 65535 with a factor of about 0.1 and level -1 gives
            // 6553.5.
            return maxValue * Math.Round((double)Parameter.Parameter.DecimalFactor, Math.Abs(decimalFactorLevel));
        }

        #endregion Protected Methods
    }
}
