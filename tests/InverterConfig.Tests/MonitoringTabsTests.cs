using System;
using System.Collections.Generic;
using System.Threading;
using ComDLL.Protocols.Uss;
using Galaxy.Extensions;
using Galaxy.Services.Parameters;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core;
using InverterConfig.Core.Entities;
using InverterConfig.Core.ParameterAdapters;
using Xunit;

namespace InverterConfig.Tests
{
    /// <summary>
    /// The adapters of the grid-setting tabs, read from and saved to the simulator as the tabs do.
    /// </summary>
    public class MonitoringTabsTests : IClassFixture<SimulatorFixture>
    {
        private readonly Connection connection;

        public MonitoringTabsTests(SimulatorFixture fixture)
        {
            connection = fixture.Connection;
            if (!connection.CurrentConnectedState)
            {
                connection.Connect();
            }
        }

        [Fact]
        public void TheFirstEditAfterAReadIsKeptWithinTheLimitsTheBoxShows()
        {
            // Frequency monitoring: a fixed 0 to 50 Hz; fault ride through: the parameter's bounds (0 to 1.5) in percent.
            var maximumFrequency = new MaximumFrequencyParameterAdapter(1503, 1);
            var undervoltage = new PercentVariableLimitsParameterAdapter(972, 0);
            new List<IParameterAdapter> { maximumFrequency, undervoltage }.ReadAll(connection);
            Assert.Equal(0.1, maximumFrequency.ControlValue, 4);
            Assert.Equal(90, undervoltage.ControlValue, 4);

            maximumFrequency.ControlValue = 80;
            undervoltage.ControlValue = 200;

            Assert.Equal(50, maximumFrequency.ControlValue);
            Assert.Equal(50, maximumFrequency.MaxLimit);
            Assert.Equal(150, undervoltage.ControlValue, 4);
            Assert.Equal(0, undervoltage.MinLimit);
        }

        [Fact]
        public void TheDeviceRefusesAWriteBelowItsPasswordLevelOrBeyondItsLimits()
        {
            using (var device = new SimulatorFixture())
            {
                // Feed-in conditions (J17): the frequency limit is written straight to the device,
                // the connection time through the parameter service; SavingViewModel catches both
                // refusals.
                device.Connection.Connect();
                var frequency = new MinimumFrequencyParameterAdapter(1503, 0);
                var connectionTime = new ConnectionTimeParameterAdapter(1501, 0);
                new List<IParameterAdapter> { frequency, connectionTime }.ReadAll(device.Connection);
                Assert.Throws<UssException>(() => frequency.Save(device.Connection.Inverter));

                new PasswordService { Inverter = device.Connection.Inverter, SecurePassword = new[] { null, "partner-2105".ToSecureString() } }.SendPasswordToDevice();
                // Only the first edit after a read is clamped to 0..3600: the second reaches the device.
                connectionTime.ControlValue = 100;
                connectionTime.ControlValue = 5000;
                var refused = Assert.Throws<ParametersSavingException>(() => connectionTime.Save(device.Connection.Inverter));
                Assert.Equal(1501, refused.ParameterNumber);
                Assert.Equal(60u, device.Connection.Inverter.ReadSimpleParameter(1501, 0));
            }
        }

        [Fact]
        public void ALinkThatDropsDuringASaveFailsAsATimeoutAfterTheDropIsReported()
        {
            using (var device = new SimulatorFixture())
            {
                var dropped = new ManualResetEventSlim();
                device.Connection.DisconnectHandler = dropped.Set;
                device.Connection.Connect();
                var connectionTime = new ConnectionTimeParameterAdapter(1501, 0);
                new List<IParameterAdapter> { connectionTime }.ReadAll(device.Connection);
                device.Simulator.Stop();

                // SavingViewModel catches TimeoutException; the main window has been told of the drop.
                Assert.Throws<TimeoutException>(() => connectionTime.Save(device.Connection.Inverter));
                Assert.True(dropped.Wait(2000));
            }
        }

        [Fact]
        public void TheSpecialAdaptersSaveTheDeviceValueBack()
        {
            // Power reduction: the start AC voltage phase to phase (the device keeps it as phase to
            // neutral peak) and the return frequency, written raw.
            var startVoltage = new VoltageParameterAdapter(1226, 0);
            var returnFrequency = new ReturnFrequencyParameterAdapter(1206, 1);
            new List<IParameterAdapter> { startVoltage, returnFrequency }.ReadAll(connection);
            Assert.Equal(438.2, startVoltage.ControlValue, 4);
            Assert.Equal(49.9, returnFrequency.ControlValue, 4);

            new PasswordService { Inverter = connection.Inverter, SecurePassword = new[] { null, "partner-2105".ToSecureString() } }.SendPasswordToDevice();
            startVoltage.ControlValue = 400;
            returnFrequency.ControlValue = 49.5;
            foreach (SavingParameterAdapter adapter in new SavingParameterAdapter[] { startVoltage, returnFrequency })
            {
                adapter.Save(connection.Inverter);
            }

            var readBack = new List<IParameterAdapter> { new VoltageParameterAdapter(1226, 0), new ReturnFrequencyParameterAdapter(1206, 1) };
            readBack.ReadAll(connection);
            Assert.Equal(400, readBack[0].ControlValue, 4);
            Assert.Equal(49.5, readBack[1].ControlValue, 4);
        }
    }
}
