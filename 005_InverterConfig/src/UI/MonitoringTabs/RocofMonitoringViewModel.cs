/*
 * Configures the ROCOF cut-off tab on top of the grid monitoring tab base. It builds one
 * monitoring level where only the maximum side is used. That side is bound to a frequency change
 * rate parameter (923) and a disconnection time parameter (924), indexed by level. Column texts
 * come from the country-based settings resources. The constructor shows column headers only and
 * marks the minimums as fully disabled.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using InverterConfig.UI.GridMonitoring;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Application = System.Windows.Application;

namespace InverterConfig.UI.MonitoringTabs
{
    public class RocofMonitoringViewModel : GridMonitoringTabBase
    {
        #region Constructor/Destructor
        public RocofMonitoringViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
            HeadersVisibility = DataGridHeadersVisibility.Column;
            MinsCompletelyDisabled = true;
        }
        #endregion

        #region Properties
        public override GridOptions TabKey
        {
            get { return GridOptions.RocofCutOff; }
        }
        #endregion

        #region Methods
        protected override void CreateMonitoringLevels()
        {
            // Invoke runs the block on the application's UI thread and waits for it, so the bound
            // collection is created on the thread that owns the view.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MonitoringLevels = new ObservableCollection<GridMonitoringLevel>
                {
                    new GridMonitoringLevel()
                    {
                        // The level shows its value in Hz/s and its time in seconds; its minimum
                        // side is switched off.
                        ValueUnit = "Hz/s",
                        DtUnit = "s",
                        MinDisabled = true
                    }
                };
            }));
        }

        protected override void InitMonitoringLevelsContents()
        {        
            // The loop index doubles as the parameter index, so the single level uses index 0 of
            // parameters 923 and 924. A level with MaxDisabled set gets no adapters.
            for (ushort i = 0; i < MonitoringLevels.Count; i++)
            {
                if (!MonitoringLevels[i].MaxDisabled)
                {
                    MonitoringLevels[i].MaxValue = new FrequencyChangeRateParameterAdapter(923, i);
                    MonitoringLevels[i].MaxDt = new DisconnectionTimeParameterAdapter(924, i);
                }
            }
        }

        protected override void RefreshTexts()
        {
            // The minimum texts are assigned even though the minimums are disabled for this tab.
            MinValueText = CountryBasedSettingsWindow.MinimumFrequencyChangeRate;
            MinDtText = CountryBasedSettingsWindow.MinimumObservationTime;
            MaxValueText = CountryBasedSettingsWindow.MaximumFrequencyChangeRate;
            MaxDtText = CountryBasedSettingsWindow.MaximumObservationTime;
            TabName = CountryBasedSettingsWindow.RocofCutOffText;
        }
        #endregion
    }
}
