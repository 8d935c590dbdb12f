using System;

namespace InverterConfig.ExceptionTranslation.ExceptionTranslators
{
    /// <summary>
    /// Turns an exception into the message shown to the user.
    /// </summary>
    internal interface IExceptionTranslator
    {
        string Translate(Exception exception);
    }
}
