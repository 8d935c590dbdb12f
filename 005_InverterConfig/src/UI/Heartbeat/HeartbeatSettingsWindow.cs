/*
 * Heartbeat settings window whose load handler asks its view model to read the heartbeat
 * parameters.
 */
using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.Extensions;

namespace InverterConfig.UI.Heartbeat
{
    /// <summary>
    /// Interaction logic for HeartbeatSettingsWindow.xaml
    /// </summary>
    public partial class HeartbeatSettingsWindow : InverterConfigWindowBase
    {
        public HeartbeatSettingsWindow()
        {
            InitializeComponent();
        }

        private void heartbeatSettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast gives null for any other DataContext, so a HeartbeatSettingsViewModel must
            // already be assigned when this handler runs.
            var viewModel = DataContext as HeartbeatSettingsViewModel;
            viewModel.ReadParameters();
        }
    }
}
