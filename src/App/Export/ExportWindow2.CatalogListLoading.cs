/*
 * Reloads the export window's four in-memory lists from the SQLite file at databasePath: function
 * data points, cables, articles and additional articles. Pending changes are applied and every
 * list is cleared first. Then one connection runs four queries in a fixed order inside one
 * transaction, and each row is copied column by column into a new object that is appended to its
 * list. The connection string and the query texts come from StringTable by number. An error while
 * opening or reading is shown in a message box and not rethrown, and the connection is closed and
 * disposed on every path.
 */
using System;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Markup;
using MahApps.Metro.Controls;

using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{
		/// <summary>
		/// Replaces the contents of Functions, cables2, products and OptionalProducts with the
		/// database rows. It returns nothing, and a caller cannot tell a failed load from a
		/// successful one.
		/// </summary>
		public void LoadDatabase()
		{
			// The connection string is the StringTable entry formatted with databasePath. The
			// connection is created before both try blocks so the outer finally can dispose it
			// whatever fails later.
			SQLiteConnection connection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), databasePath));

			try
			{
				// The opened item is stored first; the lists hold the whole database from here on.
				ApplyPendingChanges();
				// Clearing happens before the connection opens. If Open fails, all four lists stay
				// empty rather than keeping the rows of an earlier load.
				OptionalProducts.Clear();
				Functions.Clear();
				cables2.Clear();
				products.Clear();
				connection.ParseViaFramework = true;
				try
				{
					// If Open throws, control goes straight to the catch below, so no rows are
					// added to any list.
					connection.Open();
					// One command object serves all four queries by swapping CommandText. Each
					// reader is closed before the command executes the next query.
					using (SQLiteCommand command = new SQLiteCommand(connection))
					using (SQLiteTransaction transaction = connection.BeginTransaction())
					{
						command.CommandText = StringTable.Get(1641655487);
						// Columns are read from index 1 upward, and index 0 is never used. If
						// GetString throws for a row, loading stops there. Rows already added stay
						// in their lists, and the lists whose queries had not run yet stay empty.
						SQLiteDataReader functionReader = command.ExecuteReader();
						while (functionReader.Read())
						{
							// The column positions 1 to 14 must match the order of the selected
							// columns in the query text. Reordering either one shifts every field
							// after the change.
							DataPoint dataPoint = new DataPoint();
							dataPoint.SetId(functionReader.GetString(1));
							dataPoint.SetAnlage(functionReader.GetString(2));
							dataPoint.Art = functionReader.GetString(3);
							dataPoint.Kommunikation = functionReader.GetString(4);
							dataPoint.Funktion = functionReader.GetString(5);
							dataPoint.FunktionKurz = functionReader.GetString(6);
							dataPoint.Signal = functionReader.GetString(7);
							dataPoint.Vorzeichen = functionReader.GetString(8);
							dataPoint.Zähler = functionReader.GetString(9);
							dataPoint.Typ = functionReader.GetString(10);
							dataPoint.Sonstiges = functionReader.GetString(11);
							dataPoint.Bemerkung = functionReader.GetString(12);
							dataPoint.Funktion_Funktionsliste = functionReader.GetString(13);
							dataPoint.Zusatzfeld = functionReader.GetString(14);
							Functions.Add(dataPoint);
						}
						functionReader.Close();

						// The cable query must return at least 16 columns, because index 15 is the
						// highest one read.
						command.CommandText = StringTable.Get(1641655504);
						SQLiteDataReader cableReader = command.ExecuteReader();
						while (cableReader.Read())
						{
							Cable cable = new Cable();
							cable.SetId(cableReader.GetString(1));
							cable.Vorzeichen = cableReader.GetString(2);
							cable.Zähler = cableReader.GetString(3);
							cable.Funktion = cableReader.GetString(4);
							cable.StartPunkt = cableReader.GetString(5);
							cable.Typ = cableReader.GetString(6);
							cable.Querschnitt = cableReader.GetString(7);
							cable.Spannung = cableReader.GetString(8);
							cable.Strom = cableReader.GetString(9);
							cable.Leistung = cableReader.GetString(10);
							cable.Länge = cableReader.GetString(11);
							cable.Bemerkung = cableReader.GetString(12);
							cable.Sonstiges = cableReader.GetString(13);
							cable.Gruppe = cableReader.GetString(14);
							// Verbraucher is true only when column 15 equals the StringTable entry
							// exactly, using the case-sensitive ordinal string ==. Any other text,
							// including the same word in different case, gives false.
							cable.Verbraucher = cableReader.GetString(15) == StringTable.Get(1641618482);
							cables2.Add(cable);
						}
						cableReader.Close();

						command.CommandText =
							StringTable.Get(1641655548);
						// Articles use columns 1 to 50. The additional-article loop below reads
						// the same columns into the same properties, so a change to either query's
						// column order needs the matching change in both loops.
						SQLiteDataReader articleReader = command.ExecuteReader();
						while (articleReader.Read())
						{
							Article article = new Article();
							article.SetId(articleReader.GetString(1));
							article.Produktgruppe = articleReader.GetString(2);
							article.Bezeichnung = articleReader.GetString(3);
							article.Beschreibung = articleReader.GetString(4);
							article.Menge = articleReader.GetString(5);
							article.Hersteller = articleReader.GetString(6);
							article.HerstellerKurz = articleReader.GetString(7);
							article.Lieferant = articleReader.GetString(8);
							article.Bestellnummer = articleReader.GetString(9);
							article.EAN = articleReader.GetString(10);
							article.SetArtikelnummer(articleReader.GetString(11));
							// Bauseits and Schein further down are decoded with the same exact
							// comparison as Verbraucher.
							article.Bauseits = articleReader.GetString(12) == StringTable.Get(1641618482);
							article.LvKurz = articleReader.GetString(13);
							article.LvLang = articleReader.GetString(14);
							article.ZF1 = articleReader.GetString(15);
							article.ZF2 = articleReader.GetString(16);
							article.Bemerkung = articleReader.GetString(17);
							article.Sonstiges = articleReader.GetString(18);
							article.Schein = articleReader.GetString(19) == StringTable.Get(1641618482);
							article.Einheit = articleReader.GetString(20);
							article.EP = articleReader.GetString(21);
							article.Bereich = articleReader.GetString(22);
							article.Positionsart = articleReader.GetString(23);
							// The file names go through setter methods, while each matching path
							// is assigned directly to its property.
							article.SetDatei1Name(articleReader.GetString(24));
							article.Datei1Pfad = articleReader.GetString(25);
							article.SetDatei2Name(articleReader.GetString(26));
							article.Datei2Pfad = articleReader.GetString(27);
							article.SetDatei3Name(articleReader.GetString(28));
							article.Datei3Pfad = articleReader.GetString(29);
							article.SetDatei4Name(articleReader.GetString(30));
							article.Datei4Pfad = articleReader.GetString(31);
							article.Funktion = articleReader.GetString(32);
							article.Spannung = articleReader.GetString(33);
							article.Strom = articleReader.GetString(34);
							article.Leistung = articleReader.GetString(35);
							article.FX1 = articleReader.GetString(36);
							article.FX2 = articleReader.GetString(37);
							article.FX3 = articleReader.GetString(38);
							article.FX4 = articleReader.GetString(39);
							article.FX5 = articleReader.GetString(40);
							article.FX6 = articleReader.GetString(41);
							article.FX7 = articleReader.GetString(42);
							article.FX8 = articleReader.GetString(43);
							article.FX9 = articleReader.GetString(44);
							article.FX10 = articleReader.GetString(45);
							article.FX11 = articleReader.GetString(46);
							article.FX12 = articleReader.GetString(47);
							article.FX13 = articleReader.GetString(48);
							article.FX14 = articleReader.GetString(49);
							article.FX15 = articleReader.GetString(50);
							products.Add(article);
						}
						articleReader.Close();

						command.CommandText =
							StringTable.Get(1641655322);
						SQLiteDataReader optionalReader = command.ExecuteReader();
						while (optionalReader.Read())
						{
							// Each row becomes an AdditionalArticle, with the same
							// column-to-property mapping as Article.
							AdditionalArticle optional = new AdditionalArticle();
							optional.SetId(optionalReader.GetString(1));
							optional.Produktgruppe = optionalReader.GetString(2);
							optional.Bezeichnung = optionalReader.GetString(3);
							optional.Beschreibung = optionalReader.GetString(4);
							optional.Menge = optionalReader.GetString(5);
							optional.Hersteller = optionalReader.GetString(6);
							optional.HerstellerKurz = optionalReader.GetString(7);
							optional.Lieferant = optionalReader.GetString(8);
							optional.Bestellnummer = optionalReader.GetString(9);
							optional.EAN = optionalReader.GetString(10);
							optional.SetArtikelnummer(optionalReader.GetString(11));
							optional.Bauseits = optionalReader.GetString(12) == StringTable.Get(1641618482);
							optional.LvKurz = optionalReader.GetString(13);
							optional.LvLang = optionalReader.GetString(14);
							optional.ZF1 = optionalReader.GetString(15);
							optional.ZF2 = optionalReader.GetString(16);
							optional.Bemerkung = optionalReader.GetString(17);
							optional.Sonstiges = optionalReader.GetString(18);
							optional.Schein = optionalReader.GetString(19) == StringTable.Get(1641618482);
							optional.Einheit = optionalReader.GetString(20);
							optional.EP = optionalReader.GetString(21);
							optional.Bereich = optionalReader.GetString(22);
							optional.Positionsart = optionalReader.GetString(23);
							optional.SetDatei1Name(optionalReader.GetString(24));
							optional.Datei1Pfad = optionalReader.GetString(25);
							optional.SetDatei2Name(optionalReader.GetString(26));
							optional.Datei2Pfad = optionalReader.GetString(27);
							optional.SetDatei3Name(optionalReader.GetString(28));
							optional.Datei3Pfad = optionalReader.GetString(29);
							optional.SetDatei4Name(optionalReader.GetString(30));
							optional.Datei4Pfad = optionalReader.GetString(31);
							optional.Funktion = optionalReader.GetString(32);
							optional.Spannung = optionalReader.GetString(33);
							optional.Strom = optionalReader.GetString(34);
							optional.Leistung = optionalReader.GetString(35);
							optional.FX1 = optionalReader.GetString(36);
							optional.FX2 = optionalReader.GetString(37);
							optional.FX3 = optionalReader.GetString(38);
							optional.FX4 = optionalReader.GetString(39);
							optional.FX5 = optionalReader.GetString(40);
							optional.FX6 = optionalReader.GetString(41);
							optional.FX7 = optionalReader.GetString(42);
							optional.FX8 = optionalReader.GetString(43);
							optional.FX9 = optionalReader.GetString(44);
							optional.FX10 = optionalReader.GetString(45);
							optional.FX11 = optionalReader.GetString(46);
							optional.FX12 = optionalReader.GetString(47);
							optional.FX13 = optionalReader.GetString(48);
							optional.FX14 = optionalReader.GetString(49);
							optional.FX15 = optionalReader.GetString(50);
							OptionalProducts.Add(optional);
						}
						optionalReader.Close();

						// Commit is reached only when all four queries finish. On an exception,
						// the using block disposes the uncommitted transaction before the catch
						// runs.
						transaction.Commit();
					}
					connection.Close();
				}
				catch (Exception e)
				{
					// The stack trace is the message body and the exception message is the
					// caption. The exception is swallowed, so the lists keep whatever was added
					// before the failure.
					MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}

				try
				{
					// This Close runs after both success and failure. The empty catch stops an
					// exception from Close from leaving the method.
					connection.Close();
				}
				catch { }
			}
			finally
			{
				// The connection is disposed even if ApplyPendingChanges or one of the Clear calls
				// throws. Those run outside the inner try, and such an exception then reaches the
				// caller.
				connection.Dispose();
			}
		}
	}
}
