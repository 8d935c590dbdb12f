namespace InverterConfig.UI.DataExport
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Galaxy.Constants;
    using Galaxy.Services.Parameters;
    using InverterConfig.Core;
    using InverterConfig.Core.ZipArchiving;

    /// <summary>
    /// Reads the records of the inverter's data logger and writes them into a zip file, as one
    /// CSV file whose header names the logged values (parameters 452 and 453).
    /// </summary>
    public class DataLoggerService
    {
        private const string TimeFormat = "dd.MM.yyyy H:m:s";

        private readonly Connection connection;

        public DataLoggerService(Connection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Set from another thread to stop the export; no zip file is written then.
        /// </summary>
        public bool StopReading { get; set; }

        /// <summary>
        /// Writes the records logged from "from" up to "to" into zipFileName, the CSV file named
        /// after the device. False when stopped.
        /// </summary>
        public bool Export(DateTime from, DateTime to, string zipFileName, string deviceName)
        {
            var header = new[] { "Time" }.Concat(this.ReadChannels()).ToList();
            var command = string.Format("DORBETEC.DATALOGGER_GetData \"{0}\", \"{1}\"", from.ToString(TimeFormat, CultureInfo.InvariantCulture), to.ToString(TimeFormat, CultureInfo.InvariantCulture));
            var records = (object[])this.connection.Inverter.ProtocolManager.RtpProtocol.CallSpecialFunctionArray(command, new[] { typeof(string) });
            if (this.StopReading)
            {
                return false;
            }

            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllLines(Path.Combine(folder, deviceName.Replace(':', '-') + ".csv"), new[] { string.Join(";", header) }.Concat(records.Cast<string>()));
                ZipService.CreateZip(zipFileName, folder);
            }
            finally
            {
                Directory.Delete(folder, true);
            }

            return true;
        }

        /// <summary>
        /// "P&lt;number&gt;[&lt;index&gt;]" of each logged value; the logger's channel list ends at
        /// the first parameter number 0.
        /// </summary>
        private IEnumerable<string> ReadChannels()
        {
            var parameterService = new ParameterService { Inverter = this.connection.Inverter };
            for (byte level = 0; level <= FirmwareParameters.FourtyLevelIndex.Level40; level++)
            {
                var number = parameterService.ReadInverterParameter(FirmwareParameters.DataLoggerParameterNumbers.Id, level);
                if (number == 0)
                {
                    yield break;
                }

                var index = parameterService.ReadInverterParameter(FirmwareParameters.DataLoggerIndeces.Id, level);
                yield return string.Format(CultureInfo.InvariantCulture, "P{0}[{1}]", number, index);
            }
        }
    }
}
