/*
 * Code-behind for the Rocof monitoring tab; it only builds its XAML content, leaving any behaviour
 * to ViewControlBase.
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
    /// Interaction logic for RocofTabControl.xaml
    /// </summary>
    public partial class RocofTabControl : ViewControlBase
    {
        #region Constructors

        public RocofTabControl()
        {
            // Builds the controls declared in RocofTabControl.xaml.
            InitializeComponent();
        }

        #endregion
    }
}
