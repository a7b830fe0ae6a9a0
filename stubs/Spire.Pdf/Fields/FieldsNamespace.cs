// The callers import Spire.Pdf.Fields but use none of its types; the namespace needs one type to
// exist.
namespace Spire.Pdf.Fields
{
    internal static class FieldsNamespace
    {
    }
}
