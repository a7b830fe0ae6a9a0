// The PDFsharp annotation of subtype /FreeText that PdfFreeTextAnnotation is written as.
namespace Spire.Pdf.Annotations
{
    internal class FreeTextAnnotation : PdfSharp.Pdf.Annotations.PdfAnnotation
    {
        public FreeTextAnnotation(PdfSharp.Pdf.PdfDocument document)
            : base(document)
        {
            Elements.SetName(Keys.Subtype, "/FreeText");
        }
    }
}
