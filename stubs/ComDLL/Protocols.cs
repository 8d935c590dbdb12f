// Stand-in for ComDLL, the maker's device-communication library (README, "Stand-ins"):
// RTP commands to the device and the protocol errors.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ComDLL.Device;

namespace ComDLL.Protocols.Rtp
{
    /// <summary>
    /// The device answered a request with an error reply.
    /// </summary>
    public class RtpException : Exception
    {
        public RtpException(string message) : base(message) { }
    }

    /// <summary>
    /// RTP commands, sent over the protocol manager's link.
    /// </summary>
    public class RtpProtocol
    {
        private static readonly Regex ListItem = new Regex("\"(?<v>[^\"]*)\"|(?<v>[^,\\s][^,]*)");
        private readonly ProtocolManager manager;

        internal RtpProtocol(ProtocolManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// Returns the raw reply of the device (text replies stand in quotes).
        /// </summary>
        public string SendRtpCommand(string command)
        {
            return manager.Request("RTP " + command);
        }

        /// <summary>
        /// The args fill the composite format string; the reply comes back without its quotes.
        /// Without args the command is sent as it stands, braces included.
        /// </summary>
        public T CallSpecialFunction<T>(string command, params object[] args)
        {
            string reply = SendRtpCommand(args.Length == 0 ? command : string.Format(CultureInfo.InvariantCulture, command, args));
            if (reply.Length > 1 && reply[0] == '"' && reply[reply.Length - 1] == '"')
            {
                reply = reply.Substring(1, reply.Length - 2);
            }

            return (T)Convert.ChangeType(reply, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The device replies with a comma-separated list; the result is an object[] whose
        /// elements take the given types in turn.
        /// </summary>
        public object CallSpecialFunctionArray(string command, Type[] resultTypes)
        {
            return ListItem.Matches(SendRtpCommand(command)).Cast<Match>()
                .Select((m, i) => Convert.ChangeType(m.Groups["v"].Value.Trim(), resultTypes[i % resultTypes.Length], CultureInfo.InvariantCulture))
                .ToArray();
        }
    }
}

namespace ComDLL.Protocols.Uss
{
    /// <summary>
    /// The device refused a parameter write with an error reply.
    /// </summary>
    public class UssException : Exception
    {
        public UssException(string message) : base(message) { }
    }
}
