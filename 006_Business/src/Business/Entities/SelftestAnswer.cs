using System.Xml.Serialization;
using InverterConfig.Core.Enums;

namespace InverterConfig.Core.Entities
{
    /// <summary>
    /// Answer of the device to a self-test command: &lt;answer type="done" code="0"/&gt;.
    /// </summary>
    [XmlRoot("answer")]
    public class SelftestAnswer
    {
        [XmlAttribute("type")]
        public AnswerType Type { get; set; }

        [XmlAttribute("code")]
        public int Code { get; set; }
    }
}
