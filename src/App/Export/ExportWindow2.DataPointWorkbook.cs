/*
 * Loads the rows of a data point table from an SQLite file into the window's dataPoints2 list,
 * turns them into DeviceItem entries in bmItems, clears and refills that table, orders lists of
 * points, and drives the Excel export from a save dialog. Each database method opens its own
 * connection and runs its statements in one transaction. Each shows any exception in a message box
 * instead of passing it on, so a caller cannot tell a failure from an empty result. LoadEquipments
 * calls LoadDatapoints first and builds on its list, and both replace their list field on every
 * call. The click handler builds the target path and hands it, with the chosen filter index, to
 * ExportProjectToExcel.
 */
using DiagramDesigner;
using DiagramDesigner.Klassen;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Data;
using System.Diagnostics;
using Xceed.Wpf.Toolkit;


using System.Windows.Controls;

using System.IO.Compression;

using MahApps.Metro.Controls;

using System.Runtime.InteropServices;




using MenuItem = System.Windows.Controls.MenuItem;

using MessageBox = Xceed.Wpf.Toolkit.MessageBox;


using UserControl = System.Windows.Controls.UserControl;



using OfficeOpenXml;

using OfficeOpenXml.ConditionalFormatting;

using OfficeOpenXml.ConditionalFormatting.Contracts;

using OfficeOpenXml.DataValidation;

using OfficeOpenXml.Drawing.Chart;

using OfficeOpenXml.Style;

