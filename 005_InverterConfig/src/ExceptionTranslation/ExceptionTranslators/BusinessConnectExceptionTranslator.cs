using System;
using InverterConfig.Resources;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    /// <summary>
    /// Every connection failure maps to the same message. Exception details are dropped.
    /// </summary>
    internal class BusinessConnectExceptionTranslator : IExceptionTranslator
    {
        public string Translate(Exception exception)
        {
            return Messages.UnableToConnect;
        }
    }
}
