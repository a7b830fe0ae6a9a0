/*
 * Draws a page's title block as a right-aligned column of text lines above the element's bottom
 * right corner, with an optional logo image above the column. Each of the 28 string properties
 * reads and writes one slot of a shared array. Every setter, like those of OffsetX and OffsetY,
 * calls InvalidateVisual, so the next render shows the change. OnRender takes its text from slots
 * 0 to 25 and treats slot 26, Logo, as an image path instead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace App.Export
{
    /// <summary>
    /// Title block of the page: project, Anlage and revision details, bottom right in the
    /// drawing frame. OffsetX/OffsetY move it according to the sheet format.
    /// </summary>
    public sealed class TitleBlock : DiagramElement
    {
        /// <summary>
        /// The values in the order of the properties below; OnRender draws them line
        /// by line in this order.
        /// </summary>
        private readonly string[] values = new string[28];

        /// <summary>
        /// Added to ActualWidth to place the right edge, so a negative value moves the block left;
        /// 0 until set.
        /// </summary>
        private float offsetX;

        /// <summary>
        /// Added to ActualHeight to place the bottom edge, so a negative value moves the block up.
        /// </summary>
        private float offsetY;

        /// <summary>
        /// Passes the id to DiagramElement; the parameterless form uses the base class's
        /// parameterless constructor.
        /// </summary>
        public TitleBlock(Guid id)
            : base(id)
        {
        }

        public TitleBlock()
        {
        }

        public float OffsetX
        {
            get { return offsetX; }
            // InvalidateVisual only schedules a new render, so several setters called in a row are
            // drawn together.
            set { offsetX = value; InvalidateVisual(); }
        }

        public float OffsetY
        {
            get { return offsetY; }
            set { offsetY = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Änderung1 to Änderung3 fill slots 0 to 2, their dates slots 3 to 5 and their names slots
        /// 6 to 8. The column therefore lists all three revision texts before any date, not
        /// revision by revision.
        /// </summary>
        public string Änderung1
        {
            get { return (string)values[0]; }
            set { values[0] = value; InvalidateVisual(); }
        }

        public string Änderung2
        {
            get { return (string)values[1]; }
            set { values[1] = value; InvalidateVisual(); }
        }

        public string Änderung3
        {
            get { return (string)values[2]; }
            set { values[2] = value; InvalidateVisual(); }
        }

        public string ÄnderungDatum1
        {
            get { return (string)values[3]; }
            set { values[3] = value; InvalidateVisual(); }
        }

        public string ÄnderungDatum2
        {
            get { return (string)values[4]; }
            set { values[4] = value; InvalidateVisual(); }
        }

        public string ÄnderungDatum3
        {
            get { return (string)values[5]; }
            set { values[5] = value; InvalidateVisual(); }
        }

        public string ÄnderungName1
        {
            get { return (string)values[6]; }
            set { values[6] = value; InvalidateVisual(); }
        }

        public string ÄnderungName2
        {
            get { return (string)values[7]; }
            set { values[7] = value; InvalidateVisual(); }
        }

        public string ÄnderungName3
        {
            get { return (string)values[8]; }
            set { values[8] = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Slots 9 to 18 take the creator, check and project details. The order of these
        /// properties, not their place in the frame, sets the line order.
        /// </summary>
        public string Ersteller
        {
            get { return (string)values[9]; }
            set { values[9] = value; InvalidateVisual(); }
        }

        public string ErstellerDatum
        {
            get { return (string)values[10]; }
            set { values[10] = value; InvalidateVisual(); }
        }

        public string Geprüft
        {
            get { return (string)values[11]; }
            set { values[11] = value; InvalidateVisual(); }
        }

        public string GeprüftDatum
        {
            get { return (string)values[12]; }
            set { values[12] = value; InvalidateVisual(); }
        }

        public string ErstellerFirma
        {
            get { return (string)values[13]; }
            set { values[13] = value; InvalidateVisual(); }
        }

        public string Kunde
        {
            get { return (string)values[14]; }
            set { values[14] = value; InvalidateVisual(); }
        }

        public string Projekt
        {
            get { return (string)values[15]; }
            set { values[15] = value; InvalidateVisual(); }
        }

        public string Hinweis
        {
            get { return (string)values[16]; }
            set { values[16] = value; InvalidateVisual(); }
        }

        public string Kommission
        {
            get { return (string)values[17]; }
            set { values[17] = value; InvalidateVisual(); }
        }

        public string Zeichnungsnummer
        {
            get { return (string)values[18]; }
            set { values[18] = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Gewerk, BMK, VorBMK, ISP, Anlage, Seite and Zähler fill slots 19 to 25, so Zähler is the
        /// lowest line drawn.
        /// </summary>
        public string Gewerk
        {
            get { return (string)values[19]; }
            set { values[19] = value; InvalidateVisual(); }
        }

        public string BMK
        {
            get { return (string)values[20]; }
            set { values[20] = value; InvalidateVisual(); }
        }

        public string VorBMK
        {
            get { return (string)values[21]; }
            set { values[21] = value; InvalidateVisual(); }
        }

        public string ISP
        {
            get { return (string)values[22]; }
            set { values[22] = value; InvalidateVisual(); }
        }

        public string Anlage
        {
            get { return (string)values[23]; }
            set { values[23] = value; InvalidateVisual(); }
        }

        public string Seite
        {
            get { return (string)values[24]; }
            set { values[24] = value; InvalidateVisual(); }
        }

        public string Zähler
        {
            get { return (string)values[25]; }
            set { values[25] = value; InvalidateVisual(); }
        }

        /// <summary>
        /// OnRender reads Logo as a file path and never draws it as text.
        /// </summary>
        public string Logo
        {
            get { return (string)values[26]; }
            set { values[26] = value; InvalidateVisual(); }
        }

        /// <summary>
        /// LogoX sits in slot 27, which is left out of the text column like Logo.
        /// </summary>
        public string LogoX
        {
            get { return (string)values[27]; }
            set { values[27] = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Draws the logo and the details as a column above the bottom right corner. Empty
        /// details and the two logo paths are not drawn as text.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Keeps a 10-unit margin to the right and bottom edges; for example, ActualWidth 400
            // and OffsetX -20 give right = 370.
            double right = ActualWidth + offsetX - 10;
            double bottom = ActualHeight + offsetY - 10;
            // Starts at the bottom edge and rises by each drawn line's height, so after the loop
            // it marks the top of the column.
            double top = bottom;
            // Runs from slot 25 down to 0 while stacking lines upward: slot 25 lands lowest and
            // slot 0 on top, so the array reads from top to bottom. Starting at Length - 3 leaves
            // out the two logo slots.
            for (int index = values.Length - 3; index >= 0; index--)
            {
                // A null or empty slot takes no line and no space, so the column closes up.
                if (!string.IsNullOrEmpty(values[index]))
                {
                    // Arial 8 at 1.0 pixels per dip; each line is right-aligned by subtracting its
                    // width from right.
                    FormattedText formattedText = new FormattedText(values[index], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 8, Brushes.Black, 1.0);
                    top -= formattedText.Height;
                    drawingContext.DrawText(formattedText, new Point(right - formattedText.Width, top));
                }
            }
            // A path that does not name an existing file draws no logo.
            if (!string.IsNullOrEmpty(Logo) && File.Exists(Logo))
            {
                // GetFullPath turns a relative path into the absolute one the Uri constructor
                // needs; the image is loaded again on every render.
                BitmapImage logo = new BitmapImage(new Uri(Path.GetFullPath(Logo)));
                // The logo box is 120 by 45, right-aligned with the text and 5 units above the top
                // line: for top = 500 it spans y 450 to 495.
                drawingContext.DrawImage(logo, new Rect(right - 120, top - 50, 120, 45));
            }
        }
    }
}
