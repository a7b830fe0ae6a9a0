/*
 * Draws a line between two connection points as a pen stroke over the PathGeometry from its
 * arrow-line base, with color, width and dash style taken from its fields, plus an optional label
 * near the midpoint of its end points. Each property setter calls InvalidateVisual, so WPF reruns
 * OnRender with the new value. A selected line draws both stroke and label in DodgerBlue.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Colored line between two connection points (ColoredElement), with width, line style and label.
    /// </summary>
    public sealed class ColoredLine : ArrowLineElement<ConnectionPoint, ColoredLine>
    {
        /// <summary>
        /// The defaults are a black, solid stroke of width 1 with no label.
        /// </summary>
        private Color farbe = Colors.Black;

        private double breite = 1.0;

        private int artInt;

        private string text = string.Empty;

        public ColoredLine(ConnectionPoint source, ConnectionPoint sink)
        {
            Source = source;
            Sink = sink;
        }

        public Color Farbe
        {
            get { return farbe; }
            set
            {
                farbe = value;
                InvalidateVisual();
            }
        }

        public double Breite
        {
            get { return breite; }
            set
            {
                breite = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Line style: 0 solid, 1 dashed, 2 dotted, 3 dash-dot.
        /// </summary>
        public int ArtInt
        {
            get { return artInt; }
            set
            {
                artInt = value;
                InvalidateVisual();
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (PathGeometry != null)
            {
                // Selection replaces the color, and the same brush is used for the stroke and the
                // label text.
                Brush brush = new SolidColorBrush(IsSelected ? Colors.DodgerBlue : farbe);
                Pen pen = new Pen(brush, breite);
                // Any ArtInt other than 1, 2 or 3, including 0 or 5, keeps the pen's default solid
                // stroke.
                if (artInt == 1)
                {
                    pen.DashStyle = DashStyles.Dash;
                }
                else if (artInt == 2)
                {
                    pen.DashStyle = DashStyles.Dot;
                }
                else if (artInt == 3)
                {
                    pen.DashStyle = DashStyles.DashDot;
                }
                // The brush is passed as fill as well as pen, so any closed figure in the geometry
                // is also filled.
                drawingContext.DrawGeometry(brush, pen, PathGeometry);
                // The label stands in the middle of the line.
                if (!string.IsNullOrEmpty(text) && Source != null && Sink != null)
                {
                    // PixelsPerDip from GetDpi keeps the label's glyphs scaled for the display's
                    // DPI.
                    FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 10, brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                    // This is the midpoint of the two end positions, not of the drawn path. For
                    // Source at (0,0) and Sink at (100,40) it is (50,20), and the text starts at x
                    // 52 with its bottom 2 units above y 20.
                    Point middle = new Point((Source.Position.X + Sink.Position.X) / 2, (Source.Position.Y + Sink.Position.Y) / 2);
                    drawingContext.DrawText(formattedText, new Point(middle.X + 2, middle.Y - formattedText.Height - 2));
                }
            }
        }
    }
}
