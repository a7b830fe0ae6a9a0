// Stand-in for Spire.Pdf.Bookmarks.PdfBookmarkCollection: a list of bookmarks, written out as the
// PDF's outline when the document is saved.
using System.Collections.Generic;
using PdfSharp.Pdf;

namespace Spire.Pdf.Bookmarks
{
    public class PdfBookmarkCollection
    {
        private readonly List<PdfBookmark> bookmarks = new List<PdfBookmark>();

        public PdfBookmark Add(string title)
        {
            PdfBookmark bookmark = new PdfBookmark(title);
            bookmarks.Add(bookmark);
            return bookmark;
        }

        internal void WriteTo(PdfOutlineCollection outlines)
        {
            foreach (PdfBookmark bookmark in bookmarks)
            {
                bookmark.WriteOutline(outlines);
            }
            bookmarks.Clear();
        }
    }
}
