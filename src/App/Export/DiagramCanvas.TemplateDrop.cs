/*
 * Creates diagram elements on the canvas and converts them to and from XML. AddPathShape and
 * AddTextShape wrap a Path in a new top-level BlockElement with default styling and a Z index from
 * GetNextZIndex. ResetDrawingState drops any preview shape and clears the tool flags. A drop that
 * carries a DragObject with a template path goes through OnDrop to InsertTemplate. InsertTemplate
 * shifts the template so its top-left corner meets the drop point, gives every element a new ID,
 * and rebuilds parent links and connections through a map from old IDs to new ones. The ToXml*
 * methods each write one element, and the block, graphic and label writers use the same element
 * and position keys that InsertTemplate reads back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using DiagramDesigner;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Adds a drawing shape at (left, top) with the given size, wrapped in a new BlockElement
        /// with default frame styling. The Z index is computed before the element joins Children,
        /// so it is placed above the existing children (see GetNextZIndex).
        /// </summary>
        public void AddPathShape(Path shape, double width, double height, double left, double top)
        {
            BlockElement element = new BlockElement();
            // Funktion comes from the string table. The block serializers store it as an
            // attribute, and InsertTemplate compares that attribute to decide which blocks get a
            // marker.
            element.Funktion = StringTable.Get(1641614901);
            // ExportID starts empty; the block serializers write it as an attribute next to
            // Funktion.
            element.ExportID = String.Empty;
            element.Width = width;
            element.Height = height;
            // new Guid() is the all-zero Guid, equal to Guid.Empty, so the element has no parent
            // and counts as top level wherever ParentID is compared with Guid.Empty.
            element.ParentID = new Guid();
            element.IsGroup = false;
            SetLeft((UIElement)element, left);
            SetTop((UIElement)element, top);
            SetZIndex((UIElement)element, GetNextZIndex());
            // Round caps and joins are set on the Path before it becomes the block's content.
            shape.StrokeStartLineCap = PenLineCap.Round;
            shape.StrokeEndLineCap = PenLineCap.Round;
            shape.StrokeLineJoin = PenLineJoin.Round;
            // Content is assigned between BeginInit and EndInit, and UpdateLayout then measures
            // and arranges the element right away.
            element.BeginInit();
            object content = shape;
            element.Content = content;
            element.EndInit();
            element.UpdateLayout();
            XamlWriter.Save(element.Content);
            // Identity values: rotation 0 and flip factors of 1.0 on both axes.
            element.Roatate = 0.0;
            element.FlipX = 1.0;
            element.FlipY = 1.0;
            element.ConnectorVisibility = Visibility.Hidden;
            element.ContentVisibility = Visibility.Visible;
            element.ZeichnungRahmenbreite = 1.0;
            // Both colors are parsed from table strings with ColorConverter; a string it cannot
            // parse throws here, before the element is added to the canvas.
            element.ZeichnungHintergrundfarbe = (Color)ColorConverter.ConvertFromString(StringTable.Get(1641625141));
            element.ZeichnungRahmenfarbe = (Color)ColorConverter.ConvertFromString(StringTable.Get(1641625125));
            element.ZeichnungRahmenart = 0;
            element.ZeichnungOpacity = 1.0;
            // Focus is requested only after the element is in Children.
            Children.Add((UIElement)element);
            element.Focus();
        }

        /// <summary>
        /// Uses the same setup as AddPathShape, except that the Path keeps its own stroke caps and
        /// the block is then given text settings.
        /// </summary>
        public void AddTextShape(Path shape, double width, double height, double left, double top)
        {
            BlockElement element = new BlockElement();
            element.Funktion = StringTable.Get(1641613156);
            element.ExportID = String.Empty;
            element.Width = width;
            element.Height = height;
            element.ParentID = new Guid();
            element.IsGroup = false;
            SetLeft((UIElement)element, left);
            SetTop((UIElement)element, top);
            SetZIndex((UIElement)element, GetNextZIndex());
            element.BeginInit();
            object content = shape;
            element.Content = content;
            element.EndInit();
            element.UpdateLayout();
            XamlWriter.Save(element.Content);
            element.Roatate = 0.0;
            element.FlipX = 1.0;
            element.FlipY = 1.0;
            element.ConnectorVisibility = Visibility.Hidden;
            element.ContentVisibility = Visibility.Visible;
            element.ZeichnungRahmenbreite = 1.0;
            element.ZeichnungHintergrundfarbe = (Color)ColorConverter.ConvertFromString(StringTable.Get(1641625141));
            element.ZeichnungRahmenfarbe = (Color)ColorConverter.ConvertFromString(StringTable.Get(1641625125));
            element.ZeichnungRahmenart = 0;
            element.ZeichnungOpacity = 1.0;
            // These later assignments override the earlier ones, so the finished text shape has
            // both its connectors and its Path content hidden.
            element.ConnectorVisibility = Visibility.Hidden;
            element.ContentVisibility = Visibility.Hidden;
            // Text defaults are size 12, red text and frame on a transparent background, centered
            // in both directions, and no wrapping. The text, style, weight and font family come
            // from the string table.
            element.TextInhalt = StringTable.Get(1641625258);
            element.TextSize = 12.0;
            // FontStyleConverter and FontWeightConverter throw if the table string is not a value
            // they accept, and the element is then never added.
            element.TextStyle = (FontStyle)new FontStyleConverter().ConvertFromString(StringTable.Get(1641625173));
            element.TextWeigth = (FontWeight)new FontWeightConverter().ConvertFromString(StringTable.Get(1641625173));
            element.TextFarbe = Colors.Red;
            element.TextFarbeHintergrund = Colors.Transparent;
            element.TextFarbeRahmen = Colors.Red;
            element.TextSchriftart = new FontFamily(StringTable.Get(1641611701));
            element.TextVertical = VerticalAlignment.Center;
            element.TextHorizontal = HorizontalAlignment.Center;
            element.TextAlignment = TextAlignment.Center;
            element.TextRahmen = 1.0;
            element.TextWarp = TextWrapping.NoWrap;
            Children.Add((UIElement)element);
            element.Focus();
        }

        /// <summary>
        /// Abandons any shape being drawn. It removes the six preview shapes from the canvas, nulls
        /// their fields, clears every tool and drag flag, restores the arrow cursor and re-enables
        /// the children.
        /// </summary>
        private void ResetDrawingState()
        {
            try
            {
                Cursor = Cursors.Arrow;
                Children.Remove(lineShape);
                Children.Remove(rectangleShape);
                Children.Remove(ellipseShape);
                Children.Remove(polygonShape);
                Children.Remove(polylineShape);
                Children.Remove(frameShape);
                lineShape = null;
                rectangleShape = null;
                ellipseShape = null;
                polygonShape = null;
                polylineShape = null;
                frameShape = null;
                isConnecting = false;
                isDragging = false;
                ellipseToolActive = false;
                isDrawingPolygon = false;
                isDrawingPolyline = false;
                frameToolActive = false;
                // Each child is cast to Control. The first child that is not a Control throws, the
                // empty catch ends the loop, and the children after it keep their IsEnabled state;
                // the flags above are already cleared by then.
                foreach (object child in Children)
                {
                    Control control = (Control)child;
                    control.IsEnabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts only when the drag data holds a DragObject with a non-empty template path; any
        /// other drop gets only the base handling. The drop point is measured relative to this
        /// canvas.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            DragObject dragObject = e.Data.GetData(typeof(DragObject)) as DragObject;
            if (dragObject != null && !String.IsNullOrEmpty(dragObject.pfadXml))
            {
                // No XML is passed, so InsertTemplate loads the file at the path.
                InsertTemplate(dragObject.pfadXml, null, e.GetPosition(this));
                // The drop is marked handled even when loading failed part way.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Places a template (from a file, or the given XML such as the clipboard content) with
        /// new IDs so that its top-left corner lands on dropPoint.
        /// </summary>
        private void InsertTemplate(string path, XElement template, Point dropPoint)
        {
            // Does nothing when there is neither XML nor a path. Otherwise it works in three
            // steps: find the template's top-left corner, add the elements with new IDs and the
            // drop offset, then select the new top-level elements.
            if (template != null || !String.IsNullOrEmpty(path))
            {
                try
                {
                    // Both minimums start at double.MaxValue so the first parsed coordinate
                    // becomes the minimum. If the template has no blocks, labels or graphics they
                    // stay there, but then the offsets are used by no element.
                    double minLeft = double.MaxValue;
                    double minTop = double.MaxValue;
                    // The template is the given XML, or is read from the path carried by the drag,
                    // not from the drag data itself.
                    XElement root = template ?? XElement.Load(path);
                    // Blocks, labels and graphics set the corner; connection entries have no
                    // position and are not counted.
                    IEnumerable<XElement> blockNodes = root.Elements(StringTable.Get(1641614540)).Elements(StringTable.Get(1641614532));
                    IEnumerable<XElement> labelNodes = root.Elements(StringTable.Get(1641614433)).Elements(StringTable.Get(1641615309));
                    IEnumerable<XElement> graphicNodes = root.Elements(StringTable.Get(1641614735)).Elements(StringTable.Get(1641615288));
                    foreach (XElement node in blockNodes)
                    {
                        double left = double.Parse(node.Element(StringTable.Get(1641612003)).Value, CultureInfo.InvariantCulture);
                        // A NaN coordinate resets the minimum to 0 instead of being compared;
                        // Canvas.GetLeft and GetTop return NaN for an unset position, and that
                        // value is serialized as NaN. Example: lefts 120, NaN, 80 give minimums
                        // 120, then 0, then Math.Min(80, 0) = 0.
                        minLeft = double.IsNaN(left) ? 0.0 : Math.Min(left, minLeft);
                        double top = double.Parse(node.Element(StringTable.Get(1641614943)).Value, CultureInfo.InvariantCulture);
                        minTop = double.IsNaN(top) ? 0.0 : Math.Min(top, minTop);
                    }
                    foreach (XElement node in labelNodes)
                    {
                        double left = double.Parse(node.Element(StringTable.Get(1641612003)).Value, CultureInfo.InvariantCulture);
                        // The same NaN rule as for blocks applies to labels.
                        minLeft = double.IsNaN(left) ? 0.0 : Math.Min(left, minLeft);
                        double top = double.Parse(node.Element(StringTable.Get(1641614943)).Value, CultureInfo.InvariantCulture);
                        minTop = double.IsNaN(top) ? 0.0 : Math.Min(top, minTop);
                    }
                    foreach (XElement node in graphicNodes)
                    {
                        double left = double.Parse(node.Element(StringTable.Get(1641612003)).Value, CultureInfo.InvariantCulture);
                        // The same NaN rule applies to graphics.
                        minLeft = double.IsNaN(left) ? 0.0 : Math.Min(left, minLeft);
                        double top = double.Parse(node.Element(StringTable.Get(1641614943)).Value, CultureInfo.InvariantCulture);
                        minTop = double.IsNaN(top) ? 0.0 : Math.Min(top, minTop);
                    }
                    // The offset moves the corner onto the drop point. Example: minLeft 80 and
                    // minTop 40 with a drop at (300, 200) give offsets (220, 160), and these go to
                    // every loader below and into the marker position.
                    double offsetX = dropPoint.X - minLeft;
                    double offsetY = dropPoint.Y - minTop;

                    // idMap maps each template ID to its fresh ID and is shared by blocks,
                    // graphics and labels. An ID that appears twice makes Add throw, which ends
                    // the insertion in the catch below with the earlier elements already on the
                    // canvas.
                    Dictionary<Guid, Guid> idMap = new Dictionary<Guid, Guid>();
                    List<DiagramElement> blocks = new List<DiagramElement>();
                    List<DiagramElement> markers = new List<DiagramElement>();
                    // A second pass over the same block nodes, now creating the blocks.
                    foreach (XElement node in root.Elements(StringTable.Get(1641614540)).Elements(StringTable.Get(1641614532)))
                    {
                        // IDs are parsed with the Guid constructor, which throws on text that is
                        // not a Guid.
                        Guid oldId = new Guid(node.Element(StringTable.Get(1641614921)).Value);
                        Guid newId = Guid.NewGuid();
                        idMap.Add(oldId, newId);
                        BlockElement block = LoadElement(node, newId, offsetX, offsetY, NodeStyleName, LinkStyleName);
                        Children.Add((UIElement)block);
                        // Blocks whose Funktion attribute equals this table string get a marker
                        // linked to them. A missing attribute makes .Value throw, which aborts the
                        // whole insertion.
                        if (node.Attribute(StringTable.Get(1641613623)).Value.ToString() == StringTable.Get(1641614848))
                        {
                            double markerOffsetX = double.Parse(node.Element(StringTable.Get(1641614589)).Attribute(StringTable.Get(1641614568)).Value, CultureInfo.InvariantCulture);
                            double markerOffsetY = double.Parse(node.Element(StringTable.Get(1641614589)).Attribute(StringTable.Get(1641614560)).Value, CultureInfo.InvariantCulture);
                            double blockLeft = double.Parse(node.Element(StringTable.Get(1641612003)).Value, CultureInfo.InvariantCulture);
                            double blockTop = double.Parse(node.Element(StringTable.Get(1641614943)).Value, CultureInfo.InvariantCulture);
                            // The marker position is the block's stored position plus the stored
                            // marker offset plus the drop shift. Example: stored left 40, marker
                            // offset 15 and offsetX 220 give markerX 275.
                            double markerX = blockLeft + markerOffsetX + offsetX;
                            double markerY = blockTop + markerOffsetY + offsetY;
                            CanvasChild markerItem = CreateMarker(markerX, markerY, block);
                            Children.Add((UIElement)markerItem);
                            markers.Add((DiagramElement)markerItem);
                            // The ConnectorPath links the block and its marker. Its Z index is
                            // read from the marker's XML entry rather than computed.
                            ConnectorPath markerPath = new ConnectorPath(block, markerItem);
                            SetZIndex((UIElement)markerPath, int.Parse(node.Element(StringTable.Get(1641614589)).Attribute(StringTable.Get(1641614360)).Value, CultureInfo.InvariantCulture));
                            Children.Add((UIElement)markerPath);
                        }
                        // Connector templates are applied only after the block is in Children.
                        ApplyConnectorTemplates(block);
                        blocks.Add((DiagramElement)block);
                    }
                    // Marker visibility is refreshed once all blocks and markers exist.
                    UpdateMarkerVisibility();
                    // Parents are remapped only after every block is loaded, so a child may come
                    // before its parent in the XML. A non-empty ParentID must be the old ID of a
                    // block in this template; any other value makes the indexer throw
                    // KeyNotFoundException.
                    foreach (BlockElement block in blocks)
                    {
                        if (block.ParentID != Guid.Empty)
                        {
                            block.ParentID = idMap[block.ParentID];
                        }
                    }

                    List<DiagramElement> graphics = new List<DiagramElement>();
                    // Graphics use the same idMap, so their IDs must not repeat block IDs.
                    foreach (XElement node in root.Elements(StringTable.Get(1641614735)).Elements(StringTable.Get(1641615288)))
                    {
                        Guid oldId = new Guid(node.Element(StringTable.Get(1641614921)).Value);
                        Guid newId = Guid.NewGuid();
                        idMap.Add(oldId, newId);
                        ColoredElement graphic = DeserializeGroupItem(node, newId, offsetX, offsetY);
                        Children.Add((UIElement)graphic);
                        ApplyRouteTemplate(graphic);
                        graphics.Add((DiagramElement)graphic);
                    }
                    // A graphic's parent may be a block or a graphic, since both are in idMap by
                    // now.
                    foreach (ColoredElement graphic in graphics)
                    {
                        if (graphic.ParentID != Guid.Empty)
                        {
                            graphic.ParentID = idMap[graphic.ParentID];
                        }
                    }

                    // First connection group: a line is created only when both ends are in idMap,
                    // that is, both are blocks or graphics from this template. Other entries are
                    // skipped without error, and because labels are not mapped yet, a line that
                    // ends at a label is skipped here.
                    foreach (XElement node in root.Elements(StringTable.Get(1641614781)).Elements(StringTable.Get(1641614338)))
                    {
                        Guid sourceId = new Guid(node.Element(StringTable.Get(1641614387)).Value);
                        Guid targetId = new Guid(node.Element(StringTable.Get(1641614370)).Value);
                        if (idMap.ContainsKey(sourceId) && idMap.ContainsKey(targetId))
                        {
                            Guid sourceBlockId = idMap[sourceId];
                            Guid targetBlockId = idMap[targetId];
                            string sourceName = node.Element(StringTable.Get(1641614431)).Value;
                            string targetName = node.Element(StringTable.Get(1641614457)).Value;
                            // Each end is found by its new owner ID and the connection point name
                            // stored in the XML.
                            ConnectionPoint source = FindConnectionPoint(sourceBlockId, sourceName);
                            ConnectionPoint target = FindConnectionPoint(targetBlockId, targetName);
                            ColoredLine line = new ColoredLine(source, target);
                            // The line's color, width, style number and text come from child
                            // elements; ColorConverter throws on color text it cannot parse.
                            line.Farbe = (Color)ColorConverter.ConvertFromString(node.Element(StringTable.Get(1641615284)).Value.ToString());
                            line.Breite = double.Parse(node.Element(StringTable.Get(1641614757)).Value, CultureInfo.InvariantCulture);
                            line.ArtInt = int.Parse(node.Element(StringTable.Get(1641614802)).Value, CultureInfo.InvariantCulture);
                            line.Text = node.Element(StringTable.Get(1641613156)).Value.ToString();
                            SetZIndex((UIElement)line, int.Parse(node.Element(StringTable.Get(1641614914)).Value));
                            Children.Add((UIElement)line);
                        }
                    }

                    // Labels are loaded after the first connection group and before the second.
                    List<DiagramElement> labels = new List<DiagramElement>();
                    foreach (XElement node in root.Elements(StringTable.Get(1641614433)).Elements(StringTable.Get(1641615309)))
                    {
                        Guid oldId = new Guid(node.Element(StringTable.Get(1641614921)).Value);
                        Guid newId = Guid.NewGuid();
                        idMap.Add(oldId, newId);
                        LabelElement label = ReadItem(node, newId, offsetX, offsetY);
                        Children.Add((UIElement)label);
                        ApplyBorderTemplate(label);
                        labels.Add((DiagramElement)label);
                    }
                    // A label's parent can be any block, graphic or label already in idMap.
                    foreach (LabelElement label in labels)
                    {
                        if (label.ParentID != Guid.Empty)
                        {
                            label.ParentID = idMap[label.ParentID];
                        }
                    }

                    // Second connection group: by now idMap holds blocks, graphics and labels, so
                    // either end can be any of them. The source port is found with
                    // FindConnectorPort and the target port with FindConnectorPortOnBlock, and the
                    // symbol also receives the group found for the source ID.
                    foreach (XElement node in root.Elements(StringTable.Get(1641614745)).Elements(StringTable.Get(1641614338)))
                    {
                        Guid sourceId = new Guid(node.Element(StringTable.Get(1641614387)).Value);
                        Guid targetId = new Guid(node.Element(StringTable.Get(1641614370)).Value);
                        if (idMap.ContainsKey(sourceId) && idMap.ContainsKey(targetId))
                        {
                            Guid sourceBlockId = idMap[sourceId];
                            Guid targetBlockId = idMap[targetId];
                            string sourceName = node.Element(StringTable.Get(1641614431)).Value;
                            string targetName = node.Element(StringTable.Get(1641614457)).Value;
                            ConnectorPort sourcePort = FindConnectorPort(sourceBlockId, sourceName);
                            ConnectorPort targetPort = FindConnectorPortOnBlock(targetBlockId, targetName);
                            ApparatusSymbol symbol = new ApparatusSymbol(sourcePort, targetPort, FindGroupById(sourceBlockId));
                            SetZIndex((UIElement)symbol, int.Parse(node.Element(StringTable.Get(1641614914)).Value));
                            Children.Add((UIElement)symbol);
                        }
                    }

                    // ConnectCommand runs once before the selection is rebuilt and once more after
                    // UpdateLayout.
                    UpdateCommandVisibility();
                    ConnectCommand.Execute(null, this);
                    // The selection is replaced by the markers and by every inserted block,
                    // graphic and label whose ParentID is still empty after remapping; elements
                    // that have a parent are not selected directly.
                    GetModelManager().ClearSelection();
                    foreach (CanvasChild marker in markers)
                    {
                        GetModelManager().AddToSelection((DiagramElement)marker);
                    }
                    foreach (BlockElement block in blocks)
                    {
                        if (block.ParentID == Guid.Empty)
                        {
                            GetModelManager().AddToSelection((DiagramElement)block);
                        }
                    }
                    foreach (ColoredElement graphic in graphics)
                    {
                        if (graphic.ParentID == Guid.Empty)
                        {
                            GetModelManager().AddToSelection((DiagramElement)graphic);
                        }
                    }
                    foreach (LabelElement label in labels)
                    {
                        if (label.ParentID == Guid.Empty)
                        {
                            GetModelManager().AddToSelection((DiagramElement)label);
                        }
                    }
                    UpdateLayout();
                    ConnectCommand.Execute(null, this);
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    // Any exception is shown with its message as the caption and its stack trace
                    // as the text. Elements added before the failure stay on the canvas.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // Markers are refreshed even when loading failed part way.
                UpdateMarkerVisibility();
            }
        }

        /// <summary>
        /// The click timer stops on its first tick, so each Start gives a single tick.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            clickTimer.Stop();
        }

        /// <summary>
        /// Returns one more than the highest Z index among the children, but never less than 20,
        /// because a maximum of 10 or below gives 20. Example: children at 0, 5 and 10 give 20,
        /// while a maximum of 25 gives 26. An empty canvas, or an exception while reading, also
        /// gives 20.
        /// </summary>
        private int GetNextZIndex()
        {
            int maxZIndex;
            int nextZIndex;
            try
            {
                maxZIndex = 0;
                foreach (object child in Children)
                {
                    // Canvas.GetZIndex returns 0 for a child whose Z index was never set.
                    int zIndex = GetZIndex((UIElement)child);
                    if (zIndex > maxZIndex)
                    {
                        maxZIndex = zIndex;
                    }
                }
                if (maxZIndex > 10)
                {
                    nextZIndex = maxZIndex + 1;
                }
                else
                {
                    nextZIndex = 20;
                }
            }
            catch
            {
                nextZIndex = 20;
            }
            return nextZIndex;
        }

        /// <summary>
        /// Writes a GraphicItem as one element holding position, size, ID, Z index, the pair's
        /// string and its path data from GetPathData. An unset Canvas position is written as NaN.
        /// </summary>
        private XElement ToXmlGraphic(Pair<GraphicItem, string> item)
        {
            return new XElement(StringTable.Get(1641614545), new object[]
            {
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().GetId()),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641614975), item.Second()),
                new XElement(StringTable.Get(1641615061), GetPathData(item.First().PathData))
            });
        }

        /// <summary>
        /// Grid, image and connection point: the same keys that DeserializeContentItem,
        /// DeserializeImageItem and DeserializeGroupItem read.
        /// </summary>
        private XElement ToXmlGraphic(Pair<RasterContainer, string> item)
        {
            // Uses the same first six keys as the other overloads; the ID here comes from
            // GetItemId.
            return new XElement(StringTable.Get(1641614885), new object[]
            {
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().GetItemId()),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641614975), item.Second())
            });
        }

        /// <summary>
        /// The ID key holds GetParentId(), and the image path string and Format follow the shared
        /// keys.
        /// </summary>
        private XElement ToXmlGraphic(Pair<ImageItemControl, string> item)
        {
            return new XElement(StringTable.Get(1641614957), new object[]
            {
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().GetParentId()),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641614975), item.Second()),
                new XElement(StringTable.Get(1641614951), item.First().ImgPathString),
                new XElement(StringTable.Get(1641615243), item.First().Format)
            });
        }

        /// <summary>
        /// The ColoredElement is written under the element key that InsertTemplate reads as a
        /// graphic. IsGroup and ParentID are stored so that parent links can be remapped on
        /// insertion. Farbe is written with Color.ToString, which ColorConverter can parse back.
        /// </summary>
        private XElement ToXmlGraphic(Pair<ColoredElement, string> item)
        {
            return new XElement(StringTable.Get(1641615288), new object[]
            {
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().ID),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641615264), item.First().IsGroup),
                new XElement(StringTable.Get(1641615326), item.First().ParentID),
                new XElement(StringTable.Get(1641615284), item.First().Farbe.ToString()),
                new XElement(StringTable.Get(1641614975), item.Second())
            });
        }

        /// <summary>
        /// The label is written under the key that InsertTemplate reads as a label. Reihenfolge,
        /// Funktionsgruppe, Beschreibung and Text follow the shared keys, and AddItemRecord appends
        /// its own element at the end.
        /// </summary>
        private XElement ToXmlGraphic(Pair<LabelElement, string> item)
        {
            return new XElement(StringTable.Get(1641615309), new object[]
            {
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().ID),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641614975), item.Second()),
                new XElement(StringTable.Get(1641615302), item.First().Reihenfolge),
                new XElement(StringTable.Get(1641615336), item.First().Funktionsgruppe),
                new XElement(StringTable.Get(1641615134), item.First().Beschreibung),
                new XElement(StringTable.Get(1641613156), item.First().Text),
                AddItemRecord(item.First())
            });
        }

        /// <summary>
        /// The block is written under the key that InsertTemplate reads as a block, with Funktion
        /// and ExportID as attributes; the Funktion attribute is the one compared when markers are
        /// created. The pair's string is the text of a child element that also carries the rotation
        /// and both flip factors as attributes. The helper elements follow in order, and any helper
        /// that returns null adds nothing, because XElement ignores null content.
        /// </summary>
        private XElement ToXmlGraphic(Pair<BlockElement, string> item)
        {
            return new XElement(StringTable.Get(1641614532), new object[]
            {
                new XAttribute(StringTable.Get(1641613623), item.First().Funktion),
                new XAttribute(StringTable.Get(1641622978), item.First().ExportID),
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().ID),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641615264), item.First().IsGroup),
                new XElement(StringTable.Get(1641615326), item.First().ParentID),
                new XElement(StringTable.Get(1641614975), new object[]
                {
                    item.Second(),
                    new XAttribute(StringTable.Get(1641623025), item.First().Roatate),
                    new XAttribute(StringTable.Get(1641623022), item.First().FlipX),
                    new XAttribute(StringTable.Get(1641622810), item.First().FlipY)
                }),
                PositionElement(item.First()),
                ImageElement(item.First()),
                DrawingFrameElement(item.First()),
                SignMarkElement(item.First()),
                CounterElement(item.First()),
                TechnicalNoteElement(item.First()),
                FunctionTextElement(item.First()),
                EngravingElement(item.First()),
                MountLocationElement(item.First()),
                TextElement(item.First()),
                AddCables(item.First()),
                AddDataPoints(item.First()),
                AddArticles(item.First()),
                AddAdditionalArticles(item.First()),
                AddFiles(item.First()),
                AddMarking(item.First())
            });
        }

        /// <summary>
        /// Writes the same header as ToXmlGraphic for a block. After TextElement it appends
        /// DataPointsElement, CablesElement, ArticlesElement, ToArticleElement, ToExportElement,
        /// InstallationElement and InstallationDescriptionElement in place of the Add* helpers.
        /// </summary>
        private XElement ToXmlTextShape(Pair<BlockElement, string> item)
        {
            return new XElement(StringTable.Get(1641614532), new object[]
            {
                new XAttribute(StringTable.Get(1641613623), item.First().Funktion),
                new XAttribute(StringTable.Get(1641622978), item.First().ExportID),
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().ID),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641615264), item.First().IsGroup),
                new XElement(StringTable.Get(1641615326), item.First().ParentID),
                new XElement(StringTable.Get(1641614975), new object[]
                {
                    item.Second(),
                    new XAttribute(StringTable.Get(1641623025), item.First().Roatate),
                    new XAttribute(StringTable.Get(1641623022), item.First().FlipX),
                    new XAttribute(StringTable.Get(1641622810), item.First().FlipY)
                }),
                PositionElement(item.First()),
                ImageElement(item.First()),
                DrawingFrameElement(item.First()),
                SignMarkElement(item.First()),
                CounterElement(item.First()),
                TechnicalNoteElement(item.First()),
                FunctionTextElement(item.First()),
                EngravingElement(item.First()),
                MountLocationElement(item.First()),
                TextElement(item.First()),
                DataPointsElement(item.First()),
                CablesElement(item.First()),
                ArticlesElement(item.First()),
                ToArticleElement(item.First()),
                ToExportElement(item.First()),
                InstallationElement(item.First()),
                InstallationDescriptionElement(item.First())
            });
        }

        /// <summary>
        /// Matches ToXmlTextShape except that BuildPlaceholderElement takes the place of
        /// CounterElement, and ToDataPointsElement and ToCablesElement replace DataPointsElement
        /// and CablesElement.
        /// </summary>
        private XElement ToXmlShapeAlternate(Pair<BlockElement, string> item)
        {
            return new XElement(StringTable.Get(1641614532), new object[]
            {
                new XAttribute(StringTable.Get(1641613623), item.First().Funktion),
                new XAttribute(StringTable.Get(1641622978), item.First().ExportID),
                new XElement(StringTable.Get(1641612003), GetLeft((UIElement)item.First())),
                new XElement(StringTable.Get(1641614943), GetTop((UIElement)item.First())),
                new XElement(StringTable.Get(1641612388), item.First().Width),
                new XElement(StringTable.Get(1641612410), item.First().Height),
                new XElement(StringTable.Get(1641614921), item.First().ID),
                new XElement(StringTable.Get(1641614914), GetZIndex((UIElement)item.First())),
                new XElement(StringTable.Get(1641615264), item.First().IsGroup),
                new XElement(StringTable.Get(1641615326), item.First().ParentID),
                new XElement(StringTable.Get(1641614975), new object[]
                {
                    item.Second(),
                    new XAttribute(StringTable.Get(1641623025), item.First().Roatate),
                    new XAttribute(StringTable.Get(1641623022), item.First().FlipX),
                    new XAttribute(StringTable.Get(1641622810), item.First().FlipY)
                }),
                PositionElement(item.First()),
                ImageElement(item.First()),
                DrawingFrameElement(item.First()),
                SignMarkElement(item.First()),
                BuildPlaceholderElement(item.First()),
                TechnicalNoteElement(item.First()),
                FunctionTextElement(item.First()),
                EngravingElement(item.First()),
                MountLocationElement(item.First()),
                TextElement(item.First()),
                ToDataPointsElement(item.First()),
                ToCablesElement(item.First()),
                ArticlesElement(item.First()),
                ToArticleElement(item.First()),
                ToExportElement(item.First()),
                InstallationElement(item.First()),
                InstallationDescriptionElement(item.First())
            });
        }
    }
}
