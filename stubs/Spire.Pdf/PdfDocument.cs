// Stand-in for Spire.Pdf.PdfDocument: opens, bookmarks, annotates and saves a PDF through PDFsharp.
using System;
using System.IO;
using PdfSharp.Pdf.IO;
using Spire.Pdf.Bookmarks;

namespace Spire.Pdf
{
    /// <summary>
    /// Bookmarks and annotations are collected and written into the PDFsharp document when it is
    /// saved. Reading XPS and writing XLSX, SVG or PCL are conversions PDFsharp does not do: those
    /// calls throw NotSupportedException.
    /// </summary>
    public class PdfDocument
    {
        private readonly PdfSharp.Pdf.PdfDocument document;
        private readonly PdfPageCollection pages;
        private readonly PdfBookmarkCollection bookmarks = new PdfBookmarkCollection();

        public PdfDocument()
            : this(new PdfSharp.Pdf.PdfDocument())
        {
        }

        /// <summary>Opens an existing PDF file for changing.</summary>
        public PdfDocument(string fileName)
            : this(PdfReader.Open(fileName, PdfDocumentOpenMode.Modify))
        {
        }

        private PdfDocument(PdfSharp.Pdf.PdfDocument document)
        {
            this.document = document;
            pages = new PdfPageCollection(document);
        }

        public PdfPageCollection Pages
        {
            get { return pages; }
        }

        public PdfBookmarkCollection Bookmarks
        {
            get { return bookmarks; }
        }

        public void LoadFromXPS(Stream stream)
        {
            throw new NotSupportedException("Converting XPS to PDF is not available: PDFsharp reads PDF only.");
        }

        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            if (fileFormat != FileFormat.PDF)
            {
                throw new NotSupportedException("Saving as " + fileFormat + " is not available: PDFsharp writes PDF only.");
            }
            foreach (PdfPageBase page in pages)
            {
                page.AnnotationsWidget.WriteTo(page.Page);
            }
            bookmarks.WriteTo(document.Outlines);
            document.Save(fileName);
        }
    }
}
