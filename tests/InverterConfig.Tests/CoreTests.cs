/*
 * Tests the configuration core against an inverter simulator running in the test process.
 * SimulatorFixture starts the simulator and builds one unconnected Connection to it. CoreTests
 * shares that fixture across its facts and connects it in the constructor when it is down. Facts
 * that disconnect, reboot or need altered device data build their own SimulatorFixture. ConnectTo
 * writes a regex-edited copy of the simulator's data file to a temporary path, so that the connect
 * fails on compatibility. CoreRuleTests uses no device and checks subnet ranges, IP byte joining
 * and temperature conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ComDLL.ConnectionSettings;
using Galaxy.Extensions;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.Entities;
using InverterConfig.Core.Enums;
using InverterConfig.Core.Exceptions;
using InverterConfig.Core.Ethernet;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.InverterScan;
using InverterConfig.Core.Managers;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Core.Reboot;
using InverterSimulator;
using Xunit;

namespace InverterConfig.Tests
{
    /// <summary>
    /// A simulator started in the test process on a free loopback port, and a connection to it as
    /// the main window makes one.
    /// </summary>
    public sealed class SimulatorFixture : IDisposable
    {
        public SimulatorFixture() : this(null)
        {
        }

        /// <summary>
        /// The public constructor passes null here; ConnectTo passes a temporary file that holds
        /// edited device data.
        /// </summary>
        internal SimulatorFixture(string dataFile)
        {
            Simulator = new SimulatorServer(dataFile);
            Simulator.Start();
            // The Connection is only configured here; callers must call Connect themselves.
            Connection = new Connection
            {
                CompanyName = "InverterConfig.Tests",
                ConnectionSettings = new EthernetConnectionSettings { IpAddress = "127.0.0.1", Port = Port }
            };
        }

        public SimulatorServer Simulator { get; }

        /// <summary>
        /// The simulator's port is narrowed to ushort, the type that the Ethernet settings and
        /// ScanRange take.
        /// </summary>
        public ushort Port => (ushort)Simulator.Port;

        public Connection Connection { get; }

        public void Dispose()
        {
            // Disconnect runs before Stop, so the client closes its own link instead of seeing the
            // server disappear under it.
            Connection.Disconnect();
            Simulator.Stop();
        }
    }

    public class CoreTests : IClassFixture<SimulatorFixture>
    {
        private readonly SimulatorFixture fixture;

        public CoreTests(SimulatorFixture fixture)
        {
            this.fixture = fixture;
            // xUnit builds a new CoreTests for each fact but passes the same fixture, so the
            // connection is opened only when it is not already up.
            if (!fixture.Connection.CurrentConnectedState)
            {
                fixture.Connection.Connect();
            }
        }

        private Connection Connection => fixture.Connection;

        [Fact]
        public void ConnectReadsTheDeviceDetailsTheMainWindowShows()
        {
            Assert.True(Connection.CurrentConnectedState);
            // The details string is the IP address and the port joined by a colon.
            Assert.Equal("127.0.0.1:" + fixture.Port, Connection.ConnectionDetailsString);
            Assert.Equal("2105", Connection.DeviceType);
            Assert.Equal("SR2105A0012345", Connection.SerialNumber);
            Assert.Equal("100-02-12-03", Connection.FirmwarePackageVersion);
            Assert.Equal(2, Connection.GetCompatibilityNumber());
            Assert.Equal("Roof South", Connection.ReadInverterName());
            Assert.Equal("Germany", Connection.ReadCountryName());
            Assert.Equal(374, Connection.Inverter.ReadMaxPeakVoltage());
        }

        [Fact]
        public void ATabReadsItsValuesAndSavesAChangedOne()
        {
            // As FeedInConditionsViewModel builds them: parameter 1502, minimum and maximum voltage in percent.
            var minimum = new MinimumVoltageParameterAdapter(1502, 0);
            var maximum = new MaximumVoltageParameterAdapter(1502, 1);
            var controls = new List<IParameterAdapter> { minimum, maximum };

            controls.ReadAll(Connection);
            // The third argument is the number of decimal places that xUnit rounds both doubles to
            // before comparing.
            Assert.Equal(85, minimum.ControlValue, 4);
            Assert.Equal(110, maximum.ControlValue, 4);

            // Saving grid limits takes the service partner's password, entered as the password window does.
            new PasswordService { Inverter = Connection.Inverter, SecurePassword = new[] { null, "partner-2105".ToSecureString() } }.SendPasswordToDevice();
            // Save lives on SavingParameterAdapter, so the adapter is cast before the new value is
            // written to the inverter.
            maximum.ControlValue = 115;
            ((SavingParameterAdapter)maximum).Save(Connection.Inverter);

            // A fresh adapter is used so that the checked value comes from the device and not from
            // the state kept by the adapter that saved it.
            var readBack = new MaximumVoltageParameterAdapter(1502, 1);
            new List<IParameterAdapter> { readBack }.ReadAll(Connection);
            Assert.Equal(115, readBack.ControlValue, 4);
        }

        [Fact]
        public void ScanFindsExactlyTheRunningSimulatorAndRejectsABadRange()
        {
            var scanService = new ScanService();
            var found = new List<IpScannedEventArgs>();
            bool completed = false;
            // The handler locks the list because the scan may raise IpScanned from more than one
            // thread.
            scanService.IpScanned += (sender, e) => { lock (found) found.Add(e); };
            scanService.ScanCompleted += (sender, e) => completed = true;

            scanService.ScanRange("127.0.0.1", "127.0.0.3", fixture.Port);

            // The flag is already set when ScanRange returns, so the scan raises ScanCompleted
            // before it returns.
            Assert.True(completed);
            var inverter = Assert.Single(found);
            Assert.Equal("127.0.0.1", inverter.ConnectionDetails.IpAddress);
            Assert.Equal("SR2105A0012345", inverter.InverterInfo.Serial);
            Assert.Equal("SR 10K 3P", inverter.InverterInfo.InverterType);
            Assert.Equal(DeviceCompatibility.Compatible, inverter.InverterInfo.Compatibility);
            // A start address above the end address is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => scanService.ScanRange("127.0.0.3", "127.0.0.1", fixture.Port));
        }

        [Fact]
        public void RebootSendsTheResetAndTheWindowDisconnectsBeforeTheDeviceResets()
        {
            using (var device = new SimulatorFixture())
            {
                bool lost = false;
                // DisconnectHandler records an unexpected loss of the link; a deliberate
                // Disconnect must not fire it.
                device.Connection.DisconnectHandler = () => lost = true;
                device.Connection.Connect();
                var rebootService = new RebootService();
                ActionAfterRebootEventArgs raised = null;
                bool calledBack = false;
                // As MainWindowViewModel.DisconnectIfConnected, run by WaitAndDoActionEvent.
                rebootService.RebootRequested += (sender, e) =>
                {
                    raised = e;
                    // EnableSRAutoFlush is called before Disconnect, in the same order the window
                    // uses.
                    device.Connection.EnableSRAutoFlush();
                    device.Connection.Disconnect();
                };

                rebootService.Reboot(device.Connection, true, true, () => calledBack = true, "Settings saved");

                // raised is set by the time Reboot returns, so RebootRequested fires synchronously
                // within the call.
                Assert.Equal(ActionAfterReboot.TriggerReconnect, raised.Action);
                Assert.True(calledBack);
                Assert.False(lost, "the window was told the connection was lost");
                // A moment later the device resets: nothing answers during the reboot.
                Thread.Sleep(2000);
                Assert.Throws<BusinessConnectException>(() => device.Connection.Connect());
            }
        }

        [Fact]
        public void ReconnectOpensTheSameConnectionAgainAndReportsTheLinkUp()
        {
            using (var device = new SimulatorFixture())
            {
                // As the main window's Reconnect does with its one Connection: disconnect, connect again.
                int connected = 0;
                // ConnectHandler counts the links that come up, so after connect, disconnect and
                // connect it reads 2.
                device.Connection.ConnectHandler = () => connected++;
                device.Connection.Connect();
                // Disconnect returns true here because it closed an open link.
                Assert.True(device.Connection.Disconnect());
                Assert.False(device.Connection.CurrentConnectedState);

                device.Connection.Connect();

                Assert.True(device.Connection.CurrentConnectedState);
                Assert.Equal(2, connected);
                // Reading the name proves that the reopened link carries requests, not only that
                // its state flag is set.
                Assert.Equal("Roof South", device.Connection.ReadInverterName());
            }
        }

        [Fact]
        public void ConnectRejectsAnOldDeviceAndOneNotSetCompatible()
        {
            // The first edit changes a value on the line beginning "device", and Connect then
            // rejects the device as TotallyIncompatible.
            Assert.Equal(DeviceCompatibility.TotallyIncompatible, ConnectTo(@"(?m)^(device .*) 312\.4", "$1 299.0").Compatibility);
            // ${1}0 is needed because $10 would be read as group ten; the edit sets
            // CompatibilityNumber from 1 to 0 on the line beginning "200", which gives
            // NOT_SUPPORTED.
            Assert.Equal(DeviceCompatibility.NOT_SUPPORTED, ConnectTo(@"(?m)^(200 .*CompatibilityNumber +)1", "${1}0").Compatibility);
        }

        /// <summary>
        /// The exception is returned so that the caller can check its Compatibility value.
        /// </summary>
        private static CompatibilityException ConnectTo(string pattern, string replacement)
        {
            string dataFile = Path.GetTempFileName();
            // The template is InverterData.txt from the test output directory; only the lines that
            // match the pattern change.
            File.WriteAllText(dataFile, Regex.Replace(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "InverterData.txt")), pattern, replacement));
            try
            {
                using (var device = new SimulatorFixture(dataFile))
                {
                    // Returning from inside the using block still disposes the fixture first, and
                    // then the finally block deletes the temporary file.
                    return Assert.Throws<CompatibilityException>(() => device.Connection.Connect());
                }
            }
            finally
            {
                File.Delete(dataFile);
            }
        }

        [Fact]
        public void NominalValuesAreReadAndCheckedAgainstTheMaximumPeakVoltage()
        {
            // The static peak is taken from the device before the allowed maximum is derived from
            // it.
            VoltageManager.MaxPhaseToNeutralVoltagePeak = Connection.Inverter.ReadMaxPeakVoltage();
            double maximum = NominalValuesManager.GetMaxAllowedVoltagePhaseToPhaseEffective();

            double nominal = NominalValuesManager.GetNominalVoltage(Connection.Inverter, Connection.FirmwarePackageVersion);

            Assert.Equal(398.37, nominal, 2);
            Assert.Equal(230, NominalValuesManager.GetConventionalNominalVoltage(Connection.Inverter, Connection.FirmwarePackageVersion));
            Assert.True(NominalValuesManager.NominalValuesOk(maximum, 50));
            // Exactly the maximum passes and one volt above it fails, so the check includes its
            // boundary.
            Assert.False(NominalValuesManager.NominalValuesOk(maximum + 1, 50));
        }

        [Fact]
        public void CapabilitiesDetectedFromWhatTheDeviceTellsChooseTheTabs()
        {
            // As MainWindowViewModel gathers it after the connect.
            var information = new DeviceInformation
            {
                Commands = Connection.GetCommands(),
                FirmwarePackageVersion = Connection.FirmwarePackageVersion,
                DeviceDerating = Connection.ReadDeviceCapabilities(),
                FRTEnabled = Connection.Inverter.CheckIsFRTEnabled()
            };

            // Detect turns the commands, the derating names, the FRT flag and the firmware version
            // into the flags and options that choose the tabs.
            DeviceCapabilities capabilities = new DeviceCapabilitiesDetector(information).Detect();

            Assert.Contains(GridOptions.PowerReductionOverVoltage, capabilities.GridOptions);
            Assert.Contains(GridOptions.FRT, capabilities.GridOptions);
            Assert.Equal(FrequencyType.OverFrequency, capabilities.FrequencyType);
            Assert.True(capabilities.SCBScan);
            Assert.False(capabilities.CustomizedFirmware);

            // With no commands, the derating names "OverFrequencyDidt" and "Unknown", FRT off and
            // firmware "CUSTOM", the options reduce to over-frequency power reduction alone, the
            // unknown name adds nothing, SCBScan turns off and CustomizedFirmware turns on.
            information.Commands.Clear();
            information.DeviceDerating = new List<string> { "OverFrequencyDidt", "Unknown" };
            information.FRTEnabled = false;
            information.FirmwarePackageVersion = "CUSTOM";
            capabilities = new DeviceCapabilitiesDetector(information).Detect();
            Assert.Equal(new[] { GridOptions.PowerReductionOverFrequency }, capabilities.GridOptions);
            Assert.Equal(FrequencyType.OverFrequencyDidt, capabilities.FrequencyType);
            Assert.False(capabilities.SCBScan);
            Assert.True(capabilities.CustomizedFirmware);
        }
    }

    public class CoreRuleTests
    {
        [Fact]
        public void SubnetScanCoversTheHostsOfTheSubnet()
        {
            var network = new NetworkService();

            IPAddressRange range = network.GetRangeOfSubnet("192.168.10.77", "255.255.255.0");
            Assert.Equal("192.168.10.1", range.Start);
            Assert.Equal("192.168.10.254", range.End);
        }

        [Fact]
        public void IPParameterWrapperJoinsAndSplitsTheFourBytes()
        {
            // Four byte adapters on parameter 410, with indices 0 to 3, hold the address from the
            // first octet to the last.
            var wrapper = new IPParameterWrapper
            {
                ControlsList = Enumerable.Range(0, 4).Select(i => (SavingParameterAdapter)new IPByteParameterAdapter(410, (ushort)i)).ToList()
            };

            // The dotted string is split into the four control values in order.
            wrapper.SetIpFromString("192.168.10.25");

            Assert.Equal(new double[] { 192, 168, 10, 25 }, wrapper.ControlsList.Select(c => c.ControlValue));
            wrapper.ControlsList[3].ControlValue = 7;
            // IpToString joins the current control values, so changing index 3 to 7 gives
            // 192.168.10.7.
            Assert.Equal("192.168.10.7", wrapper.IpToString());
        }

        [Fact]
        public void TemperatureAdapterShowsCelsiusInFahrenheitAndBack()
        {
            // Imperial units make the adapter show Fahrenheit in ScaledValue while ControlValue
            // keeps Celsius.
            var adapter = ParameterAdapterFactory.GetTemperatureParameterAdapter(92, 0, SystemOfUnits.Imperial);

            adapter.ControlValue = 100;
            // 100 °C × 9/5 + 32 = 212 °F.
            Assert.Equal(212, adapter.ScaledValue, 6);
            Assert.Equal("°F", adapter.MeasurementUnit);

            adapter.ScaledValue = 32;
            // Going the other way, (32 − 32) × 5/9 = 0 °C.
            Assert.Equal(0, adapter.ControlValue, 6);
        }
    }
}
