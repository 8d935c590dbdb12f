/*
 * Abstract base for the scan-mode view models: each mode supplies its own ranges, readiness check
 * and settings persistence, while this class holds the shared TCP port and the ShowScanResults
 * flag.
 */
using System.Collections.Generic;
using InverterConfig.Core.InverterScan;
using InverterConfig.Properties;

namespace InverterConfig.UI.Connect
{
    public abstract class ScanViewModelBase : InverterConfigViewModelBase
    {
        #region Private Fields

        private ushort port;

        private bool showScanResults;

        #endregion Private Fields

        public abstract List<IPAddressRange> GetScanRanges();

        public abstract void SaveSettings();

        public abstract bool Check();
        /// <summary>
        /// Port starts from the saved TcpPort and ShowScanResults starts as true; both assignments
        /// go through the setters, so change notifications fire during construction.
        /// </summary>
        public ScanViewModelBase()
        {
            //get default tcp port
            this.Port = Settings.Default.TcpPort;
            this.ShowScanResults = true;
        }
        #region Public Properties

        public ushort Port
        {
            get
            {
                return port;
            }
            set
            {
                // As a ushort the port stays within 0 to 65535, and each set raises the
                // notification even when the value is unchanged.
                port = value;
                this.RaisePropertyChanged("Port");
            }
        }

        /// <summary>
        /// Getter for (twoway bindable) ShowScanResults property.
        /// Raiser for property ShowScanResults.
        /// </summary>
        public bool ShowScanResults
        {
            get
            {
                return this.showScanResults;
            }
            set
            {
                //take over new value
                this.showScanResults = value;

                //raise property changed for "ShowScanResults"
                this.RaisePropertyChanged("ShowScanResults");
            }
        }

        #endregion Public Properties
    }
}
