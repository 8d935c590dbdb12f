// Stand-in for the MessageBoxUtils helpers of custom message-box windows: the view model
// behind such a window.
using System;
using System.Windows;
using System.Windows.Input;

namespace MessageBoxUtils
{
    /// <summary>
    /// Holds what the box shows and the answer. ButtonCommand (parameter: the MessageBoxResult of
    /// the button, or its name) answers and closes the window.
    /// </summary>
    public class MessageBoxViewModel
    {
        private readonly Window owner;

        public MessageBoxViewModel(Window owner, string caption, string message, MessageBoxButton buttonOption, MessageBoxImage image,
            MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            this.owner = owner;
            Caption = caption;
            Message = message;
            ButtonOption = buttonOption;
            Options = options;
            ButtonCommand = new Command(parameter =>
            {
                Result = (MessageBoxResult)Enum.Parse(typeof(MessageBoxResult), parameter.ToString());
                owner.Close();
            });
            EscapeCommand = new Command(parameter =>
            {
                if (ButtonOption != MessageBoxButton.YesNo)
                {
                    Result = CancelResult;
                    owner.Close();
                }
            });
            CloseCommand = new Command(parameter =>
            {
                if (Result == MessageBoxResult.None && ButtonOption != MessageBoxButton.YesNo)
                {
                    Result = CancelResult;
                }
            });
        }

        public string Caption { get; }

        public string Message { get; }

        public MessageBoxButton ButtonOption { get; }

        public MessageBoxOptions Options { get; }

        public MessageBoxResult Result { get; set; }

        public ICommand ButtonCommand { get; }

        /// <summary>
        /// Escape answers Cancel (OK for a box with only OK) and closes; a Yes/No box must be
        /// answered.
        /// </summary>
        public ICommand EscapeCommand { get; }

        /// <summary>
        /// Run once the window is closed: a box closed without an answer gives Cancel (OK for a
        /// box with only OK).
        /// </summary>
        public ICommand CloseCommand { get; }

        private MessageBoxResult CancelResult => ButtonOption == MessageBoxButton.OK ? MessageBoxResult.OK : MessageBoxResult.Cancel;

        private class Command : ICommand
        {
            private readonly Action<object> execute;

            public Command(Action<object> execute)
            {
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => execute(parameter);
        }
    }
}
