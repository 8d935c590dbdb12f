using System;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    /// <summary>
    /// Handles power reduction based on over voltage.
    /// </summary>
    public class PowerReductionBasedOnOverVoltageViewModel : SavingViewModel
    {
        /// <summary>
        /// The lock-in and lock-out thresholds share parameter 1212 at indices 0 and 1. The
        /// ramp-down and ramp-up gradients share parameter 1213 at indices 0 and 1.
        /// </summary>
        private SavingParameterAdapter lockInThreshold;

        private SavingParameterAdapter lockOutThreshold;

        private SavingParameterAdapter rampDownGradient;

        private SavingParameterAdapter rampUpGradient;

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerReductionBasedOnOverVoltageViewModel"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="passwordService">The password service.</param>
        public PowerReductionBasedOnOverVoltageViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
        }

        /// <summary>
        /// Gets or sets the lock in threshold.
        /// </summary>
        public SavingParameterAdapter LockInThreshold
        {
            get
            {
                return this.lockInThreshold;
            }

            set
            {
                this.lockInThreshold = value;
                this.RaisePropertyChanged("LockInThreshold");
            }
        }

        /// <summary>
        /// Gets or sets the lock out threshold.
        /// </summary>
        public SavingParameterAdapter LockOutThreshold
        {
            get
            {
                return this.lockOutThreshold;
            }

            set
            {
                this.lockOutThreshold = value;
                this.RaisePropertyChanged("LockOutThreshold");
            }
        }

        /// <summary>
        /// Gets or sets the ramp down gradient.
        /// </summary>
        public SavingParameterAdapter RampDownGradient
        {
            get
            {
                return this.rampDownGradient;
            }

            set
            {
                this.rampDownGradient = value;
                this.RaisePropertyChanged("RampDownGradient");
            }
        }

        /// <summary>
        /// Gets or sets the ramp up gradient.
        /// </summary>
        public SavingParameterAdapter RampUpGradient
        {
            get
            {
                return this.rampUpGradient;
            }

            set
            {
                this.rampUpGradient = value;
                this.RaisePropertyChanged("RampUpGradient");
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
                // Math.PI is only a passing value, overwritten at once by the original, so each
                // adapter sees a real change.
                parameterAdapter.ControlValue = Math.PI;
                parameterAdapter.ControlValue = currentValue;
            }
        }
        
        /// <summary>
        /// Reads the fill.
        /// </summary>
        protected override void ReadFill()
        {
            // The adapters are created without checking the connection or whether the device has
            // parameters 1212 and 1213.
            this.LockInThreshold = new LockPercentParameterAdapter(1212, 0);
            this.ControlsList.Add(this.LockInThreshold);

            this.LockOutThreshold = new LockPercentParameterAdapter(1212, 1);
            this.ControlsList.Add(this.LockOutThreshold);
            
            this.RampDownGradient = new PowerGradientParameterAdapter(1213, 0);
            this.ControlsList.Add(this.RampDownGradient);

            this.RampUpGradient = new PowerGradientParameterAdapter(1213, 1);
            this.ControlsList.Add(this.RampUpGradient);
        }
    }
}
