/*
 * Runs Galaxy services against simulators that each test starts through Connect. The export test
 * sets values on one device, exports its parameters to an XML list, deserializes that list, logs
 * in on a second device at partner level and imports every group, then compares each exported
 * parameter on both devices. The other tests convert a factored value through ParameterService and
 * raise and clear the password level through PasswordService. Every simulator started goes into
 * the list, and Dispose stops them all after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using Galaxy.Extensions;
using Galaxy.ImportExportV3;
using Galaxy.Services.Parameters;
using Galaxy.Services.PasswordsV3;
using Galaxy.Services.Xml;
using InverterSimulator;
using Xunit;

namespace InverterConfig.Tests
{
    public class GalaxyServicesTests : IDisposable
    {
        /// <summary>
        /// Connect adds each simulator it starts; Dispose stops all of them, including those of a
        /// test that failed.
        /// </summary>
        private readonly List<SimulatorServer> simulators = new List<SimulatorServer>();

        [Fact]
        public void ExportedParametersImportIntoAnotherInverter()
        {
            // Two separate simulators, so the import reaches a device that did not hold the
            // written values.
            Device source = Connect(), target = Connect();
            // 451 is imported between DataLoggerControl 450 = 0 and 450 = 1.
            source.WriteParameterValue(new ParameterValue(source.Parameters.ParametersList[451], 0, 300), 3000);
            source.WriteParameterValue(new ParameterValue(source.Parameters.ParametersList[484], 0, 1), 3000);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xplst");
            // RepoFile finds the category definition by walking up from the build output
            // directory.
            new ParameterExportService { Device = source, ExportFilePath = file, CategoryDefinitionFilePath = RepoFile("005_InverterConfig/CategoriesDefinition.ipcd") }.Export();

            var data = (ParameterExportData)XmlService.DeserializeXmlFile(file, typeof(ParameterExportData));
            File.Delete(file);
            // The target is raised to partner level first, so the import is allowed to write.
            Login(target, "partner-2105");
            // Selecting every exported group key makes the import write every group in the file.
            new ParameterImportService(target) { SelectedCategories = data.ParameterGroups.Select(g => g.GroupKey).ToList() }.SaveToDevice(data);

            var exported = data.ParameterGroups.SelectMany(g => g.Parameters).ToList();
            // Checking for one known parameter makes sure the comparison below does not run over
            // an empty list.
            Assert.Contains(exported, p => p.PNU == 1455);
            // Each exported parameter is read from both devices with its index narrowed to byte,
            // and the values must match.
            Assert.All(exported, p => Assert.Equal(source.ReadSimpleParameter(p.PNU, (byte)p.Index), target.ReadSimpleParameter(p.PNU, (byte)p.Index)));
            // The 300 written on the source made it through the export and import.
            Assert.Equal((ushort)300, target.ReadSimpleParameter(451, 0));
        }

        [Fact]
        public void ParameterServiceWritesAndReadsFactoredValues()
        {
            var service = new ParameterService { Inverter = Connect(), CheckConnectHandlerWhenReading = true };

            // LastPowerControlSetPoint: uint, factor 0.001.
            service.WriteParameterValue(1168, 2.5);
            // With factor 0.001, the 2.5 is stored raw as 2500, and reading back turns it into 2.5
            // again.
            Assert.Equal(2500u, ((Device)service.Inverter).ReadSimpleParameter(1168, 0));
            Assert.Equal(2.5, service.ReadInverterParameter(1168));
        }

        [Fact]
        public void PasswordServiceRaisesAndClearsTheLevelOnTheInverter()
        {
            Device device = Connect();
            var levels = new List<SRPasswordLevel>();
            // The list records each level change event raised while logging in.
            PasswordService passwords = Login(device, "intern-2105", levels);

            Assert.Equal(SRPasswordLevel.Intern, passwords.GetActivePasswordLevel());

            // As MainWindowViewModel.ClearPasswordOnDevice does.
            var clear = "1".ToSecureString();
            // Four copies of "1" send the level back down, and the inverter then reports All.
            passwords.SecurePassword = new[] { clear, clear, clear, clear };
            passwords.SendPasswordToDevice();
            Assert.Equal(SRPasswordLevel.All, passwords.GetActivePasswordLevel());
            // Exactly two changes were raised, the login and the clear, in that order.
            Assert.Equal(new[] { SRPasswordLevel.Intern, SRPasswordLevel.All }, levels);
        }

        public void Dispose()
        {
            // Stops every simulator started during the test, even when an assertion failed.
            simulators.ForEach(s => s.Stop());
        }

        private Device Connect()
        {
            var simulator = new SimulatorServer();
            simulator.Start();
            simulators.Add(simulator);
            // The device talks to the simulator on loopback through the shared ConnectionManager,
            // and Connect(true) must report success.
            var device = new Device(ConnectionManager.Instance.GetProtocolManager("127.0.0.1", (ushort)simulator.Port));
            Assert.True(device.Connect(true));
            return device;
        }

        private static PasswordService Login(Device device, string password, List<SRPasswordLevel> levels = null)
        {
            var passwords = new PasswordService { Inverter = device };
            // The null-conditional call ignores events when the caller passes no list.
            passwords.PasswordLevelChanged += (s, e) => levels?.Add(e.PasswordLevel);
            var secure = password.ToSecureString();
            // The same secure password fills all four slots.
            passwords.SecurePassword = new[] { secure, secure, secure, secure };
            passwords.SendPasswordToDevice();
            return passwords;
        }

        private static string RepoFile(string path)
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            // The search climbs one parent directory at a time until the relative path exists
            // below it.
            while (!File.Exists(Path.Combine(dir.FullName, path)))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, path);
        }
    }
}
