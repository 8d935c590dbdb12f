using System;
using InverterConfig.ExceptionTranslation.ExceptionTranslators;

namespace InverterConfig.ExceptionTranslation
{
    /// <summary>
    /// Turns exceptions into user messages. Types without a translator fall back to their own
    /// Message.
    /// </summary>
    public class ExceptionMngr
    {
        private readonly ExceptionTranslatorFactory translatorFactory;

        public ExceptionMngr()
        {
            translatorFactory = new ExceptionTranslatorFactory();
        }

        /// <summary>
        /// A translator may itself return null, so the result is not always non-null.
        /// </summary>
        public string Translate(Exception exception)
        {
            IExceptionTranslator exceptionTranslator = translatorFactory.GetExceptionTranslator(exception);
            if (exceptionTranslator == null)
            {
                return exception.Message;
            }
            return exceptionTranslator.Translate(exception);
        }
    }
}
