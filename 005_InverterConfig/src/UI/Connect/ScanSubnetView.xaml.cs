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
        /// Builds the view; its markup holds only an empty grid.
        /// </summary>
        public ScanSubnetView()
        {
            // Loads the markup, which defines just an empty grid.
            InitializeComponent();
        }
    }
}
