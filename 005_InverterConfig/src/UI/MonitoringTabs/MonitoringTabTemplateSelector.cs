/*
 * Chooses the WPF data template for a monitoring tab by checking the runtime type of the bound
 * view model. The templates are assigned through the settable properties. SelectTemplate tests the
 * item against one view-model type after another and returns the matching property's template.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.MonitoringTabs
{
    public class MonitoringTabTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FeedInConditionsTemplate { get; set; }
        public DataTemplate PowerRampTemplate { get; set; }

        public DataTemplate ActualVoltageMonitoringTemplate { get; set; }
        public DataTemplate ActualFrequencyMonitoringTemplate { get; set; }
        public DataTemplate AverageVoltageMonitoringTemplate { get; set; }
        public DataTemplate PhaseToPhaseMonitoringTemplate { get; set; }
        public DataTemplate FaultRideThroughTemplate { get; set; }
        public DataTemplate PowerReductionAtOverFrequencyTemplate { get; set; }
        public DataTemplate ArnPowerReductionFrequencyTemplate { get; set; }
        public DataTemplate ROCOFMonitoringTemplate { get; set; }
        public DataTemplate ReactivePowerMonitoringTemplate { get; set; }

        public DataTemplate RemotePowerControlTemplate { get; set; }
        public DataTemplate PvGeneratorPowerTemplate { get; set; }
        public DataTemplate PermanentPowerLimitationTemplate { get; set; }

        /// <summary>
        /// The checks run in order and the first match wins, so an item that is an instance of more
        /// than one listed type gets the template of the earlier check. If the property for the
        /// matched type was never assigned, the result is null. An item of any type not listed,
        /// including a null item, also falls through to null, which leaves the choice to WPF's
        /// default handling.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is FeedInConditionsViewModel)
                return FeedInConditionsTemplate;
            if (item is PowerRampViewModel)
                return PowerRampTemplate;
            if (item is ActualVoltageViewModel)
                return ActualVoltageMonitoringTemplate;
            if (item is ActualFrequencyViewModel)
                return ActualFrequencyMonitoringTemplate;
            if (item is AverageVoltageViewModel)
                return AverageVoltageMonitoringTemplate;
            if (item is PhaseToPhaseViewModel)
                return PhaseToPhaseMonitoringTemplate;
            if (item is FaultRideThroughViewModel)
                return FaultRideThroughTemplate;
            if (item is PowerReductionViewModel)
                return PowerReductionAtOverFrequencyTemplate;
            if (item is RocofMonitoringViewModel)
                return ROCOFMonitoringTemplate;
            if (item is ReactivePowerViewModel)
                return ReactivePowerMonitoringTemplate;
            if (item is PermanentPowerLimitationViewModel)
                return PermanentPowerLimitationTemplate;
            if (item is ArnPowerReductionViewModel)
                return ArnPowerReductionFrequencyTemplate;
            return null;
        }
    }
}
