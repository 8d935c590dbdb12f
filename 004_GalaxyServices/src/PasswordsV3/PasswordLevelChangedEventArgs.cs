/*
 * Event data carrying the new level when PasswordService finds that the device's login level has
 * changed.
 */
using System;

namespace Galaxy.Services.PasswordsV3
{
    public class PasswordLevelChangedEventArgs : EventArgs
    {
        public PasswordLevelChangedEventArgs(SRPasswordLevel passwordLevel)
        {
            PasswordLevel = passwordLevel;
        }

        public SRPasswordLevel PasswordLevel { get; }
    }
}
