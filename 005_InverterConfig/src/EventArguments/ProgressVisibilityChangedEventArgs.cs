using System;
using System.Windows;

namespace InverterConfig.EventArguments
{
    public class ProgressVisibilityChangedEventArgs : EventArgs
    {
        public Visibility Visibility { get; private set; }

        /// <summary>
        /// A WPF Visibility value. Collapsed and Hidden differ in the layout space they keep.
        /// </summary>
        public ProgressVisibilityChangedEventArgs(Visibility visibility)
        {
            Visibility = visibility;
        }
    }
}
