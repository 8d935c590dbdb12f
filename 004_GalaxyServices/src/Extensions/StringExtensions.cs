// CONTRACT SURFACE (placeholder bodies), to be implemented by issue 4.
using System;
using System.Security;

namespace Galaxy.Extensions
{
    public static class StringExtensions
    {
        public static string SafeFormat(this string format, params object[] args) => throw new NotImplementedException();
        public static SecureString ToSecureString(this string text) => throw new NotImplementedException();
    }
}
