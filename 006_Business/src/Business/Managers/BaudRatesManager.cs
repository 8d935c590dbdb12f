/*
 * Lists the members of the BaudRate enum as pairs of numeric value and display text, for use as
 * choices in a selection.
 */
using InverterConfig.Core.Constants;
using InverterConfig.Core.Enums;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace InverterConfig.Core.Managers
{
    public static class BaudRatesManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Public Methods

        /// <summary>
        /// Returns every baud rate value paired with its name
        /// </summary>
        /// <returns></returns>
        public static IDictionary<uint, string> GetBaudRateValueNamePairs()
        {
            //List with all baud rates
            var allPairs = new Dictionary<uint, string>();

            foreach (uint value in Enum.GetValues(typeof(BaudRate)))
            {
                // Because value is a uint, ToString gives the decimal number, not the member name,
                // so a member whose value is 9600 becomes the pair 9600 and "9600".
                allPairs.Add(value, value.ToString());
            }

            return allPairs;
        }

        #endregion Public Methods
    }
}
