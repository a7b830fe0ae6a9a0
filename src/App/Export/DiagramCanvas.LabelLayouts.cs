/*
 * Lays out block labels, runs two confirmation commands that clear connections and can rebuild
 * them, switches the canvas into tool modes, and exports blocks into one grouped view. The four
 * label methods take blocks from the model manager, pick those with a given flag, and give all
 * five label groups one dock position, alignment and set of offsets. ConfirmAndArrangeMarkers
 * clears connections and then links each block that has data points to a housing port, whose Guid
 * comes from a template filled with a running marker index. Each Begin mode calls
 * ResetDrawingState, sets its own flag and the cross cursor, and disables the children;
 * EndSelectionMode re-enables them. ExportGroupedView copies text, path and viewbox blocks into a
 * new canvas shifted to their bounding box, wraps it in a Viewbox, adds it via AddViewboxElement
 * and then calls RemoveDiagramElements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using DiagramDesigner;
using Path = System.Windows.Shapes.Path;

namespace App.Export {
    public sealed partial class DiagramCanvas : Canvas {
        /// <summary>
        /// Only blocks whose BeschriftungLinksInnenRechtsAussenOben is true change; all others keep
        /// their values. Every label docks Bottom_Left, is left aligned and sits at X -5. The Y
        /// offsets stack the labels: Bmk -50, Funktionstext -39, TechnischeAngabe -28, Montageort
        /// -20, Graviertext -10.
        /// </summary>
        public void ApplyTopLeftLabelLayout2() {
            IEnumerable<BlockElement> childObjects = GetModelManager().GetChildren().OfType<BlockElement>();
            if (childObjects == null) {
                return;
            }
            foreach (BlockElement x in childObjects.Where(p => p.BeschriftungLinksInnenRechtsAussenOben == true)) {
                x.BmkVorzeichenVertikal = DockingPosition.Bottom_Left;
                x.BmkVorzeichenHorizontal = HorizontalAlignment.Left;
                x.BmkVorzeichenX = -5;
                x.BmkVorzeichenY = -50;

                x.FunktionstextVertikal = DockingPosition.Bottom_Left;
                x.FunktionstextHorizontal = HorizontalAlignment.Left;
                x.FunktionstextX = -5;
                x.FunktionstextY = -39;

                x.GraviertextVertikal = DockingPosition.Bottom_Left;
                x.GraviertextHorizontal = HorizontalAlignment.Left;
                x.GraviertextX = -5;
                x.GraviertextY = -10;

                x.MontageortVertikal = DockingPosition.Bottom_Left;
                x.MontageortHorizontal = HorizontalAlignment.Left;
                x.MontageortX = -5;
                x.MontageortY = -20;

                x.TechnischeAngabeVertikal = DockingPosition.Bottom_Left;
                x.TechnischeAngabeHorizontal = HorizontalAlignment.Left;
                x.TechnischeAngabeX = -5;
                x.TechnischeAngabeY = -28;
            }
        }
        /// <summary>
        /// Works on blocks with BeschriftungMitte set. Labels are centered at X 0 around a
        /// TechnischeAngabe at Y 0: Bmk -21 and Funktionstext -11 sit above it, Montageort 8 and
        /// Graviertext 16 below. The other label methods act on their own flags, so a block with
        /// several flags set ends with whichever method ran last.
        /// </summary>
        public void ApplyCenterLabelLayout() {
            IEnumerable<BlockElement> childObjects = GetModelManager().GetChildren().OfType<BlockElement>();
            if (childObjects == null) {
                return;
            }
            foreach (BlockElement x in childObjects.Where(p => p.BeschriftungMitte == true)) {
                x.BmkVorzeichenVertikal = DockingPosition.Center;
                x.BmkVorzeichenHorizontal = HorizontalAlignment.Center;
                x.BmkVorzeichenX = 0;
                x.BmkVorzeichenY = -21;

                x.TechnischeAngabeVertikal = DockingPosition.Center;
                x.TechnischeAngabeHorizontal = HorizontalAlignment.Center;
                x.TechnischeAngabeX = 0;
                x.TechnischeAngabeY = 0;

                x.FunktionstextVertikal = DockingPosition.Center;
                x.FunktionstextHorizontal = HorizontalAlignment.Center;
                x.FunktionstextX = 0;
                x.FunktionstextY = -11;

                x.GraviertextVertikal = DockingPosition.Center;
                x.GraviertextHorizontal = HorizontalAlignment.Center;
                x.GraviertextX = 0;
                x.GraviertextY = 16;

                x.MontageortVertikal = DockingPosition.Center;
                x.MontageortHorizontal = HorizontalAlignment.Center;
                x.MontageortX = 0;
                x.MontageortY = 8;
            }
        }
        /// <summary>
        /// Uses the same Y stack as the centered layout (-21, -11, 0, 8, 16) for blocks flagged
        /// BeschriftungLinksAussenRechtsInnen. Here each label docks Center_Left, is left aligned
        /// and shifts 5 units left.
        /// </summary>
        public void ApplyCenterLeftLabelLayout() {
            IEnumerable<BlockElement> childObjects = GetModelManager().GetChildren().OfType<BlockElement>();
            if (childObjects == null) {
                return;
            }
            foreach (BlockElement x in childObjects.Where(p => p.BeschriftungLinksAussenRechtsInnen == true)) {
                x.BmkVorzeichenVertikal = DockingPosition.Center_Left;
                x.BmkVorzeichenHorizontal = HorizontalAlignment.Left;
                x.BmkVorzeichenX = -5;
                x.BmkVorzeichenY = -21;

                x.FunktionstextVertikal = DockingPosition.Center_Left;
                x.FunktionstextHorizontal = HorizontalAlignment.Left;
                x.FunktionstextX = -5;
                x.FunktionstextY = -11;

                x.GraviertextVertikal = DockingPosition.Center_Left;
                x.GraviertextHorizontal = HorizontalAlignment.Left;
                x.GraviertextX = -5;
                x.GraviertextY = 16;

                x.MontageortVertikal = DockingPosition.Center_Left;
                x.MontageortHorizontal = HorizontalAlignment.Left;
                x.MontageortX = -5;
                x.MontageortY = 8;

                x.TechnischeAngabeVertikal = DockingPosition.Center_Left;
                x.TechnischeAngabeHorizontal = HorizontalAlignment.Left;
                x.TechnischeAngabeX = -5;
                x.TechnischeAngabeY = 0;
            }
        }
        /// <summary>
        /// Mirror of the center-left layout for blocks flagged
        /// BeschriftungRechtsInnenLinksAussenOben. Each label docks Center_Right, is right aligned
        /// and sits at X +5, with the same Y offsets.
        /// </summary>
        public void ApplyCenterRightLabelLayout() {
            IEnumerable<BlockElement> childObjects = GetModelManager().GetChildren().OfType<BlockElement>();
            if (childObjects == null) {
                return;
            }
            foreach (BlockElement x in childObjects.Where(p => p.BeschriftungRechtsInnenLinksAussenOben == true)) {
                x.BmkVorzeichenVertikal = DockingPosition.Center_Right;
                x.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                x.BmkVorzeichenX = 5;
                x.BmkVorzeichenY = -21;

                x.TechnischeAngabeVertikal = DockingPosition.Center_Right;
                x.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                x.TechnischeAngabeX = 5;
                x.TechnischeAngabeY = 0;

                x.FunktionstextVertikal = DockingPosition.Center_Right;
                x.FunktionstextHorizontal = HorizontalAlignment.Right;
                x.FunktionstextX = 5;
                x.FunktionstextY = -11;

                x.GraviertextVertikal = DockingPosition.Center_Right;
                x.GraviertextHorizontal = HorizontalAlignment.Right;
                x.GraviertextX = 5;
                x.GraviertextY = 16;

                x.MontageortVertikal = DockingPosition.Center_Right;
                x.MontageortHorizontal = HorizontalAlignment.Right;
                x.MontageortX = 5;
                x.MontageortY = 8;
            }
        }

        /// <summary>
        /// Command handler that asks before resetting. The dialog's button texts, font and
        /// background come from the string table, and the caption text is white. The empty catch
        /// swallows any failure, whether it comes from building the style, from the dialog or from
        /// ClearConnectedElements, so the user then sees nothing happen.
        /// </summary>
        private void ConfirmReset(object sender, ExecutedRoutedEventArgs e) {
            try {
                Style customXceedDialogStyle = new Style();
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, StringTable.Get(1641623064)));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, StringTable.Get(1641623057)));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CaptionForegroundProperty, Brushes.White));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.FontFamilyProperty, new FontFamily(StringTable.Get(1641623041))));
                // BrushConverter turns the string-table text into a brush, and the cast expects a
                // SolidColorBrush; any other result throws into the catch.
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.WindowBackgroundProperty, (SolidColorBrush)(new BrushConverter().ConvertFrom(StringTable.Get(1641623088)))));

                MessageBoxResult result = Xceed.Wpf.Toolkit.MessageBox.Show(
                    StringTable.Get(1641623086),
                    StringTable.Get(1641623152),
                    System.Windows.MessageBoxButton.OKCancel,
                    MessageBoxImage.None, customXceedDialogStyle);
                // Only Cancel aborts; any other result goes on to ClearConnectedElements.
                if (result == MessageBoxResult.Cancel) {
                    return;
                }
                else {
                    ClearConnectedElements();
                }
            }
            catch {

            }
        }

        /// <summary>
        /// Same styled dialog with a different message. On confirmation it removes the existing
        /// connections first and then rebuilds them, one per block that has data points, so
        /// rerunning the command does not stack duplicates on top of old ones.
        /// </summary>
        private void ConfirmAndArrangeMarkers(object sender, ExecutedRoutedEventArgs e) {
            try {
                int markerIndex;
                Style customXceedDialogStyle = new Style();
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, StringTable.Get(1641623064)));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, StringTable.Get(1641623057)));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CaptionForegroundProperty, Brushes.White));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.FontFamilyProperty, new FontFamily(StringTable.Get(1641623041))));
                customXceedDialogStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.WindowBackgroundProperty, (SolidColorBrush)(new BrushConverter().ConvertFrom(StringTable.Get(1641623088)))));

                MessageBoxResult result = Xceed.Wpf.Toolkit.MessageBox.Show(
                    StringTable.Get(1641623139),
                    StringTable.Get(1641623152),
                    System.Windows.MessageBoxButton.OKCancel,
                    MessageBoxImage.None, customXceedDialogStyle);
                if (result == MessageBoxResult.Cancel) {
                    return;
                }
                // Clearing happens before any new connection is made. If a later step throws, the
                // old connections are already gone and only the ones added so far remain.
                ClearConnectedElements();
                string guidTemplate = StringTable.Get(1641623461);
                // Marker indices start at 2 and grow as blocks are handled, so each block's index
                // depends on the blocks above it.
                markerIndex = 2;
                // Uses the canvas Children, not the model manager, and keeps only blocks whose
                // Datenpunkte is not null. Sorting by Canvas top hands lower indices to blocks
                // that sit higher on the canvas. OrderBy is deferred, so each foreach below sorts
                // the materialized list again.
                IOrderedEnumerable<BlockElement> blocks = Children.OfType<BlockElement>()
                    .Where(p => p.Datenpunkte != null)
                    .ToList()
                    .OrderBy(p => Canvas.GetTop(p));
                // The index is formatted with a string-table prefix followed by this digit count.
                // The text then replaces a placeholder in the Guid template. The result must parse
                // as a Guid; if not, new Guid throws and the catch shows the error, keeping the
                // connections added before it.
                int digits = 4;
                if (layoutKind == StringTable.Get(1641614842)) {
                    foreach (BlockElement block in blocks) {
                        // The index must stay below 63 in this layout. Once that bound is reached,
                        // the remaining blocks are passed over without connections. Blocks with no
                        // data points are skipped and use up no index.
                        if (markerIndex < 63 && block.Datenpunkte.Count() > 0) {
                            string indexText = markerIndex.ToString(StringTable.Get(1641614540) + digits.ToString());
                            string guidText = guidTemplate.Replace(StringTable.Get(1641623536), indexText);
                            Guid blockId = block.ID;
                            Guid housingId = new Guid(guidText);
                            string housingPort = StringTable.Get(1641614943);
                            // The source port is looked up on the block by a fixed string-table
                            // name. The target port is looked up on the housing whose Guid was
                            // just built, by another fixed name.
                            ContactRef source = FindPortControl(blockId, StringTable.Get(1641623531));
                            ContactRef target = FindPortControlOnHousing(housingId, housingPort);
                            ConnectionElement connection = new ConnectionElement(source, target, FindBlockById(blockId));
                            // The connection takes the block's z-index, so it draws at the same
                            // layer as the block it starts from.
                            Panel.SetZIndex(connection, Panel.GetZIndex(block));
                            Children.Add(connection);
                            // The index advances by the block's data point count, plus one more
                            // when the count is exactly 1. Example from 2: a block with 1 point
                            // uses 2 and moves the index to 4; the next block with 3 points uses 4
                            // and moves it to 7.
                            int pointCount = block.Datenpunkte.Count();
                            if (pointCount > 0) {
                                markerIndex += pointCount;
                            }
                            else {
                                markerIndex++;
                            }
                            if (pointCount == 1) {
                                markerIndex++;
                            }
                        }
                    }
                }
                // Same procedure for the second layout kind, except that indices may reach up to
                // 89.
                if (layoutKind == StringTable.Get(1641614477)) {
                    foreach (BlockElement block in blocks) {
                        if (markerIndex < 90 && block.Datenpunkte.Count() > 0) {
                            string indexText = markerIndex.ToString(StringTable.Get(1641614540) + digits.ToString());
                            string guidText = guidTemplate.Replace(StringTable.Get(1641623536), indexText);
                            Guid blockId = block.ID;
                            Guid housingId = new Guid(guidText);
                            string housingPort = StringTable.Get(1641614943);
                            ContactRef source = FindPortControl(blockId, StringTable.Get(1641623531));
                            ContactRef target = FindPortControlOnHousing(housingId, housingPort);
                            ConnectionElement connection = new ConnectionElement(source, target, FindBlockById(blockId));
                            Panel.SetZIndex(connection, Panel.GetZIndex(block));
                            Children.Add(connection);
                            int pointCount = block.Datenpunkte.Count();
                            if (pointCount > 0) {
                                markerIndex += pointCount;
                            }
                            else {
                                markerIndex++;
                            }
                            if (pointCount == 1) {
                                markerIndex++;
                            }
                        }
                    }
                }
            }
            catch (Exception exception) {
                // Any failure stops the remaining blocks. The stack trace is shown as the message
                // and the exception message as the caption.
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Copies the current environment's marker opacity into OpacityX on every connection. The
        /// opacity is read again for each connection, and ToList takes a snapshot of Children
        /// before the loop.
        /// </summary>
        public void RefreshMarkerOpacity() {
            try {
                foreach (ConnectionElement marker in Children.OfType<ConnectionElement>().ToList()) {
                    marker.OpacityX = AppEnvironment2.Current().GetMarkerOpacity();
                }
            }
            catch (Exception exception) {
                // The first failure ends the loop, so connections after it keep their old opacity.
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Leaves any tool mode. It resets the drawing state, restores the arrow cursor and
        /// re-enables the children.
        /// </summary>
        public void EndSelectionMode() {
            Cursor = Cursors.Arrow;
            ResetDrawingState();
            try {
                // The loop casts each child to Control. A child of another type throws, the empty
                // catch ends the loop, and the children after it stay as they were.
                foreach (Control child in Children) {
                    child.IsEnabled = true;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// The shared pattern for every Begin mode: ResetDrawingState runs first, so it cannot
        /// clear the flag set right after it. The cross cursor marks the tool as active, and
        /// disabling the children keeps them from taking mouse input while the tool works. This
        /// mode sets isConnecting.
        /// </summary>
        public void BeginPickMode() {
            ResetDrawingState();
            isConnecting = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Same pattern; this mode sets ellipseToolActive.
        /// </summary>
        public void BeginAlignMode() {
            ResetDrawingState();
            ellipseToolActive = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Same pattern; this mode sets isDragging.
        /// </summary>
        public void BeginMeasureMode() {
            ResetDrawingState();
            isDragging = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Same pattern; this mode sets isDrawingPolyline.
        /// </summary>
        public void BeginMoveMode() {
            ResetDrawingState();
            isDrawingPolyline = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Same pattern; this mode sets isDrawingPolygon.
        /// </summary>
        public void BeginRotateMode() {
            ResetDrawingState();
            isDrawingPolygon = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Same pattern; this mode sets frameToolActive.
        /// </summary>
        public void BeginLabelMode() {
            ResetDrawingState();
            frameToolActive = true;
            Cursor = Cursors.Cross;
            try {
                foreach (Control child in Children) {
                    child.IsEnabled = false;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Command handler that merges the page's blocks into one scaled view.
        /// EnsureTransformGroups runs first, outside the try, so a failure there is not caught
        /// here. An empty page does nothing.
        /// </summary>
        private void ExportGroupedView(object sender, ExecutedRoutedEventArgs e) {
            EnsureTransformGroups();
            try {
                IEnumerable<BlockElement> childsCurrentPage = GetModelManager().GetChildren().OfType<BlockElement>();
                if (childsCurrentPage.Count() > 0) {
                    // If any block has either of two function values, the whole export stops
                    // before anything is built or removed.
                    foreach (BlockElement item in childsCurrentPage) {
                        if (item.Funktion == StringTable.Get(1641614848)
                            || item.Funktion == StringTable.Get(1641623320))
                        {
                            return;
                        }
                    }
                    // Finds the bounding box of all blocks. Example: blocks at (10,20) sized 30x40
                    // and at (100,5) sized 20x10 give minLeft 10, maxRight 120, minTop 5 and
                    // maxBottom 60, so the box is 110 wide and 55 high.
                    double minLeft = double.MaxValue;
                    double minTop = double.MaxValue;
                    double maxRight = double.MinValue;
                    double maxBottom = double.MinValue;
                    double maxHeight = double.MinValue;
                    double maxWidth = double.MinValue;
                    double boundsHeight, boundsWidth;
                    foreach (BlockElement item in childsCurrentPage) {
                        // Despite their names, maxHeight and maxWidth hold the current block's
                        // size, which is used for its right and bottom edges.
                        maxHeight = item.ActualHeight;
                        maxWidth = item.ActualWidth;
                        if (Canvas.GetLeft(item) < minLeft) minLeft = Canvas.GetLeft(item);
                        if (Canvas.GetLeft(item) + maxWidth > maxRight) maxRight = Canvas.GetLeft(item) + maxWidth;
                        if (Canvas.GetTop(item) < minTop) minTop = Canvas.GetTop(item);
                        if (Canvas.GetTop(item) + maxHeight > maxBottom) maxBottom = Canvas.GetTop(item) + maxHeight;
                    }
                    // Every copy below is placed at its block's position minus these offsets, so
                    // the box's top-left corner becomes 0,0 in the new canvas.
                    double offsetLeft = minLeft;
                    double offsetTop = minTop;
                    boundsHeight = maxBottom - minTop;
                    boundsWidth = maxRight - minLeft;
                    Canvas can0 = new Canvas();
                    foreach (BlockElement child in childsCurrentPage) {
                        if (child.Funktion != StringTable.Get(1641614848)) {
                            Console.WriteLine(child.Funktion);
                            // A text block is rebuilt from its properties rather than copied: a
                            // TextBlock with a 3-unit margin inside a Border with the block's
                            // colors and frame width. A Grid fixes the pair to the block's actual
                            // size.
                            if (child.Funktion == StringTable.Get(1641613156)) {
                                TextBlock tbb = new TextBlock();
                                tbb.IsHitTestVisible = true;
                                tbb.Text = child.TextInhalt;
                                tbb.VerticalAlignment = child.TextVertical;
                                tbb.FontFamily = child.TextSchriftart;
                                tbb.FontSize = child.TextSize;
                                tbb.FontStyle = child.TextStyle;
                                tbb.FontWeight = child.TextWeigth;
                                tbb.Foreground = new SolidColorBrush(child.TextFarbe);
                                tbb.TextWrapping = child.TextWarp;
                                tbb.TextAlignment = child.TextAlignment;
                                tbb.Margin = new Thickness(3, 3, 3, 3);
                                Border tbbb = new Border();
                                tbbb.IsHitTestVisible = true;
                                tbbb.SnapsToDevicePixels = true;
                                tbbb.Background = new SolidColorBrush(child.TextFarbeHintergrund);
                                tbbb.BorderBrush = new SolidColorBrush(child.TextFarbeRahmen);
                                tbbb.BorderThickness = new Thickness(child.TextRahmen);
                                tbbb.Child = tbb;
                                Grid tt = new Grid();
                                tt.HorizontalAlignment = HorizontalAlignment.Stretch;
                                tt.VerticalAlignment = VerticalAlignment.Stretch;
                                tt.Children.Add(tbbb);
                                tt.Height = child.ActualHeight;
                                tt.Width = child.ActualWidth;
                                can0.Children.Add(tt);
                                Canvas.SetLeft(tt, Canvas.GetLeft(child) - offsetLeft);
                                Canvas.SetTop(tt, Canvas.GetTop(child) - offsetTop);
                                Panel.SetZIndex(tt, Panel.GetZIndex(child));
                            }
                            if (child.Funktion == StringTable.Get(1641614901)) {
                                // XamlWriter.Save and XamlReader.Load produce a separate copy of
                                // the content, which can have its own parent in the new canvas. If
                                // the root is not a Path, the as cast yields null, the next line
                                // throws, and the catch reports it.
                                string ress = XamlWriter.Save(child.Content);
                                Path p1 = XamlReader.Load(XmlReader.Create(new StringReader(ress))) as Path;
                                p1.Height = child.ActualHeight;
                                p1.Width = child.ActualWidth;
                                TransformGroup transformGroup = p1.LayoutTransform as TransformGroup;
                                if (transformGroup != null) {
                                    // When the first transform in the group rotates by 90 or 270
                                    // degrees, width and height are swapped before the rotation is
                                    // applied. Example: a 40x100 block gets a 100x40 path, which
                                    // turns back into 40x100 once rotated.
                                    if (transformGroup.Children[0] is RotateTransform firstRotateTransform) {
                                        double angle = firstRotateTransform.Angle;
                                        if (angle == 90 || angle == 270) {
                                            p1.Height = child.ActualWidth;
                                            p1.Width = child.ActualHeight;
                                        }
                                    }
                                }
                                // The transform group moves from the path to the wrapping Viewbox.
                                // The path then fills the Viewbox unrotated, and the Viewbox does
                                // the rotating.
                                p1.LayoutTransform = null;
                                Viewbox vbb = new Viewbox();
                                vbb.LayoutTransform = transformGroup;
                                vbb.Child = p1;
                                vbb.StretchDirection = StretchDirection.Both;
                                vbb.Stretch = Stretch.Fill;
                                vbb.IsHitTestVisible = false;
                                vbb.RenderTransformOrigin = new Point(0.5, 0.5);
                                can0.Children.Add(vbb);
                                can0.UpdateLayout();
                                Canvas.SetLeft(vbb, Canvas.GetLeft(child) - offsetLeft);
                                Canvas.SetTop(vbb, Canvas.GetTop(child) - offsetTop);
                                Panel.SetZIndex(vbb, Panel.GetZIndex(child));
                            }
                            // Viewbox content is copied the same way, but its layout transform
                            // stays on the copy itself. Only its size is swapped for quarter
                            // turns.
                            if (child.Funktion == StringTable.Get(1641623316)) {
                                string ress = XamlWriter.Save(child.Content);
                                Viewbox vbb1 = XamlReader.Load(XmlReader.Create(new StringReader(ress))) as Viewbox;
                                vbb1.Stretch = Stretch.Fill;
                                vbb1.StretchDirection = StretchDirection.Both;
                                vbb1.RenderTransformOrigin = new Point(0.5, 0.5);
                                vbb1.IsHitTestVisible = false;
                                vbb1.Height = child.ActualHeight;
                                vbb1.Width = child.ActualWidth;
                                // Writes the block's height and width to the console, each after a
                                // string-table prefix.
                                Console.WriteLine(StringTable.Get(1641623301) + child.ActualHeight.ToString());
                                Console.WriteLine(StringTable.Get(1641623345) + child.ActualWidth.ToString());
                                TransformGroup transformGroup = vbb1.LayoutTransform as TransformGroup;
                                if (transformGroup != null) {
                                    if (transformGroup.Children[0] is RotateTransform firstRotateTransform) {
                                        double angle = firstRotateTransform.Angle;
                                        if (angle == 90 || angle == 270) {
                                            vbb1.Height = child.ActualWidth;
                                            vbb1.Width = child.ActualHeight;
                                        }
                                    }
                                }
                                can0.Children.Add(vbb1);
                                vbb1.UpdateLayout();
                                Canvas.SetLeft(vbb1, Canvas.GetLeft(child) - offsetLeft);
                                Canvas.SetTop(vbb1, Canvas.GetTop(child) - offsetTop);
                                Panel.SetZIndex(vbb1, Panel.GetZIndex(child));
                            }
                        }
                    }
                    // The inner canvas is sized to the bounding box and placed in an outer Viewbox
                    // with Fill stretch. The group therefore scales as one unit and does not
                    // respond to hit tests.
                    Viewbox can1 = new Viewbox();
                    can0.Margin = new Thickness(0, 0, 0, 0);
                    can0.Height = boundsHeight;
                    can0.Width = boundsWidth;
                    can0.HorizontalAlignment = HorizontalAlignment.Stretch;
                    can0.VerticalAlignment = VerticalAlignment.Stretch;
                    can1.Child = can0;
                    can1.StretchDirection = StretchDirection.Both;
                    can1.Stretch = Stretch.Fill;
                    can1.IsHitTestVisible = false;
                    can1.HorizontalAlignment = HorizontalAlignment.Stretch;
                    can1.VerticalAlignment = VerticalAlignment.Stretch;
                    // AddViewboxElement gets the group together with the box size and its original
                    // top-left. RemoveDiagramElements runs only after that add succeeds.
                    AddViewboxElement(can1, boundsWidth, boundsHeight, offsetLeft, offsetTop);
                    RemoveDiagramElements();
                }
            }
            catch (Exception exception) {
                // Failures anywhere in the export end up here. If they occur before the add, no
                // grouped element is added and nothing is removed.
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
