/*
 * Event data for export progress, carrying the percentage done as a double.
 */
using System;

namespace Galaxy.ImportExport
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(double value)
        {
            Value = value;
        }

        /// <summary>
        /// Percentage done, 0..100.
        /// </summary>
        public double Value { get; }
    }
}
