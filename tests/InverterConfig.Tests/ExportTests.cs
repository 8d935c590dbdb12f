using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Galaxy.ImportExport;
using Galaxy.Services.Xml;
using InverterConfig.Core;
using InverterConfig.Core.ErrorEvents;
using InverterConfig.Core.ZipArchiving;
using Xunit;

namespace InverterConfig.Tests
{
    public class ExportTests : IClassFixture<SimulatorFixture>
    {
        private readonly Connection connection;

        public ExportTests(SimulatorFixture fixture)
        {
            connection = fixture.Connection;
            if (!connection.CurrentConnectedState)
            {
                connection.Connect();
            }
        }

        [Fact]
        public void ErrorMemoryIsExportedAsTheXmlReport()
        {
            // As the error event window builds its report (J42, J43).
            var report = new ErrorMessageReport
            {
                DeviceType = connection.DeviceType, FirmwarePackageVersion = connection.FirmwarePackageVersion, SerialNumber = connection.SerialNumber,
                ErrorEvents = connection.Inverter.GetLastErrors(1000).Select(e => new ErrorEventPack { Timestamp = e.Date.ToString("G"), ErrorCode = e.ErrorCode.ToString("X6"), ErrorText = e.ErrorName, ShortValue = e.ShortValue, LongValue = e.LongValue }).ToList()
            };
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XmlService.SerializeAsXmlFile(report, typeof(ErrorMessageReport), file);
            XElement root = XDocument.Load(file).Root;
            File.Delete(file);

            Assert.Equal(new[] { "SR2105A0012345", "2105", "100-02-12-03" }, new[] { "SerialNumber", "Type", "Fwp" }.Select(a => (string)root.Attribute(a)));
            XElement isolation = root.Elements("ErrorEvent").Single(e => (string)e.Element("ErrorText") == "New: Isolation fault");
            Assert.Equal(new[] { "00041A", "12", "480000" }, new[] { "ErrorCode", "ShortValue", "LongValue" }.Select(n => (string)isolation.Element(n)));
        }

        [Fact]
        public void ParametersAreWrittenToThePdfReport()
        {
            // J46: the report of every parameter, progress up to 100 %.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            double progress = 0;
            var exporter = new ParameterExporter(connection.Inverter);
            exporter.ProgressValueChanged += (sender, e) => progress = e.Value;
            exporter.WriteToPdf(true, file, CancellationToken.None);

            Assert.Equal(100, progress);
            Assert.StartsWith("%PDF", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void LoggedRecordsOfTheRangeAreZipped()
        {
            // The records the data export window asks for (J48), one CSV line each, zipped.
            var records = (object[])connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunctionArray("DORBETEC.DATALOGGER_GetData \"01.03.2024 10:10:0\", \"01.03.2024 10:30:0\"", new[] { typeof(string) });
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "log.csv"), records.Cast<string>());
            ZipService.CreateZip(folder + ".zip", folder);
            Directory.Delete(folder, true);

            using (ZipArchive zip = ZipFile.OpenRead(folder + ".zip"))
            using (var reader = new StreamReader(zip.Entries.Single().Open()))
            {
                Assert.Equal("log.csv", zip.Entries.Single().FullName);
                Assert.Equal("01.03.2024 10:15:0;4910;19700;615\n01.03.2024 10:30:0;5020;20900;611.8", reader.ReadToEnd().Trim().Replace("\r", string.Empty));
            }
            File.Delete(folder + ".zip");
        }
    }
}
