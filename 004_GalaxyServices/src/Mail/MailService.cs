using Microsoft.Win32;

namespace Galaxy.Services.Mail
{
    public class MailService : IMailService
    {
        public MailApi MailApi { get; } = new MailApi();

        /// <summary>
        /// A default mail program is registered under Software\Clients\Mail, for the user or for
        /// the machine.
        /// </summary>
        public bool HasDefaultMailClient()
        {
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (RegistryKey key = root.OpenSubKey(@"Software\Clients\Mail"))
                {
                    if (!string.IsNullOrEmpty(key?.GetValue(string.Empty) as string))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
