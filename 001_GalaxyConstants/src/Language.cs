/*
 * Gives each language, named in its own tongue, a fixed integer code.
 */
namespace Galaxy.Constants
{
    public enum Language
    {
        English = 9,
        Deutsch = 7,
        Español = 10,
        Italiano = 16,
        Français = 12,
        Čeština = 5,
        Eλληνικά = 8,
        日本語 = 17,
    }
}
