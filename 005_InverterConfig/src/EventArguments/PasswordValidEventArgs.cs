using System;

namespace InverterConfig.EventArguments
{
    public class PasswordValidEventArgs : EventArgs
    {
        public bool IsValid { get; private set; }

        /// <summary>
        /// Set only here and cannot change afterwards.
        /// </summary>
        public PasswordValidEventArgs(bool isValid)
        {
            IsValid = isValid;
        }
    }
}
