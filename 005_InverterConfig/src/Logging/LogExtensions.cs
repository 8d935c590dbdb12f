namespace InverterConfig.Logging
{
    using System;
    using InverterConfig.Validations;
    using log4net;
    using log4net.Appender;

    public class LogExtensions
    {
        protected static readonly ILog Log = LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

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
