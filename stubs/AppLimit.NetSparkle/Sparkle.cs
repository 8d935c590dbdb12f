// Stand-in for AppLimit.NetSparkle: checks an appcast (an RSS feed whose items carry an
// enclosure with the version and the download link) for a newer version of the program.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml;

namespace AppLimit.NetSparkle
{
    public class Sparkle
    {
        private readonly string appcastUrl;
        private readonly NetSparkleConfiguration configuration = new NetSparkleConfiguration();

        public Sparkle(string appcastUrl)
        {
            this.appcastUrl = appcastUrl;
        }

        public bool ShowDiagnosticWindow { get; set; }

        public bool HideReleaseNotes { get; set; }

        public Image ApplicationIcon { get; set; }

        public Icon ApplicationWindowIcon { get; set; }

        public NetSparkleConfiguration GetApplicationConfig()
        {
            return configuration;
        }

        /// <summary>
        /// True when the appcast's newest version is newer than the running program and is not
        /// the version to skip. An appcast that can't be read or understood means no update.
        /// </summary>
        public bool IsUpdateRequired(NetSparkleConfiguration config, out NetSparkleAppCastItem latestVersion)
        {
            latestVersion = null;
            if (!config.CheckForUpdate)
            {
                return false;
            }
            try
            {
                var appcast = new XmlDocument();
                appcast.Load(appcastUrl);
                latestVersion = appcast.SelectNodes("//item/enclosure").Cast<XmlElement>()
                    .Select(e => new NetSparkleAppCastItem
                    {
                        Version = e.Attributes.Cast<XmlAttribute>().First(a => a.LocalName == "version").Value,
                        DownloadLink = e.GetAttribute("url")
                    })
                    .OrderByDescending(item => new Version(item.Version))
                    .FirstOrDefault();
            }
            catch (Exception)
            {
                return false;
            }
            return latestVersion != null
                && latestVersion.Version != config.SkipThisVersion
                && new Version(latestVersion.Version) > Assembly.GetEntryAssembly().GetName().Version;
        }

        /// <summary>
        /// Tells of the new version and opens its download link if the user wants it.
        /// </summary>
        public void ShowUpdateNeededUI(NetSparkleAppCastItem item)
        {
            string message = $"Version {item.Version} is available. Download it now?\n\n{item.DownloadLink}";
            if (MessageBox.Show(message, "Update", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
            {
                Process.Start(item.DownloadLink);
            }
        }
    }

    public class NetSparkleConfiguration
    {
        public bool CheckForUpdate { get; set; } = true;

        public string SkipThisVersion { get; private set; } = string.Empty;

        public void SetVersionToSkip(string version)
        {
            SkipThisVersion = version;
        }
    }

    public class NetSparkleAppCastItem
    {
        public string Version { get; set; }

        public string DownloadLink { get; set; }
    }
}
