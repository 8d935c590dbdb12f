using System;
using System.Text;

namespace InverterConfig.Core.Utils
{
    /// <summary>
    ///     Helper methods for Base64 decoding.
    /// </summary>
    public static class Base64
    {
        /// <summary>
        ///     Returns the ASCII text that was encoded into a Base64 string.
        /// </summary>
        /// <param name="target">
        ///     The Base64 string to decode.
        /// </param>
        public static string DecodeString(string target)
        {
            // Convert.FromBase64String throws FormatException on malformed input and
            // ArgumentNullException on null; ASCII turns bytes above 127 into '?'.
            return Encoding.ASCII.GetString(Convert.FromBase64String(target));
        }
    }
}
