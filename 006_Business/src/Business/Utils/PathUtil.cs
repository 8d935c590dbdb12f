/*
 * Builds LocalApplicationData\CompanyName\ProductName without creating the folder; both names must
 * be set, since Path.Combine throws on null.
 */
using System;
using System.IO;

namespace InverterConfig.Core.Utils
{
    public class PathUtil
    {
        public string CompanyName { get; set; }

        public string ProductName { get; set; }

        public string GetLocalAppDataPath()
        {
            string equipment = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyName, ProductName);
            return equipment;
        }
    }
}
