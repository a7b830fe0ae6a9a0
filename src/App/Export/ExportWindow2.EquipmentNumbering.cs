/*
 * Button handlers of the export window that load cable, article and equipment rows from a
 * per-document database, then either show them in a dialog or renumber them and write them back.
 * Each handler builds the database path from the project folder and the Guid of the item selected
 * in ItemTree. It then calls loaders that fill shared fields such as cableRows, articleRows,
 * articles2 and equipmentItems. Children of the selected item that carry a fixed FunktionItem tag
 * are treated as plants, and the Guids of their child pages are matched against each row's
 * SeitenID. Article lists are merged and passed through SortArticles before display. The two
 * numbering handlers delete the stored equipment rows and insert the renumbered list.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;
using DiagramDesigner.Klassen;
using OfficeOpenXml;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{




		/// <summary>
		/// Shows only cables whose KabelKennzeichen contains '+' or '=', after tagging each cable
		/// with the data of the plant its page belongs to. Any exception, for example from having
		/// no tree selection, ends in the empty catch, so neither a dialog nor a message appears.
		/// </summary>
		private void OnCableSelectionClick(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem selectedTreeViewItem = ItemTree.SelectedItem as DocumentTreeItem;
				List<ExcelExport_Kabel> tableKabel = new List<ExcelExport_Kabel>();
				// Fills cableRows from the selected document's database; the loop below changes
				// those same row objects, which are then handed to the dialog.
				LoadCables(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				foreach (DocumentTreeItem treeViewItem in selectedTreeViewItem.Items)
				{
					// A cable whose SeitenID equals the Guid of one of this plant's pages gets the
					// plant's name, description and Gewerk. Cables on no such page keep the Anlage
					// values the loader gave them.
					if (treeViewItem.FunktionItem == StringTable.sj(1641613312))
					{
						foreach (DocumentTreeItem treeViewItem2 in treeViewItem.Items)
						{
							foreach (ExcelExport_Kabel current in this.cableRows)
							{
								if (treeViewItem2.GuidItem.ToString() == current.SeitenID)
								{
									current.Anlage = treeViewItem.NameItem;
									current.AnlageBeschreibung = treeViewItem.BeschreibungItem;
									current.Gewerk = treeViewItem.AnlageGewerk;
								}
							}
						}
					}
				}
				// Split returns more than one part only when the separator occurs, so this keeps
				// identifiers containing at least one '+' or '='. For example "=A1+W3" is kept and
				// "W3" is dropped.
				tableKabel.AddRange(from ec in this.cableRows
									where ec.KabelKennzeichen.Split(new char[]
										{
											'+'
									}).Length > 1 || ec.KabelKennzeichen.Split(new char[]
										{
											'='
									}).Length > 1
									select ec);
				tableKabel = this.SortArticles(tableKabel);
				// The wait cursor is cleared before the modal dialog opens, so it does not stay up
				// while the user works in the dialog. The reset after the catch covers the
				// exception path.
				Mouse.OverrideCursor = null;
				CableSummaryWindow cableSummaryWindow = new CableSummaryWindow(ref tableKabel);
				cableSummaryWindow.ShowDialog();
			}
			catch
			{
			}
			Mouse.OverrideCursor = null;
		}
		/// <summary>
		/// Same loading and plant tagging as OnCableSelectionClick, but every cable row goes to the
		/// review dialog without the identifier filter.
		/// </summary>
		private void OnCableReviewClick(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem selectedTreeViewItem = ItemTree.SelectedItem as DocumentTreeItem;
				List<ExcelExport_Kabel> tableKabel = new List<ExcelExport_Kabel>();
				LoadCables(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				foreach (DocumentTreeItem treeViewItem in selectedTreeViewItem.Items)
				{
					if (treeViewItem.FunktionItem == StringTable.sj(1641613312))
					{
						foreach (DocumentTreeItem treeViewItem2 in treeViewItem.Items)
						{
							foreach (ExcelExport_Kabel current in this.cableRows)
							{
								if (treeViewItem2.GuidItem.ToString() == current.SeitenID)
								{
									current.Anlage = treeViewItem.NameItem;
									current.AnlageBeschreibung = treeViewItem.BeschreibungItem;
									current.Gewerk = treeViewItem.AnlageGewerk;
								}
							}
						}
					}
				}
				tableKabel.AddRange(from ec in this.cableRows
									select ec);
				tableKabel = this.SortArticles(tableKabel);
				Mouse.OverrideCursor = null;
				CableReviewDialog cableReviewDialog = new CableReviewDialog(ref tableKabel);
				cableReviewDialog.ShowDialog();
			}
			catch
			{
			}
			Mouse.OverrideCursor = null;
		}
		/// <summary>
		/// Orders rows first by the key SplitArea yields and then by SplitProductGroup, each
		/// compared through SequenceComparer. OrderBy and ThenBy are stable, so rows with equal
		/// keys keep their input order. A new list is returned, and the caller's list keeps its
		/// order.
		/// </summary>
		public List<ExcelExport_Artikel> SortArticles(List<ExcelExport_Artikel> tableArtikel)
		{
			ArticleSortKeys sortKeys = new ArticleSortKeys();
			sortKeys.Selector = DelegateCache.ToSelectionObject;
			tableArtikel = tableArtikel.OrderBy(sortKeys.SplitArea, new SequenceComparer<object>()).ThenBy(sortKeys.SplitProductGroup, new SequenceComparer<object>()).ToList<ExcelExport_Artikel>();
			return tableArtikel;
		}
		private void OnArticleListClick(object sender, RoutedEventArgs e)
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem selectedTreeViewItem = ItemTree.SelectedItem as DocumentTreeItem;
				// All five loaders read the same database path built from the selected item's
				// Guid. Only articleRows and articles2 feed the list below; the other loaders fill state
				// used elsewhere, such as by CalculateTotal.
				LoadArticles(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				LoadArticles2(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				LoadCables(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				LoadDatapoints(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Artikel> list = new List<ExcelExport_Artikel>();
				list.AddRange(this.articleRows);
				list.AddRange(this.articles2);
				// Rows with a non-empty Funktion and Schein set have their Menge replaced by the
				// total that CalculateTotal computes for that Funktion, from the state the loaders
				// above filled. A null Funktion throws here and ends in the error message box.
				foreach (ExcelExport_Artikel current in list)
				{
					if (current.Funktion.Length > 0 && current.Schein)
					{
						current.Menge = this.CalculateTotal(current.Funktion);
					}
				}
				List<ExcelExport_Artikel> table = new List<ExcelExport_Artikel>();
				using (List<ExcelExport_Artikel>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ExcelExport_Artikel ea = enumerator.Current;
						// Each row is looked up among the copies already in table by Funktion,
						// Positionsart, Produktgruppe, Bezeichnung and Gewerk. A hit adds the
						// row's quantity to that copy instead of adding a new row.
						if (table.Exists((ExcelExport_Artikel on) => on.Funktion == ea.Funktion && on.Positionsart == ea.Positionsart && on.Produktgruppe == ea.Produktgruppe && on.Bezeichnung == ea.Bezeichnung && on.Gewerk == ea.Gewerk))
						{
							string value = table.First((ExcelExport_Artikel o1) => o1.Funktion == ea.Funktion && o1.Positionsart == ea.Positionsart && o1.Produktgruppe == ea.Produktgruppe && o1.Bezeichnung == ea.Bezeichnung && o1.Gewerk == ea.Gewerk).Menge;
							string param = ea.Menge;
							// An unparsable stored Menge counts as 0, and an unparsable incoming
							// Menge leaves the stored value unchanged. For example, stored "2" and
							// incoming "3" become "5", while stored "x" and incoming "3" become
							// "3".
							double num;
							double.TryParse(value, out num);
							double num2;
							if (double.TryParse(param, out num2))
							{
								table.First((ExcelExport_Artikel o) => o.Funktion == ea.Funktion && o.Positionsart == ea.Positionsart && o.Produktgruppe == ea.Produktgruppe && o.Bezeichnung == ea.Bezeichnung && o.Gewerk == ea.Gewerk).Menge = (num + num2).ToString();
							}
						}
						else
						{
							// The first row of a group is added as a new copy, so the summing
							// above changes the copy and not the loaded rows. The copy leaves its
							// page, article, Anlage, Gewerk and Betriebsmittel fields empty.
							table.Add(new ExcelExport_Artikel
							{
								SeitenID = string.Empty,
								ArtikelID = string.Empty,
								Produktgruppe = ea.Produktgruppe,
								Bezeichnung = ea.Bezeichnung,
								Beschreibung = ea.Beschreibung,
								Menge = ea.Menge,
								Einheit = ea.Einheit,
								EP = ea.EP,
								Hersteller = ea.Hersteller,
								HerstellerKurz = ea.HerstellerKurz,
								Lieferant = ea.Lieferant,
								Bestellnummer = ea.Bestellnummer,
								EAN = ea.EAN,
								Datenblatt = ea.Datenblatt,
								Bauseits = ea.Bauseits,
								Spannung = ea.Spannung,
								Strom = ea.Strom,
								Leistung = ea.Leistung,
								Bemerkung = ea.Bemerkung,
								Sonstiges = ea.Sonstiges,
								Bereich = ea.Bereich,
								Positionsart = ea.Positionsart,
								LvKurz = ea.LvKurz,
								LvLang = ea.LvLang,
								Datei1Funktion = ea.Datei1Funktion,
								Datei1Pfad = ea.Datei1Pfad,
								Datei2Funktion = ea.Datei2Funktion,
								Datei2Pfad = ea.Datei2Pfad,
								Datei3Funktion = ea.Datei3Funktion,
								Datei3Pfad = ea.Datei3Pfad,
								Datei4Funktion = ea.Datei4Funktion,
								Datei4Pfad = ea.Datei4Pfad,
								Funktion = ea.Funktion,
								Schein = ea.Schein,
								ZF1 = ea.ZF1,
								ZF2 = ea.ZF2,
								FX1 = ea.FX1,
								FX2 = ea.FX2,
								FX3 = ea.FX3,
								FX4 = ea.FX4,
								FX5 = ea.FX5,
								FX6 = ea.FX6,
								FX7 = ea.FX7,
								FX8 = ea.FX8,
								FX9 = ea.FX9,
								FX10 = ea.FX10,
								FX11 = ea.FX11,
								FX12 = ea.FX12,
								FX13 = ea.FX13,
								FX14 = ea.FX14,
								FX15 = ea.FX15,
								Anlage = string.Empty,
								AnlageBeschreibung = string.Empty,
								Gewerk = string.Empty,
								Betriebsmittel_Vorzeichen = string.Empty,
								Betriebsmittel_Zähler = string.Empty,
								Betriebsmittel_Funktionstext = string.Empty,
								Betriebsmittel_Graviertext = string.Empty,
								Betriebsmittel_Montageort = string.Empty,
								Betriebsmittel_TechnischeAngabe = string.Empty
							});
						}
					}
				}
				foreach (ExcelExport_Artikel current2 in table)
				{
					// Empty Positionsart, Bereich and Produktgruppe values are replaced by one
					// shared fallback text before sorting and display.
					if (current2.Positionsart == string.Empty)
					{
						current2.Positionsart = StringTable.sj(1641664776);
					}
					if (current2.Bereich == string.Empty)
					{
						current2.Bereich = StringTable.sj(1641664776);
					}
					if (current2.Produktgruppe == string.Empty)
					{
						current2.Produktgruppe = StringTable.sj(1641664776);
					}
				}
				table = this.SortArticles(table);
				Mouse.OverrideCursor = null;
				ExcelExportWindow excelExportWindow = new ExcelExportWindow(ref table);
				excelExportWindow.ShowDialog();
			}
			catch (Exception ex)
			{
				// Shows both the stack trace and the message; the cursor reset below runs
				// afterwards in either case.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
		/// <summary>
		/// Builds a numeric format string from a fixed prefix followed by digits and formats
		/// counter with it. digits is whatever text the numbering dialog returned.
		/// </summary>
		private static string FormatCounter(int counter, string digits)
		{
			int num = counter;
			string format = StringTable.sj(1641614540) + digits.ToString();
			return num.ToString(format);
		}
		/// <summary>
		/// Renumbers equipment from 1 within each plant, counting separately for each combination
		/// of L_Anlage and Vorzeichen, and then rewrites the document's equipment rows. Cancelling
		/// the confirmation returns before anything changes. The diagram reset and the clearing of
		/// the search text happen before the number dialog opens.
		/// </summary>
		private void OnEquipmentNumberingClick(object sender, RoutedEventArgs e)
		{
			Style resource = new Style();
			resource.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
			resource.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
			resource.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
			resource.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
			resource.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, new BrushConverter().ConvertFrom(StringTable.sj(1641623088)) as SolidColorBrush));
			if (MessageBox.Show(StringTable.sj(1641664769), StringTable.sj(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, resource) == MessageBoxResult.Cancel)
			{
				return;
			}
			this.Canvas.ResetDiagram();
			this.SearchText = string.Empty;
			EditItemData itemData = new EditItemData();
			itemData.Name = StringTable.sj(1641621515);
			itemData.Beschreibung = string.Empty;
			itemData.BMK = string.Empty;
			itemData.SetControlType(string.Empty);
			// The dialog edits itemData through the reference. Name starts as a default and
			// afterwards holds the format digits, which are read however the dialog was closed.
			NumericInputWindow itemEditDialog = new NumericInputWindow(ref itemData);
			itemEditDialog.ShowDialog();
			string name = itemData.Name;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem selectedTreeViewItem = this.ItemTree.SelectedItem as DocumentTreeItem;
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
				foreach (DocumentTreeItem treeViewItem in selectedTreeViewItem.Items)
				{
					if (treeViewItem.FunktionItem == StringTable.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list2 = new List<ExcelExport_Betriebsmittel>();
						List<string> list3 = new List<string>();
						foreach (DocumentTreeItem treeViewItem2 in treeViewItem.Items)
						{
							// Collects the equipment items whose SeitenID matches a page of this
							// plant, in page order and then in equipmentItems order; that order
							// decides which item gets which number.
							list2.AddRange(this.equipmentItems.FindAll((ExcelExport_Betriebsmittel o1) => o1.SeitenID == treeViewItem2.GuidItem.ToString()));
						}
						foreach (ExcelExport_Betriebsmittel current in list2)
						{
							// Group keys are L_Anlage and Vorzeichen joined without a separator,
							// kept in the order they are first seen.
							if (!list3.Contains(current.L_Anlage + current.Vorzeichen))
							{
								list3.Add(current.L_Anlage + current.Vorzeichen);
							}
						}
						foreach (string current2 in list3)
						{
							// The counter restarts at 0 for each key in each plant. For example,
							// items keyed A1K, A1K and A1Q get 1, 2 and 1.
							int num = 0;
							using (List<ExcelExport_Betriebsmittel>.Enumerator enumerator3 = list2.FindAll((ExcelExport_Betriebsmittel o1) => o1.L_Anlage + o1.Vorzeichen == current2).GetEnumerator())
							{
								while (enumerator3.MoveNext())
								{
									ExcelExport_Betriebsmittel current3 = enumerator3.Current;
									num++;
									current3.Zähler = FormatCounter(num, name);
								}
							}
						}
						list.AddRange(list2);
					}
				}
				// Loaded items that are not on a plant page are added unchanged, since all items in
				// the database are deleted and only this list is inserted back.
				list.AddRange(this.equipmentItems.FindAll((ExcelExport_Betriebsmittel o1) => !list.Contains(o1)));
				DeleteAllItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227), list);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
		/// <summary>
		/// Numbers only items whose Zähler still equals a fixed marker text, continuing after the
		/// highest counter already present in the same L_Anlage and Vorzeichen group; other items
		/// keep their counters. The confirmation, the number dialog and the final delete and insert
		/// work as in OnEquipmentNumberingClick.
		/// </summary>
		private void OnEquipmentContinueNumberingClick(object sender, RoutedEventArgs e)
		{
			Style resource = new Style();
			resource.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, StringTable.sj(1641623064)));
			resource.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, StringTable.sj(1641623057)));
			resource.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
			resource.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.sj(1641623041))));
			resource.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, new BrushConverter().ConvertFrom(StringTable.sj(1641623088)) as SolidColorBrush));
			if (MessageBox.Show(StringTable.sj(1641664769), StringTable.sj(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, resource) == MessageBoxResult.Cancel)
			{
				return;
			}
			this.Canvas.ResetDiagram();
			this.SearchText = string.Empty;
			EditItemData itemData = new EditItemData();
			itemData.Name = StringTable.sj(1641621515);
			itemData.Beschreibung = string.Empty;
			itemData.BMK = string.Empty;
			itemData.SetControlType(string.Empty);
			NumericInputWindow itemEditDialog = new NumericInputWindow(ref itemData);
			itemEditDialog.ShowDialog();
			string name = itemData.Name;
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				DocumentTreeItem selectedTreeViewItem = this.ItemTree.SelectedItem as DocumentTreeItem;
				LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
				foreach (DocumentTreeItem treeViewItem in selectedTreeViewItem.Items)
				{
					if (treeViewItem.FunktionItem == StringTable.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list2 = new List<ExcelExport_Betriebsmittel>();
						List<string> list3 = new List<string>();
						foreach (DocumentTreeItem treeViewItem2 in treeViewItem.Items)
						{
							list2.AddRange(this.equipmentItems.FindAll((ExcelExport_Betriebsmittel o1) => o1.SeitenID == treeViewItem2.GuidItem.ToString()));
						}
						foreach (ExcelExport_Betriebsmittel current in list2)
						{
							if (!list3.Contains(current.L_Anlage + current.Vorzeichen))
							{
								list3.Add(current.L_Anlage + current.Vorzeichen);
							}
						}
						using (List<string>.Enumerator enumerator3 = list3.GetEnumerator())
						{
							while (enumerator3.MoveNext())
							{
								string gefertigt = enumerator3.Current;
								int num = 0;
								int num2 = 0;
								// Finds the highest existing counter by parsing every Zähler in
								// the group. Counters that do not parse count as 0, so a group
								// with no numeric counter continues from 0.
								foreach (ExcelExport_Betriebsmittel current2 in list2.FindAll((ExcelExport_Betriebsmittel o1) => o1.L_Anlage + o1.Vorzeichen == gefertigt))
								{
									int val;
									int.TryParse(current2.Zähler, out val);
									num2 = Math.Max(num2, val);
								}
								foreach (ExcelExport_Betriebsmittel current3 in list2.FindAll((ExcelExport_Betriebsmittel o1) => o1.L_Anlage + o1.Vorzeichen == gefertigt))
								{
									// Marked items are numbered in list order after that maximum.
									// For example, with counters 3 and 7 already present, two
									// marked items get 8 and 9, formatted through FormatCounter.
									if (current3.Zähler == StringTable.sj(1641615105))
									{
										num++;
										current3.Zähler = FormatCounter(num + num2, name);
									}
								}
							}
						}
						list.AddRange(list2);
					}
				}
				list.AddRange(this.equipmentItems.FindAll((ExcelExport_Betriebsmittel o1) => !list.Contains(o1)));
				DeleteAllItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227));
				this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedTreeViewItem.GuidItem.ToString() + StringTable.sj(1641615227), list);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
	}
}
