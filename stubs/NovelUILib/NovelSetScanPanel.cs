// Stand-in for the workstation host: a titled group of scan settings.
using System.Windows;
using System.Windows.Controls;

namespace NovelUILib
{
    public class NovelSetScanPanel : GroupBox
    {
        public NovelSetScanPanel(string title, UIElement content)
        {
            Header = title;
            Content = content;
            Margin = new Thickness(2);
        }
    }
}
