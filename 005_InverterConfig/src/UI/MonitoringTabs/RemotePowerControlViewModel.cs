using System;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;

namespace InverterConfig.UI.MonitoringTabs
{
    /// <summary>
    /// Contains parameters for remote power control. 
    /// </summary>
    public class RemotePowerControlViewModel : MonitoringTabBase
    {
        /// <summary>
        /// Both second values are compared in ReadFinalize to decide whether fallback power is
        /// active.
        /// </summary>
        private SecondsParameterAdapter communicationTimeout;

        private FallbackPowerParameterAdapter fallbackPowerLevel;

        private bool isFallbackPowerActive;

        private ActualSetpointParameterAdapter lastActualSetPoint;

        private SecondsParameterAdapter lastPowerControlSetPoint;

        /// <summary>
        /// Gets or sets the communication timeout.
        /// </summary>
        public SecondsParameterAdapter CommunicationTimeout
        {
            get
            {
                return this.communicationTimeout;
            }

            set
            {
                this.communicationTimeout = value;
                this.RaisePropertyChanged("CommunicationTimeout");
            }
        }

        /// <summary>
        /// Gets or sets the fallback power level.
        /// </summary>
        public FallbackPowerParameterAdapter FallbackPowerLevel
        {
            get
            {
                return this.fallbackPowerLevel;
            }

            set
            {
                this.fallbackPowerLevel = value;
                this.RaisePropertyChanged("FallbackPowerLevel");
            }
        }

        /// <summary>
        /// Gets or sets the value indicating if fall back power is active.
        /// </summary>
        public bool IsFallbackPowerActive
        {
            get
            {
                return this.isFallbackPowerActive;
            }

            set
            {
                this.isFallbackPowerActive = value;
                this.RaisePropertyChanged("IsFallbackPowerActive");
            }
        }

        /// <summary>
        /// Gets or sets the last actual set point.
        /// </summary>
        public ActualSetpointParameterAdapter LastActualSetPoint
        {
            get
            {
                return this.lastActualSetPoint;
            }

            set
            {
                this.lastActualSetPoint = value;
                this.RaisePropertyChanged("LastActualSetPoint");
            }
        }

        /// <summary>
        /// Gets or sets the last power control set point.
        /// </summary>
        public SecondsParameterAdapter LastPowerControlSetPoint
        {
            get
            {
                return this.lastPowerControlSetPoint;
            }

            set
            {
                this.lastPowerControlSetPoint = value;
                this.RaisePropertyChanged("LastPowerControlSetPoint");
            }
        }

        /// <inheritdoc />
        public override GridOptions TabKey
        {
            get { return GridOptions.RemotePowerControl; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemotePowerControlViewModel"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="passwordService">The password service.</param>
        public RemotePowerControlViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
        }

        /// <summary>
        /// Updates the language settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            // This line is used to trigger the Adapters to update values in their Controlled decimal values. Some will be changed depending on their Measuring Unit if the user changes the language.
            var currentValue = CommunicationTimeout.ControlValue;
            // All four adapters must exist before this runs, so ReadFill has to come first.
            // Otherwise the first access throws a NullReferenceException.
            CommunicationTimeout.ControlValue = Math.PI;
            CommunicationTimeout.ControlValue = currentValue;

            currentValue = FallbackPowerLevel.ControlValue;
            FallbackPowerLevel.ControlValue = Math.PI;
            FallbackPowerLevel.ControlValue = currentValue;

            currentValue = LastActualSetPoint.ControlValue;
            LastActualSetPoint.ControlValue = Math.PI;
            LastActualSetPoint.ControlValue = currentValue;

            currentValue = LastPowerControlSetPoint.ControlValue;
            LastPowerControlSetPoint.ControlValue = Math.PI;
            LastPowerControlSetPoint.ControlValue = currentValue;

            this.TabName = CountryBasedSettingsWindow.RemotePowerControl;
        }
        
        /// <summary>
        /// Reads the fill.
        /// </summary>
        protected override void ReadFill()
        {
            // All four parameters are read at array index 0.
            this.CommunicationTimeout = new SecondsParameterAdapter(1217, 0);
            this.ControlsList.Add(this.CommunicationTimeout);
            
            this.FallbackPowerLevel = new FallbackPowerParameterAdapter(1216, 0);
            this.ControlsList.Add(this.FallbackPowerLevel);

            this.LastActualSetPoint = new ActualSetpointParameterAdapter(1162, 0);
            this.ControlsList.Add(this.LastActualSetPoint);

            this.LastPowerControlSetPoint = new SecondsParameterAdapter(1168, 0);
            this.ControlsList.Add(this.LastPowerControlSetPoint);
        }

        protected override void ReadFinalize()
        {
           // Base finalization runs before the adapter values are compared.
           base.ReadFinalize();
           try
            {
                var communicationTimeout = this.CommunicationTimeout.ControlValue;
                var lastPowerControlSetpoint = this.LastPowerControlSetPoint.ControlValue;
                // Fallback counts as active when LastPowerControlSetPoint is greater than
                // CommunicationTimeout. For example, 60 and 75 give -15, so it is active, while
                // equal values give 0 and it is not.
                this.IsFallbackPowerActive = (communicationTimeout - lastPowerControlSetpoint) < 0;
            }
            catch (Exception ex)
            {
                // A failed comparison is only logged, and IsFallbackPowerActive keeps its previous
                // value.
                Log.Error(string.Format("Error in PowerRampViewModel ReadFinalize() method {0}", ex));
            }
        }
    }
}
