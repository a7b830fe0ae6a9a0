// Stand-in for Spire.Pdf.PdfDocument: opens, bookmarks, annotates and saves a PDF through PDFsharp.
using System;
using System.IO;
using System.IO.Packaging;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;
using Spire.Pdf.Bookmarks;

namespace Spire.Pdf
{
    /// <summary>
    /// Bookmarks and annotations are collected and written into the PDFsharp document when it is
    /// saved. XPS is read and paginated by WPF, each page drawn as an image on a PDF page of its
    /// size. Writing XLSX, XPS, SVG or PCL are conversions PDFsharp does not do: those calls throw
    /// NotSupportedException.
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

        /// <summary>Adds one page per XPS page, at its size, showing the page rendered to an image.</summary>
        public void LoadFromXPS(Stream stream)
        {
            // Rendered at twice the screen resolution, so lines and text stay sharp in the PDF.
            const double scale = 2.0;
            stream.Position = 0;
            Uri packageUri = new Uri("memorystream://" + Guid.NewGuid().ToString("N") + ".xps");
            Package package = Package.Open(stream, FileMode.Open, FileAccess.Read);
            // The page parts resolve their images and fonts through the package store.
            PackageStore.AddPackage(packageUri, package);
            XpsDocument xpsDocument = new XpsDocument(package, CompressionOption.Normal, packageUri.AbsoluteUri);
            try
            {
                DocumentPaginator paginator = xpsDocument.GetFixedDocumentSequence().DocumentPaginator;
                for (int i = 0; i < paginator.PageCount; i++)
                {
                    DocumentPage xpsPage = paginator.GetPage(i);
                    RenderTargetBitmap bitmap = new RenderTargetBitmap(
                        (int)Math.Ceiling(xpsPage.Size.Width * scale), (int)Math.Ceiling(xpsPage.Size.Height * scale),
                        96 * scale, 96 * scale, PixelFormats.Pbgra32);
                    bitmap.Render(xpsPage.Visual);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    MemoryStream png = new MemoryStream();
                    encoder.Save(png);
                    png.Position = 0;

                    // WPF measures in 1/96 inch, PDF in points (1/72 inch).
                    PdfSharp.Pdf.PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(xpsPage.Size.Width * 72 / 96);
                    page.Height = XUnit.FromPoint(xpsPage.Size.Height * 72 / 96);
                    using (XGraphics graphics = XGraphics.FromPdfPage(page))
                    using (XImage image = XImage.FromStream(png))
                    {
                        graphics.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
                    }
                    pages.Add(page);
                }
            }
            finally
            {
                xpsDocument.Close();
                PackageStore.RemovePackage(packageUri);
                package.Close();
            }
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
