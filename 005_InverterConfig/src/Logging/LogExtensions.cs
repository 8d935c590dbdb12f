namespace InverterConfig.Logging
{
    using System;
    using System.IO;
    using System.Linq;
    using Galaxy.Data;
    using InverterConfig.Core.Utils;
    using InverterConfig.Validations;
    using log4net;
    using log4net.Appender;
    using log4net.Config;

    public class LogExtensions
    {
        protected static readonly ILog Log = LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Reads the log4net configuration of the app.config and moves the file of its
        /// RollingFileAppender into the user's local application data, where it can be written
        /// wherever the program is installed.
        /// </summary>
        public void ConfigureLogFileLocation()
        {
            XmlConfigurator.Configure();

            var appender = LogManager.GetRepository().GetAppenders().OfType<RollingFileAppender>().FirstOrDefault();
            if (appender != null)
            {
                var pathUtil = new PathUtil { CompanyName = AssemblyInformation.CompanyName, ProductName = AssemblyInformation.ProductName };
                appender.File = Path.Combine(pathUtil.GetLocalAppDataPath(), "Logs", Path.GetFileName(appender.File));
                appender.ActivateOptions();
            }
        }

        /// <summary>
        /// Deletes files which are older than the given amount of days.
        /// </summary>
        /// <param name="days">Every file which is older will be deleted to set the amount of maximum left logs.</param>
        public void DeleteOldLogs(int days)
        {
            // With days = 7 at noon on the 10th, the cutoff is noon on the 3rd. A value of 0 makes
            // the cutoff the current moment.
            var deleteDate = DateTime.Now.AddDays(-days);
            var cleanup = new LogFileCleanupTask();
            cleanup.CleanUp(deleteDate);
        }
    }
}
