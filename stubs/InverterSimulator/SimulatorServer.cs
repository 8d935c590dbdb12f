// Stand-in for the inverter (README, "Stand-ins"): the simulated device listening on
// 127.0.0.1 (or the address it is given), one line protocol session per client connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace InverterSimulator
{
    /// <summary>
    /// Serves one simulated inverter on a port of Address. A moment (ResetDelay) after answering
    /// DORBETEC.Reset it drops every connection, and listens again once RebootTime has passed.
    /// </summary>
    public class SimulatorServer : IDisposable
    {
        private static readonly TimeSpan ResetDelay = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan RebootTime = TimeSpan.FromSeconds(3);
        private readonly Inverter inverter;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private TcpListener telnetListener;
        private bool stopped;

        /// <param name="dataFile">The device's data file; null takes InverterData.txt beside the program.</param>
        /// <param name="port">0 takes a free port.</param>
        public SimulatorServer(string dataFile = null, int port = 0)
        {
            inverter = new Inverter(dataFile ?? Path.Combine(AppContext.BaseDirectory, "InverterData.txt"));
            Port = port;
        }

        /// <summary>
        /// The port listened on (the actual one once started).
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// The address listened on, 127.0.0.1 unless set; the device's P410 holds it.
        /// </summary>
        public IPAddress Address { get; set; } = IPAddress.Loopback;

        /// <summary>
        /// The Telnet port (23) on which the firmware update polls "burnstatus"; 0 opens none.
        /// </summary>
        public int TelnetPort { get; set; }

        public void Start()
        {
            lock (clients)
            {
                inverter.SetOwnAddress(Address);
                listener = new TcpListener(Address, Port);
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var accepting = listener;
                new Thread(() => Accept(accepting)) { IsBackground = true }.Start();
                if (TelnetPort != 0 && telnetListener == null)
                {
                    telnetListener = new TcpListener(Address, TelnetPort);
                    telnetListener.Start();
                    new Thread(AcceptTelnet) { IsBackground = true }.Start();
                }
            }
        }

        public void Stop()
        {
            lock (clients)
            {
                stopped = true;
                telnetListener?.Stop();
                DropAll();
            }
        }

        public void Dispose() => Stop();

        private void Accept(TcpListener accepting)
        {
            try
            {
                while (true)
                {
                    TcpClient client = accepting.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }

                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// Telnet: a banner ending in the shell prompt, one command, its answer and the prompt again.
        /// </summary>
        private void AcceptTelnet()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = telnetListener.AcceptTcpClient())
                    {
                        var reader = new StreamReader(client.GetStream());
                        var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                        writer.Write("Inverter shell\r\nshell> ");
                        string answer = reader.ReadLine()?.Trim() == "burnstatus" ? inverter.Answer("BURNSTATUS", new Session()).Substring(3) : "unknown command";
                        writer.Write(answer + "\r\nshell> ");
                    }
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            var session = new Session();
            try
            {
                var reader = new StreamReader(client.GetStream());
                var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    writer.WriteLine(inverter.Answer(line.TrimEnd('\r'), session));
                    if (session.ResetRequested)
                    {
                        // The program disconnects on its own first.
                        session.ResetRequested = false;
                        new Thread(() =>
                        {
                            Thread.Sleep(ResetDelay);
                            Reboot();
                        }) { IsBackground = true }.Start();
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The client or the device closed the connection.
            }
            finally
            {
                client.Close();
                lock (clients)
                {
                    clients.Remove(client);
                }
            }
        }

        private void Reboot()
        {
            lock (clients)
            {
                DropAll();
            }

            Thread.Sleep(RebootTime);
            lock (clients)
            {
                if (!stopped)
                {
                    Start();
                }
            }
        }

        private void DropAll()
        {
            listener?.Stop();
            foreach (TcpClient client in clients)
            {
                client.Close();
            }

            clients.Clear();
        }
    }
}
