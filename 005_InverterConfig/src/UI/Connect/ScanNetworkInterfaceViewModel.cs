/*
 * Lets the user pick a network interface and turns that interface's unicast addresses into IP
 * ranges to scan. The constructor fills NetworkInterfaces from NetworkService and restores the
 * earlier choice by matching the name kept in Settings.Default.SelectedNIC. Check requires a
 * selection. GetScanRanges builds one range per address from the address and its IPv4 mask.
 * SaveSettings writes the chosen interface's name back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using InverterConfig.Core.InverterScan;
using InverterConfig.Properties;

namespace InverterConfig.UI.Connect
{
    public class ScanNetworkInterfaceViewModel : ScanViewModelBase
    {
        #region Private Fields
        private NetworkService networkService;

        private NetworkInterface selectedInterface;
        #endregion Private Fields

        #region Public Constructors

        public ScanNetworkInterfaceViewModel()
        {
            networkService = new NetworkService();
            NetworkInterfaces = networkService.GetOperationalInterfaces();

            if(!string.IsNullOrWhiteSpace(Settings.Default.SelectedNIC))
            {
                // If no listed interface has the saved name, FirstOrDefault yields null, so
                // nothing is selected and Check returns false until the user picks one.
                SelectedInterface = NetworkInterfaces.FirstOrDefault(n => n.Name == Settings.Default.SelectedNIC);
            }
        }
        #endregion Public Constructors
        public IList<NetworkInterface> NetworkInterfaces
        {
            get;
            set;
        }

        /// <summary>
        /// Getter for (twoway bindable) property selected network interface.
        /// Raiser for property SelectedInterface.
        /// </summary>
        public NetworkInterface SelectedInterface
        {
            get
            {
                return this.selectedInterface;
            }
            set
            {
                //take over new value
                this.selectedInterface = value;

                //raise property changed for "SelectedInterface"
                this.RaisePropertyChanged("SelectedInterface");
            }
        }


        public override List<IPAddressRange> GetScanRanges()
        {
            List<UnicastIPAddressInformation> ipInformationList = networkService.GetUnicastAddressInformation(SelectedInterface);
            // Each address paired with its mask becomes one range, so an interface with two
            // unicast addresses yields two ranges.
            List<IPAddressRange> ipAddressRangeList = ipInformationList.Select(adr => networkService.GetRangeOfSubnet(adr.Address.ToString(), adr.IPv4Mask.ToString())).ToList();
            return ipAddressRangeList;
        }
        public override void SaveSettings()
        {
            // With no selection the stored name is left unchanged, and a failed save is logged
            // rather than thrown to the caller.
            if(SelectedInterface != null)
            {
                Settings.Default.SelectedNIC = SelectedInterface.Name;
                try
                {
                    Settings.Default.Save();
                }
                catch(System.Exception ex)
                {
                    Log.Error(string.Format("Failed to save settings {0}", ex));
                }
            }
        }
        public override bool Check()
        {
            if((SelectedInterface == null) || string.IsNullOrEmpty(SelectedInterface.Name))
            {
                return false;
            }
            return true;
        }
    }
}
