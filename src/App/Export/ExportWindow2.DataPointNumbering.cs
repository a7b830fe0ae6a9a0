/*
 * These three button handlers rebuild the data-point records stored under the selected tree item's
 * project path. They differ only in which data points they select and how they number them. Each
 * one asks for confirmation in a styled dialog, resets the canvas and search text, and asks for a
 * name through NumericInputWindow. It then loads equipment and data points for one path and moves
 * equipment found under group nodes onto its group. Matching data points inherit that equipment's
 * fields and get counters per Vorzeichen through FormatCounter, and the path is cleared and
 * refilled with the result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Xceed.Wpf.Toolkit.Primitives;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Numbers the selected data points per equipment item, so each equipment's counters for a
		/// given Vorzeichen start again at 1.
		/// </summary>
		private void ExportGroupedEquipment(object sender, RoutedEventArgs e)
		{
			// The style is built on every call and is used only by the confirmation box below.
			Style style = new Style();
			style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
			style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
			style.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
			style.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
			style.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.sj(1641623088))));
			// Only an explicit Cancel result stops here, before the diagram or search text is
			// touched; any other result carries on.
			if (MessageBox.Show(StringTable.sj(1641664769), StringTable.sj(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, style) == MessageBoxResult.Cancel)
			{
				return;
			}
			Canvas.ResetDiagram();
			SearchText = string.Empty;
			// The preset Name is the dialog's starting value. Because l is passed by ref, the
			// dialog may replace the object, so name is read from l after ShowDialog returns,
			// however the dialog was closed.
			EditItemData l = new EditItemData();
			l.Name = StringTable.sj(1641630231);
			l.Beschreibung = string.Empty;
			l.BMK = string.Empty;
			l.SetControlType(string.Empty);
			NumericInputWindow itemEditDialog = new NumericInputWindow(ref l);
			((Window)itemEditDialog).ShowDialog();
			string name = l.Name;
			_ = l.Beschreibung;
			try
			{
				// The cursor is set inside the try but cleared after the catch, so an exception
				// does not leave the wait cursor showing.
				Mouse.OverrideCursor = Cursors.Wait;
				// If the selection is not a DocumentTreeItem, `as` yields null and the next line
				// throws, which ends in the catch below.
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				// This path expression is repeated for LoadDatapoints, ClearDatabase and
				// InsertItems, so all four calls work on the same store. The equipmentItems
				// searched below are read after this load.
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
				List<ExcelExport_Datenpunkt> list2 = new List<ExcelExport_Datenpunkt>();
				// Declared outside the equipment loop, so it collects Vorzeichen values from every
				// equipment item processed so far, not just the current one.
				List<string> list3 = new List<string>();
				foreach (DocumentTreeItem item3 in documentTreeItem.Items)
				{
					// Only direct children whose FunktionItem equals this fixed string act as
					// groups; their own children supply the equipment, and other children are
					// skipped.
					if (item3.FunktionItem == StringTable.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list4 = new List<ExcelExport_Betriebsmittel>();
						foreach (DocumentTreeItem item4 in item3.Items)
						{
							// Equipment matches a grandchild only when both Anlage and
							// AnlageBeschreibung equal that node's BmkItem and BeschreibungItem.
							list4.AddRange(equipmentItems.FindAll((ExcelExport_Betriebsmittel fv) => fv.Anlage == item4.BmkItem && fv.AnlageBeschreibung == item4.BeschreibungItem));
						}
						// Moving the equipment onto the group's plant, description and trade
						// happens before sorting, so SortItemsMultiKey sees the group values.
						foreach (ExcelExport_Betriebsmittel item5 in list4)
						{
							item5.Anlage = item3.BmkItem;
							item5.AnlageBeschreibung = item3.BeschreibungItem;
							item5.Gewerk = item3.AnlageGewerk;
						}
						// Each group is sorted on its own and appended in tree order; this order
						// fixes the data-point order and so the counters handed out below.
						list4 = SortItemsMultiKey(list4);
						list.AddRange(list4);
					}
				}
				// dataPoints2, searched below, is read after this load.
				LoadDatapoints(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				foreach (ExcelExport_Betriebsmittel item6 in list)
				{
					List<ExcelExport_Datenpunkt> list5 = new List<ExcelExport_Datenpunkt>();
					// IndexOf == 0 keeps only data points whose Funktionstext starts with one of
					// two fixed strings, and which belong to this equipment by BMK and
					// description.
					list5.AddRange(dataPoints2.FindAll((ExcelExport_Datenpunkt fv) => (fv.Funktionstext.IndexOf(StringTable.sj(1641657625)) == 0 || fv.Funktionstext.IndexOf(StringTable.sj(1641657608)) == 0) && fv.Betriebsmittel == item6.BMK && fv.Betriebsmittelbeschreibung == item6.Beschreibung));
					foreach (ExcelExport_Datenpunkt item7 in list5)
					{
						// Plant and plant description come from anlageResolver, using the
						// equipment's own and L_ values; the other Betriebsmittel_ fields are
						// copied unchanged.
						item7.Anlage = anlageResolver.SelectValue(item6.Anlage, item6.L_Anlage);
						item7.AnlageBeschreibung = anlageResolver.SelectAlternate(item6.Anlage, item6.L_Anlage, item6.AnlageBeschreibung, item6.L_Anlagenbeschreibung);
						item7.Gewerk = item6.Gewerk;
						item7.Betriebsmittel_Vorzeichen = item6.Vorzeichen;
						item7.Betriebsmittel_Zähler = item6.Zähler;
						item7.Betriebsmittel_Funktionstext = item6.Funktionstext;
						item7.Betriebsmittel_Graviertext = item6.Graviertext;
						item7.Betriebsmittel_Montageort = item6.Montageort;
						item7.Betriebsmittel_TechnischeAngabe = item6.TechnischeAngabe;
					}
					foreach (ExcelExport_Datenpunkt item8 in list5)
					{
						if (!list3.Contains(item8.Vorzeichen))
						{
							list3.Add(item8.Vorzeichen);
						}
					}
					// Prefixes from earlier equipment that have no match here find nothing.
					// Example: if this equipment has data points with Vorzeichen X, X and Y, the
					// two X ones get FormatCounter(1, name) and (2, name), and Y gets (1, name).
					foreach (string item9 in list3)
					{
						int num = 0;
						foreach (ExcelExport_Datenpunkt item10 in list5.FindAll((ExcelExport_Datenpunkt fv) => fv.Vorzeichen == item9))
						{
							num++;
							item10.Zähler = FormatCounter(num, name);
						}
					}
					list2.AddRange(list5);
				}
				// ClearDatabase runs before InsertItems on the same path, and only the data points
				// gathered in list2 are passed to the insert.
				ClearDatabase(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227), list2);
			}
			catch (Exception ex)
			{
				// The stack trace is shown as the text and the message as the caption; the
				// exception is not rethrown, so the cursor reset below still runs.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Like ExportGroupedEquipment, but it keeps existing counters and numbers only the data
		/// points whose Zähler equals a fixed marker, continuing after the highest counter already
		/// present.
		/// </summary>
		private void ExportNumberedEquipment(object sender, RoutedEventArgs e)
		{
			Style style = new Style();
			style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
			style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
			style.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
			style.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
			style.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.sj(1641623088))));
			if (MessageBox.Show(StringTable.sj(1641664769), StringTable.sj(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, style) == MessageBoxResult.Cancel)
			{
				return;
			}
			Canvas.ResetDiagram();
			SearchText = string.Empty;
			EditItemData l = new EditItemData();
			l.Name = StringTable.sj(1641630231);
			l.Beschreibung = string.Empty;
			l.BMK = string.Empty;
			l.SetControlType(string.Empty);
			NumericInputWindow itemEditDialog = new NumericInputWindow(ref l);
			((Window)itemEditDialog).ShowDialog();
			string name = l.Name;
			_ = l.Beschreibung;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
				List<ExcelExport_Datenpunkt> list2 = new List<ExcelExport_Datenpunkt>();
				List<string> list3 = new List<string>();
				foreach (DocumentTreeItem item3 in documentTreeItem.Items)
				{
					if (item3.FunktionItem == StringTable.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list4 = new List<ExcelExport_Betriebsmittel>();
						foreach (DocumentTreeItem item4 in item3.Items)
						{
							list4.AddRange(equipmentItems.FindAll((ExcelExport_Betriebsmittel fv) => fv.Anlage == item4.BmkItem && fv.AnlageBeschreibung == item4.BeschreibungItem));
						}
						foreach (ExcelExport_Betriebsmittel item5 in list4)
						{
							item5.Anlage = item3.BmkItem;
							item5.AnlageBeschreibung = item3.BeschreibungItem;
							item5.Gewerk = item3.AnlageGewerk;
						}
						list4 = SortItemsMultiKey(list4);
						list.AddRange(list4);
					}
				}
				LoadDatapoints(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				foreach (ExcelExport_Betriebsmittel item6 in list)
				{
					List<ExcelExport_Datenpunkt> list4 = new List<ExcelExport_Datenpunkt>();
					list4.AddRange(dataPoints2.FindAll((ExcelExport_Datenpunkt fv) => (fv.Funktionstext.IndexOf(StringTable.sj(1641657625)) == 0 || fv.Funktionstext.IndexOf(StringTable.sj(1641657608)) == 0) && fv.Betriebsmittel == item6.BMK && fv.Betriebsmittelbeschreibung == item6.Beschreibung));
					foreach (ExcelExport_Datenpunkt item7 in list4)
					{
						item7.Anlage = anlageResolver.SelectValue(item6.Anlage, item6.L_Anlage);
						item7.AnlageBeschreibung = anlageResolver.SelectAlternate(item6.Anlage, item6.L_Anlage, item6.AnlageBeschreibung, item6.L_Anlagenbeschreibung);
						item7.Gewerk = item6.Gewerk;
						item7.Betriebsmittel_Vorzeichen = item6.Vorzeichen;
						item7.Betriebsmittel_Zähler = item6.Zähler;
						item7.Betriebsmittel_Funktionstext = item6.Funktionstext;
						item7.Betriebsmittel_Graviertext = item6.Graviertext;
						item7.Betriebsmittel_Montageort = item6.Montageort;
						item7.Betriebsmittel_TechnischeAngabe = item6.TechnischeAngabe;
						// Here the prefix list is filled in the same loop that copies the
						// equipment fields.
						if (!list3.Contains(item7.Vorzeichen))
						{
							list3.Add(item7.Vorzeichen);
						}
					}
					foreach (string item8 in list3)
					{
						int num = 0;
						int num2 = 0;
						foreach (ExcelExport_Datenpunkt item9 in list4.FindAll((ExcelExport_Datenpunkt fv) => fv.Vorzeichen == item8))
						{
							// A Zähler that does not parse, including null, gives result 0, so it
							// never raises the maximum.
							int.TryParse(item9.Zähler, out var result);
							num2 = Math.Max(num2, result);
						}
						foreach (ExcelExport_Datenpunkt item10 in list4.FindAll((ExcelExport_Datenpunkt fv) => fv.Vorzeichen == item8))
						{
							// Example: with counters "3" and "5" and two marked data points that
							// do not parse, num2 is 5, and the marked ones get FormatCounter(6,
							// name) and then (7, name), in list order.
							if (item10.Zähler == StringTable.sj(1641615105))
							{
								num++;
								item10.Zähler = FormatCounter(num + num2, name);
							}
						}
					}
					list2.AddRange(list4);
				}
				ClearDatabase(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227), list2);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Selects data points by a single, different prefix and numbers them across all equipment
		/// together rather than per equipment item.
		/// </summary>
		private void ExportFunctionEquipment(object sender, RoutedEventArgs e)
		{
			Style style = new Style();
			style.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
			style.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
			style.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
			style.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
			style.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.sj(1641623088))));
			if (MessageBox.Show(StringTable.sj(1641664769), StringTable.sj(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, style) == MessageBoxResult.Cancel)
			{
				return;
			}
			Canvas.ResetDiagram();
			SearchText = string.Empty;
			EditItemData l = new EditItemData();
			l.Name = StringTable.sj(1641630231);
			l.Beschreibung = string.Empty;
			l.BMK = string.Empty;
			l.SetControlType(string.Empty);
			NumericInputWindow itemEditDialog = new NumericInputWindow(ref l);
			((Window)itemEditDialog).ShowDialog();
			string name = l.Name;
			_ = l.Beschreibung;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
				List<ExcelExport_Datenpunkt> list2 = new List<ExcelExport_Datenpunkt>();
				List<string> list3 = new List<string>();
				foreach (DocumentTreeItem item3 in documentTreeItem.Items)
				{
					if (item3.FunktionItem == StringTable.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list4 = new List<ExcelExport_Betriebsmittel>();
						foreach (DocumentTreeItem item4 in item3.Items)
						{
							list4.AddRange(equipmentItems.FindAll((ExcelExport_Betriebsmittel fv) => fv.Anlage == item4.BmkItem && fv.AnlageBeschreibung == item4.BeschreibungItem));
						}
						foreach (ExcelExport_Betriebsmittel item5 in list4)
						{
							item5.Anlage = item3.BmkItem;
							item5.AnlageBeschreibung = item3.BeschreibungItem;
							item5.Gewerk = item3.AnlageGewerk;
						}
						list4 = SortItemsMultiKey(list4);
						list.AddRange(list4);
					}
				}
				LoadDatapoints(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				foreach (ExcelExport_Betriebsmittel item6 in list)
				{
					List<ExcelExport_Datenpunkt> list4 = new List<ExcelExport_Datenpunkt>();
					// A single fixed prefix replaces the two used by the other handlers; the BMK
					// and description match is the same.
					list4.AddRange(dataPoints2.FindAll((ExcelExport_Datenpunkt fv) => fv.Funktionstext.IndexOf(StringTable.sj(1641657642)) == 0 && fv.Betriebsmittel == item6.BMK && fv.Betriebsmittelbeschreibung == item6.Beschreibung));
					foreach (ExcelExport_Datenpunkt item7 in list4)
					{
						item7.Anlage = anlageResolver.SelectValue(item6.Anlage, item6.L_Anlage);
						item7.AnlageBeschreibung = anlageResolver.SelectAlternate(item6.Anlage, item6.L_Anlage, item6.AnlageBeschreibung, item6.L_Anlagenbeschreibung);
						item7.Gewerk = item6.Gewerk;
						item7.Betriebsmittel_Vorzeichen = item6.Vorzeichen;
						item7.Betriebsmittel_Zähler = item6.Zähler;
						item7.Betriebsmittel_Funktionstext = item6.Funktionstext;
						item7.Betriebsmittel_Graviertext = item6.Graviertext;
						item7.Betriebsmittel_Montageort = item6.Montageort;
						item7.Betriebsmittel_TechnischeAngabe = item6.TechnischeAngabe;
					}
					list2.AddRange(list4);
				}
				// Prefixes are collected only after every equipment item has added its data
				// points, so numbering spans the whole list2.
				foreach (ExcelExport_Datenpunkt item8 in list2)
				{
					if (!list3.Contains(item8.Vorzeichen))
					{
						list3.Add(item8.Vorzeichen);
					}
				}
				// Example: if equipment A adds two data points with Vorzeichen X and equipment B
				// adds one, they get 1, 2 and 3 in list2 order, which follows the group and sort
				// order built above.
				foreach (string item9 in list3)
				{
					int num = 0;
					foreach (ExcelExport_Datenpunkt item10 in list2.FindAll((ExcelExport_Datenpunkt fv) => fv.Vorzeichen == item9))
					{
						num++;
						item10.Zähler = FormatCounter(num, name);
					}
				}
				ClearDatabase(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227));
				this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + documentTreeItem.GuidItem.ToString() + StringTable.sj(1641615227), list2);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
	}
}
