using System;
using System.Windows;

namespace InverterConfig.CustomMessageBoxes
{
    /// <summary>
    /// The old-version box without the question whether to return to the connect window, for
    /// inverters met in the connect window itself.
    /// </summary>
    public static class OldVersionMessageBoxNoReconnect
    {
        public static MessageBoxResult Show(Action<Window> setOwner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return OldVersionMessageBox.Show(setOwner, messageBoxText, caption, button, icon, MessageBoxResult.OK, MessageBoxOptions.None);
        }
    }
}
