namespace InverterConfig.Core.Constants
{
    public static class InverterConstants
    {
        /// <summary>
        /// TCP port on which the device speaks RTP only (no USS).
        /// </summary>
        public const ushort RtpOnlyPort = 8899;

        /// <summary>
        /// Time a device needs to reboot, in milliseconds.
        /// </summary>
        public const int InverterRebootTime = 45000;

        /// <summary>
        /// Period of the portal send-configuration timer, in milliseconds.
        /// </summary>
        public const double SendConfigurationInterval = 5000;
    }
}
