/*
 * Scans one explicit range whose ends the user types into two history-backed fields, StartIP and
 * EndIP, which are loaded from and saved to their own setting collections along with the TCP port.
 */
using System.Collections.Generic;
using InverterConfig.Core.InverterScan;
using InverterConfig.Properties;
using Galaxy.Extensions;

namespace InverterConfig.UI.Connect
{
    public class ScanRangeViewModel : ScanViewModelBase
    {
        public ScanRangeViewModel()
        {
            StartIP = new HistoryIpViewModel(Settings.Default.StartIPHistory);
            EndIP   = new HistoryIpViewModel(Settings.Default.EndIPHistory);
        }

        public HistoryIpViewModel StartIP
        {
            get;set;
        }

        public HistoryIpViewModel EndIP
        {
            get;set;
        }

        public override void SaveSettings()
        {
            // Each field's MemorizeCommand runs before its history is read back, so the stored
            // collection reflects what that command does with the current entry.
            StartIP.MemorizeCommand.Execute(null);
            EndIP.MemorizeCommand.Execute(null);
            Settings.Default.StartIPHistory = StartIP.GetHistoryAsStringCollection();
            Settings.Default.EndIPHistory = EndIP.GetHistoryAsStringCollection();
            Settings.Default.TcpPort = Port;
            Settings.Default.Save();
        }


        public override List<IPAddressRange> GetScanRanges()
        {
            return new List<IPAddressRange>() { new IPAddressRange { Start = this.StartIP.IpAddress, End = this.EndIP.IpAddress } };
        }

        public override bool Check()
        {
            // GetScanRanges always returns exactly one range here, so this only checks that both
            // the start and the end text are non-empty.
            foreach(IPAddressRange range in GetScanRanges())
            {
                if(string.IsNullOrEmpty(range.Start))
                {
                    return false;
                }
                if(string.IsNullOrEmpty(range.End))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
