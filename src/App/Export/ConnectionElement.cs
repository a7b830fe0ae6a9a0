using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Wire from a block port (ContactRef) to a Klemme of a housing.
    /// </summary>
    public sealed class ConnectionElement : ArrowLineElement<ContactRef, ConnectionElement>
    {
        /// <summary>
        /// Block the wire belongs to; it takes the block's opacity as its starting value.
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
        /// Opacity with which the wire is drawn (see RefreshMarkerOpacity).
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
