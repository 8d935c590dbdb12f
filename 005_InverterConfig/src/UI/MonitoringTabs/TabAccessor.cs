/*
 * Looks up tabs in a shared collection by tab key or by exact runtime type, returning the first
 * match or null. Subclasses do not match a type, and tabs added to the collection later are found.
 */
using InverterConfig.Core.DeviceCapabilities;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace InverterConfig.UI.MonitoringTabs
{
    public class TabAccessor
    {
        private readonly ObservableCollection<IMonitoringTab> monitoringTabs;

        public TabAccessor(ObservableCollection<IMonitoringTab> monitoringTabs)
        {
            this.monitoringTabs = monitoringTabs;
        }

        public IMonitoringTab this[GridOptions o] => monitoringTabs.FirstOrDefault(mt => mt.TabKey == o);

        public IMonitoringTab this[Type t] => monitoringTabs.FirstOrDefault(mt => mt.GetType() == t);

    }
}
