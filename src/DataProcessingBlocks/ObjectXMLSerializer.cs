using System.IO;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Writes an entry to an XML file; the callers load the file and send its root's children.
    /// </summary>
    public static class ObjectXMLSerializer<T>
    {
        /// <summary>
        /// Serializes obj to path with no namespace declarations.
        /// </summary>
        public static void Save(T obj, string path)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj, namespaces);
            }
        }
    }
}
