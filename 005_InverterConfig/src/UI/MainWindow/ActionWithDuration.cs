using System;

namespace InverterConfig.UI.MainWindow
{
    /// <summary>
    /// Container for initalization action with it's duration.
    /// </summary>
    public class ActionWithDuration
    {
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        public Action Action { get; set; }

        /// <summary>
        /// Gets or sets the duration in percent.
        /// </summary>
        public int DurationPercent { get; set; }
    }
}
