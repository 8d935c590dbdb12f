using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Linq;

namespace InverterConfig.UI
{
    public static class WindowExtensions
    {
        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int value);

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

        /// <summary>
        /// Greys out the maximize button. Needs the window handle, so call it from SourceInitialized on.
        /// </summary>
        public static void DisableMaximizeButton(this Window window)
        {
            RemoveStyle(window, WS_MAXIMIZEBOX);
        }

        /// <summary>
        /// Removes the minimize and maximize buttons. Needs the window handle, so call it from SourceInitialized on.
        /// </summary>
        public static void HideMinimizeAndMaximizeButtons(this Window window)
        {
            RemoveStyle(window, WS_MAXIMIZEBOX | WS_MINIMIZEBOX);
        }

        private static void RemoveStyle(Window window, int style)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~style);
        }
    }
}
