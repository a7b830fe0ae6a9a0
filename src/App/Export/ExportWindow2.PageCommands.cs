/*
 * Handles the page actions of the export tree, where each page sits below a plant node, which sits
 * below a document node. Every handler starts from ItemTree.SelectedItem. Opening a page fills the
 * session with that page's plant and document values and then loads the canvas. Deleting a page
 * clears its table entry and removes its file and tree node. Editing and sorting change tree items
 * in place and then refresh an ancestor node. SearchText is shared state: it is set to the page
 * Guid on open and cleared on delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.WindowsAPICodePack.Dialogs;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.Controls;
using MessageBox=Xceed.Wpf.Toolkit.MessageBox;
using Microsoft.Win32;
using System.Windows.Annotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Forms= Microsoft.WindowsAPICodePack.Dialogs;
#pragma warning disable IDE1006, CS0219, CS0067, CA2211,CA1822, CS0414, CA1416, IDE1006, CA1825, CS1998, IDE0051,  IDE0060, CS8602, CS0612, CA1416
namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {


        /// <summary>
        /// Opens the page only when its FunktionItem equals one of four table strings. Any
        /// exception is caught and dropped, including the one raised when nothing is selected, so
        /// the click then does nothing.
        /// </summary>
        private void OnActionClick(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem item = ItemTree.SelectedItem as DocumentTreeItem;
            try
            {
                if(item.FunktionItem==StringTable.sj(1641657412) || item.FunktionItem == StringTable.sj(1641657457) || item.FunktionItem == StringTable.sj(1641657454) || item.FunktionItem == StringTable.sj(1641657755))
                {
                    OpenSelectedPage();
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Opens the selected page on the canvas, the way OnGenerateClick loads each sheet: the
        /// session gets the BMK values of the page's plant and document first. The page file lies
        /// in the folder of the page's grandparent, and SearchText keeps its name for the next save.
        /// </summary>
        private void OpenSelectedPage()
        {
            DocumentTreeItem page = ItemTree.SelectedItem as DocumentTreeItem;
            DocumentTreeItem plant = page.Parent as DocumentTreeItem;
            DocumentTreeItem isp = plant.Parent as DocumentTreeItem;
            // The wait cursor covers the session update and the whole diagram load, and is cleared
            // once LoadDiagram returns.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            AppSession.Instance().SetVorBmk(isp.VorBmkItem);
            AppSession.Instance().SetBmk(isp.BmkItem);
            AppSession.Instance().SetAnlageGewerk(plant.AnlageGewerk);
            AppSession.Instance().SetAnlageBmk(plant.BmkItem);
            // The canvas is cleared before the load, in the same way the delete path clears it.
            Canvas.ResetDiagram();
            // The page Guid in text form is the key handed to LoadDiagram.
            SearchText = page.GuidItem.ToString();
            Canvas.LoadDiagram(SearchText, page, plant, isp);
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        private void OnDeleteClick2(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem item = ItemTree.SelectedItem as DocumentTreeItem;
            ConfirmAndDelete(item);
        }
        /// <summary>
        /// The selected item must be a page, because its parent and grandparent are cast and used
        /// without a null check. The styled Xceed box sets custom button texts, a white caption, a
        /// font and a background brush. Choosing Cancel returns before anything changes.
        /// </summary>
        public void ConfirmAndDelete(DocumentTreeItem item)
        {
            Style style = new Style();
            style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
            style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
            style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.CaptionForegroundProperty, Brushes.White));
            style.Setters.Add(new Setter(System.Windows.Controls.Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
            style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.sj(1641623088))));
            if (MessageBox.Show(StringTable.sj(1641661104), StringTable.sj(1641621533), MessageBoxButton.OKCancel, MessageBoxImage.None, style) == MessageBoxResult.Cancel)
            {
                return;
            }
            DocumentTreeItem target = item;
            DocumentTreeItem grandParent;
            Guid guid;
            // Parent and grandparent are found before the try block, so the refresh at the end can
            // use grandParent even when deletion fails.
            DocumentTreeItem parent = target.Parent as DocumentTreeItem;
            grandParent = parent.Parent as DocumentTreeItem;
            try
            {
                guid = target.GuidItem;
                string text = guid.ToString();
                // The table entry goes first, then the page file in the grandparent Guid folder,
                // then the tree node. If one step throws, the later steps are skipped and the
                // stack trace is shown.
                ResetTable(text, AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + grandParent.GuidItem + StringTable.sj(1641615227));
                File.Delete(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + grandParent.GuidItem + StringTable.sj(1641615171) + target.GuidItem + StringTable.sj(1641615200));
                parent.Items.Remove(item);
                ItemTree.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // This runs whether or not the deletion succeeded, so the canvas no longer shows the
            // page it had loaded.
            SearchText = string.Empty;
            Canvas.ResetDiagram();
            RefreshItem(grandParent);
            ItemTree.Focus();
        }

        private void OnRefreshClick2(object sender, RoutedEventArgs e)
        {
            OpenSelectedPage();
        }

        /// <summary>
        /// The dialog gets data by ref. Its Name and Beschreibung are copied back after ShowDialog
        /// whatever the dialog result, and the description fills both BeschreibungItem and
        /// HinweisItem.
        /// </summary>
        private void OnEditClick(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem item = ItemTree.SelectedItem as DocumentTreeItem;
            DocumentTreeItem grandParent = (item.Parent as DocumentTreeItem).Parent as DocumentTreeItem;
            EditItemData data = new EditItemData();
            data.Name = item.NameItem;
            data.Beschreibung = item.BeschreibungItem;
            ItemEditorWindow2 dialog = new ItemEditorWindow2(ref data);
            dialog.ShowDialog();
            item.NameItem = data.Name;
            item.BeschreibungItem = data.Beschreibung;
            item.HinweisItem = data.Beschreibung;
            RefreshItem(grandParent);
            ItemTree.Focus();
        }

        /// <summary>
        /// Sorts the children of the selected node, not its siblings. The children are copied out,
        /// Items is cleared, and they are re-added in sorted order. The selected node's parent is
        /// refreshed afterwards.
        /// </summary>
        private void OnSortClick(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem item = ItemTree.SelectedItem as DocumentTreeItem;
            DocumentTreeItem parent = item.Parent as DocumentTreeItem;
            List<DocumentTreeItem> children = new List<DocumentTreeItem>();
            for (int index = 0; index < item.Items.Count; index++)
            {
                children.Add(item.Items[index] as DocumentTreeItem);
            }
            item.Items.Clear();
            children = SortItems(children);
            foreach (DocumentTreeItem child in children)
            {
                item.Items.Add(child);
            }
            RefreshItem(parent);
        }

        private void OnReloadClick(object sender, RoutedEventArgs e)
        {
            OpenSelectedPage();
        }

        /// <summary>
        /// The selector is created on the first call, stored in DelegateCache.ToLabelObject, and
        /// reused on later calls. Items are ordered by the sequence from SelectOrderKey, and ties
        /// fall back to SelectFunctionGroupKey. SequenceComparer compares both keys element by
        /// element. LINQ ordering is stable, so items with equal keys keep their input order. The
        /// result is a new list.
        /// </summary>
        public System.Collections.Generic.List<ExportGroup> SortItems(System.Collections.Generic.List<ExportGroup> items)
        {
            ObjectSelectorHolder holder = new ObjectSelectorHolder();
            holder.Selector = DelegateCache.ToLabelObject ?? (DelegateCache.ToLabelObject = DelegateCache.Instance.ConvertName);
            items = items.OrderBy<ExportGroup, IEnumerable<object>>(holder.SelectOrderKey, new SequenceComparer<object>()).ThenBy<ExportGroup, IEnumerable<object>>(holder.SelectFunctionGroupKey, new SequenceComparer<object>()).ToList<ExportGroup>();
            return items;
        }
    }
}
