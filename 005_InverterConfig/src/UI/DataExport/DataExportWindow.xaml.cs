/*
 * Code-behind for the data export window, which works through the DataExportWindowViewModel found
 * in its DataContext. Each handler looks that model up again and does nothing without it, except
 * the send path, which reports an error. Export checks the date range, asks the user for a zip
 * path and then runs the model's export command. A "SendExportToService" notification shows an
 * OK/Cancel prompt, and OK sends the data through the model. Closing the window stops any running
 * read and reconnects if the model requires it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Galaxy.Extensions;
using GalaSoft.MvvmLight.Messaging;
using InverterConfig.Helpers;
using Galaxy.Data;
using WPFCustomMessageBox;
using log4net;
using MessageBox = System.Windows.MessageBox;

namespace InverterConfig.UI.DataExport
{
    /// <summary>
    /// Interaction logic for DataExportWindow.xaml
    /// </summary>
    public partial class DataExportWindow : InverterConfigWindowBase
    {
        public DataExportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base handler runs first. For "SendExportToService", Content[0] must be the prompt
        /// text and Content[1] a MessageBoxImage, or the casts throw. Other notifications are
        /// ignored here.
        /// </summary>
        protected override void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
            base.NotificationMessageHandler(message);

            switch (message.Notification)
            {
                case "SendExportToService":
                    string text = (string) message.Content[0];
                    MessageBoxImage type = (MessageBoxImage)message.Content[1];
                    SendEMailToService(text, type);
                    break;
            }
        }

        private void SendEMailToService(string text, MessageBoxImage img)
        {
            // Invoke runs the prompt on the application's UI dispatcher and blocks the calling
            // thread until the user answers and any send call returns.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                                  {
                                      MessageBoxResult result = CustomMessageBox.ShowOKCancel(text,
                                                                                  AssemblyInformation.ProductName,
                                                                                  InverterConfig.Resources.DataExport.SendToService,
                                                                                  InverterConfig.Resources.Messages.DontSend,
                                                                                  img);

                                      if (result == MessageBoxResult.OK)
                                      {
                                          DataExportWindowViewModel vm = DataContext as DataExportWindowViewModel;
                                          if (vm != null)
                                          {
                                              vm.SendDataToService();
                                          }
                                          else
                                          {
                                              // The user chose to send, but no export view model
                                              // is attached, so nothing can be sent and an error
                                              // box is shown instead.
                                              DisplayMessageBox(
                                                  new Galaxy.WPF.MessageBoxArguments(
                                                      InverterConfig.Resources.DataExport.ErrorRetrievingExportData,
                                                      AssemblyInformation.ProductName, MessageBoxButton.OK,
                                                      MessageBoxImage.Error));
                                          }
                                      }
                                  }));
        }
        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ExportClick(object sender, RoutedEventArgs e)
        {
            DataExportWindowViewModel vm = DataContext as DataExportWindowViewModel;

            if (vm != null)
            {
                // A date range is needed only when "export all" is unchecked, and it must run
                // strictly forward: equal From and To dates also trigger the warning.
                if (!vm.ExportAllDataChecked && vm.FromDate >= vm.ToDate)
                {
                    DisplayMessageBox(new Galaxy.WPF.MessageBoxArguments(InverterConfig.Resources.DataExport.FromDateMustBeEarlierThanToDate, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning));
                }
                else
                {
                    var sfd = new Microsoft.Win32.SaveFileDialog();
                    sfd.ValidateNames = true;
                    // The default name carries the current local time as
                    // year-month-day_hour-minute-second, using dashes and an underscore, so it has
                    // no characters that Windows forbids in file names.
                    sfd.FileName = "InverterDataExport-{0:yyyy-MM-dd_HH-mm-ss}.zip".SafeFormat(DateTime.Now);
                    sfd.AddExtension = true;
                    sfd.DefaultExt = ".zip";
                    sfd.Filter = string.Format("{0} |{1}", InverterConfig.Resources.Default.ZipFiles, "*.zip");
                    sfd.FilterIndex = 0;

                    // ShowDialog returns a nullable bool. Only true means the user picked a file;
                    // cancel leaves the view model unchanged.
                    if (sfd.ShowDialog(this) == true)
                    {
                        // The path is stored on the model before the command runs, so the export
                        // can read it.
                        vm.ExportFileName = sfd.FileName;
                        vm.ExportDataCommand.Execute(null);
                    }
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            DataExportWindowViewModel vm = DataContext as DataExportWindowViewModel;
            
            if (vm != null)
            {
                if (vm.TaskRunning)
                {
                    // This only sets a flag on the logger service and does not wait for the
                    // reading to stop before the reconnect check below.
                    vm.DataLoggerService.StopReading = true;
                }
                if (vm.ReconnectRequired)
                {
                    vm.DoReconnect();
                }
            }
        }
    }
}
