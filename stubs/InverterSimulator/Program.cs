// Stand-in for the inverter (README, "Stand-ins"): runs the simulated inverter until Ctrl+C.
// Usage: dotnet run --project stubs/InverterSimulator -- [port]   (default port 5001)
using System;
using System.Globalization;
using System.Threading;

namespace InverterSimulator
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5001;
            using (var server = new SimulatorServer(null, port) { TelnetPort = 23 })
            {
                server.Start();
                Console.WriteLine("Inverter simulator listening on 127.0.0.1:" + server.Port + " and Telnet port 23 (Ctrl+C stops it)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
        }
    }
}
