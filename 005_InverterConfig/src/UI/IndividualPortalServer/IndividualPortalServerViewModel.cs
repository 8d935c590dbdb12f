#region Includes

using System;
using System.Windows;
using System.Windows.Input;
using Galaxy.Services.Parameters;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.Ethernet;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Resources;
using Messages = InverterConfig.Resources.Messages;

#endregion

namespace InverterConfig.UI.IndividualPortalServer
{
    /// <summary>
    ///     A view model for the Individual Portal Server.
    /// </summary>
    public class IndividualPortalServerViewModel : SavingViewModel
    {
        #region Members

        /// <summary>
        ///     The host of the portal.
        /// </summary>
        private string host;

        /// <summary>
        ///     Representation of the textual IP address.
        /// </summary>
        private string ipAddress;

        private IPParameterWrapper ipWrapper;

        /// <summary>
        ///     Whether we use the Individual Portal Server or not.
        /// </summary>
        private CheckboxParameterAdapter isActiveParameter;

        private ICommand sendCommand;

        /// <summary>
        ///     Whether we sync the time or not.
        /// </summary>
        private CheckboxParameterAdapter timeSyncParameter;

        /// <summary>
        ///     after the host there may be a slash and some directory of the host to save the data to.
        /// </summary>
        private string uri;

        private bool isBusy;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets the host of the portal.
        /// </summary>
        /// <value>
        ///     The host.
        /// </value>
        public string Host
        {
            get
            {
                return host;
            }

            set
            {
                host = value;
                RaisePropertyChanged("Host");
            }
        }

        /// <summary>
        ///     Gets or sets the IP address.
        /// </summary>
        /// <value>
        ///     The IP address.
        /// </value>
        public string IpAddress
        {
            get
            {
                return ipAddress;
            }

            set
            {
                ipAddress = value;
                // Typed text goes straight into the four byte adapters. Needs ipWrapper, which
                // ReadFill creates, so this may only be set after the first read.
                ipWrapper.SetIpFromString(value);
                RaisePropertyChanged("IpAddress");
            }
        }

        /// <summary>
        ///     Gets or sets the is active parameter.
        /// </summary>
        /// <value>
        ///     The is active parameter.
        /// </value>
        public CheckboxParameterAdapter IsActiveParameter
        {
            get
            {
                return isActiveParameter;
            }

            set
            {
                isActiveParameter = value;
                RaisePropertyChanged("IsActiveParameter");
            }
        }

        /// <summary>
        ///     Gets the send command.
        /// </summary>
        /// <value>
        ///     The send command.
        /// </value>
        public ICommand SendCommand
        {
            get
            {
                return sendCommand
                           ?? (sendCommand =
                               new RelayCommand(
                                   param => ExecuteSendCommand()));
            }
        }

        /// <summary>
        ///     Gets or sets the time sync parameter.
        /// </summary>
        /// <value>
        ///     The time sync parameter.
        /// </value>
        public CheckboxParameterAdapter TimeSyncParameter
        {
            get
            {
                return timeSyncParameter;
            }

            set
            {
                timeSyncParameter = value;
                RaisePropertyChanged("TimeSyncParameter");
            }
        }

        /// <summary>
        ///     Gets or sets the URI.
        /// </summary>
        /// <value>
        ///     The URI.
        /// </value>
        public string Uri
        {
            get
            {
                return uri;
            }

            set
            {
                uri = value;
                RaisePropertyChanged("Uri");
            }
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }

