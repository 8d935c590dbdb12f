/*
 * WPF tab view code-behind that adds only a constructor to ViewControlBase.
 */
using System.Windows.Controls;

namespace InverterConfig.UI.MonitoringTabs
{
  public partial class PhaseToPhaseTabControl : ViewControlBase
  {

    public PhaseToPhaseTabControl()
    {
      InitializeComponent();
    }
  }
}
