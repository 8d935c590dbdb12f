/*
 * Bundles the connection, password service, reboot service and updater as settable properties;
 * App.OnStartup fills it with the same instances it gives the main window.
 */
namespace InverterConfig
{
    using Galaxy.Services.PasswordsV3;

    using InverterConfig.Core;
    using InverterConfig.Core.Reboot;

    public class WindowFactory
    {
        public Connection Connection { get; set; }

        public PasswordService PasswordService { get; set; }

        public RebootService RebootService { get; set; }

        public ApplicationUpdater ApplicationUpdater { get; set; }
    }
}
