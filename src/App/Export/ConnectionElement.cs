using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Leitung von einem Blockanschluss (ContactRef) zu einer Klemme eines Gehäuses.
    /// </summary>
    public sealed class ConnectionElement : ArrowLineElement<ContactRef, ConnectionElement>
    {
        /// <summary>
        /// Block, zu dem die Leitung gehört; sie übernimmt dessen Deckkraft als Ausgangswert.
        /// </summary>
        private readonly BlockElement block;

        private double opacityX = 1.0;

        public ConnectionElement(ContactRef source, ContactRef sink, BlockElement block)
        {
            this.block = block;
            if (block != null)
            {
                opacityX = block.Opacity;
            }
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Deckkraft, mit der die Leitung gezeichnet wird (siehe RefreshMarkerOpacity).
        /// </summary>
        public double OpacityX
        {
            get { return opacityX; }
            set
            {
                opacityX = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (PathGeometry != null)
            {
                Brush brush = IsSelected ? Brushes.DodgerBlue : Brushes.Black;
                drawingContext.PushOpacity(opacityX);
                drawingContext.DrawGeometry(brush, new Pen(brush, 1.0), PathGeometry);
                drawingContext.Pop();
            }
        }
    }
}
