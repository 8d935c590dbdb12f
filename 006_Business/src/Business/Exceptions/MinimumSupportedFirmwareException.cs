/*
 * Carries the device type and the lowest firmware version allowed for it. The message is empty and
 * there is no inner exception.
 */
namespace InverterConfig.Core.Exceptions
{
    public class MinimumSupportedFirmwareException : BusinessExceptionBase
    {
        private ushort minimumFirmwareVersion;
        private int deviceType;

        /// <summary>
        /// Arguments come in the order device type, then version, which is the reverse of the field
        /// order.
        /// </summary>
        public MinimumSupportedFirmwareException(int deviceType, ushort minimumFirmwareVersionAllowed)
        {
            this.MinimumFirmwareVersion = minimumFirmwareVersionAllowed;
            this.DeviceType = deviceType;
        }

        public ushort MinimumFirmwareVersion
        {
            get { return minimumFirmwareVersion; }
            set { minimumFirmwareVersion = value; }
        }

        public int DeviceType
        {
            get { return deviceType; }
            set { deviceType = value; }
        }
    }
}
