/*
 * XML shape of an error report: the device details are attributes of the root element, and each
 * event is a repeated ErrorEvent element with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace InverterConfig.Core.ErrorEvents
{
    [XmlRoot("ErrorMessageReport")]
    public class ErrorMessageReport
    {
        [XmlAttribute("SerialNumber")] public string SerialNumber { get; set; }
        [XmlAttribute("Type")] public string DeviceType { get; set; }
        [XmlAttribute("Fwp")] public string FirmwarePackageVersion { get; set; }

        [XmlElement("ErrorEvent")] public List<ErrorEventPack> ErrorEvents { get; set; }
    }
}
