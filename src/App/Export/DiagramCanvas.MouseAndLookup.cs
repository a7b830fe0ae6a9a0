/*
 * Deletes selected diagram items from the canvas, finds port controls inside element templates by
 * ID and part name, measures element bounds, and turns mouse input into rubber-band selection and
 * live previews of the shape being drawn. GetModelManager and GetBindingRegistry create their
 * helpers on first use and reuse them afterwards, so every caller shares the same selection model
 * and registry. The mouse handlers read and write shared drawing state: the isConnecting,
 * isDragging, ellipseToolActive, frameToolActive and polygon/polyline flags, the shape fields,
 * currentPoint and DragStartPoint. A left-button-down elsewhere adds points, OnMouseMove moves the
 * trailing point while the button is up, and a right-click drops that trailing point again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Collections;
using System.Windows.Documents;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Rounded X of the mouse relative to this canvas, stored in a dependency property so it
        /// can be bound; OnPreviewMouseMove writes it on every move.
        /// </summary>
        public int Point_Mouse_Position_X
        {
            get { return (int)this.GetValue(PointMousePositionXProperty); }
            set { this.SetValue(PointMousePositionXProperty, value); }
        }

        /// <summary>
        /// Rounded Y of the mouse relative to this canvas, written by OnPreviewMouseMove together
        /// with the X value.
        /// </summary>
        public int Point_Mouse_Position_Y
        {
            get { return (int)this.GetValue(PointMousePositionYProperty); }
            set { this.SetValue(PointMousePositionYProperty, value); }
        }

        /// <summary>
        /// Creates the DiagramModel on the first call and returns that same instance afterwards, so
        /// the selection read and cleared here is shared by all callers.
        /// </summary>
        internal DiagramModel GetModelManager()
        {
            if (activeTool == null)
            {
                activeTool = new DiagramModel(this);
            }
            return activeTool;
        }

        /// <summary>
        /// Creates the CanvasStateTracker on the first call and returns the same instance on later
        /// calls.
        /// </summary>
        internal CanvasStateTracker GetBindingRegistry()
        {
            if (bindings == null)
            {
                bindings = new CanvasStateTracker(this);
            }
            return bindings;
        }

        /// <summary>
        /// Removes every selected item plus the lines and symbols attached to the ports of selected
        /// blocks, colored elements and labels, then clears the selection and renumbers the
        /// z-indices.
        /// </summary>
        public void RemoveDiagramElements()
        {
            CanvasStateTracker oDebug = GetBindingRegistry();
            Random random = new Random();
            int random2 = random.Next();
            // ExportDiagramXml runs before anything is removed, so the recorded entry holds the
            // diagram as it was before this deletion, together with a fresh Guid and a random
            // number as text.
            oDebug.RecordValue("ReloadConnector", Guid.NewGuid(), "Ident", typeof(double), "Ident", this.ExportDiagramXml(), random2.ToString());

            // Loose selected lines and symbols go first; GetSelection is queried again for each
            // type because the loops only change Children, not the selection.
            foreach (ConnectionElement item in this.GetModelManager().GetSelection().OfType<ConnectionElement>())
            {
                this.Children.Remove(item);
            }
            foreach (ColoredLine item in this.GetModelManager().GetSelection().OfType<ColoredLine>())
            {
                this.Children.Remove(item);
            }
            foreach (ApparatusSymbol item in this.GetModelManager().GetSelection().OfType<ApparatusSymbol>())
            {
                this.Children.Remove(item);
            }
            // For each selected block, connections on its left ports and symbols on its right
            // ports are found through its template's visual tree, so the template must already be
            // applied for those ports to be found.
            foreach (BlockElement item in this.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                Control control = item.Template.FindName("PART_LeftConnectorsGrid", item) as Control;
                List<ContactRef> leftFrameConnectionPorts = new List<ContactRef>();
                this.CollectConnectionPoints(control, leftFrameConnectionPorts);
                foreach (ContactRef item1 in leftFrameConnectionPorts)
                {
                    foreach (ConnectionElement item2 in item1.Connections)
                    {
                        this.Children.Remove(item2);
                    }
                }
                Control control1 = item.Template.FindName("PART_RightConnectorsGrid", item) as Control;
                List<ConnectorPort> rightFrameConnectionPorts = new List<ConnectorPort>();
                this.CollectConnectionPoints(control1, rightFrameConnectionPorts);
                foreach (ConnectorPort item1 in rightFrameConnectionPorts)
                {
                    foreach (ApparatusSymbol item2 in item1.Connections)
                    {
                        this.Children.Remove(item2);
                    }
                }
                // Also removes the first CanvasChild whose ConnectorId matches the block's ID and
                // the first ConnectorPath whose VonConnectorId matches it; FirstOrDefault gives
                // null when there is no such child.
                CanvasChild item1_ = this.Children.OfType<CanvasChild>()
                              .Where(e => e.ConnectorId == item.ID).FirstOrDefault();
                ConnectorPath item2_ = this.Children.OfType<ConnectorPath>()
                                          .Where(e => e.VonConnectorId == item.ID).FirstOrDefault();
                this.Children.Remove(item1_);
                this.Children.Remove(item2_);
                this.Children.Remove(item);
            }
            // Colored elements only have input ports on the left grid; the ColoredLines attached
            // there are removed with the element.
            foreach (ColoredElement item in this.GetModelManager().GetSelection().OfType<ColoredElement>())
            {
                Control control = item.Template.FindName("PART_LeftConnectorsGrid", item) as Control;
                List<ConnectionPoint> inputConnectorsList = new List<ConnectionPoint>();
                this.CollectConnectionPoints(control, inputConnectorsList);
                foreach (ConnectionPoint item1 in inputConnectorsList)
                {
                    foreach (ColoredLine item2 in item1.Connections)
                    {
                        this.Children.Remove(item2);
                    }
                }
                this.Children.Remove(item);
            }
            // Labels are searched on the right grid, and the ApparatusSymbols connected to those
            // ports are removed with the label.
            foreach (LabelElement item in this.GetModelManager().GetSelection().OfType<LabelElement>())
            {
                Control control = item.Template.FindName("PART_RightConnectorsGrid", item) as Control;
                List<ConnectorPort> destinationConnectorsList = new List<ConnectorPort>();
                this.CollectConnectionPoints(control, destinationConnectorsList);
                foreach (ConnectorPort item1 in destinationConnectorsList)
                {
                    foreach (ApparatusSymbol item2 in item1.Connections)
                    {
                        this.Children.Remove(item2);
                    }
                }
                this.Children.Remove(item);
            }
            this.GetModelManager().ClearSelection();
            // Renumbers the remaining children so the z-indices are dense again after the
            // removals.
            ReorderZIndices();
        }

        private void ReorderZIndices()
        {
            // Sorts children by their current z-index and assigns 0, 1, 2 in that order. OrderBy
            // is stable, so equal values keep their child order; z-indices 5, 2, 5 become 1, 0, 2.
            List<UIElement> list = this.Children.Cast<UIElement>().OrderBy(a => Canvas.GetZIndex(a)).Select(a => a).ToList();
            for (int index = 0; index < list.Count; index++)
            {
                Panel.SetZIndex(list[index], index);
            }
        }
        /// <summary>
        /// Removes every ConnectionElement on the canvas, whether selected or not, then the
        /// connections still listed on the left ports of each block, and clears the selection.
        /// </summary>
        private void ClearConnectedElements()
        {
            List<ConnectionElement> list = this.Children.OfType<ConnectionElement>().ToList();
            List<ContactRef> list1;
            List<BlockElement> frameItems = this.Children.OfType<BlockElement>().ToList();
            // The children are copied into lists first because removing from Children while
            // enumerating it directly would change the collection during the loop.
            foreach (ConnectionElement item in list)
            {
                this.Children.Remove(item);
            }
            foreach (BlockElement item in frameItems)
            {
                Control control = item.Template.FindName("PART_LeftConnectorsGrid", item) as Control;
                list1 = new List<ContactRef>();
                this.CollectConnectionPoints(control, list1);
                foreach (ContactRef item1 in list1)
                {
                    foreach (ConnectionElement item2 in item1.Connections)
                    {
                        this.Children.Remove(item2);
                    }
                }
            }
            this.GetModelManager().ClearSelection();
        }

        /// <summary>
        /// Returns the smallest rectangle enclosing all blocks, colored elements and labels, using
        /// Canvas.Left/Top plus Width/Height. With no items at all the corners stay at the double
        /// extremes.
        /// </summary>
        private static Rect GetBoundsWithGroups(IEnumerable<BlockElement> blocks, IEnumerable<ColoredElement> elements, IEnumerable<LabelElement> labels)
        {
            //find target rect
            double left = double.MaxValue;
            // Starting values are the opposite extremes, so the first item processed sets every
            // edge.
            double top = double.MaxValue;
            double bottom = double.MinValue;
            double right = double.MinValue;
            foreach (BlockElement item in blocks)
            {
                left = Math.Min(Canvas.GetLeft(item), left);
                top = Math.Min(Canvas.GetTop(item), top);
                right = Math.Max(Canvas.GetLeft(item) + item.Width, right);
                bottom = Math.Max(Canvas.GetTop(item) + item.Height, bottom);
            }
            foreach (ColoredElement item in elements)
            {
                left = Math.Min(Canvas.GetLeft(item), left);
                top = Math.Min(Canvas.GetTop(item), top);
                right = Math.Max(Canvas.GetLeft(item) + item.Width, right);
                bottom = Math.Max(Canvas.GetTop(item) + item.Height, bottom);
            }
            foreach (LabelElement label in labels)
            {
                double reihenfolgeLength = 0;
                // A label's right edge is pushed out by the widest of its three texts. For
                // example, a label at left 100 with width 50 whose widest text measures 30 ends at
                // 180.
                reihenfolgeLength = Math.Max(MeasureTextWidth(label.Reihenfolge.ToString()), Math.Max(MeasureTextWidth(label.Funktionsgruppe), MeasureTextWidth(label.Beschreibung)));
                left = Math.Min(Canvas.GetLeft(label), left);
                top = Math.Min(Canvas.GetTop(label), top);
                right = Math.Max(Canvas.GetLeft(label) + label.Width + reihenfolgeLength, right);
                bottom = Math.Max(Canvas.GetTop(label) + label.Height, bottom);
            }
            // The Rect constructor that takes two points orders the corners itself, so the width
            // and height are never negative.
            return new Rect(new Point(left, top), new Point(right, bottom));
        }

        /// <summary>
        /// Measures text in the first typeface of Verdana at size 10 in device-independent units,
        /// laid out left to right with the current culture; only the width is returned.
        /// </summary>
        public static double MeasureTextWidth(string text)
        {
            var formattedText = new FormattedText(text,
            CultureInfo.CurrentCulture,
            FlowDirection.LeftToRight,
            new FontFamily("Verdana").GetTypefaces().First(),
            10,
            Brushes.Black);
            return formattedText.Width;
        }

        /// <summary>
        /// Same bounds calculation as GetBoundsWithGroups, but without labels, so no text widths
        /// are added.
        /// </summary>
        private static Rect GetBounds(IEnumerable<BlockElement> blocks, IEnumerable<ColoredElement> elements)
        {
            //find target rect
            double left = double.MaxValue;
            double top = double.MaxValue;
            double bottom = double.MinValue;
            double right = double.MinValue;
            foreach (BlockElement item in blocks)
            {
                left = Math.Min(Canvas.GetLeft(item), left);
                top = Math.Min(Canvas.GetTop(item), top);
                right = Math.Max(Canvas.GetLeft(item) + item.Width, right);
                bottom = Math.Max(Canvas.GetTop(item) + item.Height, bottom);
            }
            foreach (ColoredElement item in elements)
            {
                left = Math.Min(Canvas.GetLeft(item), left);
                top = Math.Min(Canvas.GetTop(item), top);
                right = Math.Max(Canvas.GetLeft(item) + item.Width, right);
                bottom = Math.Max(Canvas.GetTop(item) + item.Height, bottom);
            }
            return new Rect(new Point(left, top), new Point(right, bottom));
        }

        /// <summary>
        /// Walks the visual tree depth-first and collects each ContactRef in tree order. It does
        /// not descend into a match, so a ContactRef nested inside another one is not collected. If
        /// the template has not built any visuals, nothing is found.
        /// </summary>
        private void CollectConnectionPoints(DependencyObject parent, List<ContactRef> result)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int index = 0; index < count; index++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, index);
                // Anything that is not a ContactRef is searched recursively, so ports can sit at
                // any depth inside grids or borders.
                if (child is ContactRef)
                {
                    result.Add(child as ContactRef);
                }
                else
                {
                    this.CollectConnectionPoints(child, result);
                }
            }
        }

        /// <summary>
        /// ConnectionPoint overload of the same depth-first search; it also stops at each match and
        /// keeps the tree order.
        /// </summary>
        private void CollectConnectionPoints(DependencyObject parent, List<ConnectionPoint> result)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int index = 0; index < count; index++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, index);
                if (child is ConnectionPoint)
                {
                    result.Add(child as ConnectionPoint);
                }
                else
                {
                    this.CollectConnectionPoints(child, result);
                }
            }
        }
        /// <summary>
        /// Finds the ColoredElement with the given ID, then the named ConnectionPoint inside the
        /// template of its left connector grid. The ID must belong to a child of this canvas, and
        /// the element's template must already be applied for the grid to be found.
        /// </summary>
        private ConnectionPoint FindConnectionPoint(Guid id, string name)
        {
            ColoredElement input = this.Children.OfType<ColoredElement>().Where(e => e.ID == id).FirstOrDefault();
            Control control = input.Template.FindName("PART_LeftConnectorsGrid", input) as Control;
            // ApplyTemplate builds the grid's own template, so the named part exists before
            // FindName looks for it.
            control.ApplyTemplate();
            return control.Template.FindName(name, control) as ConnectionPoint;
        }
        /// <summary>
        /// ConnectorPort overload of the depth-first search, used for the right-hand grids of
        /// blocks and labels.
        /// </summary>
        private void CollectConnectionPoints(DependencyObject parent, List<ConnectorPort> result)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int index = 0; index < count; index++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, index);
                if (child is ConnectorPort)
                {
                    result.Add(child as ConnectorPort);
                }
                else
                {
                    this.CollectConnectionPoints(child, result);
                }
            }
        }
        /// <summary>
        /// Finds the LabelElement with the given ID and returns the named ConnectorPort from the
        /// template of its right connector grid.
        /// </summary>
        private ConnectorPort FindConnectorPort(Guid id, string name)
        {
            LabelElement StandardplugItem = this.Children.OfType<LabelElement>().Where(e => e.ID == id).FirstOrDefault();
            Control control = StandardplugItem.Template.FindName("PART_RightConnectorsGrid", StandardplugItem) as Control;
            control.ApplyTemplate();
            return control.Template.FindName(name, control) as ConnectorPort;
        }
        /// <summary>
        /// Block version of the right-port lookup. It applies the block's template first, so it
        /// also works on a block whose visuals have not been built yet.
        /// </summary>
        private ConnectorPort FindConnectorPortOnBlock(Guid id, string name)
        {
            BlockElement block = this.Children.OfType<BlockElement>().Where(e => e.ID == id).FirstOrDefault();
            block.ApplyTemplate();
            Control control = block.Template.FindName("PART_RightConnectorsGrid", block) as Control;
            control.ApplyTemplate();
            return control.Template.FindName(name, control) as ConnectorPort;
        }
        /// <summary>
        /// Returns the first LabelElement with this ID, or null if none is on the canvas.
        /// </summary>
        private LabelElement FindGroupById(Guid id)
        {
            return this.Children.OfType<LabelElement>().Where(e => e.ID == id).FirstOrDefault();
        }
        /// <summary>
        /// Finds the BlockElement with the given ID and returns the named ContactRef inside its
        /// left connector grid, applying both templates before the search.
        /// </summary>
        private ContactRef FindPortControl(Guid id, string name)
        {
            BlockElement StandardplugItem = this.Children.OfType<BlockElement>().Where(e => e.ID == id).FirstOrDefault();
            // Only Hardware blocks get their template applied while loading (ApplyConnectorTemplates).
            StandardplugItem.ApplyTemplate();
            Control control = StandardplugItem.Template.FindName("PART_LeftConnectorsGrid", StandardplugItem) as Control;
            control.ApplyTemplate();
            return control.Template.FindName(name, control) as ContactRef;
        }
        /// <summary>
        /// Same left-port lookup on a GraphicItem, but without applying the item's own template, so
        /// the item must already have built its visuals.
        /// </summary>
        private ContactRef FindPortControlOnHousing(Guid id, string name)
        {
            GraphicItem housing = this.Children.OfType<GraphicItem>().Where(e => e.ID == id).FirstOrDefault();
            Control control = housing.Template.FindName("PART_LeftConnectorsGrid", housing) as Control;
            control.ApplyTemplate();
            return control.Template.FindName(name, control) as ContactRef;
        }
        /// <summary>
        /// Returns the first BlockElement with this ID, or null if none is on the canvas.
        /// </summary>
        private BlockElement FindBlockById(Guid id)
        {
            return this.Children.OfType<BlockElement>().Where(e => e.ID == id).FirstOrDefault();
        }

        /// <summary>
        /// Compares the IDs of the objects returned by GetRootGroup for each argument, not the arguments
        /// themselves.
        /// </summary>
        private bool AreSameObject(IHierarchyItem first, IHierarchyItem second)
        {
            // Both root groups must be non-null, because their IDs are read directly.
            IHierarchyItem firstParent = this.GetModelManager().GetRootGroup(first);
            IHierarchyItem secondParent = this.GetModelManager().GetRootGroup(second);
            return firstParent.ID == secondParent.ID;
        }

        #region Methoden (Deklarationen)

        /// <summary>
        /// Handles a press only while no connect, ellipse, polyline, drag, polygon or frame mode is
        /// active. The non-short-circuit &amp; evaluates all flags, but for bools the result is the
        /// same as with &amp;&amp;.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            if (!isConnecting & !ellipseToolActive & !isDrawingPolyline & !isDragging & !isDrawingPolygon & !frameToolActive)
            {
                base.OnMouseDown(e);
                // Only a press on the empty canvas itself starts a rubber-band selection: it
                // stores the start point for OnMouseMove, clears the current selection and stops
                // the event from bubbling further.
                if (e.Source == this)
                {
                    DragStartPoint = e.GetPosition(this);
                    GetModelManager().ClearSelection();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Right-click while drawing a polygon or polyline drops the trailing point that
        /// OnMouseMove keeps moving; the event is always marked handled.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseRightButtonDown(e);
            if (isDrawingPolygon && polygonShape != null)
            {
                // Snaps to the grid step given by GetGridSize. Midpoints round away from zero, so with a
                // step of 10, 15 becomes 20 and -15 becomes -20.
                double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                currentPoint.X = x;
                currentPoint.Y = y;

                // The points are copied into a list, shortened by one and written back. With a
                // single point left, the whole shape is removed from the canvas and the field is
                // set to null.
                List<Point> m_pListOfPoints = new List<Point>();
                foreach (var item in polygonShape.Points)
                {
                    m_pListOfPoints.Add(item);
                }
                if (m_pListOfPoints.Count > 1)
                {
                    m_pListOfPoints.RemoveAt(m_pListOfPoints.Count - 1);
                    polygonShape.Points.Clear();
                    foreach (var item in m_pListOfPoints)
                    {
                        polygonShape.Points.Add(item);
                    }
                }
                else
                {
                    this.Children.Remove(polygonShape);
                    polygonShape = null;
                }
            }
            // Same trailing-point removal for the polyline, with the same grid snapping of
            // currentPoint.
            if (isDrawingPolyline && polylineShape != null)
            {
                double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                currentPoint.X = x;
                currentPoint.Y = y;

                List<Point> m_pListOfPoints = new List<Point>();
                foreach (var item in polylineShape.Points)
                {
                    m_pListOfPoints.Add(item);
                }
                if (m_pListOfPoints.Count > 1)
                {
                    m_pListOfPoints.RemoveAt(m_pListOfPoints.Count - 1);
                    polylineShape.Points.Clear();
                    foreach (var item in m_pListOfPoints)
                    {
                        polylineShape.Points.Add(item);
                    }
                }
                else
                {
                    this.Children.Remove(polylineShape);
                    polylineShape = null;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// The tunneling preview runs before child elements handle the move, so the exposed
        /// coordinates are updated even over children. Convert.ToInt32 rounds half to even, so 12.5
        /// becomes 12 and 13.5 becomes 14.
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            Point_Mouse_Position_X = Convert.ToInt32(e.GetPosition(this).X);
            Point_Mouse_Position_Y = Convert.ToInt32(e.GetPosition(this).Y);
        }

        /// <summary>
        /// Shows the rubber-band adorner for canvas selection, then updates the preview of the
        /// active drawing tool while the left button is up.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!isConnecting & !ellipseToolActive & !isDragging & !isDrawingPolyline & !isDrawingPolygon)
            {
                // Releasing the left button ends the rubber-band gesture by clearing the start
                // point that OnMouseDown set.
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    DragStartPoint = null;
                }

                if (DragStartPoint != null && DragStartPoint is Point point)
                {
                    AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                    if (adornerLayer != null)
                    {
                        // A new SelectionAdorner is created from the stored start point and added
                        // to the adorner layer on each qualifying move. GetAdornerLayer returns
                        // null when no adorner layer exists above this canvas, and then nothing is
                        // added.
                        SelectionAdorner rubberbandAdorner = new SelectionAdorner(this, DragStartPoint);
                        if (rubberbandAdorner != null)
                        {
                            adornerLayer.Add(rubberbandAdorner);
                        }
                    }
                }
            }

            // Previews follow the pointer only while the left button is up, that is, between
            // clicks rather than during a press-and-drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                currentPoint = e.GetPosition(this);

                // The line's end point snaps to the grid plus 0.5. With a grid of 10, a pointer at
                // 47 snaps to 50 and the end is set to 50.5.
                if (isConnecting && this.lineShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x + 0.5;
                    currentPoint.Y = y + 0.5;
                    this.lineShape.X2 = currentPoint.X;
                    this.lineShape.Y2 = currentPoint.Y;
                }
                // The rectangle keeps its Canvas.Left/Top as anchor; its size is the snapped
                // distance from that anchor plus 1. With grid 10, left 20 and pointer at 64: 64
                // snaps to 60, width is 40 + 1 = 41.
                if (isDragging && this.rectangleShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x;
                    currentPoint.Y = y;

                    // Math.Abs gives the distance from the anchor, so moving left of or above it
                    // still yields a positive size, but the shape is not moved to that side.
                    double x2 = Convert.ToDouble(Math.Abs(currentPoint.X - Canvas.GetLeft(rectangleShape)));
                    double y2 = Convert.ToDouble(Math.Abs(currentPoint.Y - Canvas.GetTop(rectangleShape)));

                    this.rectangleShape.Width = x2 + 1;
                    this.rectangleShape.Height = y2 + 1;
                }
                // Ellipse preview is sized exactly like the rectangle: snapped distance from its
                // top-left anchor plus 1.
                if (ellipseToolActive && this.ellipseShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x;
                    currentPoint.Y = y;

                    double x2 = Convert.ToDouble(Math.Abs(currentPoint.X - Canvas.GetLeft(ellipseShape)));
                    double y2 = Convert.ToDouble(Math.Abs(currentPoint.Y - Canvas.GetTop(ellipseShape)));

                    this.ellipseShape.Width = x2 + 1;
                    this.ellipseShape.Height = y2 + 1;
                }
                // The last polygon point is replaced by the snapped pointer plus 0.5. A polygon
                // with a single point is left unchanged.
                if (isDrawingPolygon && this.polygonShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x + 0.5;
                    currentPoint.Y = y + 0.5;

                    List<Point> m_pListOfPoints = new List<Point>();
                    foreach (var item in polygonShape.Points)
                    {
                        m_pListOfPoints.Add(item);
                    }
                    if (m_pListOfPoints.Count > 1)
                    {
                        this.polygonShape.Points.Clear();
                        // Only the last point is replaced; the points fixed earlier by clicks stay
                        // where they are.
                        m_pListOfPoints[m_pListOfPoints.Count - 1] = currentPoint;
                        foreach (var item in m_pListOfPoints)
                        {
                            this.polygonShape.Points.Add(item);
                        }
                    }
                }
                // The polyline preview works like the polygon one: the trailing point follows the
                // snapped pointer plus 0.5 once there are at least two points.
                if (isDrawingPolyline && this.polylineShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x + 0.5;
                    currentPoint.Y = y + 0.5;

                    List<Point> m_pListOfPoints = new List<Point>();
                    foreach (var item in polylineShape.Points)
                    {
                        m_pListOfPoints.Add(item);
                    }
                    if (m_pListOfPoints.Count > 1)
                    {
                        this.polylineShape.Points.Clear();
                        m_pListOfPoints[m_pListOfPoints.Count - 1] = currentPoint;
                        foreach (var item in m_pListOfPoints)
                        {
                            this.polylineShape.Points.Add(item);
                        }
                    }
                }
                // The frame preview is sized like the rectangle and the ellipse, from its top-left
                // anchor to the snapped pointer plus 1.
                if (frameToolActive && this.frameShape != null)
                {
                    double x = Math.Round(currentPoint.X / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    double y = Math.Round(currentPoint.Y / AppEnvironment2.Instance().GetGridSize(), MidpointRounding.AwayFromZero) * AppEnvironment2.Instance().GetGridSize();
                    currentPoint.X = x;
                    currentPoint.Y = y;

                    double x2 = Convert.ToDouble(Math.Abs(currentPoint.X - Canvas.GetLeft(frameShape)));
                    double y2 = Convert.ToDouble(Math.Abs(currentPoint.Y - Canvas.GetTop(frameShape)));

                    this.frameShape.Width = x2 + 1;
                    this.frameShape.Height = y2 + 1;
                }
            }
        }
        #endregion
    }
}
