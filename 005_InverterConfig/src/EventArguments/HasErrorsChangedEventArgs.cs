using System;

namespace InverterConfig.EventArguments
{
    public class HasErrorsChangedEventArgs : EventArgs
    {
        public bool HasErrors { get; set; }

        public HasErrorsChangedEventArgs(bool hasErrors)
        {
            HasErrors = hasErrors;
        }

        /// <summary>
        /// No argument means no errors.
        /// </summary>
        public HasErrorsChangedEventArgs()
        {
            HasErrors = false;
        }
    }
}
