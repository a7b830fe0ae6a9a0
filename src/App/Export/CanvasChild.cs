using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Markierung eines Betriebsmittels: ein kleiner Kreis neben dem Block, an dem dessen
    /// Kennzeichnung (BMK) steht. Ein ConnectorPath verbindet Block und Markierung.
    /// </summary>
    public sealed class CanvasChild : DiagramElement
    {
        /// <summary>
        /// Lage der Beschriftungen am Bildzeichenrahmen.
        /// </summary>
        public enum l1Il1lliI1ii1
        {
            Labels_Rechts_oben_Links,
            Labels_Rechts_oben_Rechts,
            Labels_Rechts_unten_Links,
            Labels_Rechts_unten_Rechts
        }

        private readonly BlockElement block;

        private double textSize = 8;

        private l1Il1lliI1ii1 bildzeichenRahmenPosition;

        public CanvasChild(Guid id, BlockElement block)
            : base(id)
        {
            this.block = block;
        }

        /// <summary>
        /// ID des Blocks, zu dem die Markierung gehört.
        /// </summary>
        public Guid ConnectorId
        {
            get { return block != null ? block.ID : Guid.Empty; }
        }

        public Guid GuidItem
        {
            get { return ConnectorId; }
        }

        /// <summary>
        /// Name, unter dem PositionElement die Markierung ihres Blocks findet: der Schlüssel und
        /// der Zähler des Blocks, immer mit dessen aktuellem Stand.
        /// </summary>
        public new string Name
        {
            get { return StringTable.sj(1641614509) + (block != null ? block.BmkZähler : string.Empty); }
        }

        public double TextSize
        {
            get { return textSize; }
            set
            {
                textSize = value;
                InvalidateVisual();
            }
        }

        public l1Il1lliI1ii1 BildzeichenRahmenPosition
        {
            get { return bildzeichenRahmenPosition; }
            set { bildzeichenRahmenPosition = value; }
        }

        /// <summary>
        /// Liest die Kennzeichnung des Blocks neu.
        /// </summary>
        public void Refresh()
        {
            InvalidateVisual();
        }

        /// <summary>
        /// Verschiebbar ist die Markierung nur, solange Knoten oder Linien bearbeitet werden.
        /// </summary>
        public void UpdateEditState()
        {
            IsHitTestVisible = AppEnvironment2.Current().NodeEditMode() || AppEnvironment2.Current().LinkEditMode();
            Refresh();
        }

        /// <summary>
        /// "Alle ausblenden" verbirgt die Markierung, "Alle zeigen" holt sie zurück.
        /// </summary>
        public void UpdateAppearance()
        {
            if (AppEnvironment2.Current().GetHideAll() && !AppEnvironment2.Current().GetShowAll())
            {
                Visibility = Visibility.Hidden;
            }
            Refresh();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (block == null || textSize <= 0)
            {
                return;
            }
            string text = block.BmkVorzeichen + block.BmkZähler;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), textSize, Brushes.Black, 1.0);
            drawingContext.DrawText(formattedText, new Point(ActualWidth + 2, (ActualHeight - formattedText.Height) / 2));
        }
    }
}
