using System;
using System.Security;

namespace Galaxy.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format that gives the format itself back instead of throwing when the format is
        /// bad or names an argument that was not given.
        /// </summary>
        public static string SafeFormat(this string format, params object[] args)
        {
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format;
            }
        }

        public static SecureString ToSecureString(this string text)
        {
            var secureString = new SecureString();
            foreach (char c in text)
            {
                secureString.AppendChar(c);
            }
            secureString.MakeReadOnly();
            return secureString;
        }
    }
}
