/*
 * Named set of exported values, keyed by the category name it came from.
 */
using System.Collections.Generic;

namespace Galaxy.ImportExportV3
{
    public class ParameterGroup
    {
        public string GroupKey { get; set; }
        public List<ExportParameter> Parameters { get; set; }
    }
}
