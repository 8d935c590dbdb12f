namespace InverterConfig.UI.Passwords
{
    using System.Linq;
    using System.Security;
    using System.Windows;
    using Galaxy.Data;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.WPF;

    /// <summary>
    /// Takes the passwords of the four levels (customer, service partner, intern, development)
    /// and logs in with them on the inverter.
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
        /// Stores the passwords, one per level (an empty one leaves its level out), and sends them
        /// to the inverter. False, after a message, when the inverter accepted none.
        /// </summary>
        public bool SendPasswords(SecureString[] passwords)
        {
            this.passwordService.SecurePassword = passwords.Select(p => p.Length > 0 ? p : null).ToArray();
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
