/*
 * Describes the XML category file that the export reads: named categories, each listing parameter
 * numbers, with every number written as a PNU element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galaxy.ImportExportV3
{
    public class ParameterCategoriesDefinition
    {
        public List<ParameterCategory> ParameterCategories { get; set; }
    }
    
    public class ParameterCategory
    {
        public string Category { get; set; }
        /// <summary>
        /// Parameter numbers
        /// </summary>
        [XmlArrayItem("PNU")]
        public List<ushort> Parameters { get; set; }
    }
}
