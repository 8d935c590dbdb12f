/*
 * Code-behind for an update settings window whose layout comes wholly from its XAML.
 */
using DevExpress.Xpf.Grid;
using InverterConfig.Resources;
using System.Windows;
using InverterConfig.Logging;

namespace InverterConfig.UI.UpdateSettings
{
    /// <summary>
    /// Interaction logic for UpdateSettingsWindow.xaml
    /// </summary>
    public partial class UpdateSettingsWindow : InverterConfigWindowBase
    {
        public UpdateSettingsWindow()
        {
            // Must run before any code touches named XAML controls.
            InitializeComponent();
        }
    }
}
