/*
 * Moves the data points of the selected document tree item between its per-document database and
 * Excel workbooks. ImportData lets the user pick a workbook and reads rows from one named
 * worksheet with EPPlus into ExcelExport_Datenpunkt objects. It then clears the database at a path
 * built from the project path and the item's GUID, and inserts the parsed rows. ExportData asks
 * for a target file, rebuilds the file name with an extension picked by the selected filter, and
 * hands the writing to ExportProjectToExcel before adding the path to the recent-files list. Both
 * handlers show a wait cursor while working and report exceptions in a message box that shows the
 * stack trace.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
	{
		/// <summary>
		/// Replaces the selected item's data points with the rows of a chosen workbook. The
		/// database is cleared and refilled only after the whole sheet has been read, so a
		/// cancelled dialog leaves it untouched.
		/// </summary>
		private void ImportData(object sender, RoutedEventArgs e)
		{
			int num;
			ExcelWorksheet excelWorksheet;
			// Read before the try block so the catch block can use the same item to rebuild the
			// database path.
			DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
			try
			{
				if (documentTreeItem == null)
				{
					return;
				}
				CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
				commonOpenFileDialog.Title = StringTable.Get(1641627903);
				commonOpenFileDialog.IsFolderPicker = false;
				commonOpenFileDialog.InitialDirectory = StringTable.Get(1641622296);
				commonOpenFileDialog.AddToMostRecentlyUsedList = true;
				commonOpenFileDialog.AllowNonFileSystemItems = false;
				commonOpenFileDialog.DefaultDirectory = StringTable.Get(1641622296);
				commonOpenFileDialog.EnsureFileExists = true;
				commonOpenFileDialog.EnsurePathExists = true;
				commonOpenFileDialog.EnsureReadOnly = false;
				commonOpenFileDialog.EnsureValidNames = true;
				commonOpenFileDialog.Multiselect = false;
				commonOpenFileDialog.ShowPlacesList = true;
				commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641628562)));
				commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641646174)));
				// Any result other than Ok skips the whole import, and the database is not
				// touched.
				if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					string text = AppEnvironment2.Current().GetProjectPath();
					string text2 = StringTable.Get(1641615171);
					Guid guid = documentTreeItem.GuidItem;
					// The database path is the project path, a separator string, the item's GUID
					// and a suffix string. The same pattern is used again for ClearDatabase and
					// InsertItems, so all three calls work on one file.
					LoadCables(text + text2 + guid.ToString() + StringTable.Get(1641615227));
					List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> list = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
					using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(commonOpenFileDialog.FileName)))
					{
						// num is the offset from the first data row (num3 = 5), and i counts
						// consecutive rejected rows. Reading stops after ten rejected rows in a
						// row. Example: rows 5 and 6 are valid and rows 7 to 16 are not, so i
						// climbs from 1 to 10 on rows 7 to 16 and the loop ends.
						num = 0;
						int num3 = 5;
						int i = 0;
						while (i < 10)
						{
							// The worksheet is looked up by name again on every pass.
							excelWorksheet = excelPackage.Workbook.Worksheets[StringTable.Get(1641647767)];
							string text3 = string.Empty;
							string text4 = string.Empty;
							string text5 = string.Empty;
							string text6 = string.Empty;
							string text7 = string.Empty;
							string text8 = string.Empty;
							string text9 = string.Empty;
							string text10 = string.Empty;
							string text11 = string.Empty;
							string text12 = string.Empty;
							string text13 = string.Empty;
							string text14 = string.Empty;
							string text15 = string.Empty;
							string text16 = string.Empty;
							string text25 = string.Empty;
							// Each cell address is a column string plus the current row number,
							// such as column + 5 on the first pass. Empty cells leave their field
							// as string.Empty.
							if (excelWorksheet.Cells[StringTable.Get(1641624516) + (num3 + num)].Value != null)
							{
								text3 = excelWorksheet.Cells[StringTable.Get(1641624516) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628609) + (num3 + num)].Value != null)
							{
								text4 = excelWorksheet.Cells[StringTable.Get(1641628609) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628425) + (num3 + num)].Value != null)
							{
								text6 = excelWorksheet.Cells[StringTable.Get(1641628425) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628417) + (num3 + num)].Value != null)
							{
								text5 = excelWorksheet.Cells[StringTable.Get(1641628417) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628473) + (num3 + num)].Value != null)
							{
								text7 = excelWorksheet.Cells[StringTable.Get(1641628473) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628465) + (num3 + num)].Value != null)
							{
								text8 = excelWorksheet.Cells[StringTable.Get(1641628465) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628457) + (num3 + num)].Value != null)
							{
								text9 = excelWorksheet.Cells[StringTable.Get(1641628457) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628449) + (num3 + num)].Value != null)
							{
								text10 = excelWorksheet.Cells[StringTable.Get(1641628449) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628505) + (num3 + num)].Value != null)
							{
								text13 = excelWorksheet.Cells[StringTable.Get(1641628505) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628497) + (num3 + num)].Value != null)
							{
								text16 = excelWorksheet.Cells[StringTable.Get(1641628497) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628489) + (num3 + num)].Value != null)
							{
								text14 = excelWorksheet.Cells[StringTable.Get(1641628489) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628481) + (num3 + num)].Value != null)
							{
								text12 = excelWorksheet.Cells[StringTable.Get(1641628481) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641628537) + (num3 + num)].Value != null)
							{
								text11 = excelWorksheet.Cells[StringTable.Get(1641628537) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641613101) + (num3 + num)].Value != null)
							{
								text15 = excelWorksheet.Cells[StringTable.Get(1641613101) + (num3 + num)].Value.ToString();
							}
							if (excelWorksheet.Cells[StringTable.Get(1641624184) + (num3 + num)].Value != null)
							{
								text25 = excelWorksheet.Cells[StringTable.Get(1641624184) + (num3 + num)].Value.ToString();
							}
							Guid guid2;
							// A row is kept only if the values from three columns all parse as
							// GUIDs. guid2 is overwritten each time and is never used; only the
							// success of the parse matters.
							if (Guid.TryParse(text3, out guid2) && Guid.TryParse(text4, out guid2) && Guid.TryParse(text7, out guid2))
							{
								// The Anlage, Gewerk and Betriebsmittel fields are always empty on
								// import. Only the columns read above are carried over.
								list.Add(new DiagramDesigner.Klassen.ExcelExport_Datenpunkt
								{
									SeitenID = text3,
									DatenpunktID = text4,
									RelationID = text7,
									Anlage = string.Empty,
									AnlageBeschreibung = string.Empty,
									Gewerk = string.Empty,
									Betriebsmittel_Vorzeichen = string.Empty,
									Betriebsmittel_Zähler = string.Empty,
									Betriebsmittel_Funktionstext = string.Empty,
									Betriebsmittel_Graviertext = string.Empty,
									Betriebsmittel_Montageort = string.Empty,
									Betriebsmittel_TechnischeAngabe = string.Empty,
									Art = text8,
									Kommunikation = text9,
									Funktion = text10,
									FunktionKurz = text13,
									Vorzeichen = text6,
									Zähler = text5,
									Typ = text14,
									Sonstiges = text11,
									Bemerkung = text12,
									Funktion_Funktionsliste = text15,
									Zusatzfeld = text25,
									Signal = text16
								});
								// A valid row resets the run of rejected rows, so the ten-row
								// limit applies only to gaps that follow one another.
								i = 0;
							}
							else
							{
								i++;
							}
							// The row offset advances on every pass, whether the row was kept or
							// rejected.
							num++;
						}
					}
					string text17 = AppEnvironment2.Current().GetProjectPath();
					string text18 = StringTable.Get(1641615171);
					guid = documentTreeItem.GuidItem;
					// Clearing happens only here, after parsing has finished, so the new rows
					// replace all existing ones in one step.
					ClearDatabase(text17 + text18 + guid.ToString() + StringTable.Get(1641615227));
					string text19 = AppEnvironment2.Current().GetProjectPath();
					string text20 = StringTable.Get(1641615171);
					guid = documentTreeItem.GuidItem;
					InsertItems(text19 + text20 + guid.ToString() + StringTable.Get(1641615227), list);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				// On any failure, the database is cleared and filled from the dataPoints2 field
				// instead of the partly parsed list. This is also true for an exception thrown
				// after the clear at this point.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				string text21 = AppEnvironment2.Current().GetProjectPath();
				string text22 = StringTable.Get(1641615171);
				Guid guid = documentTreeItem.GuidItem;
				ClearDatabase(text21 + text22 + guid.ToString() + StringTable.Get(1641615227));
				string text23 = AppEnvironment2.Current().GetProjectPath();
				string text24 = StringTable.Get(1641615171);
				guid = documentTreeItem.GuidItem;
				InsertItems(text23 + text24 + guid.ToString() + StringTable.Get(1641615227), dataPoints2);
			}
			// Reached after success, cancel or the catch block. The early return for a missing
			// selection leaves before the wait cursor was ever set.
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Writes the selected item's data to a workbook at a path chosen by the user, then records
		/// that path as a recent file.
		/// </summary>
		private void ExportData(object sender, RoutedEventArgs e)
		{
			try
			{
				// With nothing selected, or a selected node that is not a DocumentTreeItem, the
				// handler does nothing.
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				if (documentTreeItem == null)
				{
					return;
				}
				CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog();
				commonSaveFileDialog.Title = StringTable.Get(1641664282);
				commonSaveFileDialog.InitialDirectory = AppEnvironment2.Current().GetProjectPath() + StringTable.Get(1641615171);
				commonSaveFileDialog.AddToMostRecentlyUsedList = false;
				commonSaveFileDialog.DefaultDirectory = AppEnvironment2.Current().GetProjectPath() + StringTable.Get(1641615171);
				commonSaveFileDialog.EnsureFileExists = false;
				commonSaveFileDialog.EnsurePathExists = true;
				commonSaveFileDialog.EnsureReadOnly = false;
				commonSaveFileDialog.EnsureValidNames = true;
				commonSaveFileDialog.ShowPlacesList = true;
				commonSaveFileDialog.DefaultExtension = StringTable.Get(1641628249);
				// The suggested name is the item's name plus a suffix string.
				commonSaveFileDialog.DefaultFileName = documentTreeItem.NameItem + StringTable.Get(1641665195);
				commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641628562)));
				commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641646174)));
				commonSaveFileDialog.AlwaysAppendDefaultExtension = false;
				if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					string text = new FileInfo(commonSaveFileDialog.FileName).Name;
					// Everything from the last occurrence of the separator string onward is cut
					// off. If the name does not contain that string, LastIndexOf returns -1,
					// Substring throws, and the catch block shows the error.
					text = text.Substring(0, text.LastIndexOf(StringTable.Get(1641621690)));
					// SelectedFileTypeIndex counts from 1 in the order the filters were added.
					// Index 2 gets the second extension, and index 1 or any other value gets the
					// first one.
					switch (commonSaveFileDialog.SelectedFileTypeIndex)
					{
					case 1:
						text += StringTable.Get(1641628249);
						break;
					case 2:
						text += StringTable.Get(1641646155);
						break;
					default:
						text += StringTable.Get(1641628249);
						break;
					}
					// The rebuilt name is joined back onto the chosen folder, so the written file
					// can differ from the name typed in the dialog.
					text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + StringTable.Get(1641615171) + text;
					ExportProjectToExcel(documentTreeItem, text, commonSaveFileDialog.SelectedFileTypeIndex);
					// The entry is added to the list that GetRecentFiles returns, stamped with the
					// current time and the final path.
					List<RecentFileEntry> list = AppEnvironment2.Current().GetRecentFiles();
					RecentFileEntry recentFileEntry = new RecentFileEntry
					{
						Pfad = text
					};
					recentFileEntry.SetLastUsed(DateTime.Now);
					list.Add(recentFileEntry);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
		}
	}
}
