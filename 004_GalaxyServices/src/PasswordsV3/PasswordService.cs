using System;
using System.Globalization;
using System.Net;
using System.Security;
using ComDLL.Device;

namespace Galaxy.Services.PasswordsV3
{
    /// <summary>
    /// Holds the entered passwords and logs in with them on the inverter. Slot 0..3 of
    /// SecurePassword belongs to Customer, ServicePartner, Intern and Development.
    /// </summary>
    public class PasswordService
    {
        public event EventHandler<PasswordLevelChangedEventArgs> PasswordLevelChanged;

        public Device Inverter { get; set; }

        public SecureString[] SecurePassword { get; set; }

        /// <summary>
        /// The level the last SendPasswordToDevice reached.
        /// </summary>
        public SRPasswordLevel PasswordLevel { get; private set; }

        /// <summary>
        /// The level currently unlocked on the device.
        /// </summary>
        public SRPasswordLevel GetActivePasswordLevel()
        {
            string level = Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetLoginLevel");
            return (SRPasswordLevel)int.Parse(level.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Logs in with the stored passwords from the highest slot down and stops at the first one
        /// the device accepts, so the highest level they reach stays active. When none is
        /// accepted, the device is left at the lowest level.
        /// </summary>
        public void SendPasswordToDevice()
        {
            SRPasswordLevel level = SRPasswordLevel.All;
            for (int slot = (SecurePassword?.Length ?? 0) - 1; slot >= 0 && level == SRPasswordLevel.All; slot--)
            {
                if (SecurePassword[slot] != null)
                {
                    string password = new NetworkCredential(string.Empty, SecurePassword[slot]).Password;
                    Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.Login {0}, \"{1}\"", slot, password);
                    level = GetActivePasswordLevel();
                }
            }

            if (level != PasswordLevel)
            {
                PasswordLevel = level;
                PasswordLevelChanged?.Invoke(this, new PasswordLevelChangedEventArgs(level));
            }
        }
    }
}
