/*
 * Opens the remote power control window and, once it has loaded, asks its view model to read the
 * parameters.
 */
using System.Windows;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.RemotePowerControl
{
    /// <summary>
    /// Interaction logic for RemotePowerControlWindow.xaml
    /// </summary>
    public partial class RemotePowerControlWindow : InverterConfigWindowBase
    {
        public RemotePowerControlWindow()
        {
            InitializeComponent();

            Loaded += RemotePowerControlWindow_Loaded;
        }

        private void RemotePowerControlWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The DataContext must already be a RemotePowerControlWindowViewModel; otherwise the
            // cast yields null and the next call throws.
            var viewModel = DataContext as RemotePowerControlWindowViewModel;
            viewModel.ReadParameters();
        }

        private void RemotePowerControlWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
