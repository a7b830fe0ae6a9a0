// Stand-in for AvalonDock.Layout.LayoutDocumentPane: a tab group of documents.
namespace AvalonDock.Layout
{
    public class LayoutDocumentPane : LayoutGroup
    {
    }
}
