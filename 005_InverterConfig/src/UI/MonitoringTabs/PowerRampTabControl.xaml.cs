/*
 * Constructor-only code-behind for a ViewControlBase view.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.MonitoringTabs
{
  public partial class PowerRampTabControl : ViewControlBase
  {

    public PowerRampTabControl()
    {
      // Named XAML elements stay null until this runs.
      InitializeComponent();
    }
  }
}
