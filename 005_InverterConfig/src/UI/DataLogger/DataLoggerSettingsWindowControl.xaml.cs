using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.FirmwareUpdateCore;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Keys;
using InverterConfig.Core.ViewModels;
using InverterConfig.UI.MonitoringTabs;
using InverterConfig.Core.ViewModels.MonitoringModels;
using InverterConfig.UI.MessageBox;
using InverterConfig.UI.Utilities;
using Galaxy.Extensions;
using InverterConfig.UI.Utilities.MediaElementPlayer;

namespace InverterConfig.UI.DataLogger
{
    /// <summary>
    /// Interaction logic for DataLoggerSettingsWindowControl.xaml
    /// </summary>
    public partial class DataLoggerSettingsWindowControl : ViewControlBase
    {
        public DataLoggerSettingsWindowControl()
        {
            // Builds the XAML content. DataLoggerSettingsWindow creates this control as its body
            // while running its own InitializeComponent.
            InitializeComponent();
        }
    }
}
