
/*
 * Code-behind whose constructor builds the control's XAML-defined layout via InitializeComponent.
 */
namespace InverterConfig.UI.MonitoringTabs
{
    public partial class AverageVoltageTabControl : ViewControlBase
    {
        public AverageVoltageTabControl()
        {
            this.InitializeComponent();
        }
    }
}
