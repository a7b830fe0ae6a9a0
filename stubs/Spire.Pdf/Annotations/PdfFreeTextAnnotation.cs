// Stand-in for Spire.Pdf.Annotations.PdfFreeTextAnnotation: a text note on a page, optionally
// with a callout line, written as a PDF /FreeText annotation.
using System.Drawing;
using System.Globalization;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Spire.Pdf.Graphics;

namespace Spire.Pdf.Annotations
{
    /// <summary>Coordinates are Spire's: points from the page's top-left corner.</summary>
    public class PdfFreeTextAnnotation
    {
        public PdfFreeTextAnnotation(RectangleF rectangle)
        {
            Rectangle = rectangle;
            AnnotationIntent = PdfAnnotationIntent.FreeText;
            Font = new PdfFont(PdfFontFamily.TimesRoman, 10f);
            Color = Color.White;
            BorderColor = Color.Black;
            TextMarkupColor = Color.Black;
            Opacity = 1f;
        }

        internal RectangleF Rectangle { get; private set; }

        public string Text { get; set; }

        public PointF[] CalloutLines { get; set; }

        public PdfAnnotationIntent AnnotationIntent { get; set; }

        public PdfFont Font { get; set; }

        public PdfAnnotationBorder Border { get; set; }

        public Color BorderColor { get; set; }

        public PdfLineEndingStyle LineEndingStyle { get; set; }

        /// <summary>The fill of the note.</summary>
        public Color Color { get; set; }

        /// <summary>The colour of the text.</summary>
        public Color TextMarkupColor { get; set; }

        public float Opacity { get; set; }

        /// <summary>
        /// The PDF annotation for the page: fill (/C), text font and colour plus border colour
        /// (/DA), border width (/BS), callout line (/CL, /IT, /LE), y turned to PDF's bottom-up.
        /// </summary>
        internal PdfSharp.Pdf.Annotations.PdfAnnotation ToPdfAnnotation(PdfPage page)
        {
            double height = page.Height.Point;
            FreeTextAnnotation annotation = new FreeTextAnnotation(page.Owner);
            annotation.Rectangle = new PdfRectangle(new XPoint(Rectangle.Left, height - Rectangle.Bottom), new XPoint(Rectangle.Right, height - Rectangle.Top));
            annotation.Contents = Text ?? string.Empty;
            annotation.Color = XColor.FromArgb(Color.R, Color.G, Color.B);
            annotation.Opacity = Opacity;
            annotation.Elements.SetString("/DA", string.Format(CultureInfo.InvariantCulture, "/TiRo {0} Tf {1} rg {2} RG",
                Font == null ? 10f : Font.Size, ColorOperands(TextMarkupColor), ColorOperands(BorderColor)));
            PdfDictionary borderStyle = new PdfDictionary(page.Owner);
            borderStyle.Elements.SetReal("/W", Border == null ? 1.0 : Border.Width);
            annotation.Elements["/BS"] = borderStyle;
            if (AnnotationIntent == PdfAnnotationIntent.FreeTextCallout && CalloutLines != null)
            {
                annotation.Elements.SetName("/IT", "/FreeTextCallout");
                PdfArray line = new PdfArray(page.Owner);
                foreach (PointF point in CalloutLines.Take(3))
                {
                    line.Elements.Add(new PdfReal(point.X));
                    line.Elements.Add(new PdfReal(height - point.Y));
                }
                annotation.Elements["/CL"] = line;
                annotation.Elements.SetName("/LE", "/" + LineEndingStyle);
            }
            return annotation;
        }

        private static string ColorOperands(Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###}", color.R / 255.0, color.G / 255.0, color.B / 255.0);
        }
    }
}
