using System.Windows.Controls;

namespace InverterConfig.UI.MonitoringTabs
{
  public partial class PowerReductionBasedOnOverFrequencyView : ViewControlBase
  {

    public PowerReductionBasedOnOverFrequencyView()
    {
      // Builds the view from its XAML.
      InitializeComponent();
    }
  }
}
