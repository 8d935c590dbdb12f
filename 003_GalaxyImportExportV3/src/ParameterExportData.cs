/*
 * Root object serialized to the export file, holding the device type, the firmware text and the
 * parameter groups in category order.
 */
using System.Collections.Generic;

namespace Galaxy.ImportExportV3
{
    public class ParameterExportData
    {
        /// <summary>
        /// Inverter type
        /// </summary>
        public string InverterType { get; set; }
        public string FirmwareVersion { get; set; }
        public List<ParameterGroup> ParameterGroups { get; set; }
    }
}
