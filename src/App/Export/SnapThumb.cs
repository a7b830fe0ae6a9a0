/*
 * A drag handle that moves every selected diagram element together and snaps the group to the
 * grid. The thumb's DataContext is the element it belongs to, and that element's visual parent is
 * the DiagramCanvas whose model manager supplies the selection. When a drag starts, the left and
 * top of each selected block, child, colored element, label and connector are recorded in the
 * canvas binding registry under one group id. On each drag step the group's top-left corner is
 * snapped to the grid and all five kinds are shifted by the same delta.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace App.Export
{
    public sealed class SnapThumb : Thumb
    {
        //Konstruktor
        public SnapThumb()
        {
            // The handlers are attached per instance, so every SnapThumb records start positions
            // and moves the selection without further setup.
            DragDelta += new DragDeltaEventHandler(OnDragDelta);
            DragStarted += new DragStartedEventHandler(OnDragStarted);
            DragCompleted += new DragCompletedEventHandler(OnDragCompleted);
        }
        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {

        }
        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            //Zeichenfläche
            UIElement element = this.DataContext as UIElement;
            // The canvas is reached through the visual parent of the thumb's element, so that
            // element has to sit directly in a DiagramCanvas.
            DiagramCanvas canvas = VisualTreeHelper.GetParent(element as DependencyObject) as DiagramCanvas;

            var blocks = from p in canvas.GetModelManager().GetSelection().OfType<BlockElement>() select p;
            var children = from p in canvas.GetModelManager().GetSelection().OfType<CanvasChild>() select p;
            var coloredElements = from p in canvas.GetModelManager().GetSelection().OfType<ColoredElement>() select p;
            var labels = from p in canvas.GetModelManager().GetSelection().OfType<LabelElement>() select p;
            var connectors = from p in canvas.GetModelManager().GetSelection().OfType<ConnectorItem>() select p;

            // One id is drawn per drag start and passed with every record below, so all positions
            // saved for this drag carry the same group value.
            int groupId = new Random().Next();
          

            foreach (var item in blocks)
            {
                // Each element gives two records, the first with its Canvas.GetLeft value and the
                // second with Canvas.GetTop, both typed double and stored as text. An unset
                // coordinate is NaN and is stored as that text.
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612463), item.ID, StringTable.sj(1641612498), typeof(double), StringTable.sj(1641612482), (Canvas.GetLeft(item)).ToString(), groupId.ToString());
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612463), item.ID, StringTable.sj(1641612541), typeof(double), StringTable.sj(1641612482), (Canvas.GetTop(item)).ToString(), groupId.ToString());
            }
            foreach (var item in children)
            {
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612525), item.ID, StringTable.sj(1641612498), typeof(double), StringTable.sj(1641612482), (Canvas.GetLeft(item)).ToString(), groupId.ToString());
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612525), item.ID, StringTable.sj(1641612541), typeof(double), StringTable.sj(1641612482), (Canvas.GetTop(item)).ToString(), groupId.ToString());
            }
            foreach (var item in coloredElements)
            {
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612316), item.ID, StringTable.sj(1641612498), typeof(double), StringTable.sj(1641612482), (Canvas.GetLeft(item)).ToString(), groupId.ToString());
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612316), item.ID, StringTable.sj(1641612541), typeof(double), StringTable.sj(1641612482), (Canvas.GetTop(item)).ToString(), groupId.ToString());
            }
            foreach (var item in labels)
            {
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612301), item.ID, StringTable.sj(1641612498), typeof(double), StringTable.sj(1641612482), (Canvas.GetLeft(item)).ToString(), groupId.ToString());
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612301), item.ID, StringTable.sj(1641612541), typeof(double), StringTable.sj(1641612482), (Canvas.GetTop(item)).ToString(), groupId.ToString());
            }
            foreach (var item in connectors)
            {
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612348), item.ID, StringTable.sj(1641612498), typeof(double), StringTable.sj(1641612482), (Canvas.GetLeft(item)).ToString(), groupId.ToString());
                canvas.GetBindingRegistry().RecordValue(StringTable.sj(1641612348), item.ID, StringTable.sj(1641612541), typeof(double), StringTable.sj(1641612482), (Canvas.GetTop(item)).ToString(), groupId.ToString());
            }


        }
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            //Zeichenfläche
            UIElement element = this.DataContext as UIElement;
            DiagramCanvas canvas = VisualTreeHelper.GetParent(element as DependencyObject) as DiagramCanvas;

            // Nothing moves unless both the thumb's element and its DiagramCanvas parent are
            // found.
            if (element != null && canvas != null)
            {
                double left, top;
                // Starting at MaxValue lets the first matching child's coordinate become the
                // minimum; if no child matches, both values stay MaxValue.
                double minLeft = Double.MaxValue;
                double minTop = Double.MaxValue;
                foreach (UIElement child in canvas.GetModelManager().GetSelection().Select(p => p as UIElement).ToList())
                {
                    // Types are compared exactly, so only instances of these five classes count
                    // toward the minimum, while the OfType loops below also pick up derived
                    // classes.
                    if (child.GetType() == typeof(BlockElement) || child.GetType() == typeof(ColoredElement) || child.GetType() == typeof(ConnectorItem) || child.GetType() == typeof(LabelElement) || child.GetType() == typeof(CanvasChild))
                    {
                        // A NaN coordinate resets the running minimum to 0 instead of being
                        // compared. For example, lefts 40, NaN, 25 give 40, then 0, then 0.
                        minLeft = double.IsNaN(Canvas.GetLeft(child)) ? 0 : Math.Min(Canvas.GetLeft(child), minLeft);
                        minTop = double.IsNaN(Canvas.GetTop(child)) ? 0 : Math.Min(Canvas.GetTop(child), minTop);
                    }

                }
               

                // The grid size comes from AppEnvironment2.
                int gridSize = AppEnvironment2.Instance().GetGridSize();
                // Clamps the move so the leftmost/topmost element cannot go below 0; the grid
                // calculation below replaces these values and applies the same clamp to the snap
                // result.
                double deltaX = Math.Max(-minLeft, e.HorizontalChange);
                double deltaY = Math.Max(-minTop, e.VerticalChange);
                #region GRID
                // This is where the group's top-left corner would land with the raw drag change.
                // Snapping only this one point, not each element, keeps the spacing between the
                // elements unchanged.
                Point target = new Point(minLeft + e.HorizontalChange, minTop + e.VerticalChange);
                Point snapped = SnapToGrid(target, new Size(gridSize, gridSize));
                // The delta is the distance from the current corner to the snapped one, clamped so
                // the corner never goes below 0. With grid 10, minLeft 23 and change 4, target 27
                // snaps to 30, so deltaX is 7. With a change of -30, target -7 snaps to 0, so
                // deltaX is -23.
                deltaX = Math.Max(-minLeft, snapped.X - minLeft);
                deltaY = Math.Max(-minTop, snapped.Y - minTop);
                #endregion
                // Every loop applies the same delta. A NaN position is treated as 0 first, so an
                // element with no Canvas.Left or Top starts from the origin.
                foreach (BlockElement block in canvas.GetModelManager().GetSelection().OfType<BlockElement>())
                {
                    left = Canvas.GetLeft(block);
                    top = Canvas.GetTop(block);
                    if (Double.IsNaN(left))
                        left = 0;
                    if (Double.IsNaN(top))
                        top = 0;

                    double newLeft = left + deltaX;
                    double newTop = top + deltaY;
                    Canvas.SetLeft(block, newLeft);
                    Canvas.SetTop(block, newTop);

                    // Position mirrors the new Canvas.Left and Top values.
                    block.Position = new Point(newLeft, newTop);
                }
                foreach (CanvasChild item in canvas.GetModelManager().GetSelection().OfType<CanvasChild>())
                {
                    left = Canvas.GetLeft(item);
                    top = Canvas.GetTop(item);
                    if (Double.IsNaN(left))
                        left = 0;
                    if (Double.IsNaN(top))
                        top = 0;
                    double newLeft = left + deltaX;
                    double newTop = top + deltaY;
                    Canvas.SetLeft(item, newLeft);
                    Canvas.SetTop(item, newTop);

                    item.Position = new Point(newLeft, newTop);
                }
                foreach (ColoredElement item in canvas.GetModelManager().GetSelection().OfType<ColoredElement>())
                {
                    left = Canvas.GetLeft(item);
                    top = Canvas.GetTop(item);
                    if (Double.IsNaN(left))
                        left = 0;
                    if (Double.IsNaN(top))
                        top = 0;
                    double newLeft = left + deltaX;
                    double newTop = top + deltaY;
                    Canvas.SetLeft(item, newLeft);
                    Canvas.SetTop(item, newTop);

                    item.Position = new Point(newLeft, newTop);
                }
                foreach (LabelElement label in canvas.GetModelManager().GetSelection().OfType<LabelElement>())
                {
                    left = Canvas.GetLeft(label);
                    top = Canvas.GetTop(label);
                    if (Double.IsNaN(left))
                        left = 0;
                    if (Double.IsNaN(top))
                        top = 0;
                    double newLeft = left + deltaX;
                    double newTop = top + deltaY;
                    Canvas.SetLeft(label, newLeft);
                    Canvas.SetTop(label, newTop);

                    label.Position = new Point(newLeft, newTop);
                }
                foreach (ConnectorItem connector in canvas.GetModelManager().GetSelection().OfType<ConnectorItem>())
                {
                    left = Canvas.GetLeft(connector);
                    top = Canvas.GetTop(connector);
                    if (Double.IsNaN(left))
                        left = 0;
                    if (Double.IsNaN(top))
                        top = 0;
                    double newLeft = left + deltaX;
                    double newTop = top + deltaY;
                    Canvas.SetLeft(connector, newLeft);
                    Canvas.SetTop(connector, newTop);

                    connector.Position = new Point(newLeft, newTop);
                }
                // Requests a new measure pass of the canvas after its children have moved.
                canvas.InvalidateMeasure();
                // Marks the step handled, so handlers further up the tree that don't ask for
                // handled events do not run.
                e.Handled = true;
            }
        }
        #region точки
        /// <summary>
        /// Each axis is snapped separately to the nearer of the two grid lines around it. At an
        /// exact midpoint the &gt; test fails and Lower wins, so 25 with step 10 gives 20.
        /// </summary>
        private Point SnapToGrid(Point point, Size gridSize)
        {
            var rangeX = GetSnapRange(point.X, gridSize.Width);
            var rangeY = GetSnapRange(point.Y, gridSize.Height);
            return new Point() { X = Math.Abs(rangeX.Lower - point.X) > Math.Abs(rangeX.Upper - point.X) ? rangeX.Upper : rangeX.Lower, Y = Math.Abs(rangeY.Lower - point.Y) > Math.Abs(rangeY.Upper - point.Y) ? rangeY.Upper : rangeY.Lower };
        }
        /// <summary>
        /// A mutable pair holding the two grid lines that bracket one coordinate; only GetSnapRange
        /// fills it.
        /// </summary>
        private class SnapRange
        {
            double lower;
            double upper;

            public double Lower
            {
                get { return lower; }
                set { lower = value; }
            }

            public double Upper
            {
                get { return upper; }
                set { upper = value; }
            }
        }

        private SnapRange GetSnapRange(double value, double step)
        {
            var range = new SnapRange();
            // The (int) cast truncates toward zero. For positive values Lower is the grid line at
            // or below value and Upper is one step above (27 gives 20 and 30). For negative values
            // both lie above it (-7 gives 0 and 10).
            range.Lower = (double)((int)(value / step)) * step;
            range.Upper = (double)((int)(value / step)) * step + step;


            return range;

        }

        #endregion
    }
}
