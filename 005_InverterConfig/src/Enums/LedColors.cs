/*
 * Four fixed colours for the status LEDs, held as static readonly fields that can't be reassigned.
 */
using System.Windows.Media;

namespace InverterConfig.Enums
{
    /// <summary>
    /// Colours of the status LEDs.
    /// </summary>
    public static class LedColors
    {
        public static readonly Color GreenLed = Colors.LimeGreen;

        public static readonly Color YellowLed = Colors.Gold;

        public static readonly Color RedLed = Colors.Red;

        /// <summary>
        /// Fully transparent, so the LED draws no colour.
        /// </summary>
        public static readonly Color TransparentLed = Colors.Transparent;
    }
}
