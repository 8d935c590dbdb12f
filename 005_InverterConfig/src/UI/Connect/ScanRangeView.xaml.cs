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
        /// Builds the view; its markup holds only an empty grid.
        /// </summary>
        public ScanRangeView()
        {
            // Loads the markup, which defines just an empty grid.
            InitializeComponent();
        }
    }
}
