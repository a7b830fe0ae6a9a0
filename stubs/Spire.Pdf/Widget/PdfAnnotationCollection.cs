// Stand-in for the annotation list of a Spire.Pdf page: the notes added to it, written out as PDF
// annotations when the document is saved.
using System.Collections.Generic;
using Spire.Pdf.Annotations;

namespace Spire.Pdf.Widget
{
    public class PdfAnnotationCollection
    {
        private readonly List<PdfFreeTextAnnotation> annotations = new List<PdfFreeTextAnnotation>();

        public void Add(PdfFreeTextAnnotation annotation)
        {
            annotations.Add(annotation);
        }

        /// <summary>Writes the notes not yet written onto the page.</summary>
        internal void WriteTo(PdfSharp.Pdf.PdfPage page)
        {
            foreach (PdfFreeTextAnnotation annotation in annotations)
            {
                page.Annotations.Add(annotation.ToPdfAnnotation(page));
            }
            annotations.Clear();
        }
    }
}
