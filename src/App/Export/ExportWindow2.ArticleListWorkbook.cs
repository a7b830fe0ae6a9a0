/*
 * Builds an Excel article list for one tree item from a workbook template, and reads from or runs
 * a command on that item's SQLite database. ExportToExcel copies the template picked by
 * templateType and calls LoadItems and LoadArticles with the item's database path. It then takes
 * articleRows from this window, merges entries that ArticleMerger reports as the same article by
 * adding their quantities, and sorts the result with SortItems. Finally it writes the title block
 * and one row per article through EPPlus (OfficeOpenXml). LoadArticles2 replaces the articles2
 * field with one entry per row of a stored query, and ExecuteSqlCommand runs one stored command
 * inside a transaction. Both of these show errors in a message box and return normally, while
 * ExportToExcel passes its errors on.
 */
using DiagramDesigner;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{
		/// <summary>
		/// Builds the Excel export for one tree item. The steps are: copy the template, load the
		/// item's article data from its own database, merge and sort the articles, fill in the
		/// title block, then write one row per article. Any failure is passed on to the caller,
		/// which shows it.
		/// </summary>
		private void ExportToExcel(DocumentTreeItem item, string filePath, int templateType)
		{
			try
			{
				// File.Copy below does not overwrite, so an existing file at the target path is
				// removed first. Without this, the copy would throw and the export would end
				// with an error message.
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}
				// Template type 2 selects the second template resource. Type 1 and every other
				// value, for example 0 or 3, fall back to the same template as type 1.
				switch (templateType)
				{
				case 1:
					File.Copy(ContextHolder.GetCurrent().GetApplicationPath() + Resources.GetString(1641665378), filePath);
					break;
				case 2:
					File.Copy(ContextHolder.GetCurrent().GetApplicationPath() + Resources.GetString(1641664696), filePath);
					break;
				default:
					File.Copy(ContextHolder.GetCurrent().GetApplicationPath() + Resources.GetString(1641665378), filePath);
					break;
				}
				// Both loads get the same path: the project path, a resource prefix, the item's
				// GUID and a resource suffix. Each tree item therefore has its own database file,
				// keyed by its GuidItem.
				this.LoadItems(AppSession.GetCurrent().GetProjectPath() + Resources.GetString(1641615171) + item.GuidItem.ToString() + Resources.GetString(1641615227));
				this.LoadArticles(AppSession.GetCurrent().GetProjectPath() + Resources.GetString(1641615171) + item.GuidItem.ToString() + Resources.GetString(1641615227));
				// The merge reads this.articleRows right after the two load calls, so it works on
				// whatever those calls left in that field. Entries in the merged list are new
				// objects, so adding quantities never changes the loaded rows.
				List<ExcelExport_Artikel> excelExportArtikels = new List<ExcelExport_Artikel>();
				excelExportArtikels.AddRange(this.articleRows);
				// Holds one entry per distinct article, as decided by ArticleMerger.IsSameArticle.
				// The first occurrence of an article supplies every field except the summed
				// quantity.
				List<ExcelExport_Artikel> excelExportArtikels1 = new List<ExcelExport_Artikel>();
				for (int i = 0; i < excelExportArtikels.Count; i++)
				{
					// A fresh merger is made for each source entry because IsSameArticle compares
					// candidates against its Item. The same merger serves as both the Exists
					// predicate and the First selector.
					ExportWindow2.ArticleMerger merger = new ExportWindow2.ArticleMerger();
					merger.Item = excelExportArtikels[i];
					if (excelExportArtikels1.Exists(new Predicate<ExcelExport_Artikel>(merger.IsSameArticle)))
					{
						// Quantities are stored as strings. If the existing quantity cannot be
						// parsed, TryParse leaves num at 0. Parsing and ToString both use the
						// current culture.
						string menge = excelExportArtikels1.First<ExcelExport_Artikel>(new Func<ExcelExport_Artikel, bool>(merger.IsSameArticle)).Menge;
						string itemMenge = merger.Item.Menge;
						double num = 0;
						double.TryParse(menge, out num);
						double num1 = 0;
						// The quantity changes only when the new one parses. Example: "2" plus "3"
						// becomes "5"; an unparseable existing value plus "3" becomes "3"; "2"
						// plus "x" stays "2".
						if (double.TryParse(itemMenge, out num1))
						{
							excelExportArtikels1.First<ExcelExport_Artikel>(new Func<ExcelExport_Artikel, bool>(merger.IsSameArticle)).Menge = (num + num1).ToString();
						}
					}
					else
					{
						// The new entry copies the source item's fields but sets SeitenID,
						// ArtikelID, Anlage, AnlageBeschreibung, Gewerk and all Betriebsmittel_
						// fields to empty strings. Later duplicates add only their quantity to
						// this entry.
						excelExportArtikels1.Add(new ExcelExport_Artikel()
						{
							SeitenID = string.Empty,
							ArtikelID = string.Empty,
							Produktgruppe = merger.Item.Produktgruppe,
							Bezeichnung = merger.Item.Bezeichnung,
							Beschreibung = merger.Item.Beschreibung,
							Menge = merger.Item.Menge,
							Einheit = merger.Item.Einheit,
							EP = merger.Item.EP,
							Hersteller = merger.Item.Hersteller,
							HerstellerKurz = merger.Item.HerstellerKurz,
							Lieferant = merger.Item.Lieferant,
							Bestellnummer = merger.Item.Bestellnummer,
							EAN = merger.Item.EAN,
							Datenblatt = merger.Item.Datenblatt,
							Bauseits = merger.Item.Bauseits,
							Spannung = merger.Item.Spannung,
							Strom = merger.Item.Strom,
							Leistung = merger.Item.Leistung,
							Bemerkung = merger.Item.Bemerkung,
							Sonstiges = merger.Item.Sonstiges,
							Bereich = merger.Item.Bereich,
							Positionsart = merger.Item.Positionsart,
							LvKurz = merger.Item.LvKurz,
							LvLang = merger.Item.LvLang,
							Datei1Funktion = merger.Item.Datei1Funktion,
							Datei1Pfad = merger.Item.Datei1Pfad,
							Datei2Funktion = merger.Item.Datei2Funktion,
							Datei2Pfad = merger.Item.Datei2Pfad,
							Datei3Funktion = merger.Item.Datei3Funktion,
							Datei3Pfad = merger.Item.Datei3Pfad,
							Datei4Funktion = merger.Item.Datei4Funktion,
							Datei4Pfad = merger.Item.Datei4Pfad,
							Funktion = merger.Item.Funktion,
							Schein = merger.Item.Schein,
							ZF1 = merger.Item.ZF1,
							ZF2 = merger.Item.ZF2,
							FX1 = merger.Item.FX1,
							FX2 = merger.Item.FX2,
							FX3 = merger.Item.FX3,
							FX4 = merger.Item.FX4,
							FX5 = merger.Item.FX5,
							FX6 = merger.Item.FX6,
							FX7 = merger.Item.FX7,
							FX8 = merger.Item.FX8,
							FX9 = merger.Item.FX9,
							FX10 = merger.Item.FX10,
							FX11 = merger.Item.FX11,
							FX12 = merger.Item.FX12,
							FX13 = merger.Item.FX13,
							FX14 = merger.Item.FX14,
							FX15 = merger.Item.FX15,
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
				// Sorting runs after merging, so the row order in the sheet is the order SortItems
				// returns for the merged entries.
				excelExportArtikels1 = this.SortItems(excelExportArtikels1);
				// The package opens the template copy that was just written to filePath. Save
				// further down writes the filled workbook back to that same file.
				using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(filePath)))
				{
					// A VBA project is created only for template type 2 and only when the copied
					// workbook has none. Workbooks for other template types are saved without this
					// step.
					if (excelPackage.Workbook.VbaProject == null && templateType == 2)
					{
						excelPackage.Workbook.CreateVBAProject();
					}
					// The title-block sheet and each of its cells are looked up by name. A renamed
					// sheet in the template gives a null worksheet, and the resulting exception
					// ends the export with an error message.
					ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[Resources.GetString(1641646477)];
					excelWorksheet.Cells[Resources.GetString(1641646513)].Value = item.IspErstellerFirma;
					excelWorksheet.Cells[Resources.GetString(1641646506)].Value = item.IspKunde;
					excelWorksheet.Cells[Resources.GetString(1641646499)].Value = item.IspProjekt;
					excelWorksheet.Cells[Resources.GetString(1641646556)].Value = item.IspHinweis;
					excelWorksheet.Cells[Resources.GetString(1641646549)].Value = item.IspKommission;
					excelWorksheet.Cells[Resources.GetString(1641646542)].Value = item.IspZeichnungsnummer;
					excelWorksheet.Cells[Resources.GetString(1641646535)].Value = item.IspErsteller;
					excelWorksheet.Cells[Resources.GetString(1641646576)].Value = item.IspErstellerDatum;
					excelWorksheet.Cells[Resources.GetString(1641646569)].Value = item.IspGeprüft;
					excelWorksheet.Cells[Resources.GetString(1641646562)].Value = item.IspGeprüftDatum;
					excelWorksheet.Cells[Resources.GetString(1641646363)].Value = item.IspÄnderung1;
					excelWorksheet.Cells[Resources.GetString(1641646357)].Value = item.IspÄnderungDatum1;
					excelWorksheet.Cells[Resources.GetString(1641646351)].Value = item.IspÄnderungName1;
					excelWorksheet.Cells[Resources.GetString(1641646393)].Value = item.IspÄnderung2;
					excelWorksheet.Cells[Resources.GetString(1641646387)].Value = item.IspÄnderungDatum2;
					excelWorksheet.Cells[Resources.GetString(1641646381)].Value = item.IspÄnderungName2;
					excelWorksheet.Cells[Resources.GetString(1641646375)].Value = item.IspÄnderung3;
					excelWorksheet.Cells[Resources.GetString(1641646417)].Value = item.IspÄnderungDatum3;
					excelWorksheet.Cells[Resources.GetString(1641646411)].Value = item.IspÄnderungName3;
					excelWorksheet.Cells[Resources.GetString(1641646405)].Value = item.NameItem;
					excelWorksheet.Cells[Resources.GetString(1641646463)].Value = item.BeschreibungItem;
					excelWorksheet.Cells[Resources.GetString(1641646441)].Value = item.BmkItem;
					excelWorksheet.Cells[Resources.GetString(1641646435)].Value = item.VorBmkItem;
					// The article sheet is also looked up by name. It is indexed only when there
					// is at least one merged article, so with an empty list a wrong sheet name
					// goes unnoticed.
					ExcelWorksheet excelWorksheet1 = excelPackage.Workbook.Worksheets[Resources.GetString(1641647767)];
					if (excelExportArtikels1.Count > 0)
					{
						// Article j goes to sheet row j + num2, so the first article lands in row
						// 5. Example: j = 0 writes row 5 and j = 3 writes row 8. Each cell address
						// is a column resource string followed by that row number.
						int num2 = 5;
						int num3 = 0;
						for (int j = 0; j < excelExportArtikels1.Count; j++)
						{
							// An article with Schein set and quantity 0 is not written.
							// Unparseable quantities count as 0 here because TryParse yields 0.
							// The row number comes from j, not from the count of written rows, so
							// a skipped article leaves its sheet row unwritten.
							bool flag = true;
							double num4 = 0;
							double.TryParse(excelExportArtikels1[j].Menge, out num4);
							if (excelExportArtikels1[j].Schein && num4 == 0)
							{
								flag = false;
							}
							if (flag)
							{
								excelWorksheet1.Cells[Resources.GetString(1641624516) + (j + num2).ToString()].Value = excelExportArtikels1[j].Produktgruppe;
								excelWorksheet1.Cells[Resources.GetString(1641628609) + (j + num2).ToString()].Value = excelExportArtikels1[j].Bezeichnung;
								excelWorksheet1.Cells[Resources.GetString(1641628665) + (j + num2).ToString()].Value = excelExportArtikels1[j].Beschreibung;
								excelWorksheet1.Cells[Resources.GetString(1641614540) + (j + num2).ToString()].Value = excelExportArtikels1[j].Menge;
								excelWorksheet1.Cells[Resources.GetString(1641628657) + (j + num2).ToString()].Value = excelExportArtikels1[j].Einheit;
								excelWorksheet1.Cells[Resources.GetString(1641614433) + (j + num2).ToString()].Value = excelExportArtikels1[j].EP;
								excelWorksheet1.Cells[Resources.GetString(1641628649) + (j + num2).ToString()].Value = excelExportArtikels1[j].Hersteller;
								excelWorksheet1.Cells[Resources.GetString(1641628641) + (j + num2).ToString()].Value = excelExportArtikels1[j].HerstellerKurz;
								excelWorksheet1.Cells[Resources.GetString(1641628441) + (j + num2).ToString()].Value = excelExportArtikels1[j].Lieferant;
								excelWorksheet1.Cells[Resources.GetString(1641628433) + (j + num2).ToString()].Value = excelExportArtikels1[j].Bestellnummer;
								excelWorksheet1.Cells[Resources.GetString(1641628425) + (j + num2).ToString()].Value = excelExportArtikels1[j].EAN;
								// The Bauseits flag is written as one of two resource strings, not
								// as a boolean cell value.
								excelWorksheet1.Cells[Resources.GetString(1641628417) + (j + num2).ToString()].Value = (excelExportArtikels1[j].Bauseits ? Resources.GetString(1641651016) : Resources.GetString(1641651037));
								excelWorksheet1.Cells[Resources.GetString(1641628473) + (j + num2).ToString()].Value = excelExportArtikels1[j].Spannung;
								excelWorksheet1.Cells[Resources.GetString(1641628465) + (j + num2).ToString()].Value = excelExportArtikels1[j].Strom;
								excelWorksheet1.Cells[Resources.GetString(1641628457) + (j + num2).ToString()].Value = excelExportArtikels1[j].Leistung;
								excelWorksheet1.Cells[Resources.GetString(1641628449) + (j + num2).ToString()].Value = excelExportArtikels1[j].Bemerkung;
								excelWorksheet1.Cells[Resources.GetString(1641628505) + (j + num2).ToString()].Value = excelExportArtikels1[j].Sonstiges;
								excelWorksheet1.Cells[Resources.GetString(1641628497) + (j + num2).ToString()].Value = excelExportArtikels1[j].Bereich;
								excelWorksheet1.Cells[Resources.GetString(1641628489) + (j + num2).ToString()].Value = excelExportArtikels1[j].Positionsart;
								excelWorksheet1.Cells[Resources.GetString(1641628481) + (j + num2).ToString()].Value = excelExportArtikels1[j].LvKurz;
								excelWorksheet1.Cells[Resources.GetString(1641628537) + (j + num2).ToString()].Value = excelExportArtikels1[j].LvLang;
								excelWorksheet1.Cells[Resources.GetString(1641613101) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei1Funktion;
								excelWorksheet1.Cells[Resources.GetString(1641624184) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei1Pfad;
								excelWorksheet1.Cells[Resources.GetString(1641614568) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei2Funktion;
								excelWorksheet1.Cells[Resources.GetString(1641614560) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei2Pfad;
								excelWorksheet1.Cells[Resources.GetString(1641614360) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei3Funktion;
								excelWorksheet1.Cells[Resources.GetString(1641628529) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei3Pfad;
								excelWorksheet1.Cells[Resources.GetString(1641628522) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei4Funktion;
								excelWorksheet1.Cells[Resources.GetString(1641628515) + (j + num2).ToString()].Value = excelExportArtikels1[j].Datei4Pfad;
								// These two columns are written as empty strings for every article
								// row, whatever the article holds.
								excelWorksheet1.Cells[Resources.GetString(1641627804) + (j + num2).ToString()].Value = string.Empty;
								excelWorksheet1.Cells[Resources.GetString(1641627797) + (j + num2).ToString()].Value = string.Empty;
								excelWorksheet1.Cells[Resources.GetString(1641627790) + (j + num2).ToString()].Value = excelExportArtikels1[j].ZF1;
								excelWorksheet1.Cells[Resources.GetString(1641627783) + (j + num2).ToString()].Value = excelExportArtikels1[j].ZF2;
								excelWorksheet1.Cells[Resources.GetString(1641627824) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX1;
								excelWorksheet1.Cells[Resources.GetString(1641613065) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX2;
								excelWorksheet1.Cells[Resources.GetString(1641627817) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX3;
								excelWorksheet1.Cells[Resources.GetString(1641627810) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX4;
								excelWorksheet1.Cells[Resources.GetString(1641627867) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX5;
								excelWorksheet1.Cells[Resources.GetString(1641627860) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX6;
								excelWorksheet1.Cells[Resources.GetString(1641627853) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX7;
								excelWorksheet1.Cells[Resources.GetString(1641613072) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX8;
								excelWorksheet1.Cells[Resources.GetString(1641627846) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX9;
								excelWorksheet1.Cells[Resources.GetString(1641663622) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX10;
								excelWorksheet1.Cells[Resources.GetString(1641663679) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX11;
								excelWorksheet1.Cells[Resources.GetString(1641642449) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX12;
								excelWorksheet1.Cells[Resources.GetString(1641663656) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX13;
								excelWorksheet1.Cells[Resources.GetString(1641663649) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX14;
								excelWorksheet1.Cells[Resources.GetString(1641663706) + (j + num2).ToString()].Value = excelExportArtikels1[j].FX15;
								num3++;
							}
						}
					}
					// Save happens only when every cell write succeeded. An exception before this
					// point leaves filePath with the unmodified template copy.
					excelPackage.Save();
				}
				// Runs only after a successful save and after the package has been disposed by the
				// using block; any exception skips it.
				GC.Collect();
			}
			catch
			{
				// A bare throw rethrows the original exception with its stack trace, so the caller
				// receives the failure exactly as it was raised.
				throw;
			}
		}

		/// <summary>
		/// Reads every row of a stored query from the SQLite file at databasePath into a new
		/// articles2 list. The connection string is a resource format string with the path filled
		/// in.
		/// </summary>
		public void LoadArticles2(string databasePath)
		{
			SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(Resources.GetString(1641614835), databasePath));
			try
			{
				// Set before Open so that it applies when the connection string is parsed.
				sQLiteConnection.ParseViaFramework = true;
				try
				{
					// The list is replaced before the connection opens. After a failed open,
					// callers see an empty list instead of earlier results, and after a failure
					// partway through they see the rows read so far.
					this.articles2 = new List<ExcelExport_Artikel>();
					sQLiteConnection.Open();
					SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
					try
					{
						// The read runs inside a transaction. The reader is closed before Commit
						// so that no statement is still active on the connection when the commit
						// happens.
						using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
						{
							sQLiteCommand.CommandText = Resources.GetString(1641629327);
							SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
							while (sQLiteDataReader.Read())
							{
								// Every column is read with GetString by position, so the query
								// must return at least 51 text columns in exactly this order.
								// Bauseits and Schein are true only when their column text equals
								// the resource string exactly, using ordinal, case-sensitive
								// comparison.
								this.articles2.Add(new ExcelExport_Artikel()
								{
									SeitenID = sQLiteDataReader.GetString(0),
									ArtikelID = sQLiteDataReader.GetString(1),
									Anlage = string.Empty,
									AnlageBeschreibung = string.Empty,
									Gewerk = string.Empty,
									Betriebsmittel_Vorzeichen = string.Empty,
									Betriebsmittel_Zähler = string.Empty,
									Betriebsmittel_Funktionstext = string.Empty,
									Betriebsmittel_Graviertext = string.Empty,
									Betriebsmittel_Montageort = string.Empty,
									Betriebsmittel_TechnischeAngabe = string.Empty,
									Produktgruppe = sQLiteDataReader.GetString(2),
									Bezeichnung = sQLiteDataReader.GetString(3),
									Beschreibung = sQLiteDataReader.GetString(4),
									Menge = sQLiteDataReader.GetString(5),
									Hersteller = sQLiteDataReader.GetString(6),
									HerstellerKurz = sQLiteDataReader.GetString(7),
									Lieferant = sQLiteDataReader.GetString(8),
									Bestellnummer = sQLiteDataReader.GetString(9),
									EAN = sQLiteDataReader.GetString(10),
									Datenblatt = sQLiteDataReader.GetString(11),
									Bauseits = sQLiteDataReader.GetString(12) == Resources.GetString(1641618482),
									LvKurz = sQLiteDataReader.GetString(13),
									LvLang = sQLiteDataReader.GetString(14),
									ZF1 = sQLiteDataReader.GetString(15),
									ZF2 = sQLiteDataReader.GetString(16),
									Bemerkung = sQLiteDataReader.GetString(17),
									Sonstiges = sQLiteDataReader.GetString(18),
									Schein = sQLiteDataReader.GetString(19) == Resources.GetString(1641618482),
									Einheit = sQLiteDataReader.GetString(20),
									EP = sQLiteDataReader.GetString(21),
									Bereich = sQLiteDataReader.GetString(22),
									Positionsart = sQLiteDataReader.GetString(23),
									Datei1Funktion = sQLiteDataReader.GetString(24),
									Datei1Pfad = sQLiteDataReader.GetString(25),
									Datei2Funktion = sQLiteDataReader.GetString(26),
									Datei2Pfad = sQLiteDataReader.GetString(27),
									Datei3Funktion = sQLiteDataReader.GetString(28),
									Datei3Pfad = sQLiteDataReader.GetString(29),
									Datei4Funktion = sQLiteDataReader.GetString(30),
									Datei4Pfad = sQLiteDataReader.GetString(31),
									Funktion = sQLiteDataReader.GetString(32),
									Spannung = sQLiteDataReader.GetString(33),
									Strom = sQLiteDataReader.GetString(34),
									Leistung = sQLiteDataReader.GetString(35),
									FX1 = sQLiteDataReader.GetString(36),
									FX2 = sQLiteDataReader.GetString(37),
									FX3 = sQLiteDataReader.GetString(38),
									FX4 = sQLiteDataReader.GetString(39),
									FX5 = sQLiteDataReader.GetString(40),
									FX6 = sQLiteDataReader.GetString(41),
									FX7 = sQLiteDataReader.GetString(42),
									FX8 = sQLiteDataReader.GetString(43),
									FX9 = sQLiteDataReader.GetString(44),
									FX10 = sQLiteDataReader.GetString(45),
									FX11 = sQLiteDataReader.GetString(46),
									FX12 = sQLiteDataReader.GetString(47),
									FX13 = sQLiteDataReader.GetString(48),
									FX14 = sQLiteDataReader.GetString(49),
									FX15 = sQLiteDataReader.GetString(50)
								});
							}
							// The reader is closed explicitly rather than in a using block. An
							// exception thrown while reading skips this line and the commit, and
							// the error handler below takes over.
							sQLiteDataReader.Close();
							sQLiteTransaction.Commit();
						}
					}
					finally
					{
						if (sQLiteCommand != null)
						{
							sQLiteCommand.Dispose();
						}
					}
					// Close runs here on success. The later Close inside the empty catch also
					// covers the error path, and any exception from that second call is swallowed.
					sQLiteConnection.Close();
				}
				catch (Exception exception)
				{
					// The stack trace is shown as the message text and the exception message as
					// the caption. The method then returns normally, so callers cannot tell a
					// failure from a query that returned fewer rows.
					Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				// Dispose runs whatever happened above, including an exception thrown while the
				// message box was being shown.
				if (sQLiteConnection != null)
				{
					sQLiteConnection.Dispose();
				}
			}
		}

		/// <summary>
		/// Runs one fixed non-query command, taken from a resource, against the database at
		/// databasePath. It uses the same connection string format and parser setting as
		/// LoadArticles2.
		/// </summary>
		public void ExecuteSqlCommand(string databasePath)
		{
			SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(Resources.GetString(1641614835), databasePath));
			try
			{
				sQLiteConnection.ParseViaFramework = true;
				try
				{
					sQLiteConnection.Open();
					SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
					try
					{
						// Commit is reached only when ExecuteNonQuery succeeds. Otherwise the
						// using block disposes the transaction without committing, and ADO.NET
						// rolls back uncommitted transactions on dispose.
						using (SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
						{
							sQLiteCommand.CommandText = Resources.GetString(1641629346);
							sQLiteCommand.ExecuteNonQuery();
							sQLiteTransaction.Commit();
						}
					}
					finally
					{
						if (sQLiteCommand != null)
						{
							sQLiteCommand.Dispose();
						}
					}
					sQLiteConnection.Close();
				}
				catch (Exception exception)
				{
					// Errors are reported the same way as in LoadArticles2: stack trace as text,
					// message as caption. Nothing is rethrown, so a failed command is invisible to
					// the caller apart from the dialog.
					Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					// Repeats the close so the connection is also closed after an error. A failure
					// here is ignored, and disposal follows in the outer finally.
					sQLiteConnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				if (sQLiteConnection != null)
				{
					sQLiteConnection.Dispose();
				}
			}
		}
	}
}
