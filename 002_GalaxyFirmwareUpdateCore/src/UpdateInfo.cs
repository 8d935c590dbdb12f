namespace Galaxy.FirmwareUpdateCore
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Holds the state of one update run; ErrorCodes starts as an empty list and is never null
    /// after construction.
    /// </summary>
    public class UpdateInfo
    {
        public UpdateInfo()
        {
            // Created here so callers can add codes without checking for null first.
            ErrorCodes = new List<int>();
        }
        /// <summary>
        /// The current step of the update
        /// </summary>
        public UpdateStep UpdateStep { get; set; }

        /// <summary>
        /// Gets or sets a possible happened Exception
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// The current state of the update
        /// </summary>
        public string UpdateStatusXml { get; set; }

        /// <summary>
        /// Gets or sets a list of all errors encountered during this update process
        /// </summary>
        public List<int> ErrorCodes { get; set; }

    }
}
