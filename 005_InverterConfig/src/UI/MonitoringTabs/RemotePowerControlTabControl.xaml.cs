/*
 * Code-behind for a ViewControlBase view that only initializes its markup.
 */
namespace InverterConfig.UI.MonitoringTabs {
    using System.Windows.Controls;
    using Galaxy.Services;

    /// <summary>
    /// Interaction logic for RemotePowerControlTabControl.xaml
    /// </summary>
    public partial class RemotePowerControlTabControl : ViewControlBase {
        public RemotePowerControlTabControl() {
            // Creates the markup's child elements and assigns their named fields.
            InitializeComponent();
        }
    }
}
