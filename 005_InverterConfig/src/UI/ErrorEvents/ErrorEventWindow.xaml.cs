/*
 * Drives the error-memory window from its ErrorEventWindowViewModel. On Loaded it runs the view
 * model's fetch command. It answers the LaunchXmlFileChooser notification, which the view model
 * raises through its request service, by showing a save dialog and then running the view model's
 * export command. Both paths rely on DataContext already being an ErrorEventWindowViewModel. The
 * window also disables maximize once its handle exists and sorts the grid by real timestamps.
 */
using DevExpress.Xpf.Grid;
using Galaxy.Extensions;
using Galaxy.WPF;
using InverterConfig.Helpers;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using System.IO;

namespace InverterConfig.UI.ErrorEvents
{
    /// <summary>
    /// Interaction logic for ErrorEventWindow.xaml
    /// </summary>
    public partial class ErrorEventWindow : InverterConfigWindowBase
    {
        #region Constructors

        public ErrorEventWindow()
        {
            InitializeComponent();

            SourceInitialized += OnWindowSourceInitialized;
            Loaded += OnWindowLoaded;
        }

        #endregion Constructors

        protected override void RegisterNotificationHandlers()
        {
            base.RegisterNotificationHandlers();

            // Listens for object-array notifications on the default messenger; the Unregister
            // below must pass the same recipient and handler or the window stays subscribed.
            Messenger.Default.Register<NotificationMessage<object[]>>(this, NotificationMessageHandler);
        }

        protected override void UnregisterNotificationHandlers()
        {
            base.UnregisterNotificationHandlers();

            Messenger.Default.Unregister<NotificationMessage<object[]>>(this, NotificationMessageHandler);
        }

        protected override void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
            switch (message.Notification)
            {
                // Any other notification string is ignored by this window.
                case NotificationMessages.LaunchXmlFileChooser:
                    XmlFileChooserRequested();
                    break;
            }
        }

        private void XmlFileChooserRequested()
        {
            // The suggested name embeds the current local time, e.g. a save at 14:05:09 gives a
            // name ending in _14-05-09.xml.
            var saver = new SaveFileDialog {
                                               ValidateNames = true,
                                               FileName =
                                                   "ErrorMemory-{0:yyyy-MM-dd_HH-mm-ss}.xml".SafeFormat(
                                                       DateTime.Now),
                                               InitialDirectory = PathsManager.GetErrorEventFileDirectory(),
                                               AddExtension = true,
                                               Filter =
                                                   InverterConfig.Resources.Default.XmlFiles + "|*.xml|" +
                                                   InverterConfig.Resources.Default.TextDocuments + "|*.txt|" +
                                                   InverterConfig.Resources.Default.AllFiles + "|*.*",
                                               FilterIndex = 0
                                           };

            bool? result = saver.ShowDialog(this);
            // ShowDialog returns a nullable bool, and only an explicit true continues, so
            // cancelling or closing the dialog exports nothing.
            if (result == true)
            {
                // Remembers the chosen folder for the next dialog. ExportFileName must be set
                // before the command runs, because ExportXml writes to whatever path it holds.
                PathsManager.SetErrorEventFielDirectory(Directory.GetParent(saver.FileName).FullName);
                var vm = (DataContext as ErrorEventWindowViewModel);                
                vm.ExportFileName = saver.FileName;
                vm.ExportXmlCommand.Execute(null);
            }
        }

        #region Event Handlers

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            var vm = (DataContext as ErrorEventWindowViewModel);
            vm.GetErrorEventsFromInverterCommand.Execute(null);
        }

        private void OnWindowSourceInitialized(object sender, EventArgs e)
        {
            this.DisableMaximizeButton();
        }

        /// <summary>
        /// Orders rows by their Timestamp values rather than by displayed text, finding each row by
        /// its list source index. This requires the grid's ItemsSource to be an IList of
        /// ErrorEventViewModel. Handled makes the grid use this result.
        /// </summary>
        private void grid_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            var list1 = ((DataControlBase)this.grid).ItemsSource as System.Collections.Generic.IList<ErrorEventViewModel>;
            DateTime valueFirst = list1[e.ListSourceRowIndex1].Timestamp;
            DateTime valueSecond = list1[e.ListSourceRowIndex2].Timestamp;
            
            e.Result = Comparer<DateTime>.Default.Compare(valueFirst, valueSecond);
            e.Handled = true;
        }

        #endregion Event Handlers
    }
}
