/*
 * Builds byte-to-name pairs for the members of the RS485Protocol enum. Each member name is turned
 * into display text by putting a space before each capital letter.
 */
using InverterConfig.Core.Enums;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace InverterConfig.Core.Managers
{
    public static class ProtocolsManager
    {
        #region Public Methods

        public static IDictionary<byte, string> GetProtocolValueNamePairs()
        {
            IDictionary<byte, string> pairs = new Dictionary<byte, string>();
            foreach (int value in Enum.GetValues(typeof(RS485Protocol)))
            {
                string protocolName = Enum.GetName(typeof(RS485Protocol), value);
                protocolName = SplitCamelCase(protocolName);
                
                // Only the low byte of the value is kept as the key. Dictionary.Add throws if two
                // members end up with the same key.
                pairs.Add((byte)value, protocolName);
            }
            return pairs;
        }

        #endregion Public Methods

        #region private Methods

        private static string SplitCamelCase(string input)
        {
            // "ModbusRtu" becomes " Modbus Rtu", and Trim removes the leading space. Consecutive
            // capitals are split one by one, so "USS" becomes "U S S".
            return Regex.Replace(input, "([A-Z])", " $1", RegexOptions.Compiled).Trim();
        }

        #endregion private Methods    
    }
}
