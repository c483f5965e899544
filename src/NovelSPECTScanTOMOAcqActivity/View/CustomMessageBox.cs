using System.Windows;

namespace NovelSPECTScanTOMOAcqActivity.View
{
    /// <summary>
    /// A warning box with the caption first, as the activity calls it.
    /// </summary>
    public static class CustomMessageBox
    {
        public static void Show(string caption, string message)
        {
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
