/*
 * Validates a target file name and folder, then exports the connected inverter's parameters as an
 * .xplst file through ParameterExportService or as a PDF through ParameterExporter. Each export
 * command marks the export as in progress and hands the export method and a completion callback to
 * ProgressViewModel.ExecuteProgressTask. The callback reads the success flag the export method
 * left behind to choose its message and reset progress. Validation runs through the string
 * indexer, and the export commands can execute only while the error container holds no errors for
 * either path property.
 */
namespace InverterConfig.UI.ParameterExport
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;

    using ComDLL.Device;

    using Galaxy.Constants;
    using Galaxy.ImportExport;
    using Galaxy.ImportExportV3;
    using Galaxy.WPF;

    using GalaSoft.MvvmLight.Messaging;

    using InverterConfig.Core.Constants;
    using InverterConfig.Helpers;
    using Galaxy.Data;
    using InverterConfig.Resources;

    [ExcludeFromCodeCoverage]
    public class ParameterExportViewModel : SavingViewModel
    {
        /// <summary>
        /// Used as the category definition path whenever the user setting for it is null, empty or
        /// whitespace.
        /// </summary>
        private const string DEFAULT_CATEGORIES_DEFINITION_FILENAME = "CategoriesDefinition.ipcd";

        /// <summary>
        /// Written by ExportToXML and read by the completion callback when it runs, so the callback
        /// reports the outcome of the export that just finished.
        /// </summary>
        public bool exportToXMLSucces;

        /// <summary>
        /// The same handshake for the PDF export and its completion callback.
        /// </summary>
        public bool exportToPDFSucces;

        /// <summary>
        /// Built over the inherited error container, which CanExecuteExportCommand also queries.
        /// </summary>
        private PathsValidator pathsValidator;

        /// <summary>
        /// True from the moment an export command runs until its completion handler; the window
        /// checks it to decide whether closing is allowed.
        /// </summary>
        private bool isExportInProgress;
        private string fileName;
        private string fileLocation;

        private bool isExportProgressVisible;
        private double exportProgress;

        private ICommand closeCommand;
        private ICommand browseCommand;
        private ICommand exportToXMLCommand;
        private ICommand exportToPDFCommand;

        /// <summary>
        /// Starts from the export path PathsManager supplies; the file name is filled later in
        /// SetUp because it needs the connection.
        /// </summary>
        public ParameterExportViewModel()
        {
            this.FileLocation = PathsManager.GetParameterExportPath();

            this.pathsValidator = new PathsValidator(this.errorContainer);
        }

        public bool IsExportInProgress
        {
            get
            {
                return this.isExportInProgress;
            }

            set
            {
                this.isExportInProgress = value;
                this.RaisePropertyChanged("IsExportInProgress");
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }

            set
            {
                this.fileName = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        public string FileLocation
        {
            get
            {
                return this.fileLocation;
            }

            set
            {
                this.fileLocation = value;
                this.RaisePropertyChanged("FileLocation");
            }
        }

        /// <summary>
        /// Set true at the start of either export and false again in both completion handlers.
        /// </summary>
        public bool IsExportProgressVisible
        {
            get
            {
                return this.isExportProgressVisible;
            }

            private set
            {
                this.isExportProgressVisible = value;
                this.RaisePropertyChanged("IsExportProgressVisible");
            }
        }

        /// <summary>
        /// Updated only from the PDF exporter's progress events and reset to 0 when either export
        /// finishes.
        /// </summary>
        public double ExportProgress
        {
            get
            {
                return this.exportProgress;
            }

            private set
            {
                this.exportProgress = value;
                this.RaisePropertyChanged("ExportProgress");
            }
        }

        /// <summary>
        /// Delegates to the inherited CancelCommand with a null parameter.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return this.closeCommand ?? (this.closeCommand = new RelayCommand(param => this.CancelCommand.Execute(null)));
            }
        }

        /// <summary>
        /// The request name must match the notification the window handles to open its folder
        /// dialog.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                return this.browseCommand ?? (this.browseCommand = new RelayCommand(param => this.RequestBrowseDialog()));
            }
        }

        /// <summary>
        /// The execute lambda reads exportToXMLSucces only when the callback runs, not when the
        /// command is built, so it sees the value ExportToXML just set. CanExecute is re-read from
        /// CanExecuteExportCommand.
        /// </summary>
        public ICommand ExportToXMLCommand
        {
            get
            {
                return this.exportToXMLCommand
                       ??
                       (this.exportToXMLCommand =
                        new RelayCommand(
                            param =>
                            this.OnExportToXMLCommand(() => this.OnExportXmlFinished(this.exportToXMLSucces)),
                            x => this.CanExecuteExportCommand));
            }
        }

        public ICommand ExportToPDFCommand
        {
            get
            {
                return this.exportToPDFCommand
                       ??
                       (this.exportToPDFCommand =
                        new RelayCommand(
                            param =>
                            this.OnExportToPDFCommand(() => this.OnExportPdfFinished(this.exportToPDFSucces)),
                            x => this.CanExecuteExportCommand));
            }
        }

        /// <summary>
        /// There is no object-level error; all validation is per property in the indexer below.
        /// </summary>
        public override string Error
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the checks for a property in a fixed order and returns the first message found, or
        /// null when all pass or the property is not one of the two handled. Example: an empty
        /// FileName stops at the empty-name check, while a well-formed name that already exists in
        /// FileLocation is reported only after the earlier three checks pass.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string errorMessage = null;

                switch (columnName)
                {
                    case "FileName":
                    {
                        errorMessage = this.pathsValidator.ValidationCheckEmptyName(
                                            this.FileName,
                                            columnName,
                                            InverterConfig.Resources.Messages.EmptyFileNameMessageText);

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationCheckIllegalCharacters(
                                                    this.FileName,
                                                    columnName,
                                                    InverterConfig.Resources.Messages
                                                                    .FileNameCannotContainIllegalCharactersMessageText);
                        }

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationMaxName(
                                                this.FileName,
                                                columnName,
                                                InverterConfig.Resources.Messages.FileNameBiggerThan255);
                        }

                        // The duplicate check combines name and folder, so it is skipped when the
                        // name itself is already invalid.
                        if (!String.IsNullOrEmpty(errorMessage))
                        {
                            break;
                        }

                        errorMessage = this.pathsValidator.ValidationCheckAlreadyExistsFile(
                                            this.FileName,
                                            this.FileLocation,
                                            columnName,
                                            InverterConfig.Resources.Messages.DuplicateFileProjectText);

                        break;
                    }

                    // Folder checks run from emptiness and existence through illegal characters
                    // and writability to format and folder writability; each runs only if every
                    // earlier one passed.
                    case "FileLocation":
                    {
                        errorMessage = this.pathsValidator.ValidationCheckEmptyName(
                                            this.FileLocation,
                                            columnName,
                                            InverterConfig.Resources.Messages.EmptyFileLocationPathMessageText);

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidateCheckPathExists(
                                            this.FileLocation,
                                            columnName,
                                            InverterConfig.Resources.Messages.NotLocalPathMessageText);
                        }

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationCheckIllegalCharactersInPath(
                                                                this.FileLocation,
                                                                columnName,
                                                                InverterConfig.Resources.Messages
                                                                .FileLocationCannotContainIllegalCharactersMessageText,
                                                                GlobalConstants.DefaultFileLocationIllegalCharacters);
                        }

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationCheckPathWritable(
                                                                this.FileLocation,
                                                                columnName,
                                                                InverterConfig.Resources.Messages
                                                                .PathAccessDeniedMessageText);
                        }

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationCheckPathWrongFormated(
                                                                this.FileLocation,
                                                                columnName,
                                                                InverterConfig.Resources.Messages.PathCannotContainIllegalCharactersMessageText);
                        }

                        if (String.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = this.pathsValidator.ValidationCheckFolderWritable(
                                                                this.FileLocation,
                                                                columnName,
                                                                InverterConfig.Resources.Messages.AccessDeniedMessageText);
                        }

                        break;
                    }
                }

                return errorMessage;
            }
        }

        /// <summary>
        /// Expects the connection first and the password service second. The default file name
        /// needs Connection.Inverter and its properties, so a missing connection or inverter throws
        /// here.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.Connection = args[0] as InverterConfig.Core.Connection;
            this.passwordService = args[1] as Galaxy.Services.PasswordsV3.PasswordService;
            this.FileName = this.GetDefaultFileName();
        }

        public void ReadParameters()
        {
            Log.Debug("The execution flow should not enter this method.");
        }

        /// <summary>
        /// Clears the in-progress flag first so the window can close, then shows the result and
        /// resets the progress bar to zero and hidden.
        /// </summary>
        private void OnExportXmlFinished(bool exportSucces)
        {
            this.IsExportInProgress = false;
            if (exportSucces)
            {
                this.ShowMessageBox(InverterConfig.Resources.ParameterExportWindow.ExportSuccesfullMessage);
                string outFile = Path.Combine(this.FileLocation, this.FileName + ".xplst");
            }
            else
            {
                this.ShowMessageBox(InverterConfig.Resources.ParameterExportWindow.ExportXMLErrorMessage);
            }
            this.ExportProgress = 0;
            this.IsExportProgressVisible = false;
        }

        /// <summary>
        /// On success the written PDF is opened with Process.Start, which uses the shell's default
        /// handler for the file; the path must be built exactly as ExportToPDF built it.
        /// </summary>
        private void OnExportPdfFinished(bool exportSucces)
        {
            this.IsExportInProgress = false;
            if (exportSucces)
            {
                this.ShowMessageBox(InverterConfig.Resources.ParameterExportWindow.ExportSuccesfullMessage);
                string outFile = Path.Combine(this.FileLocation, this.FileName + ".pdf");
                System.Diagnostics.Process.Start(outFile);
            }
            else
            {
                this.ShowMessageBox(InverterConfig.Resources.ParameterExportWindow.ExportPDFErrorMessage);
            }
            this.ExportProgress = 0;
            this.IsExportProgressVisible = false;
        }

        /// <summary>
        /// Joins three parts with hyphens: for a field label L, device type T and serial number 123
        /// the result is L-T-123.
        /// </summary>
        private string GetDefaultFileName()
        {
            string defaultFileName = String.Format(
                        "{0}-{1}-{2}",
                        InverterConfig.Resources.ParameterExportWindow.ParametersField,
                        this.Connection.Inverter.Properties.DeviceType,
                        this.Connection.Inverter.Properties.SerialNumber);
            return defaultFileName;
        }

        /// <summary>
        /// True only when the error container returns null for both FileLocation and FileName.
        /// </summary>
        private bool CanExecuteExportCommand
        {
            get
            {
                if (this.errorContainer.GetErrors("FileLocation") == null && this.errorContainer.GetErrors("FileName") == null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Marks the export as running before the task starts; ExecuteProgressTask receives the
        /// export-status text, ExportToXML as the work, and the callback for completion.
        /// </summary>
        private void OnExportToXMLCommand(Action callback)
        {
            this.IsExportInProgress = true;
            this.ProgressViewModel.ExecuteProgressTask(
                                       InverterConfig.Resources.MainWindow.ExportParameterStatus,
                                       this.ExportToXML,
                                       callback);
        }

        /// <summary>
        /// The PDF counterpart of OnExportToXMLCommand, with the same ordering.
        /// </summary>
        private void OnExportToPDFCommand(Action callback)
        {
            this.IsExportInProgress = true;
            this.ProgressViewModel.ExecuteProgressTask(
                                        InverterConfig.Resources.MainWindow.ExportParameterStatus,
                                        this.ExportToPDF,
                                        callback);
        }

        /// <summary>
        /// Any exception from building or running the export is logged and turned into a false
        /// success flag, so it does not leave this method. The chosen folder is stored in the
        /// ExportParameterPath setting and saved only after Export returns.
        /// </summary>
        public void ExportToXML()
        {
            try
            {
                this.IsExportProgressVisible = true;

                string company = AssemblyInformation.CompanyName;
                string product = AssemblyInformation.ProductName;

                // The export file path uses the .xplst extension, matching the path
                // OnExportXmlFinished builds.
                var exportService = new ParameterExportService
                {
                    Device = this.Connection.Inverter,
                    ExportFilePath = Path.Combine(this.FileLocation, this.FileName + ".xplst"),
                    CategoryDefinitionFilePath = String.IsNullOrWhiteSpace(InverterConfig.Properties.Settings.Default.ParameterCategoryDefinitionFilePath) ? DEFAULT_CATEGORIES_DEFINITION_FILENAME : InverterConfig.Properties.Settings.Default.ParameterCategoryDefinitionFilePath
                };

                exportService.Export();

                InverterConfig.Properties.Settings.Default.ExportParameterPath = this.FileLocation;
                InverterConfig.Properties.Settings.Default.Save();

                this.exportToXMLSucces = true;
            }
            catch (Exception exception)
            {
                Log.Warn("ExportToXML: Error occurred", exception);
                this.exportToXMLSucces = false;
            }
        }

        /// <summary>
        /// Copies each progress value reported by the PDF exporter into ExportProgress.
        /// </summary>
        private void OnExportProgressChanged(object sender, Galaxy.ImportExport.ProgressChangedEventArgs e)
        {
            this.ExportProgress = e.Value;
        }

        private void RequestBrowseDialog()
        {
            this.requestService.LaunchRequest("RequestBrowseDialog");
        }

        /// <summary>
        /// Subscribes the progress handler before writing so the bar follows the PDF export. The
        /// token passed is a default CancellationToken, which cannot be cancelled, and any
        /// exception is logged and recorded as a false success flag.
        /// </summary>
        public void ExportToPDF()
        {
            try
            {
                this.IsExportProgressVisible = true;
                CancellationToken cancellationToken = new CancellationToken();
                // The inverter is cast to IDevice for the exporter; the cast throws if it does not
                // implement that interface, and the catch below turns that into a failed export.
                IExportParameters parameterExporter = new Galaxy.ImportExport.ParameterExporter((IDevice)this.Connection.Inverter);

                parameterExporter.ProgressValueChanged += this.OnExportProgressChanged;
                parameterExporter.WriteToPdf(true, Path.Combine(this.FileLocation, this.FileName + ".pdf"), cancellationToken);

                InverterConfig.Properties.Settings.Default.ExportParameterPath = this.FileLocation;
                InverterConfig.Properties.Settings.Default.Save();
                this.exportToPDFSucces = true;
            }
            catch (Exception exception)
            {
                Log.Warn("ExportToPDF: Error occurred", exception);
                this.exportToPDFSucces = false;
            }
        }

        /// <summary>
        /// Shows an information-style box with the product name as caption, owned by this view
        /// model.
        /// </summary>
        private void ShowMessageBox(string message)
        {
            this.requestService.RequestMessageBox(
                                    new MessageBoxArguments(
                                    message,
                                    AssemblyInformation.ProductName,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk),
                                    this);
        }
    }
}
