namespace InverterConfig.UI.Passwords
{
    using System.Security;
    using System.Windows;
    using Galaxy.Data;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.WPF;

    /// <summary>
    /// Logs in on the inverter with the entered password. The password goes into all four level
    /// slots (customer, service partner, intern, development), so the inverter grants the level
    /// it belongs to.
    /// </summary>
    public class PasswordWindowViewModel : InverterConfigViewModelBase
    {
        private PasswordService passwordService;

        /// <summary>
        /// args[0] must be the PasswordService.
        /// </summary>
        public override void SetUp(object[] args)
        {
            this.passwordService = (PasswordService)args[0];
        }

        /// <summary>
        /// Stores the password and sends it to the inverter. False, after a message, when the
        /// inverter did not accept it.
        /// </summary>
        public bool SendPassword(SecureString password)
        {
            this.passwordService.SecurePassword = new[] { password, password, password, password };
            this.passwordService.SendPasswordToDevice();

            if (this.passwordService.PasswordLevel == SRPasswordLevel.All)
            {
                this.requestService.RequestMessageBox(
                    new MessageBoxArguments(InverterConfig.Resources.PasswordWindow.PasswordNotAccepted, AssemblyInformation.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning), this);
                return false;
            }

            return true;
        }
    }
}
