/*
 * Each test starts and disposes a simulator of its own, so the country, logger, portal and
 * password changes made here stay out of the fixtures other classes share. The tests check the
 * level rule for changing a country, how the logging interval is saved while the logger runs, that
 * portal dates round-trip, and a portal test against a local listener that answers HTTP. Login
 * fills all four password slots with the same value before sending it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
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
            // The test writes the country parameter and changes password levels, so it uses a
            // device of its own.
            using (var device = new SimulatorFixture())
            {
                device.Connection.Connect();
                var passwords = new PasswordService { Inverter = device.Connection.Inverter };
                var countryService = new CountryService(device.Connection, passwords);
                Login(passwords, "cust-2105");
                // Customer level is refused while the device has a country set.
                Assert.False(countryService.CheckIfCountryChangeAllowed());

                Login(passwords, "partner-2105");
                Assert.True(countryService.CheckIfCountryChangeAllowed());

                // No country any more: open to every level again.
                new ParameterService { Inverter = device.Connection.Inverter }.WriteParameterValue(600, 0d);
                // After the country is cleared, the lowest login is allowed to change it.
                Login(passwords, "1");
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
                // The logger is stopped first, so the value of 450 checked after the save shows
                // that Save itself started it again.
                new ParameterService { Inverter = inverter }.WriteParameterValue(450, 0d);
                // As DataLoggerSettingsViewModel builds and saves it: seconds.
                var interval = new DataLoggerUshortParameterAdapter(451, 0);
                new List<IParameterAdapter> { interval }.ReadAll(device.Connection);
                // The interval reads back as 900 before any edit.
                Assert.Equal(900, interval.ControlValue);

                interval.ControlValue = 300;
                interval.Save(inverter);

                Assert.Equal((ushort)300, inverter.ReadSimpleParameter(451, 0));
                // The logger is running again after the interval was written.
                Assert.Equal((ushort)1, inverter.ReadSimpleParameter(450, 0));
            }
        }

        [Fact]
        public void PortalDatesAreSetAndReadBack()
        {
            using (var device = new SimulatorFixture())
            {
                // As PortalViewModel saves and refreshes the last-sent dates (J39).
                device.Connection.Connect();
                device.Connection.SetSendDataDate(new DateTime(2024, 3, 1, 10, 15, 30));
                // The epoch date has to round-trip as well.
                device.Connection.SetSendErrorDate(new DateTime(1970, 1, 1));

                Assert.Equal(new DateTime(2024, 3, 1, 10, 15, 30), device.Connection.GetLastDateData());
                Assert.Equal(new DateTime(1970, 1, 1), device.Connection.GetLastDateError());
            }
        }

        [Fact]
        public void ThePortalTestSucceedsOnlyWhileThePortalServerAnswers()
        {
            using (var device = new SimulatorFixture())
            {
                // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
                // for the URL.
                var portal = new TcpListener(IPAddress.Loopback, 0);
                portal.Start();
                // Accepts only one client, reads the request headers up to the blank line, sends a
                // fixed 200 reply and closes the connection.
                Task.Run(() =>
                {
                    using (TcpClient client = portal.AcceptTcpClient())
                    {
                        var reader = new StreamReader(client.GetStream());
                        // ReadLine returns an empty string at the blank line that ends the headers
                        // and null when the stream closes, and either one ends the loop.
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }

                        // The Content-Length of 40 equals the byte count of the XML body.
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 40\r\nConnection: close\r\n\r\n<response><status>OK</status></response>");
                        client.GetStream().Write(answer, 0, answer.Length);
                    }
                });
                // The server URL, set as PortalViewModel saves it (J39).
                device.Connection.Connect();
                // The format string takes the parameter number, the index and the quoted string
                // value.
                device.Connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.SetStringParameter {0}, {1}, \"{2}\"", (ushort)471, 0, "127.0.0.1:" + ((IPEndPoint)portal.LocalEndpoint).Port);

                // The first call is answered by the one connection the background task accepts.
                Assert.True(device.Connection.SendPortalTestFunction());
                portal.Stop();
                // With the listener stopped, the connection is refused and the portal test reports
                // failure.
                Assert.False(device.Connection.SendPortalTestFunction());
            }
        }

        private static void Login(PasswordService passwords, string password)
        {
            var secure = password.ToSecureString();
            // The same secure password goes into all four slots.
            passwords.SecurePassword = new[] { secure, secure, secure, secure };
            passwords.SendPasswordToDevice();
        }
    }
}
