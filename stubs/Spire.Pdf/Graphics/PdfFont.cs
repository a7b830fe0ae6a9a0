// Stand-in for Spire.Pdf.Graphics.PdfFont: a standard font in a size.
namespace Spire.Pdf.Graphics
{
    public class PdfFont
    {
        public PdfFont(PdfFontFamily fontFamily, float size)
        {
            FontFamily = fontFamily;
            Size = size;
        }

        internal PdfFontFamily FontFamily { get; private set; }

        internal float Size { get; private set; }
    }
}
