using System;
using Galaxy.Extensions;
using Galaxy.Services.Parameters;
using InverterConfig.Resources;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    internal class ParametersSavingExceptionTranslator : IExceptionTranslator
    {
        /// <summary>
        /// Expects a non-null InnerException. Its message and the parameter number are the format
        /// arguments.
        /// </summary>
        public string Translate(Exception exception)
        {
            return Messages.ParametersSavingException.SafeFormat(((ParametersSavingException)exception).ParameterNumber, ((ParametersSavingException)exception).InnerException.Message);
        }
    }
}
