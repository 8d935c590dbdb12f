/*
 * Reads the category file, then for each category reads every array element of the matching device
 * parameters, and writes the whole result as one XML file. Groups follow the category file's
 * order. Each group holds one entry per parameter index, so a parameter of array size 3 yields
 * entries with indices 0, 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galaxy.Constants;
using Galaxy.Services.Xml;
using ComDLL.Device;
using ComDLL.Device.DeviceParameters;
using Galaxy.Services.ParameterSaving;
using System.Xml.Serialization;

namespace Galaxy.ImportExportV3
{
    public class ParameterExportService
    {
        public Device Device { get; set; }
        public string ExportFilePath { get; set; }
        public string CategoryDefinitionFilePath { get; set; }

        public void Export()
        {
            var exportData = new ParameterExportData();
            var parameterNumberList = new List<ushort>();

            exportData.InverterType = Device.Properties.DeviceType;
            // The firmware text comes from a protocol special function called with no arguments,
            // before any parameter is read.
            exportData.FirmwareVersion = Device.ProtocolManager.RtpProtocol.CallSpecialFunction<string>("DORBETEC.GetStringParameter 0", new object[0]);

            exportData.ParameterGroups = new List<ParameterGroup>();

            var categories = ((ParameterCategoriesDefinition)XmlService.DeserializeXmlFile(CategoryDefinitionFilePath, typeof(ParameterCategoriesDefinition))).ParameterCategories;

            //read PNU
            foreach (var category in categories)
            {
                var group = new ParameterGroup { GroupKey = category.Category };
                group.Parameters = new List<ExportParameter>();

                parameterNumberList.AddRange(category.Parameters);

                // Iterates the device's parameter list, not the category list, so entries follow
                // device order. Numbers absent from the device are skipped, and a number listed in
                // two categories is exported in both groups.
                foreach (var parameter in Device.Parameters.ParametersList.Values.Where(p => category.Parameters.Contains(p.ParameterNumber)))
                {
                    for (byte i = 0; i < parameter.ArraySize; i++)
                        group.Parameters.Add(new ExportParameter
                        {
                            PNU = parameter.ParameterNumber,
                            Index = i,
                            Value = Device.ReadSimpleParameter(parameter.ParameterNumber, i),
                            PasswordLevel = (int)parameter.Flags.PasswordLevel,
                        });
                }

                // A category with no matching parameters still adds an empty group.
                exportData.ParameterGroups.Add(group);
            }
            // Serialization runs only after every read has finished, so a failing read means this
            // call writes nothing.
            XmlService.SerializeAsXmlFile(exportData, typeof(ParameterExportData), ExportFilePath);
        }
    }
}
