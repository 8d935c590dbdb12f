// Stand-in for the inverter (README, "Stand-ins"): runs the simulated inverter until Ctrl+C.
// Usage: dotnet run --project stubs/InverterSimulator -- [port] [address]   (default 5001 on 127.0.0.1)
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace InverterSimulator
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5001;
            IPAddress address = args.Length > 1 ? IPAddress.Parse(args[1]) : IPAddress.Loopback;
            using (var server = new SimulatorServer(null, port) { Address = address, TelnetPort = 23 })
            {
                server.Start();
                Console.WriteLine("Inverter simulator listening on " + address + ":" + server.Port + " and Telnet port 23 (Ctrl+C stops it)");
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
