
/*
 * Code-behind whose constructor loads this control's XAML layout through InitializeComponent.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class ActualVoltageTabControl : ViewControlBase
    {
        public ActualVoltageTabControl()
        {
            this.InitializeComponent();
        }
    }
}
