using System.IO;
using System.Xml.Serialization;

namespace InverterConfig.Core.Managers
{
    public static class XmlManager
    {
        public static void SerializeAsXmlFile(object toSerialize, System.Type objectType, string fullPath)
        {
            // An empty prefix and namespace keep the default xsi and xsd declarations out of the
            // root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);
            // Overwrites any existing file at the path.
            using (StreamWriter writter = new StreamWriter(fullPath))
            {
                XmlSerializer serializer = new XmlSerializer(objectType);
                serializer.Serialize(writter, toSerialize, ns);
                writter.Flush();
            }
        }
    }
}
