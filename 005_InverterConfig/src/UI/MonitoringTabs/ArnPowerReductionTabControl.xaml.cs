
/*
 * Code-behind that creates its XAML-declared content by calling InitializeComponent when
 * constructed.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class ArnPowerReductionTabControl : ViewControlBase
    {
        public ArnPowerReductionTabControl()
        {
            this.InitializeComponent();
        }
    }
}
