/*
 * Builds an Excel device list for the document tree item selected in ItemTree. The user picks a
 * target path, a template workbook from the program's Vorlagen folder is copied there, and EPPlus
 * fills and saves the copy. Everything happens in fixed stages inside one method. Export rows are
 * gathered for each AG child and given resolved plant values. Devices in bmItems that match those
 * rows take over the rows' fields, then get VDI tag values from the function catalog and one-hot
 * counters from their Art and Kommunikation. LoadItems is called on the item's Thumbs folder just
 * before equipmentItems is searched, and LoadEquipments just before bmItems is searched, so the
 * stages must stay in this order.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Button handler that only forwards to ExportSelectedItem. The sender and event arguments
		/// are not used.
		/// </summary>
		private void OnStepJClicked(object sender, RoutedEventArgs e)
		{
		    ExportSelectedItem();
		}

		/// <summary>
		/// Runs the whole export synchronously on the calling thread. Any exception after the
		/// selection check ends in the message box in the catch block. If the exception comes after
		/// File.Copy, the copied template stays at the chosen path.
		/// </summary>
		public void ExportSelectedItem()
		{
			try
			{
				// If nothing is selected, or the selection is not a DocumentTreeItem, the method
				// returns before any dialog opens or the cursor changes.
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				if (documentTreeItem == null)
				{
					return;
				}
				Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog commonSaveFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog();
				commonSaveFileDialog.Title = "Dokument speichern unter";
				// Both starting folders get a trailing backslash, so the dialog opens directly
				// inside the project folder.
				commonSaveFileDialog.InitialDirectory = AppEnvironment2.GetInstance().GetProjectPath() + "\\";
				commonSaveFileDialog.AddToMostRecentlyUsedList = false;
				commonSaveFileDialog.DefaultDirectory = AppEnvironment2.GetInstance().GetProjectPath() + "\\";
				commonSaveFileDialog.EnsureFileExists = false;
				commonSaveFileDialog.EnsurePathExists = true;
				commonSaveFileDialog.EnsureReadOnly = false;
				commonSaveFileDialog.EnsureValidNames = true;
				commonSaveFileDialog.ShowPlacesList = true;
				commonSaveFileDialog.DefaultExtension = ".xlsx";
				// Proposes the item's name with "_Liste" appended, so an item named "Halle1" is
				// offered as "Halle1_Liste".
				commonSaveFileDialog.DefaultFileName = documentTreeItem.NameItem + "_Liste";
				commonSaveFileDialog.AlwaysAppendDefaultExtension = false;
				// The order of the two filters matters. The switches below treat
				// SelectedFileTypeIndex 1 as the .xlsx filter and 2 as the .xlsm filter, and any
				// other index falls back to .xlsx.
				commonSaveFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Excel", ".xlsx"));
				commonSaveFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter("Excel", ".xlsm"));
				if (commonSaveFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
				{
					// The wait cursor is set only once the user has confirmed a path, and it is
					// cleared at the end of the method on both the success and the error path.
					Mouse.OverrideCursor = Cursors.Wait;
					string text = new FileInfo(commonSaveFileDialog.FileName).Name;
					// Removes only the text after the last dot. For example, "Anlage.v2.xlsx"
					// becomes "Anlage.v2", and the extension of the chosen filter is appended
					// next.
					text = text.Substring(0, text.LastIndexOf("."));
					switch (commonSaveFileDialog.SelectedFileTypeIndex)
					{
					case 1:
						text += ".xlsx";
						break;
					case 2:
						text += ".xlsm";
						break;
					default:
						text += ".xlsx";
						break;
					}
					// Rebuilds the full path in the folder the user picked, now with the extension
					// decided by the filter rather than by what was typed. "Anlage.xlsx" saved
					// with the second filter therefore becomes "Anlage.xlsm".
					text = System.IO.Path.GetDirectoryName(commonSaveFileDialog.FileName) + "\\" + text;
					// The two-argument File.Copy throws if the target exists, so an older file at
					// that path is deleted first. This is how saving over an earlier export works.
					if (File.Exists(text))
					{
						File.Delete(text);
					}
					// The template matching the chosen extension becomes the output file. Every
					// sheet and cell looked up later by name must therefore exist in that
					// template.
					switch (commonSaveFileDialog.SelectedFileTypeIndex)
					{
					case 1:
						File.Copy(AppEnvironment.GetCurrent().GetProgramPath() + "\\Vorlagen\\Vorlage.xlsx", text);
						break;
					case 2:
						File.Copy(AppEnvironment.GetCurrent().GetProgramPath() + "\\Vorlagen\\Vorlage.xlsm", text);
						break;
					default:
						File.Copy(AppEnvironment.GetCurrent().GetProgramPath() + "\\Vorlagen\\Vorlage.xlsx", text);
						break;
					}
					// Called with the selected item's Thumbs folder right before equipmentItems is
					// searched below.
					this.LoadItems(AppEnvironment2.GetInstance().GetProjectPath() + "\\" + documentTreeItem.GuidItem.ToString() + "\\Thumbs\\");
					// list collects the export rows of all AG children, and list3 collects each
					// matched device once. anzahl is shared by all counter parses further down.
					List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> list = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
					List<DeviceItem> list3 = new List<DeviceItem>();
					List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> list2;
					int anzahl;
					// The hard cast throws InvalidCastException for any child that is not a
					// DocumentTreeItem, and that ends the export in the catch block.
					foreach (object obj in documentTreeItem.Items)
					{
						DocumentTreeItem documentTreeItem2 = (DocumentTreeItem)obj;
						// Only direct children whose FunktionItem is "AG" contribute rows. Any
						// other child, and all of its descendants, is ignored.
						if (documentTreeItem2.FunktionItem == "AG")
						{
							list2 = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
							foreach (object childObj in documentTreeItem2.Items)
							{
								DocumentTreeItem childItem = (DocumentTreeItem)childObj;
								// Collects every equipment row whose Anlage equals the
								// grandchild's AnlageItem. Two grandchildren with the same
								// AnlageItem add the same rows twice, and the Except step further
								// down still keeps the device list free of repeats.
								list2.AddRange(this.equipmentItems.FindAll((DiagramDesigner.Klassen.ExcelExport_Betriebsmittel e) => e.Anlage == childItem.AnlageItem));
							}
							// The rows are reference objects shared with equipmentItems, because
							// assigning their members inside a foreach would not compile for a
							// struct. The values written here therefore also change the entries
							// stored in equipmentItems.
							foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel excelExport_Betriebsmittel in list2)
							{
								// An empty resolution clears Anlage and falls back to the group's
								// own description. Otherwise the resolved plant and its resolved
								// description replace the row's values. Either way the row's
								// Gewerk is taken from the group.
								if (anlageResolver.Resolve(documentTreeItem2.BmkItem, excelExport_Betriebsmittel.L_Anlage) == string.Empty)
								{
									excelExport_Betriebsmittel.Anlage = string.Empty;
									excelExport_Betriebsmittel.AnlageBeschreibung = documentTreeItem2.BeschreibungItem;
								}
								else
								{
									excelExport_Betriebsmittel.Anlage = anlageResolver.Resolve(documentTreeItem2.BmkItem, excelExport_Betriebsmittel.L_Anlage);
									excelExport_Betriebsmittel.AnlageBeschreibung = anlageResolver.Resolve(documentTreeItem2.BmkItem, excelExport_Betriebsmittel.L_Anlage, documentTreeItem2.BeschreibungItem, excelExport_Betriebsmittel.L_Anlagenbeschreibung);
								}
								excelExport_Betriebsmittel.Gewerk = documentTreeItem2.AnlageGewerk;
							}
							list.AddRange(list2);
						}
					}
					// Called with the same Thumbs path right before bmItems is searched below.
					this.LoadEquipments(AppEnvironment2.GetInstance().GetProjectPath() + "\\" + documentTreeItem.GuidItem.ToString() + "\\Thumbs\\");
					// Rows are visited in the order they were collected, group by group. When a
					// device matches rows from several groups, the later group's values are the
					// ones left on the device.
					foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportItem in list)
					{
						List<DeviceItem> list6 = new List<DeviceItem>();
						// Devices match on the plant, description and trade values just assigned
						// from the export rows. A device matching several export rows is added to
						// list3 once, and the last match decides its copied fields.
						list6.AddRange(this.bmItems.FindAll((DeviceItem e) => e.Anlage == exportItem.Anlage && e.AnlageBeschreibung == exportItem.AnlageBeschreibung && e.Gewerk == exportItem.Gewerk));
						foreach (DeviceItem deviceItem in list6)
						{
							deviceItem.Anlage = exportItem.Anlage;
							deviceItem.AnlageBeschreibung = exportItem.AnlageBeschreibung;
							deviceItem.Gewerk = exportItem.Gewerk;
							deviceItem.Betriebsmittel_Vorzeichen = exportItem.Vorzeichen;
							deviceItem.Betriebsmittel_Zähler = exportItem.Zähler;
							deviceItem.Betriebsmittel_Funktionstext = exportItem.Funktionstext;
							deviceItem.Graviertext = exportItem.Graviertext;
							deviceItem.Betriebsmittel_Montageort = exportItem.Montageort;
							deviceItem.TechnischeAngabe = exportItem.TechnischeAngabe;
						}
						// Except compares with DeviceItem's default equality and also removes
						// repeats within list6. For example, with list3 = {A} and list6 = {A, B},
						// only B is appended.
						list3.AddRange(list6.Except(list3).ToList());
					}
					// Fills the function fields of each unique device. Zusatzfmf is cleared first,
					// so even a device skipped by the null check leaves this loop with an empty
					// Zusatzfmf.
					foreach (DeviceItem deviceItem in list3)
					{
						deviceItem.Zusatzfmf = string.Empty;
						// A device with no function list value keeps whatever ITag and
						// FunktionBemerkung values it already had, because the rest of the loop is
						// skipped.
						if (deviceItem.Funktion_Funktionsliste == null)
						{
							continue;
						}
						// A non-empty Kurzform with at least one catalog entry uses the first
						// matching VdiRecord. An empty value, or one missing from the catalog,
						// goes to the else branch.
						if (deviceItem.Funktion_Funktionsliste != string.Empty && DataRepository.GetInstance().GetFunctionCatalog().FindAll((VdiRecord e) => e.Kurzform == deviceItem.Funktion_Funktionsliste).Count > 0)
						{
							VdiRecord vdiRecord = DataRepository.GetInstance().GetFunctionCatalog().First((VdiRecord e) => e.Kurzform == deviceItem.Funktion_Funktionsliste);
							deviceItem.FunktionBemerkung = vdiRecord.Bemerkung;
							deviceItem.Zusatzfmf = string.Empty;
							// Each VDI field from 11 to 50 is copied into the ITag field with the
							// same number only if every character is a digit, and otherwise
							// becomes "0". For example, "12" is copied, "1a" becomes "0", and ""
							// is copied as "", because All on an empty string is true.
							if (vdiRecord.VDI11.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag11 = vdiRecord.VDI11;
							}
							else
							{
								deviceItem.ITag11 = "0";
							}
							if (vdiRecord.VDI12.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag12 = vdiRecord.VDI12;
							}
							else
							{
								deviceItem.ITag12 = "0";
							}
							if (vdiRecord.VDI13.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag13 = vdiRecord.VDI13;
							}
							else
							{
								deviceItem.ITag13 = "0";
							}
							if (vdiRecord.VDI14.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag14 = vdiRecord.VDI14;
							}
							else
							{
								deviceItem.ITag14 = "0";
							}
							if (vdiRecord.VDI15.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag15 = vdiRecord.VDI15;
							}
							else
							{
								deviceItem.ITag15 = "0";
							}
							if (vdiRecord.VDI16.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag16 = vdiRecord.VDI16;
							}
							else
							{
								deviceItem.ITag16 = "0";
							}
							if (vdiRecord.VDI17.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag17 = vdiRecord.VDI17;
							}
							else
							{
								deviceItem.ITag17 = "0";
							}
							if (vdiRecord.VDI18.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag18 = vdiRecord.VDI18;
							}
							else
							{
								deviceItem.ITag18 = "0";
							}
							if (vdiRecord.VDI19.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag19 = vdiRecord.VDI19;
							}
							else
							{
								deviceItem.ITag19 = "0";
							}
							if (vdiRecord.VDI20.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag20 = vdiRecord.VDI20;
							}
							else
							{
								deviceItem.ITag20 = "0";
							}
							if (vdiRecord.VDI21.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag21 = vdiRecord.VDI21;
							}
							else
							{
								deviceItem.ITag21 = "0";
							}
							if (vdiRecord.VDI22.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag22 = vdiRecord.VDI22;
							}
							else
							{
								deviceItem.ITag22 = "0";
							}
							if (vdiRecord.VDI23.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag23 = vdiRecord.VDI23;
							}
							else
							{
								deviceItem.ITag23 = "0";
							}
							if (vdiRecord.VDI24.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag24 = vdiRecord.VDI24;
							}
							else
							{
								deviceItem.ITag24 = "0";
							}
							if (vdiRecord.VDI25.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag25 = vdiRecord.VDI25;
							}
							else
							{
								deviceItem.ITag25 = "0";
							}
							if (vdiRecord.VDI26.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag26 = vdiRecord.VDI26;
							}
							else
							{
								deviceItem.ITag26 = "0";
							}
							if (vdiRecord.VDI27.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag27 = vdiRecord.VDI27;
							}
							else
							{
								deviceItem.ITag27 = "0";
							}
							if (vdiRecord.VDI28.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag28 = vdiRecord.VDI28;
							}
							else
							{
								deviceItem.ITag28 = "0";
							}
							if (vdiRecord.VDI29.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag29 = vdiRecord.VDI29;
							}
							else
							{
								deviceItem.ITag29 = "0";
							}
							if (vdiRecord.VDI30.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag30 = vdiRecord.VDI30;
							}
							else
							{
								deviceItem.ITag30 = "0";
							}
							if (vdiRecord.VDI31.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag31 = vdiRecord.VDI31;
							}
							else
							{
								deviceItem.ITag31 = "0";
							}
							if (vdiRecord.VDI32.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag32 = vdiRecord.VDI32;
							}
							else
							{
								deviceItem.ITag32 = "0";
							}
							if (vdiRecord.VDI33.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag33 = vdiRecord.VDI33;
							}
							else
							{
								deviceItem.ITag33 = "0";
							}
							if (vdiRecord.VDI34.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag34 = vdiRecord.VDI34;
							}
							else
							{
								deviceItem.ITag34 = "0";
							}
							if (vdiRecord.VDI35.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag35 = vdiRecord.VDI35;
							}
							else
							{
								deviceItem.ITag35 = "0";
							}
							if (vdiRecord.VDI36.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag36 = vdiRecord.VDI36;
							}
							else
							{
								deviceItem.ITag36 = "0";
							}
							if (vdiRecord.VDI37.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag37 = vdiRecord.VDI37;
							}
							else
							{
								deviceItem.ITag37 = "0";
							}
							if (vdiRecord.VDI38.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag38 = vdiRecord.VDI38;
							}
							else
							{
								deviceItem.ITag38 = "0";
							}
							if (vdiRecord.VDI39.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag39 = vdiRecord.VDI39;
							}
							else
							{
								deviceItem.ITag39 = "0";
							}
							if (vdiRecord.VDI40.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag40 = vdiRecord.VDI40;
							}
							else
							{
								deviceItem.ITag40 = "0";
							}
							if (vdiRecord.VDI41.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag41 = vdiRecord.VDI41;
							}
							else
							{
								deviceItem.ITag41 = "0";
							}
							if (vdiRecord.VDI42.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag42 = vdiRecord.VDI42;
							}
							else
							{
								deviceItem.ITag42 = "0";
							}
							if (vdiRecord.VDI43.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag43 = vdiRecord.VDI43;
							}
							else
							{
								deviceItem.ITag43 = "0";
							}
							if (vdiRecord.VDI44.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag44 = vdiRecord.VDI44;
							}
							else
							{
								deviceItem.ITag44 = "0";
							}
							if (vdiRecord.VDI45.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag45 = vdiRecord.VDI45;
							}
							else
							{
								deviceItem.ITag45 = "0";
							}
							if (vdiRecord.VDI46.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag46 = vdiRecord.VDI46;
							}
							else
							{
								deviceItem.ITag46 = "0";
							}
							if (vdiRecord.VDI47.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag47 = vdiRecord.VDI47;
							}
							else
							{
								deviceItem.ITag47 = "0";
							}
							if (vdiRecord.VDI48.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag48 = vdiRecord.VDI48;
							}
							else
							{
								deviceItem.ITag48 = "0";
							}
							if (vdiRecord.VDI49.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag49 = vdiRecord.VDI49;
							}
							else
							{
								deviceItem.ITag49 = "0";
							}
							if (vdiRecord.VDI50.All(new Func<char, bool>(char.IsDigit)))
							{
								deviceItem.ITag50 = vdiRecord.VDI50;
							}
							else
							{
								deviceItem.ITag50 = "0";
							}
						}
						else
						{
							// This branch runs when the value is empty or not in the catalog.
							// Zusatzfmf becomes "M" only for an unknown value longer than three
							// characters. For example, "ABCD" gives "M", while "ABC" and "" give
							// an empty string.
							if (DataRepository.GetInstance().GetFunctionCatalog().FindAll((VdiRecord e) => e.Kurzform == deviceItem.Funktion_Funktionsliste).Count == 0 && deviceItem.Funktion_Funktionsliste.Length > 3)
							{
								deviceItem.Zusatzfmf = "M";
							}
							else
							{
								deviceItem.Zusatzfmf = string.Empty;
							}
							// Without a catalog record, every ITag is set to "0". EmptyIfZero
							// later shows these as blank cells in the list sheet.
							deviceItem.ITag11 = "0";
							deviceItem.ITag12 = "0";
							deviceItem.ITag13 = "0";
							deviceItem.ITag14 = "0";
							deviceItem.ITag15 = "0";
							deviceItem.ITag16 = "0";
							deviceItem.ITag17 = "0";
							deviceItem.ITag18 = "0";
							deviceItem.ITag19 = "0";
							deviceItem.ITag20 = "0";
							deviceItem.ITag21 = "0";
							deviceItem.ITag22 = "0";
							deviceItem.ITag23 = "0";
							deviceItem.ITag24 = "0";
							deviceItem.ITag25 = "0";
							deviceItem.ITag26 = "0";
							deviceItem.ITag27 = "0";
							deviceItem.ITag28 = "0";
							deviceItem.ITag29 = "0";
							deviceItem.ITag30 = "0";
							deviceItem.ITag31 = "0";
							deviceItem.ITag32 = "0";
							deviceItem.ITag33 = "0";
							deviceItem.ITag34 = "0";
							deviceItem.ITag35 = "0";
							deviceItem.ITag36 = "0";
							deviceItem.ITag37 = "0";
							deviceItem.ITag38 = "0";
							deviceItem.ITag39 = "0";
							deviceItem.ITag40 = "0";
							deviceItem.ITag41 = "0";
							deviceItem.ITag42 = "0";
							deviceItem.ITag43 = "0";
							deviceItem.ITag44 = "0";
							deviceItem.ITag45 = "0";
							deviceItem.ITag46 = "0";
							deviceItem.ITag47 = "0";
							deviceItem.ITag48 = "0";
							deviceItem.ITag49 = "0";
							deviceItem.ITag50 = "0";
							deviceItem.FunktionBemerkung = string.Empty;
						}
					}
					// Sets one-hot markers per device. All ten counters are reset to "0", so the
					// single TryParse that runs below always parses 0 and writes "1". A device
					// therefore ends with at most one counter at "1".
					foreach (DeviceItem deviceItem2 in list3)
					{
						deviceItem2.Kommunikation_Anzahl = "0";
						deviceItem2.Art_Anzahl = "0";
						deviceItem2.Funktion_Anzahl = "0";
						deviceItem2.FunktionKurz_Anzahl = "0";
						deviceItem2.Signal_Anzahl = "0";
						deviceItem2.Typ_Anzahl = "0";
						deviceItem2.Bemerkung_Anzahl = "0";
						deviceItem2.Funktion_Funktionsliste_Anzal = "0";
						deviceItem2.Zusatzfeld_Anzal = "0";
						deviceItem2.Zusatzfeld_Anzal2 = "0";
						// A device whose Art is "N/A" keeps all ten counters at "0". So does any
						// Art other than AE, AI, DE, DI or AA.
						if (deviceItem2.Art != "N/A")
						{
							// For Kommunikation "Sonstige" the markers go to: AE to Art_Anzahl, AI
							// to Signal_Anzahl, DE to Kommunikation_Anzahl, DI to Funktion_Anzahl,
							// AA to FunktionKurz_Anzahl.
							if (deviceItem2.Kommunikation == "Sonstige")
							{
								string art = deviceItem2.Art;
								if (!(art == "AE"))
								{
									if (art == "AI")
									{
										int.TryParse(deviceItem2.Signal_Anzahl, out anzahl);
										deviceItem2.Signal_Anzahl = (1 + anzahl).ToString();
									}
									else if (art == "DE")
									{
										int.TryParse(deviceItem2.Kommunikation_Anzahl, out anzahl);
										deviceItem2.Kommunikation_Anzahl = (1 + anzahl).ToString();
									}
									else if (art == "DI")
									{
										int.TryParse(deviceItem2.Funktion_Anzahl, out anzahl);
										deviceItem2.Funktion_Anzahl = (1 + anzahl).ToString();
									}
									else if (art == "AA")
									{
										int.TryParse(deviceItem2.FunktionKurz_Anzahl, out anzahl);
										deviceItem2.FunktionKurz_Anzahl = (1 + anzahl).ToString();
									}
								}
								else
								{
									int.TryParse(deviceItem2.Art_Anzahl, out anzahl);
									deviceItem2.Art_Anzahl = (1 + anzahl).ToString();
								}
							}
							else
							{
								// For any other Kommunikation the markers go to: AE to
								// Bemerkung_Anzahl, AI to Zusatzfeld_Anzal2, DE to Typ_Anzahl, DI
								// to Funktion_Funktionsliste_Anzal, AA to Zusatzfeld_Anzal.
								string art2 = deviceItem2.Art;
								if (!(art2 == "AE"))
								{
									if (art2 == "AI")
									{
										int.TryParse(deviceItem2.Zusatzfeld_Anzal2, out anzahl);
										deviceItem2.Zusatzfeld_Anzal2 = (1 + anzahl).ToString();
									}
									else if (art2 == "DE")
									{
										int.TryParse(deviceItem2.Typ_Anzahl, out anzahl);
										deviceItem2.Typ_Anzahl = (1 + anzahl).ToString();
									}
									else if (art2 == "DI")
									{
										int.TryParse(deviceItem2.Funktion_Funktionsliste_Anzal, out anzahl);
										deviceItem2.Funktion_Funktionsliste_Anzal = (1 + anzahl).ToString();
									}
									else if (art2 == "AA")
									{
										int.TryParse(deviceItem2.Zusatzfeld_Anzal, out anzahl);
										deviceItem2.Zusatzfeld_Anzal = (1 + anzahl).ToString();
									}
								}
								else
								{
									int.TryParse(deviceItem2.Bemerkung_Anzahl, out anzahl);
									deviceItem2.Bemerkung_Anzahl = (1 + anzahl).ToString();
								}
							}
						}
					}
					// The list sheet inserts a header row each time Anlage differs from the
					// previous device's. Devices sharing an Anlage therefore get a single header
					// only if they are adjacent in the order returned here.
					list3 = this.SortItems(list3);
					// Pairs with startColumns by index, and both lists hold 19 entries.
					// Kommunikation n is counted into the column startColumns[n], so the two lists
					// must keep the same length and order.
					List<string> kommunikationen = new List<string>
					{
						"Sonstige",
						StringTable.Get(1641611548),
						StringTable.Get(1641611532),
						StringTable.Get(1641611583),
						StringTable.Get(1641611567),
						StringTable.Get(1641611600),
						StringTable.Get(1641611597),
						StringTable.Get(1641611641),
						StringTable.Get(1641611635),
						StringTable.Get(1641611629),
						StringTable.Get(1641612952),
						StringTable.Get(1641612946),
						StringTable.Get(1641612941),
						StringTable.Get(1641612987),
						StringTable.Get(1641645882),
						StringTable.Get(1641612967),
						StringTable.Get(1641613014),
						StringTable.Get(1641612997),
						StringTable.Get(1641613044)
					};
					// Column names for the count grid, one per entry of kommunikationen at the
					// same index.
					List<string> startColumns = new List<string>
					{
						StringTable.Get(1641628425),
						StringTable.Get(1641628417),
						StringTable.Get(1641628473),
						StringTable.Get(1641628465),
						StringTable.Get(1641628457),
						StringTable.Get(1641628449),
						StringTable.Get(1641628505),
						StringTable.Get(1641628497),
						StringTable.Get(1641628489),
						StringTable.Get(1641628481),
						StringTable.Get(1641628537),
						StringTable.Get(1641613101),
						StringTable.Get(1641624184),
						StringTable.Get(1641614568),
						StringTable.Get(1641614560),
						StringTable.Get(1641614360),
						StringTable.Get(1641628529),
						StringTable.Get(1641628522),
						StringTable.Get(1641628515)
					};
					// The nine Art values form the rows of the count grid. The first entry goes to
					// row 7 and the last to row 15.
					List<string> arten = new List<string>
					{
						"AE",
						"AI",
						"DE",
						"DI",
						StringTable.Get(1641613093),
						StringTable.Get(1641613150),
						"AA",
						StringTable.Get(1641613101),
						StringTable.Get(1641613044)
					};
					// The 73 column names of the list sheet, matched by index to the 73 entries of
					// the values array below. Adding or removing a column on only one side shifts
					// every later cell, or makes values[c] throw.
					string[] listColumns = new string[]
					{
						StringTable.Get(1641624516), StringTable.Get(1641628609), StringTable.Get(1641628665), StringTable.Get(1641614540),
						StringTable.Get(1641628657), StringTable.Get(1641614433), StringTable.Get(1641628649), StringTable.Get(1641628641),
						StringTable.Get(1641628441), StringTable.Get(1641628433), StringTable.Get(1641628425), StringTable.Get(1641628417),
						StringTable.Get(1641628473), StringTable.Get(1641628465), StringTable.Get(1641628457), StringTable.Get(1641628449),
						StringTable.Get(1641628505), StringTable.Get(1641628497), StringTable.Get(1641628489), StringTable.Get(1641628481),
						StringTable.Get(1641628537), StringTable.Get(1641613101), StringTable.Get(1641614360), StringTable.Get(1641628529),
						StringTable.Get(1641628522), StringTable.Get(1641628515), StringTable.Get(1641627804), StringTable.Get(1641627797),
						StringTable.Get(1641627790), StringTable.Get(1641627783), StringTable.Get(1641627824), "AI",
						StringTable.Get(1641627817), StringTable.Get(1641627810), StringTable.Get(1641627867), StringTable.Get(1641627860),
						StringTable.Get(1641627853), "AE", StringTable.Get(1641627846), StringTable.Get(1641663622),
						StringTable.Get(1641663679), StringTable.Get(1641642449), StringTable.Get(1641663656), StringTable.Get(1641663649),
						StringTable.Get(1641663706), StringTable.Get(1641663699), StringTable.Get(1641663692), StringTable.Get(1641663685),
						StringTable.Get(1641663742), StringTable.Get(1641663735), StringTable.Get(1641642442), StringTable.Get(1641663712),
						StringTable.Get(1641663513), StringTable.Get(1641663506), StringTable.Get(1641663499), StringTable.Get(1641663492),
						StringTable.Get(1641663549), "DI", StringTable.Get(1641663542), StringTable.Get(1641663535),
						StringTable.Get(1641663576), StringTable.Get(1641642251), StringTable.Get(1641663569), "DE",
						StringTable.Get(1641663562), StringTable.Get(1641663555), StringTable.Get(1641663612), StringTable.Get(1641663605),
						StringTable.Get(1641663598), StringTable.Get(1641663591), StringTable.Get(1641663888), StringTable.Get(1641663881),
						StringTable.Get(1641663874)
					};
					// Opens the copied template in place. Nothing is written to disk until Save is
					// called at the end of this block.
					using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(text)))
					{
						// When the .xlsm filter was chosen and the template has no VBA project,
						// one is created for the macro-enabled file.
						if (excelPackage.Workbook.VbaProject == null && commonSaveFileDialog.SelectedFileTypeIndex == 2)
						{
							excelPackage.Workbook.CreateVBAProject();
						}
						// The header sheet is looked up by name in the template. The following
						// cells receive the selected item's project, author, check and change
						// fields, followed by its name, description and both BMK values.
						ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[StringTable.Get(1641646477)];
						excelWorksheet.Cells[StringTable.Get(1641646513)].Value = documentTreeItem.IspErstellerFirma;
						excelWorksheet.Cells[StringTable.Get(1641646506)].Value = documentTreeItem.IspKunde;
						excelWorksheet.Cells[StringTable.Get(1641646499)].Value = documentTreeItem.IspProjekt;
						excelWorksheet.Cells[StringTable.Get(1641646556)].Value = documentTreeItem.IspHinweis;
						excelWorksheet.Cells[StringTable.Get(1641646549)].Value = documentTreeItem.IspKommission;
						excelWorksheet.Cells[StringTable.Get(1641646542)].Value = documentTreeItem.IspZeichnungsnummer;
						excelWorksheet.Cells[StringTable.Get(1641646535)].Value = documentTreeItem.IspErsteller;
						excelWorksheet.Cells[StringTable.Get(1641646576)].Value = documentTreeItem.IspErstellerDatum;
						excelWorksheet.Cells[StringTable.Get(1641646569)].Value = documentTreeItem.IspGeprüft;
						excelWorksheet.Cells[StringTable.Get(1641646562)].Value = documentTreeItem.IspGeprüftDatum;
						excelWorksheet.Cells[StringTable.Get(1641646363)].Value = documentTreeItem.IspÄnderung1;
						excelWorksheet.Cells[StringTable.Get(1641646357)].Value = documentTreeItem.IspÄnderungDatum1;
						excelWorksheet.Cells[StringTable.Get(1641646351)].Value = documentTreeItem.IspÄnderungName1;
						excelWorksheet.Cells[StringTable.Get(1641646393)].Value = documentTreeItem.IspÄnderung2;
						excelWorksheet.Cells[StringTable.Get(1641646387)].Value = documentTreeItem.IspÄnderungDatum2;
						excelWorksheet.Cells[StringTable.Get(1641646381)].Value = documentTreeItem.IspÄnderungName2;
						excelWorksheet.Cells[StringTable.Get(1641646375)].Value = documentTreeItem.IspÄnderung3;
						excelWorksheet.Cells[StringTable.Get(1641646417)].Value = documentTreeItem.IspÄnderungDatum3;
						excelWorksheet.Cells[StringTable.Get(1641646411)].Value = documentTreeItem.IspÄnderungName3;
						excelWorksheet.Cells[StringTable.Get(1641646405)].Value = documentTreeItem.NameItem;
						excelWorksheet.Cells[StringTable.Get(1641646463)].Value = documentTreeItem.BeschreibungItem;
						excelWorksheet.Cells[StringTable.Get(1641646441)].Value = documentTreeItem.BmkItem;
						excelWorksheet.Cells[StringTable.Get(1641646435)].Value = documentTreeItem.VorBmkItem;
						// Each count covers all exported devices with that exact Art and
						// Kommunikation; list3 holds each device once.
						for (int n = 0; n < kommunikationen.Count; n++)
						{
							string kommunikation = kommunikationen[n];
							string column = startColumns[n];
							int row = 7;
							foreach (string artName in arten)
							{
								int anzahlArt = list3.FindAll((DeviceItem e) => e.Art == artName && e.Kommunikation == kommunikation).Count;
								excelWorksheet.Cells[column + row.ToString()].Value = anzahlArt;
								row++;
							}
						}
						// The list sheet is written only when at least one device was matched.
						// Otherwise it keeps the template's content unchanged.
						ExcelWorksheet excelWorksheet2 = excelPackage.Workbook.Worksheets[StringTable.Get(1641647767)];
						if (list3.Count > 0)
						{
							// Turns "0" into a blank cell and passes every other value through
							// unchanged, including "" and "1". Only the one-hot marker and
							// non-zero tags are therefore visible.
							string EmptyIfZero(string value)
							{
								return value == "0" ? string.Empty : value;
							}
							// rowOffset starts at 5 and grows by one with each header row. For
							// example, device 0 with Anlage "X" puts a header in row 5 and the
							// device in row 6. Device 1 with Anlage "X" goes to row 7. Device 2
							// with Anlage "Y" puts a header in row 8 and the device in row 9.
							int rowOffset = 5;
							string currentAnlage = string.Empty;
							for (int i = 0; i < list3.Count; i++)
							{
								DeviceItem deviceItem3 = list3[i];
								// currentAnlage starts empty, so a leading run of devices with an
								// empty Anlage gets no header row.
								if (deviceItem3.Anlage != currentAnlage)
								{
									currentAnlage = deviceItem3.Anlage;
									Color headerColor = ColorTranslator.FromHtml(StringTable.Get(1641663646));
									string headerRow = (rowOffset + i).ToString();
									// The header spans from the first list column to a second
									// column on the same row, and that whole range is filled with
									// the solid header color.
									string headerRange = StringTable.Get(1641624516) + headerRow + StringTable.Get(1641663628) + headerRow;
									excelWorksheet2.Cells[headerRange].Style.Fill.PatternType = ExcelFillStyle.Solid;
									excelWorksheet2.Cells[headerRange].Style.Fill.BackgroundColor.SetColor(headerColor);
									// Clears every list column on the header row except index 2,
									// which shows the new Anlage. Index 2 is the same column that
									// holds Anlage in the device rows below.
									for (int c = 0; c < listColumns.Length; c++)
									{
										excelWorksheet2.Cells[listColumns[c] + headerRow].Value = c == 2 ? (object)deviceItem3.Anlage : string.Empty;
									}
									rowOffset++;
								}
								// A device's sheet row is its index plus the number of header rows
								// written so far plus 5.
								string excelRow = (i + rowOffset).ToString();
								// The order must match listColumns. The first 21 entries are
								// device and export-row fields, followed by one resolved value,
								// the ten markers, ITag11 to ITag50 and finally FunktionBemerkung.
								object[] values = new object[]
								{
									deviceItem3.Gewerk,
									deviceItem3.AnlageBeschreibung,
									deviceItem3.Anlage,
									deviceItem3.Betriebsmittel_Vorzeichen + deviceItem3.Betriebsmittel_Zähler,
									deviceItem3.Betriebsmittel_Funktionstext,
									deviceItem3.Graviertext,
									deviceItem3.Betriebsmittel_Montageort,
									deviceItem3.TechnischeAngabe,
									deviceItem3.Vorzeichen,
									deviceItem3.Zähler,
									deviceItem3.Kennzeichen,
									deviceItem3.Art,
									deviceItem3.Kommunikation,
									deviceItem3.Funktion,
									deviceItem3.FunktionKurz,
									deviceItem3.Signal,
									deviceItem3.Typ,
									deviceItem3.Bemerkung,
									deviceItem3.Sonstiges,
									deviceItem3.Funktion_Funktionsliste,
									deviceItem3.Zusatzfeld,
									anlageResolver.Resolve(documentTreeItem.VorBmkItem, documentTreeItem.BmkItem, deviceItem3.Anlage, deviceItem3.Gewerk, deviceItem3.Betriebsmittel_Vorzeichen, deviceItem3.Betriebsmittel_Zähler, deviceItem3.Betriebsmittel_Funktionstext, deviceItem3.TechnischeAngabe, deviceItem3.Graviertext, deviceItem3.Betriebsmittel_Montageort, deviceItem3.Vorzeichen, deviceItem3.Zähler, deviceItem3.Kommunikation, deviceItem3.Art, deviceItem3.Typ, deviceItem3.Funktion, deviceItem3.FunktionKurz, deviceItem3.Signal, deviceItem3.Bemerkung, deviceItem3.Sonstiges, deviceItem3.Funktion_Funktionsliste, deviceItem3.Zusatzfeld),
									EmptyIfZero(deviceItem3.Kommunikation_Anzahl),
									EmptyIfZero(deviceItem3.Art_Anzahl),
									EmptyIfZero(deviceItem3.Funktion_Anzahl),
									EmptyIfZero(deviceItem3.FunktionKurz_Anzahl),
									EmptyIfZero(deviceItem3.Signal_Anzahl),
									EmptyIfZero(deviceItem3.Typ_Anzahl),
									EmptyIfZero(deviceItem3.Bemerkung_Anzahl),
									EmptyIfZero(deviceItem3.Funktion_Funktionsliste_Anzal),
									EmptyIfZero(deviceItem3.Zusatzfeld_Anzal),
									EmptyIfZero(deviceItem3.Zusatzfeld_Anzal2),
									EmptyIfZero(deviceItem3.ITag11),
									EmptyIfZero(deviceItem3.ITag12),
									EmptyIfZero(deviceItem3.ITag13),
									EmptyIfZero(deviceItem3.ITag14),
									EmptyIfZero(deviceItem3.ITag15),
									EmptyIfZero(deviceItem3.ITag16),
									EmptyIfZero(deviceItem3.ITag17),
									EmptyIfZero(deviceItem3.ITag18),
									EmptyIfZero(deviceItem3.ITag19),
									EmptyIfZero(deviceItem3.ITag20),
									EmptyIfZero(deviceItem3.ITag21),
									EmptyIfZero(deviceItem3.ITag22),
									EmptyIfZero(deviceItem3.ITag23),
									EmptyIfZero(deviceItem3.ITag24),
									EmptyIfZero(deviceItem3.ITag25),
									EmptyIfZero(deviceItem3.ITag26),
									EmptyIfZero(deviceItem3.ITag27),
									EmptyIfZero(deviceItem3.ITag28),
									EmptyIfZero(deviceItem3.ITag29),
									EmptyIfZero(deviceItem3.ITag30),
									EmptyIfZero(deviceItem3.ITag31),
									EmptyIfZero(deviceItem3.ITag32),
									EmptyIfZero(deviceItem3.ITag33),
									EmptyIfZero(deviceItem3.ITag34),
									EmptyIfZero(deviceItem3.ITag35),
									EmptyIfZero(deviceItem3.ITag36),
									EmptyIfZero(deviceItem3.ITag37),
									EmptyIfZero(deviceItem3.ITag38),
									EmptyIfZero(deviceItem3.ITag39),
									EmptyIfZero(deviceItem3.ITag40),
									EmptyIfZero(deviceItem3.ITag41),
									EmptyIfZero(deviceItem3.ITag42),
									EmptyIfZero(deviceItem3.ITag43),
									EmptyIfZero(deviceItem3.ITag44),
									EmptyIfZero(deviceItem3.ITag45),
									EmptyIfZero(deviceItem3.ITag46),
									EmptyIfZero(deviceItem3.ITag47),
									EmptyIfZero(deviceItem3.ITag48),
									EmptyIfZero(deviceItem3.ITag49),
									EmptyIfZero(deviceItem3.ITag50),
									deviceItem3.FunktionBemerkung
								};
								// Writes the row cell by cell, with values[c] going to column
								// listColumns[c].
								for (int c = 0; c < listColumns.Length; c++)
								{
									excelWorksheet2.Cells[listColumns[c] + excelRow].Value = values[c];
								}
							}
						}
						// Saves into the file that was copied from the template at the chosen
						// path.
						excelPackage.Save();
					}
					// Adds the saved path, timestamped with the current time, to the list returned
					// by GetRecentFiles. This happens only after a successful save.
					List<RecentFileEntry> recentFiles = AppEnvironment2.GetInstance().GetRecentFiles();
					RecentFileEntry recentFileEntry = new RecentFileEntry { Pfad = text };
					recentFileEntry.SetTimestamp(DateTime.Now);
					recentFiles.Add(recentFileEntry);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				// Shows the stack trace as the message text and the exception message as the
				// caption. Any failure, from the copy through the sheet writes, ends here.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			GC.Collect();
			// Runs after both success and a caught exception, so the wait cursor is always
			// cleared. The early return for a missing selection skips this line, but the cursor
			// was never set in that case.
			Mouse.OverrideCursor = null;
		}
	}
}
