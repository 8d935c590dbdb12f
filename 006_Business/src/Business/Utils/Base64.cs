/*
 * Decodes Base64 text to a string, reading each byte as ASCII, so bytes above 127 become '?'.
 */
using System;
using System.Text;

namespace InverterConfig.Core.Utils
{
    public static class Base64
    {
        public static string DecodeString(string target)
        {
            return Encoding.ASCII.GetString(Convert.FromBase64String(target));
        }
    }
}
