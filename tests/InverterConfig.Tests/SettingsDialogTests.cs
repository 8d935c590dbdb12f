using System;
using System.Collections.Generic;
using ComDLL.Device;
using Galaxy.Extensions;
using Galaxy.Services.Parameters;
using Galaxy.Services.PasswordsV3;
using InverterConfig.Core.CountryCode;
using InverterConfig.Core.Entities;
using InverterConfig.Core.ParameterAdapters;
using Xunit;

namespace InverterConfig.Tests
{
    /// <summary>
    /// Rules the settings dialogs rest on, against a simulator of their own.
    /// </summary>
    public class SettingsDialogTests
    {
        [Fact]
        public void ACountryOnceSetIsChangedOnlyFromTheServicePartnerOn()
        {
            using (var device = new SimulatorFixture())
            {
                device.Connection.Connect();
                var passwords = new PasswordService { Inverter = device.Connection.Inverter };
                var countryService = new CountryService(device.Connection, passwords);
                Login(passwords, "cust-2105");
                Assert.False(countryService.CheckIfCountryChangeAllowed());

                Login(passwords, "partner-2105");
                Assert.True(countryService.CheckIfCountryChangeAllowed());

                // No country any more: open to every level again.
                new ParameterService { Inverter = device.Connection.Inverter }.WriteParameterValue(600, 0d);
                Login(passwords, "1");
                Assert.Equal(SRPasswordLevel.All, passwords.PasswordLevel);
                Assert.True(countryService.CheckIfCountryChangeAllowed());
            }
        }

        [Fact]
        public void TheLoggingIntervalIsWrittenWithTheLoggerStoppedAndStartedAgain()
        {
            using (var device = new SimulatorFixture())
            {
                device.Connection.Connect();
                var inverter = (Device)device.Connection.Inverter;
                new ParameterService { Inverter = inverter }.WriteParameterValue(450, 0d);
                // As DataLoggerSettingsViewModel builds and saves it: seconds.
                var interval = new DataLoggerUshortParameterAdapter(451, 0);
                new List<IParameterAdapter> { interval }.ReadAll(device.Connection);
                Assert.Equal(900, interval.ControlValue);

                interval.ControlValue = 300;
                interval.Save(inverter);

                Assert.Equal((ushort)300, inverter.ReadSimpleParameter(451, 0));
                Assert.Equal((ushort)1, inverter.ReadSimpleParameter(450, 0));
            }
        }

        [Fact]
        public void PortalDatesAreSetAndReadBackAndTheTestFunctionSucceeds()
        {
            using (var device = new SimulatorFixture())
            {
                // As PortalViewModel saves and refreshes the last-sent dates (J39).
                device.Connection.Connect();
                device.Connection.SetSendDataDate(new DateTime(2024, 3, 1, 10, 15, 30));
                device.Connection.SetSendErrorDate(new DateTime(1970, 1, 1));

                Assert.Equal(new DateTime(2024, 3, 1, 10, 15, 30), device.Connection.GetLastDateData());
                Assert.Equal(new DateTime(1970, 1, 1), device.Connection.GetLastDateError());
                Assert.True(device.Connection.SendPortalTestFunction());
            }
        }

        private static void Login(PasswordService passwords, string password)
        {
            var secure = password.ToSecureString();
            passwords.SecurePassword = new[] { secure, secure, secure, secure };
            passwords.SendPasswordToDevice();
        }
    }
}
