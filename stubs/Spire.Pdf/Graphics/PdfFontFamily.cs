// Stand-in for Spire.Pdf.Graphics.PdfFontFamily: the standard PDF fonts used.
namespace Spire.Pdf.Graphics
{
    public enum PdfFontFamily
    {
        TimesRoman
    }
}
