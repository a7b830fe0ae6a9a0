using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        public void ExportDiagram()
        {
            try
            {
                // These three queries are lazy, so every Count, Any and GetBoundsWithGroups call
                // below enumerates the current selection again. Everything that needs them has to
                // run before ClearSelection empties that selection.
                IEnumerable<BlockElement> blocks = GetModelManager().GetSelection().OfType<BlockElement>().Select(element => element);
                IEnumerable<ColoredElement> coloredElements = GetModelManager().GetSelection().OfType<ColoredElement>().Select(element => element);
                IEnumerable<LabelElement> labels = GetModelManager().GetSelection().OfType<LabelElement>().Select(element => element);

                // Export goes ahead only when the selection holds at least one block, colored
                // element or label. If nothing of these kinds is selected, the method does nothing
                // and no dialog opens.
                if (blocks.Count() + coloredElements.Count() + labels.Count() > 0)
                {
                    // The bounds are taken while the selection is still intact. Later they set the
                    // crop rectangle for the PNG, so the image covers the same items that are
                    // written to XML.
                    Rect bounds = GetBoundsWithGroups(blocks, coloredElements, labels);
                    XElement blocksXml = BuildGroups(blocks);
                    // The overload is picked by the element type known at compile time. Here it is
                    // the ColoredElement one, which wraps each element's content as serialized
                    // XAML.
                    XElement coloredXml = ConnectionsToXml(coloredElements);

                    List<ColoredLine> lines = new List<ColoredLine>();
                    // A line on the canvas is kept only when the parents of both its Source and
                    // Sink ports are among the selected colored elements. Lines reaching outside
                    // the selection are left out, so the exported XML holds no dangling ends.
                    foreach (ColoredLine line in Children.OfType<ColoredLine>())
                    {
                        bool sourceSelected = coloredElements.Any(element => element.ID == line.Source.ParentDesignerItem.ID);
                        bool sinkSelected = coloredElements.Any(element => element.ID == line.Sink.ParentDesignerItem.ID);
                        // Both flags are already computed, so the non-short-circuit operator gives
                        // the same result as a logical AND here.
                        if (sourceSelected & sinkSelected)
                        {
                            lines.Add(line);
                        }
                    }
                    XElement linesXml = ConnectionsToXml(lines);
                    XElement labelsXml = ToGroupedXml(labels);

                    List<ApparatusSymbol> symbols = new List<ApparatusSymbol>();
                    // A symbol is kept only when its Source parent is a selected label and its
                    // Sink parent is a selected block. The direction matters: a symbol wired the
                    // other way round is not exported.
                    foreach (ApparatusSymbol symbol in Children.OfType<ApparatusSymbol>())
                    {
                        bool labelLinked = labels.Any(label => label.ID == symbol.Source.ParentDesignerItem.ID);
                        bool blockLinked = blocks.Any(block => block.ID == symbol.Sink.ParentDesignerItem.ID);
                        if (labelLinked & blockLinked)
                        {
                            symbols.Add(symbol);
                        }
                    }
                    XElement symbolsXml = ConnectionsToXml(symbols);

                    // The root element collects the five sections in a fixed order: blocks,
                    // colored elements, lines, labels, symbols.
                    XElement root = new XElement(StringTable.GetString(1641614799));
                    root.Add(blocksXml);
                    root.Add(coloredXml);
                    root.Add(linesXml);
                    root.Add(labelsXml);
                    root.Add(symbolsXml);

                    // The selection is cleared after all the XML has been built. The selection
                    // adorners may then no longer be drawn when the canvas is rendered to PNG.
                    GetModelManager().ClearSelection();

                    // A margin of 10 units is added on every side. For bounds Left 100, Top 50,
                    // Width 200 and Height 80, this gives left 90, top 40, width 220 and height
                    // 100. Convert.ToInt32 rounds to the nearest integer, with halves going to the
                    // even neighbour.
                    int width = Convert.ToInt32(bounds.Width + 20d);
                    int height = Convert.ToInt32(bounds.Height + 20d);
                    int left = Convert.ToInt32(bounds.Left - 10d);
                    int top = Convert.ToInt32(bounds.Top - 10d);

                    CommonSaveFileDialog dialog = new CommonSaveFileDialog();
                    dialog.Title = StringTable.GetString(1641622764);
                    // Both the initial and the default folder are built by appending a table
                    // string to the application base directory.
                    dialog.InitialDirectory = AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.GetString(1641622540);
                    // The chosen file is kept out of the shell's recently used list.
                    dialog.AddToMostRecentlyUsedList = false;
                    dialog.DefaultDirectory = AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.GetString(1641622540);
                    dialog.EnsureFileExists = false;
                    dialog.EnsurePathExists = true;
                    dialog.EnsureReadOnly = false;
                    dialog.EnsureValidNames = true;
                    dialog.ShowPlacesList = true;
                    dialog.DefaultExtension = StringTable.GetString(1641622591);
                    dialog.DefaultFileName = StringTable.GetString(1641622574);
                    dialog.Filters.Add(new CommonFileDialogFilter(StringTable.GetString(1641622619), StringTable.GetString(1641622594)));

                    // Nothing is written if the user cancels the dialog. The selection stays
                    // cleared in that case too.
                    if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        Mouse.OverrideCursor = Cursors.Wait;
                        // The image path is made by replacing the default-extension string
                        // wherever it appears in the chosen file name. The XML file keeps the
                        // chosen name unchanged.
                        string imageFileName = dialog.FileName.Replace(StringTable.GetString(1641622591), StringTable.GetString(1641622642));
                        string xmlFileName = dialog.FileName;
                        // Existing files are deleted first. SaveCanvasAsPng opens its file with
                        // File.OpenWrite, which does not truncate, so a longer old PNG would
                        // otherwise leave trailing bytes behind.
                        if (File.Exists(imageFileName))
                        {
                            File.Delete(imageFileName);
                        }
                        if (File.Exists(xmlFileName))
                        {
                            File.Delete(xmlFileName);
                        }
                        // The XML is saved before the image. If rendering or writing the PNG
                        // throws, the XML file already exists and the catch below reports the
                        // error.
                        root.Save(xmlFileName);
                        SaveCanvasAsPng(width, height, top, left, imageFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is shown as the message body and the exception message as the
                // caption.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This runs both after success and after a caught exception. The wait cursor set
            // before saving is therefore always restored, and the reset does nothing harmful on
            // paths that never set it.
            Mouse.OverrideCursor = null;
        }

        public void SaveCanvasAsPng(int width, int height, int top, int left, string fileName)
        {
            Canvas canvas = this;
            // The background stays transparent after this call, so the exported PNG has no canvas
            // fill behind the items.
            canvas.Background = Brushes.Transparent;
            // The whole canvas is rendered at twice its size with 192 DPI, which is double the
            // standard 96. Each canvas unit therefore becomes two pixels, and the crop values
            // below are doubled to match.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)canvas.RenderSize.Width * 2, (int)canvas.RenderSize.Height * 2, 192d, 192d, PixelFormats.Default);
            bitmap.Render(canvas);
            // The crop rectangle is clamped to the bitmap. For left 90, top 40, width 220 and
            // height 100, the pixel rectangle is x 180, y 80, w 440 and h 200 when the canvas is
            // large enough. A negative left becomes 0, and any part beyond the bitmap edge is cut
            // off, so w and h are never negative.
            int x = Math.Max(0, left * 2);
            int y = Math.Max(0, top * 2);
            int w = Math.Max(0, Math.Min(left * 2 + width * 2, bitmap.PixelWidth) - x);
            int h = Math.Max(0, Math.Min(top * 2 + height * 2, bitmap.PixelHeight) - y);
            CroppedBitmap cropped = new CroppedBitmap(bitmap, new Int32Rect(x, y, w, h));
            BitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(cropped));
            // File.OpenWrite writes over an existing file without shortening it. Callers that may
            // reuse a path must delete the file first, as ExportDiagram does.
            using (FileStream stream = File.OpenWrite(fileName))
            {
                encoder.Save(stream);
            }
        }

        /// <summary>
        /// The method returns null when the dialog is cancelled or the file cannot be parsed as
        /// XML. Parse errors are shown to the user instead of being thrown, so callers must check
        /// for null.
        /// </summary>
        private XElement OpenDiagramFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = StringTable.GetString(1641622637);
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    return XElement.Load(dialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            return null;
        }

        /// <summary>
        /// Save errors are shown in a message box and not passed on. A cancelled dialog writes
        /// nothing.
        /// </summary>
        private void SaveDiagramFile(XElement root)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = StringTable.GetString(1641622964);
            if (dialog.ShowDialog() == true)
            {
                try
                {
                    root.Save(dialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The method returns null when the clipboard has no XAML data, when that data is not a
        /// non-empty string, or when it fails to parse as XML. Only parse failures show a message.
        /// </summary>
        private XElement PasteFromClipboard()
        {
            if (Clipboard.ContainsData(DataFormats.Xaml))
            {
                try
                {
                    string xaml = Clipboard.GetData(DataFormats.Xaml) as string;
                    if (string.IsNullOrEmpty(xaml))
                    {
                        return null;
                    }
                    return XElement.Load(new StringReader(xaml));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            return null;
        }

        private string GetPathData(System.Windows.Shapes.Path path)
        {
            // The path data is turned into a PathGeometry, wrapped in a GeometryGroup and
            // converted once more. That output is serialized with the invariant culture, so
            // numbers always use a dot as the decimal separator, whatever the user's locale.
            Geometry geometry = PathGeometry.CreateFromGeometry(path.Data);
            return PathGeometry.CreateFromGeometry(new GeometryGroup { Children = { geometry } }).ToString(CultureInfo.InvariantCulture);
        }

        private XElement ConnectionsToXml(IEnumerable<GraphicItem> items)
        {
            // Each item's Content is serialized with XamlWriter and paired with the item.
            // ToXmlGraphic then builds one child element per pair inside the section element.
            return new XElement(StringTable.GetString(1641614503),
                items.Select(item => new Pair<GraphicItem, string>(item, XamlWriter.Save(item.Content)))
                     .Select(pair => ToXmlGraphic(pair)));
        }

        private XElement ConnectionsToXml(IEnumerable<ConnectionElement> connections)
        {
            XElement connectionsXml = new XElement(StringTable.GetString(1641614352));
            // The input is copied into a list once, so a lazy sequence is enumerated only a single
            // time.
            List<ConnectionElement> children = connections.ToList();
            foreach (ConnectionElement connection in children)
            {
                // Without both ports (not found in the element templates) there is nothing to write.
                if (connection.Source == null || connection.Sink == null) continue;
                XElement connectionXml = new XElement(StringTable.GetString(1641614338));
                connectionXml.Add(new XElement(StringTable.GetString(1641614387), connection.Source.ParentDesignerItem.ID));
                // The sink id comes from the sink's ParentDataPointItem through GetId(). The
                // source id comes from its ParentDesignerItem.ID.
                connectionXml.Add(new XElement(StringTable.GetString(1641614370), connection.Sink.ParentDataPointItem.GetId()));
                connectionXml.Add(new XElement(StringTable.GetString(1641614431), connection.Source.Name));
                connectionXml.Add(new XElement(StringTable.GetString(1641614457), connection.Sink.Name));
                connectionXml.Add(new XElement(StringTable.GetString(1641612153), connection.SourceArrowSymbol));
                connectionXml.Add(new XElement(StringTable.GetString(1641612129), connection.SinkArrowSymbol));
                // The z-order is stored, so a reader can rebuild the stacking of connections.
                connectionXml.Add(new XElement(StringTable.GetString(1641614914), Panel.GetZIndex(connection)));
                connectionsXml.Add(connectionXml);
            }
            return connectionsXml;
        }

        /// <summary>
        /// Stored Left and Top are shifted by offsetX and offsetY, so the same XML can be placed at
        /// another position. Sizes and positions are parsed with the invariant culture. Every named
        /// child element must be present, because a missing one makes .Value throw a
        /// NullReferenceException.
        /// </summary>
        private static RasterContainer DeserializeContentItem(XElement itemXml, Guid id, double offsetX, double offsetY)
        {
            RasterContainer item = new RasterContainer(id)
            {
                Width = double.Parse(itemXml.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
                Height = double.Parse(itemXml.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture)
            };
            Canvas.SetLeft(item, double.Parse(itemXml.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + offsetX);
            Canvas.SetTop(item, double.Parse(itemXml.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + offsetY);
            // The z-index is parsed with int.Parse, which uses the current culture, unlike the
            // sizes and positions above.
            Panel.SetZIndex(item, int.Parse(itemXml.Element(StringTable.GetString(1641614914)).Value));
            object content = LoadCheckedContent(itemXml.Element(StringTable.GetString(1641614975)).Value);
            item.Content = content;
            return item;
        }

        private static ImageItemControl DeserializeImageItem(XElement itemXml, Guid id, double offsetX, double offsetY)
        {
            ImageItemControl item = new ImageItemControl(id)
            {
                Width = double.Parse(itemXml.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
                Height = double.Parse(itemXml.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture)
            };
            Canvas.SetLeft(item, double.Parse(itemXml.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + offsetX);
            Canvas.SetTop(item, double.Parse(itemXml.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + offsetY);
            Panel.SetZIndex(item, int.Parse(itemXml.Element(StringTable.GetString(1641614914)).Value));
            object content = LoadCheckedContent(itemXml.Element(StringTable.GetString(1641614975)).Value);
            item.Content = content;
            // Besides the fields shared with the other deserializers, an image item also restores
            // ImgPathString and Format from their own elements.
            item.ImgPathString = itemXml.Element(StringTable.GetString(1641614951)).Value;
            item.Format = itemXml.Element(StringTable.GetString(1641615243)).Value;
            return item;
        }

        private static TitleBlock DeserializeNodeItem(XElement itemXml, Guid id, double offsetX, double offsetY)
        {
            TitleBlock item = new TitleBlock(id)
            {
                Width = double.Parse(itemXml.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
                Height = double.Parse(itemXml.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture),
                ParentID = new Guid(itemXml.Element(StringTable.GetString(1641615326)).Value)
            };
            Canvas.SetLeft(item, double.Parse(itemXml.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + offsetX);
            Canvas.SetTop(item, double.Parse(itemXml.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + offsetY);
            Panel.SetZIndex(item, int.Parse(itemXml.Element(StringTable.GetString(1641614914)).Value));
            object content = LoadCheckedContent(itemXml.Element(StringTable.GetString(1641614975)).Value);
            item.Content = content;
            return item;
        }

        private XElement ConnectionsToXml(IEnumerable<RasterContainer> items)
        {
            return new XElement(StringTable.GetString(1641614491),
                items.Select(item => new Pair<RasterContainer, string>(item, XamlWriter.Save(item.Content)))
                     .Select(pair => ToXmlGraphic(pair)));
        }

        private XElement ConnectionsToXml(IEnumerable<ImageItemControl> items)
        {
            return new XElement(StringTable.GetString(1641614484),
                items.Select(item => new Pair<ImageItemControl, string>(item, XamlWriter.Save(item.Content)))
                     .Select(pair => ToXmlGraphic(pair)));
        }

        private static ColoredElement DeserializeGroupItem(XElement itemXml, Guid id, double offsetX, double offsetY)
        {
            ColoredElement item = new ColoredElement(id)
            {
                Width = double.Parse(itemXml.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
                Height = double.Parse(itemXml.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture),
                ParentID = new Guid(itemXml.Element(StringTable.GetString(1641615326)).Value),
                IsGroup = bool.Parse(itemXml.Element(StringTable.GetString(1641615264)).Value)
            };
            Canvas.SetLeft(item, double.Parse(itemXml.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + offsetX);
            Canvas.SetTop(item, double.Parse(itemXml.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + offsetY);
            Panel.SetZIndex(item, int.Parse(itemXml.Element(StringTable.GetString(1641614914)).Value));
            object content = LoadCheckedContent(itemXml.Element(StringTable.GetString(1641614975)).Value);
            // ColorConverter parses the stored color text, for example a hex string such as the
            // one Color.ToString() writes. Text it cannot parse makes it throw.
            item.Farbe = (Color)ColorConverter.ConvertFromString(itemXml.Element(StringTable.GetString(1641615284)).Value);
            item.Content = content;
            return item;
        }

        private XElement ConnectionsToXml(IEnumerable<ColoredElement> items)
        {
            return new XElement(StringTable.GetString(1641614735),
                items.Select(item => new Pair<ColoredElement, string>(item, XamlWriter.Save(item.Content)))
                     .Select(pair => ToXmlGraphic(pair)));
        }

        private XElement ConnectionsToXml(IEnumerable<ColoredLine> lines)
        {
            XElement linesXml = new XElement(StringTable.GetString(1641614781));
            List<ColoredLine> lineList = lines.ToList();
            // Layout is updated on every line in a separate first pass. All lines are therefore
            // laid out before any of their values are read in the second loop.
            foreach (ColoredLine line in lineList)
            {
                line.UpdateLayout();
            }
            foreach (ColoredLine line in lineList)
            {
                // A line without both ports is skipped and not written.
                if (line.Source == null || line.Sink == null) continue;
                XElement lineXml = new XElement(StringTable.GetString(1641614338));
                lineXml.Add(new XElement(StringTable.GetString(1641614387), line.Source.ParentDesignerItem.ID));
                lineXml.Add(new XElement(StringTable.GetString(1641614370), line.Sink.ParentDesignerItem.ID));
                lineXml.Add(new XElement(StringTable.GetString(1641614431), line.Source.Name));
                lineXml.Add(new XElement(StringTable.GetString(1641614457), line.Sink.Name));
                lineXml.Add(new XElement(StringTable.GetString(1641612153), line.SourceArrowSymbol));
                lineXml.Add(new XElement(StringTable.GetString(1641612129), line.SinkArrowSymbol));
                lineXml.Add(new XElement(StringTable.GetString(1641614914), Panel.GetZIndex(line)));
                // Beyond the fields a plain connection writes, each line also stores Farbe as
                // color text, plus ArtInt, Breite and Text.
                lineXml.Add(new XElement(StringTable.GetString(1641615284), line.Farbe.ToString()));
                lineXml.Add(new XElement(StringTable.GetString(1641614802), line.ArtInt));
                lineXml.Add(new XElement(StringTable.GetString(1641614757), line.Breite));
                lineXml.Add(new XElement(StringTable.GetString(1641613156), line.Text));
                linesXml.Add(lineXml);
            }
            return linesXml;
        }

        private XElement ConnectionsToXml(IEnumerable<LabelElement> labels)
        {
            // Labels are written in order of their Canvas top, from top to bottom. A label without
            // a set top has a NaN position and sorts first.
            return new XElement(StringTable.GetString(1641614433),
                labels.OrderBy(label => Canvas.GetTop(label))
                      .Select(label => new Pair<LabelElement, string>(label, XamlWriter.Save(label.Content)))
                      .Select(pair => ToXmlGraphic(pair)));
        }

        /// <summary>
        /// Only the first entry of records is read, for Reihenfolge, Funktionsgruppe, Beschreibung
        /// and Text. The list must hold at least one entry, or the index throws an
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static LabelElement DeserializeFunctionItem(XElement itemXml, Guid id, double offsetX, double offsetY, List<CategoryRecord> records)
        {
            LabelElement item = new LabelElement(id)
            {
                Width = double.Parse(itemXml.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
                Height = double.Parse(itemXml.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture)
            };
            Canvas.SetLeft(item, double.Parse(itemXml.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + offsetX);
            Canvas.SetTop(item, double.Parse(itemXml.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + offsetY);
            Panel.SetZIndex(item, int.Parse(itemXml.Element(StringTable.GetString(1641614914)).Value));
            object content = LoadCheckedContent(itemXml.Element(StringTable.GetString(1641614975)).Value);
            item.Content = content;
            // GetOrder returns text that must parse as an integer under the current culture.
            item.Reihenfolge = int.Parse(records[0].GetOrder());
            item.Funktionsgruppe = records[0].GetFunctionGroup();
            item.Beschreibung = records[0].Beschreibung;
            item.Text = records[0].GetText();
            return item;
        }
    }
}
