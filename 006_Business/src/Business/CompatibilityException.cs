/*
 * Connection failure that carries the DeviceCompatibility value a connected device reported
 * instead of Compatible.
 */
using InverterConfig.Core.Exceptions;
using InverterConfig.Core.DeviceCapabilities;

namespace InverterConfig.Core
{
    public class CompatibilityException : BusinessExceptionBase
    {
        public DeviceCompatibility Compatibility { get; set; }
    }
}
