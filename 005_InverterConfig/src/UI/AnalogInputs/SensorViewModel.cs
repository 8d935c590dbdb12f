using InverterConfig.Core.AnalogInputs;

namespace InverterConfig.UI.AnalogInputs
{
    public class SensorViewModel : InverterConfigViewModelBase
    {
        private string sensorName;
        private SavingViewModel content;

        public string SensorName
        {
            get => sensorName;
            set
            {
                sensorName = value;
                RaisePropertyChanged("SensorName");
            }
        }

        public SavingViewModel Content
        {
            get => content;
            set
            {
                content = value;
                RaisePropertyChanged("Content");
            }
        }

        public SensorType SensorType { get; set; }
    }
}
