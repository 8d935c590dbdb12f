using System.IO;
using System.Xml.Serialization;

namespace Galaxy.Services.Xml
{
    public static class XmlService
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

        public static object DeserializeXmlFile(string fullPath, System.Type objectType)
        {
            using (StreamReader reader = new StreamReader(fullPath))
            {
                return new XmlSerializer(objectType).Deserialize(reader);
            }
        }
    }
}
