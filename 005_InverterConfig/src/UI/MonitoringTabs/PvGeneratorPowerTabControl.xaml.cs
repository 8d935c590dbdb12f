/*
 * Partial WPF control class whose layout comes from its markup half.
 */
namespace InverterConfig.UI.MonitoringTabs {
    using System.Windows.Controls;
    using Galaxy.Services;

    /// <summary>
    /// Interaction logic for PvGeneratorPowerTabControl.xaml
    /// </summary>
    public partial class PvGeneratorPowerTabControl : ViewControlBase {
        public PvGeneratorPowerTabControl() {
            // Loads and connects the markup content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
