using System;
using System.Windows.Input;

namespace Galaxy.WPF
{
    /// <summary>
    /// Command that runs a delegate. CanExecute is asked again whenever WPF requeries commands.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        private readonly Predicate<object> canExecute;

        /// <summary>
        /// Runs execute with the command parameter; canExecute, when given, decides whether it may run.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// True when no predicate was given.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
