using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using InverterConfig.Properties;

namespace InverterConfig.Helpers
{
    /// <summary>
    /// The languages of the user interface and the one in use.
    /// </summary>
    public static class LanguageManager
    {
        private const string NeutralLanguage = "en-US";

        /// <summary>
        /// English, whose texts are built in, and every culture with a satellite assembly beside
        /// the program.
        /// </summary>
        public static IEnumerable<CultureInfo> AllLanguages
        {
            get
            {
                var satelliteDirectories = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory)
                    .Where(d => File.Exists(Path.Combine(d, "InverterConfig.resources.dll")))
                    .Select(Path.GetFileName)
                    .Where(name => CultureInfo.GetCultures(CultureTypes.AllCultures).Any(c => c.Name == name && name != NeutralLanguage));
                return new[] { NeutralLanguage }.Concat(satelliteDirectories).Select(name => new CultureInfo(name)).ToList();
            }
        }

        /// <summary>
        /// On the first start (no language saved yet) takes the system's language when the
        /// program has it; then uses the saved language.
        /// </summary>
        public static void IdentifyFirstUseLanguage()
        {
            var settings = Settings.Default;
            var currentLanguage = settings.CurrentLanguage;
            if (settings.PropertyValues["CurrentLanguage"].UsingDefaultValue)
            {
                var systemLanguage = AllLanguages.FirstOrDefault(c => c.Name == CultureInfo.CurrentUICulture.Name || c.Name == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
                settings.CurrentLanguage = systemLanguage?.Name ?? currentLanguage;
                settings.Save();
            }

            UseLanguage(settings.CurrentLanguage);
        }

        /// <summary>
        /// Sets the culture of the calling thread, for texts and for formats.
        /// </summary>
        public static void UseLanguage(string culture)
        {
            var cultureInfo = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
    }
}
