/*
 * Code-behind for the data logger settings view control; it only builds its XAML content, leaving
 * any further behaviour to ViewControlBase.
 */
using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.FirmwareUpdateCore;
using InverterConfig.Core.Enums;
using InverterConfig.UI.MonitoringTabs;
using Galaxy.Extensions;

namespace InverterConfig.UI.DataLogger
{
    /// <summary>
    /// Interaction logic for DataLoggerSettingsWindowControl.xaml
    /// </summary>
    public partial class DataLoggerSettingsWindowControl : ViewControlBase
    {
        public DataLoggerSettingsWindowControl()
        {
            // Builds the controls declared in DataLoggerSettingsWindowControl.xaml.
            InitializeComponent();
        }
    }
}
