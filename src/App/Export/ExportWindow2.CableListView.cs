/*
 * Builds a cable list for the tree node selected in the export window and shows it in a modal
 * dialog. The node's GUID gives a project-folder path for both LoadItems and LoadCables. Equipment
 * under qualifying child groups is stamped with its group's data. Each cable that touches that
 * equipment then copies the equipment fields. Any exception ends in a message box, and the mouse
 * cursor is reset either way.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Click handler; the result is the grouped cable list passed to CableListWindow, ordered
		/// by sorted equipment and then by SortItems within each equipment's cables.
		/// </summary>
		private void ExportSelection(object sender, RoutedEventArgs e)
		{
			try
			{
				// With no DocumentTreeItem selected, the cast gives null and the next line throws,
				// which lands in the catch below.
				DocumentTreeItem selectedItem = this.ItemTree.SelectedItem as DocumentTreeItem;
				this.LoadItems(AppSession.Instance().GetProjectFolder() + Resources.sj(1641615171) + selectedItem.GuidItem.ToString() + Resources.sj(1641615227));
				List<ExcelExport_Betriebsmittel> equipmentList = new List<ExcelExport_Betriebsmittel>();
				List<ExcelExport_Kabel> cableList = new List<ExcelExport_Kabel>();
				foreach (DocumentTreeItem node in selectedItem.Items)
				{
					// Only children whose FunktionItem equals this resource string count as
					// groups; other children add no equipment.
					if (node.FunktionItem == Resources.sj(1641613312))
					{
						List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
						foreach (object obj2 in node.Items)
						{
							DocumentTreeItem child = (DocumentTreeItem)obj2;
							// Equipment is matched to grandchildren by BmkItem, so every equipment
							// row sharing that BmkItem is taken.
							list.AddRange(this.equipmentItems.FindAll((ExcelExport_Betriebsmittel p) => p.BmkItem == child.BmkItem));
						}
						foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel p2 in list)
						{
							// The group's identifier, description and Gewerk are written onto the
							// equipment here, because the cable passes read them back from each
							// equipment item.
							p2.Anlage = node.BmkItem;
							p2.AnlageBeschreibung = node.BeschreibungItem;
							p2.Gewerk = node.AnlageGewerk;
						}
						equipmentList.AddRange(list);
					}
				}
				this.LoadCables(AppSession.Instance().GetProjectFolder() + Resources.sj(1641615171) + selectedItem.GuidItem.ToString() + Resources.sj(1641615227));
				foreach (ExcelExport_Betriebsmittel eExcelExport_Betriebsmittel2 in equipmentList)
				{
					ExcelExport_Betriebsmittel eb = eExcelExport_Betriebsmittel2;
					List<ExcelExport_Kabel> list2 = new List<ExcelExport_Kabel>();
					// A cable matches if either end, K1 or K2, names this equipment, so a cable
					// between two listed items is added once for each and its fields end up with
					// the later item's values.
					list2.AddRange(this.cableRows.FindAll((ExcelExport_Kabel p) => p.K1 == eb.BmkItem ||p.K2 ==eb.BmkItem));
					foreach (ExcelExport_Kabel kabel in list2)
					{
						// The resolver chooses between the equipment's Anlage and its L_Anlage;
						// the description choice uses the same pair plus both descriptions.
						kabel.Anlage = this.anlageResolver.SelectValue(eb.Anlage, eb.L_Anlage);
						kabel.AnlageBeschreibung = this.anlageResolver.SelectAlternate(eb.Anlage, eb.L_Anlage, eb.AnlageBeschreibung, eb.L_Anlagenbeschreibung);
						kabel.Gewerk = eb.Gewerk;
						kabel.Betriebsmittel_Vorzeichen = eb.Vorzeichen;
						kabel.Betriebsmittel_Zähler = eb.Zähler;
						kabel.Betriebsmittel_Funktionstext = eb.Funktionstext;
						kabel.Betriebsmittel_Graviertext = eb.Graviertext;
						kabel.Betriebsmittel_Montageort = eb.Montageort;
						kabel.Betriebsmittel_TechnischeAngabe = eb.TechnischeAngabe;
						// Sonstiges is rendered from the fields assigned just above, so it must
						// stay after them.
						kabel.Sonstiges = this.anlageResolver.RenderTokens(
							selectedItem.VorBmkItem,
							selectedItem.BmkItem,
							kabel.Anlage,
							kabel.Gewerk,
							kabel.Betriebsmittel_Vorzeichen,kabel.Betriebsmittel_Zähler,kabel.Betriebsmittel_Funktionstext,kabel.Betriebsmittel_TechnischeAngabe,kabel.Betriebsmittel_Graviertext,kabel.Betriebsmittel_Montageort
						);
					}
					cableList.AddRange(list2);
				}
				// After sorting, cableList holds the first pass in sorted order, and the second
				// pass below builds the grouped list that replaces it.
				cableList = this.SortItems(cableList);
				equipmentList = this.SortArticles(equipmentList);
				List<ExcelExport_Kabel> groupCables = new List<ExcelExport_Kabel>();
				foreach (ExcelExport_Betriebsmittel eExcelExport_Betriebsmittel in equipmentList)
				{
					ExcelExport_Betriebsmittel eb = eExcelExport_Betriebsmittel;
					List<ExcelExport_Kabel> list3 = new List<ExcelExport_Kabel>();
					// The equipment is now sorted, so this pass assigns the same cables again in
					// the new order. It adds each item's cables as its own sorted group, and
					// these groups form the final cableList.
					list3.AddRange(this.cableRows.FindAll((ExcelExport_Kabel p) => p.K1 == eb.BmkItem||p.K2==eb.BmkItem));
					foreach (DiagramDesigner.Klassen.ExcelExport_Kabel kabel2 in list3)
					{
						kabel2.Anlage = this.anlageResolver.SelectValue(eb.Anlage, eb.L_Anlage);
						kabel2.AnlageBeschreibung = this.anlageResolver.SelectAlternate(eb.Anlage, eb.L_Anlage, eb.AnlageBeschreibung, eb.L_Anlagenbeschreibung);
						kabel2.Gewerk = eb.Gewerk;
						kabel2.Betriebsmittel_Vorzeichen = eb.Vorzeichen;
						kabel2.Betriebsmittel_Zähler = eb.Zähler;
						kabel2.Betriebsmittel_Funktionstext = eb.Funktionstext;
						kabel2.Betriebsmittel_Graviertext = eb.Graviertext;
						kabel2.Betriebsmittel_Montageort = eb.Montageort;
						kabel2.Betriebsmittel_TechnischeAngabe = eb.TechnischeAngabe;
						kabel2.Sonstiges = this.anlageResolver.RenderTokens(
							selectedItem.VorBmkItem,
							selectedItem.BmkItem,
							kabel2.Anlage,
							kabel2.Gewerk,
							kabel2.Betriebsmittel_Vorzeichen,kabel2.Betriebsmittel_Zähler,kabel2.Betriebsmittel_Funktionstext,kabel2.Betriebsmittel_TechnischeAngabe,kabel2.Betriebsmittel_Graviertext,kabel2.Betriebsmittel_Montageort
						);
					}
					// Each equipment's cables are sorted on their own before being appended, which
					// keeps the groups in equipment order.
					list3 = this.SortItems(list3);
					groupCables.AddRange(list3);
				}
				cableList = groupCables;
				// The cursor is cleared before the modal dialog opens, so the dialog does not
				// inherit a busy cursor.
				Mouse.OverrideCursor = null;
				CableListWindow cableWindow = new CableListWindow(ref cableList);
				cableWindow.ShowDialog();
			}
			catch (Exception ex)
			{
				// The stack trace is shown as the body and the exception message as the title.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
	}
}
