using System;
using System.IO;
using System.Windows.Media;

namespace InverterConfig.Core.Constants
{
    /// <summary>
    /// Constants of the user interface.
    /// </summary>
    public static class GlobalConstants
    {
        /// <summary>
        /// The typeface text widths are measured with.
        /// </summary>
        public static readonly Typeface DefaultTypeFace = new Typeface("Segoe UI");

        /// <summary>
        /// The earliest date the portal dates may take (the portal's epoch).
        /// </summary>
        public static readonly DateTime MinimumDate = new DateTime(1970, 1, 1);

        /// <summary>
        /// Characters a folder path may not hold.
        /// </summary>
        public static readonly char[] DefaultFileLocationIllegalCharacters = Path.GetInvalidPathChars();
    }
}
