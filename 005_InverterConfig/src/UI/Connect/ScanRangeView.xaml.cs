using System.Windows;
using System.Windows.Controls;
using InverterConfig.Views;

namespace InverterConfig.UI.Connect
{
    /// <summary>
    /// Interaction logic for ScanRangeView.xaml
    /// </summary>
    public partial class ScanRangeView : UserControl
    {
        /// <summary>
        /// Builds the view; its markup binds the scan addresses and the port.
        /// </summary>
        public ScanRangeView()
        {
            // Loads the compiled XAML layout.
            InitializeComponent();
        }
    }
}
