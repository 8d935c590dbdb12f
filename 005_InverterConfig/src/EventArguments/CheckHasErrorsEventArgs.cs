using System;

namespace InverterConfig.EventArguments
{
    public class CheckHasErrorsEventArgs : EventArgs
    {
        /// <summary>
        /// Settable after construction, unlike most args here. Defaults to false.
        /// </summary>
        public bool HasErrors { get; set; }
    }
}
