// Stand-in for Spire.Pdf.Annotations.PdfAnnotationIntent: what a free text note is meant as.
namespace Spire.Pdf.Annotations
{
    public enum PdfAnnotationIntent
    {
        FreeText,
        FreeTextCallout
    }
}
