/*
 * Lets the user edit the inverter's Ethernet settings: IP address, subnet mask, gateway and DNS as
 * dotted strings, plus a DHCP value, all backed by saving parameter adapters. ReadFill builds one
 * IPParameterWrapper per address over four adapters and adds every adapter to the shared
 * ControlsList. ReadFinalize turns each wrapper into a string for the bound properties, and each
 * property setter pushes edited text back into its wrapper. Saving goes through the base class,
 * then Reboot stores the new address as host name and, if asked, reboots the device. SetUp and
 * ReadFill must run before the properties are set.
 */
using System;
using System.Collections.Generic;
using Galaxy.WPF;
using InverterConfig.Resources;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Ethernet;
using InverterConfig.Core;
using System.Windows;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core.Reboot;
using InverterConfig.Helpers;
using Galaxy.Data;

namespace InverterConfig.UI.EthernetConfig
{
    /// <summary>
    /// Screen-level view model whose read and save cycle is driven by SavingViewModel through the
    /// ReadFill, ReadFinalize and OnSaveView overrides.
    /// </summary>
    public class EthernetConfigurationViewModel : SavingViewModel
    {
        /// <summary>
        /// Placeholder text shown until ReadFinalize replaces it with the values built from the
        /// wrappers.
        /// </summary>
        private string ipAddress = "...";
        private string subnetMask = "...";
        private string standardGateway = "...";
        private string dnsAddress = "...";
        /// <summary>
        /// One wrapper per address, each grouping four adapters; they are only created in ReadFill,
        /// so the property setters and ReadFinalize depend on ReadFill having run first.
        /// </summary>
        private IPParameterWrapper ipWrapper;
        private IPParameterWrapper subnetWrapper;
        private IPParameterWrapper gatewayWrapper;
        private IPParameterWrapper dnsWrapper;
        private RebootService rebootService;
        /// <summary>
        /// Both flags are bound from the view and only read in Reboot after a save.
        /// </summary>
        private bool rebootAfterSave;
        private bool reconnectAfterReboot;

        #region Constructor

        public EthernetConfigurationViewModel()
        {
        }
        #endregion

        /// <summary>
        /// Argument order is fixed: connection, password service, reboot service; a wrong type at a
        /// position leaves that member null because of the "as" casts.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.Connection = args[0] as Core.Connection;
            this.passwordService = args[1] as PasswordService;
            this.rebootService = args[2] as RebootService;
        }

        #region properties
        /// <summary>
        /// The setter only acts when the text changes: it hands the string to the wrapper first, so
        /// the adapters that get saved hold the new bytes, then stores and announces it. Reboot
        /// later reads this value as the host name.
        /// </summary>
        public string IPAddresss
        {
            get { return this.ipAddress; }
            set
            {
                if (!this.ipAddress.Equals(value))
                {
                    this.ipWrapper.SetIpFromString(value);
                    this.ipAddress = value;
                    RaisePropertyChanged("IPAddresss");
                }

            }
        }

        /// <summary>
        /// Same change-check pattern as IPAddresss, feeding the subnet wrapper.
        /// </summary>
        public string SubnetMask
        {
            get { return this.subnetMask; }
            set
            {
                if (!this.subnetMask.Equals(value))
                {
                    this.subnetWrapper.SetIpFromString(value);
                    this.subnetMask = value;
                    RaisePropertyChanged("SubnetMask");
                }

            }
        }

        /// <summary>
        /// Same pattern, feeding the gateway wrapper.
        /// </summary>
        public string StandardGateway
        {
            get { return this.standardGateway; }
            set
            {
                if (!this.standardGateway.Equals(value))
                {
                    this.gatewayWrapper.SetIpFromString(value);
                    this.standardGateway = value;
                    RaisePropertyChanged("StandardGateway");
                }

            }
        }

        /// <summary>
        /// Same pattern, feeding the DNS wrapper.
        /// </summary>
        public string DnsAddress
        {
            get { return this.dnsAddress; }
            set
            {
                if (!this.dnsAddress.Equals(value))
                {
                    this.dnsWrapper.SetIpFromString(value);
                    this.dnsAddress = value;
                    RaisePropertyChanged("DnsAddress");
                }
            }
        }

        /// <summary>
        /// Plain notifying flag; it has no effect on the save itself, only on what Reboot does
        /// afterwards.
        /// </summary>
        public bool RebootAfterSave
        {
            get { return this.rebootAfterSave; }
            set
            {
                this.rebootAfterSave = value;
                RaisePropertyChanged("RebootAfterSave");
            }
        }

        public bool ReconnectAfterReboot
        {
            get { return this.reconnectAfterReboot; }
            set
            {
                this.reconnectAfterReboot = value;
                RaisePropertyChanged("ReconnectAfterReboot");
            }
        }

        /// <summary>
        /// Exposed as the adapter itself for direct binding, unlike the addresses, which go through
        /// string properties and wrappers.
        /// </summary>
        private SavingParameterAdapter dhcp;
        public SavingParameterAdapter Dhcp
        {
            get { return dhcp; }
            set
            {
                this.dhcp = value;
                RaisePropertyChanged("Dhcp");
            }
        }

