using Galaxy.Services.PasswordsV3;
using InverterConfig.Core.Extensions;

namespace InverterConfig.Core.CountryCode
{
    /// <summary>
    /// Decides whether the country (grid code) of the connected device may be changed.
    /// </summary>
    public class CountryService
    {
        private readonly Connection connection;
        private readonly PasswordService passwordService;

        public CountryService(Connection connection, PasswordService passwordService)
        {
            this.connection = connection;
            this.passwordService = passwordService;
        }

        /// <summary>
        /// A device without a country may always get one; a set country may be changed from the
        /// service partner level on.
        /// </summary>
        public bool CheckIfCountryChangeAllowed()
        {
            return !connection.Inverter.IsCountryCodeSet() || passwordService.GetActivePasswordLevel() >= SRPasswordLevel.ServicePartner;
        }
    }
}
