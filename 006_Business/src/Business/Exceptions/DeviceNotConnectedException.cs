/*
 * Wraps the underlying failure as its inner exception, with an empty message.
 */
using System;

namespace InverterConfig.Core.Exceptions
{
    public class DeviceNotConnectedException : BusinessExceptionBase
    {
        public DeviceNotConnectedException(Exception innerException) : base(innerException)
        {
        }
    }
}
