/*
 * Tests the firmware update service against simulator devices. Each update test starts a device on
 * a loopback address of its own, writes a package file with Package, points the service at the
 * device's Ethernet port through Service, and awaits StartUpdate while recording the reported
 * steps and progress. Afterwards Ask sends INFO over a fresh TCP connection, and the reply shows
 * which firmware version the device now reports. Package keeps the path of the file it writes, so
 * Dispose deletes it after the test. The version comparison is tested statically, without a
 * device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using ComDLL.ConnectionSettings;
using Galaxy.FirmwareUpdateCore;
using InverterSimulator;
using Xunit;

namespace InverterConfig.Tests
{
    /// <summary>
    /// The Telnet port of the burn status is fixed (23): each device listens on a loopback address
    /// of its own, so runs side by side don't meet there.
    /// </summary>
    public class FirmwareUpdateCoreTests : IDisposable
    {
        /// <summary>
        /// Path of the file written by Package, or null when no package was made; only the last
        /// path is kept.
        /// </summary>
        private string package;

        [Fact]
        public async Task UpdateUploadsAndBurnsThePackageOnTheDevice()
        {
            using (var device = new SimulatorServer { Address = IPAddress.Parse("127.0.0." + Random.Shared.Next(2, 255)), TelnetPort = 23 })
            {
                device.Start();
                var service = Service(device, Package("2105", "100-02-13-00"));
                var steps = new List<UpdateStep>();
                var progress = new List<int>();
                bool burnSent = false;
                service.UpdateStatusChanged += (s, info) => steps.Add(info.UpdateStep);
                service.UpdateProgressChanged += (s, p) => progress.Add(p);
                // The flag is true only when the burn is sent right after the upload step was
                // reported, so the burn comes after the upload and before the wait for burn
                // progress.
                service.BurnSent += s => burnSent = steps.Count > 0 && steps.Last() == UpdateStep.FirmwarePackageUploading;

                var result = await service.StartUpdate();

                Assert.True(result.Successful, result.FinishedStateTextDetail);
                Assert.True(burnSent);
                // Steps can be reported more than once, so Distinct compares them in the order
                // each one first appears.
                Assert.Equal(new[] { UpdateStep.PerformUpdateStarted, UpdateStep.FirmwarePackageUploading, UpdateStep.WaitingForBurnProgress, UpdateStep.Finished }, steps.Distinct());
                // Progress climbs to 100 twice: first 40, 81, 100, then 25, 50, 75, 100, so it
                // restarts from the bottom between the two runs.
                Assert.Equal(new[] { 40, 81, 100, 25, 50, 75, 100 }, progress);
                // The spaces on both sides make the version match only as a whole field of the
                // INFO line.
                Assert.Contains(" 100-02-13-00 ", Ask(device, "INFO"));
            }
        }

        [Fact]
        public async Task UpdateFailsWithTheErrorCodeOfTheDevice()
        {
            using (var device = new SimulatorServer { Address = IPAddress.Parse("127.0.0." + Random.Shared.Next(2, 255)), TelnetPort = 23 })
            {
                device.Start();
                // The simulator rejects device type "9999", so no burn happens and the device
                // keeps the version it had.
                var service = Service(device, Package("9999", "100-02-13-00"));
                UpdateInfo last = null;
                service.UpdateStatusChanged += (s, info) => last = info;

                var result = await service.StartUpdate();

                // A failure is neither successful nor canceled.
                Assert.False(result.Successful || result.Canceled);
                Assert.Equal(UpdateStep.PerformUpdateFailed_Error, last.UpdateStep);
                Assert.Equal(new[] { -33 }, last.ErrorCodes);
                Assert.Equal("-33: The FW Package do not support the device (PNU 20)", result.ErrorCodeText);
                Assert.Contains(" 100-02-12-03 ", Ask(device, "INFO"));
            }
        }

        [Fact]
        public void IsDowngradeAttemptedComparesTheVersionFields()
        {
            // The fields are compared one by one: 09 against 12 in the third field makes it a
            // downgrade, 13 against 12 does not.
            Assert.True(UpdateService.IsDowngradeAttempted("100-01-09-12", "100-01-12-03"));
            Assert.False(UpdateService.IsDowngradeAttempted("100-01-13-00", "100-01-12-03"));
        }

        private static UpdateService Service(SimulatorServer device, string package)
        {
            // The device's port is narrowed to ushort for the Ethernet settings.
            return new UpdateService
            {
                Filename = package,
                ConnectionSettings = new EthernetConnectionSettings { IpAddress = device.Address.ToString(), Port = (ushort)device.Port }
            };
        }

        /// <summary>
        /// A .rfwps package: "RFWPS type version length sha256hex\n" and a 40000-byte payload.
        /// </summary>
        private string Package(string deviceType, string version)
        {
            // The byte cast keeps only the low 8 bits, so the payload repeats 0 to 255; for
            // example, i = 256 gives 0.
            byte[] payload = Enumerable.Range(0, 40000).Select(i => (byte)i).ToArray();
            // The header holds the length in decimal and the SHA-256 of the payload as uppercase
            // hex, and ends with a newline.
            string header = $"RFWPS {deviceType} {version} {payload.Length} {Convert.ToHexString(SHA256.HashData(payload))}\n";

            // The "N" format writes the GUID without hyphens, so parallel runs never share a file
            // name.
            string path = Path.Combine(Path.GetTempPath(), $"Pkg_{version}_{Guid.NewGuid():N}.rfwps");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(header).Concat(payload).ToArray());
            // The assignment records the path for Dispose and returns it in one step.
            return package = path;
        }

        private static string Ask(SimulatorServer device, string request)
        {
            // Each request opens a new connection to the device's main port, not to the Telnet
            // port.
            using (var client = new TcpClient(device.Address.ToString(), device.Port))
            {
                var stream = client.GetStream();
                Write(stream, request + "\n");
                // Only the first line of the reply is read and returned.
                return new StreamReader(stream, Encoding.ASCII).ReadLine();
            }
        }

        private static void Write(NetworkStream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            // The field is still null when a test never called Package, as the version comparison
            // test shows.
            if (package != null)
            {
                File.Delete(package);
            }
        }
    }
}
