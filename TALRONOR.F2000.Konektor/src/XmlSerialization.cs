/*
 * Round-trips a value of type T through an XML string with XmlSerializer; output of SerializeToXml
 * passed to DeserializeFromXml with the same T rebuilds the value.
 */
namespace TALRONOR.Utilites
{
    using System.IO;
    using System.Xml.Serialization;

    public static class XmlSerialization
    {
        public static string SerializeToXml<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        public static T DeserializeFromXml<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                // Deserialize throws InvalidOperationException when the XML's root element does
                // not match T.
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
