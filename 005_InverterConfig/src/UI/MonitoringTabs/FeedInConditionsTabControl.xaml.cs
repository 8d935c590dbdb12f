
/*
 * Code-behind whose only logic is calling InitializeComponent to load its XAML layout.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class FeedInConditionsTabControl : ViewControlBase
    {
        public FeedInConditionsTabControl()
        {
            this.InitializeComponent();
        }
    }
}
