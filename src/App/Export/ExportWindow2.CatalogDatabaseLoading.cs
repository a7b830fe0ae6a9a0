/*
 * Reloads the window's in-memory catalog from a SQLite database file at databasePath. LoadCatalog
 * empties six shared collections, opens one connection and, inside a single transaction, runs two
 * queries in turn. The first query fills products with Article objects and the second fills
 * OptionalProducts with AdditionalArticle objects, both mapped by column position from 1 to 50.
 * Exceptions raised while opening or reading are shown in a message box rather than rethrown, so
 * callers get no failure signal and may find the lists empty or only partly filled. The connection
 * object is disposed in an outer finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using Xceed.Wpf.Toolkit;
using System.Windows;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;
using static App.Export.StringTable;
namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Replaces rather than appends: the collections are cleared first, so calling this again
        /// yields a fresh copy of the database rows. Exceptions thrown before the inner try, such
        /// as from the Clear calls, are not caught here and propagate to the caller.
        /// </summary>
        public void LoadCatalog()
        {
            // The connection string comes from a format string in the string table, with
            // databasePath inserted as its argument; nothing is opened until Open is called below.
            var sQLiteConnection = new SQLiteConnection(string.Format(sj(1641614835), databasePath));
            try
            {
                // Set before Open so that it applies when the connection is opened.
                sQLiteConnection.ParseViaFramework = true;
                // All six collections are emptied up front, so if opening or reading fails later
                // they stay empty or hold only the rows read before the failure.
                cables2.Clear();
                Functions.Clear();
                products.Clear();
                OptionalProducts.Clear();
                ProjectGroups.Clear();
                Accessories.Clear();
                // This try covers opening, both queries and the commit; its catch reports the
                // error instead of rethrowing.
                try
                {
                    sQLiteConnection.Open();
                    new Stopwatch();
                    // One command object is reused for both queries by swapping its CommandText;
                    // it is disposed in the finally block below.
                    SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
                    try
                    {
                        // Both reads run inside one transaction, so they see the same database
                        // state; it is committed only after both readers finish.
                        SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction();
                        try
                        {
                            // The result columns are read by index, not by name: index 0 is
                            // skipped and 1 to 50 are read, so the query must return at least 51
                            // columns in exactly this order. Any NULL in a read column makes
                            // GetString throw, which ends the whole load at the catch below.
                            sQLiteCommand.CommandText = sj(1641655548);
                            SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
                            while (sQLiteDataReader.Read())
                            {
                                List<Article> list = products;
                                Article article = new Article();
                                // Column 1 goes through SetID rather than a property, so any
                                // handling of the identifier lives in Article.
                                article.SetID(sQLiteDataReader.GetString(1));
                                article.Produktgruppe = sQLiteDataReader.GetString(2);
                                article.Bezeichnung = sQLiteDataReader.GetString(3);
                                article.Beschreibung = sQLiteDataReader.GetString(4);
                                article.Menge = sQLiteDataReader.GetString(5);
                                article.Hersteller = sQLiteDataReader.GetString(6);
                                article.HerstellerKurz = sQLiteDataReader.GetString(7);
                                article.Lieferant = sQLiteDataReader.GetString(8);
                                article.Bestellnummer = sQLiteDataReader.GetString(9);
                                article.EAN = sQLiteDataReader.GetString(10);
                                article.SetDatenblatt(sQLiteDataReader.GetString(11));
                                // Flag columns become booleans by exact, case-sensitive comparison
                                // with one marker string from the string table; a cell equal to
                                // that marker gives true, and any other text, including an empty
                                // string or different casing, gives false. Column 19 below uses
                                // the same rule.
                                article.Bauseits = sQLiteDataReader.GetString(12) == sj(1641618482);
                                article.LvKurz = sQLiteDataReader.GetString(13);
                                article.LvLang = sQLiteDataReader.GetString(14);
                                article.ZF1 = sQLiteDataReader.GetString(15);
                                article.ZF2 = sQLiteDataReader.GetString(16);
                                article.Bemerkung = sQLiteDataReader.GetString(17);
                                article.Sonstiges = sQLiteDataReader.GetString(18);
                                article.Schein = sQLiteDataReader.GetString(19) == sj(1641618482);
                                article.Einheit = sQLiteDataReader.GetString(20);
                                article.EP = sQLiteDataReader.GetString(21);
                                article.Bereich = sQLiteDataReader.GetString(22);
                                article.Positionsart = sQLiteDataReader.GetString(23);
                                article.SetDatei1Funktion(sQLiteDataReader.GetString(24));
                                article.Datei1Pfad = sQLiteDataReader.GetString(25);
                                article.SetDatei2Funktion(sQLiteDataReader.GetString(26));
                                article.Datei2Pfad = sQLiteDataReader.GetString(27);
                                article.SetDatei3Funktion(sQLiteDataReader.GetString(28));
                                article.Datei3Pfad = sQLiteDataReader.GetString(29);
                                article.SetDatei4Funktion(sQLiteDataReader.GetString(30));
                                article.Datei4Pfad = sQLiteDataReader.GetString(31);
                                article.Funktion = sQLiteDataReader.GetString(32);
                                article.Spannung = sQLiteDataReader.GetString(33);
                                article.Strom = sQLiteDataReader.GetString(34);
                                article.Leistung = sQLiteDataReader.GetString(35);
                                article.FX1 = sQLiteDataReader.GetString(36);
                                article.FX2 = sQLiteDataReader.GetString(37);
                                article.FX3 = sQLiteDataReader.GetString(38);
                                article.FX4 = sQLiteDataReader.GetString(39);
                                article.FX5 = sQLiteDataReader.GetString(40);
                                article.FX6 = sQLiteDataReader.GetString(41);
                                article.FX7 = sQLiteDataReader.GetString(42);
                                article.FX8 = sQLiteDataReader.GetString(43);
                                article.FX9 = sQLiteDataReader.GetString(44);
                                article.FX10 = sQLiteDataReader.GetString(45);
                                article.FX11 = sQLiteDataReader.GetString(46);
                                article.FX12 = sQLiteDataReader.GetString(47);
                                article.FX13 = sQLiteDataReader.GetString(48);
                                article.FX14 = sQLiteDataReader.GetString(49);
                                article.FX15 = sQLiteDataReader.GetString(50);
                                // The article is appended only after all 50 columns were read, so
                                // a row that fails partway is never added.
                                list.Add(article);
                            }
                            // Closed before the command text is changed and executed again, so the
                            // second reader does not start while the first is still open.
                            sQLiteDataReader.Close();
                            // The second query must return the same 51-column layout as the first;
                            // columns 1 and 11 go to SetGUID and SetNummer, and the file columns
                            // 24, 26, 28 and 30 go to SetDatei1URL to SetDatei4URL instead of the
                            // Funktion setters used for articles.
                            sQLiteCommand.CommandText = sj(1641655322);
                            SQLiteDataReader sQLiteDataReader2 = sQLiteCommand.ExecuteReader();
                            while (sQLiteDataReader2.Read())
                            {
                                List<AdditionalArticle> list2 = OptionalProducts;
                                AdditionalArticle additionalArticle = new AdditionalArticle();
                                additionalArticle.SetGUID(sQLiteDataReader2.GetString(1));
                                additionalArticle.Produktgruppe = sQLiteDataReader2.GetString(2);
                                additionalArticle.Bezeichnung = sQLiteDataReader2.GetString(3);
                                additionalArticle.Beschreibung = sQLiteDataReader2.GetString(4);
                                additionalArticle.Menge = sQLiteDataReader2.GetString(5);
                                additionalArticle.Hersteller = sQLiteDataReader2.GetString(6);
                                additionalArticle.HerstellerKurz = sQLiteDataReader2.GetString(7);
                                additionalArticle.Lieferant = sQLiteDataReader2.GetString(8);
                                additionalArticle.Bestellnummer = sQLiteDataReader2.GetString(9);
                                additionalArticle.EAN = sQLiteDataReader2.GetString(10);
                                additionalArticle.SetNummer(sQLiteDataReader2.GetString(11));
                                // Same marker comparison as for articles: only an exact match with
                                // the string-table value sets the flag.
                                additionalArticle.Bauseits = sQLiteDataReader2.GetString(12) == sj(1641618482);
                                additionalArticle.LvKurz = sQLiteDataReader2.GetString(13);
                                additionalArticle.LvLang = sQLiteDataReader2.GetString(14);
                                additionalArticle.ZF1 = sQLiteDataReader2.GetString(15);
                                additionalArticle.ZF2 = sQLiteDataReader2.GetString(16);
                                additionalArticle.Bemerkung = sQLiteDataReader2.GetString(17);
                                additionalArticle.Sonstiges = sQLiteDataReader2.GetString(18);
                                additionalArticle.Schein = sQLiteDataReader2.GetString(19) == sj(1641618482);
                                additionalArticle.Einheit = sQLiteDataReader2.GetString(20);
                                additionalArticle.EP = sQLiteDataReader2.GetString(21);
                                additionalArticle.Bereich = sQLiteDataReader2.GetString(22);
                                additionalArticle.Positionsart = sQLiteDataReader2.GetString(23);
                                additionalArticle.SetDatei1URL(sQLiteDataReader2.GetString(24));
                                additionalArticle.Datei1Pfad = sQLiteDataReader2.GetString(25);
                                additionalArticle.SetDatei2URL(sQLiteDataReader2.GetString(26));
                                additionalArticle.Datei2Pfad = sQLiteDataReader2.GetString(27);
                                additionalArticle.SetDatei3URL(sQLiteDataReader2.GetString(28));
                                additionalArticle.Datei3Pfad = sQLiteDataReader2.GetString(29);
                                additionalArticle.SetDatei4URL(sQLiteDataReader2.GetString(30));
                                additionalArticle.Datei4Pfad = sQLiteDataReader2.GetString(31);
                                additionalArticle.Funktion = sQLiteDataReader2.GetString(32);
                                additionalArticle.Spannung = sQLiteDataReader2.GetString(33);
                                additionalArticle.Strom = sQLiteDataReader2.GetString(34);
                                additionalArticle.Leistung = sQLiteDataReader2.GetString(35);
                                additionalArticle.FX1 = sQLiteDataReader2.GetString(36);
                                additionalArticle.FX2 = sQLiteDataReader2.GetString(37);
                                additionalArticle.FX3 = sQLiteDataReader2.GetString(38);
                                additionalArticle.FX4 = sQLiteDataReader2.GetString(39);
                                additionalArticle.FX5 = sQLiteDataReader2.GetString(40);
                                additionalArticle.FX6 = sQLiteDataReader2.GetString(41);
                                additionalArticle.FX7 = sQLiteDataReader2.GetString(42);
                                additionalArticle.FX8 = sQLiteDataReader2.GetString(43);
                                additionalArticle.FX9 = sQLiteDataReader2.GetString(44);
                                additionalArticle.FX10 = sQLiteDataReader2.GetString(45);
                                additionalArticle.FX11 = sQLiteDataReader2.GetString(46);
                                additionalArticle.FX12 = sQLiteDataReader2.GetString(47);
                                additionalArticle.FX13 = sQLiteDataReader2.GetString(48);
                                additionalArticle.FX14 = sQLiteDataReader2.GetString(49);
                                additionalArticle.FX15 = sQLiteDataReader2.GetString(50);
                                // As with products, a row is added only after every one of its
                                // columns was read without error.
                                list2.Add(additionalArticle);
                            }
                            sQLiteDataReader2.Close();
                            // Reached only if both queries completed; any exception skips the
                            // commit.
                            sQLiteTransaction.Commit();
                        }
                        finally
                        {
                            // Disposing a transaction that was never committed rolls it back,
                            // which is what happens when a read throws.
                            if (sQLiteTransaction != null)
                            {
                                ((IDisposable)sQLiteTransaction).Dispose();
                            }
                        }
                    }
                    finally
                    {
                        ((IDisposable)sQLiteCommand).Dispose();
                    }
                    // Closes the connection on the success path; the close after the catch handles
                    // the path where an exception skipped this line.
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // The stack trace becomes the message body and the exception message the
                    // caption, with the Hand (stop) icon; execution then continues, so the caller
                    // cannot tell that the load failed.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // Runs on both the success and the error path; on success the connection is
                // already closed, and any exception from this second close is swallowed.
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
                // Disposal runs even when an exception escapes the method, such as one thrown
                // while clearing the collections.
                if (sQLiteConnection != null)
                {
                    ((IDisposable)sQLiteConnection).Dispose();
                }
            }
        }
    }
}
