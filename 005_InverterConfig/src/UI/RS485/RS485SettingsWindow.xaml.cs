/*
 * Code-behind for a settings window that, once loaded, asks its RS485SettingsViewModel data
 * context to read parameters; the constructor only builds the XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.RS485
{
    /// <summary>
    /// Interaction logic for RS485SettingsWindow.xaml
    /// </summary>
    public partial class RS485SettingsWindow : InverterConfigWindowBase
    {
        public RS485SettingsWindow()
        {
            InitializeComponent();
        }

        private void rs485SettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already hold an RS485SettingsViewModel here, since the as cast
            // gives null for any other type.
            RS485SettingsViewModel vm = this.DataContext as RS485SettingsViewModel;
            vm.ReadParameters();
        }
    }
}
