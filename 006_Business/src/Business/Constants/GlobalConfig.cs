using System;

namespace InverterConfig.Core.Constants
{
    public static class GlobalConfig
    {
        /// <summary>
        /// Epoch of the portal dates sent to the device.
        /// </summary>
        public static readonly DateTime MinimumDate = new DateTime(1970, 1, 1);

        public static readonly double Sqrt2 = Math.Sqrt(2);

        public static readonly double Sqrt3 = Math.Sqrt(3);
    }
}
