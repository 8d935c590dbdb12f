/*
 * Loads the inverter's error memory on a background worker and turns each DeviceError into an
 * ErrorEventViewModel. It keeps two lists: one with every event, and one that leaves out
 * blacklisted codes. After loading, CanReport follows whether any events exist, and that gates
 * both the XML export and the mail report commands. Export runs through the window, which picks a
 * file, sets ExportFileName and runs ExportXmlCommand to serialise an ErrorMessageReport.
 * SendReport writes the same report to a default path and attaches it to a mail. SetUp must supply
 * the Connection before any fetch or export.
 */
using ComDLL.Device;
using DevExpress.Xpf.Grid;
using Galaxy.Extensions;
using InverterConfig.Core;
using Galaxy.WPF;
using InverterConfig.Core.Enums;
using InverterConfig.Core.ErrorEvents;
using InverterConfig.Core.Utils;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Galaxy.Services.Xml;
using Galaxy.Services.Mail;

namespace InverterConfig.UI.ErrorEvents
{
    public class ErrorEventWindowViewModel : InverterConfigViewModelBase
    {
        #region private variables

        private bool isBusy;

        /// <summary>
        /// True from SetUp until about one second after a fetch completes.
        /// </summary>
        private bool centerOnSizeChanged;
       
        /// <summary>
        /// Every fetched event; it is the source for export and for CanReport.
        /// </summary>
        private ObservableCollection<ErrorEventViewModel> errorEvents;

        /// <summary>
        /// The same items, minus those whose code is in ErrorEventConstants.BlacklistedErrorCodes.
        /// </summary>
        private ObservableCollection<ErrorEventViewModel> filteredErrorEvents;

        private bool canReport;

        #endregion private variables

        #region Constructors

        public ErrorEventWindowViewModel()
        {
            ErrorEvents = new ObservableCollection<ErrorEventViewModel>();
            FilteredErrorEvents = new ObservableCollection<ErrorEventViewModel>();

        }

        #endregion Constructors

        #region properties

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public bool CenterOnSizeChanged
        {
            get
            {
                return centerOnSizeChanged;
            }

            set
            {
                centerOnSizeChanged = value;
                RaisePropertyChanged("CenterOnSizeChanged");
            }
        }

        public ObservableCollection<ErrorEventViewModel> ErrorEvents
        {
            get
            {
                return errorEvents;
            }

            set
            {
                errorEvents = value;
                RaisePropertyChanged("ErrorEvents");
            }
        }

        public ObservableCollection<ErrorEventViewModel> FilteredErrorEvents
        {
            get
            {
                return filteredErrorEvents;
            }
            set
            {
                filteredErrorEvents = value;
                RaisePropertyChanged("FilteredErrorEvents");
            }
        }

        public bool CanReport
        {
            get
            {
                return canReport;
            }
            set
            {
                canReport = value;
                RaisePropertyChanged("CanReport");
            }
        }

        /// <summary>
        /// Target path for ExportXml, set by the window's save dialog or by SendReport just before
        /// the export command runs.
        /// </summary>
        public string ExportFileName { get; set; }

        private ICommand getErrorEventsFromInverterCommand;
        public ICommand GetErrorEventsFromInverterCommand
        {
            get
            {
                if (getErrorEventsFromInverterCommand == null)
                {
                    // Created lazily on first access and reused; it has no CanExecute predicate.
                    getErrorEventsFromInverterCommand = new RelayCommand(param => GetErrorEvents());
                }
                return getErrorEventsFromInverterCommand;
            }
        }

        private ICommand launchXmlExportFileChooserCommand;
        public ICommand LaunchXmlExportFileChooserCommand
        {
            get
            {
                if (launchXmlExportFileChooserCommand == null)
                {
                    // Enabled only while CanReport is true.
                    launchXmlExportFileChooserCommand = new RelayCommand(param => LaunchExportXml(), param => this.CanReport);
                }
                return launchXmlExportFileChooserCommand;
            }
        }

