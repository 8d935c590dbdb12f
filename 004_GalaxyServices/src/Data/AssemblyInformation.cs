/*
 * Reads product, version and company from assembly attributes, giving null when an attribute is
 * absent.
 */
using System;
using System.Reflection;

namespace Galaxy.Data
{
    /// <summary>
    /// Product, version and company as the entry assembly's attributes give them.
    /// </summary>
    public static class AssemblyInformation
    {
        public static string ProductName => GetAttribute<AssemblyProductAttribute>()?.Product;

        public static string ProductVersion => GetAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;

        public static string CompanyName => GetAttribute<AssemblyCompanyAttribute>()?.Company;

        private static T GetAttribute<T>() where T : Attribute
        {
            // GetEntryAssembly is null when managed code is entered from unmanaged code, so the
            // executing assembly is the fallback.
            return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetCustomAttribute<T>();
        }
    }
}
