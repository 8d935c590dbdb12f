/*
 * Wraps the underlying exception as its inner exception, with an empty message.
 */
using System;

namespace InverterConfig.Core.Exceptions
{
    public class ParametersReadingException : BusinessExceptionBase
    {
        public ParametersReadingException(Exception innerException) : base(innerException)
        {
        }
    }
}
