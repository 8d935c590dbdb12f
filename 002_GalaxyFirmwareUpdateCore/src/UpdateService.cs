/*
 * Runs a firmware update on a long-running task. It reads the package file, connects over TCP to
 * the device's address and port, uploads the file in base64 chunks that must each be answered with
 * "OK", sends BURN, then polls "burnstatus" over Telnet until the status code is 2 or negative.
 * Step changes go out through UpdateStatusChanged and percentages through UpdateProgressChanged,
 * both raised on the worker thread. The stopUpload flag is the only state shared with the caller:
 * StartUpdate clears it and StopUploadTask sets it. Every exception ends the run as an
 * unsuccessful result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ComDLL.ConnectionSettings;

namespace Galaxy.FirmwareUpdateCore
{
    public delegate void UpdateStatusChangedEventHandler(object sender, UpdateInfo updateInfo);

    /// <summary>
    /// During the upload, progress is the share of package bytes sent; during the burn, it is the
    /// device's own progress attribute.
    /// </summary>
    public delegate void UpdateProgressChangedEventHandler(UpdateService sender, int progress);

    public delegate void BurnSentEventHandler(UpdateService sender);

    /// <summary>
    /// Updates the firmware of the device the connection settings name: uploads the .rfwps package
    /// in chunks over the device's line protocol ("UPLOAD offset base64"), sends "BURN" and polls
    /// "burnstatus" over Telnet until the status code is done (2) or an error (negative, see
    /// UpdateErrorList).
    /// </summary>
    public class UpdateService
    {
        /// <summary>
        /// Raw bytes per UPLOAD line; base64 turns 16384 bytes into 21848 characters (5462 groups
        /// of 4).
        /// </summary>
        private const int ChunkSize = 16384;
        /// <summary>
        /// Applies to both socket reads and writes, so a reply that is 5 s late throws an
        /// IOException and the run ends as failed.
        /// </summary>
        private const int ReplyTimeoutMs = 5000;
        /// <summary>
        /// The wait comes before every burnstatus poll, the first one included.
        /// </summary>
        private const int BurnPollMs = 500;

        /// <summary>
        /// Volatile because the caller's thread writes the flag while the worker's upload loop
        /// reads it.
        /// </summary>
        private volatile bool stopUpload;

        public event UpdateStatusChangedEventHandler UpdateStatusChanged;
        public event UpdateProgressChangedEventHandler UpdateProgressChanged;
        public event BurnSentEventHandler BurnSent;

        /// <summary>
        /// The .rfwps package to install.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// The Ethernet settings of the device (IP address and port).
        /// </summary>
        public ConnectionSettingsBase ConnectionSettings { get; set; }

        /// <summary>
        /// The task never fails: every error ends in a result that is not Successful.
        /// </summary>
        public Task<taskPerformUpdateResult> StartUpdate()
        {
            // Cleared on each start, so the same service can run again after a canceled upload.
            this.stopUpload = false;
            // LongRunning because the run blocks on socket reads and Thread.Sleep for its whole
            // length.
            return Task.Factory.StartNew(this.PerformUpdate, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// Stops the upload before its next chunk; once the burn is sent it has no effect.
        /// </summary>
        public void StopUploadTask()
        {
            // Checked only at the top of each chunk iteration, so a chunk already being sent still
            // completes.
            this.stopUpload = true;
        }

        /// <summary>
        /// Compares the numeric fields of both versions ("100-01-12-03" or "1.4.0"). A version that
        /// is not numeric counts as no downgrade.
        /// </summary>
        public static bool IsDowngradeAttempted(string newVersion, string currentVersion)
        {
            int[] newer = ParseVersion(newVersion), current = ParseVersion(currentVersion);
            if (newer == null || current == null)
                return false;

            // Only fields up to the shorter length count, so "1.4" and "1.4.0" compare equal
            // (false); "100-01-12-03" against "100-01-13-00" differs at field 2, and 12 < 13 gives
            // true.
            for (int i = 0; i < Math.Min(newer.Length, current.Length); i++)
            {
                if (newer[i] != current[i])
                    return newer[i] < current[i];
            }
            return false;
        }

        private static int[] ParseVersion(string version)
        {
            // Null becomes an empty string, whose single empty part fails TryParse and yields
            // null; NumberStyles.None admits digits only, with no sign or spaces.
            string[] parts = (version ?? string.Empty).Split('-', '.');
            var numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
                    return null;
            }
            return numbers;
        }

        private taskPerformUpdateResult PerformUpdate()
        {
            var result = new taskPerformUpdateResult();
            var info = new UpdateInfo();
            try
            {
                this.ChangeStep(info, UpdateStep.PerformUpdateStarted);
                // Settings of another type make this cast throw; the catch below turns that into a
                // failed result.
                var ethernet = (EthernetConnectionSettings)this.ConnectionSettings;
                byte[] package = File.ReadAllBytes(this.Filename);
                using (var client = new TcpClient { ReceiveTimeout = ReplyTimeoutMs, SendTimeout = ReplyTimeoutMs })
                {
                    client.Connect(ethernet.IpAddress, ethernet.Port);
                    var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
                    // Sends one line and waits for one reply line. "OK" returns an empty string
                    // and "OK 42" returns "42". A closed connection or any other reply throws with
                    // the command word in the message.
                    Func<string, string> request = (line) =>
                    {
                        writer.WriteLine(line);
                        string reply = reader.ReadLine() ?? throw new IOException("The device closed the connection.");
                        if (reply != "OK" && !reply.StartsWith("OK ", StringComparison.Ordinal))
                            throw new IOException("The device refused " + line.Split(' ')[0] + ": " + reply);
                        return reply.Length > 3 ? reply.Substring(3) : string.Empty;
                    };

                    this.ChangeStep(info, UpdateStep.FirmwarePackageUploading);
                    // Starts at -1 so the first percentage is always reported.
                    int percent = -1;
                    for (int offset = 0; offset < package.Length; offset += ChunkSize)
                    {
                        if (this.stopUpload)
                        {
                            result.Canceled = true;
                            result.FinishedStateText = "Upload canceled";
                            result.FinishedStateTextDetail = UpdateErrorList.errorList[-1];
                            return result;
                        }

                        // The last chunk may be shorter: a 40000-byte package is sent as chunks at
                        // 0, 16384 and 32768, the last one 7232 bytes long.
                        int length = Math.Min(ChunkSize, package.Length - offset);
                        request(string.Format(CultureInfo.InvariantCulture, "UPLOAD {0} {1}", offset, Convert.ToBase64String(package, offset, length)));
                        // Long arithmetic keeps the product from overflowing on large files; 32768
                        // + 7232 of 40000 gives 100. An empty package skips the loop, so nothing
                        // is divided by zero.
                        this.ReportProgress((int)((offset + length) * 100L / package.Length), ref percent);
                    }

                    // BURN goes out only after every chunk was acknowledged, and BurnSent fires
                    // only once the device has accepted BURN; from here on StopUploadTask has no
                    // effect.
                    request("BURN");
                    this.BurnSent?.Invoke(this);

                    int code;
                    // Reset so the first burn progress is reported even when it equals the last
                    // upload percentage.
                    percent = -1;
                    // Each poll re-raises WaitingForBurnProgress so listeners see the new
                    // UpdateStatusXml. The loop continues while the code is 0 or positive and not
                    // 2.
                    do
                    {
                        Thread.Sleep(BurnPollMs);
                        // Result blocks on the Telnet task, and its failure surfaces as an
                        // AggregateException. The reply must be an XML element with integer code
                        // and progress attributes; a missing attribute makes the int cast throw.
                        // All of these land in the catch.
                        info.UpdateStatusXml = Telnet.DoCommand(IPAddress.Parse(ethernet.IpAddress), "burnstatus").Result.Trim();
                        XElement status = XElement.Parse(info.UpdateStatusXml);
                        code = (int)status.Attribute("code");
                        this.ChangeStep(info, UpdateStep.WaitingForBurnProgress);
                        this.ReportProgress((int)status.Attribute("progress"), ref percent);
                    }
                    while (code >= 0 && code != 2);

                    // The final status XML is kept as the detail on both success and device error.
                    result.FinishedStateTextDetail = info.UpdateStatusXml;
                    if (code == 2)
                    {
                        result.Successful = true;
                        result.FinishedStateText = "Firmware package installed";
                        this.ChangeStep(info, UpdateStep.Finished);
                    }
                    else
                    {
                        info.ErrorCodes.Add(code);
                        result.FinishedStateText = "The device reported an error";
                        // Each code is paired with its UpdateErrorList text, or "unknown error"
                        // when the list has no entry for it.
                        result.ErrorCodeText = string.Join("; ", info.ErrorCodes.Select(c => c + ": " + (UpdateErrorList.errorList.TryGetValue(c, out string text) ? text : "unknown error")));
                        this.ChangeStep(info, UpdateStep.PerformUpdateFailed_Error);
                    }
                }
            }
            catch (Exception e)
            {
                // ChangeStep runs before each phase, so UpdateStep names the phase in which the
                // exception was thrown.
                result.FinishedStateText = "Update failed in step " + info.UpdateStep;
                result.FinishedStateTextDetail = e.Message;
                info.Exception = e;
                this.ChangeStep(info, UpdateStep.PerformUpdateFailed_Error);
            }
            return result;
        }

        /// <summary>
        /// Every event of a run receives the same UpdateInfo instance, changed in place on each
        /// step.
        /// </summary>
        private void ChangeStep(UpdateInfo info, UpdateStep step)
        {
            info.UpdateStep = step;
            this.UpdateStatusChanged?.Invoke(this, info);
        }

        /// <summary>
        /// Raises UpdateProgressChanged only when the percentage changes.
        /// </summary>
        private void ReportProgress(int progress, ref int lastProgress)
        {
            if (progress != lastProgress)
                this.UpdateProgressChanged?.Invoke(this, progress);
            lastProgress = progress;
        }

        /// <summary>
        /// The result of one update run.
        /// </summary>
        public class taskPerformUpdateResult
        {
            /// <summary>
            /// True only when the device reported code 2; Canceled is set only when the upload was
            /// stopped.
            /// </summary>
            public bool Successful { get; set; }
            public bool Canceled { get; set; }
            public string FinishedStateText { get; set; }
            public string FinishedStateTextDetail { get; set; }
            /// <summary>
            /// The device's error codes with their texts from UpdateErrorList; null without any.
            /// </summary>
            public string ErrorCodeText { get; set; }
        }
    }
}
