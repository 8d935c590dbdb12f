using System;

namespace InverterConfig.Core.InverterScan
{
    /// <summary>
    /// Carries the connection and the information of an inverter that passed detection.
    /// </summary>
    public class IpScannedEventArgs : EventArgs
    {
        public IpScannedEventArgs(InverterConnectionDetails connectionDetails, InverterInformation inverterInfo)
        {
            ConnectionDetails = connectionDetails;
            InverterInfo = inverterInfo;
        }

        public InverterConnectionDetails ConnectionDetails { get; set; }

        public InverterInformation InverterInfo { get; set; }
    }
}
