namespace InverterConfig.UI.MonitoringTabs {
    using System.Windows.Controls;
    using Galaxy.Model;
    using Galaxy.Services;
    using Model;

    /// <summary>
    /// Interaction logic for PvGeneratorPowerTabControl.xaml
    /// </summary>
    public partial class PvGeneratorPowerTabControl : ViewControlBase {
        public PvGeneratorPowerTabControl() {
            // Loads the layout from XAML before any named element can be used.
            InitializeComponent();
        }
    }
}
