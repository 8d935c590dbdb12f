/*
 * Code-behind for a chart window whose content is defined entirely in its XAML.
 */
using System.Windows.Controls.DataVisualization.Charting;
using Galaxy.Data;
using InverterConfig.Logging;

namespace InverterConfig.UI.Chart
{
    /// <summary>
    /// Interaction logic for ChartWindow.xaml
    /// </summary>
    public partial class ChartWindow : InverterConfigWindowBase
    {
        public ChartWindow()
        {
            // Named XAML controls stay null until this runs.
            InitializeComponent();
        }
    }
}
