/*
 * Shows a list of Cable records in a data grid and lets the user reorder, delete, export and
 * import them. The list is stored as an XML file in the application's data folder, and it can be
 * exchanged with an Excel workbook. The constructor loads the XML into entries and binds the grid
 * to that list. Because a plain List raises no change notifications, each edit is followed by
 * rebinding or refreshing the grid. Closing the window first rewrites the XML from entries and
 * then appends the selected rows to the list the caller passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;

namespace App.Export
{
	public sealed partial class CableEditorWindow : MahApps.Metro.Controls.MetroWindow
	{
		Cable editedEntry = new Cable();
		/// <summary>
		/// Backing list of the grid; its order is the order written to XML and to the workbook, and
		/// the move buttons change it in place.
		/// </summary>
		List<Cable> entries = new List<Cable>();
		/// <summary>
		/// Holds the caller's list object, so rows added here by CopySelectedEntries are visible to
		/// the caller after the window closes.
		/// </summary>
		List<Cable> targetEntries = new List<Cable>();
		/// <summary>
		/// Stores the caller's list before loading, so the list already exists when a later close
		/// copies the selection into it.
		/// </summary>
		public CableEditorWindow(ref List<Cable> targetList)
		{
			InitializeComponent();
			targetEntries = targetList;
			LoadEntries();
		}
		/// <summary>
		/// Appends every selected row to the caller's list, in the grid's selection order; a row
		/// selected and closed on twice in separate sessions is added twice, since no duplicate
		/// check is made.
		/// </summary>
		public void CopySelectedEntries()
		{
			if (EntriesGrid.SelectedItem != null)
			{
				foreach (var item2 in EntriesGrid.SelectedItems)
				{
					Cable item = item2 as Cable;
					// IndexOf finds the same object the grid holds, so entries[index] adds the
					// existing Cable instance, not a copy.
					int index = entries.IndexOf(item);
					targetEntries.Add(entries[index]);
				}
			}
		}
		/// <summary>
		/// Builds one Cable per matching child element of the loaded XML, appends it to entries and
		/// then binds the grid. Each read attribute must be present, and the consumer flag must be
		/// text bool.Parse accepts, such as the "True" or "False" that SaveToXml writes. Otherwise
		/// the exception leaves this method and the constructor.
		/// </summary>
		public void LoadEntries()
		{
			XElement xElement = LoadXml();
			// LoadXml returns null after showing its own message box, so a missing or broken file
			// just leaves the grid empty.
			if (xElement != null)
			{
				foreach (XElement item3 in xElement.Elements(StringTable.Get(1641624176)))
				{
					var item = new Cable()
					{
						Vorzeichen = item3.Attribute(StringTable.Get(1641613641)).Value,
						Zähler = StringTable.Get(1641615105),
						Funktion = item3.Attribute(StringTable.Get(1641613623)).Value,
						StartPunkt = item3.Attribute(StringTable.Get(1641624169)).Value,
						Typ = item3.Attribute(StringTable.Get(1641613690)).Value,
						Querschnitt = item3.Attribute(StringTable.Get(1641624474)).Value,
						Spannung = item3.Attribute(StringTable.Get(1641624460)).Value,
						Strom = item3.Attribute(StringTable.Get(1641624507)).Value,
						Leistung = item3.Attribute(StringTable.Get(1641624503)).Value,
						Länge = item3.Attribute(StringTable.Get(1641624486)).Value,
						Bemerkung = item3.Attribute(StringTable.Get(1641613668)).Value,
						Sonstiges = item3.Attribute(StringTable.Get(1641613684)).Value,
						Gruppe = item3.Attribute(StringTable.Get(1641612688)).Value,
						Verbraucher = bool.Parse(item3.Attribute(StringTable.Get(1641624530)).Value)
					};
					item.SetId(string.Empty);
					entries.Add(item);
				}
			}
			// Clearing ItemsSource before assigning the same list again forces the grid to rebuild
			// its rows from the current list contents.
			EntriesGrid.ItemsSource = null;
			EntriesGrid.CanUserAddRows = false;
			EntriesGrid.CanUserSortColumns = false;
			EntriesGrid.ItemsSource = entries;
		}
		/// <summary>
		/// Removes only the row in SelectedItem, even when several rows are selected, and then
		/// rebinds the grid; any exception during removal or rebinding is swallowed without a
		/// message.
		/// </summary>
		public void DeleteSelectedEntry()
		{
			if (EntriesGrid.SelectedItem != null)
			{
				try
				{
					entries.Remove((Cable)EntriesGrid.SelectedItem);
					EntriesGrid.ItemsSource = null;
					EntriesGrid.ItemsSource = entries;
				}
				catch 
				{
				}
			}
		}
		/// <summary>
		/// Rewrites the whole file from entries every time. Any failure, such as an unwritable path
		/// or a null attribute value, is reported in a message box.
		/// </summary>
		public void SaveToXml()
		{
			try
			{
				XElement xElement = new XElement(StringTable.Get(1641614799));
				if (entries != null)
				{
					foreach (Cable item in entries)
					{
						// Writes one element per entry with all fields as attributes; the bool
						// consumer flag becomes text that bool.Parse in LoadEntries accepts. The
						// id and counter attributes are not among those LoadEntries reads back; on
						// load the counter comes from a fixed table string and SetId is called
						// with an empty string.
						XElement content = new XElement(StringTable.Get(1641624176), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.Get(1641622978), item.GetId()),
							new XAttribute(StringTable.Get(1641613641), item.Vorzeichen),
							new XAttribute(StringTable.Get(1641614321), item.Zähler),
							new XAttribute(StringTable.Get(1641613623), item.Funktion),
							new XAttribute(StringTable.Get(1641624169), item.StartPunkt),
							new XAttribute(StringTable.Get(1641613690), item.Typ),
							new XAttribute(StringTable.Get(1641624474), item.Querschnitt),
							new XAttribute(StringTable.Get(1641624460), item.Spannung),
							new XAttribute(StringTable.Get(1641624507), item.Strom),
							new XAttribute(StringTable.Get(1641624503), item.Leistung),
							new XAttribute(StringTable.Get(1641624486), item.Länge),
							new XAttribute(StringTable.Get(1641613668), item.Bemerkung),
							new XAttribute(StringTable.Get(1641613684), item.Sonstiges),
							new XAttribute(StringTable.Get(1641612688), item.Gruppe),
							new XAttribute(StringTable.Get(1641624530), item.Verbraucher)
						});
						xElement.Add(content);
					}
				}
				// Uses the same data path and file name as LoadXml, so the next window instance
				// loads what is written here.
				xElement.Save(AppEnvironment.GetCurrent().GetDataPath() + StringTable.Get(1641651181));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}
		/// <summary>
		/// Loads the XML root element from the data folder; on any failure it shows the stack trace
		/// and message in a box and returns null.
		/// </summary>
		XElement LoadXml()
		{
			try
			{
				return XElement.Load(AppEnvironment.GetCurrent().GetDataPath() + StringTable.Get(1641651181));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			return null;
		}
		private void DeleteButton_Click(object sender, RoutedEventArgs e)
		{
			DeleteSelectedEntry();
		}
		/// <summary>
		/// Double-clicking a selected row closes the window, and Window_Closing then copies the
		/// selection into the caller's list; a double-click with nothing selected does nothing.
		/// </summary>
		private void EntriesGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (EntriesGrid.SelectedItem == null)
			{
				return;
			}
			Close();
		}
		/// <summary>
		/// Escape also closes through Window_Closing, so any rows still selected are copied to the
		/// caller's list as well.
		/// </summary>
		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Close();
			}
		}
		/// <summary>
		/// Moves the selected entry one place up; IndexOf gives -1 when nothing is selected and 0
		/// for the first row, and both fail the guard. Example: a row at index 3 is removed and
		/// reinserted at index 2.
		/// </summary>
		private void MoveUpButton_Click(object sender, RoutedEventArgs e)
		{
			Cable item = EntriesGrid.SelectedItem as Cable;
			int num = entries.IndexOf(item);
			if (num > 0)
			{
				entries.Remove(item);
				entries.Insert(num - 1, item);
				EntriesGrid.SelectedItem = item;
			}
			// Refresh makes the grid re-read the list, since entries was changed in place without
			// rebinding.
			EntriesGrid.Items.Refresh();
		}
		/// <summary>
		/// Moves the selected entry one place down. Example: with 5 entries a row at index 3 moves
		/// to index 4, and a row at index 4 fails the guard and stays last.
		/// </summary>
		private void MoveDownButton_Click(object sender, RoutedEventArgs e)
		{
			Cable item = EntriesGrid.SelectedItem as Cable;
			int num = entries.IndexOf(item);
			// When nothing is selected, num is -1 and the guard skips the move.
			if (num >= 0 && num < entries.Count - 1)
			{
				entries.Remove(item);
				entries.Insert(num + 1, item);
				EntriesGrid.SelectedItem = item;
			}
			EntriesGrid.Items.Refresh();
		}
		/// <summary>
		/// Runs on every close path; the XML is rewritten first, then the current grid selection is
		/// appended to the caller's list.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			SaveToXml();
			CopySelectedEntries();
		}
		/// <summary>
		/// Exports entries to a workbook chosen in a save dialog. A template workbook from the data
		/// folder is copied over the chosen path, and one row per entry is filled in a named
		/// worksheet. The file is then added to the recent-files list. Errors are shown in a
		/// message box, and the cursor is reset in every case.
		/// </summary>
		private void SaveButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				int num3;
				CommonSaveFileDialog dialog = new CommonSaveFileDialog();
				dialog.Title = StringTable.Get(1641622764);
				dialog.InitialDirectory = StringTable.Get(1641622296);
				dialog.AddToMostRecentlyUsedList = false;
				dialog.DefaultDirectory = StringTable.Get(1641622296);
				// EnsureFileExists is off so that a new file name can be chosen. The existing-file
				// case is handled by the delete below.
				dialog.EnsureFileExists = false;
				dialog.EnsurePathExists = true;
				dialog.EnsureReadOnly = false;
				dialog.EnsureValidNames = true;
				dialog.ShowPlacesList = true;
				dialog.DefaultExtension = StringTable.Get(1641628249);
				dialog.DefaultFileName = StringTable.Get(1641650953);
				dialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641628562)));
				if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					// The wait cursor is set only after the dialog is confirmed, and it is cleared
					// after the try/catch so that an exception does not leave it set.
					Mouse.OverrideCursor = Cursors.Wait;
					if (File.Exists(dialog.FileName))
					{
						File.Delete(dialog.FileName);
					}
					// File.Copy without overwrite would throw if the file were still there, which
					// is why the delete above must run first.
					File.Copy(AppEnvironment.GetCurrent().GetDataPath() + StringTable.Get(1641650992), dialog.FileName);
					using (ExcelPackage package = new ExcelPackage(new FileInfo(dialog.FileName)))
					{
						ExcelWorksheet worksheet;
						// The worksheet is looked up by a fixed name, so the template must contain
						// a sheet with that name.
						worksheet = package.Workbook.Worksheets[StringTable.Get(1641647767)];
                        if (entries.Count > 0)
                        {
                            // Data rows start at row 5 of the worksheet, the same start row
                            // ImportButton_Click reads from.
                            num3 = 5;
                            for (int i = 0; i < entries.Count; i++)
                            {
                                ExcelRange excelRange = worksheet.Cells;
                                string text = StringTable.Get(1641624516);
                                // Each cell address is a column letter string from the table
                                // followed by the row number. Example: entry i = 2 goes to row 7,
                                // so column prefix X gives address X7.
                                int num4 = i + num3;
                                // A fresh GUID is written for every exported row; import accepts a
                                // row only when this column parses as a GUID, so the value serves
                                // as the row marker.
                                excelRange[text + num4.ToString()].Value = Guid.NewGuid().ToString();
                                ExcelRange excelRange2 = worksheet.Cells;
                                string text2 = StringTable.Get(1641628609);
                                num4 = i + num3;
                                excelRange2[text2 + num4.ToString()].Value = entries[i].Vorzeichen;
                                ExcelRange excelRange3 = worksheet.Cells;
                                string text3 = StringTable.Get(1641628665);
                                num4 = i + num3;
                                excelRange3[text3 + num4.ToString()].Value = entries[i].Zähler;
                                ExcelRange excelRange4 = worksheet.Cells;
                                string text4 = StringTable.Get(1641614540);
                                num4 = i + num3;
                                excelRange4[text4 + num4.ToString()].Value = entries[i].Gruppe;
                                ExcelRange excelRange5 = worksheet.Cells;
                                string text5 = StringTable.Get(1641628657);
                                num4 = i + num3;
                                // The consumer flag is written as one of two table strings; import
                                // sets Verbraucher to true only when the cell equals the string
                                // written here for true.
                                excelRange5[text5 + num4.ToString()].Value = ((!entries[i].Verbraucher) ? StringTable.Get(1641651037) : StringTable.Get(1641651016));
                                ExcelRange excelRange6 = worksheet.Cells;
                                string text6 = StringTable.Get(1641614433);
                                num4 = i + num3;
                                excelRange6[text6 + num4.ToString()].Value = entries[i].Funktion;
                                ExcelRange excelRange7 = worksheet.Cells;
                                string text7 = StringTable.Get(1641628649);
                                num4 = i + num3;
                                excelRange7[text7 + num4.ToString()].Value = entries[i].StartPunkt;
                                ExcelRange excelRange8 = worksheet.Cells;
                                string text8 = StringTable.Get(1641628641);
                                num4 = i + num3;
                                excelRange8[text8 + num4.ToString()].Value = entries[i].Typ;
                                ExcelRange excelRange9 = worksheet.Cells;
                                string text9 = StringTable.Get(1641628441);
                                num4 = i + num3;
                                excelRange9[text9 + num4.ToString()].Value = entries[i].Querschnitt;
                                ExcelRange excelRange10 = worksheet.Cells;
                                string text10 = StringTable.Get(1641628433);
                                num4 = i + num3;
                                excelRange10[text10 + num4.ToString()].Value = entries[i].Spannung;
                                ExcelRange excelRange11 = worksheet.Cells;
                                string text11 = StringTable.Get(1641628425);
                                num4 = i + num3;
                                excelRange11[text11 + num4.ToString()].Value = entries[i].Strom;
                                ExcelRange excelRange12 = worksheet.Cells;
                                string text12 = StringTable.Get(1641628417);
                                num4 = i + num3;
                                excelRange12[text12 + num4.ToString()].Value = entries[i].Leistung;
                                ExcelRange excelRange13 = worksheet.Cells;
                                string text13 = StringTable.Get(1641628473);
                                num4 = i + num3;
                                excelRange13[text13 + num4.ToString()].Value = entries[i].Länge;
                                ExcelRange excelRange14 = worksheet.Cells;
                                string text14 = StringTable.Get(1641628465);
                                num4 = i + num3;
                                excelRange14[text14 + num4.ToString()].Value = entries[i].Bemerkung;
                                ExcelRange excelRange15 = worksheet.Cells;
                                string text15 = StringTable.Get(1641628457);
                                num4 = i + num3;
                                excelRange15[text15 + num4.ToString()].Value = entries[i].Sonstiges;
                            }
                        }
						package.Save();
					}
					// The entry is added to the list object returned by GetRecentFiles with the
					// current time as its last-opened time; nothing here saves that list.
					List<RecentFileEntry> list = AppEnvironment2.GetCurrent().GetRecentFiles();
					RecentFileEntry item = new RecentFileEntry
					{
						Pfad = dialog.FileName
					};
					item.SetLastOpened(DateTime.Now);
					list.Add(item);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Runs after both success and caught failure; Activate brings this window back to the
			// front after the dialog.
			Mouse.OverrideCursor = null;
			Activate();
		}
		/// <summary>
		/// Replaces entries with the rows read from a workbook chosen in an open dialog, then
		/// rebinds the grid. If the dialog is cancelled, the rebinding runs on the unchanged list.
		/// Errors are shown in a message box, and the cursor is reset in every case.
		/// </summary>
		private void ImportButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				int num2;
				int num4;
				CommonOpenFileDialog dialog = new CommonOpenFileDialog();
				dialog.Title = StringTable.Get(1641627903);
				dialog.IsFolderPicker = false;
				dialog.InitialDirectory = StringTable.Get(1641622296);
				dialog.AddToMostRecentlyUsedList = true;
				dialog.AllowNonFileSystemItems = false;
				dialog.DefaultDirectory = StringTable.Get(1641622296);
				dialog.EnsureFileExists = true;
				dialog.EnsurePathExists = true;
				dialog.EnsureReadOnly = false;
				dialog.EnsureValidNames = true;
				dialog.Multiselect = false;
				dialog.ShowPlacesList = true;
				dialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641628562)));
				if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					// Rows are collected into a new list, which replaces entries only after the
					// whole workbook is read. targetEntries still points at whatever it held
					// before.
					List<Cable> imported = new List<Cable>();
					int num3;
					using (ExcelPackage package = new ExcelPackage(new FileInfo(dialog.FileName)))
					{
						// num2 is the offset from the first data row 5, and num4 counts
						// consecutive rows without a valid id; reading stops after 10 such rows in
						// a row.
						num2 = 0;
						num3 = 5;
						num4 = 0;
						while (num4 < 10)
						{
							ExcelWorksheet worksheet;
							worksheet = package.Workbook.Worksheets[StringTable.Get(1641647767)];
							string id = string.Empty;
							string sign = string.Empty;
							string counter = string.Empty;
							string group = string.Empty;
							string consumer = string.Empty;
							string function = string.Empty;
							string startPoint = string.Empty;
							string type = string.Empty;
							string crossSection = string.Empty;
							string voltage = string.Empty;
							string current = string.Empty;
							string power = string.Empty;
							string length = string.Empty;
							string remark = string.Empty;
							string other = string.Empty;
							// Each empty cell leaves its field as an empty string; a non-empty
							// cell is taken through ToString, so numeric cells arrive as their
							// text form.
							if (worksheet.Cells[StringTable.Get(1641624516) + (num3 + num2)].Value != null)
							{
								id = worksheet.Cells[StringTable.Get(1641624516) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628609) + (num3 + num2)].Value != null)
							{
								sign = worksheet.Cells[StringTable.Get(1641628609) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628665) + (num3 + num2)].Value != null)
							{
								counter = worksheet.Cells[StringTable.Get(1641628665) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641614540) + (num3 + num2)].Value != null)
							{
								group = worksheet.Cells[StringTable.Get(1641614540) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628657) + (num3 + num2)].Value != null)
							{
								consumer = worksheet.Cells[StringTable.Get(1641628657) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641614433) + (num3 + num2)].Value != null)
							{
								function = worksheet.Cells[StringTable.Get(1641614433) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628649) + (num3 + num2)].Value != null)
							{
								startPoint = worksheet.Cells[StringTable.Get(1641628649) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628641) + (num3 + num2)].Value != null)
							{
								type = worksheet.Cells[StringTable.Get(1641628641) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628441) + (num3 + num2)].Value != null)
							{
								crossSection = worksheet.Cells[StringTable.Get(1641628441) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628433) + (num3 + num2)].Value != null)
							{
								voltage = worksheet.Cells[StringTable.Get(1641628433) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628425) + (num3 + num2)].Value != null)
							{
								current = worksheet.Cells[StringTable.Get(1641628425) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628417) + (num3 + num2)].Value != null)
							{
								power = worksheet.Cells[StringTable.Get(1641628417) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628473) + (num3 + num2)].Value != null)
							{
								length = worksheet.Cells[StringTable.Get(1641628473) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628465) + (num3 + num2)].Value != null)
							{
								remark = worksheet.Cells[StringTable.Get(1641628465) + (num3 + num2)].Value.ToString();
							}
							if (worksheet.Cells[StringTable.Get(1641628457) + (num3 + num2)].Value != null)
							{
								other = worksheet.Cells[StringTable.Get(1641628457) + (num3 + num2)].Value.ToString();
							}
							// Only rows whose id column parses as a GUID become entries; the
							// parsed GUID itself is discarded, and SetId is called with an empty
							// string as in LoadEntries.
							if (Guid.TryParse(id, out _))
							{
								Cable cable = new Cable
								{
									Vorzeichen = sign,
									Zähler = counter,
									Gruppe = group,
									Verbraucher = (consumer == StringTable.Get(1641651016)),
									Funktion = function,
									StartPunkt = startPoint,
									Typ = type,
									Querschnitt = crossSection,
									Spannung = voltage,
									Strom = current,
									Leistung = power,
									Länge = length,
									Bemerkung = remark,
									Sonstiges = other
								};
								cable.SetId(string.Empty);
								imported.Add(cable);
								// A valid row resets the miss counter, so gaps of up to 9 rows are
								// skipped. Example: valid rows 5 to 7 followed by empty rows end
								// the loop after row 17 has been read.
								num4 = 0;
							}
							else
							{
								num4++;
							}
							num2++;
						}
					}
					// Only the list bound to the grid is replaced; closing the window afterwards
					// writes these imported rows to the XML file.
					entries = imported;
				}
				// Rebinding is needed because entries may now be a different list object than the
				// one the grid was bound to.
				EntriesGrid.ItemsSource = null;
				EntriesGrid.CanUserAddRows = false;
				EntriesGrid.ItemsSource = entries;
			}
			catch (Exception ex)
			{
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			Mouse.OverrideCursor = null;
			Activate();
		}
	}
}
