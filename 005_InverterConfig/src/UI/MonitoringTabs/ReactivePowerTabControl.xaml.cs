/*
 * Reactive power monitoring tab that passes each combo box selection change to its view model, so
 * the view model can update the selected operating mode.
 */
using System.Windows;
using System.Windows.Controls;
using Galaxy.Constants;
using Galaxy.FirmwareUpdateCore;
using InverterConfig.Core.Enums;
using Galaxy.Extensions;
using System.ComponentModel.Design;

namespace InverterConfig.UI.MonitoringTabs
{
    /// <summary>
    /// Interaction logic for ReactivePowerTabControl.xaml
    /// </summary>
    public partial class ReactivePowerTabControl : ViewControlBase
    {
        #region Constructors

        public ReactivePowerTabControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        private void reactivePowerCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewModel = this.DataContext as ReactivePowerViewModel;

            // When DataContext is not a ReactivePowerViewModel, for example while it is still
            // unset, the selection change is ignored.
            if (viewModel != null)
            {
                viewModel.UpdateSelectedOperatingMode();
            }
        }

        #endregion
    }
}
