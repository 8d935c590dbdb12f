/*
 * Code-behind for a dialog window whose OK handler tells the caller the dialog was accepted.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.SetInverterTimeWindow
{
    /// <summary>
    /// Interaction logic for SetInverterTimeWindow.xaml
    /// </summary>
    public partial class SetInverterTimeWindow : InverterConfigWindowBase
    {
        public SetInverterTimeWindow()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // On a window shown with ShowDialog, setting DialogResult closes it, and ShowDialog
            // returns true.
            DialogResult = true;
        }

    }
}
