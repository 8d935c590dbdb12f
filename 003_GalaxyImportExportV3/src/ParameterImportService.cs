/*
 * Turns export data back into device writes. Groups whose key is in SelectedCategories are kept,
 * and each entry's value is put into the device's matching parameter value object. The collected
 * list then goes to the SmartParameterSaver in a single call. SelectedCategories must be set
 * before SaveToDevice; if it is null, the filter throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galaxy.Services.Xml;
using Galaxy.Services.ParameterSaving;
using System.Xml.Serialization;
using ComDLL.Device.DeviceParameters;
using ComDLL.Device;

namespace Galaxy.ImportExportV3
{
    public class ParameterImportService
    {
        public ParameterImportService(IDevice device)
        {
            Device = device;
            // The saver is bound to the device passed here, and assigning Device later does not
            // rebind it.
            ParameterSaver = new SmartParameterSaver { Device = Device };
        }

        public SmartParameterSaver ParameterSaver { get; private set; }
        public IDevice Device { get; set; }

        public List<string> SelectedCategories { get; set; }

        public void SaveToDevice(ParameterExportData parameterExportData)
        {
            ParameterList parameterList = GetParameterListFromImportData(parameterExportData);
            ParameterSaver.WriteParameterListToDevice(parameterList);
        }

        private ParameterList GetParameterListFromImportData(ParameterExportData parameterExportData)
        {
            var parameterList = new ParameterList();

            // Groups are matched by exact key, so a group with an unselected or unknown key is
            // dropped without error.
            var exportedParameterGroups = parameterExportData.ParameterGroups.Where(g => SelectedCategories.Contains(g.GroupKey)).ToList();

            foreach (ParameterGroup parameterGroup in exportedParameterGroups)
            {
                foreach (ExportParameter p in parameterGroup.Parameters)
                {
                    // password handling
                    if (p.PNU == 451)
                    {
                        ParameterValue pw = Device.Parameters.GetParameterValue(450, 0);
                        ((SimpleParameterValue)pw).Value = 0; // clear password

                        ParameterValue parameterValue = Device.Parameters.GetParameterValue(p.PNU, p.Index); // password is OK when device write parameter value
                        ((SimpleParameterValue)parameterValue).Value = p.Value;

                        ParameterValue pw2 = Device.Parameters.GetParameterValue(450, 0);
                        ((SimpleParameterValue)pw2).Value = 1;

                        parameterList.Add(pw);
                        parameterList.Add(parameterValue);
                        parameterList.Add(pw2);
                    }
                    else
                    {
                        ParameterValue parameterValue = Device.Parameters.GetParameterValue(p.PNU, p.Index);
                        ((SimpleParameterValue)parameterValue).Value = p.Value;
                        parameterList.Add(parameterValue);
                    }
                }
            }

            // The list keeps group order, and file order within each group, which sets the order
            // in which the saver receives the values.
            return parameterList;
        }
    }
}
