// Stand-in for the workstation host: the message the host's bus carries between nodes.
namespace NovelBusInterface
{
    public class BusMessage
    {
        public string sMessageID;
        public string sSourceNodeName;
        public string sFromNodeName;
        public byte[] pData;
        public int nDataLen;
    }
}