            set
            {
                isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        #endregion

        #region Methods

        public override void SetUp(object[] args)
        {
            base.SetUp(args);
            // args[0] must be the Connection; anything else leaves Connection null, which
            // ExecuteSendCommand reports as an error.
            Connection = args[0] as Connection;
        }

        /// <summary>
        ///     Reads parameters asynchronously from inverter.
        /// </summary>
        protected override void ReadFill()
        {
            try
            {
                // Parameters 484 and 485 and the four parts of 482 join ControlsList so the base
                // read fills them. Host and Uri are strings and are read separately in
                // ReadFinalize.
                IsActiveParameter = new CheckboxParameterAdapter(484, 0);
                TimeSyncParameter = new CheckboxParameterAdapter(485, 0);
                // Parameter 482 holds the address as four bytes, one adapter per index 0 to 3.
                ipWrapper = new IPParameterWrapper
                       {
                           ControlsList =
                               new System.Collections.Generic.List<SavingParameterAdapter>
                                   {
                                       new IPByteParameterAdapter(482, 0),
                                       new IPByteParameterAdapter(482, 1),
                                       new IPByteParameterAdapter(482, 2),
                                       new IPByteParameterAdapter(482, 3)
                                   }
                       };

                ControlsList.Add(IsActiveParameter);
                ControlsList.Add(TimeSyncParameter);
                ControlsList.AddRange(ipWrapper.ControlsList);
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so the page can open with some parameters absent.
                Log.Warn("Error when reading parameters for Individual Portal Server in ReadFill() method " + ex);
            }
        }

        protected override void ReadFinalize()
        {
            base.ReadFinalize();
            // Runs after the base read, so the text is built from the values just read.
            IpAddress = ipWrapper.IpToString();
            if (Connection != null && Connection.Inverter != null && Connection.Inverter.ProtocolManager != null)
            {
                try
                {
                    // Host (480) and Uri (481) come through a special function call instead of the
                    // parameter list. A failure is only logged and keeps the previous text.
                    Host = Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetStringParameter {0}", (ushort)480);
                    Uri = Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetStringParameter {0}", (ushort)481);
                }
                catch (Exception ex)
                {
                    Log.Warn("Failed to read values for Host and/or URI parameters. " + ex.Message);
                }

            }
        }

        /// <summary>
        ///     Displays an error message box when the save has failed
        /// </summary>
        private void DisplayErrorMessage(string errorMessage)
        {
            Log.Warn("Failed to save the settings! " + errorMessage);
            requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.SettingsSaveFailed,
                        Galaxy.Data.AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error),
                    this);
        }

        /// <summary>
        ///     Executes the send command and writes the parameter to the Inverter.
        /// </summary>
        private void ExecuteSendCommand()
        {
            // This check comes before the busy flag is set, so a missing connection shows the
            // error without blocking later sends.
            if (Connection == null || Connection.Inverter == null || Connection.Inverter.ProtocolManager == null || Connection.Inverter.ProtocolManager.RtpProtocol == null)
            {
                DisplayErrorMessage("Connection to the inverter is null!");
                return;
            }
            try
            {
                // Ignores a second send while one is running.
                if (IsBusy)
                {
                    return;
                }

                // IsBusy is false here, so this sets it; the toggle at the end clears it after
                // success or after a caught failure.
                IsBusy = !IsBusy;
                var service = new ParameterService { Inverter = Connection.Inverter, CheckConnectHandlerWhenReading = true };

                //send Checkboxes
                service.WriteParameterValue(484, 0, IsActiveParameter.ControlValue);
                // Writes go one at a time. If one throws, the earlier ones stay written, the rest
                // are skipped and a single error box is shown.
                service.WriteParameterValue(485, 0, TimeSyncParameter.ControlValue);

                //send IP
                if (ipWrapper != null && ipWrapper.ControlsList != null && ipWrapper.ControlsList.Count == 4)
                {
                // The address is sent only when exactly four byte adapters exist.
                service.WriteParameterValue(482, 0, ipWrapper.ControlsList[0].ControlValue);
                service.WriteParameterValue(482, 1, ipWrapper.ControlsList[1].ControlValue);
                service.WriteParameterValue(482, 2, ipWrapper.ControlsList[2].ControlValue);
                service.WriteParameterValue(482, 3, ipWrapper.ControlsList[3].ControlValue);
                }

                // Host and Uri are placed between quotes inside the command text.
                Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.SetStringParameter {0}, {1}, \"{2}\"", (ushort)480, 0, Host);
                Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.SetStringParameter {0}, {1}, \"{2}\"", (ushort)481, 0, Uri);
                requestService.RequestMessageBox(
                        new MessageBoxArguments(
                        Messages.SavedParametersMessageText,
                        Galaxy.Data.AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information),
                        this);
            }
            catch (Exception ex)
            {
                DisplayErrorMessage(ex.Message);
            }

            IsBusy = !IsBusy;
        }
    }

    #endregion
}
