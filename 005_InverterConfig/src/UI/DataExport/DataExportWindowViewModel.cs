namespace InverterConfig.UI.DataExport
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using Galaxy.Data;
    using Galaxy.Services.Mail;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.WPF;
    using InverterConfig.Core;
    using InverterConfig.Core.Constants;

    /// <summary>
    /// Exports the inverter's logged data, all of it or a period, into a zip file, and then
    /// offers to send the file to the service ("SendExportToService").
    /// </summary>
    public class DataExportWindowViewModel : InverterConfigViewModelBase
    {
        private string macAddress;
        private bool exportAllDataChecked = true;
        private DateTime fromDate = DateTime.Today.AddDays(-7);
        private DateTime toDate = DateTime.Today;
        private bool taskRunning;

        /// <summary>
        /// The expected argument order is connection, password service, MAC address of the inverter.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.Connection = (Connection)args[0];
            this.macAddress = (string)args[2];
            this.DataLoggerService = new DataLoggerService(this.Connection);
        }

        public DataLoggerService DataLoggerService { get; private set; }

        public bool ExportAllDataChecked
        {
            get { return this.exportAllDataChecked; }
            set
            {
                this.exportAllDataChecked = value;
                this.RaisePropertyChanged("ExportAllDataChecked");
            }
        }

        public DateTime FromDate
        {
            get { return this.fromDate; }
            set
            {
                this.fromDate = value;
                this.RaisePropertyChanged("FromDate");
            }
        }

        public DateTime ToDate
        {
            get { return this.toDate; }
            set
            {
                this.toDate = value;
                this.RaisePropertyChanged("ToDate");
            }
        }

        /// <summary>
        /// The zip file to write; set before ExportDataCommand runs.
        /// </summary>
        public string ExportFileName { get; set; }

        public bool TaskRunning
        {
            get { return this.taskRunning; }
            private set
            {
                this.taskRunning = value;
                this.Busy = value;
                this.RaisePropertyChanged("TaskRunning");
            }
        }

        /// <summary>
        /// True after a failed read, which may have left the connection in an unknown state.
        /// </summary>
        public bool ReconnectRequired { get; private set; }

        public ICommand ExportDataCommand
        {
            get { return new RelayCommand(param => this.ExportData(), param => !this.TaskRunning); }
        }

        public void DoReconnect()
        {
            this.requestService.LaunchRequest("RequestReconnect");
        }

        /// <summary>
        /// Opens a mail to the service with the exported file attached.
        /// </summary>
        public void SendDataToService()
        {
            var mailService = new MailService();
            mailService.MailApi.AddAttachment(this.ExportFileName);
            mailService.MailApi.AddRecipientTo("support@inverter-service.example");

            try
            {
                if (mailService.HasDefaultMailClient())
                {
                    mailService.MailApi.SendMailPopup(string.Format("{0} {1}", AssemblyInformation.ProductName, this.macAddress), string.Empty);
                    return;
                }
            }
            catch (MailApiException ex)
            {
                Log.Error("Unable to send data export e-mail", ex);
            }

            this.requestService.RequestMessageBox(
                new MessageBoxArguments(InverterConfig.Resources.ErrorEventWindow.EmailSendError, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
        }

        /// <summary>
        /// Reads and writes on a worker thread; "all data" reaches back to the earliest date.
        /// </summary>
        private void ExportData()
        {
            var from = this.ExportAllDataChecked ? GlobalConstants.MinimumDate : this.FromDate;
            var to = this.ExportAllDataChecked ? DateTime.Now : this.ToDate;
            this.DataLoggerService.StopReading = false;
            this.TaskRunning = true;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    if (this.DataLoggerService.Export(from, to, this.ExportFileName, this.macAddress))
                    {
                        this.requestService.LaunchRequest("SendExportToService", InverterConfig.Resources.DataExport.ExportSuccessful, MessageBoxImage.Information);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to export the logged data", ex);
                    this.ReconnectRequired = true;
                    this.requestService.RequestMessageBox(
                        new MessageBoxArguments(InverterConfig.Resources.DataExport.ErrorRetrievingExportData, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
                }
                finally
                {
                    this.TaskRunning = false;
                }
            });
        }
    }
}
