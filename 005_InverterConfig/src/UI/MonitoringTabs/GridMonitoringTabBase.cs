/*
 * Gives the grid-based monitoring tabs the tab contract: each subclass must name its GridOptions
 * key. The shared TabName property raises a change notification, so the tab header updates when a
 * subclass sets it.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.UI.GridMonitoring;
using InverterConfig.UI.MonitoringTabs;

namespace InverterConfig.UI.MonitoringTabs
{
    public abstract class GridMonitoringTabBase : MonitoringGridViewModel, IMonitoringTab
    {
        private string tabName;

        public GridMonitoringTabBase(Connection connection, PasswordService passwordService)
            : base(connection, passwordService)
        {

        }

        public abstract GridOptions TabKey
        {
            get;
        }

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; RaisePropertyChanged("TabName"); }
        }
    }
}
