using InverterConfig.Core.Constants;
using ComDLL.Device.DeviceParameters;
using log4net;
using Galaxy.Services.Parameters;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace InverterConfig.Core.ParameterAdapters
{
    /// <summary>
    /// Base adapter between one device parameter and a configuration control. It turns the
    /// parameter into a double (ControlValue) and derives Text and IsVisible from it. Every setter
    /// raises PropertyChanged so bindings refresh.
    /// </summary>
    public abstract class ReadingParameterAdapter : IParameterAdapter, INotifyPropertyChanged
    {
        #region Properties

        public bool ComputeOnlyWhenReading { get; set; }
        public virtual string MeasurementUnit { get; set; }
        public virtual string FormatString { get; set; }
        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected readonly ushort parameterNumber;
        protected readonly ushort index;
        /// <summary>
        /// Tolerance for comparing ControlValue with NullValue, because both are doubles.
        /// </summary>
        private const double Margin = 0.00001;

        /// <summary>
        /// True if Null can be displayed in the control
        /// </summary>
        private bool allowVisibleNullValue = true;

        /// <summary>
        /// Some controls should not allow to be empty. If AllowNullValue is true, in ControlValue set it is not updated to Text
        /// </summary>
        private bool allowNullValue;

        private bool isVisible;
        private bool overrideVisibility;
        private string text;
        /// <summary>
        /// Sentinel meaning "no value". A ControlValue within Margin of it is shown as "-" or
        /// hidden, never formatted.
        /// </summary>
        private double nullValue = double.MinValue;
        private double controlValue;

        //language used by this adapter, it must support en-US format like
        private CultureInfo cultureLanguage;

        private ParameterValue parameter;

        #endregion Properties

        #region Constructors

        public ReadingParameterAdapter(ushort parameterNumber, ushort index)
        {
            this.parameterNumber = parameterNumber;
            this.index = index;
            // ControlValue is virtual, so derived overrides run here before their own constructor
            // bodies. ScaledParameterAdapter's override relies on ScalingUnit still being null at
            // this point.
            ControlValue = 0;

            RaisePropertyChanged("MeasurementUnit");
        }

        #endregion Constructors

        #region Getters and Setters

        public ushort ParameterNumber => parameterNumber;
        public ushort Index => index;

        /// <summary>
        /// True once a parameter value of the device is bound to the adapter.
        /// </summary>
        public bool IsExistent => Parameter != null;

        public bool AllowVisibleNullValue
        {
            get => allowVisibleNullValue;
            set
            {
                allowVisibleNullValue = value;
                RaisePropertyChanged("AllowVisibleNullValue");
            }
        }

        public bool AllowNullValue
        {
            get => allowNullValue;
            set
            {
                allowNullValue = value;
                RaisePropertyChanged("AllowNullValue");
            }
        }

        public double NullValue
        {
            get => nullValue;
            set
            {
                nullValue = value;
                RaisePropertyChanged("NullValue");
            }
        }

        public virtual bool IsVisible
        {
            get => isVisible;

            set
            {
                isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        public bool OverrideVisibility
        {
            get => overrideVisibility;
            set
            {
                overrideVisibility = value;
                RaisePropertyChanged("OverrideVisibility");
            }
        }

        public virtual string Text
        {
            get => text;
            private set
            {
                text = value;
                RaisePropertyChanged("Text");
            }
        }

        public virtual double ControlValue
        {
            get => controlValue;
            set
            {
                controlValue = value;
                RaisePropertyChanged("ControlValue");
                UpdateDisplayText();
            }
        }

        protected void UpdateDisplayText()
        {
            // Decide visibility and text of control
            // IsEquals
            if (Math.Abs(ControlValue - NullValue) < Margin)
            {
                if (AllowVisibleNullValue)
                {
                    // Change visibility only if visibility is not fixed
                    // This assures that if visibility is fixed not reading values
                    // will change it
                    if (!OverrideVisibility)
                    {
                        IsVisible = true;
                    }

                    Text = "-";
                }
                else
                {
                    if (!OverrideVisibility)
                    {
                        IsVisible = false;
                    }
                }

                if (AllowNullValue)
                {
                    Text = "-";
                }
            }
            else
            {
                if (!OverrideVisibility)
                {
                    IsVisible = true;
                }

                // FormatString "N2" gives two decimals with group separators, e.g. 1234.5 →
                // "1,234.50" under en-US. A null CultureLanguage falls back to the current
                // culture.
                Text = ControlValue.ToString(FormatString, CultureLanguage);
            }
        }

        public CultureInfo CultureLanguage
        {
            get => cultureLanguage;
            set
            {
                cultureLanguage = value;
                RaisePropertyChanged("CultureLanguage");
                // Re-format at once so a culture change shows without a new value.
                UpdateDisplayText();
            }
        }
        /// <summary>
        /// If More or Less than one parameter are answered for the command then this method should be overwritten in subclass. Default implementation is for single parameter command.
        /// </summary>
        public virtual ParameterValue Parameter
        {
            get => parameter;
            set
            {
                parameter = value;
                RaisePropertyChanged("Parameter");
            }
        }

        /// <summary>
        /// Parameter Property is null at instance creation so this information is not immediately available
        /// </summary>
        public PasswordLevel PasswordLevel => Parameter != null ? Parameter.Parameter.Flags.PasswordLevel : PasswordLevel.Open;

        /// <summary>
        /// Parameter Property is null at instance creation so this information is not immediately available
        /// </summary>
        public Location StoredTo => Parameter != null ? Parameter.Parameter.Flags.Location : Location.Volatile;

        #endregion Getters and Setters

        #region Public Methods

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Does nothing until Parameter is assigned, so reading before binding is harmless.
        /// </summary>
        public virtual void ReadValue()
        {
            if (Parameter != null)
            {
                Read();
            }
        }

        #endregion Public Methods

        #region protected Methods

        /// <summary>
        /// Read requires a non-null Parameter. ReadValue guards that.
        /// </summary>
        protected virtual void Read()
        {
            var serviceValue = Parameter.GetFactoredValue(true);
            ControlValue = ConvertParameterValueToControlValue(serviceValue);
        }

        /// <summary>
        /// Identity by default. Subclasses override it to change scale or representation.
        /// </summary>
        protected virtual double ConvertParameterValueToControlValue(double factoredValue)
        {
            return factoredValue;
        }

        #endregion protected Methods

    }
}
