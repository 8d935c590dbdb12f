using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Galaxy.Services.Parameters;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.AnalogInputs;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Properties;
using InverterConfig.Resources;

namespace InverterConfig.UI.AnalogInputs
{
    public class AnalogInputViewModel : SavingViewModel
    {
        private const short SENSOR_ENABLED = 1;
        private const int SELECTED_SENSOR = 5;

        private string title;
        private ObservableCollection<SensorViewModel> sensors;
        private SensorViewModel selectedSensor;

        public AnalogInputViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
            Sensors = new ObservableCollection<SensorViewModel>();
        }

        public ushort AvailableSensorsPid { get; set; }

        public ushort SelectedSensorIndex { get; set; }

        public string Title
        {
            get => title;
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        public ObservableCollection<SensorViewModel> Sensors
        {
            get => sensors;
            set
            {
                sensors = value;
                RaisePropertyChanged("Sensors");
            }
        }

        public SensorViewModel SelectedSensor
        {
            get => selectedSensor;
            set
            {
                selectedSensor = value;
                RaisePropertyChanged("SelectedSensor");
            }
        }

        public AnalogInputType AnalogInputType { get; set; }

        protected override void ReadFill()
        {
            base.ReadFill();
            ControlsList.Add(new ByteParameterAdapter(AvailableSensorsPid, 0));
            ControlsList.Add(new ByteParameterAdapter(AvailableSensorsPid, 1));
            ControlsList.Add(new ByteParameterAdapter(AvailableSensorsPid, 2));
            ControlsList.Add(new ByteParameterAdapter(AvailableSensorsPid, 3));
            ControlsList.Add(new ByteParameterAdapter(AvailableSensorsPid, 4));
            ControlsList.Add(new UintParameterAdapter(1190, SelectedSensorIndex));
        }
        public void LoadSensors(List<SensorDetails> allSensorDetails)
        {
            foreach (var d in allSensorDetails)
                AddSensor(d);

            SetSelectedSensor();
            ReadSensorParameters();

            if (SelectedSensor.Content is SensorChartViewModel)
                (SelectedSensor.Content as SensorChartViewModel).DrawChart();
        }

        private void SetSelectedSensor()
        {
            var sensor = Sensors.FirstOrDefault(s => (int)s.SensorType == (int) ControlsList[SELECTED_SENSOR].ControlValue);
            SelectedSensor = sensor ?? Sensors.First();
        }

        private void ReadSensorParameters()
        {
            foreach (var s in Sensors)
                s.Content.ReadParameters();
        }

        private void AddSensor(SensorDetails sensorDetails)
        {
            if (sensorDetails.SensorType == SensorType.AFCI &&
                passwordService.GetActivePasswordLevel() < PasswordLevel.Installer)
                return; // AFCI not accessible for user

            if (sensorDetails is GridSensorDetails)
                AddGridSensor(sensorDetails as GridSensorDetails);
            else if (sensorDetails is ChartSensorDetails)
                AddChartSensor(sensorDetails as ChartSensorDetails);
        }

        private void AddGridSensor(GridSensorDetails sensorDetails)
        {
            if (ControlsList[(int) sensorDetails.SensorType].ControlValue == SENSOR_ENABLED)
            {
                var newSensor = new SensorViewModel
                {
                    SensorName = sensorDetails.SensorName,
                    SensorType = sensorDetails.SensorType,
                    Content = new SensorMonitoringGridViewModel(Connection, passwordService)
                    {
                        MinVoltageParameter = sensorDetails.MinVoltageParameter,
                        MinDtParameter = sensorDetails.MinDtParameter,
                        MaxVoltageParameter = sensorDetails.MaxVoltageParameter,
                        MaxDtParameter = sensorDetails.MaxDtParameter
                    }
                };

                Application.Current.Dispatcher.Invoke(() => Sensors.Add(newSensor));
            }
        }

        private void ChildVMErrorWhenSaveHandler(object sender, string message, MessageBoxImage icon)
        {            
            ShowMessageBox(message, icon);
        }

        private void AddChartSensor(ChartSensorDetails sensorDetails)
        {
            if (ControlsList[(int) sensorDetails.SensorType].ControlValue == SENSOR_ENABLED)
            {
                var sensor = new SensorViewModel
                {
                    SensorType = sensorDetails.SensorType,
                    SensorName = sensorDetails.SensorName,
                    Content = new SensorChartViewModel(Connection, passwordService)
                    {
                        ChartSensorIndex = sensorDetails.ChartSensorIndex,
                        MeasurementUnit = sensorDetails.MeasurementUnit,
                        SensorType = sensorDetails.SensorType,
                        AnalogInputType = AnalogInputType
                    }
                };

                Application.Current.Dispatcher.Invoke(() => Sensors.Add(sensor));
            }
        }

        public void UpdateSelectedSensor()
        {
            ControlsList[SELECTED_SENSOR].ControlValue = (int) SelectedSensor.SensorType;
        }
    }
}
