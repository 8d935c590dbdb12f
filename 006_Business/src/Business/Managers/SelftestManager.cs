using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;
using log4net;

namespace InverterConfig.Core.Managers
{
    /// <summary>
    /// Static manager that starts a device self-test and then polls its progress on a background
    /// worker, raising events for each update.
    /// </summary>
    public static class SelftestManager
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void SelftestUpdateEvent(SelftestAnswer answer);

        public delegate void SelftestUpdateAbandonedEvent();

        public static event SelftestUpdateEvent SelftestUpdate;

        public static event SelftestUpdateAbandonedEvent SelftestUpdateAbandoned;

        /// <summary>
        /// Set by the worker after three consecutive unreadable updates; checked when the worker
        /// completes.
        /// </summary>
        private static bool selftestUpdateAbandoned;

        public static bool IsSelftestRunning { get; set; }

        /// <summary>
        /// Polling starts only when the start answer is Done; any other answer is returned to the
        /// caller without starting the worker.
        /// </summary>
        public static SelftestAnswer RunSelftest(Connection connection, params int[] param)
        {
            // Set before the start call so progress events raised during polling are not filtered
            // out by OnSelftestUpdate.
            IsSelftestRunning = true;
            selftestUpdateAbandoned = false;
            var answer = connection.SelftestStart(param);
            if (answer.Type == AnswerType.Done)
            {
                StartSelftestUpdating(connection);
            }

            return answer;
        }

        /// <summary>
        /// Writes the header once, then one formatted line per report, overwriting any existing
        /// file.
        /// </summary>
        public static void SaveReportFile(string filename, string header, string testTemplate, List<TestReport> testReports)
        {
            if (filename == null)
            {
                throw new NullReferenceException("filename");
            }

            if (header == null)
            {
                throw new NullReferenceException("header");
            }

            if (testTemplate == null)
            {
                throw new NullReferenceException("testTemplate");
            }

            var report = new StringBuilder();
            report.Append(header);
            foreach (var text in testReports)
            {
                // Template placeholders {0} to {5} take name, threshold value, finished value,
                // threshold time, finished time and status in that order.
                report.AppendFormat(testTemplate, text.TestName, text.TresholdValue, text.FinishedValue, text.TresholdTime, text.FinishedTime, text.Status);
            }

            using (var writer = new StreamWriter(filename, false))
            {
                writer.Write(report.ToString());
            }
        }

        private static void StartSelftestUpdating(Connection connection)
        {
            BackgroundWorker selftestWorker = new BackgroundWorker();
            selftestWorker.DoWork += selftestWorker_DoWork;
            selftestWorker.WorkerReportsProgress = true;
            selftestWorker.ProgressChanged += selftestWorker_ProgressChanged;
            selftestWorker.RunWorkerCompleted += selftestWorker_RunWorkerCompleted;
            // The caller's culture is passed along so the worker thread formats values the same
            // way as the starting thread.
            selftestWorker.RunWorkerAsync(new object[] { connection, Thread.CurrentThread.CurrentCulture });
        }

        private static void selftestWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var param = e.Argument as object[];
            var connection = param[0] as Connection;
            var culture = param[1] as CultureInfo;
            BackgroundWorker bw = sender as BackgroundWorker;

            if (connection == null)
            {
                throw new ArgumentNullException("Cannot retrieve connection parameter");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("Cannot retrieve culture parameter");
            }

            Thread.CurrentThread.CurrentCulture = culture;

            SelftestAnswer result;

            var faultCounter = 0;

            // Polls once a second until the answer type is no longer Run.
            do
            {
                try
                {
                    result = connection.SelftestUpdate();
                    // A successful read resets the count, so only three failures in a row end
                    // polling.
                    faultCounter = 0;
                    bw.ReportProgress(0, result);
                }
                catch (InvalidOperationException inv)
                {
                    Log.Error("Unable to deserialize SelftestUpdate response.", inv);
                    faultCounter++;
                    // On the third consecutive failure polling stops as if done, and the abandoned
                    // event is raised on completion.
                    if (faultCounter == 3)
                    {
                        result = new SelftestAnswer { Type = AnswerType.Done };
                        selftestUpdateAbandoned = true;
                    }
                    else
                    {
                        // Fewer than three failures keep the loop running.
                        result = new SelftestAnswer { Type = AnswerType.Run };
                    }
                }

                Thread.Sleep(1000);
            }
            while (result.Type == AnswerType.Run);
        }

        private static void selftestWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnSelftestUpdate(e.UserState as SelftestAnswer);
        }

        private static void selftestWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cleared before raising events so late progress updates are dropped.
            IsSelftestRunning = false;
            if (selftestUpdateAbandoned == true)
            {
                OnSelftestUpdateAbandoned();
            }

            if (e.Error != null)
            {
                Log.Error("Exception on selftest update thread", e.Error);
                // Rethrows the worker exception on the completion callback after logging it.
                throw e.Error;
            }
        }

        private static void OnSelftestUpdate(SelftestAnswer answer)
        {
            // Updates arriving after IsSelftestRunning is cleared are discarded.
            if ((SelftestUpdate != null) && (IsSelftestRunning == true))
            {
                SelftestUpdate(answer);
            }
        }

        private static void OnSelftestUpdateAbandoned()
        {
            if (SelftestUpdateAbandoned != null)
            {
                SelftestUpdateAbandoned();
            }
        }
    }
}
