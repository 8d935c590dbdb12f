/*
 * Code-behind adding no logic beyond loading its markup-defined layout.
 */
namespace InverterConfig.UI.MonitoringTabs {
    using System.Windows.Controls;
    using Galaxy.Services;

    /// <summary>
    /// Interaction logic for PowerReductionTabControl.xaml
    /// </summary>
    public partial class PowerReductionTabControl : ViewControlBase {
        public PowerReductionTabControl() {
            // Must run before any constructor code reads named elements from the markup.
            InitializeComponent();
        }
    }
}
