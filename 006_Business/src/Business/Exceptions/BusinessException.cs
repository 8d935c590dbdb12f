using System;

namespace InverterConfig.Core.Exceptions
{
    /// <summary>
    /// Business error with an optional error code, -1 when none is given.
    /// </summary>
    public class BusinessException : BusinessExceptionBase
    {
        public BusinessException()
            : this(string.Empty, -1, null)
        {
        }

        public BusinessException(string message)
            : this(message, -1, null)
        {
        }

        public BusinessException(string message, int errorCode)
            : this(message, errorCode, null)
        {
        }

        public BusinessException(string message, Exception innerException)
            : this(message, -1, innerException)
        {
        }

        public BusinessException(string message, int errorCode, Exception innerException)
            : base(message, innerException)
        {
            this.ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }
    }
}
