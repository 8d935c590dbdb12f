using System.Reflection;
using System.Windows.Controls;

namespace InverterConfig.UI
{
    public static class PasswordBoxExtensions
    {
        /// <summary>
        /// Selects length characters from start; PasswordBox offers no public way to place the caret.
        /// </summary>
        public static void SetSelection(this PasswordBox passwordBox, int start, int length)
        {
            passwordBox.GetType().GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(passwordBox, new object[] { start, length });
        }
    }
}
