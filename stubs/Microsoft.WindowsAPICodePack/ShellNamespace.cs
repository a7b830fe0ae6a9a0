// The callers import Microsoft.WindowsAPICodePack.Shell but use none of its types; the namespace
// needs one type to exist.
namespace Microsoft.WindowsAPICodePack.Shell
{
    internal static class ShellNamespace
    {
    }
}
