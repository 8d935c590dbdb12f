namespace InverterConfig.UI.ParameterImport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using ComDLL.Device;
    using Galaxy.Data;
    using Galaxy.ImportExportV3;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.Services.Xml;
    using Galaxy.WPF;
    using InverterConfig.Resources;

    /// <summary>
    /// Reads a parameter file (.xplst) and writes the parameter groups the user keeps checked to
    /// the inverter.
    /// </summary>
    public class ImportViewModel : InverterConfigViewModelBase
    {
        private readonly IDevice device;
        private readonly PasswordService passwordService;
        private readonly object owner;
        private ParameterExportData importData;
        private string selectedImportFilePath;
        private bool isImportInProgress;
        private List<ImportGroup> parameterGroups = new List<ImportGroup>();

        /// <summary>
        /// The owner is the view model of the window that shows this one's messages.
        /// </summary>
        public ImportViewModel(IDevice device, PasswordService passwordService, object owner)
        {
            this.device = device;
            this.passwordService = passwordService;
            this.owner = owner;
        }

        public string SelectedImportFilePath
        {
            get { return this.selectedImportFilePath; }
            set
            {
                this.selectedImportFilePath = value;
                this.RaisePropertyChanged("SelectedImportFilePath");
            }
        }

        public bool IsImportInProgress
        {
            get { return this.isImportInProgress; }
            set
            {
                this.isImportInProgress = value;
                this.RaisePropertyChanged("IsImportInProgress");
            }
        }

        /// <summary>
        /// True once the selected file was read.
        /// </summary>
        public bool ImportFileSucceeded { get; private set; }

        /// <summary>
        /// True once parameters were written to the inverter.
        /// </summary>
        public bool ParametersSaved { get; private set; }

        /// <summary>
        /// The groups of the file read last, each with its check box.
        /// </summary>
        public List<ImportGroup> ParameterGroups
        {
            get { return this.parameterGroups; }
            private set
            {
                this.parameterGroups = value;
                this.RaisePropertyChanged("ParameterGroups");
            }
        }

        public bool AllChecked
        {
            get { return this.ParameterGroups.All(g => g.IsChecked); }
            set
            {
                this.ParameterGroups.ForEach(g => g.IsChecked = value);
                this.RaisePropertyChanged("AllChecked");
            }
        }

        public ICommand SaveToDeviceCommand
        {
            get { return new RelayCommand(param => this.SaveToDevice(), param => this.ImportFileSucceeded && !this.IsImportInProgress); }
        }

        /// <summary>
        /// Reads the selected file; runs on a worker thread.
        /// </summary>
        public void ImportParameters()
        {
            try
            {
                this.importData = (ParameterExportData)XmlService.DeserializeXmlFile(this.SelectedImportFilePath, typeof(ParameterExportData));
                this.ParameterGroups = this.importData.ParameterGroups.Select(g => new ImportGroup { GroupKey = g.GroupKey }).ToList();
                this.ImportFileSucceeded = true;
            }
            catch (Exception exception)
            {
                this.Log.Warn("ImportParameters: the file could not be read", exception);
                this.ImportFileSucceeded = false;
                this.requestService.RequestMessageBox(new MessageBoxArguments(ImportWindow.FileReadError, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this.owner);
            }
        }

        /// <summary>
        /// Writes the checked groups, after the password window when they need a higher level
        /// than the inverter grants now.
        /// </summary>
        private void SaveToDevice()
        {
            var selectedCategories = this.ParameterGroups.Where(g => g.IsChecked).Select(g => g.GroupKey).ToList();
            var neededLevel = this.importData.ParameterGroups.Where(g => selectedCategories.Contains(g.GroupKey))
                .SelectMany(g => g.Parameters).Select(p => (SRPasswordLevel)p.PasswordLevel).DefaultIfEmpty().Max();
            if (neededLevel > this.passwordService.GetActivePasswordLevel())
            {
                this.requestService.OpenWindow(WindowDescriptors.PasswordWindow, this.passwordService);
            }

            try
            {
                new ParameterImportService(this.device) { SelectedCategories = selectedCategories }.SaveToDevice(this.importData);
                this.ParametersSaved = true;
                this.requestService.RequestMessageBox(new MessageBoxArguments(Messages.SavedParametersMessageText, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Information), this.owner);
            }
            catch (Exception exception)
            {
                this.Log.Error("SaveToDevice: the parameters could not be written", exception);
                this.requestService.RequestMessageBox(new MessageBoxArguments(Messages.UnableToSaveParameters, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Error), this.owner);
            }
        }

        /// <summary>
        /// A parameter group of the file and whether it is imported.
        /// </summary>
        public class ImportGroup : GalaSoft.MvvmLight.ObservableObject
        {
            private bool isChecked;

            public string GroupKey { get; set; }

            public bool IsChecked
            {
                get { return this.isChecked; }
                set { this.Set(ref this.isChecked, value); }
            }
        }
    }
}
