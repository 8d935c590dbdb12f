/*
 * Defines the average-voltage tab, a one-row grid that carries only an upper voltage limit in
 * percent and its time in seconds. The constructor hides the row headers and marks the minimum
 * side as completely off. The level itself is created with MinDisabled set, and the fill step
 * attaches only the maximum adapters.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.GridMonitoring;
using InverterConfig.UI.MonitoringTabs;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using MP = InverterConfig.Resources.CountryBasedSettingsWindow;
using MPs = InverterConfig.Resources.MainWindow;

namespace InverterConfig.UI.MonitoringTabs
{
    public class AverageVoltageViewModel : GridMonitoringTabBase
    {

        public AverageVoltageViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
            // DataGridHeadersVisibility.Column shows the column headings but no row headers, which
            // suits a grid with a single row.
            HeadersVisibility = DataGridHeadersVisibility.Column;
            MinsCompletelyDisabled = true;
        }

        public override GridOptions TabKey
        {
            get { return GridOptions.AverageVoltage; }
        }

        protected override void CreateMonitoringLevels()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                MonitoringLevels = new ObservableCollection<GridMonitoringLevel>()
                {
                    new GridMonitoringLevel() { ValueUnit = "%", DtUnit = "s", MinDisabled = true }
                };
            });
        }

        protected override void InitMonitoringLevelsContents()
        {
            for (ushort i = 0; i < MonitoringLevels.Count; i++)
            {
                // With one level the loop runs once, with i = 0, creating the maximum value and
                // time adapters for index 0.
                if (!MonitoringLevels[i].MaxDisabled)
                {
                    MonitoringLevels[i].MaxValue = new MaximumVoltageParameterAdapter(912, i);
                    MonitoringLevels[i].MaxDt = new DisconnectionTimeParameterAdapter(913, i);
                }
            }
        }

        protected override void RefreshTexts()
        {
            MaxValueText = MP.MaximumVoltageField;
            MaxDtText = MP.MaximumVoltageAverageField;
            TabName = MPs.AverageVoltageMonitoring;
        }
    }
}
