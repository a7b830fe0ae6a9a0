// Stand-in for Spire.Pdf.Annotations.PdfAnnotationBorder: the border width of a note.
namespace Spire.Pdf.Annotations
{
    public class PdfAnnotationBorder
    {
        public PdfAnnotationBorder(float borderWidth)
        {
            Width = borderWidth;
        }

        internal float Width { get; private set; }
    }
}
