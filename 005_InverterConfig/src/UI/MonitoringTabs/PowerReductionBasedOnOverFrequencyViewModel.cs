using System;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    /// <summary>
    /// Handles power reduction based on over frequency.
    /// </summary>
    public class PowerReductionBasedOnOverFrequencyViewModel : SavingViewModel
    {
        /// <summary>
        /// Chooses which adapters ReadFill shows and which text IncreaseFactor1Label gets. It is
        /// fixed for the lifetime of the instance.
        /// </summary>
        private readonly FrequencyType frequencyType;
        
        /// <summary>
        /// The start ac voltage parameter.
        /// </summary>
        private VoltageParameterAdapter startAcVoltage;

        /// <summary>
        /// The end ac voltage.
        /// </summary>
        private VoltageParameterAdapter endAcVoltage;

        private bool isPowerFunctionVisible;

        private string increaseFactor1Label;

        private SavingParameterAdapter startFrequencyReduction;

        private SavingParameterAdapter reductionFactorPercent;

        private SavingParameterAdapter returnFrequencyLowerLimit;

        private SavingParameterAdapter returnFrequencyUpperLimit;

        private SavingParameterAdapter increaseFactor1;

        private SavingParameterAdapter increaseFactor2;

        private SavingParameterAdapter increaseFactor3;

        private SavingParameterAdapter waitingPeriod;

        /// <summary>
        /// Read-only base value for StartFrequencyWithNominalFreqency. ReadFill puts it in
        /// ControlsList first, so it is read together with the other adapters.
        /// </summary>
        private ReadingParameterAdapter nominalFrequency = new UintParameterAdapter(602, 0);

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerReductionBasedOnOverFrequencyViewModel"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="passwordService">The password service.</param>
        /// <param name="frequencyType">Type of the frequency.</param>
        public PowerReductionBasedOnOverFrequencyViewModel(Connection connection, PasswordService passwordService, FrequencyType frequencyType)
            : base(connection, passwordService)
        {
            this.frequencyType = frequencyType;
        }

        /// <summary>
        /// Gets or sets the Increase factor 1 label.
        /// </summary>
        public string IncreaseFactor1Label
        {
            get
            {
                return this.increaseFactor1Label;
            }

            set
            {
                this.increaseFactor1Label = value;
                this.RaisePropertyChanged("IncreaseFactor1Label");
            }
        }

        /// <summary>
        /// Gets or sets the start frequency reduction.
        /// </summary>
        public SavingParameterAdapter StartFrequencyReduction
        {
            get
            {
                return this.startFrequencyReduction;
            }

            set
            {
                this.startFrequencyReduction = value;
                this.RaisePropertyChanged("StartFrequencyReduction");
            }
        }
        
        /// <summary>
        /// Gets or sets the Start frequency with nominal freqency.
        /// </summary>
        public double StartFrequencyWithNominalFreqency
        {
            get
            {
                // The device stores the start frequency as an offset from the nominal frequency,
                // and this property shows the absolute value. For example, nominal 50 and stored
                // 0.2 give 50.2, and entering 50.5 stores 0.5. It is only usable once ReadFill has
                // created StartFrequencyReduction.
                return StartFrequencyReduction.ControlValue + this.nominalFrequency.ControlValue;
            }

            set
            {
                // The offset is taken from the nominal value as it is now, so the nominal adapter
                // must already hold its read value.
                this.StartFrequencyReduction.ControlValue = value - this.nominalFrequency.ControlValue;
            }
        }

        /// <summary>
        /// Gets or sets the reduction factor percent.
        /// </summary>
        public SavingParameterAdapter ReductionFactorPercent
        {
            get
            {
                return this.reductionFactorPercent;
            }

            set
            {
                this.reductionFactorPercent = value;
                this.RaisePropertyChanged("ReductionFactorPercent");
            }
        }

        /// <summary>
        /// Gets or sets the return frequency lower limit.
        /// </summary>
        public SavingParameterAdapter ReturnFrequencyLowerLimit
        {
            get
            {
                return this.returnFrequencyLowerLimit;
            }

            set
            {
                this.returnFrequencyLowerLimit = value;
                this.RaisePropertyChanged("ReturnFrequencyLowerLimit");
            }
        }

        /// <summary>
        /// Gets or sets the return frequency upper limit.
        /// </summary>
        public SavingParameterAdapter ReturnFrequencyUpperLimit
        {
            get
            {
                return this.returnFrequencyUpperLimit;
            }

            set
            {
                this.returnFrequencyUpperLimit = value;
                this.RaisePropertyChanged("ReturnFrequencyUpperLimit");
            }
        }

        /// <summary>
        /// Gets or sets the Incease factor 1.
        /// </summary>
        public SavingParameterAdapter IncreaseFactor1
        {
            get
            {
                return this.increaseFactor1;
            }

            set
            {
                this.increaseFactor1 = value;
                this.RaisePropertyChanged("IncreaseFactor1");
            }
        }
        
        /// <summary>
        /// Gets or sets the Increase factor 2.
        /// </summary>
        public SavingParameterAdapter IncreaseFactor2
        {
            get
            {
                return this.increaseFactor2;
            }

            set
            {
                this.increaseFactor2 = value;
                this.RaisePropertyChanged("IncreaseFactor2");
            }
        }

        /// <summary>
        /// Gets or sets the Increase factor 3.
        /// </summary>
        public SavingParameterAdapter IncreaseFactor3
        {
            get
            {
                return this.increaseFactor3;
            }

            set
            {
                this.increaseFactor3 = value;
                this.RaisePropertyChanged("IncreaseFactor3");
            }
        }

        /// <summary>
        /// Gets or sets the waiting period.
        /// </summary>
        public SavingParameterAdapter WaitingPeriod
        {
            get
            {
                return this.waitingPeriod;
            }

            set
            {
                this.waitingPeriod = value;
                this.RaisePropertyChanged("WaitingPeriod");
            }
        }

        /// <summary>
        /// Gets or sets the start ac voltage.
        /// </summary>
        public VoltageParameterAdapter StartAcVoltage
        {
            get
            {
                return this.startAcVoltage;
            }

            set
            {
                this.startAcVoltage = value;
                this.RaisePropertyChanged("StartAcVoltage");
            }
        }

        /// <summary>
        /// Gets or sets the end ac voltage.
        /// </summary>
        public VoltageParameterAdapter EndAcVoltage
        {
            get
            {
                return this.endAcVoltage;
            }

            set
            {
                this.endAcVoltage = value;
                this.RaisePropertyChanged("EndAcVoltage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPowerFunctionVisible.
        /// </summary>
        public bool IsPowerFunctionVisible
        {
            get
            {
                return this.isPowerFunctionVisible;
            }

            set
            {
                this.isPowerFunctionVisible = value;
                this.RaisePropertyChanged("IsPowerFunctionVisible");
            }
        }

        /// <summary>
        /// Updates the language settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            foreach (SavingParameterAdapter parameterAdapter in ControlsList)
            {
                // This line is used to trigger the Adapters to update values in their Controlled decimal values. Some will be changed depending on their Measuring Unit if the user changes the language.
                var currentValue = parameterAdapter.ControlValue;
                // Math.PI is only a passing value different from the current one, so the next
                // assignment writes the original value back as a real change.
                parameterAdapter.ControlValue = Math.PI;
                parameterAdapter.ControlValue = currentValue;
            }

            // Only these two types change the label. Every other type keeps the text it already
            // has.
            switch (this.frequencyType)
            {
                case FrequencyType.OverFrequency:
                    this.IncreaseFactor1Label = CountryBasedSettingsWindow.IncreaseFactor;
                    break;
                case FrequencyType.OverFrequencyDidt:
                    this.IncreaseFactor1Label = CountryBasedSettingsWindow.IncreaseFactor1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the fill.
        /// </summary>
        protected override void ReadFill()
        {
            try
            {
                // This must be in the list before the start frequency is shown, because that
                // display adds this value.
                this.ControlsList.Add(this.nominalFrequency);

                // Every adapter created here is added to ControlsList right away, so the
                // visibility pass below can reach it.
                this.StartFrequencyReduction = new StartReductionFrequencyParameterAdapter(1204);
                this.ControlsList.Add(this.StartFrequencyReduction);
                
                this.ReductionFactorPercent = new PercentParameterAdapter(1205, 0);
                this.ControlsList.Add(this.ReductionFactorPercent);

                this.IncreaseFactor1 = new IncreaseFactorPercentParameterAdapter(1207, 0);
                this.ControlsList.Add(this.IncreaseFactor1);
                this.IncreaseFactor1Label = CountryBasedSettingsWindow.IncreaseFactor;

                // The three increase factors share parameter 1207 at array indices 0, 1 and 2.
                this.IncreaseFactor2 = new IncreaseFactorPercentParameterAdapter(1207, 1);
                this.ControlsList.Add(this.IncreaseFactor2);

                this.IncreaseFactor3 = new IncreaseFactorPercentParameterAdapter(1207, 2);
                this.ControlsList.Add(this.IncreaseFactor3);

                // The lower return limit is index 1 and the upper is index 0 of parameter 1206,
                // the reverse of the field order.
                this.ReturnFrequencyLowerLimit = new ReturnFrequencyParameterAdapter(1206, 1);
                this.ControlsList.Add(this.ReturnFrequencyLowerLimit);

                this.ReturnFrequencyUpperLimit = new ReturnFrequencyParameterAdapter(1206, 0);
                this.ControlsList.Add(this.ReturnFrequencyUpperLimit);
                
                this.WaitingPeriod = new WaitingPeriodParameterAdapter(1208);
                this.ControlsList.Add(this.WaitingPeriod);

                // This must run after all adapters above exist, because it hides everything then
                // in ControlsList. The voltage adapters are added later, so this pass does not
                // hide or override them.
                InitVisiblitiesBasedOnFrequencyDerating();

                // Is any reference to the device info missing? - Set visibility to false and break.
                if (this.Connection == null || this.Connection.Inverter == null || this.Connection.Inverter.Parameters == null || this.Connection.Inverter.Parameters.ParametersList == null)
                {
                    // On any missing reference the voltage adapters are never created, and
                    // StartAcVoltage and EndAcVoltage stay null.
                    this.IsPowerFunctionVisible = false;
                    return;
                }

                // One parameter holds both voltages: index 0 is the start and index 1 is the end.
                const ushort StartAndEndParam = 1226;
                
                // Does the device NOT contain the parameter? - Set visibility to false and break.
                if (!this.Connection.Inverter.Parameters.ParametersList.ContainsKey(StartAndEndParam))
                {
                    this.IsPowerFunctionVisible = false;
                    return;
                }

                // Is the info of parameter 1199 missing? - Set visibility to false and break.
                var deviceAdapter = this.Connection.Inverter.Parameters.ReadParameterInfo(1199);
                if (deviceAdapter == null)
                {
                    this.IsPowerFunctionVisible = false;
                    return;
                }

                // The voltage function is shown as soon as any element of parameter 1199 equals
                // 15. An empty array leaves the flag unchanged.
                for (ushort i = 0; i < deviceAdapter.ArraySize; i++)
                {
                    var val = new ComDLL.Device.DeviceParameters.ParameterValue(deviceAdapter, i);
                    if (val != null && val.Value != null && (int)val.Value == 15)
                    {
                        this.IsPowerFunctionVisible = true;
                        break;
                    }
                }

                if (this.IsPowerFunctionVisible)
                {
                    // The voltage adapters exist only when the function is visible, so bindings
                    // must allow null.
                    this.StartAcVoltage = new VoltageParameterAdapter(StartAndEndParam, 0);
                    this.ControlsList.Add(this.StartAcVoltage);

                    this.EndAcVoltage = new VoltageParameterAdapter(StartAndEndParam, 1);
                    this.ControlsList.Add(this.EndAcVoltage);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged. Adapters created before the exception stay in
                // ControlsList.
                Log.Error(string.Format("Error in PowerReductionBasedOnOverFrequencyViewModel in ReadFill() method {0}", ex));
            }
        }

        /// <summary>
        /// The start frequency shown is derived from two adapters, so it is announced once both
        /// hold their read values.
        /// </summary>
        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            this.RaisePropertyChanged("StartFrequencyWithNominalFreqency");
        }

        /// <summary>
        /// Sets OverrideVisibility on every adapter in the list, hides them all, and then shows
        /// only the fields of the current frequency type. A type not listed in the switch leaves
        /// every field hidden.
        /// </summary>
        private void InitVisiblitiesBasedOnFrequencyDerating()
        {
            foreach (SavingParameterAdapter parameterAdapter in this.ControlsList)
            {
                parameterAdapter.OverrideVisibility = true;
                parameterAdapter.IsVisible = false;
            }

            switch (this.frequencyType)
            {
                case FrequencyType.OverFrequency:
                    this.StartFrequencyReduction.IsVisible = true;
                    this.ReductionFactorPercent.IsVisible = true;
                    this.IncreaseFactor1.IsVisible = true;
                    break;
                // Hysteresis uses only the upper return limit and no increase factor.
                case FrequencyType.OverFrequencyHysteresis:
                    this.StartFrequencyReduction.IsVisible = true;
                    this.ReductionFactorPercent.IsVisible = true;
                    this.ReturnFrequencyUpperLimit.IsVisible = true;
                    break;
                // The di/dt type shows every field and renames the first increase factor to set it
                // apart from factors 2 and 3.
                case FrequencyType.OverFrequencyDidt:
                    this.StartFrequencyReduction.IsVisible = true;
                    this.ReductionFactorPercent.IsVisible = true;
                    this.ReturnFrequencyLowerLimit.IsVisible = true;
                    this.ReturnFrequencyUpperLimit.IsVisible = true;
                    this.IncreaseFactor1.IsVisible = true;
                    this.IncreaseFactor1Label = CountryBasedSettingsWindow.IncreaseFactor1;
                    this.IncreaseFactor2.IsVisible = true;
                    this.IncreaseFactor3.IsVisible = true;
                    this.WaitingPeriod.IsVisible = true;
                    break;
            }
        }
    }
}
