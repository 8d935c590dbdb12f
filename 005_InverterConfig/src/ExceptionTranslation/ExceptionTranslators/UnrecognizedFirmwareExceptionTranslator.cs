using System;
using Galaxy.Extensions;
using InverterConfig.Resources;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    internal class UnrecognizedFirmwareExceptionTranslator : IExceptionTranslator
    {
        /// <summary>
        /// The firmware string of the exception fills the message, so the user sees what was read.
        /// </summary>
        public string Translate(Exception exception)
        {
            Core.Exceptions.UnrecognizedFirmwareException unrecognizedFirmwareException = (Core.Exceptions.UnrecognizedFirmwareException)exception;
            return Messages.UnrecognizedFirmwareException.SafeFormat(unrecognizedFirmwareException.FirmwareString);
        }
    }
}
