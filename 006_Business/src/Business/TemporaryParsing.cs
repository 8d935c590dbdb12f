using System;

namespace InverterConfig.Core
{
    /// <summary>
    /// The parsing is done because the inverter firmware does not provide valid selftest XML.
    /// </summary>
    public static class TemporaryParsing
    {
        public static bool ResponseNeedsParsing(string responseXml)
        {
            return responseXml.Contains("timeLimit\"");
        }

        public static string Parse(string responseXml)
        {
            return responseXml.Replace("timeLimit\"", "timeLimit=\"").Replace("selftTest", "selfTest");
        }
    }
}
