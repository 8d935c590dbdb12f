/*
 * Defines the voltage-cutoff tab: four grid rows, each with a lower and an upper voltage limit in
 * percent and a disconnection time in seconds. The rows are created on the UI thread and then
 * filled with one parameter adapter per enabled cell. Minimum value, minimum time, maximum value
 * and maximum time each get a separate first argument, and RefreshTexts supplies the headings. It
 * keeps the same create-then-fill order as the frequency tab, which differs only in units, adapter
 * types and numbers.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.GridMonitoring;
using InverterConfig.UI.MonitoringTabs;
using System.Windows;
using MP = InverterConfig.Resources.CountryBasedSettingsWindow;
using MPs = InverterConfig.Resources.MainWindow;

namespace InverterConfig.UI.MonitoringTabs
{
    public class ActualVoltageViewModel : GridMonitoringTabBase
    {
        public ActualVoltageViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {

        }

        public override GridOptions TabKey
        {
            get { return GridOptions.ActuaVoltage; }
        }

        protected override void CreateMonitoringLevels()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The collection is assigned before the Add calls, so the four levels land at
                // indexes 0 to 3. That index is what the loop in InitMonitoringLevelsContents
                // passes to each adapter.
                MonitoringLevels = new System.Collections.ObjectModel.ObservableCollection<GridMonitoringLevel>();
                MonitoringLevels.Add(new GridMonitoringLevel() { ValueUnit = "%", DtUnit = "s" });
                MonitoringLevels.Add(new GridMonitoringLevel() { ValueUnit = "%", DtUnit = "s" });
                MonitoringLevels.Add(new GridMonitoringLevel() { ValueUnit = "%", DtUnit = "s" });
                MonitoringLevels.Add(new GridMonitoringLevel() { ValueUnit = "%", DtUnit = "s" });
            });
        }

        protected override void InitMonitoringLevelsContents()
        {
            for (ushort i = 0; i < MonitoringLevels.Count; i++)
            {
                // Disabled halves are skipped, so a level with MinDisabled set gets no new minimum
                // value or time adapter.
                if (!MonitoringLevels[i].MinDisabled)
                {
                    MonitoringLevels[i].MinValue = new MinimumVoltageParameterAdapter(900, i);
                    MonitoringLevels[i].MinDt = new DisconnectionTimeParameterAdapter(901, i);
                }

                if (!MonitoringLevels[i].MaxDisabled)
                {
                    MonitoringLevels[i].MaxValue = new MaximumVoltageParameterAdapter(902, i);
                    MonitoringLevels[i].MaxDt = new DisconnectionTimeParameterAdapter(903, i);
                }
            }
        }

        protected override void RefreshTexts()
        {
            MinValueText = MP.MinimumVoltageField;
            MinDtText = MP.MinimumVoltageDisconnectionField;
            MaxValueText = MP.MaximumVoltageField;
            MaxDtText = MP.MaximumVoltageDisconnectionField;
            TabName = MPs.ActualVoltageCutoffText;
        }
    }
}
