/*
 * Code-behind for a WPF user control; its constructor only builds the content declared in the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using InverterConfig.Core;

namespace InverterConfig.UI.GridMonitoring
{
    /// <summary>
    /// Interaction logic for MonitoringGrid.xaml
    /// </summary>
    public partial class MonitoringGrid : UserControl
    {
        public MonitoringGrid()
        {
            InitializeComponent();
        }
    }
}
