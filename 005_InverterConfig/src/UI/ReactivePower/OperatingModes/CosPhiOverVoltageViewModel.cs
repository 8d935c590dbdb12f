/*
 * Backs the cos phi over grid voltage mode, whose mode value is fixed at Voltage. It holds a
 * characteristic curve child for parameter 1017, with rated values based at 90, an increment of 2
 * and a grid-voltage-percent title. The graph action passes the curve's extended Y points to the
 * window registered as CosPhiOverVoltageGraphWindow.
 */
using InverterConfig.Core.Enums;
using InverterConfig.UI.Chart;
using log4net;

namespace InverterConfig.UI.ReactivePower.OperatingModes
{
    public class CosPhiOverVoltageViewModel : OperatingModeViewModelBase
    {
        private CharacteristicCurveViewModel cosPhiVoltageCharacteristic;
        
        public CosPhiOverVoltageViewModel(Core.Connection connection) : base(connection)
        {
            HasGraph = true;

			 OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiOverGridVoltage;
                              
            CosPhiVoltageCharacteristic = new CharacteristicCurveViewModel()
                              {
                                  Connection = connection,
                                  RatedValueTitle = Resources.ReactivePowerSettingsWindow.GridVoltagePercent,
                                  RatedValueBase = 90,
                                  RatedValueIncrement = 2,
                                  CharacteristicPNU = 1017
                              };
            ChildViewModels.Add(CosPhiVoltageCharacteristic);
            OperatingModeValue = ReactivePowerMode.Voltage;
        }

        #region Properties

        public CharacteristicCurveViewModel CosPhiVoltageCharacteristic
        {
            get { return cosPhiVoltageCharacteristic; }
            set
            {
                cosPhiVoltageCharacteristic = value;
                RaisePropertyChanged("CosPhiVoltageCharacteristic");
            }
        }
        #endregion


        /// <summary>
        /// Base handling runs first. The arguments object is the CosPhiOverVoltageChartArguments
        /// type defined next to the autoselect mode, and the chart factory wraps it before the
        /// request service opens the window.
        /// </summary>
        protected override void OpenGraphWindow()
        {
            base.OpenGraphWindow();
            var chartArguments = new CosPhiOverVoltageChartArguments
                                 {
                                     ExtendedYPoints = CosPhiVoltageCharacteristic.ExtendedYPoints
                                 };
            ChartWindowViewModelArguments cwmArguments =
                ChartWindowViewModelFactory.CreateChartWindowViewModelArguments(chartArguments);

            requestService.OpenWindow(WindowDescriptors.CosPhiOverVoltageGraphWindow, cwmArguments);
        }

        /// <summary>
        /// Reassigns both resource-backed strings, the mode name and the curve's axis title, so
        /// they follow the new language.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            base.UpdateLanguageSettings();
			 OperatingModeName = Resources.ReactivePowerSettingsWindow.ReactivePowerMode_CosPhiOverGridVoltage;
			CosPhiVoltageCharacteristic.RatedValueTitle = Resources.ReactivePowerSettingsWindow.GridVoltagePercent; 
        }
    }
}
