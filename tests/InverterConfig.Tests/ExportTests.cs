/*
 * Runs the two export paths against the simulator connection shared by the class fixture: the
 * parameter PDF report and the data-logger zip. The constructor connects only when the shared
 * connection is not connected yet, so the tests work in any order and on a link another test has
 * already opened. The PDF test checks the last reported progress and reads the file back to count
 * its pages. The zip test puts a decoy folder named like the zip next to it and checks that the
 * export leaves that folder alone.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Galaxy.ImportExport;
using PdfSharpCore.Pdf.IO;
using InverterConfig.Core;
using InverterConfig.UI.DataExport;
using Xunit;

namespace InverterConfig.Tests
{
    public class ExportTests : IClassFixture<SimulatorFixture>
    {
        /// <summary>
        /// Taken from the fixture and shared by every test of the class; no test here disconnects
        /// it.
        /// </summary>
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
        public void ParametersAreWrittenToThePdfReport()
        {
            // J46: the report of every parameter, progress up to 100 %.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            double progress = 0;
            var exporter = new ParameterExporter(connection.Inverter);
            // The handler keeps only the latest value, so the assertion below checks that progress
            // ends at 100, not the whole sequence.
            exporter.ProgressValueChanged += (sender, e) => progress = e.Value;
            exporter.WriteToPdf(true, file, CancellationToken.None);

            Assert.Equal(100, progress);
            // Import mode only reads the written file back; more than one page shows that
            // parameters were written past the first page.
            Assert.True(PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount > 1);
            File.Delete(file);
        }

        [Fact]
        public void LoggedRecordsOfTheRangeAreZippedUnderTheirChannels()
        {
            // J48, as the data export window runs it; a folder of the zip's name in the temporary
            // folder is neither zipped nor deleted.
            string name = Guid.NewGuid().ToString();
            string zipFile = Path.Combine(Path.GetTempPath(), name + ".zip");
            // The folder has the zip's base name in the same directory, and it holds a file the
            // export must not pick up.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
            File.WriteAllText(Path.Combine(folder, "other.txt"), "not logged");

            // The range runs to exactly the time of the last expected row, so a record stamped at
            // the end bound is still exported.
            Assert.True(new DataLoggerService(connection).Export(new DateTime(2024, 3, 1, 10, 10, 0), new DateTime(2024, 3, 1, 10, 30, 0), zipFile, "00:11:22:33:44:55"));

            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            using (var reader = new StreamReader(zip.Entries.Single().Open()))
            {
                // The single entry is named after the identifier, with colons turned into hyphens
                // and ".csv" appended.
                Assert.Equal("00-11-22-33-44-55.csv", zip.Entries.Single().FullName);
                // Trim drops the trailing newline and removing "\r" makes the check independent of
                // line endings; the header is "Time" followed by each logged parameter with its
                // index in brackets, separated by semicolons.
                Assert.Equal("Time;P1106[0];P1150[0];P1104[0]\n01.03.2024 10:15:0;4910;19700;615\n01.03.2024 10:30:0;5020;20900;611.8", reader.ReadToEnd().Trim().Replace("\r", string.Empty));
            }
            Assert.True(File.Exists(Path.Combine(folder, "other.txt")));
            File.Delete(zipFile);
            Directory.Delete(folder, true);
        }
    }
}
