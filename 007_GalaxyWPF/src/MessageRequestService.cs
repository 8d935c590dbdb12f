using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;

namespace Galaxy.WPF
{
    /// <summary>
    /// The view models' gateway to the windows: opens dialogs, asks for message boxes and window
    /// closes, and broadcasts notifications through the MVVM Light default Messenger.
    /// </summary>
    public class MessageRequestService
    {
        /// <summary>
        /// Creates the window of the descriptor, hands args to its view model and shows it modally,
        /// owned by the active visible window. Call on the UI thread.
        /// </summary>
        /// <returns>The window's DialogResult.</returns>
        public bool? OpenWindow(WindowDescriptor descriptor, params object[] args)
        {
            var window = WindowLauncher.CreateWindow(descriptor, args);

            // A hidden window cannot own a dialog, so the main window hidden during connect is skipped.
            var owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w.IsVisible);
            if (owner != null)
            {
                window.Owner = owner;
            }

            return window.ShowDialog();
        }

        /// <summary>
        /// Asks the window whose DataContext is the sender to show a message box; without a
        /// sender the main window shows it. Returns once the box is answered, with the answer in
        /// args.Result. Any thread may call it.
        /// </summary>
        public void RequestMessageBox(MessageBoxArguments args, object sender = null)
        {
            Messenger.Default.Send(new NotificationMessage<MessageBoxArguments>(sender, args, "RequestMessageBox"));
        }

        /// <summary>
        /// Asks for a message box not tied to a sender window; the main window shows it.
        /// </summary>
        public void RequestUntypedMessageBox(MessageBoxArguments args)
        {
            this.RequestMessageBox(args);
        }

        /// <summary>
        /// Closes the window whose DataContext is the view model.
        /// </summary>
        public void RequestCloseWindow(object viewModel)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var window = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.DataContext == viewModel);
                if (window != null)
                {
                    window.Close();
                }
            });
        }

        /// <summary>
        /// Sends the named notification with its content to every registered window and view
        /// model, as NotificationMessage&lt;object[]&gt;.
        /// </summary>
        public void LaunchRequest(string notification, params object[] content)
        {
            Messenger.Default.Send(new NotificationMessage<object[]>(content, notification));
        }
    }
}
