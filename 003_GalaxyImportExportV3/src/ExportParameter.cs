/*
 * One exported value: a parameter number, array index, value and password level.
 */
using System;

namespace Galaxy.ImportExportV3
{
    public class ExportParameter
    {
        public ushort PNU { get; set; }
        public ushort Index { get; set; }
        public object Value { get; set; }
        public int PasswordLevel { get; set; }
    }
}
