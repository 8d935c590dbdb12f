/*
 * Maps each BaudRate enum value to its decimal text, so a value of 9600 would map to "9600".
 */
using System;
using System.Collections.Generic;
using log4net;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Gateways;
using InverterConfig.Core.Services;

namespace InverterConfig.Core.Managers
{
    public static class BaudRatesManager
    {
        private static readonly ILog log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static IDictionary<uint, string> GetBaudRateValueNamePairs()
        {
            IDictionary<uint, string> result = new Dictionary<uint, string>();
            Array baudRateValues = Enum.GetValues(typeof (BaudRate));
            // Each value is read as a uint, so ToString gives its digits, not its member name. Two
            // members sharing a value would make Add throw.
            foreach (uint baudRateValue in baudRateValues)
            {
                result.Add(baudRateValue, baudRateValue.ToString());
            }
            return result;
        }
    }
}
