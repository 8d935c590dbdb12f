/*
 * Drives the parameter export window through its ParameterExportViewModel data context. It listens
 * on the MvvmLight default messenger for the view model's browse request and answers it with a
 * folder dialog. It hides the minimize and maximize buttons once the native window source exists,
 * and blocks closing while an export is marked in progress.
 */
namespace InverterConfig.UI.ParameterExport
{
    using System.ComponentModel;
    using System.Windows;

    using Galaxy.WPF;

    using GalaSoft.MvvmLight.Messaging;

    using InverterConfig.Helpers;
    using Galaxy.Data;
    using InverterConfig.Resources;

    public partial class ParameterExportWindow : InverterConfigWindowBase
    {
        public ParameterExportWindow()
        {
            this.InitializeComponent();
            this.SourceInitialized += this.WindowSourceInitializedHandler;
        }

        /// <summary>
        /// Registration is paired with the unregister override below, so the default messenger
        /// stops calling this window when handlers are released.
        /// </summary>
        protected override void RegisterNotificationHandlers()
        {
            base.RegisterNotificationHandlers();

            Messenger.Default.Register<NotificationMessage<object[]>>(this, this.NotificationMessageHandler);
        }

        protected override void UnregisterNotificationHandlers()
        {
            base.UnregisterNotificationHandlers();

            Messenger.Default.Unregister<NotificationMessage<object[]>>(this, this.NotificationMessageHandler);
        }

        private void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
            switch (message.Notification)
            {
                // The same request name that the view model's BrowseCommand passes to
                // LaunchRequest; other notifications are ignored.
                case "RequestBrowseDialog":
                {
                    this.OpenBrowseFileDialog();
                    break;
                }
            }
        }

        private void WindowSourceInitializedHandler(object sender, System.EventArgs e)
        {
            this.HideMinimizeAndMaximizeButtons();
        }

        /// <summary>
        /// The dialog opens at the current FileLocation; only an OK result writes the chosen folder
        /// back, and cancelling leaves it unchanged.
        /// </summary>
        private void OpenBrowseFileDialog()
        {
            ParameterExportViewModel viewModel = this.DataContext as ParameterExportViewModel;

            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = viewModel.FileLocation;

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                viewModel.FileLocation = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// While connected, the close is refused with a warning. Without a connection, the
        /// in-progress and busy flags are cleared but this close is still cancelled, so a second
        /// close attempt finds no export in progress and goes through.
        /// </summary>
        private void ParameterExportWindowClosing(object sender, CancelEventArgs e)
        {
            ParameterExportViewModel viewModel = this.DataContext as ParameterExportViewModel;

            if (viewModel.IsExportInProgress)
            {
                if (viewModel.Connection.IsApplicationConnectedToInverter)
                {
                    this.DisplayMessageBox(
                            new MessageBoxArguments(
                                InverterConfig.Resources.ParameterExportWindow.ExportNotFinishedMessage,
                                AssemblyInformation.ProductName,
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning));
                    e.Cancel = true;
                }
                else
                {
                    viewModel.Busy = false;
                    viewModel.IsExportInProgress = false;

                    e.Cancel = true;
                }
            }
        }
    }
}
