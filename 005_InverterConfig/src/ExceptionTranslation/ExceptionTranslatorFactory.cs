using System;
using InverterConfig.ExceptionTranslation.ExceptionTranslators;

namespace InverterConfig.ExceptionTranslation
{
    internal class ExceptionTranslatorFactory
    {
        /// <summary>
        /// Matches on the simple type name only. Namespace is ignored, and subclasses with other
        /// names get no translator.
        /// </summary>
        internal IExceptionTranslator GetExceptionTranslator(Exception exception)
        {
            string name = exception.GetType().Name;
            // Any name not listed gives null, which ExceptionMngr handles.
            IExceptionTranslator exceptionTranslator = ((!(name == "BusinessConnectException")) ? ((!(name == "ParametersPersistLtException")) ? ((!(name == "ParametersReadingException")) ? ((!(name == "ParametersSavingException")) ? ((!(name == "UnrecognizedFirmwareException")) ? ((!(name == "CompatibilityException")) ? null : new CompatibilityExceptionTranslator()) : new UnrecognizedFirmwareExceptionTranslator()) : new ParametersSavingExceptionTranslator()) : new ParametersReadingExceptionTranslator()) : new ParametersPersistLtExceptionTranslator()) : new BusinessConnectExceptionTranslator());
            return exceptionTranslator;
        }
    }
}
