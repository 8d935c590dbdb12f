/*
 * Sets up an operating mode that has a graph and two selectable characteristics, linear
 * interpolation and hysteresis, each backed by its own settings view model with fixed PNU values.
 * The constructor first creates the shared Y-points view model, then the two settings view models,
 * and then the characteristic list that points at them. It also registers all three view models as
 * child view models. UpdateLanguageSettings refreshes the mode name and both characteristic
 * captions in place. OpenGraphWindow forwards the graph request to the characteristic whose mode
 * matches the current OperatingModeValue.
 */
using System.Collections.ObjectModel;
using System.Linq;
using InverterConfig.Core;
using InverterConfig.Core.Enums;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class QOverGridVoltageViewModel : OperatingModeViewModelBase
    {
        /// <summary>
        /// Filled by InitCharacteristicTypes with two entries, each pairing a caption and a
        /// ReactivePowerMode value with the settings view model used for it.
        /// </summary>
        ObservableCollection<CharacteristicTypeViewModel> characteristicTypes;
        YPointsArrayViewModel yPointsViewModel;
        LinearInterpolationSettingsViewModel linearInterpolationSettings;
        HysteresisSettingsViewModel hysteresisSettings;

        #region Properties
        public ObservableCollection<CharacteristicTypeViewModel> CharacteristicTypes
        {
            get { return characteristicTypes; }
            set
            {
                characteristicTypes = value;
                RaisePropertyChanged("CharacteristicTypes");
            }
        }

        public YPointsArrayViewModel YPointsViewModel
        {
            get { return yPointsViewModel; }
            set
            {
                yPointsViewModel = value;
                RaisePropertyChanged("YPointsViewModel");
            }
        }

        public LinearInterpolationSettingsViewModel LinearInterpolationSettings
        {
            get { return linearInterpolationSettings; }
            set
            {
                linearInterpolationSettings = value;
                RaisePropertyChanged("LinearInterpolationSettings");
            }
        }

        public HysteresisSettingsViewModel HysteresisSettings
        {
            get { return hysteresisSettings; }
            set
            {
                hysteresisSettings = value;
                RaisePropertyChanged("HysteresisSettings");
            }
        }

        #endregion

        public QOverGridVoltageViewModel(Core.Connection connection)
            : base(connection)
        {
            //Need a graph for editing
            HasGraph = true;
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QOverGridVoltage;
            // Must exist before InitLockInViewModels, which copies its ExtendedYPoints into the
            // linear interpolation settings.
            YPointsViewModel = new YPointsArrayViewModel() { Connection = connection };
            // Runs before InitCharacteristicTypes so that the characteristic entries capture these
            // settings objects rather than null.
            InitLockInViewModels();
            InitCharacteristicTypes();
            // QTable1 is the linear interpolation entry, so the graph command opens that
            // characteristic until OperatingModeValue changes.
            OperatingModeValue = ReactivePowerMode.QOverGridVoltage_QTable1;
            ChildViewModels.Add(YPointsViewModel);
            ChildViewModels.Add(LinearInterpolationSettings);
            ChildViewModels.Add(HysteresisSettings);
        }

        /// <summary>
        /// Update language settings (changed language not via Options). Called from Settings.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
            OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_QOverGridVoltage;
            //Update LinearInterpolationSettings characteristic name
            CharacteristicTypes.First(c => c.OperatingMode == ReactivePowerMode.QOverGridVoltage_QTable1).CharacteristicName =
                Resources.ReactivePowerSettingsWindow.LinearInterpolation;
            // The hysteresis entry is found by the QOverActiveVoltage_ActiveKappaTable1 value
            // assigned to it in InitCharacteristicTypes. First throws InvalidOperationException if
            // no entry carries that value, so the two places must stay in agreement.
            CharacteristicTypes.First(c => c.OperatingMode == ReactivePowerMode.QOverActiveVoltage_ActiveKappaTable1).CharacteristicName =
                Resources.ReactivePowerSettingsWindow.Hysteresis;
        }

        /// <summary>
        /// Replaces the whole collection through the property setter, which raises the
        /// CharacteristicTypes change notification.
        /// </summary>
        private void InitCharacteristicTypes()
        {
            CharacteristicTypes = new ObservableCollection<CharacteristicTypeViewModel>
            {
                new CharacteristicTypeViewModel
                {
                    CharacteristicName = Resources.ReactivePowerSettingsWindow.LinearInterpolation,
                    OperatingMode = ReactivePowerMode.QOverGridVoltage_QTable1,
                    CharacteristicSettingsViewModel = LinearInterpolationSettings
                },
                new CharacteristicTypeViewModel
                {
                    CharacteristicName = Resources.ReactivePowerSettingsWindow.Hysteresis,
                    OperatingMode = ReactivePowerMode.QOverActiveVoltage_ActiveKappaTable1,
                    CharacteristicSettingsViewModel = HysteresisSettings
                },
            };
        }

        /// <summary>
        /// Each settings view model gets the connection and three PNU values. The linear
        /// interpolation one also shares YPointsViewModel's ExtendedYPoints, so YPointsViewModel
        /// must already be set.
        /// </summary>
        private void InitLockInViewModels()
        {
            LinearInterpolationSettings = new LinearInterpolationSettingsViewModel()
            {
                Connection = Connection,
                TresholdPNU = 1007,
                ActivationPNU = 1008,
                FilterTimePNU = 1006,
                ExtendedYPoints = YPointsViewModel.ExtendedYPoints
            };
            HysteresisSettings = new HysteresisSettingsViewModel()
            {
                Connection = Connection,
                TresholdPNU = 1012,
                ActivationPNU = 1013,
                FilterTimePNU = 1011
            };
        }

        protected override void OpenGraphWindow()
        {
            base.OpenGraphWindow();
            // Picks the characteristic whose OperatingMode equals the current OperatingModeValue
            // and runs its settings view model's GraphCommand. With QTable1 this opens the linear
            // interpolation graph. A value with no matching entry makes First throw
            // InvalidOperationException.
            CharacteristicTypes.First(c => c.OperatingMode == OperatingModeValue).CharacteristicSettingsViewModel.GraphCommand.Execute(null);
        }
    }
}
