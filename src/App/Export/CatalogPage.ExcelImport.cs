/*
 * Loads catalog detail rows from a user-chosen Excel workbook into the page's grid, and clears the
 * page on request. The import handler lets the user pick one file and opens it with EPPlus. It
 * then walks one named worksheet downward from row 3, reading a description cell, forty value
 * cells and a remark cell per row. Rows with a description become DescriptionRow objects in
 * DetailRows, which is then bound as the grid's ItemsSource; reading stops after five consecutive
 * rows without one. Errors during the import are shown in a message box, and the wait cursor is
 * cleared on both the success and the error path.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace App.Export
{
	public sealed partial class CatalogPage : Page
	{
		/// <summary>
		/// Handles the import button. Every step runs inside one try block, including the dialog,
		/// opening the file and reading cells. A failure at any of them therefore skips the grid
		/// rebinding below and goes straight to the message box. By then DetailRows may already
		/// hold a fresh, partly filled list that the grid does not show.
		/// </summary>
		private void OnImportClick(object sender, RoutedEventArgs e)
		{
			try
			{
				// The dialog is set up to pick a single existing file. The folder picker and
				// multiselect are both off, so FileName below holds exactly one path.
				CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
				commonOpenFileDialog.Title = StringTable.sj(1641627903);
				commonOpenFileDialog.IsFolderPicker = false;
				// InitialDirectory and DefaultDirectory are both taken from the same string table
				// entry.
				commonOpenFileDialog.InitialDirectory = StringTable.sj(1641622296);
				commonOpenFileDialog.AddToMostRecentlyUsedList = true;
				commonOpenFileDialog.AllowNonFileSystemItems = false;
				commonOpenFileDialog.DefaultDirectory = StringTable.sj(1641622296);
				// EnsureFileExists and EnsurePathExists make the dialog refuse a selection that
				// does not exist, so ExcelPackage is given a path the dialog has accepted.
				commonOpenFileDialog.EnsureFileExists = true;
				commonOpenFileDialog.EnsurePathExists = true;
				commonOpenFileDialog.EnsureReadOnly = false;
				commonOpenFileDialog.EnsureValidNames = true;
				commonOpenFileDialog.Multiselect = false;
				commonOpenFileDialog.ShowPlacesList = true;
				// Exactly one filter is added; both its display text and its extension pattern
				// come from the string table.
				commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641628562)));
				// On cancel the reading block is skipped, but execution still reaches the grid
				// rebinding after this block, which rebinds whatever DetailRows already holds.
				if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					// The wait cursor is set only after a file has been chosen; it is reset after
					// the try/catch.
					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
					// A new list replaces the previous one before any cell is read, so earlier
					// imported rows are dropped even if reading the workbook fails later.
					this.DetailRows = new List<CatalogPage.DescriptionRow>();
					// The using block disposes the package when the loop ends, and also when an
					// exception leaves the block.
					using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(commonOpenFileDialog.FileName)))
					{
						// rowOffset counts the rows already visited, so the sheet row being read
						// is firstRow + rowOffset: row 3 on the first pass, row 4 on the second,
						// and so on.
						int rowOffset = 0;
						int firstRow = 3;
						// emptyRows counts consecutive rows whose description cell is empty; any
						// row that has a description resets it to zero.
						int emptyRows = 0;
						// The loop ends after five consecutive rows without a description.
						// Example: descriptions in rows 3 and 4 and none in rows 5 to 9 give
						// emptyRows 1 to 5 on rows 5 to 9, so the loop exits after row 9 with two
						// rows imported. A gap of four or fewer blank rows is stepped over and
						// reading continues below it. There is no other upper bound on the row
						// number.
						while (emptyRows < 5)
						{
							// The worksheet is looked up by name on every pass and is the same
							// sheet each time. If no sheet has that name, an exception follows on
							// the cell access, and the catch handler reports it.
							ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[StringTable.sj(1641628583)];
							// All forty-two fields start as empty strings, so a cell with no value
							// ends up as an empty string in the resulting row, not null.
							string description = string.Empty;
							string vdi11 = string.Empty;
							string vdi12 = string.Empty;
							string vdi13 = string.Empty;
							string vdi14 = string.Empty;
							string vdi15 = string.Empty;
							string vdi16 = string.Empty;
							string vdi17 = string.Empty;
							string vdi18 = string.Empty;
							string vdi19 = string.Empty;
							string vdi20 = string.Empty;
							string vdi21 = string.Empty;
							string vdi22 = string.Empty;
							string vdi23 = string.Empty;
							string vdi24 = string.Empty;
							string vdi25 = string.Empty;
							string vdi26 = string.Empty;
							string vdi27 = string.Empty;
							string vdi28 = string.Empty;
							string vdi29 = string.Empty;
							string vdi30 = string.Empty;
							string vdi31 = string.Empty;
							string vdi32 = string.Empty;
							string vdi33 = string.Empty;
							string vdi34 = string.Empty;
							string vdi35 = string.Empty;
							string vdi36 = string.Empty;
							string vdi37 = string.Empty;
							string vdi38 = string.Empty;
							string vdi39 = string.Empty;
							string vdi40 = string.Empty;
							string vdi41 = string.Empty;
							string vdi42 = string.Empty;
							string vdi43 = string.Empty;
							string vdi44 = string.Empty;
							string vdi45 = string.Empty;
							string vdi46 = string.Empty;
							string vdi47 = string.Empty;
							string vdi48 = string.Empty;
							string vdi49 = string.Empty;
							string vdi50 = string.Empty;
							string remark = string.Empty;
							// Each cell address is a column prefix from the string table followed
							// by the current row number; on the first pass the prefix is followed
							// by "3". The check address and the read address are built the same
							// way, so the cell read is exactly the one just found non-null.
							string descriptionCheckAddress = StringTable.sj(1641624516) + (firstRow + rowOffset).ToString();
							// An empty cell has a null Value and leaves the field empty. A
							// non-null value is converted with ToString, so numbers and dates
							// arrive as their ToString text under the current culture.
							if (excelWorksheet.Cells[descriptionCheckAddress].Value != null)
							{
								string descriptionAddress = StringTable.sj(1641624516) + (firstRow + rowOffset).ToString();
								description = excelWorksheet.Cells[descriptionAddress].Value.ToString();
							}
							// The same check-then-read pattern repeats for each of the forty value
							// columns, vdi11 through vdi50, each with its own column prefix. Each
							// block writes only its own local, so the blocks do not depend on each
							// other's order.
							string vdi11CheckAddress = StringTable.sj(1641628609) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi11CheckAddress].Value != null)
							{
								string vdi11Address = StringTable.sj(1641628609) + (firstRow + rowOffset).ToString();
								vdi11 = excelWorksheet.Cells[vdi11Address].Value.ToString();
							}
							string vdi12CheckAddress = StringTable.sj(1641628665) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi12CheckAddress].Value != null)
							{
								string vdi12Address = StringTable.sj(1641628665) + (firstRow + rowOffset).ToString();
								vdi12 = excelWorksheet.Cells[vdi12Address].Value.ToString();
							}
							string vdi13CheckAddress = StringTable.sj(1641614540) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi13CheckAddress].Value != null)
							{
								string vdi13Address = StringTable.sj(1641614540) + (firstRow + rowOffset).ToString();
								vdi13 = excelWorksheet.Cells[vdi13Address].Value.ToString();
							}
							string vdi14CheckAddress = StringTable.sj(1641628657) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi14CheckAddress].Value != null)
							{
								string vdi14Address = StringTable.sj(1641628657) + (firstRow + rowOffset).ToString();
								vdi14 = excelWorksheet.Cells[vdi14Address].Value.ToString();
							}
							string vdi15CheckAddress = StringTable.sj(1641614433) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi15CheckAddress].Value != null)
							{
								string vdi15Address = StringTable.sj(1641614433) + (firstRow + rowOffset).ToString();
								vdi15 = excelWorksheet.Cells[vdi15Address].Value.ToString();
							}
							string vdi16CheckAddress = StringTable.sj(1641628649) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi16CheckAddress].Value != null)
							{
								string vdi16Address = StringTable.sj(1641628649) + (firstRow + rowOffset).ToString();
								vdi16 = excelWorksheet.Cells[vdi16Address].Value.ToString();
							}
							string vdi17CheckAddress = StringTable.sj(1641628641) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi17CheckAddress].Value != null)
							{
								string vdi17Address = StringTable.sj(1641628641) + (firstRow + rowOffset).ToString();
								vdi17 = excelWorksheet.Cells[vdi17Address].Value.ToString();
							}
							string vdi18CheckAddress = StringTable.sj(1641628441) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi18CheckAddress].Value != null)
							{
								string vdi18Address = StringTable.sj(1641628441) + (firstRow + rowOffset).ToString();
								vdi18 = excelWorksheet.Cells[vdi18Address].Value.ToString();
							}
							string vdi19CheckAddress = StringTable.sj(1641628433) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi19CheckAddress].Value != null)
							{
								string vdi19Address = StringTable.sj(1641628433) + (firstRow + rowOffset).ToString();
								vdi19 = excelWorksheet.Cells[vdi19Address].Value.ToString();
							}
							string vdi20CheckAddress = StringTable.sj(1641628425) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi20CheckAddress].Value != null)
							{
								string vdi20Address = StringTable.sj(1641628425) + (firstRow + rowOffset).ToString();
								vdi20 = excelWorksheet.Cells[vdi20Address].Value.ToString();
							}
							string vdi21CheckAddress = StringTable.sj(1641628417) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi21CheckAddress].Value != null)
							{
								string vdi21Address = StringTable.sj(1641628417) + (firstRow + rowOffset).ToString();
								vdi21 = excelWorksheet.Cells[vdi21Address].Value.ToString();
							}
							string vdi22CheckAddress = StringTable.sj(1641628473) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi22CheckAddress].Value != null)
							{
								string vdi22Address = StringTable.sj(1641628473) + (firstRow + rowOffset).ToString();
								vdi22 = excelWorksheet.Cells[vdi22Address].Value.ToString();
							}
							string vdi23CheckAddress = StringTable.sj(1641628465) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi23CheckAddress].Value != null)
							{
								string vdi23Address = StringTable.sj(1641628465) + (firstRow + rowOffset).ToString();
								vdi23 = excelWorksheet.Cells[vdi23Address].Value.ToString();
							}
							string vdi24CheckAddress = StringTable.sj(1641628457) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi24CheckAddress].Value != null)
							{
								string vdi24Address = StringTable.sj(1641628457) + (firstRow + rowOffset).ToString();
								vdi24 = excelWorksheet.Cells[vdi24Address].Value.ToString();
							}
							string vdi25CheckAddress = StringTable.sj(1641628449) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi25CheckAddress].Value != null)
							{
								string vdi25Address = StringTable.sj(1641628449) + (firstRow + rowOffset).ToString();
								vdi25 = excelWorksheet.Cells[vdi25Address].Value.ToString();
							}
							string vdi26CheckAddress = StringTable.sj(1641628505) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi26CheckAddress].Value != null)
							{
								string vdi26Address = StringTable.sj(1641628505) + (firstRow + rowOffset).ToString();
								vdi26 = excelWorksheet.Cells[vdi26Address].Value.ToString();
							}
							string vdi27CheckAddress = StringTable.sj(1641628497) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi27CheckAddress].Value != null)
							{
								string vdi27Address = StringTable.sj(1641628497) + (firstRow + rowOffset).ToString();
								vdi27 = excelWorksheet.Cells[vdi27Address].Value.ToString();
							}
							string vdi28CheckAddress = StringTable.sj(1641628489) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi28CheckAddress].Value != null)
							{
								string vdi28Address = StringTable.sj(1641628489) + (firstRow + rowOffset).ToString();
								vdi28 = excelWorksheet.Cells[vdi28Address].Value.ToString();
							}
							string vdi29CheckAddress = StringTable.sj(1641628481) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi29CheckAddress].Value != null)
							{
								string vdi29Address = StringTable.sj(1641628481) + (firstRow + rowOffset).ToString();
								vdi29 = excelWorksheet.Cells[vdi29Address].Value.ToString();
							}
							string vdi30CheckAddress = StringTable.sj(1641628537) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi30CheckAddress].Value != null)
							{
								string vdi30Address = StringTable.sj(1641628537) + (firstRow + rowOffset).ToString();
								vdi30 = excelWorksheet.Cells[vdi30Address].Value.ToString();
							}
							string vdi31CheckAddress = StringTable.sj(1641613101) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi31CheckAddress].Value != null)
							{
								string vdi31Address = StringTable.sj(1641613101) + (firstRow + rowOffset).ToString();
								vdi31 = excelWorksheet.Cells[vdi31Address].Value.ToString();
							}
							string vdi32CheckAddress = StringTable.sj(1641624184) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi32CheckAddress].Value != null)
							{
								string vdi32Address = StringTable.sj(1641624184) + (firstRow + rowOffset).ToString();
								vdi32 = excelWorksheet.Cells[vdi32Address].Value.ToString();
							}
							string vdi33CheckAddress = StringTable.sj(1641614568) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi33CheckAddress].Value != null)
							{
								string vdi33Address = StringTable.sj(1641614568) + (firstRow + rowOffset).ToString();
								vdi33 = excelWorksheet.Cells[vdi33Address].Value.ToString();
							}
							string vdi34CheckAddress = StringTable.sj(1641614560) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi34CheckAddress].Value != null)
							{
								string vdi34Address = StringTable.sj(1641614560) + (firstRow + rowOffset).ToString();
								vdi34 = excelWorksheet.Cells[vdi34Address].Value.ToString();
							}
							string vdi35CheckAddress = StringTable.sj(1641614360) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi35CheckAddress].Value != null)
							{
								string vdi35Address = StringTable.sj(1641614360) + (firstRow + rowOffset).ToString();
								vdi35 = excelWorksheet.Cells[vdi35Address].Value.ToString();
							}
							string vdi36CheckAddress = StringTable.sj(1641628529) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi36CheckAddress].Value != null)
							{
								string vdi36Address = StringTable.sj(1641628529) + (firstRow + rowOffset).ToString();
								vdi36 = excelWorksheet.Cells[vdi36Address].Value.ToString();
							}
							string vdi37CheckAddress = StringTable.sj(1641628522) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi37CheckAddress].Value != null)
							{
								string vdi37Address = StringTable.sj(1641628522) + (firstRow + rowOffset).ToString();
								vdi37 = excelWorksheet.Cells[vdi37Address].Value.ToString();
							}
							string vdi38CheckAddress = StringTable.sj(1641628515) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi38CheckAddress].Value != null)
							{
								string vdi38Address = StringTable.sj(1641628515) + (firstRow + rowOffset).ToString();
								vdi38 = excelWorksheet.Cells[vdi38Address].Value.ToString();
							}
							string vdi39CheckAddress = StringTable.sj(1641627804) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi39CheckAddress].Value != null)
							{
								string vdi39Address = StringTable.sj(1641627804) + (firstRow + rowOffset).ToString();
								vdi39 = excelWorksheet.Cells[vdi39Address].Value.ToString();
							}
							string vdi40CheckAddress = StringTable.sj(1641627797) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi40CheckAddress].Value != null)
							{
								string vdi40Address = StringTable.sj(1641627797) + (firstRow + rowOffset).ToString();
								vdi40 = excelWorksheet.Cells[vdi40Address].Value.ToString();
							}
							string vdi41CheckAddress = StringTable.sj(1641627790) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi41CheckAddress].Value != null)
							{
								string vdi41Address = StringTable.sj(1641627790) + (firstRow + rowOffset).ToString();
								vdi41 = excelWorksheet.Cells[vdi41Address].Value.ToString();
							}
							string vdi42CheckAddress = StringTable.sj(1641627783) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi42CheckAddress].Value != null)
							{
								string vdi42Address = StringTable.sj(1641627783) + (firstRow + rowOffset).ToString();
								vdi42 = excelWorksheet.Cells[vdi42Address].Value.ToString();
							}
							string vdi43CheckAddress = StringTable.sj(1641627824) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi43CheckAddress].Value != null)
							{
								string vdi43Address = StringTable.sj(1641627824) + (firstRow + rowOffset).ToString();
								vdi43 = excelWorksheet.Cells[vdi43Address].Value.ToString();
							}
							string vdi44CheckAddress = StringTable.sj(1641613065) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi44CheckAddress].Value != null)
							{
								string vdi44Address = StringTable.sj(1641613065) + (firstRow + rowOffset).ToString();
								vdi44 = excelWorksheet.Cells[vdi44Address].Value.ToString();
							}
							string vdi45CheckAddress = StringTable.sj(1641627817) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi45CheckAddress].Value != null)
							{
								string vdi45Address = StringTable.sj(1641627817) + (firstRow + rowOffset).ToString();
								vdi45 = excelWorksheet.Cells[vdi45Address].Value.ToString();
							}
							string vdi46CheckAddress = StringTable.sj(1641627810) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi46CheckAddress].Value != null)
							{
								string vdi46Address = StringTable.sj(1641627810) + (firstRow + rowOffset).ToString();
								vdi46 = excelWorksheet.Cells[vdi46Address].Value.ToString();
							}
							string vdi47CheckAddress = StringTable.sj(1641627867) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi47CheckAddress].Value != null)
							{
								string vdi47Address = StringTable.sj(1641627867) + (firstRow + rowOffset).ToString();
								vdi47 = excelWorksheet.Cells[vdi47Address].Value.ToString();
							}
							string vdi48CheckAddress = StringTable.sj(1641627860) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi48CheckAddress].Value != null)
							{
								string vdi48Address = StringTable.sj(1641627860) + (firstRow + rowOffset).ToString();
								vdi48 = excelWorksheet.Cells[vdi48Address].Value.ToString();
							}
							string vdi49CheckAddress = StringTable.sj(1641627853) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi49CheckAddress].Value != null)
							{
								string vdi49Address = StringTable.sj(1641627853) + (firstRow + rowOffset).ToString();
								vdi49 = excelWorksheet.Cells[vdi49Address].Value.ToString();
							}
							string vdi50CheckAddress = StringTable.sj(1641613072) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[vdi50CheckAddress].Value != null)
							{
								string vdi50Address = StringTable.sj(1641613072) + (firstRow + rowOffset).ToString();
								vdi50 = excelWorksheet.Cells[vdi50Address].Value.ToString();
							}
							// The remark column is read the same way as the value columns.
							string remarkCheckAddress = StringTable.sj(1641627846) + (firstRow + rowOffset).ToString();
							if (excelWorksheet.Cells[remarkCheckAddress].Value != null)
							{
								string remarkAddress = StringTable.sj(1641627846) + (firstRow + rowOffset).ToString();
								remark = excelWorksheet.Cells[remarkAddress].Value.ToString();
							}
							// Only the description decides whether a row is kept. A row that has
							// values or a remark but no description is dropped and counts toward
							// the empty-row limit. A description made only of spaces has a length
							// above zero, so that row is kept.
							if (description.Length > 0)
							{
								// Each kept row maps the description to Bezeichnung, vdi11 through
								// vdi50 to VdiValue11 through VdiValue50 one to one by number, and
								// the remark to Bemerkung.
								this.DetailRows.Add(new CatalogPage.DescriptionRow
								{
									Bezeichnung = description,
									VdiValue11 = vdi11,
									VdiValue12 = vdi12,
									VdiValue13 = vdi13,
									VdiValue14 = vdi14,
									VdiValue15 = vdi15,
									VdiValue16 = vdi16,
									VdiValue17 = vdi17,
									VdiValue18 = vdi18,
									VdiValue19 = vdi19,
									VdiValue20 = vdi20,
									VdiValue21 = vdi21,
									VdiValue22 = vdi22,
									VdiValue23 = vdi23,
									VdiValue24 = vdi24,
									VdiValue25 = vdi25,
									VdiValue26 = vdi26,
									VdiValue27 = vdi27,
									VdiValue28 = vdi28,
									VdiValue29 = vdi29,
									VdiValue30 = vdi30,
									VdiValue31 = vdi31,
									VdiValue32 = vdi32,
									VdiValue33 = vdi33,
									VdiValue34 = vdi34,
									VdiValue35 = vdi35,
									VdiValue36 = vdi36,
									VdiValue37 = vdi37,
									VdiValue38 = vdi38,
									VdiValue39 = vdi39,
									VdiValue40 = vdi40,
									VdiValue41 = vdi41,
									VdiValue42 = vdi42,
									VdiValue43 = vdi43,
									VdiValue44 = vdi44,
									VdiValue45 = vdi45,
									VdiValue46 = vdi46,
									VdiValue47 = vdi47,
									VdiValue48 = vdi48,
									VdiValue49 = vdi49,
									VdiValue50 = vdi50,
									Bemerkung = remark
								});
								// A kept row restarts the count of consecutive empty rows.
								emptyRows = 0;
							}
							else
							{
								// Another row without a description; when this reaches five, the
								// loop condition fails and reading stops.
								emptyRows++;
							}
							// Moves to the next sheet row whether or not this one was kept.
							rowOffset++;
						}
					}
				}
				// Clearing ItemsSource before assigning it again makes the grid rebind even when
				// DetailRows is the same list instance, as on the cancel path. List<T> sends no
				// change notifications, so assigning the same instance alone would not refresh the
				// grid.
				this.DataGrid121.ItemsSource = null;
				// Hides the grid's placeholder row for adding new entries, so the grid shows only
				// the rows in DetailRows.
				this.DataGrid121.CanUserAddRows = false;
				this.DataGrid121.ItemsSource = this.DetailRows;
			}
			catch (Exception ex)
			{
				// The stack trace is shown as the message text and the exception message as the
				// caption, with a single OK button and the Hand icon.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Reached after both the normal path and the catch block, so the wait cursor set above
			// is cleared either way. On cancel the cursor was never changed, and this line just
			// leaves it at the default.
			System.Windows.Input.Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Handles the reset button by delegating to ResetData and then forcing a garbage
		/// collection.
		/// </summary>
		private void OnResetClick(object sender, RoutedEventArgs e)
		{
			this.ResetData();
			// GC.Collect with no arguments forces an immediate, blocking collection of all
			// generations. Objects no longer referenced after ResetData are therefore reclaimed
			// now rather than at the runtime's next collection.
			System.GC.Collect();
		}
	}
}
