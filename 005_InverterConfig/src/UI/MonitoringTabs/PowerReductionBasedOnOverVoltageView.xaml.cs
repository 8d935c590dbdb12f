/*
 * WPF code-behind whose content is declared entirely in markup.
 */
namespace InverterConfig.UI.MonitoringTabs {
    using System.Windows.Controls;
    using Galaxy.Services;

    /// <summary>
    /// Interaction logic for PowerReductionBasedOnOverVoltageView.xaml
    /// </summary>
    public partial class PowerReductionBasedOnOverVoltageView : ViewControlBase {
        public PowerReductionBasedOnOverVoltageView() {
            // Builds the markup's element tree; skipping it leaves named elements null.
            InitializeComponent();
        }
    }
}
