// CONTRACT SURFACE (placeholder bodies), to be implemented by issue 4.
using System;
using System.Security;
using ComDLL.Device;

namespace Galaxy.Services.PasswordsV3
{
    public class PasswordService
    {
        public event EventHandler<PasswordLevelChangedEventArgs> PasswordLevelChanged;
        public IDevice Inverter { get; set; }
        public SecureString[] SecurePassword { get; set; }
        public SRPasswordLevel PasswordLevel { get; private set; }
        public SRPasswordLevel GetActivePasswordLevel() => throw new NotImplementedException();
        public void SendPasswordToDevice() => throw new NotImplementedException();
    }

    public class PasswordLevelChangedEventArgs : EventArgs
    {
    }
}
