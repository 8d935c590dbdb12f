/*
 * Drives the firmware update window: the user picks a package file, the update command starts or
 * cancels an update, and the result is reported and logged. Choosing a file raises
 * FirmwareFilePath, and the PropertyChanged handler derives the new version from the file name.
 * Starting checks the file and the version, opens a protocol log, disconnects and runs
 * UpdateService as a task. Service events then update progress and status and append to that log,
 * and a continuation records the result, closes the log and shows the outcome. SetUp must run
 * before an update, because the log header and the disconnect use updateDetails and Connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galaxy.FirmwareUpdateCore;
using System.IO;
using Galaxy.WPF;
using System.Threading;
using Galaxy.Extensions;
using System.Windows;
using InverterConfig.Resources;
using System.Windows.Input;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.Win32;
using Galaxy.Services.Mail;
using InverterConfig.UI.FirmwareUpdate;
using InverterConfig.Helpers;
using Galaxy.Data;

namespace InverterConfig.UI.FirmwareUpdate
{
    /// <summary>
    /// Class UpdateWindowDetails
    /// </summary>
    public class UpdateWindowDetails
    {
        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        public string DeviceType { get; set; }
        
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        public string SerialNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the mac address.
        /// </summary>
        /// <value>The mac address.</value>
        public string MacAddress { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the country.
        /// </summary>
        /// <value>The name of the country.</value>
        public string CountryName { get; set; }
        
        /// <summary>
        /// Gets or sets the firmware package version.
        /// </summary>
        /// <value>The firmware package version.</value>
        public string FirmwarePackageVersion { get; set; }
        
        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public ushort CountryCode { get; set; }
        /// <summary>
        /// Gets or sets the grid code.
        /// </summary>
        public ushort GridCode { get; set; }
    }
}

namespace InverterConfig.UI.FirmwareUpdate
{ 
    /// <summary>
    /// Owns one UpdateService for its whole lifetime and keeps the bound progress, status and flag
    /// properties in step with it.
    /// </summary>
    public class FirmwareUpdateWindowViewModel : InverterConfigViewModelBase
    {
        /// <summary>
        /// Maps each update step to display text; the status handler indexes it directly, so every
        /// step the service reports must be one of these keys.
        /// </summary>
        private readonly IDictionary<UpdateStep, string> knownUpdateSteps;
        /// <summary>
        /// Path of the newest protocol log; set when an update starts and attached by
        /// CreateReportEMail.
        /// </summary>
        private string latestUpdateLogFile;
        /// <summary>
        /// Created fresh for each update and disposed in the update continuation; the service event
        /// handlers write to it while the update runs.
        /// </summary>
        private UpdateProtocolLog updateProtocolLog;
        private UpdateService updateService;
        private UpdateWindowDetails updateDetails;

        private string firmwareVersion;
        private string firmwareVersionNew;
        private string firmwareFilePath;
        private int updateProgress;
        private string updateStatus;
        private ICommand browseCommand;
        private ICommand updateCommand;

        private bool cancelingUpdate;
        private bool updating;

        #region Construction
        /// <summary>
        /// The self-subscription to PropertyChanged is what derives FirmwareVersionNew from a
        /// chosen file; the service and its event subscriptions are set up once and reused for
        /// every update.
        /// </summary>
        public FirmwareUpdateWindowViewModel()
        {
            this.knownUpdateSteps = this.InitUpdateSteps();
            this.FirmwareVersionNew = "-";

            this.PropertyChanged += FirmwareUpdateWindowViewModel_PropertyChanged;
            this.InitUpdateService();
        }

        /// <summary>
        /// Argument order is fixed: update details first, connection second. FirmwareVersion is the
        /// device's current package version, which later serves as the baseline for the downgrade
        /// check.
        /// </summary>
        public override void SetUp(object[] args)
        {
             updateDetails = args[0] as UpdateWindowDetails;
             FirmwareVersion = updateDetails.FirmwarePackageVersion;
             Connection = args[1] as InverterConfig.Core.Connection; 
        }
        #endregion

        #region properties
        /// <summary>
        /// Set to true as soon as an update starts, because the connection is dropped then; nothing
        /// here resets it.
        /// </summary>
        public bool ReconnectRequired { get; private set; }

        public string FirmwareVersion
        {
            get { return this.firmwareVersion; }
            set
            {
                this.firmwareVersion = value;
                RaisePropertyChanged("FirmwareVersion");
            }
        }

        public string FirmwareVersionNew
        {
            get { return this.firmwareVersionNew; }
            set
            {
                this.firmwareVersionNew = value;
                RaisePropertyChanged("FirmwareVersionNew");
            }
        }

        public string FirmwareFilePath
        {
            get { return this.firmwareFilePath; }
            set
            {
                this.firmwareFilePath = value;
                RaisePropertyChanged("FirmwareFilePath");
            }
        }

        public int UpdateProgress
        {
            get { return this.updateProgress; }
            set
            {
                this.updateProgress = value;
                RaisePropertyChanged("UpdateProgress");
            }
        }

        public string UpdateStatus
        {
            get { return this.updateStatus; }
            set
            {
                this.updateStatus = value;
                RaisePropertyChanged("UpdateStatus");
            }
        }
        #endregion

        #region commands
        /// <summary>
        /// Created on first access and cached so the view always binds to the same command
        /// instance.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                    browseCommand = new RelayCommand((param) => BrowseCommandExecute());

                return browseCommand;
            }
        }

        /// <summary>
        /// One command both starts and cancels, depending on Updating.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (updateCommand == null)
                    updateCommand = new RelayCommand((param) => UpdateCommandExecute());

                return updateCommand;
            }
        }
        #endregion

        #region CancelingUpdate
        /// <summary>
        /// Raised by CancelUpdate and by the BurnSent event, and cleared again when the update task
        /// completes.
        /// </summary>
        public bool CancelingUpdate
        {
            get { return cancelingUpdate; }
            set
            {
                cancelingUpdate = value;
                RaisePropertyChanged("CancelingUpdate");
            }
        }
        #endregion

        #region Updating
        public bool Updating
        {
            get { return updating; }
            set
            {
                updating = value;
                RaisePropertyChanged("Updating");
            }
        }
        #endregion

        /// <summary>
        /// Cancels the update.
        /// </summary>
        public void CancelUpdate()
        {
            // The flag is set before the upload task is stopped, so the view shows the canceling
            // state at once.
            this.CancelingUpdate = true;
            this.updateService.StopUploadTask();
        }

        public void CreateReportEMail()
        {
            // Builds the subject from product name and protocol title, attaches the latest
            // protocol log and adds the fixed support recipient before opening the mail client.
            string subject = "{0} {1}".SafeFormat(AssemblyInformation.ProductName, Resources.FirmwareUpdateWindow.UpdateProtocol);
            MailService mailService = new MailService();
            mailService.MailApi.AddAttachment(latestUpdateLogFile);
            mailService.MailApi.AddRecipientTo("support@inverter-service.example");

            try
            {
                // The mail popup is only used when a default mail client exists; the
                // missing-client case and a MailApiException both end in the same error message
                // box.
                if (mailService.HasDefaultMailClient())
                    mailService.MailApi.SendMailPopup(subject, string.Empty);
                else
                {
                    requestService.RequestMessageBox(
                        new MessageBoxArguments(InverterConfig.Resources.ErrorEventWindow.EmailSendError,
                            AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this);
                }
            }
            catch (MailApiException ex)
            {
                Log.Error("Unable to send error report e-mail", ex);
                requestService.RequestMessageBox(
                    new MessageBoxArguments(InverterConfig.Resources.ErrorEventWindow.EmailSendError, AssemblyInformation.ProductName,
                        MessageBoxButton.OK, MessageBoxImage.Error), this);

            }
        }

        public void DoReconnect()
        {
            // Raises the "RequestReconnect" request for whatever handles reconnecting outside this
            // view model.
            this.requestService.LaunchRequest("RequestReconnect");
        }

        private void BrowseCommandExecute()
        {
            // Configure open file dialog box
            OpenFileDialog dlg = new OpenFileDialog();
            // The filter becomes "<name> (*.rfwps)|*.rfwps", so the dialog lists only package
            // files.
            dlg.DefaultExt = ".rfwps"; // Default file extension
            dlg.Filter = string.Format ("{0} (*{1})|*{1}", FirmwareStrings.FirmwareName, ".rfwps"); // known file types
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.Title = Resources.FirmwareUpdateWindow.SelectUpdatePackage;

            // The path is only set when the dialog is confirmed; setting it triggers the
            // PropertyChanged handler that fills in FirmwareVersionNew.
            if (dlg.ShowDialog() == true)
                this.FirmwareFilePath = dlg.FileName;
        }

        private void ExecuteUpdate()
        {
            // The extension check uses case-sensitive Equals, so a file ending in ".RFWPS" is
            // rejected as not valid even though it exists.
            if (!File.Exists(this.FirmwareFilePath) || !Path.GetExtension(this.FirmwareFilePath).Equals(".rfwps"))
            {
                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(InverterConfig.Resources.FirmwareUpdateWindow.SelectValidFWP,
                        AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning), this);
                return;
            }

            // Compares the version taken from the file name with the device's current version; a
            // detected downgrade stops the update before anything is disconnected.
            if (UpdateService.IsDowngradeAttempted(this.FirmwareVersionNew, this.FirmwareVersion))
            {
                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(InverterConfig.Resources.FirmwareUpdateWindow.DowngradeNotAlowed,
                        AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning), this);
                return;
            }

            // The log is opened before the disconnect and before StartUpdate, because the progress
            // and status handlers write to it as soon as the service raises events.
            this.CreateUpdateProtocolLog();

            this.Updating = true;
            this.ReconnectRequired = true;
            // The view's connection is closed and only its settings are handed to the update
            // service for the update run.
            this.Connection.Disconnect();

            updateService.Filename = this.FirmwareFilePath;
            updateService.ConnectionSettings = this.Connection.ConnectionSettings;
            Task<UpdateService.taskPerformUpdateResult> updateTask = this.updateService.StartUpdate();
            // The continuation can run on a thread other than the UI thread, which is why it sets
            // the culture itself and closes the window through the dispatcher.
            updateTask.ContinueWith(
                (oldTask) =>
                {
                    // Applies the saved language to this thread so the resource texts looked up
                    // below match the user's language.
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(InverterConfig.Properties.Settings.Default.CurrentLanguage);
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(InverterConfig.Properties.Settings.Default.CurrentLanguage);
                    // The result goes into the log before it is flushed and disposed, so the
                    // protocol file is complete before any report mail attaches it.
                    this.LogUpdateResult(updateTask.Result);
                    this.updateProtocolLog.Flush();
                    this.updateProtocolLog.Dispose();

                    string msgText = null;
                    MessageBoxImage msgBoxImage;
                    // Successful takes precedence over Canceled; only a result with neither flag
                    // counts as a failure.
                    if (updateTask.Result.Successful)
                    {
                        msgBoxImage = MessageBoxImage.Information;
                        msgText = Resources.FirmwareUpdateWindow.FirmwareUpdateSucessful;
                    } else if (updateTask.Result.Canceled)
                    {
                        msgBoxImage = MessageBoxImage.Exclamation;
                        msgText = Resources.FirmwareUpdateWindow.FirmwareUpdateCanceled;
                    } else
                    {
                        msgBoxImage = MessageBoxImage.Exclamation;
                        msgText = Resources.FirmwareUpdateWindow.FirmwareUpdateFailed;
                    }

                    // Progress and both flags are reset before any message appears, so the view is
                    // idle again while the user reads the outcome.
                    this.UpdateProgress = 0;
                    this.Updating = false;
                    this.CancelingUpdate = false;

                    // A failure raises the "FirmwareUpdateFailed" request instead of a message
                    // box; success and cancel show the box, and only success then closes the
                    // window on the UI thread.
                    if (!updateTask.Result.Successful && !updateTask.Result.Canceled)
                        this.requestService.LaunchRequest("FirmwareUpdateFailed");
                    else
                    {
                        this.requestService.RequestMessageBox(new MessageBoxArguments(msgText, AssemblyInformation.ProductName, MessageBoxButton.OK, msgBoxImage), this);
                        if (updateTask.Result.Successful)
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                this.CancelCommand.Execute(null);
                            }));
                    }
                });
        }

        /// <summary>
        /// Handles the PropertyChanged event of the FirmwareUpdateWindowViewModel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void FirmwareUpdateWindowViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only FirmwareFilePath is handled. Example: "pkg_1.2.3_x.rfwps" gives the file name
            // "pkg_1.2.3_x", splitting on '_' gives "1.2.3" at index 1; a name without '_' is used
            // whole, and a missing file resets the value to "-".
            switch (e.PropertyName)
            {
                case "FirmwareFilePath":
                    if (File.Exists(FirmwareFilePath))
                    {
                        // get a substring with the version number
                        string fileName = Path.GetFileNameWithoutExtension(FirmwareFilePath);
                        if (fileName.Contains('_'))
                            FirmwareVersionNew = fileName.Split('_')[1];
                        else
                            FirmwareVersionNew = fileName;
                    }
                    else
                        FirmwareVersionNew = "-";
                    break;
            }
        }

        /// <summary>
        /// The handlers stay attached for the view model's lifetime, so every later update reports
        /// through the same methods.
        /// </summary>
        private void InitUpdateService()
        {
            this.updateService = new UpdateService();
            this.updateService.UpdateStatusChanged += UpdateService_UpdateStatusChanged;
            this.updateService.UpdateProgressChanged += UpdateService_ProgressChanged;
            this.updateService.BurnSent += updateService_BurnSent;
        }

        /// <summary>
        /// Once the service reports the burn as sent, the canceling flag is raised just as it is
        /// when the user cancels; the continuation clears it again.
        /// </summary>
        private void updateService_BurnSent(UpdateService sender)
        {
            this.CancelingUpdate = true;
        }

        /// <summary>
        /// Inits the update steps.
        /// </summary>
        /// <returns>The known update steps dictionary</returns>
        private IDictionary<UpdateStep, string> InitUpdateSteps()
        {
            // Only these five steps have display text; the status handler's lookup depends on this
            // set.
            return new Dictionary<UpdateStep, string>
            {
                { UpdateStep.PerformUpdateStarted, Resources.FirmwareUpdateWindow.DeviceInitializing },
                { UpdateStep.FirmwarePackageUploading, Resources.FirmwareUpdateWindow.FirmwareUpload },
                { UpdateStep.WaitingForBurnProgress, Resources.FirmwareUpdateWindow.FirmwareBurn },
                { UpdateStep.PerformUpdateFailed_Error, Resources.FirmwareUpdateWindow.ErrorOnUpdate },
                { UpdateStep.Finished, Resources.Default.DoneStatus }
            };
        }


        /// <summary>
        /// Logs the update result.
        /// </summary>
        /// <param name="updateResult">The update result.</param>
        private void LogUpdateResult(UpdateService.taskPerformUpdateResult updateResult)
        {
            // The protocol log always receives four result lines with null texts shown as "-",
            // while the application log gets info level on success and error level otherwise.
            string resultInfo = null;

            this.updateProtocolLog.Log(string.Format("Firmware update successful: {0}", updateResult.Successful));
            this.updateProtocolLog.Log(string.Format("Finished state text: {0}", updateResult.FinishedStateText ?? "-"));
            this.updateProtocolLog.Log(string.Format("Finished state text detail: {0}", updateResult.FinishedStateTextDetail ?? "-"));
            this.updateProtocolLog.Log(string.Format("Error code text: {0}", updateResult.ErrorCodeText ?? "-"));

            if (updateResult.Successful)
            {
                resultInfo = Resources.FirmwareUpdateWindow.FirmwareUpdateComplete;

                Log.InfoFormat("Finished state text detail: {0}", updateResult.FinishedStateTextDetail ?? "-");
            }
            else if (updateResult.Canceled)
            {
                resultInfo = Resources.FirmwareUpdateWindow.FirmwareUpdateCanceled;

                Log.ErrorFormat("Finished state text detail: {0}", updateResult.FinishedStateTextDetail ?? "-");
            }
            else
            {
                resultInfo = Resources.FirmwareUpdateWindow.ErrorOnUpdate;

                Log.ErrorFormat("Finished state text detail: {0}", updateResult.FinishedStateTextDetail ?? "-");
            }

            // The final status is one of three resource texts, chosen in the same precedence as
            // the continuation: success, then cancel, then error.
            this.UpdateStatus = resultInfo;
            
            Log.InfoFormat("Finished state text: {0}", updateResult.FinishedStateText ?? "-"); 
        }

        /// <summary>
        /// While an update is running, the same button cancels it instead of starting a second one.
        /// </summary>
        private void UpdateCommandExecute()
        {
            if (!this.Updating)
                this.ExecuteUpdate();
            else
                this.CancelUpdate();
        }

        /// <summary>
        /// Handles the ProgressChanged event of the UpdateService.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="progress">The progress.</param>
        private void UpdateService_ProgressChanged(UpdateService sender, int progress)
        {
            // The progress is treated as a percentage and written to both the bound property and
            // the two logs.
            this.UpdateProgress = progress;

            this.updateProtocolLog.Log(string.Format("Firmware update progress: {0}%", progress));
            Log.InfoFormat("Firmware update progress: {0}%", progress);
        }

        /// <summary>
        /// Handles the UpdateStatusChanged event of the updateService.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="updateInfo">The <see cref="UpdateInfo"/> instance containing the event data.</param>
        private void UpdateService_UpdateStatusChanged(object sender, UpdateInfo updateInfo)
        {
            // Status text is looked up from the step before anything is logged, so an unmapped
            // step throws before the log lines below are written.
            this.UpdateStatus = this.knownUpdateSteps[updateInfo.UpdateStep];
                
            this.updateProtocolLog.Log(string.Format("Firmware update step: {0}", updateInfo.UpdateStep));
            Log.InfoFormat("Firmware update step: {0}", updateInfo.UpdateStep);

            // The exception is written as both its full text and its message to the protocol log,
            // and passed whole to the application log.
            if (updateInfo.Exception != null)
            {
                this.updateProtocolLog.Log(string.Format("Firmware update exception: {0}:{1}", updateInfo.Exception, updateInfo.Exception.Message));
                Log.Info("Firmware update exception:", updateInfo.Exception);
            }

            // Status XML is only logged when it holds non-blank text, and starts on a new line so
            // it stays readable.
            if (!string.IsNullOrWhiteSpace(updateInfo.UpdateStatusXml))
            {
                this.updateProtocolLog.Log(string.Format("Firmware update status xml response:{0}{1}", Environment.NewLine, updateInfo.UpdateStatusXml));
                Log.InfoFormat("Firmware update status xml response:{0}{1}", Environment.NewLine, updateInfo.UpdateStatusXml);
            }
            // Error codes are logged only when the list exists and is non-empty, joined as "a, b,
            // c".
            if (updateInfo.ErrorCodes != null && updateInfo.ErrorCodes.Count > 0)
            {
                this.updateProtocolLog.Log(string.Format("Firmware update error codes: {0}", string.Join(", ", updateInfo.ErrorCodes.ToArray())));
                Log.InfoFormat("Firmware update error codes: {0}", string.Join(", ", updateInfo.ErrorCodes.ToArray()));
            }
        }

        private void CreateUpdateProtocolLog()
        {
            // Logs go into the user's Personal folder under a product-named subfolder, with a
            // local timestamp to the second in the file name, so each update start gets its own
            // file.
            string logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), AssemblyInformation.ProductName);
            this.latestUpdateLogFile = Path.Combine(logDir, "UpdateProtocol-{0:yyyy-MM-dd_HH-mm-ss}.txt".SafeFormat(DateTime.Now));

            // The folder is created on first use so the log writer can open the file.
            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);

            // The header records device details and both versions before any step lines; the
            // trailing empty line separates it from the entries the event handlers write later.
            this.updateProtocolLog = new UpdateProtocolLog(this.latestUpdateLogFile);
            // write the device details of the connection
            this.updateProtocolLog.WriteLine("Device type: {0}".SafeFormat(this.updateDetails.DeviceType));
            this.updateProtocolLog.WriteLine("Serial number: {0}".SafeFormat(this.updateDetails.SerialNumber));
            this.updateProtocolLog.WriteLine("MAC address: {0}".SafeFormat(this.updateDetails.MacAddress));
            this.updateProtocolLog.WriteLine("Country: {0}".SafeFormat(this.updateDetails.CountryName));
            this.updateProtocolLog.WriteLine("Country code: {0}".SafeFormat(this.updateDetails.CountryCode));
            this.updateProtocolLog.WriteLine("Grid code: {0}".SafeFormat(this.updateDetails.GridCode));
            this.updateProtocolLog.WriteLine("FW Version before update: {0}".SafeFormat(this.FirmwareVersion));
            this.updateProtocolLog.WriteLine("New FW Version (tried to upload): {0}".SafeFormat(this.FirmwareVersionNew));
            this.updateProtocolLog.WriteLine(string.Empty);
        }
    }
}
