/*
 * Holds five restart-related device parameters and a connection passed in through SetUp, and
 * writes them back to the inverter on save. SetUp fills the parameter properties from fixed
 * argument positions and derives an enabled flag for each from its value.
 * SaveManualRestartSettings collects every non-null parameter into one ParameterList and writes it
 * in a single call. It then reports full success, partial success naming the missing settings, or
 * failure through the request service's message boxes. Every property setter raises a change
 * notification so bound views refresh.
 */
namespace InverterConfig.UI.ManualRestart
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    using ComDLL.Device.DeviceParameters;

    using Galaxy.Data;
    using Galaxy.WPF;

    using InverterConfig.Core;
    using InverterConfig.Core.ParameterAdapters;
    using InverterConfig.Resources;

    [ExcludeFromCodeCoverage]
    public class ManualRestartViewModel : SavingViewModel
    {
        /// <summary>
        /// Count of restart settings this view model handles; a save that leaves some but not all
        /// of them unset reports a partial save.
        /// </summary>
        private const int NumberOfRequiredSettings = 5;

        private ParameterValue antiIslandingRestartParameter;

        /// <summary>
        /// Set only by SetUp; save checks it and its Inverter for null before writing anything.
        /// </summary>
        private Connection connection;

        private ParameterValue frequencyRestartParameter;

        /// <summary>
        /// The enabled flags are derived in DetermineEnablings and are not consulted by the save
        /// path.
        /// </summary>
        private bool isAntiIslandingRestartEnabled;

        private bool isFrequencyRestartEnabled;

        private bool isOuterVoltageRestartEnabled;

        private bool isPhaseVoltageRestartEnabled;

        private bool isRocofRestartEnabled;

        private ParameterValue outerVoltageRestartParameter;

        private ParameterValue phaseVoltageRestartParameter;

        private ParameterValue rocofRestartParameter;

        private ICommand saveCommand;

        public ParameterValue AntiIslandingRestartParameter
        {
            get
            {
                return this.antiIslandingRestartParameter;
            }

            set
            {
                this.antiIslandingRestartParameter = value;
                this.RaisePropertyChanged("AntiIslandingRestartParameter");
            }
        }

        public ParameterValue FrequencyRestartParameter
        {
            get
            {
                return this.frequencyRestartParameter;
            }

            set
            {
                this.frequencyRestartParameter = value;
                this.RaisePropertyChanged("FrequencyRestartParameter");
            }
        }

        public bool IsAntiIslandingRestartEnabled
        {
            get
            {
                return this.isAntiIslandingRestartEnabled;
            }

            set
            {
                this.isAntiIslandingRestartEnabled = value;
                this.RaisePropertyChanged("IsAntiIslandingRestartEnabled");
            }
        }

        public bool IsFrequencyRestartEnabled
        {
            get
            {
                return this.isFrequencyRestartEnabled;
            }

            set
            {
                this.isFrequencyRestartEnabled = value;
                this.RaisePropertyChanged("IsFrequencyRestartEnabled");
            }
        }

        public bool IsOuterVoltageRestartEnabled
        {
            get
            {
                return this.isOuterVoltageRestartEnabled;
            }

            set
            {
                this.isOuterVoltageRestartEnabled = value;
                this.RaisePropertyChanged("IsOuterVoltageRestartEnabled");
            }
        }

        public bool IsPhaseVoltageRestartEnabled
        {
            get
            {
                return this.isPhaseVoltageRestartEnabled;
            }

            set
            {
                this.isPhaseVoltageRestartEnabled = value;
                this.RaisePropertyChanged("IsPhaseVoltageRestartEnabled");
            }
        }

        public bool IsRocofRestartEnabled
        {
            get
            {
                return this.isRocofRestartEnabled;
            }

            set
            {
                this.isRocofRestartEnabled = value;
                this.RaisePropertyChanged("IsRocofRestartEnabled");
            }
        }

        public ParameterValue OuterVoltageRestartParameter
        {
            get
            {
                return this.outerVoltageRestartParameter;
            }

            set
            {
                this.outerVoltageRestartParameter = value;
                this.RaisePropertyChanged("OuterVoltageRestartParameter");
            }
        }

        public ParameterValue PhaseVoltageRestartParameter
        {
            get
            {
                return this.phaseVoltageRestartParameter;
            }

            set
            {
                this.phaseVoltageRestartParameter = value;
                this.RaisePropertyChanged("PhaseVoltageRestartParameter");
            }
        }

        public ParameterValue RocofRestartParameter
        {
            get
            {
                return this.rocofRestartParameter;
            }

            set
            {
                this.rocofRestartParameter = value;
                this.RaisePropertyChanged("RocofRestartParameter");
            }
        }

        public override ICommand SaveCommand
        {
            get
            {
                // Created lazily on first access and cached, so the same command instance is
                // returned each time; executing it ignores the command parameter.
                return this.saveCommand ?? (this.saveCommand = new RelayCommand(param => this.SaveManualRestartSettings()));
            }
        }

        /// <summary>
        /// Expects at least six arguments in this order: ROCOF, outer voltage, anti-islanding,
        /// frequency and phase voltage parameters, then the connection. Fewer throw
        /// IndexOutOfRangeException, and an element of the wrong type becomes null through the as
        /// cast, which save treats as a missing setting or missing connection. Enablings are
        /// computed after the properties are set so they see the new values.
        /// </summary>
        public override void SetUp(object[] args)
        {
            base.SetUp(args);

            this.RocofRestartParameter = args[0] as ParameterValue;
            this.OuterVoltageRestartParameter = args[1] as ParameterValue;
            this.AntiIslandingRestartParameter = args[2] as ParameterValue;
            this.FrequencyRestartParameter = args[3] as ParameterValue;
            this.PhaseVoltageRestartParameter = args[4] as ParameterValue;
            this.connection = args[5] as Connection;
            this.DetermineEnablings();
        }

        /// <summary>
        /// A function counts as enabled when its parameter exists and its value is not
        /// SystemFeatures.None.
        /// </summary>
        private void DetermineEnablings()
        {
            // The null check short-circuits before the cast, so a missing parameter yields false
            // without touching Value.
            this.IsRocofRestartEnabled = this.RocofRestartParameter != null && (SystemFeatures)this.RocofRestartParameter.Value != SystemFeatures.None;
            this.IsOuterVoltageRestartEnabled = this.OuterVoltageRestartParameter != null && (SystemFeatures)this.OuterVoltageRestartParameter.Value != SystemFeatures.None;
            this.IsAntiIslandingRestartEnabled = this.AntiIslandingRestartParameter != null && (SystemFeatures)this.AntiIslandingRestartParameter.Value != SystemFeatures.None;
            this.IsFrequencyRestartEnabled = this.FrequencyRestartParameter != null && (SystemFeatures)this.FrequencyRestartParameter.Value != SystemFeatures.None;
            this.IsPhaseVoltageRestartEnabled = this.PhaseVoltageRestartParameter != null && (SystemFeatures)this.PhaseVoltageRestartParameter.Value != SystemFeatures.None;
        }

        /// <summary>
        /// Logs the detail at warning level but shows the user only the generic save-failed
        /// message.
        /// </summary>
        private void DisplayErrorMessage(string logMessage)
        {
            Log.Warn(logMessage);
            this.requestService.RequestMessageBox(new MessageBoxArguments(Messages.SettingsSaveFailed, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
        }

        /// <summary>
        /// Checks connection and inverter first, then sorts each of the five parameters into the
        /// list to write or the list of missing names. The fixed order of the checks also orders
        /// the names in the partial-save message.
        /// </summary>
        private void SaveManualRestartSettings()
        {
            if (this.connection == null)
            {
                this.DisplayErrorMessage("Connection is null! Cannot save the settings");
                return;
            }

            // A connection without an inverter is treated as a failed save and logged with its own
            // message.
            if (this.connection.Inverter == null) 
            {
                this.DisplayErrorMessage("Inverter is null! Cannot save the settings.");
                return;
            }

            // Each non-null parameter is added whatever its enabled flag.
            var changedParameters = new ParameterList();

            // Collects display names from the ManualRestart resources for parameters that were
            // null, used only in the partial-save message.
            var notChangedParameters = new List<string>();

            if (this.RocofRestartParameter == null)
            {
                notChangedParameters.Add(InverterConfig.Resources.ManualRestart.ROCOF);
            }
            else
            {
                changedParameters.Add(this.RocofRestartParameter);
            }

            if (this.OuterVoltageRestartParameter == null)
            {
                notChangedParameters.Add(InverterConfig.Resources.ManualRestart.OuterLineVoltage);
            }
            else
            {
                changedParameters.Add(this.OuterVoltageRestartParameter);
            }

            if (this.AntiIslandingRestartParameter == null)
            {
                notChangedParameters.Add(InverterConfig.Resources.ManualRestart.AntiIslanding);
            }
            else
            {
                changedParameters.Add(this.AntiIslandingRestartParameter);
            }

            if (this.FrequencyRestartParameter == null)
            {
                notChangedParameters.Add(InverterConfig.Resources.ManualRestart.Frequency);
            }
            else
            {
                changedParameters.Add(this.FrequencyRestartParameter);
            }

            if (this.PhaseVoltageRestartParameter == null)
            {
                notChangedParameters.Add(InverterConfig.Resources.ManualRestart.PhaseVoltage);
            }
            else
            {
                changedParameters.Add(this.PhaseVoltageRestartParameter);
            }

            // Reached only when all five parameters are null; shows the failure box without
            // logging and writes nothing.
            if (changedParameters.Count() == 0)
            {
                this.requestService.RequestMessageBox(new MessageBoxArguments(Messages.SettingsSaveFailed, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
                return;
            }

            // All present parameters go to the inverter in a single list write before any result
            // message is shown.
            this.connection.Inverter.WriteParameterList(changedParameters);

            // Because the all-missing case returned above, this branch covers one to four missing
            // settings. Example: with only ROCOF and frequency null, the loop appends the ROCOF
            // name, a comma and space, then the frequency name, and that text is formatted into
            // the partial-save message.
            if (notChangedParameters.Count > 0 && notChangedParameters.Count < NumberOfRequiredSettings)
            {
                var message = new StringBuilder();

                for (int i = 0; i < notChangedParameters.Count; i++)
                {
                    message.Append(notChangedParameters[i]);

                    // The separator goes after every name but the last.
                    if (i != notChangedParameters.Count - 1)
                    {
                        message.Append(", ");
                    }
                }

                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        string.Format(Messages.PartiallySavedSettings, message.ToString()),
                        AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error),
                    this);
            }
            else
            {
                // Reached when nothing was missing, since the five-missing case already returned.
                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.SavedParametersMessageText,
                        AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information),
                    this);
            }
        }
    }
}
