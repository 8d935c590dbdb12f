using System;

namespace InverterConfig.EventArguments
{
    public class ProgressValueChangedEventArgs : EventArgs
    {
        public double Value { get; private set; }

        /// <summary>
        /// Stored as is, with no range enforced.
        /// </summary>
        public ProgressValueChangedEventArgs(double value)
        {
            Value = value;
        }
    }
}
