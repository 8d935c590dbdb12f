using System;
using System.Linq;
using CommandLine;

namespace InverterConfig.Helpers
{
    /// <summary>
    /// Reads the program's command line.
    /// </summary>
    public class CommandLineHelper
    {
        /// <summary>
        /// Speak RTP through USS frames also over Ethernet (--rtpoveruss).
        /// </summary>
        public static bool UseRtpOverUss { get; private set; }

        public void ParseCommandLineParameters()
        {
            var parser = new Parser(settings => settings.IgnoreUnknownArguments = true);
            parser.ParseArguments<Options>(Environment.GetCommandLineArgs().Skip(1))
                .WithParsed(options => UseRtpOverUss = options.UseRtpOverUss);
        }

        private class Options
        {
            [Option("rtpoveruss", HelpText = "Send RTP commands in USS frames.")]
            public bool UseRtpOverUss { get; set; }
        }
    }
}
