using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Galaxy.Extensions;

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

            foreach (var passwordBox in new[] { passwordPart1, passwordPart2, passwordPart3, passwordPart4 })
            {
                passwordLinker.Nodes.AddLast(passwordBox);
            }

            Loaded += (sender, e) => passwordPart1.Focus();
        }

        /// <summary>
        /// A dash ends the part: focus moves on to the next box.
        /// </summary>
        private void PasswordBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text == "-")
            {
                passwordLinker.FocusNext((PasswordBox)sender);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Backspace in an empty box goes back to the end of the previous one.
        /// </summary>
        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            if (e.Key == Key.Back && passwordBox.Password.Length == 0)
            {
                passwordLinker.FocusPrevious(passwordBox);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A whole password pasted is split at its dashes over the boxes.
        /// </summary>
        private void PasswordBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            var text = e.DataObject.GetData(DataFormats.UnicodeText) as string;
            if (text != null && text.Contains("-"))
            {
                passwordLinker.AssignFullPassword(text.Trim().Split('-'));
                e.CancelCommand();
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            var parts = passwordLinker.Nodes.Select(p => p.Password).Where(p => p.Length > 0);
            if (((PasswordWindowViewModel)DataContext).SendPassword(string.Join("-", parts).ToSecureString()))
            {
                DialogResult = true;
            }
        }
    }
}
