/*
 * Lets the user pick one .xplst parameter file and imports it through the window's view model
 * without blocking the UI. The browse handler shows the file dialog and hands the chosen path to
 * the nested import view model. It then runs the import on a worker thread and finishes on the UI
 * thread, where it clears the busy flag, checks all entries, resizes the table columns and
 * remembers the file if the import succeeded. When the window closes, the view model's refresh
 * flag becomes the dialog result, so the caller can tell whether parameters must be reloaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Threading.Tasks;
using System.Threading;
using System.Globalization;
using InverterConfig.Helpers;

namespace InverterConfig.UI.ParameterImport
{
    /// <summary>
    /// Interaction logic for ParameterImportWindow.xaml
    /// </summary>
    public partial class ParameterImportWindow : InverterConfigWindowBase
    {
        private const string ImportFileExtension = ".xplst";

        public ParameterImportWindow()
        {
            InitializeComponent();
        }

        private void ParameterImportWindowClosing(object sender, CancelEventArgs e)
        {
            var viewModel = DataContext as ParameterImportWindowViewModel;
            // Setting DialogResult here makes the value the return of the caller's ShowDialog.
            DialogResult = viewModel.RefreshParametersNeeded;
        }

        /// <summary>
        /// Execute browse button.Ask the user to specify the file path for import.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = ImportFileExtension;
            // Yields a filter of the form "label|*.xplst", so only files with the import extension
            // are listed.
            dlg.Filter = string.Format("{0}|*{1}", InverterConfig.Resources.ParameterImportWindow.ParametersImportFiles, ImportFileExtension);
            dlg.FilterIndex = 0;
            dlg.FileName = string.Empty; // Default file name
            dlg.InitialDirectory = PathsManager.GetImportParametersFileDirectory();
            dlg.ValidateNames = true;
            dlg.Multiselect = false;

            var result = dlg.ShowDialog();
            if (result == true)
            {
                var viewModel = (DataContext as ParameterImportWindowViewModel).ImportViewModel;
                if (viewModel != null)
                {
                    viewModel.SelectedImportFilePath = dlg.FileName;
                    // The busy flag is raised before the worker starts and is cleared only in the
                    // continuation below.
                    viewModel.IsImportInProgress = true;

                    //Async part
                    Task.Factory.StartNew(() =>
                    {
                        // The worker thread would otherwise run under its own default culture, so
                        // messages and formatting produced during import would ignore the selected
                        // language.
                        Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.CurrentLanguage);
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.CurrentLanguage);
                        viewModel.ImportParameters();
                    }).ContinueWith((r) =>
                    {
                        viewModel.IsImportInProgress = false;
                        viewModel.AllChecked = true;
                        tableParameterGroups.BestFitColumns();
                        // Only successful imports update the remembered location.
                        if (viewModel.ImportFileSucceeded)
                        {
                            SetLastImportedFilePath(dlg.FileName);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
        }

        /// <summary>
        /// Sets the last imported file path.
        /// </summary>
        /// <param name="newFilePath">The new file path.</param>
        private void SetLastImportedFilePath(string newFilePath)
        {
            if (string.IsNullOrEmpty(newFilePath)) { return; }

            // A path that no longer exists is not stored.
            if (System.IO.File.Exists(newFilePath))
            {
                Properties.Settings.Default.DefaultImportParameterFileLocation = newFilePath;
                // A failed save is logged rather than thrown, so it cannot disturb a finished
                // import.
                try
                {
                    Properties.Settings.Default.Save();
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("Cannot save settings in ParameterImportWindow. {0}", e));
                }
            }
        }
    }
}
