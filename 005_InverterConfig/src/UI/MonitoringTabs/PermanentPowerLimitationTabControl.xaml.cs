/*
 * Partial WPF view deriving from ViewControlBase, whose code-behind declares nothing but a
 * constructor.
 */
using System.Windows.Controls;

namespace InverterConfig.UI.MonitoringTabs
{
  public partial class PermanentPowerLimitationTabControl : ViewControlBase
  {

    public PermanentPowerLimitationTabControl()
    {
      // Loads the paired XAML layout.
      InitializeComponent();
    }
  }
}
