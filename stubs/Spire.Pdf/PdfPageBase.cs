// Stand-in for Spire.Pdf.PdfPageBase: one page, with the annotations to put on it.
using Spire.Pdf.Widget;

namespace Spire.Pdf
{
    public class PdfPageBase
    {
        private readonly PdfAnnotationCollection annotations = new PdfAnnotationCollection();

        internal PdfPageBase(PdfSharp.Pdf.PdfPage page)
        {
            Page = page;
        }

        internal PdfSharp.Pdf.PdfPage Page { get; private set; }

        public PdfAnnotationCollection AnnotationsWidget
        {
            get { return annotations; }
        }
    }
}
