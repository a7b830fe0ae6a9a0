/*
 * Gathers export data for this window and moves article rows between the window and SQLite files.
 * The export handler walks the selected tree item's plant children and collects equipment from
 * equipmentItems page by page, then stamps each plant's details onto that equipment. It then finds
 * each equipment item's data points in dataPoints2, copies the equipment details onto them, sorts
 * and filters the result, and hands it to a modal ExportWindow. LoadArticles, ResetDatabase2 and
 * InsertItems each open their own connection from a path, do their work inside one transaction,
 * and show any exception in a message box instead of throwing it. The remaining static helpers
 * count and cut substrings and read a property by name through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using OfficeOpenXml;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using Spire.Pdf;
using Xceed.Wpf.Toolkit;

namespace App.Export {
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {




        /// <summary>
        /// Collects equipment for each plant node under the selected tree item, then attaches the
        /// matching data points to each piece of equipment, sorts and filters them, and opens them
        /// in a modal export window. Returns without exporting if nothing is selected.
        /// </summary>
        private void OnExportClick3(object sender, System.Windows.RoutedEventArgs e) {
            // The wait cursor is set for the whole export and is cleared both on the early return
            // below and after the export dialog closes.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            DatapointMatcher matcher;
            DocumentTreeItem selected = (this.ItemTree.SelectedItem as DocumentTreeItem);
            // The as cast yields null when nothing is selected or the selection is another type.
            // Returning with the override still set would leave the wait cursor showing, so it is
            // cleared first.
            if (selected == null) {
                System.Windows.Input.Mouse.OverrideCursor = ((System.Windows.Input.Cursor)(null));
                return;
            }
            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> dataPoints;
            DocumentTreeItem anlageItem;
            System.IDisposable disposable;
            System.Collections.IEnumerator anlageEnumerator;
            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> anlageEquipment;
            System.Collections.IEnumerator childEnumerator;
            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> equipmentDataPoints;
            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> equipment;
            // The file path is the project folder, a fixed prefix, the selected item's GUID and a
            // fixed suffix, so each tree item has its own file. The identical path is built again
            // before LoadDatapoints.
            string itemsPath = AppEnvironment2.Instance().GetProjectFolder();
            string itemsPrefix = StringTable.sj(1641615171);
            System.Guid guid = selected.GuidItem;
            // LoadItems runs before the loop, which then searches equipmentItems page by page.
            LoadItems(itemsPath + itemsPrefix + guid.ToString() + StringTable.sj(1641615227));
            equipment = new System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
            dataPoints = new System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
            // Only the direct children of the selected item are walked. The non-generic enumerator
            // is driven by hand, so the finally blocks dispose it only when it also implements
            // IDisposable.
            anlageEnumerator = ((System.Collections.IEnumerable)selected.Items).GetEnumerator();
            try {
                while (((System.Collections.IEnumerator)anlageEnumerator).MoveNext()) {
                    anlageItem = (DocumentTreeItem)anlageEnumerator.Current;
                    // A child counts as a plant only when its FunktionItem equals one fixed
                    // string. Any other child, and everything beneath it, is skipped.
                    if (anlageItem.FunktionItem == StringTable.sj(1641613312)) {
                        // A fresh list per plant keeps the stamping below limited to this plant's
                        // equipment before that equipment joins the overall list.
                        anlageEquipment = new System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                        childEnumerator = ((System.Collections.IEnumerable)anlageItem.Items).GetEnumerator();
                        try {
                            while (((System.Collections.IEnumerator)childEnumerator).MoveNext()) {
                                // Each grandchild is treated as a page. A new PageEquipmentFilter
                                // holds it, and FindAll returns, in list order, every entry of
                                // equipmentItems for which IsOnPage is true for that page.
                                PageEquipmentFilter filter = new PageEquipmentFilter();
                                filter.Page = (DocumentTreeItem)childEnumerator.Current;
                                anlageEquipment.AddRange((System.Collections.Generic.IEnumerable<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>)this.equipmentItems.FindAll(new System.Predicate<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>(filter.IsOnPage)));
                            }
                        } finally {
                            disposable = (childEnumerator as System.IDisposable);
                            if ((disposable != null)) {
                                disposable.Dispose();
                            }
                        }
                        {
                            // Each equipment item gathered for this plant gets the plant's
                            // BmkItem, BeschreibungItem and AnlageGewerk. The data point loop
                            // below reads these back through matcher.Item.
                            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>.Enumerator equipmentEnumerator = anlageEquipment.GetEnumerator();
                            try {
                                while (equipmentEnumerator.MoveNext()) {
                                    DiagramDesigner.Klassen.ExcelExport_Betriebsmittel item = equipmentEnumerator.Current;
                                    item.Anlage = anlageItem.BmkItem;
                                    item.AnlageBeschreibung = anlageItem.BeschreibungItem;
                                    item.Gewerk = anlageItem.AnlageGewerk;
                                }
                            } finally {
                                equipmentEnumerator.Dispose();
                            }
                        }
                        // Plants are appended in tree order, so equipment stays grouped by plant
                        // and, within a plant, follows page order.
                        equipment.AddRange((System.Collections.Generic.IEnumerable<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>)anlageEquipment);
                    }
                }
            } finally {
                disposable = (anlageEnumerator as System.IDisposable);
                if ((disposable != null)) {
                    disposable.Dispose();
                }
            }
            // The same per-item file path as above is rebuilt for LoadDatapoints, and the loop
            // below then searches dataPoints2.
            string datapointsPath = AppEnvironment2.Instance().GetProjectFolder();
            string datapointsPrefix = StringTable.sj(1641615171);
            guid = selected.GuidItem;
            LoadDatapoints(datapointsPath + datapointsPrefix + guid.ToString() + StringTable.sj(1641615227));
            {
                System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>.Enumerator equipmentEnumerator = equipment.GetEnumerator();
                try {
                    while (equipmentEnumerator.MoveNext()) {
                        // One DatapointMatcher per equipment item holds it as Item. This lets
                        // MatchesDatapoint test every entry of dataPoints2 against that item, and
                        // lets the copy loop read the item's fields.
                        matcher = new DatapointMatcher();
                        matcher.Item = equipmentEnumerator.Current;
                        equipmentDataPoints = new System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
                        // FindAll returns a new list, so equipmentDataPoints holds only this
                        // item's matches, in dataPoints2 order. With no matches the inner loop
                        // does nothing and nothing is added.
                        equipmentDataPoints.AddRange((System.Collections.Generic.IEnumerable<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>)this.dataPoints2.FindAll(new System.Predicate<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(matcher.MatchesDatapoint)));
                        {
                            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>.Enumerator dataPointEnumerator = equipmentDataPoints.GetEnumerator();
                            try {
                                while (dataPointEnumerator.MoveNext()) {
                                    DiagramDesigner.Klassen.ExcelExport_Datenpunkt dataPoint = dataPointEnumerator.Current;
                                    // Anlage is chosen by anlageResolver from the item's Anlage
                                    // and L_Anlage. SelectAlternate receives those same two values
                                    // plus the two description values, and its result becomes
                                    // AnlageBeschreibung.
                                    dataPoint.Anlage = this.anlageResolver.SelectValue(matcher.Item.Anlage, matcher.Item.L_Anlage);
                                    dataPoint.AnlageBeschreibung = this.anlageResolver.SelectAlternate(matcher.Item.Anlage, matcher.Item.L_Anlage, matcher.Item.AnlageBeschreibung, matcher.Item.L_Anlagenbeschreibung);
                                    // Gewerk and the six Betriebsmittel_ fields are copied
                                    // unchanged from the equipment item onto each of its data
                                    // points.
                                    dataPoint.Gewerk = matcher.Item.Gewerk;
                                    dataPoint.Betriebsmittel_Vorzeichen = matcher.Item.Vorzeichen;
                                    dataPoint.Betriebsmittel_Zähler = matcher.Item.Zähler;
                                    dataPoint.Betriebsmittel_Funktionstext = matcher.Item.Funktionstext;
                                    dataPoint.Betriebsmittel_Graviertext = matcher.Item.Graviertext;
                                    dataPoint.Betriebsmittel_Montageort = matcher.Item.Montageort;
                                    dataPoint.Betriebsmittel_TechnischeAngabe = matcher.Item.TechnischeAngabe;
                                }
                            } finally {
                                dataPointEnumerator.Dispose();
                            }
                        }
                        // Data points are appended per equipment item, so before sorting they
                        // follow the equipment order built above.
                        dataPoints.AddRange((System.Collections.Generic.IEnumerable<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>)equipmentDataPoints);
                    }
                } finally {
                    equipmentEnumerator.Dispose();
                }
            }
            // SortArticles returns the list that replaces dataPoints, so the removal below acts on
            // the sorted result.
            dataPoints = this.SortArticles(dataPoints);
            // The predicate is created once from DelegateCache.Instance.IsBusDataPoint and kept in
            // DelegateCache.IsDatapointValid for later calls. RemoveAll drops every data point for
            // which IsBusDataPoint returns true.
            dataPoints.RemoveAll(DelegateCache.IsDatapointValid ?? (DelegateCache.IsDatapointValid = new System.Predicate<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(DelegateCache.Instance.IsBusDataPoint)));
            guid = selected.GuidItem;
            // The export window receives the selected item's GUID as text, the filtered list and
            // the tree item itself. ShowDialog blocks until the user closes it.
            ExportWindow exportWindow = new ExportWindow(guid.ToString(), dataPoints, selected);
            ((System.Windows.Window)exportWindow).ShowDialog();
            // The cursor override is cleared only after the modal dialog returns.
            System.Windows.Input.Mouse.OverrideCursor = ((System.Windows.Input.Cursor)(null));
        }

        /// <summary>
        /// Replaces the articleRows list with every article row read from the SQLite file at path. The list
        /// is recreated before the connection opens, so a failed read leaves it empty or only
        /// partly filled instead of keeping the old content.
        /// </summary>
        public void LoadArticles(string path) {
            // The connection string comes from a fixed format with path inserted. Each call opens
            // and disposes its own connection, so no connection is kept between calls.
            System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(string.Format(StringTable.sj(1641614835), path));
            try {
                // ParseViaFramework makes System.Data.SQLite parse the connection string with the
                // framework's connection string rules instead of its own parser.
                connection.ParseViaFramework = true;
                try {
                    articleRows = new System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                    ((System.Data.Common.DbConnection)(connection)).Open();
                    System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(connection);
                    try {
                        // The read runs inside a transaction that is committed after the reader is
                        // closed. If reading throws, the using block disposes the transaction
                        // without committing it.
                        using (System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction()) {
                            command.CommandText = StringTable.sj(1641627974);
                            // Columns are read by position, 0 to 50, so the stored query must
                            // return them in exactly the order used below. A value GetString
                            // cannot return throws into the catch, and rows already added stay in
                            // articleRows.
                            System.Data.SQLite.SQLiteDataReader reader = command.ExecuteReader();
                            while (reader.Read()) {
                                // The fields from Anlage to Betriebsmittel_TechnischeAngabe are
                                // not read from the table and start as empty strings. Bauseits and
                                // Schein are true only when the stored text equals the fixed
                                // marker that InsertItems writes for true; any other text reads
                                // back as false.
                                articleRows.Add(new DiagramDesigner.Klassen.ExcelExport_Artikel() {
                                    SeitenID = reader.GetString(0),
                                    ArtikelID = reader.GetString(1),
                                    Anlage = string.Empty,
                                    AnlageBeschreibung = string.Empty,
                                    Gewerk = string.Empty,
                                    Betriebsmittel_Vorzeichen = string.Empty,
                                    Betriebsmittel_Zähler = string.Empty,
                                    Betriebsmittel_Funktionstext = string.Empty,
                                    Betriebsmittel_Graviertext = string.Empty,
                                    Betriebsmittel_Montageort = string.Empty,
                                    Betriebsmittel_TechnischeAngabe = string.Empty,
                                    Produktgruppe = reader.GetString(2),
                                    Bezeichnung = reader.GetString(3),
                                    Beschreibung = reader.GetString(4),
                                    Menge = reader.GetString(5),
                                    Hersteller = reader.GetString(6),
                                    HerstellerKurz = reader.GetString(7),
                                    Lieferant = reader.GetString(8),
                                    Bestellnummer = reader.GetString(9),
                                    EAN = reader.GetString(10),
                                    Datenblatt = reader.GetString(11),
                                    Bauseits = (reader.GetString(12) == StringTable.sj(1641618482) ? true : false),
                                    LvKurz = reader.GetString(13),
                                    LvLang = reader.GetString(14),
                                    ZF1 = reader.GetString(15),
                                    ZF2 = reader.GetString(16),
                                    Bemerkung = reader.GetString(17),
                                    Sonstiges = reader.GetString(18),
                                    Schein = (reader.GetString(19) == StringTable.sj(1641618482) ? true : false),
                                    Einheit = reader.GetString(20),
                                    EP = reader.GetString(21),
                                    Bereich = reader.GetString(22),
                                    Positionsart = reader.GetString(23),
                                    Datei1Funktion = reader.GetString(24),
                                    Datei1Pfad = reader.GetString(25),
                                    Datei2Funktion = reader.GetString(26),
                                    Datei2Pfad = reader.GetString(27),
                                    Datei3Funktion = reader.GetString(28),
                                    Datei3Pfad = reader.GetString(29),
                                    Datei4Funktion = reader.GetString(30),
                                    Datei4Pfad = reader.GetString(31),
                                    Funktion = reader.GetString(32),
                                    Spannung = reader.GetString(33),
                                    Strom = reader.GetString(34),
                                    Leistung = reader.GetString(35),
                                    FX1 = reader.GetString(36),
                                    FX2 = reader.GetString(37),
                                    FX3 = reader.GetString(38),
                                    FX4 = reader.GetString(39),
                                    FX5 = reader.GetString(40),
                                    FX6 = reader.GetString(41),
                                    FX7 = reader.GetString(42),
                                    FX8 = reader.GetString(43),
                                    FX9 = reader.GetString(44),
                                    FX10 = reader.GetString(45),
                                    FX11 = reader.GetString(46),
                                    FX12 = reader.GetString(47),
                                    FX13 = reader.GetString(48),
                                    FX14 = reader.GetString(49),
                                    FX15 = reader.GetString(50)
                                });
                            }
                            // The reader is closed before Commit, so the statement is released
                            // while the transaction is still open.
                            reader.Close();
                            transaction.Commit();
                        }
                    } finally {
                        command.Dispose();
                    }
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch (System.Exception ex) {
                    // Failures are not rethrown: the stack trace is shown as the message text and
                    // the exception message as the caption. The caller can only see the result
                    // through the contents of articleRows.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
                // A second Close, with its own errors ignored, covers the path where an exception
                // skipped the Close inside the try.
                try {
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch {
                }
            } finally {
                // Dispose runs on every path, including when Open fails.
                connection.Dispose();
            }
        }

        /// <summary>
        /// Runs one fixed non-query statement against the SQLite file at path inside its own
        /// transaction and commits it. Like LoadArticles, it opens and disposes its own connection
        /// and shows any exception in a message box instead of throwing. If the statement fails,
        /// the transaction is disposed without Commit.
        /// </summary>
        public void ResetDatabase2(string path) {
            System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(string.Format(StringTable.sj(1641614835), path));
            try {
                connection.ParseViaFramework = true;
                try {
                    ((System.Data.Common.DbConnection)(connection)).Open();
                    System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(connection);
                    try {
                        using (System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction()) {
                            // The statement text comes from the string table and takes no
                            // parameters. Its affected row count is ignored.
                            command.CommandText = StringTable.sj(1641628003);
                            command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                    } finally {
                        command.Dispose();
                    }
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch (System.Exception ex) {
                    // The error display matches LoadArticles: stack trace as the text, exception
                    // message as the caption, nothing rethrown.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
                try {
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch {
                }
            } finally {
                connection.Dispose();
            }
        }

        /// <summary>
        /// Writes every article in articles as one row of the SQLite file at path, reusing one
        /// command and one transaction for all of them. Only the 51 values that LoadArticles reads
        /// back are bound, so the equipment fields Anlage to Betriebsmittel_TechnischeAngabe are
        /// not written.
        /// </summary>
        public void InsertItems(string path, System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Artikel> articles) {
            System.Data.SQLite.SQLiteCommand command;
            System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection(string.Format(StringTable.sj(1641614835), path));
            try {
                connection.ParseViaFramework = true;
                try {
                    ((System.Data.Common.DbConnection)(connection)).Open();
                    command = new System.Data.SQLite.SQLiteCommand(connection);
                    try {
                        // All inserts share this transaction, and Commit is reached only after the
                        // last row. If any insert throws, the finally disposes the uncommitted
                        // transaction, and none of this call's rows are kept.
                        System.Data.SQLite.SQLiteTransaction transaction = connection.BeginTransaction();
                        try {
                            // An empty list runs no insert and commits an empty transaction. A
                            // null list throws here and ends in the message box.
                            System.Collections.Generic.List<DiagramDesigner.Klassen.ExcelExport_Artikel>.Enumerator enumerator = articles.GetEnumerator();
                            try {
                                while (enumerator.MoveNext()) {
                                    DiagramDesigner.Klassen.ExcelExport_Artikel article = enumerator.Current;
                                    // The command text is assembled from two parts and set again
                                    // on every pass. The same command object is reused for all
                                    // rows, so its parameters are cleared first.
                                    string sql = StringTable.sj(1641617443);
                                    sql = (sql + StringTable.sj(1641619144));
                                    command.CommandText = sql;
                                    command.Parameters.Clear();
                                    // Parameter names come from the string table and are added in
                                    // the same order as the columns LoadArticles reads, from
                                    // SeitenID through FX15.
                                    command.Parameters.AddWithValue(StringTable.sj(1641615913), article.SeitenID);
                                    command.Parameters.AddWithValue(StringTable.sj(1641615961), article.ArtikelID);
                                    command.Parameters.AddWithValue(StringTable.sj(1641619266), article.Produktgruppe);
                                    command.Parameters.AddWithValue(StringTable.sj(1641619319), article.Bezeichnung);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618586), article.Beschreibung);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618574), article.Menge);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618619), article.Hersteller);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618605), article.HerstellerKurz);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618643), article.Lieferant);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618628), article.Bestellnummer);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618665), article.EAN);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618660), article.Datenblatt);
                                    // Booleans are stored as one of two fixed marker strings. The
                                    // true marker is the one LoadArticles compares against, so
                                    // Bauseits and Schein keep their values through a write and a
                                    // later read.
                                    command.Parameters.AddWithValue(StringTable.sj(1641618454), (article.Bauseits ? StringTable.sj(1641618482) : StringTable.sj(1641618438)));
                                    command.Parameters.AddWithValue(StringTable.sj(1641618477), article.LvKurz);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618523), article.LvLang);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618505), article.ZF1);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618500), article.ZF2);
                                    command.Parameters.AddWithValue(StringTable.sj(1641617170), article.Bemerkung);
                                    command.Parameters.AddWithValue(StringTable.sj(1641617155), article.Sonstiges);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618559), (article.Schein ? StringTable.sj(1641618482) : StringTable.sj(1641618438)));
                                    command.Parameters.AddWithValue(StringTable.sj(1641618541), article.Einheit);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618844), article.EP);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618838), article.Bereich);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618821), article.Positionsart);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618857), article.Datei1Funktion);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618911), article.Datei1Pfad);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618881), article.Datei2Funktion);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618935), article.Datei2Pfad);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618713), article.Datei3Funktion);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618703), article.Datei3Pfad);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618737), article.Datei4Funktion);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618727), article.Datei4Pfad);
                                    command.Parameters.AddWithValue(StringTable.sj(1641617365), article.Funktion);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618761), article.Spannung);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618809), article.Strom);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618806), article.Leistung);
                                    command.Parameters.AddWithValue(StringTable.sj(1641618790), article.FX1);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620113), article.FX2);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620108), article.FX3);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620103), article.FX4);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620146), article.FX5);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620141), article.FX6);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620184), article.FX7);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620179), article.FX8);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620174), article.FX9);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620217), article.FX10);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620213), article.FX11);
                                    command.Parameters.AddWithValue(StringTable.sj(1641620193), article.FX12);
                                    command.Parameters.AddWithValue(StringTable.sj(1641619997), article.FX13);
                                    command.Parameters.AddWithValue(StringTable.sj(1641619977), article.FX14);
                                    command.Parameters.AddWithValue(StringTable.sj(1641619973), article.FX15);
                                    // Each row executes at once with the parameters just bound. A
                                    // failure here leaves this call's earlier rows uncommitted.
                                    command.ExecuteNonQuery();
                                }
                            } finally {
                                enumerator.Dispose();
                            }
                            // Commit runs only after every article has been inserted.
                            transaction.Commit();
                        } finally {
                            if ((transaction != null)) {
                                transaction.Dispose();
                            }
                        }
                    } finally {
                        command.Dispose();
                    }
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch (System.Exception ex) {
                    // Errors are reported the same way as in LoadArticles, and the caller is not
                    // told that the insert failed.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }
                try {
                    ((System.Data.Common.DbConnection)(connection)).Close();
                } catch {
                }
            } finally {
                connection.Dispose();
            }
        }

        /// <summary>
        /// Counts non-overlapping occurrences of value in text, scanning left to right. For text
        /// "aaaa" and value "aa", the first match is at 0, the next search starts at 2 and finds 2,
        /// and the next starts at 4 and finds none, giving 2.
        /// </summary>
        public static int CountOccurrences(string text, string value) {
            int count = 0;
            int index = text.IndexOf(value, 0);
            while (index != -1) {
                // Resuming after the whole match rather than one character later keeps matches
                // from overlapping. The count rises once for each match found before this search.
                index = text.IndexOf(value, (index + value.Length));
                count++;
            }

            return count;
        }

        /// <summary>
        /// Returns the text between the first occurrence of start and the next occurrence of end
        /// after it, or an empty string when either marker is missing. For "a[b]c" with "[" and
        /// "]", startIndex is 1 + 1 = 2, endIndex is 3, and the result is "b".
        /// </summary>
        public static string ExtractBetween(string text, string start, string end) {
            int startIndex = 0;
            int endIndex = 0;
            if ((text.Contains(start) && text.Contains(end))) {
                startIndex = (text.IndexOf(start, 0) + start.Length);
                // End is searched only after the start marker. For "]a[", startIndex is 3, this
                // search returns -1, and the method returns an empty string instead of calling
                // Substring with a negative length.
                endIndex = text.IndexOf(end, startIndex);
                if (endIndex < 0) {
                    return string.Empty;
                }
                // When end directly follows start the length is zero, and an empty string is
                // returned here as well.
                return text.Substring(startIndex, (endIndex - startIndex));
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads a public property of source by name through reflection and returns its value as
        /// object. If no public property has that name, GetProperty returns null and the call
        /// throws a NullReferenceException; a null source throws the same way.
        /// </summary>
        public static object GetPropertyValue(object source, string propertyName) {
            return source.GetType().GetProperty(propertyName).GetValue(source, null);
        }
    }
}
