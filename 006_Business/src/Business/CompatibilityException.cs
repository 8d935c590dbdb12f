using Business.Exceptions;
using Business.DeviceCapabilities;

namespace Business
{
    public class CompatibilityException : BusinessExceptionBase
    {
        public DeviceCompatibility Compatibility { get; set; }
    }
}
