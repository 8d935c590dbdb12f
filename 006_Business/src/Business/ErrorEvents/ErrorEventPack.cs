/*
 * One device error as an XML element of an error report. Each property is written as a child
 * element of the same name, and most values are already formatted as text.
 */
using System.Xml.Serialization;

namespace InverterConfig.Core.ErrorEvents
{
    public class ErrorEventPack
    {
        [XmlElement("Timestamp")] public string Timestamp { get; set; }
        [XmlElement("ErrorCode")] public string ErrorCode { get; set; }
        [XmlElement("ErrorText")] public string ErrorText { get; set; }
        [XmlElement("State")] public string State { get; set; }
        [XmlElement("ShortValue")] public int ShortValue { get; set; }
        [XmlElement("LongValue")] public long LongValue { get; set; }
    }
}
