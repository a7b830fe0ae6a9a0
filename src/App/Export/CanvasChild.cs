using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Marker of a Betriebsmittel: a small circle next to the block, showing its
    /// designation (BMK). A ConnectorPath connects block and marker.
    /// </summary>
    public sealed class CanvasChild : DiagramElement
    {
        /// <summary>
        /// Position of the labels on the symbol frame.
        /// </summary>
        public enum LabelFramePosition
        {
            Labels_Rechts_oben_Links,
            Labels_Rechts_oben_Rechts,
            Labels_Rechts_unten_Links,
            Labels_Rechts_unten_Rechts
        }

        private readonly BlockElement block;

        private double textSize = 8;

        private LabelFramePosition bildzeichenRahmenPosition;

        public CanvasChild(Guid id, BlockElement block)
            : base(id)
        {
            this.block = block;
        }

        /// <summary>
        /// ID of the block the marker belongs to.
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
        /// Name under which PositionElement finds the marker of its block: the key and
        /// the counter of the block, always at their current state.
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

        public LabelFramePosition BildzeichenRahmenPosition
        {
            get { return bildzeichenRahmenPosition; }
            set { bildzeichenRahmenPosition = value; }
        }

        /// <summary>
        /// Rereads the designation of the block.
        /// </summary>
        public void Refresh()
        {
            InvalidateVisual();
        }

        /// <summary>
        /// The marker can be moved only while nodes or lines are being edited.
        /// </summary>
        public void UpdateEditState()
        {
            IsHitTestVisible = AppEnvironment2.Current().NodeEditMode() || AppEnvironment2.Current().LinkEditMode();
            Refresh();
        }

        /// <summary>
        /// "Hide all" hides the marker, "Show all" brings it back.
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
