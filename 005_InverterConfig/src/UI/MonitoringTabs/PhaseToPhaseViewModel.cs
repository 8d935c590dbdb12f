/*
 * Configures the phase-to-phase voltage monitoring tab as four grid-monitoring levels.
 * CreateMonitoringLevels builds the levels with percent and seconds units.
 * InitMonitoringLevelsContents then gives each enabled side of level i adapters for element i of
 * the low-voltage or high-voltage limit and time parameters. RefreshTexts supplies the localized
 * column headers and tab title.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using InverterConfig.UI.GridMonitoring;

namespace InverterConfig.UI.MonitoringTabs
{
    public class PhaseToPhaseViewModel : GridMonitoringTabBase
    {
        /// <summary>
        /// Each id refers to a parameter with one element per monitoring level.
        /// InitMonitoringLevelsContents indexes these elements by the level's position.
        /// </summary>
        private const ushort LowVoltageTrippingLimitParameterId = 908;
        private const ushort LowVoltageTimeLimitParameterId = 909;
        private const ushort HighVoltageTrippingLimitParameterId = 910;
        private const ushort HighVoltageTimeLimitParameterId = 911;

        public PhaseToPhaseViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
        }

        public override GridOptions TabKey => GridOptions.PhaseToPhaseMonitoring;

        protected override void CreateMonitoringLevels()
        {
            // Dispatcher.Invoke runs synchronously on the UI thread, so MonitoringLevels is
            // replaced before this method returns. The new collection is created on the thread
            // that binds to it.
            Application.Current.Dispatcher.Invoke(new System.Action(()
                => MonitoringLevels = new ObservableCollection<GridMonitoringLevel>
            {
                new GridMonitoringLevel
                {
                    // All four levels express thresholds in percent and disconnection times in
                    // seconds.
                    ValueUnit = "%",
                    DtUnit = "s"
                },
                new GridMonitoringLevel
                {
                    ValueUnit = "%",
                    DtUnit = "s"
                },
                new GridMonitoringLevel
                {
                    ValueUnit = "%",
                    DtUnit = "s"
                },
                new GridMonitoringLevel
                {
                    ValueUnit = "%",
                    DtUnit = "s"
                }
            }));
        }

        /// <summary>
        /// Level i reads element i of each parameter. For example, the third level uses element 2
        /// of ids 908/909 for its minimum side and 910/911 for its maximum side. A level whose
        /// MinDisabled or MaxDisabled flag is set gets no adapters on that side.
        /// </summary>
        protected override void InitMonitoringLevelsContents()
        {
            for (ushort i = 0; i < MonitoringLevels.Count; i++)
            {
                if (!MonitoringLevels[i].MinDisabled)
                {
                    MonitoringLevels[i].MinValue = new MinimumVoltageParameterAdapter(LowVoltageTrippingLimitParameterId, i);
                    MonitoringLevels[i].MinDt = new DisconnectionTimeParameterAdapter(LowVoltageTimeLimitParameterId, i);
                }
                if (!MonitoringLevels[i].MaxDisabled)
                {
                    MonitoringLevels[i].MaxValue = new MaximumVoltageParameterAdapter(HighVoltageTrippingLimitParameterId, i);
                    MonitoringLevels[i].MaxDt = new DisconnectionTimeParameterAdapter(HighVoltageTimeLimitParameterId, i);
                }
            }
        }

        /// <summary>
        /// The voltage field texts come from the country-based settings resources, and the tab
        /// title comes from the main window resources.
        /// </summary>
        protected override void RefreshTexts()
        {
            MinValueText = CountryBasedSettingsWindow.MinimumVoltageField;
            MinDtText = CountryBasedSettingsWindow.MinimumVoltageDisconnectionField;
            MaxValueText = CountryBasedSettingsWindow.MaximumVoltageField;
            MaxDtText = CountryBasedSettingsWindow.MaximumVoltageDisconnectionField;
            TabName = InverterConfig.Resources.MainWindow.PhaseToPhaseMonitoring;
        }
    }
}
