namespace Galaxy.Services.PasswordsV3
{
    /// <summary>
    /// Password levels by the role that logs in with them.
    /// </summary>
    public static class PasswordLevel
    {
        public const SRPasswordLevel Installer = SRPasswordLevel.ServicePartner;
    }
}
