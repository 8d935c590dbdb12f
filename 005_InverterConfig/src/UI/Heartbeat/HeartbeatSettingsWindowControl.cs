using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using InverterConfig.UI.MessageBox;
using InverterConfig.UI.Utilities;
using Galaxy.Extensions;
using InverterConfig.UI.DefaultStates;
using InverterConfig.Core.DefaultStates;

namespace InverterConfig.UI.Heartbeat
{
    /// <summary>
    /// Interaction logic for HeartbeatSettingsWindowControl.xaml
    /// </summary>
    public partial class HeartbeatSettingsWindowControl : ViewControlBase
    {
        public HeartbeatSettingsWindowControl()
        {
            // Builds the XAML content. HeartbeatSettingsWindow hosts this control under the name
            // heartbeatSettingsControl.
            InitializeComponent();
        }
    }
}
