/*
 * Shows a modal message box that mirrors the standard MessageBox.Show signature and adds an
 * old-hardware-version text. Show builds the window, lets the caller set its owner, and plays the
 * system sound for the icon. It then attaches a MessageBoxViewModel as DataContext and blocks in
 * ShowDialog until the view model holds a Result. The window event handlers depend on that view
 * model for its options and commands: they adjust the system menu, map Escape and closing to
 * commands, and open hyperlinks.
 */
using System;
using System.Diagnostics;
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using Galaxy.Extensions;
using InverterConfig.Helpers;
using Galaxy.Data;
using InverterConfig.Resources;
using MessageBoxUtils;

namespace InverterConfig.CustomMessageBoxes
{
    /// <summary>
    /// Old Version MessageBox
    /// </summary>
    public partial class OldVersionMessageBox : Window
    {
        /// <summary>
        /// One instance slot per thread, so Show calls on different UI threads do not overwrite
        /// each other's window.
        /// </summary>
        [ThreadStatic]
        private static OldVersionMessageBox _messageBoxWindow;
        private MessageBoxViewModel _viewModel;

        public OldVersionMessageBox()
        {
            InitializeComponent();          
            // Set before DataContext is assigned, so the window's own property holds the message
            // text filled in with the product name.
            OldHardwareVersionText =
                Messages.OldHardwareVersion.SafeFormat(AssemblyInformation.ProductName);
        }

        public string OldHardwareVersionText { get; set; }

        public static MessageBoxResult Show(Action<Window> setOwner, string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            // DefaultDesktopOnly and ServiceNotification are rejected by throwing.
            if ((options & MessageBoxOptions.DefaultDesktopOnly) == MessageBoxOptions.DefaultDesktopOnly)
                throw new NotImplementedException();
            if ((options & MessageBoxOptions.ServiceNotification) == MessageBoxOptions.ServiceNotification)
                throw new NotImplementedException();
            _messageBoxWindow = new OldVersionMessageBox();


            // The owner is set before ShowDialog, while the window is not yet shown.
            if (setOwner != null)
                setOwner(_messageBoxWindow);

            PlayMessageBeep(icon);
            // The view model must exist before ShowDialog, because OnSourceInitialized and the key
            // and close handlers read _viewModel.
            _messageBoxWindow._viewModel = new MessageBoxViewModel(_messageBoxWindow, caption, messageBoxText, button, icon,
                defaultResult, options);
            _messageBoxWindow.DataContext = _messageBoxWindow._viewModel;
            // Blocks until the window closes; the result is read only afterwards.
            _messageBoxWindow.ShowDialog();
            return _messageBoxWindow._viewModel.Result;
        }
        private static void PlayMessageBeep(MessageBoxImage icon)
        {
            // MessageBoxImage aliases share values (Error and Stop equal Hand, Warning equals
            // Exclamation, Information equals Asterisk), so each of these cases also covers its
            // aliases. None falls to the default Beep.
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    SystemSounds.Hand.Play();
                    return;
                case MessageBoxImage.Exclamation:
                    SystemSounds.Exclamation.Play();
                    return;
                case MessageBoxImage.Question:
                    SystemSounds.Question.Play();
                    return;
                case MessageBoxImage.Asterisk:
                    SystemSounds.Asterisk.Play();
                    return;
                default:
                    SystemSounds.Beep.Play();
                    break;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            WindowHelper.RemoveIcon(this);

            // Only RightAlign on its own changes the layout. RtlReading, either alone or combined
            // with RightAlign, leaves the window unchanged.
            switch (_viewModel.Options)
            {
                case MessageBoxOptions.RightAlign:
                    WindowHelper.SetRightAligned(this);
                    break;
                case MessageBoxOptions.None:
                    break;
                case MessageBoxOptions.RtlReading:
                    break;
                case MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading:
                    break;
            }
            //Finding Window handle in order to disable SystemMenu close button
            var helper = new SystemMenuHelper(this);
            // The close button is disabled only for YesNo, so the user has to answer Yes or No.
            if (_viewModel.ButtonOption == MessageBoxButton.YesNo)
            {
                helper.DisableCloseButton = true;
            }
            //Removing options : Restore, minimize and maximize items from window menu
            helper.RemoveResizeMenu = true;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape dismisses the box through the view model's EscapeCommand rather than
                // closing the window directly.
                _viewModel.EscapeCommand.Execute(null);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs after base.OnClosed, so the view model's close handling still happens when the
            // user closes the window from the system menu or the close button.
            _viewModel.CloseCommand.Execute(null);
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link target with the default handler for its URI. Marking the event
            // handled stops the hyperlink from also trying to navigate inside the window.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
