/*
 * Defines the frequency-cutoff tab of the grid monitoring view: four levels, each with a lower and
 * an upper frequency limit in Hz and a disconnection time in seconds. CreateMonitoringLevels
 * builds the empty rows. InitMonitoringLevelsContents then attaches a parameter adapter to each
 * enabled cell, and RefreshTexts sets the column headings and the tab title. The level list is
 * state shared by the first two methods, so it must exist before its contents are initialised.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.UI.GridMonitoring;
using InverterConfig.UI.MonitoringTabs;
using System.Collections.ObjectModel;
using System.Windows;
using MP = InverterConfig.Resources.CountryBasedSettingsWindow;
using MPs = InverterConfig.Resources.MainWindow;

namespace InverterConfig.UI.MonitoringTabs
{
    public class ActualFrequencyViewModel : GridMonitoringTabBase
    {
        public ActualFrequencyViewModel(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {
            // Unlike the voltage tabs, this tab turns on the base class's positive-sign setting.
            AlwaysShowPositiveSign = true;
        }

        public override GridOptions TabKey
        {
            get { return GridOptions.ActualFrequency; }
        }

        protected override void CreateMonitoringLevels()
        {
            // Dispatcher.Invoke runs the block synchronously on the UI thread, so the new
            // observable collection is created on the thread that owns the bound controls and is
            // in place when the call returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                MonitoringLevels = new ObservableCollection<GridMonitoringLevel>()
                {
                    new GridMonitoringLevel() { ValueUnit = "Hz", DtUnit = "s" },
                    new GridMonitoringLevel() { ValueUnit = "Hz", DtUnit = "s" },
                    new GridMonitoringLevel() { ValueUnit = "Hz", DtUnit = "s" },
                    new GridMonitoringLevel() { ValueUnit = "Hz", DtUnit = "s" }
                };
            });
        }

        protected override void InitMonitoringLevelsContents()
        {
            for (ushort i = 0; i < MonitoringLevels.Count; i++)
            {
                if (!MonitoringLevels[i].MinDisabled)
                {
                    // The level's position i is the second argument, so level 2 gets index 2 under
                    // the same first argument. Both minimum cells are skipped when MinDisabled is
                    // set, and keep whatever they held before.
                    MonitoringLevels[i].MinValue = new MinimumFrequencyParameterAdapter(904, i);
                    MonitoringLevels[i].MinDt = new DisconnectionTimeParameterAdapter(905, i);
                }

                if (!MonitoringLevels[i].MaxDisabled)
                {
                    MonitoringLevels[i].MaxValue = new MaximumFrequencyParameterAdapter(906, i);
                    MonitoringLevels[i].MaxDt = new DisconnectionTimeParameterAdapter(907, i);
                }
            }
        }

        protected override void RefreshTexts()
        {
            MinValueText = MP.MinimumFrequencyField;
            MinDtText = MP.MinimumFrequencyDisconnectionField;
            MaxValueText = MP.MaximumFrequencyField;
            MaxDtText = MP.MaximumFrequencyDisconnectionField;
            TabName = MPs.ActualFrequencyCutoffText;
        }
    }
}
