/*
 * Adds and deletes items in the window's document tree and keeps the project's per-item files in
 * step with it. Adding needs a selected item that itself has a tree-item parent. An edit dialog
 * fills in the new item's data, a template file matching the chosen control type is copied into
 * the folder named by that parent's Guid, and the new item is attached under the selection.
 * Deleting asks for confirmation, then clears each child's table entry and file from the parent's
 * folder before detaching the item. Both paths finish by refreshing the parent and refocusing the
 * tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.IO.Compression;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using System.Data.SQLite;
using System.Data;
using Newtonsoft.Json;
using System.Media;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	/// <summary>
	/// ExportWindow2.xaml 的互動邏輯
	/// </summary>
	public sealed partial class ExportWindow2 : MetroWindow
	{

		private void OnAddItemClick(object sender, RoutedEventArgs e)
		{
			// 新增控制項

			DocumentTreeItem newItem = null;
			EditItemData itemData = null;
			DocumentTreeItem parent = null;
			DocumentTreeItem selected = this.ItemTree.SelectedItem as DocumentTreeItem;
			if (selected == null)
			{
				return;
			}
			parent = selected.Parent as DocumentTreeItem;
			// A page file lies in the folder of the page's grandparent, so a top-level item (no tree-item
			// parent) has no folder for the new page and nothing is added.
			if (parent == null)
			{
				return;
			}

			newItem = new DocumentTreeItem(); // 新增控制項
			itemData = new EditItemData();
			itemData.Name = string.Empty;
			itemData.Beschreibung = string.Empty;
			itemData.BMK = string.Empty;
			itemData.ControlType(string.Empty);

			// The dialog's return value is not read, so whatever it left in itemData is used
			// however the dialog was closed.
			ItemEditWindow dialog = new ItemEditWindow(ref itemData);
			dialog.ShowDialog();

			newItem.NameItem = itemData.Name;
			newItem.BeschreibungItem = itemData.Beschreibung;
			newItem.HinweisItem = itemData.Beschreibung;
			newItem.FunktionItem = StringTable.GetString(1641657412);
			// A fresh Guid names the copied file, so each added item gets its own file in the
			// folder.
			newItem.GuidItem = Guid.NewGuid();
			newItem.LinkItem = string.Empty;
			newItem.Seite = StringTable.GetString(1641621701);
			newItem.Zähler = StringTable.GetString(1641621701);
			newItem.ImgItem = StringTable.GetString(1641657615);
			try
			{
				// Each of the four checks compares the chosen control type with one constant and
				// copies that type's template from the app directory. The target path is project
				// folder, parent Guid, new Guid and a suffix. If no check matches, no file is
				// copied but the item is still added.
				if (itemData.ControlType() == StringTable.GetString(1641656319))
				{
					File.Copy(AppEnvironment.GetCurrent().GetAppDirectory() + StringTable.GetString(1641659621), AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615171) + newItem.GuidItem + StringTable.GetString(1641615200));
				}
				if (itemData.ControlType() == StringTable.GetString(1641659398))
				{
					File.Copy(AppEnvironment.GetCurrent().GetAppDirectory() + StringTable.GetString(1641659432), AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615171) + newItem.GuidItem + StringTable.GetString(1641615200));
				}
				if (itemData.ControlType() == StringTable.GetString(1641659467))
				{
					File.Copy(AppEnvironment.GetCurrent().GetAppDirectory() + StringTable.GetString(1641659518), AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615171) + newItem.GuidItem + StringTable.GetString(1641615200));
				}
				if (itemData.ControlType() == StringTable.GetString(1641659807))
				{
					File.Copy(AppEnvironment.GetCurrent().GetAppDirectory() + StringTable.GetString(1641659780), AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615171) + newItem.GuidItem + StringTable.GetString(1641615200));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			GC.Collect();
			// The item goes under the selected node, while its file sits in the parent's folder,
			// one level above the selection.
			selected.Items.Add(newItem);

			// The refresh targets the parent, the level whose folder holds the new file.
			this.RefreshItem(parent);
			this.ItemTree.Focus();
		}

		private void OnDeleteClick(object sender, RoutedEventArgs e)
		{
			// 刪除控制項
			DocumentTreeItem selected = this.ItemTree.SelectedItem as DocumentTreeItem;
			this.DeleteItem(selected);
		}

		public void DeleteItem(DocumentTreeItem item)
		{
			if (item == null)
			{
				return;
			}

			// The style sets the confirmation box's button texts, caption colour, font and
			// background.
			Style style = new Style();
			style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.GetString(1641623064)));
			style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.GetString(1641623057)));
			style.Setters.Add(new Setter(MessageBox.CaptionForegroundProperty, Brushes.White));
			style.Setters.Add(new Setter(MessageBox.FontFamilyProperty, new FontFamily(StringTable.GetString(1641623041))));
			style.Setters.Add(new Setter(MessageBox.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.GetString(1641623088))));

			if (MessageBox.Show(StringTable.GetString(1641659815), StringTable.GetString(1641621533), MessageBoxButton.OKCancel, MessageBoxImage.None, style) == MessageBoxResult.Cancel)
			{
				return;
			}
			DocumentTreeItem parent = item.Parent as DocumentTreeItem;
			try
			{
				// Only the direct children of the removed item are cleared. Each one's table entry
				// is reset in a file under the parent's folder, then its page file is deleted.
				foreach (DocumentTreeItem child in item.Items)
				{
					this.ResetTable(child.GuidItem.ToString(), AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615227));
					// Delete failures are swallowed so that one missing file does not stop the
					// other children or the removal.
					try
					{
						File.Delete(AppEnvironment2.GetCurrent().GetProjectFolder() + StringTable.GetString(1641615171) + parent.GuidItem + StringTable.GetString(1641615171) + child.GuidItem + StringTable.GetString(1641615200));
					}
					catch
					{
					}
				}

				// Detaching happens only after all children are processed. Any exception before
				// this point skips the removal and is shown instead.
				parent.Items.Remove(item);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			// The search text is cleared before the refresh so the tree is rebuilt unfiltered.
			this.SearchText = string.Empty;

			// 重設ToC DataGrid顯示的位置設定
			this.RefreshItem(parent);
			this.ItemTree.Focus();
			// Resetting the canvas clears any diagram that was showing the deleted item.
			this.Canvas.ResetDiagram();
		}

	}
}
