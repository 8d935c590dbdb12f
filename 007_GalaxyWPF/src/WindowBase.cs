using System;
using System.Reflection;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using log4net;

namespace Galaxy.WPF
{
    /// <summary>
    /// Base class of the windows. It receives the notifications and message-box requests sent
    /// through the MVVM Light default Messenger, and when it closes it unregisters and cleans up
    /// its view model.
    /// </summary>
    public class WindowBase : Window
    {
        /// <summary>
        /// Logger shared by all windows.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(WindowBase));

        /// <summary>
        /// Registers the window's notification handlers.
        /// </summary>
        public WindowBase()
        {
            this.RegisterNotificationHandlers();
        }

        /// <summary>
        /// Registers <see cref="MessageBoxHandler"/> and, unless a derived window overrides this
        /// method to register its own, <see cref="NotificationMessageHandler"/>, so that no
        /// notification arrives twice.
        /// </summary>
        protected virtual void RegisterNotificationHandlers()
        {
            Messenger.Default.Register<NotificationMessage<MessageBoxArguments>>(this, this.MessageBoxHandler);

            var register = this.GetType().GetMethod(nameof(this.RegisterNotificationHandlers), BindingFlags.Instance | BindingFlags.NonPublic);
            if (register.DeclaringType == typeof(WindowBase))
            {
                Messenger.Default.Register<NotificationMessage<object[]>>(this, this.NotificationMessageHandler);
            }
        }

        /// <summary>
        /// Removes every registration of this window from the Messenger.
        /// </summary>
        protected virtual void UnregisterNotificationHandlers()
        {
            Messenger.Default.Unregister(this);
        }

        /// <summary>
        /// Receives every notification sent with <see cref="MessageRequestService.LaunchRequest"/>;
        /// windows override it for the ones they handle.
        /// </summary>
        protected virtual void NotificationMessageHandler(NotificationMessage<object[]> message)
        {
        }

        /// <summary>
        /// Shows the requested message box when this window's view model sent it.
        /// </summary>
        protected virtual void MessageBoxHandler(NotificationMessage<MessageBoxArguments> message)
        {
            // DataContext may only be read on the window's thread; the request may come from a worker.
            this.Dispatcher.Invoke(() =>
            {
                if (message.Sender != null && message.Sender == this.DataContext)
                {
                    this.DisplayMessageBox(message.Content);
                }
            });
        }

        /// <summary>
        /// Shows the message box on the window's thread, blocking the caller until it is answered,
        /// and stores the answer in args.Result.
        /// </summary>
        protected void DisplayMessageBox(MessageBoxArguments args)
        {
            this.Dispatcher.Invoke(() => args.Result = this.ShowMessageBox(args));
        }

        /// <summary>
        /// Shows a modal message box owned by this window. Call on the window's thread.
        /// </summary>
        protected MessageBoxResult ShowMessageBox(MessageBoxArguments args)
        {
            return MessageBox.Show(this, args.Message, args.Caption, args.Buttons, args.Icon, args.DefaultResult);
        }

        /// <summary>
        /// Unregisters the window and calls its view model's Cleanup.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            this.UnregisterNotificationHandlers();
            (this.DataContext as ViewModelBase)?.Cleanup();
        }
    }
}
