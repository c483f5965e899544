// Stand-in for the workstation host: the command buttons of the scan widget and the owner that
// executes them.
namespace NovelSPECTScanGeneralControl
{
    /// <summary>One button of the widget's command bar.</summary>
    public class NovelSPECTScanCommandInfo
    {
        public enum eCommandType
        {
            /// <summary>A push button.</summary>
            button,
            /// <summary>A button that stays checked or unchecked.</summary>
            checkOrAPP
        }

        public string CommandID { get; set; }

        public string DisplayText { get; set; }

        /// <summary>Place in the command bar; lower positions come first.</summary>
        public int ButtonPos { get; set; }

        public eCommandType CommandType { get; set; }
    }

    public enum eSPECTScanWidgetCommandState
    {
        Enabled,
        Checked
    }

    /// <summary>Receives the commands of the widget (the acquisition activity).</summary>
    public interface INovelSPECTScanWidgetCommandOwner
    {
        void OnSPECTScanCommand(string strCommand, object data);
    }
}
