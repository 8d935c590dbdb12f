/*
 * Holds one entry of the inverter's error memory as a bindable item; Timestamp, ErrorCode,
 * ErrorText and ErrorType raise a property-changed notification by name on every set.
 */
using System;

namespace InverterConfig.UI.ErrorEvents
{
    public class ErrorEventViewModel : InverterConfigViewModelBase
    {
        private DateTime timestamp;
        public DateTime Timestamp
        {
            get
            {
                return timestamp;
            }

            set
            {
                timestamp = value;
                RaisePropertyChanged("Timestamp");
            }
        }

        /// <summary>
        /// Kept as text; the window view model fills it with six uppercase hex digits and parses it
        /// back as hex for filtering.
        /// </summary>
        private string errorCode;
        public string ErrorCode
        {
            get
            {
                return errorCode;
            }

            set
            {
                errorCode = value;
                RaisePropertyChanged("ErrorCode");
            }
        }

        private string errorText;
        public string ErrorText
        {
            get
            {
                return errorText;
            }

            set
            {
                errorText = value;
                RaisePropertyChanged("ErrorText");
            }
        }

        private string errorType;
        public string ErrorType
        {
            get
            {
                return errorType;
            }

            set
            {
                errorType = value;
                RaisePropertyChanged("ErrorType");
            }
        }

        /// <summary>
        /// These three are plain auto-properties that raise no notification, so a value changed
        /// after binding does not refresh the view.
        /// </summary>
        public string State { get; set; }
        public Int32 ShortValue { get; set; }
        public Int64 LongValue { get; set; }
    }
}
