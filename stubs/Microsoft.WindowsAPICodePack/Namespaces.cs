// The callers import these namespaces of the Windows API Code Pack but use none of their types;
// each needs one type to exist.
namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    internal static class NamespaceMarker
    {
    }
}

namespace Microsoft.WindowsAPICodePack.Shell
{
    internal static class NamespaceMarker
    {
    }
}
