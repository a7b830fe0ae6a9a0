/*
 * Shows the caller's list of DocumentItem in ItemGrid, bound directly to that list. Sorting and
 * adding rows are turned off, columns are not generated automatically, and Escape closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace App.Export
{
    public sealed partial class ItemListWindow : MahApps.Metro.Controls.MetroWindow
    {
        private System.Collections.Generic.List<DocumentItem> items = new System.Collections.Generic.List<DocumentItem>();

        public ItemListWindow(ref System.Collections.Generic.List<DocumentItem> source)
        {
            InitializeComponent();

            items = source;
            ItemGrid.ItemsSource = null;
            // Setting ItemsSource to null first makes the grid rebind even if it already held a
            // source.
            ItemGrid.ItemsSource = items;

            ItemGrid.CanUserAddRows = false;
            ItemGrid.AutoGenerateColumns = false;
            ItemGrid.CanUserSortColumns = false;
        }

        public void OnWindowClosing(object sender, CancelEventArgs e)
        {
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

    }
}