        private ICommand exportXmlCommand;
        public ICommand ExportXmlCommand
        {
            get
            {
                if (exportXmlCommand == null)
                {
                    // This command has no predicate, so the window and SendReport can execute it
                    // directly whatever CanReport holds.
                    exportXmlCommand = new RelayCommand(param => ExportXml());
                }
                return exportXmlCommand;
            }
        }

        private ICommand sendReportCommand;
        public ICommand SendReportCommand
        {
            get
            {
                if (sendReportCommand == null)
                {
                    sendReportCommand = new RelayCommand(param => SendReport(), param=> this.CanReport);
                }
                return sendReportCommand;
            }
        }

        #endregion

        public override void SetUp(object[] args)
        {
            this.CenterOnSizeChanged = true;
            // args[0] must be the Connection; any other object leaves Connection null through the
            // as cast.
            this.Connection = args[0] as Connection;
        }

        private void LaunchExportXml()
        {
            // The window reacts to this by showing the save dialog and then running
            // ExportXmlCommand.
            this.requestService.LaunchRequest(NotificationMessages.LaunchXmlFileChooser);
        }

        private void ExportXml()
        {
            var report = this.CreateReportFromErrorEvents();
            XmlService.SerializeAsXmlFile(report, typeof(ErrorMessageReport), this.ExportFileName);
        }

        private ErrorMessageReport CreateReportFromErrorEvents()
        {
            // Device identity comes from the current Connection. Events come from the unfiltered
            // ErrorEvents, so blacklisted codes are exported as well. Timestamps use the
            // culture-dependent general "G" format.
            var report = new ErrorMessageReport {DeviceType = this.Connection.DeviceType, FirmwarePackageVersion = this.Connection.FirmwarePackageVersion, SerialNumber = Connection.SerialNumber, ErrorEvents = new List<ErrorEventPack>() };
            foreach (ErrorEventViewModel err in ErrorEvents)
            {
                report.ErrorEvents.Add(new ErrorEventPack
                {
                    Timestamp = err.Timestamp.ToString("G"),
                    ErrorCode = err.ErrorCode,
                    ErrorText = err.ErrorText,
                    State = err.State,
                    ShortValue = err.ShortValue,
                    LongValue = err.LongValue
                });
            }
            return report;
        }

