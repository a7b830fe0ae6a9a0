/*
 * Moves the current selection by a grid-snapped offset, rotates or mirrors a single selected
 * block, and applies fixed label placements to selected blocks, all on the partial DiagramCanvas.
 * Every operation reads the selection fresh from GetModelManager().GetSelection() and writes
 * straight back to the elements. Rotation and flipping work on a TransformGroup held in the block
 * content's LayoutTransform, with a RotateTransform at index 0 and a ScaleTransform at index 1.
 * EnsureTransformGroups builds that group, so it must run before RotateSelectedItem or the flip
 * methods, which is what the command handler and the public wrappers do. CanExecuteSingleItem
 * enables the command only for one block with one of the two supported content types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DiagramDesigner;
using System.Windows;
using System.Windows.Controls;
using Path = System.Windows.Shapes.Path;
using System.Windows.Media;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Shifts every selected element by the same delta, with the delta trimmed so that the
        /// smallest Left and Top of the selection land on a grid multiple. Note the parameter
        /// order: offsetY comes before offsetX.
        /// </summary>
        public void MoveAllElements(double offsetY, double offsetX)
        {
            // Start at MaxValue so that the first real coordinate becomes the minimum. With an
            // empty selection the minimums stay at MaxValue, but none of the loops below then
            // moves anything.
            double minLeft = double.MaxValue;
            double minTop = double.MaxValue;
            foreach (UIElement element in this.GetModelManager().GetSelection())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                // An element whose Left was never set (NaN) resets the minimum to 0, and later
                // values can only lower it, so any unpositioned element keeps the minimum at or
                // below 0.
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            // Start from the requested offset; the lines below subtract whatever would leave the
            // leftmost and topmost edges off the grid.
            double deltaX = offsetX;
            double deltaY = offsetY;
            // The grid size comes from the environment. A grid of 0 would make the % produce NaN
            // and move every item to NaN.
            int grid = AppEnvironment2.Instance().GetGridSize();
            // Example: minLeft 13, offsetX 10, grid 10 gives (23 % 10) = 3 and deltaX = 7, so the
            // leftmost element ends at 20. C# % keeps the sign of the dividend, so minLeft 2 with
            // offsetX -10 gives -8 % 10 = -8 and deltaX = -2, landing on 0. The result is always
            // truncated toward zero.
            double remainder = (minLeft + deltaX) % grid;
            deltaX -= remainder;
            // Same snapping on the vertical axis. Only the topmost edge is guaranteed to be on the
            // grid; other elements keep their distance to it.
            remainder = (minTop + deltaY) % grid;
            deltaY -= remainder;
            foreach (CanvasChild element in this.GetModelManager().GetSelection().OfType<CanvasChild>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            // Applies the already snapped delta. Each of the typed loops below repeats this step
            // for its own element type.
            foreach (CanvasChild element in this.GetModelManager().GetSelection().OfType<CanvasChild>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                // An unset coordinate is treated as 0 here, matching how the minimum was computed
                // above.
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }
                double newLeft = left + deltaX;
                double newTop = top + deltaY;
                // Sets both the attached Canvas properties, which drive layout, and the element's
                // own Position, so the two stay equal after the move.
                Canvas.SetLeft(element, newLeft);
                Canvas.SetTop(element, newTop);
                element.Position = new Point(newLeft, newTop);
            }
            foreach (BlockElement element in this.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            foreach (BlockElement element in this.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }
                double newLeft = left + deltaX;
                double newTop = top + deltaY;
                Canvas.SetLeft(element, newLeft);
                Canvas.SetTop(element, newTop);
                element.Position = new Point(newLeft, newTop);
            }
            foreach (ColoredElement element in this.GetModelManager().GetSelection().OfType<ColoredElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            foreach (ColoredElement element in this.GetModelManager().GetSelection().OfType<ColoredElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }

                double newLeft = left + deltaX;
                double newTop = top + deltaY;
                Canvas.SetLeft(element, newLeft);
                Canvas.SetTop(element, newTop);
                element.Position = new Point(newLeft, newTop);
            }
            foreach (LabelElement element in this.GetModelManager().GetSelection().OfType<LabelElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            foreach (LabelElement element in this.GetModelManager().GetSelection().OfType<LabelElement>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }
                double newLeft = left + deltaX;
                double newTop = top + deltaY;
                Canvas.SetLeft(element, newLeft);
                Canvas.SetTop(element, newTop);
                element.Position = new Point(newLeft, newTop);
            }
            foreach (ConnectorItem element in this.GetModelManager().GetSelection().OfType<ConnectorItem>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                minLeft = double.IsNaN(left) ? 0 : Math.Min(left, minLeft);
                minTop = double.IsNaN(top) ? 0 : Math.Min(top, minTop);
            }
            foreach (ConnectorItem element in this.GetModelManager().GetSelection().OfType<ConnectorItem>())
            {
                double left = Canvas.GetLeft(element);
                double top = Canvas.GetTop(element);
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }
                double newLeft = left + deltaX;
                double newTop = top + deltaY;
                Canvas.SetLeft(element, newLeft);
                Canvas.SetTop(element, newTop);
                element.Position = new Point(newLeft, newTop);
            }
            // Schedules a new measure pass for the canvas after its children's positions have
            // changed.
            this.InvalidateMeasure();
        }

        /// <summary>
        /// Enables the rotate command only when the selection holds exactly one BlockElement whose
        /// content type name matches one of the two keys that the transform methods treat as
        /// Viewbox and Path content. Otherwise CanExecute is left at its default.
        /// </summary>
        private void CanExecuteSingleItem(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only select when there is just one selected element (not more than that or none):
            var selected = GetModelManager().GetSelection().OfType<BlockElement>();
            // Only BlockElements are counted, so one block selected together with other kinds of
            // items still qualifies. Two or more blocks do not.
            if (selected.Count() == 1)
            {
                object content = selected.First().Content;
                // The block's Content must be non-null, since GetType is called on it. The
                // comparison uses the full runtime type name.
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {
                    e.CanExecute = true;
                }
                else if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    e.CanExecute = true;
                }
            }
        }

        /// <summary>
        /// Builds the transform groups first, because RotateSelectedItem does nothing on content
        /// that lacks a TransformGroup.
        /// </summary>
        private void OnExecuteRotate(object sender, ExecutedRoutedEventArgs e)
        {
            EnsureTransformGroups();
            RotateSelectedItem();
            // Marks the routed command as handled so it does not travel further up the tree.
            e.Handled = true;
        }
        /// <summary>
        /// Does the same work as the command handler, for callers that are not routed commands.
        /// </summary>
        public void RotateItemNinety()
        {
            EnsureTransformGroups();
            RotateSelectedItem();

        }
        /// <summary>
        /// Mirrors left to right. It needs the same group setup as rotation.
        /// </summary>
        public void FlipItemHorizontally()
        {
            EnsureTransformGroups();
            FlipSelectedHorizontally();
        }

        /// <summary>
        /// Mirrors top to bottom. It needs the same group setup as rotation.
        /// </summary>
        public void FlipItemVertically()
        {
            EnsureTransformGroups();
            FlipSelectedVertically();
        }



        /// <summary>
        /// Converts the LayoutTransform of every selected block's content into a group of a
        /// RotateTransform followed by a ScaleTransform, keeping any rotation angle the content
        /// already had. Running it again changes nothing, because content that already holds a
        /// TransformGroup is skipped. Unlike the rotate and flip methods, it runs over all selected
        /// blocks, not just a single one.
        /// </summary>
        public void EnsureTransformGroups()
        {

            foreach (BlockElement item in this.GetModelManager().GetSelection().OfType<BlockElement>())
            {
                var content = item.Content;
                double angle = 0;
                // First pass: if the content carries a bare RotateTransform, its angle is saved
                // and the transform is removed, so that the group built below can take that angle
                // over.
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {
                    var viewbox = content as Viewbox;
                    var rotate = viewbox.LayoutTransform as RotateTransform;
                    if (rotate != null)
                    {
                        angle = rotate.Angle;
                        // Clearing the transform here ensures the next check sees no
                        // TransformGroup and builds one.
                        viewbox.LayoutTransform = null;
                    }
                    // Reassigning the same content and calling UpdateLayout forces layout to run
                    // now, without the old rotation.
                    item.Content = viewbox;
                    item.UpdateLayout();
                }
                if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    var path = (content as System.Windows.Shapes.Path);
                    var rotate = path.LayoutTransform as RotateTransform;
                    if (rotate != null)
                    {
                        angle = rotate.Angle;
                        path.LayoutTransform = null;
                    }
                    item.Content = path;
                    item.UpdateLayout();
                }

                // Second pass: any LayoutTransform that is not already a TransformGroup is
                // replaced. That includes the default identity transform and other transform
                // types, so such content starts at the saved angle, or 0.
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {
                    var viewbox = (content as Viewbox);
                    if (!(viewbox.LayoutTransform is TransformGroup))
                    {
                        TransformGroup group = new TransformGroup();
                        // Child order is a contract: the rotate and flip methods read Children[0]
                        // as the RotateTransform and Children[1] as the ScaleTransform. Because a
                        // TransformGroup applies its children in order, the scale acts after the
                        // rotation, along screen axes.
                        group.Children.Add(new RotateTransform(angle));
                        group.Children.Add(new ScaleTransform(1, 1));
                        viewbox.LayoutTransform = group;
                        viewbox.RenderTransformOrigin = new Point(0.5, 0.5);
                        // With Stretch set to Fill, the content fills the block in both
                        // directions, including after the block's width and height are swapped by
                        // a rotation.
                        viewbox.Stretch = System.Windows.Media.Stretch.Fill;
                        viewbox.StretchDirection = StretchDirection.Both;
                        // The content ignores mouse hits, so clicks go to the BlockElement around
                        // it.
                        viewbox.IsHitTestVisible = false;
                        item.Content = viewbox;
                        item.UpdateLayout();
                    }
                }
                // Path content gets the same group. Path has no StretchDirection, so only Stretch
                // is set.
                if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    var path = (content as Path);
                    if (!(path.LayoutTransform is TransformGroup))
                    {
                        TransformGroup group = new TransformGroup();
                        group.Children.Add(new RotateTransform(angle));
                        group.Children.Add(new ScaleTransform(1, 1));
                        path.LayoutTransform = group;
                        path.RenderTransformOrigin = new Point(0.5, 0.5);
                        path.Stretch = System.Windows.Media.Stretch.Fill;
                        path.IsHitTestVisible = false;
                        item.Content = path;
                        item.UpdateLayout();
                    }
                }


            }
        }
        /// <summary>
        /// Turns the single selected block by 90 degrees each call, cycling 0, 90, 180, 270 and
        /// back to 0. Any other angle, for example 45, goes to 0. Nothing happens unless exactly
        /// one block is selected and its content already has the TransformGroup.
        /// </summary>
        public void RotateSelectedItem()
        {
            var selected = GetModelManager().GetSelection().OfType<BlockElement>();
            if (selected.Count() == 1)
            {

                double angle;
                object content = (selected.First() as BlockElement).Content;
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {
                    var viewbox = content as Viewbox;

                    // The size is read before the angle changes, because it is swapped onto the
                    // block afterwards.
                    double height = selected.First().ActualHeight;
                    double width = selected.First().ActualWidth;

                    var group = viewbox.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        var rotate = group.Children[0] as RotateTransform;
                        if (rotate != null)
                        {
                            angle = rotate.Angle;
                            // The comparisons need exact values, so angles are only ever set to
                            // these four numbers here.
                            if (angle == 0) rotate.Angle = 90;
                            else

                                  if (angle == 90)
                                    rotate.Angle = 180;
                            else if (angle == 180)
                                rotate.Angle = 270;
                            else rotate.Angle = 0;
                            selected.First().Content = viewbox;
                            // Every 90-degree step swaps the block's size: a block measured at 100
                            // wide by 40 high is set to 40 wide by 100 high, and the next step
                            // swaps it back. Because the rotation is a LayoutTransform, the
                            // rotated bounds are what take part in layout.
                            selected.First().Height = width;
                            selected.First().Width = height;
                            selected.First().UpdateLayout();
                        }
                    }
                }
                // The Path branch does the same as the Viewbox branch; only the content cast
                // differs.
                if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    var path = content as System.Windows.Shapes.Path;

                    double height = selected.First().ActualHeight;
                    double width = selected.First().ActualWidth;

                    var group = path.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        var rotate = group.Children[0] as RotateTransform;
                        if (rotate != null)
                        {
                            angle = rotate.Angle;
                            if (angle == 0) rotate.Angle = 90;
                            else

                                  if (angle == 90)
                                rotate.Angle = 180;
                            else if (angle == 180)
                                rotate.Angle = 270;
                            else rotate.Angle = 0;
                            selected.First().Content = path;
                            selected.First().Height = width;
                            selected.First().Width = height;
                            selected.First().UpdateLayout();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the single selected block's content horizontally by toggling ScaleX of the
        /// group's ScaleTransform. It requires exactly one selected block with the TransformGroup
        /// in place; otherwise nothing happens.
        /// </summary>
        public void FlipSelectedHorizontally()
        {
            var selected = GetModelManager().GetSelection().OfType<BlockElement>();
            if (selected.Count() == 1)
            {

                double scale;
                object content = (selected.First() as BlockElement).Content;
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {
                    var viewbox = content as Viewbox;


                    var group = viewbox.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        // Index 1 holds the ScaleTransform, following the order set by
                        // EnsureTransformGroups.
                        var scaleTransform = group.Children[1] as ScaleTransform;
                        if (scaleTransform != null)
                        {
                            scale = scaleTransform.ScaleX;
                            // 1 becomes -1 and -1 becomes 1. Any other value becomes -1, so the
                            // result is always a plain mirror. Because the scale follows the
                            // rotation in the group, the mirror is across the screen's vertical
                            // axis at any angle.
                            if (scale == 1) scaleTransform.ScaleX = -1;
                            else

                                  if (scale == -1)
                                scaleTransform.ScaleX = 1;
                            else scaleTransform.ScaleX = -1;

                            // Width and height are left as they are, since mirroring does not
                            // change the bounds.
                            selected.First().Content = viewbox;
                            selected.First().UpdateLayout();
                        }
                    }
                }
                if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    var path = content as System.Windows.Shapes.Path;


                    var group = path.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        var scaleTransform = group.Children[1] as ScaleTransform;
                        if (scaleTransform != null)
                        {
                            scale = scaleTransform.ScaleX;
                            if (scale == 1) scaleTransform.ScaleX = -1;
                            else

                                  if (scale == -1)
                                scaleTransform.ScaleX = 1;
                            else scaleTransform.ScaleX = -1;

                            selected.First().Content = path;
                            selected.First().UpdateLayout();
                        }
                    }
                }
            }




        }

        /// <summary>
        /// Works the same way as FlipSelectedHorizontally, but toggles ScaleY instead, mirroring
        /// top to bottom.
        /// </summary>
        public void FlipSelectedVertically()
        {
            var selected = GetModelManager().GetSelection().OfType<BlockElement>();
            if (selected.Count() == 1)
            {

                double scale;
                object content = (selected.First() as BlockElement).Content;
                if (content.GetType().ToString() == StringTable.sj(1641623201))
                {

                    var viewbox = content as Viewbox;


                    var group = viewbox.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        var scaleTransform = group.Children[1] as ScaleTransform;
                        if (scaleTransform != null)
                        {
                            // 1 and -1 swap, and any other value becomes -1.
                            scale = scaleTransform.ScaleY;
                            if (scale == 1) scaleTransform.ScaleY = -1;
                            else

                                if (scale == -1)
                                scaleTransform.ScaleY = 1;
                            else scaleTransform.ScaleY = -1;

                            selected.First().Content = viewbox;
                            selected.First().UpdateLayout();
                        }
                    }
                }
                // The Path branch does the same as the Viewbox branch; only the content cast
                // differs.
                if (content.GetType().ToString() == StringTable.sj(1641623239))
                {
                    var path = content as System.Windows.Shapes.Path;


                    var group = path.LayoutTransform as TransformGroup;
                    if (group != null)
                    {
                        var scaleTransform = group.Children[1] as ScaleTransform;
                        if (scaleTransform != null)
                        {
                            scale = scaleTransform.ScaleY;
                            if (scale == 1) scaleTransform.ScaleY = -1;
                            else

                                if (scale == -1)
                                scaleTransform.ScaleY = 1;
                            else scaleTransform.ScaleY = -1;

                            selected.First().Content = path;
                            selected.First().UpdateLayout();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one fixed label arrangement to those selected blocks whose parent's
        /// BildzeichenRahmenPosition is Labels_Rechts_oben_Links. Other selected blocks are left
        /// untouched.
        /// </summary>
        public void ApplyTopLeftLabelLayout()
        {
            IEnumerable<BlockElement> items = GetModelManager().GetSelection().OfType<BlockElement>();
            if (items == null)
            {
                return;
            }
            // Each selected block's Parent must be a CanvasChild. Otherwise the cast throws while
            // the filter is being evaluated, which happens lazily inside the foreach.
            foreach (BlockElement item in items.Where((BlockElement element) => ((CanvasChild)element.Parent).BildzeichenRahmenPosition == CanvasChild.LabelFramePosition.Labels_Rechts_oben_Links))
            {
                // Each of the five label kinds gets a docking corner, a horizontal alignment and
                // an X/Y offset.
                item.BmkVorzeichenVertikal = DockingPosition.Top_Left;
                item.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                item.BmkVorzeichenX = 0;
                // The Y offsets stack the labels at 10 or fewer units apart: BmkVorzeichen -46,
                // Funktionstext -36, TechnischeAngabe -26, Montageort -19, Graviertext -11.
                // Montageort is the only one aligned Left.
                item.BmkVorzeichenY = -46;
                item.FunktionstextVertikal = DockingPosition.Top_Left;
                item.FunktionstextHorizontal = HorizontalAlignment.Right;
                item.FunktionstextX = 0;
                item.FunktionstextY = -36;
                item.GraviertextVertikal = DockingPosition.Top_Left;
                item.GraviertextHorizontal = HorizontalAlignment.Right;
                item.GraviertextX = 0;
                item.GraviertextY = -11;
                item.MontageortVertikal = DockingPosition.Top_Left;
                item.MontageortHorizontal = HorizontalAlignment.Left;
                item.MontageortX = 0;
                item.MontageortY = -19;
                item.TechnischeAngabeVertikal = DockingPosition.Top_Left;
                item.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                item.TechnischeAngabeX = 0;
                item.TechnischeAngabeY = -26;
            }
        }
        /// <summary>
        /// Applies the top-right arrangement to those selected blocks whose parent's position is
        /// Labels_Rechts_oben_Rechts.
        /// </summary>
        public void ApplyTopRightLabelLayout()
        {
            IEnumerable<BlockElement> items = GetModelManager().GetSelection().OfType<BlockElement>();
            if (items == null)
            {
                return;
            }
            // The parent cast has the same requirement as in ApplyTopLeftLabelLayout.
            foreach (BlockElement item in items.Where((BlockElement element) => ((CanvasChild)element.Parent).BildzeichenRahmenPosition == CanvasChild.LabelFramePosition.Labels_Rechts_oben_Rechts))
            {
                item.BmkVorzeichenVertikal = DockingPosition.Top_Right;
                item.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                // All five labels share X = 5 and Right alignment. Their Y values run
                // BmkVorzeichen 0, Funktionstext 11, TechnischeAngabe 22, Montageort 30,
                // Graviertext 38.
                item.BmkVorzeichenX = 5;
                item.BmkVorzeichenY = 0;
                item.TechnischeAngabeVertikal = DockingPosition.Top_Right;
                item.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                item.TechnischeAngabeX = 5;
                item.TechnischeAngabeY = 22;
                item.FunktionstextVertikal = DockingPosition.Top_Right;
                item.FunktionstextHorizontal = HorizontalAlignment.Right;
                item.FunktionstextX = 5;
                item.FunktionstextY = 11;
                item.GraviertextVertikal = DockingPosition.Top_Right;
                item.GraviertextHorizontal = HorizontalAlignment.Right;
                item.GraviertextX = 5;
                item.GraviertextY = 38;
                item.MontageortVertikal = DockingPosition.Top_Right;
                item.MontageortHorizontal = HorizontalAlignment.Right;
                item.MontageortX = 5;
                item.MontageortY = 30;
            }
        }
        /// <summary>
        /// Applies a Left-aligned arrangement to those selected blocks whose parent's position is
        /// Labels_Rechts_unten_Links. It uses the same Y sequence as ApplyTopRightLabelLayout (0,
        /// 11, 22, 30, 38), but with X = -5.
        /// </summary>
        public void ApplyTopLeftOutsideLabelLayout()
        {
            IEnumerable<BlockElement> items = GetModelManager().GetSelection().OfType<BlockElement>();
            if (items == null)
            {
                return;
            }
            // The parent cast has the same requirement as in ApplyTopLeftLabelLayout.
            foreach (BlockElement item in items.Where((BlockElement element) => ((CanvasChild)element.Parent).BildzeichenRahmenPosition == CanvasChild.LabelFramePosition.Labels_Rechts_unten_Links))
            {
                item.BmkVorzeichenVertikal = DockingPosition.Top_Left;
                item.BmkVorzeichenHorizontal = HorizontalAlignment.Left;
                item.BmkVorzeichenX = -5;
                item.BmkVorzeichenY = 0;
                item.FunktionstextVertikal = DockingPosition.Top_Left;
                item.FunktionstextHorizontal = HorizontalAlignment.Left;
                item.FunktionstextX = -5;
                item.FunktionstextY = 11;
                item.GraviertextVertikal = DockingPosition.Top_Left;
                item.GraviertextHorizontal = HorizontalAlignment.Left;
                item.GraviertextX = -5;
                item.GraviertextY = 38;
                item.MontageortVertikal = DockingPosition.Top_Left;
                item.MontageortHorizontal = HorizontalAlignment.Left;
                item.MontageortX = -5;
                item.MontageortY = 30;
                item.TechnischeAngabeVertikal = DockingPosition.Top_Left;
                item.TechnischeAngabeHorizontal = HorizontalAlignment.Left;
                item.TechnischeAngabeX = -5;
                item.TechnischeAngabeY = 22;
            }
        }
        /// <summary>
        /// Docks all five labels at Bottom_Left with Right alignment and X = 0. Their Y values run
        /// BmkVorzeichen 2, Funktionstext 12, TechnischeAngabe 24, Montageort 32, Graviertext 41.
        /// </summary>
        public void ApplyBottomLeftLabelLayout()
        {
            IEnumerable<BlockElement> items = GetModelManager().GetSelection().OfType<BlockElement>();
            if (items == null)
            {
                return;
            }
            // This filter matches Labels_Rechts_unten_Rechts, the same value that
            // ApplyBottomRightLabelLayout filters on. Calling both on one selection therefore
            // leaves whichever values were written last.
            foreach (BlockElement item in items.Where((BlockElement element) => ((CanvasChild)element.Parent).BildzeichenRahmenPosition == CanvasChild.LabelFramePosition.Labels_Rechts_unten_Rechts))
            {
                item.BmkVorzeichenVertikal = DockingPosition.Bottom_Left;
                item.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                item.BmkVorzeichenX = 0;
                item.BmkVorzeichenY = 2;
                item.FunktionstextVertikal = DockingPosition.Bottom_Left;
                item.FunktionstextHorizontal = HorizontalAlignment.Right;
                item.FunktionstextX = 0;
                item.FunktionstextY = 12;
                item.GraviertextVertikal = DockingPosition.Bottom_Left;
                item.GraviertextHorizontal = HorizontalAlignment.Right;
                item.GraviertextX = 0;
                item.GraviertextY = 41;
                item.MontageortVertikal = DockingPosition.Bottom_Left;
                item.MontageortHorizontal = HorizontalAlignment.Right;
                item.MontageortX = 0;
                item.MontageortY = 32;
                item.TechnischeAngabeVertikal = DockingPosition.Bottom_Left;
                item.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                item.TechnischeAngabeX = 0;
                item.TechnischeAngabeY = 24;
            }
        }
        /// <summary>
        /// Docks all five labels at Bottom_Right with Right alignment and X = 5, for those selected
        /// blocks whose parent's position is Labels_Rechts_unten_Rechts.
        /// </summary>
        public void ApplyBottomRightLabelLayout()
        {
            IEnumerable<BlockElement> items = GetModelManager().GetSelection().OfType<BlockElement>();
            if (items == null)
            {
                return;
            }
            foreach (BlockElement item in items.Where((BlockElement element) => ((CanvasChild)element.Parent).BildzeichenRahmenPosition == CanvasChild.LabelFramePosition.Labels_Rechts_unten_Rechts))
            {
                item.BmkVorzeichenVertikal = DockingPosition.Bottom_Right;
                item.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                item.BmkVorzeichenX = 5;
                // The negative Y values stack the labels: BmkVorzeichen -51, Funktionstext -39,
                // TechnischeAngabe -28, Montageort -21, Graviertext -11.
                item.BmkVorzeichenY = -51;
                item.FunktionstextVertikal = DockingPosition.Bottom_Right;
                item.FunktionstextHorizontal = HorizontalAlignment.Right;
                item.FunktionstextX = 5;
                item.FunktionstextY = -39;
                item.GraviertextVertikal = DockingPosition.Bottom_Right;
                item.GraviertextHorizontal = HorizontalAlignment.Right;
                item.GraviertextX = 5;
                item.GraviertextY = -11;
                item.MontageortVertikal = DockingPosition.Bottom_Right;
                item.MontageortHorizontal = HorizontalAlignment.Right;
                item.MontageortX = 5;
                item.MontageortY = -21;
                item.TechnischeAngabeVertikal = DockingPosition.Bottom_Right;
                item.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                item.TechnischeAngabeX = 5;
                item.TechnischeAngabeY = -28;
            }
        }
    }
}
