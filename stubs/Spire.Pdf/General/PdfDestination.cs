// Stand-in for Spire.Pdf.General.PdfDestination: a place on a page (top-left origin, points).
using System.Drawing;

namespace Spire.Pdf.General
{
    public class PdfDestination
    {
        public PdfDestination(PdfPageBase page, PointF location)
        {
            Page = page;
            Location = location;
        }

        internal PdfPageBase Page { get; private set; }

        internal PointF Location { get; private set; }
    }
}
