namespace InverterConfig.Core.Entities
{
    /// <summary>
    /// Decides per device type whether a parameter is shown.
    /// </summary>
    public static class DynamicParameterVisibilities
    {
        public static string DeviceType { get; set; }

        /// <summary>
        /// No device type known to the program hides a parameter, so every parameter is shown.
        /// </summary>
        public static bool GetIsVisible(ushort parameterNumber, ushort index)
        {
            return true;
        }
    }
}
