/*
 * Wraps the underlying exception as its inner exception and leaves the message empty.
 */
using System;

namespace InverterConfig.Core.Exceptions
{
    public class ParametersPersistLtException : BusinessExceptionBase
    {
        public ParametersPersistLtException(Exception innerException) : base(innerException)
        {
        }
    }
}
