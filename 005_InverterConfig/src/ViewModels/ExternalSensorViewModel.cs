/*
 * View model for an external sensor view, deriving from SavingViewModel. It holds a title and four
 * parameter adapters: minimum and maximum voltage thresholds, cutoff time and actual voltage. Each
 * is exposed as a property whose setter raises PropertyChanged, so bound controls pick up a
 * replaced adapter.
 */
namespace InverterConfig.ViewModels
{
    using System.Windows;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;



    using InverterConfig.Core.ParameterAdapters;
    using InverterConfig.Helpers;
    using InverterConfig.UI;

    public class ExternalSensorViewModel : SavingViewModel
    {
        private string title;

        private ExternalSensorVoltageParameterAdapter minimumVoltageTreshold;

        private ExternalSensorVoltageParameterAdapter maximumVoltageTreshold;

        private ExternalSensorCutoffTimeParameterAdapter cutoffTime;

        private ExternalSensorAverageVoltageParameterAdapter actualVoltage;

        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                this.title = value;
                // Every setter raises the event unconditionally, even when the new value equals
                // the old one.
                RaisePropertyChanged("Title");
            }
        }

        public ExternalSensorVoltageParameterAdapter MinimumVoltageTreshold
        {
            get
            {
                    return this.minimumVoltageTreshold;
            }

            set
            {
                    this.minimumVoltageTreshold = value;
                    // Property names are passed as literal strings, so renaming a property also
                    // means changing its string, or bindings stop updating.
                    RaisePropertyChanged("MinimumVoltageTreshold");
            }
        }

        public ExternalSensorVoltageParameterAdapter MaximumVoltageTreshold
        {
            get
            {
                return this.maximumVoltageTreshold;
            }

            set
            {
                this.maximumVoltageTreshold = value;
                RaisePropertyChanged("MaximumVoltageTreshold");
            }
        }

        public ExternalSensorCutoffTimeParameterAdapter CutoffTime
        {
            get
            {
                return this.cutoffTime;
            }

            set
            {
                this.cutoffTime = value;
                RaisePropertyChanged("CutoffTime");
            }
        }

        public ExternalSensorAverageVoltageParameterAdapter ActualVoltage
        {
            get
            {
                return this.actualVoltage;
            }

            set
            {
                this.actualVoltage = value;
                RaisePropertyChanged("ActualVoltage");
            }
        }
    }
}
