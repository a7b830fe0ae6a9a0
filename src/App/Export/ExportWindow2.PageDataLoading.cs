/*
 * Reads all stored data for one diagram page from a SQLite database and appends it to the window's
 * export collections. LoadExportData opens one connection and one transaction, then runs seven
 * queries in a fixed order. Each query text is a resource string, then the quoted page id, then a
 * closing resource string shared by all seven. Each result row becomes an export record tagged
 * with the page id and is added to equipment, dataPoints, cables, articles, ArticleGroupExports,
 * files or ConnectorExports; nothing in this method clears them. Errors are shown to the user in a
 * message box rather than thrown to the caller.
 */
using DiagramDesigner;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{
		/// <summary>
		/// The page id goes into every query and databasePath into the connection string. There is
		/// no return value: results go into the shared collections and failures end in a message
		/// box. Calling it twice for the same page adds the same rows a second time, because
		/// nothing here checks for existing entries.
		/// </summary>
		public void LoadExportData(string pageId, string databasePath)
		{
			checked
			{
				// Doubling each apostrophe lets the id sit inside a single-quoted SQL literal, so
				// ab'c becomes ab''c. A null id is turned into an empty string first, so Replace
				// is never called on null.
				string escapedPageId = (pageId ?? string.Empty).Replace("'", "''");
				// The path is substituted into a connection-string format held in resources. The
				// connection is only created here, so a bad path or missing file surfaces at Open
				// inside the inner try.
				SQLiteConnection connection = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), databasePath));
				try
				{
					// ParseViaFramework is a System.Data.SQLite switch that hands the connection
					// string to the framework's parser instead of the provider's own. It is set
					// before Open so it applies to this connection.
					connection.ParseViaFramework = true;
					// The inner try covers opening and every query, so a failure at any stage ends
					// in the single catch below. The outer try/finally still disposes the
					// connection in every case.
					try
					{
						connection.Open();
						// One command object serves all seven queries and only its CommandText
						// changes between them. Each reader is closed before the text is replaced
						// and the next ExecuteReader runs.
						SQLiteCommand command = new SQLiteCommand(connection);
						try
						{
							// All reads run inside one transaction, which is committed only after
							// the last reader has been closed.
							DbTransaction transaction = connection.BeginTransaction();
							try
							{
								((DbCommand)command).CommandText = global::Resources.sj(1641620862) + escapedPageId + global::Resources.sj(1641622148);
								// Column 0 of each result row is never read; mapping starts at
								// index 1. Every field is read with GetString, so a cell that
								// cannot be returned as text throws. That skips the remaining
								// queries and lands in the catch below.
								SQLiteDataReader equipmentReader = command.ExecuteReader();
								while (((DbDataReader)equipmentReader).Read())
								{
									// Zähler takes a fixed resource value instead of column 3,
									// which is skipped. Anlage, AnlageBeschreibung and Gewerk
									// start as empty strings.
									equipment.Add(new ExcelExport_Betriebsmittel
									{
										SeitenID = pageId,
										BetriebsmittelID = ((DbDataReader)equipmentReader).GetString(1),
										Vorzeichen = ((DbDataReader)equipmentReader).GetString(2),
										Zähler = global::Resources.sj(1641615105),
										Funktionstext = ((DbDataReader)equipmentReader).GetString(4),
										Graviertext = ((DbDataReader)equipmentReader).GetString(5),
										Montageort = ((DbDataReader)equipmentReader).GetString(6),
										TechnischeAngabe = ((DbDataReader)equipmentReader).GetString(7),
										L_Anlage = ((DbDataReader)equipmentReader).GetString(8),
										L_Anlagenbeschreibung = ((DbDataReader)equipmentReader).GetString(9),
										Anlage = string.Empty,
										AnlageBeschreibung = string.Empty,
										Gewerk = string.Empty
									});
								}
								((DbDataReader)equipmentReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622205) + escapedPageId + global::Resources.sj(1641622148);
								// The second query loads data points for the same page. The
								// previous reader was closed just above, before CommandText was
								// replaced.
								SQLiteDataReader dataPointReader = command.ExecuteReader();
								while (((DbDataReader)dataPointReader).Read())
								{
									// RelationID gets a fresh GUID for each row, so the same data
									// point gets a different id on every load. Zähler again comes
									// from the resource value, so column 9 is skipped; column 2 is
									// not read either. All Betriebsmittel_ fields and the plant
									// fields start empty.
									dataPoints.Add(new ExcelExport_Datenpunkt
									{
										SeitenID = pageId,
										DatenpunktID = ((DbDataReader)dataPointReader).GetString(1),
										RelationID = Guid.NewGuid().ToString(),
										Anlage = string.Empty,
										AnlageBeschreibung = string.Empty,
										Gewerk = string.Empty,
										Betriebsmittel_Vorzeichen = string.Empty,
										Betriebsmittel_Zähler = string.Empty,
										Betriebsmittel_Funktionstext = string.Empty,
										Betriebsmittel_Graviertext = string.Empty,
										Betriebsmittel_Montageort = string.Empty,
										Betriebsmittel_TechnischeAngabe = string.Empty,
										Art = ((DbDataReader)dataPointReader).GetString(3),
										Kommunikation = ((DbDataReader)dataPointReader).GetString(4),
										Funktion = ((DbDataReader)dataPointReader).GetString(5),
										FunktionKurz = ((DbDataReader)dataPointReader).GetString(6),
										Signal = ((DbDataReader)dataPointReader).GetString(7),
										Vorzeichen = ((DbDataReader)dataPointReader).GetString(8),
										Zähler = global::Resources.sj(1641615105),
										Typ = ((DbDataReader)dataPointReader).GetString(10),
										Sonstiges = ((DbDataReader)dataPointReader).GetString(11),
										Bemerkung = ((DbDataReader)dataPointReader).GetString(12),
										Funktion_Funktionsliste = ((DbDataReader)dataPointReader).GetString(13),
										Zusatzfeld = ((DbDataReader)dataPointReader).GetString(14)
									});
								}
								((DbDataReader)dataPointReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622223) + escapedPageId + global::Resources.sj(1641622148);
								// The third query loads cables. Columns 1, 2 and 4 through 15 are
								// mapped; column 3 is skipped in favour of the fixed Zähler value.
								SQLiteDataReader cableReader = command.ExecuteReader();
								while (((DbDataReader)cableReader).Read())
								{
									// Verbraucher is true only when column 15 equals the resource
									// string exactly, including case and whitespace; any other
									// text gives false. Measurements such as Querschnitt,
									// Spannung, Strom, Leistung and Länge are kept as text, so any
									// numeric use has to parse them.
									cables.Add(new ExcelExport_Kabel
									{
										SeitenID = pageId,
										KabelID = ((DbDataReader)cableReader).GetString(1),
										Vorzeichen = ((DbDataReader)cableReader).GetString(2),
										Zähler = global::Resources.sj(1641615105),
										Funktion = ((DbDataReader)cableReader).GetString(4),
										StartPunkt = ((DbDataReader)cableReader).GetString(5),
										Typ = ((DbDataReader)cableReader).GetString(6),
										Querschnitt = ((DbDataReader)cableReader).GetString(7),
										Spannung = ((DbDataReader)cableReader).GetString(8),
										Strom = ((DbDataReader)cableReader).GetString(9),
										Leistung = ((DbDataReader)cableReader).GetString(10),
										Länge = ((DbDataReader)cableReader).GetString(11),
										Bemerkung = ((DbDataReader)cableReader).GetString(12),
										Sonstiges = ((DbDataReader)cableReader).GetString(13),
										Gruppe = ((DbDataReader)cableReader).GetString(14),
										Verbraucher = ((((DbDataReader)cableReader).GetString(15) == global::Resources.sj(1641618482)) ? true : false),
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
								((DbDataReader)cableReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622044) + escapedPageId + global::Resources.sj(1641622148);
								// The fourth query loads articles. Its rows must supply at least
								// 51 columns, because the mapping reads every index from 1 to 50.
								SQLiteDataReader articleReader = command.ExecuteReader();
								while (((DbDataReader)articleReader).Read())
								{
									// Bauseits (column 12) and Schein (column 19) use the same
									// exact-match test against the resource string. Menge and EP
									// stay strings. FX1 to FX15 map to columns 36 to 50 in order,
									// so inserting a column in the query shifts every later field.
									articles.Add(new ExcelExport_Artikel
									{
										SeitenID = pageId,
										ArtikelID = ((DbDataReader)articleReader).GetString(1),
										Anlage = string.Empty,
										AnlageBeschreibung = string.Empty,
										Gewerk = string.Empty,
										Betriebsmittel_Vorzeichen = string.Empty,
										Betriebsmittel_Zähler = string.Empty,
										Betriebsmittel_Funktionstext = string.Empty,
										Betriebsmittel_Graviertext = string.Empty,
										Betriebsmittel_Montageort = string.Empty,
										Betriebsmittel_TechnischeAngabe = string.Empty,
										Produktgruppe = ((DbDataReader)articleReader).GetString(2),
										Bezeichnung = ((DbDataReader)articleReader).GetString(3),
										Beschreibung = ((DbDataReader)articleReader).GetString(4),
										Menge = ((DbDataReader)articleReader).GetString(5),
										Hersteller = ((DbDataReader)articleReader).GetString(6),
										HerstellerKurz = ((DbDataReader)articleReader).GetString(7),
										Lieferant = ((DbDataReader)articleReader).GetString(8),
										Bestellnummer = ((DbDataReader)articleReader).GetString(9),
										EAN = ((DbDataReader)articleReader).GetString(10),
										Datenblatt = ((DbDataReader)articleReader).GetString(11),
										Bauseits = ((((DbDataReader)articleReader).GetString(12) == global::Resources.sj(1641618482)) ? true : false),
										LvKurz = ((DbDataReader)articleReader).GetString(13),
										LvLang = ((DbDataReader)articleReader).GetString(14),
										ZF1 = ((DbDataReader)articleReader).GetString(15),
										ZF2 = ((DbDataReader)articleReader).GetString(16),
										Bemerkung = ((DbDataReader)articleReader).GetString(17),
										Sonstiges = ((DbDataReader)articleReader).GetString(18),
										Schein = ((((DbDataReader)articleReader).GetString(19) == global::Resources.sj(1641618482)) ? true : false),
										Einheit = ((DbDataReader)articleReader).GetString(20),
										EP = ((DbDataReader)articleReader).GetString(21),
										Bereich = ((DbDataReader)articleReader).GetString(22),
										Positionsart = ((DbDataReader)articleReader).GetString(23),
										Datei1Funktion = ((DbDataReader)articleReader).GetString(24),
										Datei1Pfad = ((DbDataReader)articleReader).GetString(25),
										Datei2Funktion = ((DbDataReader)articleReader).GetString(26),
										Datei2Pfad = ((DbDataReader)articleReader).GetString(27),
										Datei3Funktion = ((DbDataReader)articleReader).GetString(28),
										Datei3Pfad = ((DbDataReader)articleReader).GetString(29),
										Datei4Funktion = ((DbDataReader)articleReader).GetString(30),
										Datei4Pfad = ((DbDataReader)articleReader).GetString(31),
										Funktion = ((DbDataReader)articleReader).GetString(32),
										Spannung = ((DbDataReader)articleReader).GetString(33),
										Strom = ((DbDataReader)articleReader).GetString(34),
										Leistung = ((DbDataReader)articleReader).GetString(35),
										FX1 = ((DbDataReader)articleReader).GetString(36),
										FX2 = ((DbDataReader)articleReader).GetString(37),
										FX3 = ((DbDataReader)articleReader).GetString(38),
										FX4 = ((DbDataReader)articleReader).GetString(39),
										FX5 = ((DbDataReader)articleReader).GetString(40),
										FX6 = ((DbDataReader)articleReader).GetString(41),
										FX7 = ((DbDataReader)articleReader).GetString(42),
										FX8 = ((DbDataReader)articleReader).GetString(43),
										FX9 = ((DbDataReader)articleReader).GetString(44),
										FX10 = ((DbDataReader)articleReader).GetString(45),
										FX11 = ((DbDataReader)articleReader).GetString(46),
										FX12 = ((DbDataReader)articleReader).GetString(47),
										FX13 = ((DbDataReader)articleReader).GetString(48),
										FX14 = ((DbDataReader)articleReader).GetString(49),
										FX15 = ((DbDataReader)articleReader).GetString(50)
									});
								}
								((DbDataReader)articleReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622059) + escapedPageId + global::Resources.sj(1641622148);
								// The fifth query uses the same 50-column layout as the article
								// query, but its rows go to ArticleGroupExports instead of
								// articles.
								SQLiteDataReader articleGroupReader = command.ExecuteReader();
								while (((DbDataReader)articleGroupReader).Read())
								{
									// This mapping repeats the article mapping index for index. A
									// change to either query's column order has to be made in both
									// initializers, or fields silently land in the wrong
									// properties.
									ArticleGroupExports.Add(new ExcelExport_Artikel
									{
										SeitenID = pageId,
										ArtikelID = ((DbDataReader)articleGroupReader).GetString(1),
										Anlage = string.Empty,
										AnlageBeschreibung = string.Empty,
										Gewerk = string.Empty,
										Betriebsmittel_Vorzeichen = string.Empty,
										Betriebsmittel_Zähler = string.Empty,
										Betriebsmittel_Funktionstext = string.Empty,
										Betriebsmittel_Graviertext = string.Empty,
										Betriebsmittel_Montageort = string.Empty,
										Betriebsmittel_TechnischeAngabe = string.Empty,
										Produktgruppe = ((DbDataReader)articleGroupReader).GetString(2),
										Bezeichnung = ((DbDataReader)articleGroupReader).GetString(3),
										Beschreibung = ((DbDataReader)articleGroupReader).GetString(4),
										Menge = ((DbDataReader)articleGroupReader).GetString(5),
										Hersteller = ((DbDataReader)articleGroupReader).GetString(6),
										HerstellerKurz = ((DbDataReader)articleGroupReader).GetString(7),
										Lieferant = ((DbDataReader)articleGroupReader).GetString(8),
										Bestellnummer = ((DbDataReader)articleGroupReader).GetString(9),
										EAN = ((DbDataReader)articleGroupReader).GetString(10),
										Datenblatt = ((DbDataReader)articleGroupReader).GetString(11),
										Bauseits = ((((DbDataReader)articleGroupReader).GetString(12) == global::Resources.sj(1641618482)) ? true : false),
										LvKurz = ((DbDataReader)articleGroupReader).GetString(13),
										LvLang = ((DbDataReader)articleGroupReader).GetString(14),
										ZF1 = ((DbDataReader)articleGroupReader).GetString(15),
										ZF2 = ((DbDataReader)articleGroupReader).GetString(16),
										Bemerkung = ((DbDataReader)articleGroupReader).GetString(17),
										Sonstiges = ((DbDataReader)articleGroupReader).GetString(18),
										Schein = ((((DbDataReader)articleGroupReader).GetString(19) == global::Resources.sj(1641618482)) ? true : false),
										Einheit = ((DbDataReader)articleGroupReader).GetString(20),
										EP = ((DbDataReader)articleGroupReader).GetString(21),
										Bereich = ((DbDataReader)articleGroupReader).GetString(22),
										Positionsart = ((DbDataReader)articleGroupReader).GetString(23),
										Datei1Funktion = ((DbDataReader)articleGroupReader).GetString(24),
										Datei1Pfad = ((DbDataReader)articleGroupReader).GetString(25),
										Datei2Funktion = ((DbDataReader)articleGroupReader).GetString(26),
										Datei2Pfad = ((DbDataReader)articleGroupReader).GetString(27),
										Datei3Funktion = ((DbDataReader)articleGroupReader).GetString(28),
										Datei3Pfad = ((DbDataReader)articleGroupReader).GetString(29),
										Datei4Funktion = ((DbDataReader)articleGroupReader).GetString(30),
										Datei4Pfad = ((DbDataReader)articleGroupReader).GetString(31),
										Funktion = ((DbDataReader)articleGroupReader).GetString(32),
										Spannung = ((DbDataReader)articleGroupReader).GetString(33),
										Strom = ((DbDataReader)articleGroupReader).GetString(34),
										Leistung = ((DbDataReader)articleGroupReader).GetString(35),
										FX1 = ((DbDataReader)articleGroupReader).GetString(36),
										FX2 = ((DbDataReader)articleGroupReader).GetString(37),
										FX3 = ((DbDataReader)articleGroupReader).GetString(38),
										FX4 = ((DbDataReader)articleGroupReader).GetString(39),
										FX5 = ((DbDataReader)articleGroupReader).GetString(40),
										FX6 = ((DbDataReader)articleGroupReader).GetString(41),
										FX7 = ((DbDataReader)articleGroupReader).GetString(42),
										FX8 = ((DbDataReader)articleGroupReader).GetString(43),
										FX9 = ((DbDataReader)articleGroupReader).GetString(44),
										FX10 = ((DbDataReader)articleGroupReader).GetString(45),
										FX11 = ((DbDataReader)articleGroupReader).GetString(46),
										FX12 = ((DbDataReader)articleGroupReader).GetString(47),
										FX13 = ((DbDataReader)articleGroupReader).GetString(48),
										FX14 = ((DbDataReader)articleGroupReader).GetString(49),
										FX15 = ((DbDataReader)articleGroupReader).GetString(50)
									});
								}
								((DbDataReader)articleGroupReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622128) + escapedPageId + global::Resources.sj(1641622148);
								// The sixth query loads documents attached to the page and turns
								// them into DocumentItem entries.
								SQLiteDataReader fileReader = command.ExecuteReader();
								while (((DbDataReader)fileReader).Read())
								{
									// Gilt, Anlage and AnlageBeschreibung start empty.
									// DateiNameErsetzen, DateiNameAnfuegen and PDF11 (columns 6, 7
									// and 8) are true only on an exact match with the resource
									// string, and Externer_Link is taken as text from column 9.
									files.Add(new DocumentItem
									{
										Anlage = string.Empty,
										AnlageBeschreibung = string.Empty,
										Gilt = string.Empty,
										SeitenID = pageId,
										ID = ((DbDataReader)fileReader).GetString(1),
										Name = ((DbDataReader)fileReader).GetString(2),
										Beschreibung = ((DbDataReader)fileReader).GetString(3),
										Pfad = ((DbDataReader)fileReader).GetString(4),
										Funktion = ((DbDataReader)fileReader).GetString(5),
										DateiNameErsetzen = ((((DbDataReader)fileReader).GetString(6) == global::Resources.sj(1641618482)) ? true : false),
										DateiNameAnfuegen = ((((DbDataReader)fileReader).GetString(7) == global::Resources.sj(1641618482)) ? true : false),
										PDF11 = ((((DbDataReader)fileReader).GetString(8) == global::Resources.sj(1641618482)) ? true : false),
										Externer_Link = ((DbDataReader)fileReader).GetString(9)
									});
								}
								((DbDataReader)fileReader).Close();
								((DbCommand)command).CommandText = global::Resources.sj(1641622414) + escapedPageId + global::Resources.sj(1641622148);
								// The seventh query loads connectors. The transaction is committed
								// only after this reader closes, so every query above runs inside
								// it.
								SQLiteDataReader connectorReader = command.ExecuteReader();
								while (((DbDataReader)connectorReader).Read())
								{
									// The page id is stored in Seite2 rather than a SeitenID
									// field. Pixel_X, Pixel_Y and Länge stay text, so drawing or
									// measuring code has to parse them.
									ConnectorExports.Add(new ConnectionRecord
									{
										Seite2 = pageId,
										Pixel_X = ((DbDataReader)connectorReader).GetString(1),
										Pixel_Y = ((DbDataReader)connectorReader).GetString(2),
										Länge = ((DbDataReader)connectorReader).GetString(3),
										Beschreibung = ((DbDataReader)connectorReader).GetString(4),
										Verbindungsart = ((DbDataReader)connectorReader).GetString(5)
									});
								}
								((DbDataReader)connectorReader).Close();
								((DbTransaction)transaction).Commit();
							}
							finally
							{
								// If an exception skipped Commit, disposing the transaction rolls
								// it back. Since only reads ran, this just releases the
								// transaction without changing the database.
								if ((object)transaction != null)
								{
									((IDisposable)transaction).Dispose();
								}
							}
						}
						finally
						{
							((IDisposable)command).Dispose();
						}
						// This Close runs only on the success path. An exception jumps past it to
						// the catch, which is why another Close follows after the catch.
						connection.Close();
					}
					catch (Exception ex)
					{
						// The Xceed toolkit message box shows the stack trace as the body and the
						// exception message as the caption. Execution then continues, and rows
						// added before the failure stay in the collections, so a partial load is
						// possible.
						Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					// This second Close runs on both paths. On success the connection is already
					// closed, and any error from closing is swallowed by the empty catch so it
					// never reaches the user. Dispose in the outer finally still runs afterwards.
					try
					{
						connection.Close();
					}
					catch
					{
					}
				}
				finally
				{
					((IDisposable)connection)?.Dispose();
				}
			}
		}

    }
}
