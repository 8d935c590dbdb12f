using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using InverterConfig.UI.GridMonitoring;

namespace InverterConfig.UI.AnalogInputs
{
    public class SensorMonitoringGridViewModel : MonitoringGridViewModel
    {
        public SensorMonitoringGridViewModel(Connection connection, PasswordService passwordService) : base(connection, passwordService)
        {
            HeadersVisibility = DataGridHeadersVisibility.Column;
        }

        public ushort MinVoltageParameter { get; set; }

        public ushort MinDtParameter { get; set; }

        public ushort MaxVoltageParameter { get; set; }

        public ushort MaxDtParameter { get; set; }

        protected override void CreateMonitoringLevels()
        {
            Application.Current.Dispatcher.Invoke(() =>
            MonitoringLevels = new ObservableCollection<GridMonitoringLevel>
            {
                new GridMonitoringLevel
                {
                    ValueUnit = "V",
                    DtUnit = "s"
                }
            });
        }

        protected override void InitMonitoringLevelsContents()
        {
            for (byte i = 0; i < MonitoringLevels.Count; i++)
            {
                MonitoringLevels[i].MinValue = new MonitoringSensorParameterAdapter(MinVoltageParameter, i);
                MonitoringLevels[i].MinDt = new MonitoringSensorDisconnectionTimeParameterAdapter(MinDtParameter, i);
                MonitoringLevels[i].MaxValue = new MonitoringSensorParameterAdapter(MaxVoltageParameter, i);
                MonitoringLevels[i].MaxDt = new MonitoringSensorDisconnectionTimeParameterAdapter(MaxDtParameter, i);
            }
        }

        protected override void RefreshTexts()
        {
            MinValueText = AnalogueInputWindow.VoltageTresholdMin;
            MinDtText = AnalogueInputWindow.CutOffTimeMin;
            MaxValueText = AnalogueInputWindow.VoltageTresholdMax;
            MaxDtText = AnalogueInputWindow.CutOffTimeMax;
        }
    }
}
