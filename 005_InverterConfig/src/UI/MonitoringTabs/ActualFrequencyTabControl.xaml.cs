
/*
 * Code-behind whose constructor builds the control's XAML-defined layout via InitializeComponent.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class ActualFrequencyTabControl : ViewControlBase
    {
        public ActualFrequencyTabControl()
        {
            this.InitializeComponent();
        }
    }
}
