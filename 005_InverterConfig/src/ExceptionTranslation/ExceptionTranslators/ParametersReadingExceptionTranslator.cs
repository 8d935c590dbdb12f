using System;
using InverterConfig.Resources;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    internal class ParametersReadingExceptionTranslator : IExceptionTranslator
    {
        /// <summary>
        /// Always the same fixed message. The exception is not read.
        /// </summary>
        public string Translate(Exception exception)
        {
            return Messages.ParametersReadingException;
        }
    }
}
