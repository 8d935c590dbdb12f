/*
 * Lists the COM ports of the local machine through WMI. A nested helper first builds connection
 * options and a connected scope for root\CIMV2. GetComPortsInfo then queries Win32_PnPEntity for
 * devices whose ConfigManagerErrorCode is 0. Only devices whose Caption contains "(COM" are kept,
 * and each Caption is split into a port name and a description. The result is sorted with the
 * default comparer, so ComPortInfo must be comparable or List.Sort throws
 * InvalidOperationException.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Management;
using System.Reflection;

namespace InverterConfig.Core.Managers
{
    public static class ComPortManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static List<InverterConfig.Core.Entities.ComPortInfo> GetComPortsInfo()
        {
            List<InverterConfig.Core.Entities.ComPortInfo> returnList = new List<InverterConfig.Core.Entities.ComPortInfo>();
            ConnectionOptions oConn = ProcessConnection.ProcessConnectionOptions();
            // The scope path becomes \\<machine name>\root\CIMV2. ConnectionScope already calls
            // Connect, so a WMI connection failure throws here, before any query runs.
            ManagementScope oMs = ProcessConnection.ConnectionScope(Environment.MachineName, oConn, "\\root\\CIMV2");

            //Get only USB and SERIAL COM Ports (Disregarding LPT Ports)
            ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);

            using (oSearcher)
            {
                string textCaption = null;
                foreach (ManagementObject oReturn in oSearcher.Get())
                {
                    // Entries with a null object or a null Caption are skipped rather than
                    // throwing.
                    if (oReturn != null)
                    {
                        object valuecaption = oReturn["Caption"];
                        if (valuecaption != null)
                        {
                            textCaption = valuecaption.ToString();
                            if (textCaption.Contains("(COM"))
                            {

                                InverterConfig.Core.Entities.ComPortInfo componentPortInfo = new InverterConfig.Core.Entities.ComPortInfo();
                                // For a caption such as "USB Serial Port (COM3)", the substring
                                // from the last "(COM" is "(COM3)", and removing both parentheses
                                // leaves "COM3". LastIndexOf means that when "(COM" occurs twice,
                                // the split is made at the last occurrence.
                                componentPortInfo.Port = textCaption.Substring(textCaption.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                                // The description is everything before "(COM" and keeps any
                                // trailing space, so the example gives "USB Serial Port ".
                                componentPortInfo.Description = textCaption.Substring(0, textCaption.LastIndexOf("(COM"));
                                returnList.Add(componentPortInfo);
                            }
                        }
                    }
                }
            }

            returnList.Sort();
            return returnList;

        }

        internal class ProcessConnection
        {
            public static ConnectionOptions ProcessConnectionOptions()
            {
                ConnectionOptions options = new ConnectionOptions();
                // Impersonate makes WMI act with the caller's identity. EnablePrivileges turns on
                // the caller's privileges for the calls made through this scope.
                options.Impersonation = ImpersonationLevel.Impersonate;
                options.Authentication = AuthenticationLevel.Default;
                options.EnablePrivileges = true;
                return options;
            }

            public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
            {
                ManagementScope connectScope = new ManagementScope();
                connectScope.Path = new ManagementPath(@"\\" + machineName + path);
                connectScope.Options = options;
                // Connects right away, so callers get a scope that is already connected.
                connectScope.Connect();
                return connectScope;
            }

        }
    }
}
