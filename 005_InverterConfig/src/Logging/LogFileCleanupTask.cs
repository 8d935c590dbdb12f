namespace InverterConfig.Logging
{
    using System;
    using System.IO;
    using System.Linq;
    using log4net;
    using log4net.Appender;

    public class LogFileCleanupTask
    {
        /// <summary>
        /// Fetches the log-location from the first RollingFileAppender in the app.config file.
        /// </summary>
        /// <param name="date">The date you want to keep/delete.</param>
        public void CleanUp(DateTime date)
        {
            string logDirectory = string.Empty;
            string logPrefix = string.Empty;

            // Single throws unless exactly one log4net repository exists.
            var repositoryContainer = LogManager.GetAllRepositories().Single();
            // Matches the exact type, so subclasses of RollingFileAppender are ignored. Without a
            // match nothing is deleted.
            var appender = repositoryContainer.GetAppenders().FirstOrDefault(x => x.GetType() == typeof(RollingFileAppender)) as RollingFileAppender;
            if (appender != null)
            {
                logDirectory = Path.GetDirectoryName(appender.File);
                // The prefix is the file name up to the first '-', so "app-log.txt" gives "app". A
                // name without '-' is kept whole, extension included.
                logPrefix = Path.GetFileName(appender.File).Split('-')[0];

                this.CleanUp(logDirectory, logPrefix, date);
            }
        }

        /// <summary>
        /// Deletes all filles before a given date created by the logger (logPrefix*.*).
        /// </summary>
        /// <param name="logDirectory">log directory</param>
        /// <param name="logPrefix">prefix of the log file (prefix.*)</param>
        /// <param name="date">date</param>
        public void CleanUp(string logDirectory, string logPrefix, DateTime date)
        {
            // An empty prefix would turn the pattern into "*.*" and match every file in the
            // directory.
            if (string.IsNullOrWhiteSpace(logDirectory))
            {
                throw new ArgumentException("logDirectory is missing");
            }

            if (string.IsNullOrWhiteSpace(logPrefix))
            {
                throw new ArgumentException("logPrefix is missing");
            }

            var di = new DirectoryInfo(logDirectory);

            // A missing directory is not an error, since there is nothing to delete.
            if (!di.Exists)
            {
                return;
            }

            // only files which start with logPrefix
            FileInfo[] files = di.GetFiles(string.Format("{0}*.*", logPrefix));

            if (files.Length == 0)
            {
                return;
            }

            foreach (FileInfo fi in files)
            {
                // skip a file named exactly like the prefix and delete only older files
                if (string.Compare(fi.Name, logPrefix, true) != 0 && fi.CreationTime < date)
                {
                    fi.Delete();
                }
            }
        }
    }
}
