/*
 * Lets the user reorder a list of DocumentTreeItem shown in ItemsGrid, either by moving the
 * selected item up or down or by sorting on four property values. Every change is made in place on
 * the list passed to the constructor, so the caller sees the new order. A plain List raises no
 * change notifications, so each handler refreshes or rebinds the grid by hand after changing the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace App.Export
{
    public sealed partial class ItemOrderWindow : MahApps.Metro.Controls.MetroWindow
    {
        private List<DocumentTreeItem> items = new List<DocumentTreeItem>();

        public ItemOrderWindow(ref List<DocumentTreeItem> source)
        {
            InitializeComponent();

            // The field now points at the caller's list, which is why the moves and the sort below
            // reorder that list and not a copy.
            items = source;
            ItemsGrid.ItemsSource = null;
            ItemsGrid.ItemsSource = items;

            ItemsGrid.CanUserAddRows = false;
            ItemsGrid.AutoGenerateColumns = false;
            ItemsGrid.CanUserSortColumns = false;
        }

        public void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
        }

        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        private void OnMoveUpClick(object sender, RoutedEventArgs e)
        {
            // With nothing selected, IndexOf usually returns -1, and the checks below then leave
            // the list as it is.
            DocumentTreeItem selected = ItemsGrid.SelectedItem as DocumentTreeItem;
            var index = items.IndexOf(selected);

            if (index > 0)
            {
                items.Remove(selected);
                // For example, index 3 is removed and reinserted at 2, which swaps it with the
                // item above; reselecting it keeps the highlight on the moved item.
                items.Insert(index - 1, selected);

                ItemsGrid.SelectedItem = selected;
            }

            // The grid still holds the same list instance, so Refresh is needed to redraw it in
            // the new order.
            ItemsGrid.Items.Refresh();
        }

        private void OnMoveDownClick(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem selected = ItemsGrid.SelectedItem as DocumentTreeItem;
            var index = items.IndexOf(selected);

            // The last item (index Count - 1) cannot move down; otherwise, after removal,
            // inserting at index + 1 places it just below its former lower neighbour.
            if (index >= 0 && index < items.Count - 1)
            {
                items.Remove(selected);
                items.Insert(index + 1, selected);
                ItemsGrid.SelectedItem = selected;
            }

            ItemsGrid.Items.Refresh();
        }

        private void OnSortClick(object sender, RoutedEventArgs e)
        {
            // SortItems returns a new list, so its contents are copied back into this field's
            // list, which stays the caller's list for later moves.
            var sorted = SortItems(items);
            items.Clear();
            items.AddRange(sorted);

            // Clearing ItemsSource first makes the grid rebind to the reordered list.
            ItemsGrid.ItemsSource = null;
            ItemsGrid.ItemsSource = items;
        }

        /// <summary>
        /// Orders by Zielleiter, then Name, Modul and Kanal, passed as one key sequence to
        /// SequenceComparer. LINQ OrderBy is stable, so items with equal keys keep their order, and
        /// a new list is returned.
        /// </summary>
        public List<DocumentTreeItem> SortItems(List<DocumentTreeItem> list)
        {
            // Reassigning the parameter leaves the list passed in unchanged; OnSortClick copies
            // the result back itself.
            list = list.OrderBy(
                d => (IEnumerable<object>)new object[]
                {
                    d.GetPropertyValue("Zielleiter"),
                    d.GetPropertyValue("Name"),
                    d.GetPropertyValue("Modul"),
                    d.GetPropertyValue("Kanal")
                },
                new SequenceComparer<object>()
                ).ToList<DocumentTreeItem>();

            return list;
        }
    }
}
