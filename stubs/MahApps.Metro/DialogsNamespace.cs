// The callers import MahApps.Metro.Controls.Dialogs but use none of its types; the namespace
// needs one type to exist.
namespace MahApps.Metro.Controls.Dialogs
{
    internal static class DialogsNamespace
    {
    }
}
