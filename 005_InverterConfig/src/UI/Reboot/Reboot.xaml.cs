/*
 * Code-behind for RebootWindowControl, a ViewControlBase control whose constructor only loads its
 * XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;


namespace InverterConfig.UI.Reboot
{
    /// <summary>
    /// Interaction logic for RebootWindowControl.xaml
    /// </summary>
    public partial class RebootWindowControl : ViewControlBase
    {
        public RebootWindowControl()
        {
            InitializeComponent();
        }


    }
}
