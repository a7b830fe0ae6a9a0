// Stand-in for AvalonDock.Layout.LayoutAnchorablePane: a tab group of tool panels.
namespace AvalonDock.Layout
{
    public class LayoutAnchorablePane : LayoutGroup
    {
    }
}
