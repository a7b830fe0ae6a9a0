/*
 * Arranges elements on a WPF canvas: it reorders the children's z-indexes around the current
 * selection, aligns and distributes the selected blocks, and nudges elements by a configured step.
 * Z-order commands first call ExportZIndexState, and alignment and distribution handlers first
 * call ExportPositionState. Each export passes every selected item's current value to the binding
 * registry under one random history id, so the snapshot is taken before anything moves. The
 * selection is read fresh from the model manager on each call, and z-order work sorts it by its
 * Order property. Alignment and distribution compute an offset for each visible selected
 * BlockElement and apply it to that element's whole move group.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        // Places the selected elements on top of all others and renumbers
        // the z-indexes of the children so they are unique.
        public void RefreshLayerOrder()
        {
            // The selected UI elements, in the model manager's Order sequence; that sequence
            // decides which selected element ends up highest.
            var selectedElements = GetModelManager().GetSelectedItems().OrderBy(akOrder => akOrder.Order).Select(akOrder => akOrder.UIElement).ToList();
            // Children sorted by their current z-index. LINQ OrderBy is stable, so children
            // sharing a z-index keep their order in Children.
            var orderedElements = Children.Cast<UIElement>().OrderBy(child => Panel.GetZIndex(child)).Select(child => child).ToList();
            var otherIndex = 0;
            var selectedIndex = 0;
            // Walking in old z-order keeps the relative order inside each group, selected and
            // unselected, while the two counters hand out new values.
            foreach (var element in orderedElements)
            {
                if (selectedElements.Contains(element))
                {
                    // Selected elements take the top slots after all others. With 6 children and 2
                    // selected, the four others get 0 to 3 and the selected ones get 4 and 5. When
                    // every selected element is a child, the result is 0 to Count-1 with no
                    // repeats. Contains is a linear search, so cost grows with children times
                    // selection size.
                    Panel.SetZIndex(element, orderedElements.Count - selectedElements.Count + selectedIndex++);
                }
                else
                {
                    Panel.SetZIndex(element, otherIndex++);
                }
            }

            // ToList snapshots the ApparatusSymbol children before each one is told to update its
            // z-index and layout after the renumbering.
            foreach (var designerItem in Children.OfType<ApparatusSymbol>().ToList())
            {
                designerItem.UpdateZIndex();
                designerItem.UpdateLayout();
            }
        }

        /// <summary>
        /// Moves each selected element one layer down, but never below its index in selection
        /// order. For example, the element at index 0 with z-index 5 goes to max(0, 4) = 4, while
        /// the element at index 2 with z-index 2 stays at max(2, 1) = 2 and is left untouched.
        /// </summary>
        private void OnNormalizeZOrder(object sender, ExecutedRoutedEventArgs e)
        {
            // The z-indexes are recorded before any change, so the history holds the values from
            // before the command.
            ExportZIndexState();

            var selectedElements = GetModelManager().GetSelectedItems().OrderBy(akOrder => akOrder.Order).Select(akOrder => akOrder.UIElement).ToList();

            for (var index = 0; index < selectedElements.Count; index++)
            {
                var zIndex = Panel.GetZIndex(selectedElements[index]);
                var targetIndex = Math.Max(index, zIndex - 1);
                if (zIndex != targetIndex)
                {
                    // The element takes the target z-index itself.
                    Panel.SetZIndex(selectedElements[index], targetIndex);
                    // Only a child sitting exactly at the target layer and at or below 10 can
                    // swap; the first one that is not the moved element takes the old z-index.
                    var swapCandidates = Children.OfType<UIElement>().Where(child => Panel.GetZIndex(child) == targetIndex && Panel.GetZIndex(child) <= 10);
                    // The query is deferred and runs only when this loop starts, after the
                    // SetZIndex above. The moved element therefore already matches targetIndex and
                    // has to be skipped by the check below. When targetIndex is above 10, nothing
                    // matches and no other child changes.
                    foreach (var element in swapCandidates)
                    {
                        if (element != selectedElements[index])
                        {
                            Panel.SetZIndex(element, zIndex);
                            // Stopping after the first match means only one child receives the old
                            // z-index.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Command entry point; it runs the same front ordering as the public BringToFront.
        /// </summary>
        private void OnBringToFront(object sender, ExecutedRoutedEventArgs e)
        {
            ApplyFrontOrder();
        }

        /// <summary>
        /// Lets code outside the command system run the same front ordering.
        /// </summary>
        public void BringToFront()
        {
            ApplyFrontOrder();
        }

        /// <summary>
        /// Renumbers unselected children whose z-index is above 10 from 10 upward, then places every
        /// selected child above them. Unselected children at or below 10 keep their z-index.
        /// </summary>
        public void ApplyFrontOrder()
        {
            // The current z-indexes of the selection are recorded before renumbering.
            ExportZIndexState();
            var selectedElements = GetModelManager().GetSelectedItems().OrderBy(akOrder => akOrder.Order).Select(akOrder => akOrder.UIElement).ToList();
            var orderedElements = Children.Cast<UIElement>().OrderBy(child => Panel.GetZIndex(child)).Select(child => child).ToList();
            var otherIndex = 0;
            var selectedIndex = 0;

            // Only selected elements and elements above 10 are renumbered
            foreach (var element in orderedElements)
            {
                if (Panel.GetZIndex(element) > 10 || selectedElements.Contains(element))
                {
                    if (selectedElements.Contains(element))
                    {
                        // With 5 children, 2 selected and 3 others above 10, the others become
                        // 10, 11 and 12 and the selected ones 13 and 14.
                        Panel.SetZIndex(element, orderedElements.Count - selectedElements.Count + selectedIndex++ + 10);
                    }
                    else
                    {
                        // Unselected children above 10 are renumbered from 10 upward in their old
                        // order. A child sitting at exactly 10 keeps that value, so it can end up
                        // sharing 10 with the first renumbered child.
                        Panel.SetZIndex(element, otherIndex++ + 10);
                    }
                }
            }

            // After renumbering, each ApparatusSymbol child is asked to update its z-index and
            // layout, as in RefreshLayerOrder.
            foreach (var designerItem in Children.OfType<ApparatusSymbol>().ToList())
            {
                designerItem.UpdateZIndex();
                designerItem.UpdateLayout();
            }
        }

        /// <summary>
        /// Records the z-index of each selected BlockElement, CanvasChild and LabelElement through
        /// the binding registry. The value is passed as a string with declared type double. The
        /// three queries are lazy and are evaluated only when their loops run.
        /// </summary>
        public void ExportZIndexState()
        {
            // Updating for undo history.
            var blockElements = GetModelManager().GetSelectedItems().OfType<BlockElement>();
            var canvasChildren = GetModelManager().GetSelectedItems().OfType<CanvasChild>();
            var labelElements = GetModelManager().GetSelectedItems().OfType<LabelElement>();

            // Unique history
            var historyId = new Random().Next();
            // Each element kind passes its own first StringTable key, while the property and
            // category keys are the same for all three kinds. The shared historyId ties every
            // record from this call together as one step.
            foreach (var item in blockElements)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612463), item.ID, StringTable.Get(1641623224), typeof(double),
                    StringTable.Get(1641614360),
                    Panel.GetZIndex(item).ToString(),
                    historyId.ToString());
            }

            foreach (var item in canvasChildren)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612525), item.ID, StringTable.Get(1641623224), typeof(double),
                    StringTable.Get(1641614360),
                    Panel.GetZIndex(item).ToString(),
                    historyId.ToString());
            }

            foreach (var item in labelElements)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612301), item.ID, StringTable.Get(1641623224), typeof(double),
                    StringTable.Get(1641614360),
                    Panel.GetZIndex(item).ToString(),
                    historyId.ToString());
            }
        }

        /// <summary>
        /// Records Left and Top as two entries per item for four selected kinds: BlockElement,
        /// CanvasChild, ColoredElement and LabelElement. All entries share one history id.
        /// Canvas.GetLeft and GetTop return NaN for an element whose position was never set, and
        /// that value is recorded as its string form.
        /// </summary>
        public void ExportPositionState()
        {
            // Updating for undo history.
            var blockElements = GetModelManager().GetSelectedItems().OfType<BlockElement>();
            var canvasChildren = GetModelManager().GetSelectedItems().OfType<CanvasChild>();
            var coloredElements = GetModelManager().GetSelectedItems().OfType<ColoredElement>();
            var labelElements = GetModelManager().GetSelectedItems().OfType<LabelElement>();

            // Unique history
            var historyId = new Random().Next();
            foreach (var item in blockElements)
            {
                // The first entry of each pair carries the horizontal position and the second the
                // vertical one, under the same element key and id.
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612463), item.ID, StringTable.Get(1641612498), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetLeft(item).ToString(),
                    historyId.ToString());
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612463), item.ID, StringTable.Get(1641612541), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetTop(item).ToString(),
                    historyId.ToString());
            }

            foreach (var item in canvasChildren)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612525), item.ID, StringTable.Get(1641612498), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetLeft(item).ToString(),
                    historyId.ToString());
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612525), item.ID, StringTable.Get(1641612541), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetTop(item).ToString(),
                    historyId.ToString());
            }

            foreach (var item in coloredElements)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612316), item.ID, StringTable.Get(1641612498), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetLeft(item).ToString(),
                    historyId.ToString());
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612316), item.ID, StringTable.Get(1641612541), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetTop(item).ToString(),
                    historyId.ToString());
            }

            foreach (var item in labelElements)
            {
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612301), item.ID, StringTable.Get(1641612498), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetLeft(item).ToString(),
                    historyId.ToString());
                GetBindingRegistry().RecordValue(
                    StringTable.Get(1641612301), item.ID, StringTable.Get(1641612541), typeof(double),
                    StringTable.Get(1641623221),
                    Canvas.GetTop(item).ToString(),
                    historyId.ToString());
            }
        }

        #region Arange Position
        /// <summary>
        /// The first visible selected BlockElement is the anchor, and every other item's move group
        /// shifts by the gap between tops. For example, an anchor at top 50 and an item at 80 give
        /// yPos -30, so that item's whole group moves up by 30. The position snapshot is recorded
        /// even when fewer than two items qualify and nothing moves.
        /// </summary>
        private void OnAlignTops(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            // selectedItems is a lazy query, so Count, First and the foreach each enumerate the
            // selection again. Fewer than two visible blocks leaves the canvas unchanged.
            if (selectedItems.Count() > 1)
            {
                double top = Canvas.GetTop(selectedItems.First());

                foreach (BlockElement designerItem in selectedItems)
                {
                    // The offset is read from the item's current top at its own turn, so earlier
                    // group moves are taken into account and the item still lands on the anchor's
                    // top.
                    double yPos = top - Canvas.GetTop(designerItem);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetTop(groupItem, Canvas.GetTop(groupItem) + yPos);
                    }
                }
            }
        }
        /// <summary>
        /// Always enabled, whatever the selection; the align handlers themselves do nothing with
        /// fewer than two visible blocks.
        /// </summary>
        private void OnCanAlign(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Aligns vertical centers on the anchor's center. An anchor at top 100 with Height 40
        /// gives middle 120, and an item at top 10 with Height 20 has its center at 20, so its
        /// group moves down by 100. Height is the set property, not ActualHeight, and is NaN when
        /// unset.
        /// </summary>
        private void OnAlignVerticalCenters(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            if (selectedItems.Count() > 1)
            {
                double middle = Canvas.GetTop(selectedItems.First()) + selectedItems.First().Height / 2;

                foreach (BlockElement designerItem in selectedItems)
                {
                    double yPos = middle - (Canvas.GetTop(designerItem) + designerItem.Height / 2);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetTop(groupItem, Canvas.GetTop(groupItem) + yPos);
                    }
                }
            }
        }

        /// <summary>
        /// Aligns bottom edges. An anchor at top 0 with Height 50 gives bottom 50, and an item at
        /// top 20 with Height 10 ends at 30, so its group moves down by 20.
        /// </summary>
        private void OnAlignBottoms(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            if (selectedItems.Count() > 1)
            {
                double bottom = Canvas.GetTop(selectedItems.First()) + selectedItems.First().Height;

                foreach (BlockElement designerItem in selectedItems)
                {
                    double yPos = bottom - (Canvas.GetTop(designerItem) + designerItem.Height);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetTop(groupItem, Canvas.GetTop(groupItem) + yPos);
                    }
                }
            }
        }

        /// <summary>
        /// Aligns left edges to the anchor's Canvas.Left by shifting each item's move group
        /// horizontally.
        /// </summary>
        private void OnAlignLefts(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            if (selectedItems.Count() > 1)
            {
                double left = Canvas.GetLeft(selectedItems.First());

                foreach (BlockElement designerItem in selectedItems)
                {
                    double xPos = left - Canvas.GetLeft(designerItem);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetLeft(groupItem, Canvas.GetLeft(groupItem) + xPos);
                    }
                }
            }
        }
        /// <summary>
        /// Aligns horizontal centers using Left plus half of the set Width, in the same way the
        /// vertical-center handler uses Height.
        /// </summary>
        private void OnAlignHorizontalCenters(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            if (selectedItems.Count() > 1)
            {
                double middle = Canvas.GetLeft(selectedItems.First()) + selectedItems.First().Width / 2;

                foreach (BlockElement designerItem in selectedItems)
                {
                    double xPos = middle - (Canvas.GetLeft(designerItem) + designerItem.Width / 2);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetLeft(groupItem, Canvas.GetLeft(groupItem) + xPos);
                    }
                }
            }
        }

        /// <summary>
        /// Aligns right edges computed as Left plus Width. An anchor at 10 with Width 90 gives 100,
        /// and an item at 40 with Width 30 ends at 70, so its group moves right by 30.
        /// </summary>
        private void OnAlignRights(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible);
            if (selectedItems.Count() > 1)
            {
                double right = Canvas.GetLeft(selectedItems.First()) + selectedItems.First().Width;

                foreach (BlockElement designerItem in selectedItems)
                {
                    double xPos = right - (Canvas.GetLeft(designerItem) + designerItem.Width);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetLeft(groupItem, Canvas.GetLeft(groupItem) + xPos);
                    }
                }
            }
        }

        /// <summary>
        /// Spreads visible selected blocks left to right with equal gaps, keeping the leftmost
        /// block in place. The sort captures each Left before any move. OrderBy buffers its input
        /// when a loop begins, so moves made inside the final loop do not reorder it.
        /// </summary>
        private void OnDistributeHorizontally(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible)
                .Select(item => new { DesignerItem = item, Left = Canvas.GetLeft(item) })
                .OrderBy(item => item.Left)
                .Select(item => item.DesignerItem);
            if (selectedItems.Count() > 1)
            {
                // Start values chosen so the first item always replaces them.
                double minLeft = double.MaxValue;
                double maxRight = double.MinValue;
                double totalWidth = 0;

                foreach (var item in selectedItems)
                {
                    minLeft = Math.Min(minLeft, Canvas.GetLeft(item));
                    maxRight = Math.Max(maxRight, Canvas.GetLeft(item) + item.Width);
                    totalWidth += item.Width;
                }

                // The free space left after the widths is split over n-1 gaps. For lefts 0, 30 and
                // 100 with Width 20 each: minLeft 0, maxRight 120, totalWidth 60, spacing 30, so
                // the blocks land at 0, 50 and 100. Overlapping blocks give a negative gap, which
                // is clamped to 0 so they are packed edge to edge.
                double spacing = Math.Max(0, (maxRight - minLeft - totalWidth) / (selectedItems.Count() - 1));
                // The leftmost block is the starting point, so its own shift is zero.
                double offset = Canvas.GetLeft(selectedItems.First());
                foreach (BlockElement designerItem in selectedItems)
                {
                    double xPos = offset - Canvas.GetLeft(designerItem);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetLeft(groupItem, Canvas.GetLeft(groupItem) + xPos);
                    }

                    // The next block starts after this one's width plus the common gap.
                    offset = offset + designerItem.Width + spacing;
                }
            }
        }
        /// <summary>
        /// Always enabled; the distribute handlers themselves require at least two visible blocks.
        /// </summary>
        private void OnCanDistribute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Vertical counterpart of horizontal distribution. For tops 0, 10 and 90 with Height 10
        /// each: minTop 0, maxBottom 100, totalHeight 30, spacing 35, so the blocks land at 0, 45
        /// and 90.
        /// </summary>
        private void OnDistributeVertically(object sender, ExecutedRoutedEventArgs e)
        {
            ExportPositionState();
            var selectedItems = GetModelManager().GetSelectedItems().OfType<BlockElement>().Where(active => active.IsVisible)
                .Select(item => new { DesignerItem = item, Top = Canvas.GetTop(item) })
                .OrderBy(item => item.Top)
                .Select(item => item.DesignerItem);
            if (selectedItems.Count() > 1)
            {
                double minTop = double.MaxValue;
                double maxBottom = double.MinValue;
                double totalHeight = 0;

                foreach (var item in selectedItems)
                {
                    minTop = Math.Min(minTop, Canvas.GetTop(item));
                    maxBottom = Math.Max(maxBottom, Canvas.GetTop(item) + item.Height);
                    totalHeight += item.Height;
                }

                double spacing = Math.Max(0, (maxBottom - minTop - totalHeight) / (selectedItems.Count() - 1));
                double offset = Canvas.GetTop(selectedItems.First());
                foreach (BlockElement designerItem in selectedItems)
                {
                    double yPos = offset - Canvas.GetTop(designerItem);

                    foreach (BlockElement groupItem in GetModelManager().GetMoveGroup(designerItem))
                    {
                        Canvas.SetTop(groupItem, Canvas.GetTop(groupItem) + yPos);
                    }

                    // Advances past this block's height plus the common gap before the next block
                    // is placed.
                    offset = offset + designerItem.Height + spacing;
                }
            }
        }
        #endregion

        /// <summary>
        /// Hands the layout commit to the model manager; nothing is recorded here first.
        /// </summary>
        private void OnCommitLayout(object sender, ExecutedRoutedEventArgs e)
        {
            GetModelManager().CommitLayout();
        }

        /// <summary>
        /// Ends the current interaction and enables the child controls again
        /// </summary>
        public void EndInteraction()
        {
            // The mode is reset before the cursor and drawing state are restored, and the child
            // controls are re-enabled last.
            GetModelManager().ResetMode();

            Cursor = Cursors.Arrow;
            // Restore drawings
            ResetDrawingState();

            try
            {
                // Only children that are Controls are re-enabled, and other UIElements are left as
                // they are. An exception ends the loop without being reported, so any children
                // after it stay as they were.
                foreach (var child in Children)
                {
                    if (child is Control control) control.IsEnabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves the elements one step to the left
        /// </summary>
        /// <param name="sender">Element issuing the command</param>
        /// <param name="e">Event</param>
        private void OnNudgeLeft(object sender, ExecutedRoutedEventArgs e)
        {
            // The configured nudge step is negated to move left along the x axis only.
            MoveAllElements((AppEnvironment2.Instance().GetNudgeStep() * -1), 0);
        }

        /// <summary>
        /// Moves the elements one step to the left
        /// </summary>
        public void NudgeLeft()
        {
            // Lets code outside the command system make the same leftward move.
            MoveAllElements((AppEnvironment2.Instance().GetNudgeStep() * -1), 0);
        }

        /// <summary>
        /// Moves the elements one step to the right
        /// </summary>
        /// <param name="sender">Element issuing the command</param>
        /// <param name="e">Event</param>
        private void OnNudgeRight(object sender, ExecutedRoutedEventArgs e)
        {
            // Moves right by one configured step; y is unchanged.
            MoveAllElements(AppEnvironment2.Instance().GetNudgeStep(), 0);
            // Marking the routed command as handled stops it from routing further.
            e.Handled = true;
        }

        /// <summary>
        /// Moves the elements one step to the right
        /// </summary>
        public void NudgeRight()
        {
            // Lets code outside the command system make the same rightward move.
            MoveAllElements(AppEnvironment2.Instance().GetNudgeStep(), 0);
        }

        /// <summary>
        /// Moves the elements one step down
        /// </summary>
        /// <param name="sender">Element issuing the command</param>
        /// <param name="e">Event</param>
        private void OnNudgeDown(object sender, ExecutedRoutedEventArgs e)
        {
            // A positive y step moves down, since canvas y grows downward.
            MoveAllElements(0, AppEnvironment2.Instance().GetNudgeStep());
            e.Handled = true;
        }

        /// <summary>
        /// Moves the elements one step down
        /// </summary>
        public void NudgeDown()
        {
            // Lets code outside the command system make the same downward move.
            MoveAllElements(0, AppEnvironment2.Instance().GetNudgeStep());
        }

        /// <summary>
        /// Moves the elements one step up
        /// </summary>
        /// <param name="sender">Element issuing the command</param>
        /// <param name="e">Event</param>
        private void OnNudgeUp(object sender, ExecutedRoutedEventArgs e)
        {
            // The step is negated to move up along the y axis.
            MoveAllElements(0, (AppEnvironment2.Instance().GetNudgeStep() * -1));
            e.Handled = true;
        }

        /// <summary>
        /// Moves the elements one step up
        /// </summary>
        public void NudgeUp()
        {
            // Lets code outside the command system make the same upward move.
            MoveAllElements(0, (AppEnvironment2.Instance().GetNudgeStep() * -1));
        }
    }
}
