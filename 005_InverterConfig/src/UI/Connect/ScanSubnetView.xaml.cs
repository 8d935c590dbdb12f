using System.Windows;
using System.Windows.Controls;
using InverterConfig.Views;

namespace InverterConfig.UI.Connect
{
    /// <summary>
    /// Interaction logic for ScanSubnetView.xaml
    /// </summary>
    public partial class ScanSubnetView : UserControl
    {
        /// <summary>
        /// Builds the view; its markup binds the scan addresses and the port.
        /// </summary>
        public ScanSubnetView()
        {
            // Loads the compiled XAML layout.
            InitializeComponent();
        }
    }
}
