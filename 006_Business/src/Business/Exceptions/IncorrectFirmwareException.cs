/*
 * Carries the firmware version string it was given. Its message is empty and it has no inner
 * exception.
 */
using System;

namespace InverterConfig.Core.Exceptions
{
    public class IncorrectFirmwareException : BusinessExceptionBase
    {
        public IncorrectFirmwareException(string version)
        {
            this.Version=version;
        }
        private string version;

        public string Version
        {
            get { return version; }
            set {version = value; }
        }
    }
}
