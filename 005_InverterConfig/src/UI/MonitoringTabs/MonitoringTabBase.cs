/*
 * Gives form-style monitoring tabs built on SavingViewModel the same tab contract as the grid
 * tabs: a required GridOptions key and a TabName that raises change notifications.
 */
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;

namespace InverterConfig.UI.MonitoringTabs
{
    public abstract class MonitoringTabBase : SavingViewModel, IMonitoringTab
    {
        string tabName;
        bool isSelected;

        public MonitoringTabBase(Connection connection, PasswordService passwordService)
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

        /// <summary>
        /// It is virtual so a tab can react to selection; this base version only stores the flag.
        /// </summary>
        public virtual void SetIsSelected(bool inIsSelected)
        {
            isSelected = inIsSelected;
        }
    }
}
