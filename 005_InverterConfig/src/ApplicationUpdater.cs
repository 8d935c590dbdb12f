/*
 * Wraps the NetSparkle updater. Init builds a Sparkle instance from the appcast URL and the update
 * picture and icon files, and reports failure by returning false instead of throwing.
 * ShowUpdateIfRequired and ResetSkipVersionProperty both use the instance that Init stores, so
 * each needs an earlier successful Init.
 */
namespace InverterConfig
{
    using System;
    using System.Drawing;
    using System.Reflection;

    using AppLimit.NetSparkle;

    using log4net;

    public class ApplicationUpdater
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string appcastUrl;

        private readonly string updatePicturePath;

        private readonly string updateIconPath;

        public ApplicationUpdater(string appcastFilepath, string updatePicturePath, string updateIconPath)
        {
            this.appcastUrl = appcastFilepath;
            this.updatePicturePath = updatePicturePath;
            this.updateIconPath = updateIconPath;
        }

        /// <summary>
        /// Stays null until Init succeeds.
        /// </summary>
        public AppLimit.NetSparkle.Sparkle SparkleUpdater { get; private set; }

        public bool Init()
        {
            try
            {
                // Image.FromFile and the Icon constructor throw when their file is missing or
                // unreadable. The catch turns any such error into a false result.
                this.SparkleUpdater = new Sparkle(appcastUrl)
                    {
                        ShowDiagnosticWindow = true,
                        HideReleaseNotes = true,
                        ApplicationIcon = Image.FromFile(this.updatePicturePath),
                        ApplicationWindowIcon = new Icon(updateIconPath),
                    };
                return true;
            }
            catch (Exception ex)
            {
                Log.Warn("NetSparkle framework initialization failed", ex);
                return false;
            }
        }

        public bool ShowUpdateIfRequired()
        {
            NetSparkleConfiguration applicationConfig = this.SparkleUpdater.GetApplicationConfig();

            NetSparkleAppCastItem latestVersion;
            // Compares the running version with the appcast and hands back the newest entry
            // through latestVersion.
            bool updateRequired = this.SparkleUpdater.IsUpdateRequired(applicationConfig, out latestVersion);

            if (updateRequired)
            {
                this.SparkleUpdater.ShowUpdateNeededUI(latestVersion);
            }

            // Returns whether an update was offered; App.OnStartup ignores the result.
            return updateRequired;
        }

        /// <summary>
        /// Resets the CheckForUpdate property and function as if it was never called in the past.
        /// </summary>
        /// <remarks>This is a hack. The NetSparkle framework exposes no function to reset this flag.</remarks>
        /// <example>ResetSkipVersionProperty();</example>
        public void ResetSkipVersionProperty()
        {
            NetSparkleConfiguration applicationConfig = this.SparkleUpdater.GetApplicationConfig();
            // Clearing the version to skip makes a release the user skipped earlier be offered
            // again.
            applicationConfig.SetVersionToSkip(string.Empty);
            // The property is looked up by name, so this depends on NetSparkleConfiguration
            // keeping a property called CheckForUpdate.
            applicationConfig.GetType().GetProperty("CheckForUpdate").SetValue(applicationConfig, true, null);
        }
    }
}
