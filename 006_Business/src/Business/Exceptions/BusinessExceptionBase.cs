/*
 * Abstract base of the business exceptions in this namespace. Constructors given no message pass
 * an empty string, so Message stays empty unless a message is supplied.
 */
using System;

namespace InverterConfig.Core.Exceptions
{
    public abstract class BusinessExceptionBase : System.Exception
    {
        public BusinessExceptionBase(string message) : base(message)
        {
        }

        public BusinessExceptionBase(string message, Exception innerException) : base(message, innerException)
        {
        }

        public BusinessExceptionBase(Exception innerException) : base(string.Empty, innerException)
        {
        }

        public BusinessExceptionBase() : base(string.Empty)
        {
        }
    }
}
