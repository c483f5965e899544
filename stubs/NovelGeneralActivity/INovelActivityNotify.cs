// Stand-in for the workstation host: the host's side of an activity, which puts the activity's messages on the bus.
using NovelBusInterface;
using NovelLogManagement;

namespace NovelGeneralActivity
{
    public interface INovelActivityNotify
    {
        void OnSendBusMessage(string messageID, BusMessage message, INovelActivity activity);
    }

    /// <summary>
    /// There is no bus here: each message is written to the log and goes nowhere.
    /// </summary>
    public class LoggingActivityNotify : INovelActivityNotify
    {
        public void OnSendBusMessage(string messageID, BusMessage message, INovelActivity activity)
        {
            int length = (message == null || message.pData == null) ? 0 : message.pData.Length;
            NovelLog.WriteLog(Log4NetLevel.Debug, "NovelMedicalStation", "LoggingActivityNotify", "Bus message {0}, {1} bytes", messageID, length);
        }
    }
}
