
/*
 * Code-behind that creates its XAML-declared content by calling InitializeComponent when
 * constructed.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class FaultRideThroughTabControl : ViewControlBase
    {
        public FaultRideThroughTabControl()
        {
            this.InitializeComponent();
        }
    }
}
