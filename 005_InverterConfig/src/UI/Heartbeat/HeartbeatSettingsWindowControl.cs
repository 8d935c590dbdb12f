/*
 * Code-behind for the heartbeat settings view control; it only builds its XAML content, leaving
 * further behaviour to ViewControlBase.
 */
using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.Extensions;

namespace InverterConfig.UI.Heartbeat
{
    /// <summary>
    /// Interaction logic for HeartbeatSettingsWindowControl.xaml
    /// </summary>
    public partial class HeartbeatSettingsWindowControl : ViewControlBase
    {
        public HeartbeatSettingsWindowControl()
        {
            InitializeComponent();
        }
    }
}
