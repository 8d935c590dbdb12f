/*
 * Code-behind for the firmware update window that handles an update failure notification and the
 * window closing, delegating the work to its FirmwareUpdateWindowViewModel data context. A
 * "FirmwareUpdateFailed" notification shows an OK/Cancel box offering to send an error report, and
 * OK asks the view model to create the report email. On closing, the view model reconnects if it
 * says a reconnect is required.
 */
using System;
using System.ComponentModel;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using WPFCustomMessageBox;

namespace InverterConfig.UI.FirmwareUpdate
{
    public partial class FirmwareUpdateWindow : InverterConfigWindowBase
    {
        public FirmwareUpdateWindow()
        {
            InitializeComponent();
        }

        protected override void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
            // The base handler runs first, and any notification other than the failure one gets no
            // further action here.
            base.NotificationMessageHandler(message);

            string notification = message.Notification;
            switch (notification)
            {
                case "FirmwareUpdateFailed":
                    ShowFirmwareUpdateFailedMessage();
                    break;
            }
        }

        private void ShowFirmwareUpdateFailedMessage()
        {
            // Dispatcher.Invoke runs the dialog on the UI thread and blocks the caller until the
            // box is dismissed.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBoxResult result = CustomMessageBox.ShowOKCancel(InverterConfig.Resources.FirmwareUpdateWindow.FirmwareUpdateFailed, AssemblyInformation.ProductName, Messages.SendErrorReport, Messages.DontSend, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.OK)
                    {
                        var dataContext = DataContext as FirmwareUpdateWindowViewModel;
                        if (dataContext != null)
                        {
                            dataContext.CreateReportEMail();
                        }
                        else
                        {
                            // Without the expected view model no report can be built, so an error
                            // box is shown instead.
                            DisplayMessageBox(new Galaxy.WPF.MessageBoxArguments(InverterConfig.Resources.FirmwareUpdateWindow.ErrorGettingProtocolData, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error));
                        }
                    }
                }));
        }

        private void WindowBase_Closing(object sender, CancelEventArgs e)
        {
            FirmwareUpdateWindowViewModel dataContext = DataContext as FirmwareUpdateWindowViewModel;
            // Closing is never cancelled here, and the reconnect runs while the window closes.
            if ((dataContext != null) && (dataContext.ReconnectRequired))
            {
                dataContext.DoReconnect();
            }
        }
    }
}
