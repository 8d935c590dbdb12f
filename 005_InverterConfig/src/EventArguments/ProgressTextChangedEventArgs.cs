using System;

namespace InverterConfig.EventArguments
{
    public class ProgressTextChangedEventArgs : EventArgs
    {
        public string Text { get; private set; }

        /// <summary>
        /// The text is not checked here, so null passes through.
        /// </summary>
        public ProgressTextChangedEventArgs(string text)
        {
            Text = text;
        }
    }
}
