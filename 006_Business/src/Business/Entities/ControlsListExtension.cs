/*
 * Extension methods that run one operation over a list of parameter adapters on a connected
 * inverter: a batched read, a save per adapter, or a culture change. Each method picks out the
 * adapters it handles by type and skips the others.
 */
using System.Collections.Generic;
using System.Globalization;
using InverterConfig.Core.Extensions;
using InverterConfig.Core.ParameterAdapters;
using ComDLL.Device.DeviceParameters;

namespace InverterConfig.Core.Entities
{
    public static class ControlsListExtension
    {
        public static void ReadAll(this List<IParameterAdapter> parameters, Connection connection)
        {
            ParameterList list = new ParameterList();
            foreach (var parameter in parameters)
            {
                var castedParameter = parameter as ReadingParameterAdapter;
                if (castedParameter != null)
                {
                   list.Add(connection.Inverter.Parameters.CreateParameterValue(castedParameter.ParameterNumber, (byte)castedParameter.Index));
                }
            }
            // All values are read in one batched call. The second loop then hands them back in the
            // order the first loop added them.
            connection.Inverter.ReadParameterListOptimized(list, 20);
            int listIndex = 0;
            for (int i = 0; i < parameters.Count; i++)
            {
                var castedParameter = parameters[i] as ReadingParameterAdapter;
                if (castedParameter != null)
                {
                    // listIndex counts only reading adapters, so it lines up with the result list
                    // only if the adapter list does not change between the two loops.
                    castedParameter.Parameter = list[listIndex++];
                    castedParameter.ReadValue();
                }
            }
        }

        public static void SaveAll(this List<IParameterAdapter> parameters, Connection connection)
        {
            // saveAll
            
            foreach (var parameter in parameters)
                {
                    var castParameter = parameter as SavingParameterAdapter;
                    if (castParameter == null)
                    {
                        continue;
                    }
                    // Each saving adapter writes its own value to the inverter, one call per
                    // adapter.
                    castParameter.Save(connection.Inverter);
                }
        }

        public static void ChangeLanguage(this List<IParameterAdapter> parameters, CultureInfo newLanguage)
        {
            // culture
            foreach (var parameter in parameters)
            {
                parameter.CultureLanguage = newLanguage;
            }
        }
    }
}
