// Stand-in for the MessageBoxUtils helpers of custom message-box windows: the window menu.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace MessageBoxUtils
{
    /// <summary>
    /// Changes the window menu (and so the title-bar buttons) of a window that has its handle.
    /// </summary>
    public class SystemMenuHelper
    {
        private const int SC_SIZE = 0xF000, SC_MINIMIZE = 0xF020, SC_MAXIMIZE = 0xF030, SC_CLOSE = 0xF060, SC_RESTORE = 0xF120;
        private const int MF_BYCOMMAND = 0x0000, MF_ENABLED = 0x0000, MF_GRAYED = 0x0001;

        private readonly IntPtr menu;
        private bool disableCloseButton;
        private bool removeResizeMenu;

        public SystemMenuHelper(Window window)
        {
            menu = GetSystemMenu(new WindowInteropHelper(window).Handle, false);
        }

        /// <summary>
        /// Greys out Close, which also disables the title-bar close button and Alt+F4.
        /// </summary>
        public bool DisableCloseButton
        {
            get { return disableCloseButton; }
            set
            {
                disableCloseButton = value;
                EnableMenuItem(menu, SC_CLOSE, MF_BYCOMMAND | (value ? MF_GRAYED : MF_ENABLED));
            }
        }

        /// <summary>
        /// Removes Restore, Size, Minimize and Maximize from the menu.
        /// </summary>
        public bool RemoveResizeMenu
        {
            get { return removeResizeMenu; }
            set
            {
                removeResizeMenu = value;
                if (value)
                {
                    foreach (int item in new[] { SC_RESTORE, SC_SIZE, SC_MINIMIZE, SC_MAXIMIZE })
                    {
                        DeleteMenu(menu, item, MF_BYCOMMAND);
                    }
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, bool revert);

        [DllImport("user32.dll")]
        private static extern int EnableMenuItem(IntPtr menu, int item, int flags);

        [DllImport("user32.dll")]
        private static extern bool DeleteMenu(IntPtr menu, int position, int flags);
    }
}
