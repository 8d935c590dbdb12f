/*
 * Carries the PasswordLevel involved, together with the underlying exception as its inner
 * exception. The message is left empty, so Level and InnerException hold the details.
 */
using System;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.Exceptions
{
    public class PasswordLevelException : BusinessExceptionBase
    {
        private PasswordLevel level;

        public PasswordLevelException(PasswordLevel level, Exception innerException) : base(innerException)
        {
            this.Level = level;
        }

        public PasswordLevel Level
        {
            get { return this.level; }
            set { this.level = value; }
        }
    }
}
