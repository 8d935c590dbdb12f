using System.Windows.Input;
using Galaxy.WPF;
using InverterConfig.Core.Extensions;

namespace InverterConfig.UI.UpdateSettings
{
    /// <summary>
    /// Defines ViewModel for <see cref="UpdateSettingsWindow"/>.
    /// </summary>
    public class UpdateSettingsWindowViewModel : InverterConfigViewModelBase
    {
        private bool disableUpdateCheck;
        private ICommand saveCommand;

        /// <summary>
        /// Gets or sets whether or not the application should check for a newer version.
        /// </summary>
        public bool DisableUpdateCheck
        {
            get { return disableUpdateCheck; }
            set
            {
                this.disableUpdateCheck = value;
                this.RaisePropertyChanged("DisableUpdateCheck");
            }
        }

        /// <summary>
        /// Gets the command that is executed to save the current configuration.
        /// </summary>
        public ICommand SaveCommand
        {
            // The command is created on first read and reused afterwards; its parameter is
            // ignored.
            get { return this.saveCommand ?? (this.saveCommand = new RelayCommand(param => this.SaveCommandExecute())); }
        }

        /// <summary>
        /// Executres logic for <see cref="SaveCommand"/>.
        /// </summary>
        protected void SaveCommandExecute()
        {
            // The flag is persisted at once. The window closes only after Save returns, so an
            // exception from Save leaves it open.
            Properties.Settings.Default.DisableUpdateCheck = this.DisableUpdateCheck;
            Properties.Settings.Default.Save();

            CancelCommand.Execute(null);
        }

        /// <summary>
        /// Initializes the view and its ViewModel.
        /// </summary>
        /// <param name="args"></param>
        public override void SetUp(object[] args)
        {
            // The checkbox starts from the stored value rather than the field default.
            this.DisableUpdateCheck = Properties.Settings.Default.DisableUpdateCheck;
        }
    }
}
