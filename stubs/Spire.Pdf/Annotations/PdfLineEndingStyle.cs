// Stand-in for Spire.Pdf.Annotations.PdfLineEndingStyle: the end of a callout line.
namespace Spire.Pdf.Annotations
{
    public enum PdfLineEndingStyle
    {
        None,
        ROpenArrow
    }
}
