/*
 * Scans a whole subnet described by a network address and a subnet mask, both entered through
 * history-backed fields restored from settings. GetScanRanges asks NetworkService to expand the
 * pair into a single range, and SaveSettings stores both histories plus the TCP port.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using InverterConfig.Core.InverterScan;
using InverterConfig.Properties;
using Galaxy.Extensions;

namespace InverterConfig.UI.Connect
{
    public class ScanSubnetViewModel : ScanViewModelBase
    {
        #region Private Fields
        private NetworkService networkService;
        #endregion Private Fields
        public ScanSubnetViewModel()
            : base()
        {
            networkService = new NetworkService();

            NetworkAddress = new HistoryIpViewModel(Settings.Default.NetworkAddressHistory);
            SubnetMask = new HistoryIpViewModel(Settings.Default.SubnetMaskHistory);
        }

        public HistoryIpViewModel NetworkAddress
        {
            get;set;
        }

        public HistoryIpViewModel SubnetMask
        {
            get;set;
        }

        public override List<IPAddressRange> GetScanRanges()
        {
            IPAddressRange ipRange = networkService.GetRangeOfSubnet(NetworkAddress.IpAddress, SubnetMask.IpAddress);
            return new List<IPAddressRange>() { ipRange };
        }

        public override void SaveSettings()
        {
            NetworkAddress.MemorizeCommand.Execute(null);
            SubnetMask.MemorizeCommand.Execute(null);
            Settings.Default.NetworkAddressHistory = NetworkAddress.GetHistoryAsStringCollection();
            Settings.Default.SubnetMaskHistory = SubnetMask.GetHistoryAsStringCollection();
            Settings.Default.TcpPort = Port;
            Settings.Default.Save();
        }

        public override bool Check()
        {
            // Only presence is checked here, not whether the text is a valid address or mask.
            if((NetworkAddress == null) || string.IsNullOrEmpty(NetworkAddress.IpAddress))
            {
                return false;
            }
            if((SubnetMask == null) || string.IsNullOrEmpty(SubnetMask.IpAddress))
            {
                return false;
            }
            return true;
        }
    }
}