        #endregion

        #region methods


        /// <summary>
        /// Each address uses one parameter number with the second argument running 0 to 3, giving
        /// four adapters per wrapper; all are also added to the inherited ControlsList so they are
        /// read and saved together with the view's other controls.
        /// </summary>
        protected override void ReadFill()
        {
            try
            {
                #region IP Address

                this.ipWrapper = new IPParameterWrapper();
                this.ipWrapper.ControlsList = new List<Core.ParameterAdapters.SavingParameterAdapter>()
                {
                    new IPByteParameterAdapter(410, 0),
                    new IPByteParameterAdapter(410, 1),
                    new IPByteParameterAdapter(410, 2),
                    new IPByteParameterAdapter(410, 3)
                };
                this.ControlsList.AddRange(this.ipWrapper.ControlsList);

                #endregion

                #region Subnet Mask

                this.subnetWrapper = new IPParameterWrapper();
                this.subnetWrapper.ControlsList = new List<Core.ParameterAdapters.SavingParameterAdapter>()
                {
                    new IPByteParameterAdapter(411, 0),
                    new IPByteParameterAdapter(411, 1),
                    new IPByteParameterAdapter(411, 2),
                    new IPByteParameterAdapter(411, 3)
                };

                this.ControlsList.AddRange(this.subnetWrapper.ControlsList);

                #endregion

                #region Standard Gateway

                this.gatewayWrapper = new IPParameterWrapper();
                this.gatewayWrapper.ControlsList = new List<Core.ParameterAdapters.SavingParameterAdapter>()
                {
                    new IPByteParameterAdapter(414, 0),
                    new IPByteParameterAdapter(414, 1),
                    new IPByteParameterAdapter(414, 2),
                    new IPByteParameterAdapter(414, 3)
                };

                this.ControlsList.AddRange(this.gatewayWrapper.ControlsList);

                #endregion

                #region DNS Address

                this.dnsWrapper = new IPParameterWrapper();
                this.dnsWrapper.ControlsList = new List<Core.ParameterAdapters.SavingParameterAdapter>()
                {
                    new IPByteParameterAdapter(416, 0),
                    new IPByteParameterAdapter(416, 1),
                    new IPByteParameterAdapter(416, 2),
                    new IPByteParameterAdapter(416, 3)
                };

                this.ControlsList.AddRange(this.dnsWrapper.ControlsList);

                #endregion

                #region DHCP

                // DHCP uses the same adapter type at a single position and joins ControlsList like
                // the others.
                Dhcp = new IPByteParameterAdapter(417, 0);
                ControlsList.Add(Dhcp);

                #endregion

            }
            catch (Exception ex)
            {
                // Any failure while building is logged and shown as a warning; wrappers created
                // before the failure stay, and later ones remain null.
                Log.Error("Error while reading IP Settings", ex);
                this.ShowMessageBox(IPSettingsWindow.ErrorWhileReading, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// The base step runs first, then each string is assigned through its property, so the
        /// setter also writes the same value back into its wrapper.
        /// </summary>
        protected override void ReadFinalize()
        {
            base.ReadFinalize();

            this.IPAddresss = this.ipWrapper.IpToString();
            this.SubnetMask = this.subnetWrapper.IpToString();
            this.StandardGateway = this.gatewayWrapper.IpToString();
            this.DnsAddress = this.dnsWrapper.IpToString();
        }

        /// <summary>
        /// Hands the base save a callback that runs Reboot and always requests the success message;
        /// Reboot itself checks lastSaveSucceeded.
        /// </summary>
        protected override void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            base.OnSaveView(() => { this.Reboot(); }, true);           
        }

        /// <summary>
        /// After a successful save the new IP address is stored as HostName and persisted even when
        /// no reboot follows, so later connections target the new address.
        /// </summary>
        private void Reboot()
        {
            if (lastSaveSucceeded)
            {
                Properties.Settings.Default.HostName = IPAddresss;
                Properties.Settings.Default.Save();
                if (RebootAfterSave)
                {
                    // The answer is read right after RequestMessageBox returns, so that call has
                    // to fill in Result before it returns.
                    var messageBoxArgs = new MessageBoxArguments(Resources.Default.RebootMessage, AssemblyInformation.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    requestService.RequestMessageBox(messageBoxArgs, this);
                    if (messageBoxArgs.Result == System.Windows.MessageBoxResult.Yes)
                    {
                        // RebootAfterSave is always true inside this branch; CloseWindow is passed
                        // as the callback for the reboot service, and the reason text names the
                        // product.
                        rebootService.Reboot(Connection, RebootAfterSave, ReconnectAfterReboot, CloseWindow, string.Format("Reset by {0}", AssemblyInformation.ProductName));
                    }                    
                }
            }      
        }

        /// <summary>
        /// Closes the view by running the inherited CancelCommand with no parameter.
        /// </summary>
        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }
        #endregion
    }
}
