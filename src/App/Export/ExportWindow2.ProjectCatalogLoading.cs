/*
 * Loads a project's catalog from a SQLite database into the window's collections, and adds one new
 * article entered by the user. LoadCatalog2 reads the whole article table into a local list first.
 * It then takes a group field stored for ProjectKey and turns it into a list of CatalogGroup
 * entries, with the project key itself appended last. For each group it runs four queries that
 * fill products, Functions, cables2 and OptionalProducts in turn. OnAddComponentClick replaces
 * products with one user-built Article before calling ExportProducts and RebuildTree, and
 * EscapeSqlValue doubles quotes in every key spliced into query text.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Empties and refills six window collections in one pass over the database; ProjectGroups
        /// is built first because every later query is keyed by its entries' Identifier2 values.
        /// Errors are shown in a message box instead of being thrown, so callers cannot tell a
        /// failed load from a project with no data.
        /// </summary>
        public void LoadCatalog2()
        {
            // The connection string is a StringTable format string with databasePath substituted
            // as its first argument; the using block disposes the connection on every exit path.
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), databasePath)))
            {
                // Set before Open, because it changes how the connection string is parsed when the
                // connection opens.
                sQLiteConnection.ParseViaFramework = true;
                // All six collections are cleared before the connection is opened, so old contents
                // are gone even when opening or a later query fails, and the collections may then
                // be left partly filled.
                cables2.Clear();
                Functions.Clear();
                products.Clear();
                OptionalProducts.Clear();
                ProjectGroups.Clear();
                Accessories.Clear();
                // Local lookup list used only to resolve group names below; its articles never
                // reach products or any other window collection.
                List<Article> list = new List<Article>();
                ItemNameMatcher itemNameMatcher = new ItemNameMatcher();
                // Stays empty if the project-key query below returns no rows, and is then what
                // ExtractBetween2 receives.
                string groupField = string.Empty;
                try
                {
                    sQLiteConnection.Open();
                    using (SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection))
                    {
                        // All reads share this transaction; if an exception leaves the block
                        // before Commit, disposing the transaction rolls it back.
                        using (System.Data.SQLite.SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction())
                        {
                            sQLiteCommand.CommandText = StringTable.Get(1641627974);
                            // Each reader is closed explicitly before the same command gets new
                            // text and runs again; this order has to be kept when a query is
                            // added.
                            SQLiteDataReader sQLiteDataReader = sQLiteCommand.ExecuteReader();
                            while (sQLiteDataReader.Read())
                            {
                                Article article = new Article();
                                // Column 0 is never read, here or in the other reads; fields come
                                // from ordinals 1 to 50, so the query's column order must match
                                // these indexes exactly.
                                article.SetId(sQLiteDataReader.GetString(1));
                                article.Produktgruppe = sQLiteDataReader.GetString(2);
                                article.Bezeichnung = sQLiteDataReader.GetString(3);
                                article.Beschreibung = sQLiteDataReader.GetString(4);
                                article.Menge = sQLiteDataReader.GetString(5);
                                article.Hersteller = sQLiteDataReader.GetString(6);
                                article.HerstellerKurz = sQLiteDataReader.GetString(7);
                                article.Lieferant = sQLiteDataReader.GetString(8);
                                article.Bestellnummer = sQLiteDataReader.GetString(9);
                                article.EAN = sQLiteDataReader.GetString(10);
                                article.Code(sQLiteDataReader.GetString(11));
                                // Bauseits is true only when the column text equals the
                                // StringTable value exactly, using ordinary case-sensitive string
                                // equality; any other text gives false.
                                article.Bauseits = sQLiteDataReader.GetString(12) == StringTable.Get(1641618482);
                                article.LvKurz = sQLiteDataReader.GetString(13);
                                article.LvLang = sQLiteDataReader.GetString(14);
                                article.ZF1 = sQLiteDataReader.GetString(15);
                                article.ZF2 = sQLiteDataReader.GetString(16);
                                article.Bemerkung = sQLiteDataReader.GetString(17);
                                article.Sonstiges = sQLiteDataReader.GetString(18);
                                // In this lookup list Schein is always false and column 19 is
                                // skipped, unlike the per-group product read further down.
                                article.Schein = false;
                                article.Einheit = sQLiteDataReader.GetString(20);
                                article.EP = sQLiteDataReader.GetString(21);
                                article.Bereich = sQLiteDataReader.GetString(22);
                                article.Positionsart = sQLiteDataReader.GetString(23);
                                article.Datei1Name(sQLiteDataReader.GetString(24));
                                article.Datei1Pfad = sQLiteDataReader.GetString(25);
                                article.Datei2Name(sQLiteDataReader.GetString(26));
                                article.Datei2Pfad = sQLiteDataReader.GetString(27);
                                article.Datei3Name(sQLiteDataReader.GetString(28));
                                article.Datei3Pfad = sQLiteDataReader.GetString(29);
                                article.Datei4Name(sQLiteDataReader.GetString(30));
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
                                list.Add(article);
                            }
                            sQLiteDataReader.Close();
                            // Query text is a StringTable prefix, the escaped ProjectKey and a
                            // StringTable suffix. For a key O'Brien, EscapeSqlValue inserts
                            // O''Brien, so the quote stays inside the literal.
                            sQLiteCommand.CommandText = StringTable.Get(1641622044) + EscapeSqlValue(ProjectKey) + StringTable.Get(1641620514);
                            SQLiteDataReader sQLiteDataReader2 = sQLiteCommand.ExecuteReader();
                            // The loop overwrites groupField on each row, so with several matching
                            // rows only column 32 of the last row read is kept.
                            while (sQLiteDataReader2.Read())
                            {
                                groupField = sQLiteDataReader2.GetString(32);
                            }
                            sQLiteDataReader2.Close();
                            // Each string that ExtractBetween2 yields from groupField, using the
                            // two StringTable delimiters, becomes one CatalogGroup. Their order in
                            // ProjectGroups follows the order they are yielded.
                            foreach (string item in ExtractBetween2(groupField, StringTable.Get(1641666076), StringTable.Get(1641659942)))
                            {
                                // A fresh matcher per item keeps Name4 tied to the current string
                                // for the predicates used below.
                                itemNameMatcher = new ItemNameMatcher();
                                itemNameMatcher.Name4 = item;
                                // Any chooses the branch; in both branches List.First then picks
                                // an article with a second predicate. First throws
                                // InvalidOperationException when no article satisfies it, which
                                // ends the whole load in the catch below.
                                if (list.Any(itemNameMatcher.MatchesName))
                                {
                                    CatalogGroup group = new CatalogGroup();
                                    // Identifier and Bezeichnung are taken through two separate
                                    // First calls with different predicates, so they can come from
                                    // different articles if the predicates disagree.
                                    group.Identifier2(list.First(itemNameMatcher.MatchesNameAlt).GetId());
                                    group.Bezeichnung = list.First(itemNameMatcher.MatchesNameOther).Bezeichnung;
                                    ProjectGroups.Add(group);
                                }
                                else
                                {
                                    // In this branch the group still gets an identifier from the
                                    // list, but its Bezeichnung is a fixed StringTable text
                                    // instead of an article's name.
                                    CatalogGroup unnamedGroup = new CatalogGroup();
                                    unnamedGroup.Identifier2(list.First(itemNameMatcher.MatchesNameExtra).GetId());
                                    unnamedGroup.Bezeichnung = StringTable.Get(1641666092);
                                    ProjectGroups.Add(unnamedGroup);
                                }
                            }
                            // The project itself is always appended as the last group with an
                            // empty Bezeichnung, so its own rows load after those of the extracted
                            // groups. If nothing is extracted, it is the only group.
                            CatalogGroup projectGroup = new CatalogGroup();
                            projectGroup.Identifier2(ProjectKey);
                            projectGroup.Bezeichnung = string.Empty;
                            ProjectGroups.Add(projectGroup);
                            // For every group, four queries run in a fixed order: articles into
                            // products, data points into Functions, cables into cables2,
                            // additional articles into OptionalProducts. Results from all groups
                            // pile up in the same collections.
                            for (int num = 0; num < ProjectGroups.Count; num++)
                            {
                                // Same query prefix and suffix as the project-key lookup above,
                                // now keyed by each group's identifier, so the project group's own
                                // row set is read again here.
                                sQLiteCommand.CommandText = StringTable.Get(1641622044) + EscapeSqlValue(ProjectGroups[num].Identifier2()) + StringTable.Get(1641620514);
                                SQLiteDataReader sQLiteDataReader3 = sQLiteCommand.ExecuteReader();
                                while (sQLiteDataReader3.Read())
                                {
                                    Article product = new Article();
                                    product.SetId(sQLiteDataReader3.GetString(1));
                                    product.Produktgruppe = sQLiteDataReader3.GetString(2);
                                    product.Bezeichnung = sQLiteDataReader3.GetString(3);
                                    product.Beschreibung = sQLiteDataReader3.GetString(4);
                                    product.Menge = sQLiteDataReader3.GetString(5);
                                    product.Hersteller = sQLiteDataReader3.GetString(6);
                                    product.HerstellerKurz = sQLiteDataReader3.GetString(7);
                                    product.Lieferant = sQLiteDataReader3.GetString(8);
                                    product.Bestellnummer = sQLiteDataReader3.GetString(9);
                                    product.EAN = sQLiteDataReader3.GetString(10);
                                    product.Code(sQLiteDataReader3.GetString(11));
                                    product.Bauseits = sQLiteDataReader3.GetString(12) == StringTable.Get(1641618482);
                                    product.LvKurz = sQLiteDataReader3.GetString(13);
                                    product.LvLang = sQLiteDataReader3.GetString(14);
                                    product.ZF1 = sQLiteDataReader3.GetString(15);
                                    product.ZF2 = sQLiteDataReader3.GetString(16);
                                    product.Bemerkung = sQLiteDataReader3.GetString(17);
                                    product.Sonstiges = sQLiteDataReader3.GetString(18);
                                    // Unlike the lookup list, Schein is read here from column 19
                                    // with the same exact-match rule as Bauseits.
                                    product.Schein = sQLiteDataReader3.GetString(19) == StringTable.Get(1641618482);
                                    product.Einheit = sQLiteDataReader3.GetString(20);
                                    product.EP = sQLiteDataReader3.GetString(21);
                                    product.Bereich = sQLiteDataReader3.GetString(22);
                                    product.Positionsart = sQLiteDataReader3.GetString(23);
                                    product.Datei1Name(sQLiteDataReader3.GetString(24));
                                    product.Datei1Pfad = sQLiteDataReader3.GetString(25);
                                    product.Datei2Name(sQLiteDataReader3.GetString(26));
                                    product.Datei2Pfad = sQLiteDataReader3.GetString(27);
                                    product.Datei3Name(sQLiteDataReader3.GetString(28));
                                    product.Datei3Pfad = sQLiteDataReader3.GetString(29);
                                    product.Datei4Name(sQLiteDataReader3.GetString(30));
                                    product.Datei4Pfad = sQLiteDataReader3.GetString(31);
                                    product.Funktion = sQLiteDataReader3.GetString(32);
                                    product.Spannung = sQLiteDataReader3.GetString(33);
                                    product.Strom = sQLiteDataReader3.GetString(34);
                                    product.Leistung = sQLiteDataReader3.GetString(35);
                                    product.FX1 = sQLiteDataReader3.GetString(36);
                                    product.FX2 = sQLiteDataReader3.GetString(37);
                                    product.FX3 = sQLiteDataReader3.GetString(38);
                                    product.FX4 = sQLiteDataReader3.GetString(39);
                                    product.FX5 = sQLiteDataReader3.GetString(40);
                                    product.FX6 = sQLiteDataReader3.GetString(41);
                                    product.FX7 = sQLiteDataReader3.GetString(42);
                                    product.FX8 = sQLiteDataReader3.GetString(43);
                                    product.FX9 = sQLiteDataReader3.GetString(44);
                                    product.FX10 = sQLiteDataReader3.GetString(45);
                                    product.FX11 = sQLiteDataReader3.GetString(46);
                                    product.FX12 = sQLiteDataReader3.GetString(47);
                                    product.FX13 = sQLiteDataReader3.GetString(48);
                                    product.FX14 = sQLiteDataReader3.GetString(49);
                                    product.FX15 = sQLiteDataReader3.GetString(50);
                                    // Rows are added without any duplicate check, so an article
                                    // returned for two groups appears twice in products.
                                    products.Add(product);
                                }
                                sQLiteDataReader3.Close();
                                // Data-point query keyed by the same escaped group identifier; its
                                // column layout is ordinals 1 to 14 and differs from the article
                                // layout.
                                sQLiteCommand.CommandText = StringTable.Get(1641622205) + EscapeSqlValue(ProjectGroups[num].Identifier2()) + StringTable.Get(1641620514);
                                SQLiteDataReader sQLiteDataReader4 = sQLiteCommand.ExecuteReader();
                                while (sQLiteDataReader4.Read())
                                {
                                    DataPoint dataPoint = new DataPoint();
                                    dataPoint.SetId(sQLiteDataReader4.GetString(1));
                                    // ParentId stores column 2 as given; no link to a loaded
                                    // article is checked here.
                                    dataPoint.ParentId(sQLiteDataReader4.GetString(2));
                                    dataPoint.Art = sQLiteDataReader4.GetString(3);
                                    dataPoint.Kommunikation = sQLiteDataReader4.GetString(4);
                                    dataPoint.Funktion = sQLiteDataReader4.GetString(5);
                                    dataPoint.FunktionKurz = sQLiteDataReader4.GetString(6);
                                    dataPoint.Signal = sQLiteDataReader4.GetString(7);
                                    dataPoint.Vorzeichen = sQLiteDataReader4.GetString(8);
                                    dataPoint.Zähler = sQLiteDataReader4.GetString(9);
                                    dataPoint.Typ = sQLiteDataReader4.GetString(10);
                                    dataPoint.Sonstiges = sQLiteDataReader4.GetString(11);
                                    dataPoint.Bemerkung = sQLiteDataReader4.GetString(12);
                                    dataPoint.Funktion_Funktionsliste = sQLiteDataReader4.GetString(13);
                                    dataPoint.Zusatzfeld = sQLiteDataReader4.GetString(14);
                                    Functions.Add(dataPoint);
                                }
                                sQLiteDataReader4.Close();
                                // Cable query for the same group; ordinals 1 to 15 are read.
                                sQLiteCommand.CommandText = StringTable.Get(1641622223) + EscapeSqlValue(ProjectGroups[num].Identifier2()) + StringTable.Get(1641620514);
                                SQLiteDataReader sQLiteDataReader5 = sQLiteCommand.ExecuteReader();
                                while (sQLiteDataReader5.Read())
                                {
                                    Cable cable = new Cable();
                                    cable.SetId(sQLiteDataReader5.GetString(1));
                                    cable.Vorzeichen = sQLiteDataReader5.GetString(2);
                                    cable.Zähler = sQLiteDataReader5.GetString(3);
                                    cable.Funktion = sQLiteDataReader5.GetString(4);
                                    cable.StartPunkt = sQLiteDataReader5.GetString(5);
                                    cable.Typ = sQLiteDataReader5.GetString(6);
                                    cable.Querschnitt = sQLiteDataReader5.GetString(7);
                                    cable.Spannung = sQLiteDataReader5.GetString(8);
                                    cable.Strom = sQLiteDataReader5.GetString(9);
                                    cable.Leistung = sQLiteDataReader5.GetString(10);
                                    cable.Länge = sQLiteDataReader5.GetString(11);
                                    cable.Bemerkung = sQLiteDataReader5.GetString(12);
                                    cable.Sonstiges = sQLiteDataReader5.GetString(13);
                                    cable.Gruppe = sQLiteDataReader5.GetString(14);
                                    // Verbraucher uses the same exact StringTable comparison as
                                    // the article flags.
                                    cable.Verbraucher = sQLiteDataReader5.GetString(15) == StringTable.Get(1641618482);
                                    cables2.Add(cable);
                                }
                                sQLiteDataReader5.Close();
                                // The additional-article query uses the same 1 to 50 layout as
                                // products, including Schein from column 19.
                                sQLiteCommand.CommandText = StringTable.Get(1641622059) + EscapeSqlValue(ProjectGroups[num].Identifier2()) + StringTable.Get(1641620514);
                                SQLiteDataReader sQLiteDataReader6 = sQLiteCommand.ExecuteReader();
                                while (sQLiteDataReader6.Read())
                                {
                                    AdditionalArticle additionalArticle = new AdditionalArticle();
                                    additionalArticle.SetId(sQLiteDataReader6.GetString(1));
                                    additionalArticle.Produktgruppe = sQLiteDataReader6.GetString(2);
                                    additionalArticle.Bezeichnung = sQLiteDataReader6.GetString(3);
                                    additionalArticle.Beschreibung = sQLiteDataReader6.GetString(4);
                                    additionalArticle.Menge = sQLiteDataReader6.GetString(5);
                                    additionalArticle.Hersteller = sQLiteDataReader6.GetString(6);
                                    additionalArticle.HerstellerKurz = sQLiteDataReader6.GetString(7);
                                    additionalArticle.Lieferant = sQLiteDataReader6.GetString(8);
                                    additionalArticle.Bestellnummer = sQLiteDataReader6.GetString(9);
                                    additionalArticle.EAN = sQLiteDataReader6.GetString(10);
                                    additionalArticle.Code(sQLiteDataReader6.GetString(11));
                                    additionalArticle.Bauseits = sQLiteDataReader6.GetString(12) == StringTable.Get(1641618482);
                                    additionalArticle.LvKurz = sQLiteDataReader6.GetString(13);
                                    additionalArticle.LvLang = sQLiteDataReader6.GetString(14);
                                    additionalArticle.ZF1 = sQLiteDataReader6.GetString(15);
                                    additionalArticle.ZF2 = sQLiteDataReader6.GetString(16);
                                    additionalArticle.Bemerkung = sQLiteDataReader6.GetString(17);
                                    additionalArticle.Sonstiges = sQLiteDataReader6.GetString(18);
                                    additionalArticle.Schein = sQLiteDataReader6.GetString(19) == StringTable.Get(1641618482);
                                    additionalArticle.Einheit = sQLiteDataReader6.GetString(20);
                                    additionalArticle.EP = sQLiteDataReader6.GetString(21);
                                    additionalArticle.Bereich = sQLiteDataReader6.GetString(22);
                                    additionalArticle.Positionsart = sQLiteDataReader6.GetString(23);
                                    additionalArticle.Datei1Name(sQLiteDataReader6.GetString(24));
                                    additionalArticle.Datei1Pfad = sQLiteDataReader6.GetString(25);
                                    additionalArticle.Datei2Name(sQLiteDataReader6.GetString(26));
                                    additionalArticle.Datei2Pfad = sQLiteDataReader6.GetString(27);
                                    additionalArticle.Datei3Name(sQLiteDataReader6.GetString(28));
                                    additionalArticle.Datei3Pfad = sQLiteDataReader6.GetString(29);
                                    additionalArticle.Datei4Name(sQLiteDataReader6.GetString(30));
                                    additionalArticle.Datei4Pfad = sQLiteDataReader6.GetString(31);
                                    additionalArticle.Funktion = sQLiteDataReader6.GetString(32);
                                    additionalArticle.Spannung = sQLiteDataReader6.GetString(33);
                                    additionalArticle.Strom = sQLiteDataReader6.GetString(34);
                                    additionalArticle.Leistung = sQLiteDataReader6.GetString(35);
                                    additionalArticle.FX1 = sQLiteDataReader6.GetString(36);
                                    additionalArticle.FX2 = sQLiteDataReader6.GetString(37);
                                    additionalArticle.FX3 = sQLiteDataReader6.GetString(38);
                                    additionalArticle.FX4 = sQLiteDataReader6.GetString(39);
                                    additionalArticle.FX5 = sQLiteDataReader6.GetString(40);
                                    additionalArticle.FX6 = sQLiteDataReader6.GetString(41);
                                    additionalArticle.FX7 = sQLiteDataReader6.GetString(42);
                                    additionalArticle.FX8 = sQLiteDataReader6.GetString(43);
                                    additionalArticle.FX9 = sQLiteDataReader6.GetString(44);
                                    additionalArticle.FX10 = sQLiteDataReader6.GetString(45);
                                    additionalArticle.FX11 = sQLiteDataReader6.GetString(46);
                                    additionalArticle.FX12 = sQLiteDataReader6.GetString(47);
                                    additionalArticle.FX13 = sQLiteDataReader6.GetString(48);
                                    additionalArticle.FX14 = sQLiteDataReader6.GetString(49);
                                    additionalArticle.FX15 = sQLiteDataReader6.GetString(50);
                                    OptionalProducts.Add(additionalArticle);
                                }
                                sQLiteDataReader6.Close();
                            }
                            // Commit is reached only when every group's four queries have finished
                            // without an exception.
                            sQLiteTransaction.Commit();
                        }
                    }
                    // After a normal run the connection is closed here; the separate close further
                    // down handles the path through the catch.
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // The exception message becomes the box caption and the stack trace the body;
                    // the method then continues to the second close instead of rethrowing.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    // Closes the connection also after a failure; any exception from Close is
                    // swallowed, and the using block disposes the connection afterward.
                    sQLiteConnection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds a default DeviceData, lets ProductWindow edit it, then turns the result into a
        /// new Article that replaces everything in products before ExportProducts and RebuildTree
        /// run.
        /// </summary>
        private void OnAddComponentClick(object sender, RoutedEventArgs e)
        {
            // Pending edits are applied before the selection check, so they are applied even when
            // the method returns early.
            ApplyPendingChanges();
            // The method does nothing further unless the tree's selected item is a
            // DocumentTreeItem.
            if (!(CatalogTree.SelectedItem is DocumentTreeItem))
            {
                return;
            }
            // Most fields start empty; Menge, Strom, Leistung, Einheit and EP get StringTable
            // defaults instead, and Strom and Leistung share the same entry.
            DeviceData deviceData = new DeviceData();
            deviceData.Bauseits = false;
            deviceData.Produktgruppe = string.Empty;
            deviceData.Hersteller = string.Empty;
            deviceData.HerstellerKurz = string.Empty;
            deviceData.Lieferant = string.Empty;
            deviceData.Menge = StringTable.Get(1641621701);
            deviceData.Sonstiges = string.Empty;
            deviceData.Bemerkung = string.Empty;
            deviceData.Bestellnummer = string.Empty;
            deviceData.EAN = string.Empty;
            deviceData.Bezeichnung = string.Empty;
            deviceData.Beschreibung = string.Empty;
            deviceData.ZF1 = string.Empty;
            deviceData.ZF2 = string.Empty;
            deviceData.LvKurz = string.Empty;
            deviceData.LvLang = string.Empty;
            // Number is set on the DeviceData but is not among the values copied into the Article
            // below.
            deviceData.Number(string.Empty);
            deviceData.Code(string.Empty);
            deviceData.Spannung = string.Empty;
            deviceData.Strom = StringTable.Get(1641657309);
            deviceData.Leistung = StringTable.Get(1641657309);
            deviceData.Schein = false;
            deviceData.Einheit = StringTable.Get(1641665670);
            deviceData.EP = StringTable.Get(1641657303);
            deviceData.Bereich = string.Empty;
            deviceData.Positionsart = string.Empty;
            deviceData.Datei1Name(string.Empty);
            deviceData.Datei1Pfad = string.Empty;
            deviceData.Datei2Name(string.Empty);
            deviceData.Datei2Pfad = string.Empty;
            deviceData.Datei3Name(string.Empty);
            deviceData.Datei3Pfad = string.Empty;
            deviceData.Datei4Name(string.Empty);
            deviceData.Datei4Pfad = string.Empty;
            deviceData.Funktion = string.Empty;
            deviceData.FX1 = string.Empty;
            deviceData.FX2 = string.Empty;
            deviceData.FX3 = string.Empty;
            deviceData.FX4 = string.Empty;
            deviceData.FX5 = string.Empty;
            deviceData.FX6 = string.Empty;
            deviceData.FX7 = string.Empty;
            deviceData.FX8 = string.Empty;
            deviceData.FX9 = string.Empty;
            deviceData.FX10 = string.Empty;
            deviceData.FX11 = string.Empty;
            deviceData.FX12 = string.Empty;
            deviceData.FX13 = string.Empty;
            deviceData.FX14 = string.Empty;
            deviceData.FX15 = string.Empty;
            // The window gets deviceData by ref, so the values read below are whatever the window
            // leaves in that variable when it closes.
            ProductWindow productWindow = new ProductWindow(ref deviceData);
            // ShowDialog blocks until the window closes; its result is not read, so the steps
            // below run however the dialog is closed.
            productWindow.ShowDialog();
            // products is emptied first, so after this handler it holds exactly one article, the
            // one built below.
            products.Clear();
            Article article = new Article();
            // Each added article gets a new Guid string as its id, so two entries made with
            // identical data still have different ids.
            article.SetId(Guid.NewGuid().ToString());
            article.Bezeichnung = deviceData.Bezeichnung;
            article.Beschreibung = deviceData.Beschreibung;
            article.Produktgruppe = deviceData.Produktgruppe;
            article.Menge = deviceData.Menge;
            article.Hersteller = deviceData.Hersteller;
            article.HerstellerKurz = deviceData.HerstellerKurz;
            article.Lieferant = deviceData.Lieferant;
            article.Bestellnummer = deviceData.Bestellnummer;
            article.EAN = deviceData.EAN;
            // Code and the four Datei names are copied through their getter and setter methods,
            // not by property assignment.
            article.Code(deviceData.Code());
            article.Bemerkung = deviceData.Bemerkung;
            article.Sonstiges = deviceData.Sonstiges;
            article.LvKurz = deviceData.LvKurz;
            article.LvLang = deviceData.LvLang;
            article.ZF1 = deviceData.ZF1;
            article.ZF2 = deviceData.ZF2;
            article.Bauseits = deviceData.Bauseits;
            article.Spannung = deviceData.Spannung;
            article.Strom = deviceData.Strom;
            article.Leistung = deviceData.Leistung;
            article.Schein = deviceData.Schein;
            article.Einheit = deviceData.Einheit;
            article.EP = deviceData.EP;
            article.Bereich = deviceData.Bereich;
            article.Positionsart = deviceData.Positionsart;
            article.Datei1Name(deviceData.Datei1Name());
            article.Datei1Pfad = deviceData.Datei1Pfad;
            article.Datei2Name(deviceData.Datei2Name());
            article.Datei2Pfad = deviceData.Datei2Pfad;
            article.Datei3Name(deviceData.Datei3Name());
            article.Datei3Pfad = deviceData.Datei3Pfad;
            article.Datei4Name(deviceData.Datei4Name());
            article.Datei4Pfad = deviceData.Datei4Pfad;
            article.Funktion = deviceData.Funktion;
            article.FX1 = deviceData.FX1;
            article.FX2 = deviceData.FX2;
            article.FX3 = deviceData.FX3;
            article.FX4 = deviceData.FX4;
            article.FX5 = deviceData.FX5;
            article.FX6 = deviceData.FX6;
            article.FX7 = deviceData.FX7;
            article.FX8 = deviceData.FX8;
            article.FX9 = deviceData.FX9;
            article.FX10 = deviceData.FX10;
            article.FX11 = deviceData.FX11;
            article.FX12 = deviceData.FX12;
            article.FX13 = deviceData.FX13;
            article.FX14 = deviceData.FX14;
            article.FX15 = deviceData.FX15;
            // ExportProducts runs before RebuildTree, both with products holding only this new
            // article.
            products.Add(article);
            ExportProducts();
            RebuildTree();
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling every single quote;
        /// null is returned unchanged as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Example: ab'c becomes ab''c, and '' becomes four quotes; text with no quote is
            // returned with the same content.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
