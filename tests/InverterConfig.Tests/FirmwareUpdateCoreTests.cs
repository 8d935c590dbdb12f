using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Galaxy.FirmwareUpdateCore;
using Xunit;

namespace InverterConfig.Tests
{
    public class FirmwareUpdateCoreTests
    {
        [Fact]
        public async Task TelnetGetPropertiesParsesTheSetAnswerOfTheDevice()
        {
            var listener = new TcpListener(IPAddress.Loopback, 23);
            listener.Start();
            try
            {
                var device = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        Write(stream, "Welcome\r\nshell> ");
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        Assert.Equal("set", reader.ReadLine());
                        Write(stream, "MAC_Address = 00:11:22:33:44:55\nDeviceType = 8\nshell> ");
                        Task.Delay(300).Wait();
                    }
                });

                var properties = await Telnet.GetProperties(IPAddress.Loopback);
                await device;

                Assert.Equal("00:11:22:33:44:55", properties["MAC_Address"]);
                Assert.Equal("8", properties["DeviceType"]);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void UpdateProtocolLogWritesATimestampedLine()
        {
            var path = Path.GetTempFileName();
            using (var log = new UpdateProtocolLog(path))
            {
                log.Log("Firmware update step: Finished");
            }

            var line = File.ReadAllText(path).TrimEnd();
            File.Delete(path);
            Assert.Matches(new Regex(@"^\[\d{4}-\d{2}-\d{2}, \d{2}:\d{2}:\d{2}\.\d{3}\] Firmware update step: Finished$"), line);
        }

        private static void Write(NetworkStream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
