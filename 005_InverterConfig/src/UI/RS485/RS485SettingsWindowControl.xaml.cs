/*
 * Code-behind for a ViewControlBase control whose constructor only builds its XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.RS485
{
	/// <summary>
	/// Interaction logic for RS485SettingsWindowControl.xaml
	/// </summary>
    public partial class RS485SettingsWindowControl : ViewControlBase
    {
        public RS485SettingsWindowControl()
        {
            InitializeComponent();
        }
    }
}
