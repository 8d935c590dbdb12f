/*
 * Ties the portal window's lifetime to the PortalViewModel held in DataContext: parameters are
 * loaded once the content is rendered, and on closing the send timer is stopped before the view
 * model is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace InverterConfig.UI.Portal
{
    /// <summary>
    /// Interaction logic for PortalWindow.xaml
    /// </summary>
    public partial class PortalWindow : InverterConfigWindowBase
    {
        // ----------------------------------------------------------------------
        #region Constructor
        
        public PortalWindow()
        {
            InitializeComponent();
        }

        #endregion
        // ----------------------------------------------------------------------
        #region Window events

        private void portalWindow_Closing(object sender, CancelEventArgs e)
        {
            var vm = DataContext as PortalViewModel;
            vm.SendConfigurationVM.StopTimer();
            vm.Dispose();
        }

        private void portalWindow_ContentRendered(object sender, EventArgs e)
        {
            var vm = DataContext as PortalViewModel;
            // ContentRendered fires after the window's content is first drawn, so parameter
            // loading starts only once the window is visible.
            vm.InitParameters();
        }

        #endregion
        // ----------------------------------------------------------------------
    }
}
