// The callers import Microsoft.WindowsAPICodePack.Dialogs.Controls but use none of its types;
// the namespace needs one type to exist.
namespace Microsoft.WindowsAPICodePack.Dialogs.Controls
{
    internal static class ControlsNamespace
    {
    }
}
