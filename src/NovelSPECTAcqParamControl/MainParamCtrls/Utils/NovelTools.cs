using System;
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
            // Writing is delegated to xml_serializer_manager with the given path.
            xml_serializer_manager xmlManager = new xml_serializer_manager();
            xmlManager.serialize_to_xml(path, obj);
        }
        // Xml
        public static object ReadXml(string path,Type type)
        {

           
            // Returns object; the caller casts it to the type it passed in.
            xml_serializer_manager xmlManager = new xml_serializer_manager();  
            return  xmlManager.deserialize_from_xml(path, type);
          
        }

    }


}
