/*
 * Pairs one point of a characteristic with its x-axis label. RatedVoltage holds the label value,
 * and ParameterAdapter holds the adapter for that point's Y value; both setters raise change
 * notifications.
 */
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.ReactivePower
{
    public class YPointWrapperViewModel : InverterConfigViewModelBase
    {
        private int ratedVoltage;
        private SavingParameterAdapter parameterAdapter;

        public int RatedVoltage
        {
            get { return ratedVoltage; }
            set { ratedVoltage = value;
            this.RaisePropertyChanged("RatedVoltage");
            }
        }

        public SavingParameterAdapter ParameterAdapter
        {
            get { return parameterAdapter; }
            set { parameterAdapter = value;
            this.RaisePropertyChanged("ParameterAdapter");
        }
        }
    }
}
