using GalaSoft.MvvmLight;

namespace InverterConfig.UI.AnalogInputs
{
    public class SensorSubType : ObservableObject
    {
        private string name;
        private bool isChecked;
        private double minValue;
        private double maxValue;

        public string Name
        {
            get => name;
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        public double MinValue
        {
            get => minValue;
            set
            {
                minValue = value;
                RaisePropertyChanged("MinValue");
            }
        }

        public double MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                RaisePropertyChanged("MaxValue");
            }
        }
    }
}
