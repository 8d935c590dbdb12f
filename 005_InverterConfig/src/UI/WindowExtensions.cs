using System.Windows;
using System.Linq;

namespace InverterConfig.UI
{
    public static class WindowExtensions
    {
        public static bool IsWindowAlreadyClosed(this Window window)
        {
            // With no running Application nothing can be checked, so the window is reported as
            // still open.
            if (Application.Current == null)
            {
                return false;
            }

            return Application.Current.Windows.OfType<Window>().Contains(window) == false;
        }
    }
}
