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
        /// Logs in with each stored password in its slot, then takes the level the device reached.
        /// </summary>
        public void SendPasswordToDevice()
        {
            for (int slot = 0; slot < SecurePassword.Length; slot++)
            {
                string password = new NetworkCredential(string.Empty, SecurePassword[slot]).Password;
                Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.Login {0}, \"{1}\"", slot, password);
            }

            SRPasswordLevel level = GetActivePasswordLevel();
            if (level != PasswordLevel)
            {
                PasswordLevel = level;
                PasswordLevelChanged?.Invoke(this, new PasswordLevelChangedEventArgs(level));
            }
        }
    }
}
