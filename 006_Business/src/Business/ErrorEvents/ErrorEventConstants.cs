/*
 * Shared constants for error events: two text prefixes and a list of error codes named as
 * blacklisted. The property returns the same list instance to every caller.
 */
using System.Collections.Generic;

namespace InverterConfig.Core.ErrorEvents
{
    public static class ErrorEventConstants
    {
        public static List<ulong> BlacklistedErrorCodes
        {
            get { return blacklistedErrorCodes; }
        }

        public const string ACK_PREFIX = "Ack:";
        public const string NEW_PREFIX = "New: ";
        private static List<ulong> blacklistedErrorCodes = new List<ulong>() {0x100002,0x90001,0xA0100,0x100010,0x100011,
            0x100012,0x100013,0x100014,0x100004,0x11006,0x90051,0x90050,0x90060,0x90032,0x90062};
    }
}
