// Stand-in for Spire.Pdf.PdfPageCollection: the pages of a document, by index.
using System.Collections;
using System.Collections.Generic;

namespace Spire.Pdf
{
    public class PdfPageCollection : IEnumerable<PdfPageBase>
    {
        private readonly List<PdfPageBase> pages = new List<PdfPageBase>();

        internal PdfPageCollection(PdfSharp.Pdf.PdfDocument document)
        {
            foreach (PdfSharp.Pdf.PdfPage page in document.Pages)
            {
                pages.Add(new PdfPageBase(page));
            }
        }

        /// <summary>Takes a page added to the PDFsharp document later, e.g. from XPS.</summary>
        internal void Add(PdfSharp.Pdf.PdfPage page)
        {
            pages.Add(new PdfPageBase(page));
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public PdfPageBase this[int index]
        {
            get { return pages[index]; }
        }

        public IEnumerator<PdfPageBase> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