        private void SendReport()
        {
            // Uses a fresh timestamped file under the errors export path instead of a user-chosen
            // one.
            this.ExportFileName = GetDefaultErrorEventFileName();
            string reportSubjectLine = "{0} {1}".SafeFormat(AssemblyInformation.ProductName, Resources.Default.ErrorProtocol);
            // The file has to exist before it can be attached, so the export runs synchronously
            // first.
            ExportXmlCommand.Execute(null);
            IMailService mail = new MailService();
            mail.MailApi.AddAttachment(this.ExportFileName);
            mail.MailApi.AddRecipientTo("service@manufacturer.example");
            try
            {
                // Try to send mail via the default mail client, if available
                if (mail.HasDefaultMailClient())
                {
                    mail.MailApi.SendMailPopup(reportSubjectLine, string.Empty);
                }
                else
                {
                    // Error, no default mail client available
                    this.requestService.RequestMessageBox
                        (new MessageBoxArguments(Resources.ErrorEventWindow.EmailSendError, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
                }
            }
            catch (MailApiException mape)
            {
                // MailApiException is logged and shown to the user the same way as a missing mail
                // client; other exceptions are not caught here.
                Log.Error("Unable to send error report e-mail", mape);
                this.requestService.RequestMessageBox
                    (new MessageBoxArguments(Resources.ErrorEventWindow.EmailSendError, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
            }
            SystemHelper sysHelper = new SystemHelper();
            // Reached whether mailing succeeded or not, and hands the exported file to
            // DeleteAfterReboot.
            sysHelper.DeleteAfterReboot(this.ExportFileName);
        }

        private static string GetDefaultErrorEventFileName()
        {
            var path = PathsManager.GetErrorsExportPath();
            // Same pattern as the save dialog's name. A call at 14:05:09 gives
            // ErrorMemory-…_14-05-09.xml, so two reports within one second get the same name.
            var fileName = "ErrorMemory-{0:yyyy-MM-dd_HH-mm-ss}.xml".SafeFormat(DateTime.Now);
            return System.IO.Path.Combine(path, fileName);
        }

        private bool CanExport()
        {
            return this.CanReport;
        }

        private void GetErrorEvents()
        {
            // IsBusy stays true until the completion handler clears it in its finally block.
            this.IsBusy = true;
            // A new worker is made for each call. BackgroundWorker raises RunWorkerCompleted
            // through the starting thread's synchronization context, so the bound collections are
            // updated on the UI thread.
            BackgroundWorker errorEventWorker = new BackgroundWorker();

            errorEventWorker.DoWork += errorEventWorker_DoWork;
            errorEventWorker.RunWorkerCompleted += errorEventWorker_RunWorkerCompleted;

            errorEventWorker.RunWorkerAsync();
        }

        private void errorEventWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sets both cultures of the worker thread from the configured language, so the
            // localized names built here match the UI language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Settings.Default.CurrentLanguage);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Settings.Default.CurrentLanguage);

            // Asks the inverter with a count of 1000; this device call runs off the UI thread.
            List<DeviceError> errors = this.Connection.Inverter.GetLastErrors(1000);
            var result = new ObservableCollection<ErrorEventViewModel>();
            foreach (DeviceError error in errors)
            {
                // Entries named with an "Ack:" prefix are dropped from both lists.
                if (!error.ErrorName.StartsWith("Ack:"))
                {
                    // The code becomes six uppercase hex digits, e.g. 0x1A2B gives 001A2B. A
                    // leading "New: " prefix and any whitespace after it are stripped from the
                    // text. The raw type and pre-error state numbers are cast to enums and
                    // localized.
                    var errorVM = new ErrorEventViewModel { 
										 Timestamp = error.Date, 
                                         ErrorCode = error.ErrorCode.ToString("X6"), 
								         ErrorText = Regex.Replace(error.ErrorName, "^{0}\\s*".SafeFormat("New: "), string.Empty),
                                         ErrorType = EnumsLocalizer.GetDisplayName((ErrorType)error.ErrorType, typeof(Resources.ErrorTypes)),
                                         State = EnumsLocalizer.GetDisplayName((InverterState)error.DeviceStateBeforeError, typeof(Resources.InverterStates)),
                                         ShortValue = error.ShortValue,
                                         LongValue = error.LongValue
                                        };
                    result.Add(errorVM);  
                }
            }
            // Built as a separate collection so the bound collections are only touched on
            // completion.
            e.Result = result;
        }

        private void errorEventWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // If DoWork threw, reading e.Result throws, and the catch logs that before Clear
                // runs, so both lists keep their previous contents.
                var result = e.Result as ObservableCollection<ErrorEventViewModel>;
                this.ErrorEvents.Clear();
                this.FilteredErrorEvents.Clear();
                foreach (ErrorEventViewModel errorVM in result)
                {
                    this.ErrorEvents.Add(errorVM);

                    // The code is parsed back from hex, e.g. 001A2B gives 6699, and checked
                    // against the blacklist as a UInt64.
                    if (!ErrorEventConstants.BlacklistedErrorCodes.Contains(UInt64.Parse(errorVM.ErrorCode, System.Globalization.NumberStyles.HexNumber)))
                    {
                        this.FilteredErrorEvents.Add(errorVM);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error on EventFetch thread", ex);
            }
            finally
            {
                this.ErrorEvents.OrderByDescending(er => er.Timestamp);
                // Also runs after a failure, so the report commands match whatever ErrorEvents now
                // holds.
                this.RefreshCanReport();
                this.IsBusy = false;
                // Clears CenterOnSizeChanged after one second on a pool task, without blocking the
                // UI thread; the change notification is raised from that task's thread.
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(1000);
                    this.CenterOnSizeChanged = false;
                });
            }
        }

        private void RefreshCanReport()
        {
            // An empty list disables both export and mailing.
            this.CanReport = this.ErrorEvents.Count > 0;
        }
    }
}
