/*
 * Code-behind for a window derived from InverterConfigWindowBase, with no logic of its own beyond
 * loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace InverterConfig.UI.SystemOfUnits
{
    /// <summary>
    /// Interaction logic for SystemOfUnitsWindow.xaml
    /// </summary>
    public partial class SystemOfUnitsWindow : InverterConfigWindowBase
    {
        public SystemOfUnitsWindow()
        {
            InitializeComponent();
        }
    }
}
