/*
 * Settings view model for a characteristic with activation and deactivation thresholds, a lock-in
 * activation value and a filter time. Its three parameter numbers are set from outside. ReadFill
 * builds one adapter per value from them and adds all four to ControlsList. GraphCommand opens a
 * chart through the virtual OpenGraphWindow, which here shows ExtendedYPoints and which
 * HysteresisSettingsViewModel overrides.
 */
using Galaxy.Services;
using Galaxy.WPF;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.Chart;
using InverterConfig.UI.ReactivePower.OperatingModes;
using System.Collections.Generic;
using System.Windows.Input;

namespace InverterConfig.UI.ReactivePower
{
	public class LinearInterpolationSettingsViewModel : SavingViewModel
    {
        #region Constants

        /// <summary>
        /// These are subindices within TresholdPNU, so both thresholds are entries of the same
        /// parameter; filter time is subindex 0 of its own parameter.
        /// </summary>
        private const ushort IND_ACTIVATION_TRESHOLD = 0;
        private const ushort IND_DEACTIVATION_TRESHOLD = 1;

        private const ushort IND_FILTER_TIME = 0;

        #endregion

        #region Private fields
        private SavingParameterAdapter activationTreshold;
        private SavingParameterAdapter deactivationTreshold;

        private SavingParameterAdapter lockInActivation;

        private SavingParameterAdapter filterTime;

        private List<YPointWrapperViewModel> extendedYPoints;

        private ICommand graphCommand;

        #endregion

        #region Properties

        /// <summary>
        /// The parameter numbers must be assigned before ReadFill, which builds the adapters from
        /// whatever they hold at that point; they default to 0.
        /// </summary>
        public ushort TresholdPNU { get; set; }

        public ushort ActivationPNU { get; set; }

        public ushort FilterTimePNU { get; set; }

        public SavingParameterAdapter ActivationTreshold
        {
            get
            {
                return activationTreshold;
            }
            set
            {
                activationTreshold = value;
                RaisePropertyChanged("ActivationTreshold");
            }
        }

        public SavingParameterAdapter DeactivationTreshold
        {
            get
            {
                return deactivationTreshold;
            }
            set
            {
                deactivationTreshold = value;
                RaisePropertyChanged("DeactivationTreshold");
            }
        }

        public SavingParameterAdapter LockInActivation
        {
            get
            {
                return lockInActivation;
            }
            set
            {
                lockInActivation = value;
                RaisePropertyChanged("LockInActivation");
            }
        }

        public SavingParameterAdapter FilterTime
        {
            get
            {
                return filterTime;
            }
            set
            {
                filterTime = value;
                RaisePropertyChanged("FilterTime");
            }
        }

        public List<YPointWrapperViewModel> ExtendedYPoints
        {
            get
            {
                return extendedYPoints;
            }
            set
            {
                extendedYPoints = value;
                RaisePropertyChanged("ExtendedYPoints");
            }
        }

        public ICommand GraphCommand
        {
            get
            {
                // The command is created once on first access and then reused. Because it calls
                // the virtual OpenGraphWindow, a subclass's override decides which window opens.
                if (graphCommand == null)
                {
                    graphCommand = new RelayCommand(param =>
                    {
                        OpenGraphWindow();
                    });
                }

                return graphCommand;
            }
        }

        #endregion

        protected override void ReadFill()
        {
            base.ReadFill();

            // New adapters are assigned on every read, and each assignment raises PropertyChanged
            // so views rebind to the fresh instances. LockInActivation uses the adapter
            // constructor without a subindex.
            ActivationTreshold = new UintParameterAdapter(TresholdPNU, IND_ACTIVATION_TRESHOLD);
            DeactivationTreshold = new UintParameterAdapter(TresholdPNU, IND_DEACTIVATION_TRESHOLD);

            LockInActivation = new UshortParameterAdapter(ActivationPNU);

            FilterTime = new UintParameterAdapter(FilterTimePNU, IND_FILTER_TIME);

            ControlsList.AddRange(
                new List<SavingParameterAdapter>() { ActivationTreshold, DeactivationTreshold,
                                                     LockInActivation, FilterTime }
                                 );
        }

        protected virtual void OpenGraphWindow()
        {
            // ExtendedYPoints is not filled in this class, so the chart gets whatever list was
            // assigned from outside, possibly null. The arguments pass through
            // ChartWindowViewModelFactory before the window request.
            QOverGridVoltageChartArguments arguments = new QOverGridVoltageChartArguments()
            {
                YPoints = ExtendedYPoints
            };

            ChartWindowViewModelArguments args =
                ChartWindowViewModelFactory.CreateChartWindowViewModelArguments(arguments);
            requestService.OpenWindow(WindowDescriptors.QOverGridVoltageGraphWindow, args);
        }
    }
}
