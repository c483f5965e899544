using System;
using System.IO;
using System.Xml.Serialization;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    /// <summary>
    /// Writes and reads an object as XML with XmlSerializer.
    /// </summary>
    public class xml_serializer_manager
    {
        public void serialize_to_xml(string path, object obj)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }

        public object deserialize_from_xml(string path, Type type)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
