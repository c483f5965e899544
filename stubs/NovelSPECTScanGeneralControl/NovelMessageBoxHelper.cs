// Stand-in for the workstation host: the host's message box.
using System.Windows;

namespace NovelSPECTScanGeneralControl
{
    public static class NovelMessageBoxHelper
    {
        public static MessageBoxResult ShowMessage(string messageBoxText, string caption, MessageBoxButton button,
            MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
        }
    }
}
