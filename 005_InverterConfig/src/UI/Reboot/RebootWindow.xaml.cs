/*
 * Shows the reboot window and, once its native window source is initialized, hides the minimize
 * and maximize buttons.
 */
using System;
using InverterConfig.Helpers;

namespace InverterConfig.UI.Reboot
{
    /// <summary>
    /// Interaction logic for RebootWindow.xaml
    /// </summary>
    public partial class RebootWindow : InverterConfigWindowBase
    {
        public RebootWindow()
        {
            InitializeComponent();

            SourceInitialized += OnRebootWindowSourceInitialized;
        }

        private void OnRebootWindowSourceInitialized(object sender, EventArgs e)
        {
            this.HideMinimizeAndMaximizeButtons();
        }
    }
}
