// Stand-in for the workstation host: writes and reads the TOMO parameters in the host's
// serialize stream (as XML).
using System;
using System.Xml.Serialization;
using NovelLogManagement;
using NovelMedicalInterface.Serialize;

namespace NovelSPECTAcqDefine
{
    public static class NovelSPECTAcqParamSerializeHelper
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(NovelTomoScanParam));

        /// <summary>
        /// Saving writes scanParam into the stream; loading replaces scanParam with what the stream
        /// holds (left unchanged, with an error logged, when the stream holds no valid parameters).
        /// </summary>
        public static void Serialize(ISerializeStream stream, ref NovelTomoScanParam scanParam)
        {
            if (stream == null || stream.Stream == null)
            {
                return;
            }
            if (stream.IsSaving())
            {
                if (scanParam != null)
                {
                    _serializer.Serialize(stream.Stream, scanParam);
                }
                return;
            }
            try
            {
                scanParam = (NovelTomoScanParam)_serializer.Deserialize(stream.Stream);
            }
            catch (InvalidOperationException ex)
            {
                NovelLog.WriteLog(Log4NetLevel.Error, "NovelMedicalStation", "NovelSPECTAcqParamSerializeHelper", "Serialize: no parameters read, error: {0}", ex.Message);
            }
        }
    }
}
