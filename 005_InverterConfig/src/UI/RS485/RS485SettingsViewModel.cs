/*
 * Sets up the RS485 settings dialog. It exposes the baud-rate and protocol choices as lookup
 * tables, and on each read it builds three parameter adapters that the view binds to. SetUp must
 * run first, because it supplies the connection, password service and reboot service that later
 * steps use. Saving goes through the base class with Reboot as its completion step. After a
 * successful save the user may be asked to reboot, and the dialog is closed through a callback
 * handed to the reboot service.
 */
#region using

using System.Collections.Generic;
using System.Windows;
using InverterConfig.Core;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Managers;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Reboot;
using InverterConfig.Helpers;
using Galaxy.Data;

#endregion

namespace InverterConfig.UI.RS485
{
    public class RS485SettingsViewModel : SavingViewModel
    {
        #region Fields

        private RebootService rebootService;
        private IDictionary<RS485Protocol, string> protocols;
        private bool rebootAfterSave;
        private bool reconnectAfterReboot;
        private ByteParameterAdapter selectedProtocol;
        private UintParameterAdapter selectedBaudRate;
        private UssAddressParameterAdapter selectedUssAddress;

        #endregion

        public RS485SettingsViewModel()
        {
            // This is set only here. As an auto property it raises no change notification, so a
            // later assignment would not reach a bound view.
            RebotNeededLabelVisibility = Visibility.Collapsed;
            BaudRates = BaudRatesManager.GetBaudRateValueNamePairs();
            Protocols = InitProtocols();
        }

        public override void SetUp(object[] args)
        {
            // Arguments are taken by position: connection, password service, then reboot service.
            // An argument of another type becomes null through the as cast rather than throwing.
            Connection = args[0] as Connection;
            passwordService = args[1] as Galaxy.Services.PasswordsV3.PasswordService;
            rebootService = args[2] as RebootService;
        }

        #region Properties

        public Visibility RebotNeededLabelVisibility { get; set; }

        public IDictionary<uint, string> BaudRates { get; private set; }

        public IDictionary<RS485Protocol, string> Protocols
        {
            get { return protocols; }
            set
            {
                protocols = value;
                RaisePropertyChanged("Protocols");
            }
        }

        public bool RebootAfterSave
        {
            get { return rebootAfterSave; }
            set
            {
                rebootAfterSave = value;
                RaisePropertyChanged("RebootAfterSave");
            }
        }

        public bool ReconnectAfterReboot
        {
            get { return reconnectAfterReboot; }
            set
            {
                reconnectAfterReboot = value;
                RaisePropertyChanged("ReconnectAfterReboot");
            }
        }

        public ByteParameterAdapter SelectedProtocol
        {
            get { return selectedProtocol; }
            set
            {
                selectedProtocol = value;
                RaisePropertyChanged("SelectedProtocol");
            }
        }

        public UintParameterAdapter SelectedBaudRate
        {
            get { return selectedBaudRate; }
            set
            {
                selectedBaudRate = value;
                RaisePropertyChanged("SelectedBaudRate");
            }
        }

        public UssAddressParameterAdapter SelectedUssAddress
        {
            get { return selectedUssAddress; }
            set
            {
                selectedUssAddress = value;
                RaisePropertyChanged("SelectedUssAddress");
            }
        }

        #endregion
        #region Implementation of InverterConfigViewModelBase

        /// <summary>
        /// Each read creates new adapters and adds them to the inherited ControlsList. The Selected
        /// properties are therefore replaced, and raise change notifications, every time this runs.
        /// </summary>
        protected override void ReadFill()
        {
            SelectedUssAddress = new UssAddressParameterAdapter(406, 0);
            SelectedProtocol = new ByteParameterAdapter(407, 0);
            SelectedBaudRate = new UintParameterAdapter(420, 0);
            ControlsList.AddRange(
                new List<SavingParameterAdapter>
                {
                    SelectedUssAddress,
                    SelectedProtocol,
                    SelectedBaudRate
                });
        }

        #endregion
        #region Overrides of SavingViewModel

        protected override void OnSaveView(System.Action callback, bool showSuccessMessage = true)
        {
            // The base save gets Reboot as its completion callback, so the reboot prompt comes
            // after the save. Reboot itself checks whether the save succeeded.
            base.OnSaveView(Reboot);
        }

        private void Reboot()
        {
            // Both conditions must hold: a failed save or an unticked reboot option ends here
            // without asking the user.
            if (lastSaveSucceeded && RebootAfterSave)
            {
                var msgArgs = new Galaxy.WPF.MessageBoxArguments(Resources.Default.RebootMessage,
                    AssemblyInformation.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.None);
                requestService.RequestMessageBox(msgArgs, this);
                // The result is read straight after the request, so this relies on the request
                // filling in Result before it returns.
                if (msgArgs.Result == MessageBoxResult.Yes)
                {
                    // RebootAfterSave is always true at this point. CloseWindow is handed over as
                    // a callback and closes the dialog through the cancel command.
                    rebootService.Reboot(Connection, RebootAfterSave, ReconnectAfterReboot, CloseWindow,
                        string.Format("Reset by {0}", AssemblyInformation.ProductName));
                }
            }
        }

        private void CloseWindow()
        {
            CancelCommand.Execute(null);
        }

        #endregion

        /// <summary>
        /// Maps each of the three offered protocols to its localized label, so only these three
        /// appear in the protocol list.
        /// </summary>
        private IDictionary<RS485Protocol, string> InitProtocols()
        {
            return new Dictionary<RS485Protocol, string>
            {
                {RS485Protocol.UssRpc, Resources.RS485SettingsWindow.RS485Protocol_UssRpc},
                {RS485Protocol.Meteocontrol, Resources.RS485SettingsWindow.RS485Protocol_Meteocontrol},
                {RS485Protocol.ModBus, Resources.RS485SettingsWindow.RS485Protocol_ModBus}
            };
        }
    }
}
