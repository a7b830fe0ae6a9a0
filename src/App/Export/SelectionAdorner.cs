/*
 * Draws a dashed rubber-band rectangle over the diagram canvas while the left button is held, and
 * keeps the canvas selection equal to the top-level selectable children lying wholly inside it.
 * The creator passes the drag start. Each mouse move sets the other corner, rebuilds the selection
 * and redraws. Releasing the button removes the adorner from the canvas's adorner layer, so one
 * instance serves one drag.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Selection rectangle: drawn when dragging on empty space; selects all elements and
    /// connections that lie wholly inside it.
    /// </summary>
    public sealed class SelectionAdorner : Adorner
    {
        private readonly DiagramCanvas canvas;

        private readonly Point? startPoint;

        /// <summary>
        /// Null until the first move with the button held, so OnRender draws no rectangle before
        /// that.
        /// </summary>
        private Point? endPoint;

        private readonly Pen rubberbandPen;

        public SelectionAdorner(DiagramCanvas canvas, Point? dragStartPoint)
            : base(canvas)
        {
            this.canvas = canvas;
            startPoint = dragStartPoint;
            rubberbandPen = new Pen(Brushes.LightSlateGray, 1);
            // Dashes are measured in pen widths, so { 2 } at width 1 gives dashes and gaps of 2
            // units.
            rubberbandPen.DashStyle = new DashStyle(new double[] { 2 }, 1);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    // Capture keeps move and up events arriving here while the pointer leaves the
                    // adorner.
                    CaptureMouse();
                }
                endPoint = e.GetPosition(this);
                UpdateSelection();
                InvalidateVisual();
            }
            else if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(canvas);
            if (adornerLayer != null)
            {
                // Removing itself ends the drag; a later drag needs a new adorner.
                adornerLayer.Remove(this);
            }
            e.Handled = true;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Without a background the rectangle would get no mouse moves.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            if (startPoint.HasValue && endPoint.HasValue)
            {
                drawingContext.DrawRectangle(Brushes.Transparent, rubberbandPen, new Rect(startPoint.Value, endPoint.Value));
            }
        }

        /// <summary>
        /// Group members enter the selection through their root, not one by one.
        /// </summary>
        private void UpdateSelection()
        {
            // Cleared on every move, so children that leave the rectangle drop out again.
            canvas.GetModelManager().ClearSelection();
            // A Rect built from two corners covers a drag in any direction: start (100,80) and end
            // (40,20) give x 40, y 20, 60 by 60.
            Rect rubberband = new Rect(startPoint.Value, endPoint.Value);
            foreach (UIElement child in canvas.Children)
            {
                ISelectable item = child as ISelectable;
                DiagramElement element = child as DiagramElement;
                if (item == null || (element != null && element.ParentID != Guid.Empty))
                {
                    continue;
                }
                Rect bounds = child.TransformToAncestor(canvas).TransformBounds(VisualTreeHelper.GetDescendantBounds(child));
                // Contains needs the whole bounds inside; a child the rectangle only crosses stays
                // unselected.
                if (rubberband.Contains(bounds))
                {
                    canvas.GetModelManager().AddToSelection(item);
                }
            }
        }
    }
}
