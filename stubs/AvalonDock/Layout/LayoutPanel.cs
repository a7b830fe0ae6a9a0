// Stand-in for AvalonDock.Layout.LayoutPanel: lays its children side by side or one above the
// other.
using System.Windows.Controls;

namespace AvalonDock.Layout
{
    public class LayoutPanel : LayoutGroup
    {
        public LayoutPanel()
        {
            Orientation = Orientation.Horizontal;
        }

        public Orientation Orientation { get; set; }
    }
}
