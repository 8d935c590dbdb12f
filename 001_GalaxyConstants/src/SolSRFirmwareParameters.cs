namespace Galaxy.Constants
{
    /// <summary>
    /// Parameter catalogue of the SOL-SR firmware read by the actual-value views. Numbers that
    /// FirmwareParameters also names (CurrentOperatingState, EffectiveLineVoltage) are the same.
    /// </summary>
    public static class SolSRFirmwareParameters
    {
        #region ActiveDerateFunction

        public static class ActiveDerateFunction
        {
            public const ushort Id = 1157;
            public static class Index
            {
                public const byte ActivePower = 0;
            }
        }

        #endregion

        #region CurrentOperatingState

        public static class CurrentOperatingState
        {
            public const ushort Id = 501;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region EffectiveLineVoltage

        /// <summary>
        /// Sub-indices 1..3 hold the three line voltages.
        /// </summary>
        public static class EffectiveLineVoltage
        {
            public const ushort Id = 1123;
        }

        #endregion

        #region MaximumPower

        public static class MaximumPower
        {
            public const ushort Id = 1160;
            public static class Index
            {
                public const byte Default = 0;
            }
        }

        #endregion

        #region PowerSetpoint

        /// <summary>
        /// Index 0 is the active power setpoint, index 1 the phase shift setpoint.
        /// </summary>
        public static class PowerSetpoint
        {
            public const ushort Id = 1161;
            public static class Index
            {
                public const byte Default = 0;
                public const byte Index1 = 1;
            }
        }

        #endregion
    }
}
