/*
 * Saves an object to an XML file and loads one back, using XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using NovelSPECTAcqDefine;
using NovelSPECTAcqParamControl.MainParamCtrls.Models;

namespace NovelSPECTAcqParamControl.MainParamCtrls.Utils
{
    public class NovelTools
    {
        //生成Xml

        public static void CreateXml(string path,object obj)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                // Serializes with the object's runtime type, so ReadXml must be given that same
                // type; an existing file at the path is overwritten.
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }
        // Xml
        public static object ReadXml(string path,Type type)
        {

           
            using (StreamReader reader = new StreamReader(path))
            {
                // Returns object, so the caller must cast it; errors from the file or the
                // serializer are not caught here.
                return new XmlSerializer(type).Deserialize(reader);
            }
          
        }

    }


}
