// Stand-in for Spire.Pdf.Bookmarks.PdfTextStyle: how a bookmark's title is drawn.
namespace Spire.Pdf.Bookmarks
{
    public enum PdfTextStyle
    {
        Regular,
        Bold
    }
}
