// Stand-in for Spire.Pdf.Bookmarks.PdfBookmark: a titled entry of the outline, jumping to a page
// place, with bookmarks of its own below it.
using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Spire.Pdf.Actions;

namespace Spire.Pdf.Bookmarks
{
    public class PdfBookmark : PdfBookmarkCollection
    {
        internal PdfBookmark(string title)
        {
            Title = title;
            Color = Color.Black;
        }

        internal string Title { get; private set; }

        public Color Color { get; set; }

        public PdfTextStyle DisplayStyle { get; set; }

        public PdfGoToAction Action { get; set; }

        /// <summary>Adds this bookmark, and those below it, to the outline.</summary>
        internal void WriteOutline(PdfOutlineCollection outlines)
        {
            PdfOutline outline = new PdfOutline();
            outline.Title = Title ?? string.Empty;
            outline.Opened = true;
            outline.Style = DisplayStyle == PdfTextStyle.Bold ? PdfOutlineStyle.Bold : PdfOutlineStyle.Regular;
            outline.TextColor = XColor.FromArgb(Color.R, Color.G, Color.B);
            if (Action != null && Action.Destination != null)
            {
                PdfPage page = Action.Destination.Page.Page;
                outline.DestinationPage = page;
                outline.PageDestinationType = PdfPageDestinationType.Xyz;
                outline.Left = Action.Destination.Location.X;
                outline.Top = page.Height.Point - Action.Destination.Location.Y;
            }
            outlines.Add(outline);
            WriteTo(outline.Outlines);
        }
    }
}