using OfficeOpenXml.Table.PivotTable;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{






		/// <summary>
		/// Replaces dataPoints2 with the rows of the query, one ExcelExport_Datenpunkt per row,
		/// reading fifteen text columns by position. Errors end in a message box and never reach
		/// the caller.
		/// </summary>
		public void LoadDatapoints(string databasePath)
		{
			using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
			{
				sQLiteConnection.ParseViaFramework = true;
				// The list is replaced before the connection opens. After a failed open it stays
				// empty, and after a failure while reading it holds the rows read up to that
				// point.
				this.dataPoints2 = new List<ExcelExport_Datenpunkt>();
				try
				{
					sQLiteConnection.Open();
					using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
					{
						// The read runs inside a transaction that is committed after the reader is
						// closed. If an exception leaves the block first, disposal ends the
						// transaction without commit, which changes nothing for a read.
						using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
						{
							sQLiteCommand.CommandText = StringTable.sj(1641627911);
							// The positions 0 to 14 below must match the select list of this
							// query. A change in the column order of the query shifts the fields
							// silently, as long as every column still holds text.
							SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
							while (sQLiteDataReader.Read())
							{
								ExcelExport_Datenpunkt excelExport_Datenpunkt = new ExcelExport_Datenpunkt();
								// GetString returns a value only for text. A NULL in any of the
								// fifteen positions throws, the loop stops, and the exception goes
								// to the catch below.
								excelExport_Datenpunkt.SeitenID = sQLiteDataReader.GetString(0);
								excelExport_Datenpunkt.DatenpunktID = sQLiteDataReader.GetString(1);
								excelExport_Datenpunkt.RelationID = sQLiteDataReader.GetString(2);
								// These installation and equipment fields are not read from this
								// table. Empty strings keep later string comparisons and writes
								// free of null.
								excelExport_Datenpunkt.Anlage = "";
								excelExport_Datenpunkt.AnlageBeschreibung = "";
								excelExport_Datenpunkt.Gewerk = "";
								excelExport_Datenpunkt.Betriebsmittel_Vorzeichen = "";
								excelExport_Datenpunkt.Betriebsmittel_Zähler = "";
								excelExport_Datenpunkt.Betriebsmittel_Funktionstext = "";
								excelExport_Datenpunkt.Betriebsmittel_Graviertext = "";
								excelExport_Datenpunkt.Betriebsmittel_Montageort = "";
								excelExport_Datenpunkt.Betriebsmittel_TechnischeAngabe = "";
								excelExport_Datenpunkt.Art = sQLiteDataReader.GetString(3);
								excelExport_Datenpunkt.Kommunikation = sQLiteDataReader.GetString(4);
								excelExport_Datenpunkt.Funktion = sQLiteDataReader.GetString(5);
								excelExport_Datenpunkt.FunktionKurz = sQLiteDataReader.GetString(6);
								excelExport_Datenpunkt.Signal = sQLiteDataReader.GetString(7);
								excelExport_Datenpunkt.Vorzeichen = sQLiteDataReader.GetString(8);
								excelExport_Datenpunkt.Zähler = sQLiteDataReader.GetString(9);
								excelExport_Datenpunkt.Typ = sQLiteDataReader.GetString(10);
								excelExport_Datenpunkt.Sonstiges = sQLiteDataReader.GetString(11);
								excelExport_Datenpunkt.Bemerkung = sQLiteDataReader.GetString(12);
								excelExport_Datenpunkt.Funktion_Funktionsliste = sQLiteDataReader.GetString(13);
								excelExport_Datenpunkt.Zusatzfeld = sQLiteDataReader.GetString(14);
								this.dataPoints2.Add(excelExport_Datenpunkt);
							}
							// The reader is closed before the commit and before the connection
							// closes.
							sQLiteDataReader.Close();
							sQLiteTransaction.Commit();
						}
					}
					sQLiteConnection.Close();
				}
				catch (Exception ex)
				{
					// The stack trace becomes the text and the exception message the caption.
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				// A second Close after the catch makes sure the connection is also closed on the
				// error path. Close on a connection that is already closed does nothing, and any
				// exception here is swallowed.
				try
				{
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Reads the data points of a page into bmItems, one DeviceItem per row, with the same query
		/// as LoadDatapoints. The equipment and installation fields start empty; the export methods
		/// fill them from their equipment rows, and the counts and VDI columns from the catalogue.
		/// </summary>
		public void LoadEquipments(string databasePath)
		{
			// Reads the rows through LoadDatapoints, so dataPoints2 holds the same page afterwards.
			LoadDatapoints(databasePath);
			// Each call creates a new list, so entries from an earlier load do not remain.
			this.bmItems = new List<DeviceItem>();
			// Holds whatever LoadDatapoints left behind: empty after a failed open, partial after
			// a failed read, with no signal of which.
			foreach (ExcelExport_Datenpunkt point in this.dataPoints2)
			{
				DeviceItem deviceItem = new DeviceItem();
				// The relation to the equipment stands in the Kennzeichen column of the device.
				deviceItem.SeitenID = point.SeitenID;
				deviceItem.Kennzeichen = point.RelationID;
				deviceItem.Art = point.Art;
				deviceItem.Kommunikation = point.Kommunikation;
				deviceItem.Funktion = point.Funktion;
				deviceItem.FunktionKurz = point.FunktionKurz;
				deviceItem.Signal = point.Signal;
				deviceItem.Vorzeichen = point.Vorzeichen;
				deviceItem.Zähler = point.Zähler;
				deviceItem.Typ = point.Typ;
				deviceItem.Sonstiges = point.Sonstiges;
				deviceItem.Bemerkung = point.Bemerkung;
				deviceItem.Funktion_Funktionsliste = point.Funktion_Funktionsliste;
				deviceItem.Zusatzfeld = point.Zusatzfeld;
				// Not in the page data. Empty strings, so the matches of the
				// callers never meet null.
				deviceItem.Anlage = "";
				deviceItem.AnlageBeschreibung = "";
				deviceItem.Gewerk = "";
				deviceItem.Betriebsmittel_Vorzeichen = "";
				deviceItem.Betriebsmittel_Zähler = "";
				deviceItem.Betriebsmittel_Funktionstext = "";
				deviceItem.Graviertext = "";
				deviceItem.Betriebsmittel_Montageort = "";
				deviceItem.TechnischeAngabe = "";
				deviceItem.Kommunikation_Ebene = "";
				deviceItem.Kommunikation_Geraet = "";
				this.bmItems.Add(deviceItem);
			}
		}

		/// <summary>
		/// Runs one statement from the string table, without parameters, inside its own transaction
		/// on a new connection. Errors go to a message box as in LoadDatapoints, so a failed clear
		/// is not reported to the caller.
		/// </summary>
		public void ClearDatabase(string databasePath)
		{
			using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
			{
				sQLiteConnection.ParseViaFramework = true;
				try
				{
					sQLiteConnection.Open();
					using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
					{
						using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
						{
							sQLiteCommand.CommandText = StringTable.sj(1641627943);
							// If this throws, Commit is skipped and disposal of the transaction
							// rolls it back, leaving the table as it was.
							sQLiteCommand.ExecuteNonQuery();
							sQLiteTransaction.Commit();
						}
					}
					sQLiteConnection.Close();
				}
				catch (Exception ex)
				{
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Writes every item of the list as one row, all within a single transaction. The fifteen
		/// fields of the item are bound first, then eighty further parameters all set to empty
		/// strings, which makes ninety-five per row.
		/// </summary>
		public void InsertItems(string databasePath, List<ExcelExport_Datenpunkt> items)
		{
			using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), databasePath)))
			{
				sQLiteConnection.ParseViaFramework = true;
				try
				{
					sQLiteConnection.Open();
					using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
					{
						using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
						{
							// An empty list commits an empty transaction and writes nothing. A
							// null list throws here and ends in the message box.
							foreach (ExcelExport_Datenpunkt excelExport_Datenpunkt in items)
							{
								// The statement is put together again on each pass from two table
								// strings, and the text is the same for every item.
								string text = StringTable.sj(1641616368);
								text += StringTable.sj(1641615831);
								sQLiteCommand.CommandText = text;
								// Clearing is needed because the same command is reused for every
								// item. Without it, the parameters of the previous row would stay
								// on the command next to the new ones.
								sQLiteCommand.Parameters.Clear();
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615913), excelExport_Datenpunkt.SeitenID);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615961), excelExport_Datenpunkt.DatenpunktID);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617283), excelExport_Datenpunkt.RelationID);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617333), excelExport_Datenpunkt.Art);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617312), excelExport_Datenpunkt.Kommunikation);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617365), excelExport_Datenpunkt.Funktion);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617349), excelExport_Datenpunkt.FunktionKurz);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617385), excelExport_Datenpunkt.Signal);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615957), excelExport_Datenpunkt.Vorzeichen);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641615943), excelExport_Datenpunkt.Zähler);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617383), excelExport_Datenpunkt.Typ);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617170), excelExport_Datenpunkt.Bemerkung);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617155), excelExport_Datenpunkt.Sonstiges);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617204), excelExport_Datenpunkt.Funktion_Funktionsliste);
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617184), excelExport_Datenpunkt.Zusatzfeld);
								// From here on, eighty parameters get an empty string, so the new
								// row holds empty text in those columns rather than NULL.
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617244), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617227), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617274), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617257), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616536), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616535), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616518), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616565), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616548), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616595), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616579), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616627), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616611), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616403), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616387), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616435), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616419), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616467), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616451), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616499), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616483), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616787), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616771), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616819), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616803), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616851), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616835), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616883), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616867), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616659), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616643), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616691), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616675), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616723), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616707), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616755), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641616739), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618067), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618051), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618099), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618083), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618131), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618115), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618163), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618147), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617939), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617923), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617971), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617955), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618003), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617987), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618035), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618019), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618323), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618307), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618355), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618339), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618387), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618371), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618419), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618403), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618195), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618179), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618227), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618211), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618259), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618243), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618291), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641618275), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617555), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617539), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617587), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617571), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617619), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617603), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617651), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617635), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617427), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617411), "");
								sQLiteCommand.Parameters.AddWithValue(StringTable.sj(1641617459), "");
								// The statement runs once per item. If item five throws, for
								// instance, the commit is skipped and disposal of the transaction
								// rolls back items one to four as well, so the table keeps its
								// earlier content.
								sQLiteCommand.ExecuteNonQuery();
							}
							// Only here do the rows become visible, all at once.
							sQLiteTransaction.Commit();
						}
					}
					sQLiteConnection.Close();
				}
				catch (Exception ex)
				{
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns a new list ordered first by the key sequence from SplitSign and then, among
		/// equal ones, by the key sequence from SplitMeter, both compared by SequenceComparer. The
		/// list passed in keeps its order, since the LINQ sort builds a copy.
		/// </summary>
		public List<ExcelExport_Datenpunkt> SortDatapoints(List<ExcelExport_Datenpunkt> list)
		{
			DatapointSplitter splitter = new DatapointSplitter();
			// The selector delegate is created once and stored in DelegateCache.ToCodeObject, and
			// later calls reuse that same instance.
			splitter.Selector = DelegateCache.ToCodeObject ?? (DelegateCache.ToCodeObject = new Func<string, object>(DelegateCache.Instance.ConvertName));
			// OrderBy and ThenBy are stable, so points whose two keys compare equal stay in their
			// input order.
			list = list.OrderBy(new Func<ExcelExport_Datenpunkt, IEnumerable<object>>(splitter.SplitSign), new SequenceComparer<object>()).ThenBy(new Func<ExcelExport_Datenpunkt, IEnumerable<object>>(splitter.SplitMeter), new SequenceComparer<object>()).ToList<ExcelExport_Datenpunkt>();
			return list;
		}

		/// <summary>
		/// Returns a new list ordered by SeitenID, then Art, then Kommunikation, then Funktion,
		/// each with the default string comparison of the current culture. The query expression
		/// only selects each element unchanged.
		/// </summary>
		public List<ExcelExport_Datenpunkt> SortArticles(List<ExcelExport_Datenpunkt> list)
		{
			// Each key decides only when all earlier keys are equal. Two points on the same page
			// with Art "A" and "B" come out A first, whatever their Kommunikation; with equal page
			// and Art, Kommunikation decides. A null value sorts before any string, and ties on
			// all four keys keep input order.
			list = (from c in list.OrderBy((ExcelExport_Datenpunkt c) => c.SeitenID).ThenBy((ExcelExport_Datenpunkt c) => c.Art).ThenBy((ExcelExport_Datenpunkt c) => c.Kommunikation).ThenBy((ExcelExport_Datenpunkt c) => c.Funktion)
			select c).ToList<ExcelExport_Datenpunkt>();
			return list;
		}

		/// <summary>
		/// Handles the export button. It asks for a target file for the document selected in the
		/// tree, builds the final path from the chosen name and filter, exports, and adds the path
		/// to the recent file list. With no DocumentTreeItem selected, nothing happens.
		/// </summary>
		private void OnExportClick2(object sender, RoutedEventArgs e)
		{
			try
			{
				DocumentTreeItem documentTreeItem = ItemTree.SelectedItem as DocumentTreeItem;
				if (documentTreeItem != null)
				{
					CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog();
					commonSaveFileDialog.Title = StringTable.sj(1641622764);

					// Both the initial and the default folder are the project folder joined with a
					// table string.
					commonSaveFileDialog.InitialDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171);
					commonSaveFileDialog.AddToMostRecentlyUsedList = false;
					commonSaveFileDialog.DefaultDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171);
					commonSaveFileDialog.EnsureFileExists = false;
					commonSaveFileDialog.EnsurePathExists = true;
					commonSaveFileDialog.EnsureReadOnly = false;
					commonSaveFileDialog.EnsureValidNames = true;
					commonSaveFileDialog.ShowPlacesList = true;

					commonSaveFileDialog.DefaultExtension = StringTable.sj(1641628249);
					commonSaveFileDialog.DefaultFileName = documentTreeItem.NameItem + StringTable.sj(1641665165);
					// The two filters carry the same display text and differ only in their
					// pattern. Their position decides the suffix chosen below.
					commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641628562)));
					commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641646174)));

					commonSaveFileDialog.AlwaysAppendDefaultExtension = false;
					// On cancel nothing more runs, and the cursor reset at the end only sets null
					// again.
					if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
					{
						Mouse.OverrideCursor = Cursors.Wait;
						// Only the file name is kept here. The folder is added back from the
						// dialog result further down.
						string text = new FileInfo(commonSaveFileDialog.FileName).Name;
						// Cuts the name at the last occurrence of a table string, dropping it and
						// everything after it. If that string does not occur, LastIndexOf gives -1
						// and Substring(0, -1) throws ArgumentOutOfRangeException. The catch then
						// shows it and no export is done.
						text = text.Substring(0, text.LastIndexOf(StringTable.sj(1641621690)));
						// SelectedFileTypeIndex counts from one, so the first filter gives 1 and
						// the second 2. Any other value falls back to the same suffix as the first
						// filter.
						switch (commonSaveFileDialog.SelectedFileTypeIndex)
						{
						case 1:
							text += StringTable.sj(1641628249);
							break;
						case 2:
							text += StringTable.sj(1641646155);
							break;
						default:
							text += StringTable.sj(1641628249);
							break;
						}
						// The directory of the chosen file, a table string and the rebuilt name
						// form the path passed to the export and stored in the recent list.
						text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + StringTable.sj(1641615171) + text;
						// The raw filter index is passed along with the path. A value other than 1
						// or 2 therefore reaches the export unchanged, even though the path got
						// the first suffix.
						this.ExportProjectToExcel(documentTreeItem, text, commonSaveFileDialog.SelectedFileTypeIndex);
						// An entry with the current time is added to the list returned by
						// GetRecentFiles. Nothing in this method saves that list.
						List<RecentFileEntry> recentFiles = AppEnvironment2.Instance().GetRecentFiles();
						RecentFileEntry recentFile = new RecentFileEntry
						{
							Pfad = text
						};
						recentFile.SetTimestamp(DateTime.Now);
						recentFiles.Add(recentFile);
					}
				}
			}
			catch (Exception ex)
			{
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Runs on every path, after success, cancel or a caught exception, so the wait cursor
			// set above never stays.
			Mouse.OverrideCursor = null;
		}
	}
}
