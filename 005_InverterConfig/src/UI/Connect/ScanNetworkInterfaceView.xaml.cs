/*
 * Code-behind for a WPF user control; constructing it loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.Connect
{
    /// <summary>
    /// Interaction logic for ScanNetworkInterfaceView.xaml
    /// </summary>
    public partial class ScanNetworkInterfaceView : UserControl
    {
        public ScanNetworkInterfaceView()
        {
            // Builds the elements declared in the XAML; without this call the control shows none
            // of them.
            InitializeComponent();
        }
    }
}
