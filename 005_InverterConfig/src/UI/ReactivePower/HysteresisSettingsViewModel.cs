/*
 * Hysteresis variant of the reactive-power settings. After the base class reads its threshold,
 * lock-in and filter adapters, this class adds three int adapters for the output levels and four
 * uint adapters for the switching thresholds. Each group shares one parameter number and differs
 * only by subindex. Its graph command packs their current control values into
 * HysteresisChartArguments and opens the hysteresis graph window in place of the base chart.
 */
using Galaxy.Services;
using InverterConfig.Core.ParameterAdapters;
using System.Collections.ObjectModel;

namespace InverterConfig.UI.ReactivePower
{
	public class HysteresisSettingsViewModel : LinearInterpolationSettingsViewModel
    {
        #region Constants

        /// <summary>
        /// These are the counts of subindices read: 0 to 2 for the levels and 0 to 3 for the
        /// thresholds. OpenGraphWindow indexes exactly these positions.
        /// </summary>
        private const short NR_FUNCTION_POINTS = 3;
        private const short NR_TRESHOLD_FUNCTION_POINTS = 4;

        #endregion

        #region Private fields

        private ObservableCollection<SavingParameterAdapter> functionPoints;
        private ObservableCollection<SavingParameterAdapter> tresholdFunctionPoints;

        #endregion

        #region Constructors

        public HysteresisSettingsViewModel()
        {
            FunctionPoints = new ObservableCollection<SavingParameterAdapter>();
            TresholdFunctionPoints = new ObservableCollection<SavingParameterAdapter>();
        }

        #endregion

        #region Exposed properties

        public ObservableCollection<SavingParameterAdapter> FunctionPoints
        {
            get
            {
                return functionPoints;
            }
            set
            {
                functionPoints = value;
                RaisePropertyChanged("FunctionPoints");
            }
        }

        public ObservableCollection<SavingParameterAdapter> TresholdFunctionPoints
        {
            get
            {
                return tresholdFunctionPoints;
            }
            set
            {
                tresholdFunctionPoints = value;
                RaisePropertyChanged("TresholdFunctionPoints");
            }
        }

        #endregion
        #region Methods

        protected override void ReadFill()
        {
            // base.ReadFill runs first so the inherited adapters are built and listed ahead of the
            // hysteresis ones.
            base.ReadFill();
            FillFunctionPoints();
            FillTresholdFunctionPoints();
        }

        protected override void OpenGraphWindow()
        {
            // This needs ReadFill to have run, because before it the constructor's collections are
            // empty and the indexing throws. The index order fixes the meaning: level subindices
            // 0, 1 and 2 become High, Neutral and Low, and threshold subindices 0 to 3 become low
            // On, low Off, high On and high Off. The object built here is the type
            // HysteresisChartWindowViewModel.SetUp reads from its first argument.
            HysteresisChartArguments chartArguments = new HysteresisChartArguments()
            {
                HighValue = (int)FunctionPoints[0].ControlValue,
                NeutralValue = (int)FunctionPoints[1].ControlValue,
                LowValue = (int)FunctionPoints[2].ControlValue,
                LowValueOnTreshold = (uint)TresholdFunctionPoints[0].ControlValue,
                LowValueOffTreshold = (uint)TresholdFunctionPoints[1].ControlValue,
                HighValueOnTreshold = (uint)TresholdFunctionPoints[2].ControlValue,
                HighValueOffTreshold = (uint)TresholdFunctionPoints[3].ControlValue
            };

            requestService.OpenWindow(WindowDescriptors.HysteresisGraphWindow, chartArguments);
        }


        /// <summary>
        /// Each read fills new collections with new adapters and assigns them: the read runs off
        /// the UI thread, where the collections the view shows may not change.
        /// </summary>
        private void FillFunctionPoints()
        {
            ObservableCollection<SavingParameterAdapter> newFunctionPoints = new ObservableCollection<SavingParameterAdapter>();
            for (byte i = 0; i < NR_FUNCTION_POINTS; i++)
            {
                newFunctionPoints.Add(new IntParameterAdapter(1009, i));
            }

            FunctionPoints = newFunctionPoints;
            ControlsList.AddRange(FunctionPoints);
        }

        private void FillTresholdFunctionPoints()
        {
            ObservableCollection<SavingParameterAdapter> newTresholdFunctionPoints = new ObservableCollection<SavingParameterAdapter>();
            for (byte i = 0; i < NR_TRESHOLD_FUNCTION_POINTS; i++)
            {
                // As with the function points, only the loop counter changes the subindex, and all
                // four adapters share one parameter number.
                newTresholdFunctionPoints.Add(new UintParameterAdapter(1010, (ushort)i));
            }

            TresholdFunctionPoints = newTresholdFunctionPoints;
            ControlsList.AddRange(TresholdFunctionPoints);
        }
        #endregion
    }
}
