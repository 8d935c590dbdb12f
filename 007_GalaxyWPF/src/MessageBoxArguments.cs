using System.Windows;

namespace Galaxy.WPF
{
    /// <summary>
    /// Carries one message box from a view model to its window, and the answer back in
    /// <see cref="Result"/>.
    /// </summary>
    public class MessageBoxArguments
    {
        public MessageBoxArguments()
        {
        }

        /// <summary>
        /// The box's text, caption, buttons and icon, and the answer preselected for it.
        /// </summary>
        public MessageBoxArguments(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            this.Message = message;
            this.Caption = caption;
            this.Buttons = buttons;
            this.Icon = icon;
            this.DefaultResult = defaultResult;
        }

        public string Message { get; set; }

        public string Caption { get; set; }

        public MessageBoxButton Buttons { get; set; }

        public MessageBoxImage Icon { get; set; }

        /// <summary>
        /// The answer the box preselects.
        /// </summary>
        public MessageBoxResult DefaultResult { get; set; }

        /// <summary>
        /// The user's answer, set by the window that showed the box.
        /// </summary>
        public MessageBoxResult Result { get; set; }
    }
}
