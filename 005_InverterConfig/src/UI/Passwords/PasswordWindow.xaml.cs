using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InverterConfig.UI.Passwords
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : InverterConfigWindowBase
    {
        private readonly PasswordLinker passwordLinker = new PasswordLinker();

        public PasswordWindow()
        {
            InitializeComponent();

            // Slot order of PasswordService.SecurePassword.
            foreach (var passwordBox in new[] { customerPassword, servicePartnerPassword, internPassword, developmentPassword })
            {
                passwordLinker.Nodes.AddLast(passwordBox);
            }

            Loaded += (sender, e) => customerPassword.Focus();
        }

        /// <summary>
        /// Tab-like keys: Down goes to the next box, Up and Backspace in an empty box to the previous one.
        /// </summary>
        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            if (e.Key == Key.Down)
            {
                passwordLinker.FocusNext(passwordBox);
                e.Handled = true;
            }
            else if (e.Key == Key.Up || (e.Key == Key.Back && passwordBox.Password.Length == 0))
            {
                passwordLinker.FocusPrevious(passwordBox);
                e.Handled = true;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (PasswordWindowViewModel)DataContext;
            var passwords = new[] { customerPassword.SecurePassword, servicePartnerPassword.SecurePassword, internPassword.SecurePassword, developmentPassword.SecurePassword };
            if (viewModel.SendPasswords(passwords))
            {
                DialogResult = true;
            }
        }
    }
}
