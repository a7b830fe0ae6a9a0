// Stand-in for AvalonDock.Layout.LayoutDocument: a document tab.
namespace AvalonDock.Layout
{
    public class LayoutDocument : LayoutContent
    {
    }
}
