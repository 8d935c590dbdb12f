/*
 * Code-behind for a ViewControlBase view; its layout and behaviour come from XAML, which the
 * constructor loads through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.RemotePowerControl
{
    /// <summary>
    /// Interaction logic for RemotePowerControlView.xaml
    /// </summary>
    public partial class RemotePowerControlView : ViewControlBase
    {
        public RemotePowerControlView()
        {
            InitializeComponent();
        }

    }
}
