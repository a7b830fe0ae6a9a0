// The callers import MahApps.Metro but use none of its types; the namespace needs one type to
// exist.
namespace MahApps.Metro
{
    internal static class MetroNamespace
    {
    }
}
