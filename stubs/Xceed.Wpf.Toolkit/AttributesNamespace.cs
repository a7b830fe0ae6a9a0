// The callers import Xceed.Wpf.Toolkit.PropertyGrid.Attributes but use none of its types; the
// namespace needs one type to exist.
namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    internal static class AttributesNamespace
    {
    }
}
