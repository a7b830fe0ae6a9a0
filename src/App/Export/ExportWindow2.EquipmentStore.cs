/*
 * Moves equipment rows between a per-item SQLite file and Excel workbooks, and opens helper
 * dialogs that reload the view once they close. ImportFromExcel drives the main path. LoadItems
 * first saves the current rows into equipmentItems, then the workbook rows are read, and
 * DeleteAllItems and InsertItems replace the table. If that fails, the saved rows are written
 * back. Each database method opens its own connection from the same table-supplied connection
 * string format, works inside one transaction and closes again, so no connection is kept between
 * calls. The two sort methods order rows naturally, comparing digit runs as integers.
 */
#pragma warning disable CS1591

namespace App.Export
{
    using DiagramDesigner.Klassen;
    using MahApps.Metro.Controls;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using OfficeOpenXml;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Resources;
    using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

    public sealed partial class ExportWindow2 : MetroWindow
    {




        /// <summary>
        /// Opens the item sync window modally for the project directory and reloads the view after
        /// it closes. Any exception from the window or from LoadData is swallowed, so a failed
        /// reload leaves the old view without any message.
        /// </summary>
        private void OpenDataWindow(object sender, RoutedEventArgs e)
        {
            try
            {
                ItemSyncWindow syncWindow = new ItemSyncWindow(AppEnvironment2.GetInstance().GetProjectDirectory());
                syncWindow.ShowDialog();
                // ShowDialog blocks until the window closes, so LoadData sees whatever the window
                // changed.
                this.LoadData();
            }
            catch { }
            // Runs after the dialog whether or not it threw.
            GC.Collect();
        }

        /// <summary>
        /// Compares the project's catalogue with the main catalogue, built the same way as the data
        /// window above, and reloads the view after it closes.
        /// </summary>
        private void OnRenumberClicked(object sender, RoutedEventArgs e)
        {
            // Nothing here catches exceptions, unlike OpenDataWindow, so a failure in the window
            // or in LoadData reaches the caller.
            ProjectCatalogWindow catalogWindow = new ProjectCatalogWindow(AppEnvironment2.GetInstance().GetProjectDirectory());
            catalogWindow.ShowDialog();
            this.LoadData();
        }

        /// <summary>
        /// Shows the export page for the item selected in the tree; the page reads that selection
        /// from the session.
        /// </summary>
        private void OnGenerateRequested(object sender, RoutedEventArgs e)
        {
            // Owner = this keeps the modal page window tied to this window, and ShowDialog blocks
            // until it closes; no reload follows here.
            new Window { Content = new ExportPage(), Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Runs seven statements against the database at databasePath, each built by wrapping the
        /// key between fixed table-supplied text. All seven share one transaction, so either all of
        /// them take effect or none do.
        /// </summary>
        public void ResetTable(string key, string databasePath)
        {
            // A null key becomes empty, and each single quote is doubled so the key stays inside a
            // quoted SQL literal; for example O'Neil becomes O''Neil.
            string escapedKey = (key ?? string.Empty).Replace("'", "''");
            // The connection string format comes from the string table with the database path
            // substituted; the same format is used by every database method in this file.
            using (SQLiteConnection sqlite_conn = new SQLiteConnection(string.Format(StringTable.Get("oouRiArWW5WWaXi~56LZbIbUUCA#5u<u8DNVU]Vd|]cYKRiRVVKXnlXS"), databasePath)))
            {
                // Makes System.Data.SQLite parse the connection string with the framework's
                // connection string rules.
                sqlite_conn.ParseViaFramework = true;
                try
                {
                    sqlite_conn.Open();
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sqlite_conn))
                    {
                        // If any statement below throws, Commit is never reached and disposing the
                        // transaction rolls back the statements already run.
                        using (SQLiteTransaction sqlite_tr = sqlite_conn.BeginTransaction())
                        {
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bbu]7cNUrNM+1kc3d]Xi9=Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bO]>g,v<vPWKWc{iR=Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bO]>g,v<vPWKWc{iR=Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bO]><-~YmUQ>Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bO]><-<ZybP>Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bO]><-<mkVImQi8Y<O<XScDX[") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]bw:xY2Sc7RO=cjaQ3aj|cKYeeI;REQ<R<>QUO/RW6bbu]7cNUržuP]kc^OT[:VM>_:^:^<RIRV [") + escapedKey + StringTable.Get("P];aXH<");
                            sqlite_cmd.ExecuteNonQuery();
                            // Commit runs only after all seven statements succeeded.
                            sqlite_tr.Commit();
                        }
                    }
                    sqlite_conn.Close();
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user and not rethrown, so callers cannot tell
                    // whether the reset happened.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // A second Close makes sure the connection is closed on the error path too;
                // closing an already closed connection does nothing, and any exception from it is
                // ignored.
                try
                {
                    sqlite_conn.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Replaces equipmentItems with the rows read from the database at databasePath.
        /// ImportFromExcel uses this list as its backup of the table before it overwrites the
        /// table.
        /// </summary>
        public void LoadItems(string databasePath)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection(string.Format(StringTable.Get("oouRiArWW5WWaXi~56LZbIbUUCA#5u<u8DNVU]Vd|]cYKRiRVVKXnlXS"), databasePath)))
            {
                sqlite_conn.ParseViaFramework = true;
                try
                {
                    // The list is replaced before the connection opens, so after a failed open the
                    // field holds an empty list. After a failed read it holds the rows read before
                    // the error.
                    this.equipmentItems = new List<ExcelExport_Betriebsmittel>();
                    sqlite_conn.Open();
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sqlite_conn))
                    {
                        using (SQLiteTransaction sqlite_tr = sqlite_conn.BeginTransaction())
                        {
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]{fuRXieC5Oed^Ml[`OBJFSlLfVDVCRpNgF\\gTNH_<ba|2<wX=;i=:<2RRPRcf 2|x~x&Isxr~2");
                            // The read runs inside a transaction that is committed after the
                            // reader closes; the reader itself is closed explicitly rather than by
                            // a using block.
                            SQLiteDataReader sqlite_datareader = sqlite_cmd.ExecuteReader();
                            while (sqlite_datareader.Read())
                            {
                                // Every column is read with GetString, so a NULL or non-text value
                                // in any of the first ten columns throws and ends the read with
                                // the rows loaded so far. Anlage, AnlageBeschreibung, Gewerk and
                                // DMT_Kennzeichen are not stored in this table and are always set
                                // to empty.
                                this.equipmentItems.Add(new ExcelExport_Betriebsmittel()
                                {
                                    SeitenID = sqlite_datareader.GetString(0),
                                    BetriebsmittelID = sqlite_datareader.GetString(1),
                                    Vorzeichen = sqlite_datareader.GetString(2),
                                    Zähler = sqlite_datareader.GetString(3),
                                    Funktionstext = sqlite_datareader.GetString(4),
                                    Graviertext = sqlite_datareader.GetString(5),
                                    Montageort = sqlite_datareader.GetString(6),
                                    TechnischeAngabe = sqlite_datareader.GetString(7),

                                    L_Anlage = sqlite_datareader.GetString(8),
                                    L_Anlagenbeschreibung = sqlite_datareader.GetString(9),

                                    Anlage = String.Empty,
                                    AnlageBeschreibung = String.Empty,
                                    Gewerk = String.Empty,
                                    DMT_Kennzeichen = String.Empty
                                });
                            }
                            sqlite_datareader.Close();
                            sqlite_tr.Commit();
                        }
                    }
                    sqlite_conn.Close();
                }
                catch (Exception ex)
                {
                    // Read errors are shown and swallowed, so callers continue with whatever
                    // equipmentItems holds.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    sqlite_conn.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs one table-supplied statement in its own transaction on its own connection. Errors
        /// are shown and not rethrown, so ImportFromExcel goes on to InsertItems even when this
        /// fails.
        /// </summary>
        public void DeleteAllItems(string databasePath)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection(string.Format(StringTable.Get("oouRiArWW5WWaXi~56LZbIbUUCA#5u<u8DNVU]Vd|]cYKRiRVVKXnlXS"), databasePath)))
            {
                sqlite_conn.ParseViaFramework = true;
                try
                {
                    sqlite_conn.Open();
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sqlite_conn))
                    {
                        using (SQLiteTransaction sqlite_tr = sqlite_conn.BeginTransaction())
                        {
                            sqlite_cmd.CommandText = StringTable.Get("oouRiArWWIDETFU']c1xa23RvjSXL2+]{fuRXieC5Oed^Ml[`OBJFSlLfVDVCRpNgF\\gTNH_<ba|2<wX=;i=:<2RkVOm__<SRUwd_~`");
                            sqlite_cmd.ExecuteNonQuery();
                            sqlite_tr.Commit();
                        }
                    }
                    sqlite_conn.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    sqlite_conn.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes every item in items to the database at databasePath inside a single transaction,
        /// so one failing row rolls back all rows of the call. An empty list commits an empty
        /// transaction. A null list throws in the foreach, and the catch below rethrows that.
        /// </summary>
        public void InsertItems(string databasePath, List<ExcelExport_Betriebsmittel> items)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection(string.Format(StringTable.Get("oouRiArWW5WWaXi~56LZbIbUUCA#5u<u8DNVU]Vd|]cYKRiRVVKXnlXS"), databasePath)))
            {
                sqlite_conn.ParseViaFramework = true;
                try
                {
                    sqlite_conn.Open();
                    using (SQLiteCommand sqlite_cmd = new SQLiteCommand(sqlite_conn))
                    {
                        using (SQLiteTransaction sqlite_tr = sqlite_conn.BeginTransaction())
                        {
                            string aqu_String_SQLQUERY;
                            foreach (ExcelExport_Betriebsmittel aqh_ExcelExport_Betriebsmittel in items)
                            {
                                // The full command is a table-supplied prefix followed by REPLACE
                                // INTO. In SQLite that replaces any existing row whose unique key
                                // collides with the new row instead of failing; which columns are
                                // unique is set by the table schema.
                                aqu_String_SQLQUERY = StringTable.Get("oouRiArWWIDETFU']Cx|frcg~~IQLs@xFs8K$YjTy8=Ik^8KpfycJ=$`QqhnqOg^0Ms|KnpM#q");
                                aqu_String_SQLQUERY = aqu_String_SQLQUERY + "REPLACE INTO [ExcelExport_Betriebsmittel] ([SeitenID],[BetriebsmittelID],[Vorzeichen],[Zähler],[Funktionstext],[Graviertext],[Montageort],[TechnischeAngabe],[L_Anlage],[L_Anlagenbeschreibung]) VALUES (@SeitenID,@BetriebsmittelID,@Vorzeichen,@Zähler,@Funktionstext,@Graviertext,@Montageort,@TechnischeAngabe,@L_Anlage,@L_Anlagenbeschreibung)";
                                sqlite_cmd.CommandText = aqu_String_SQLQUERY;

                                // The command is reused across loop iterations, so the last
                                // row's parameters are cleared first.
                                sqlite_cmd.Parameters.Clear();
                                // Parameter names come from the string table and must match the @
                                // placeholders in the command text; each value is taken from the
                                // item as is.
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("~yx{|"), aqh_ExcelExport_Betriebsmittel.SeitenID);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uPWCYSWR"), aqh_ExcelExport_Betriebsmittel.BetriebsmittelID);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uTYC\\e^"), aqh_ExcelExport_Betriebsmittel.Vorzeichen);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uZC[eP"), aqh_ExcelExport_Betriebsmittel.Zähler);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uULwZSI]IfaK_"), aqh_ExcelExport_Betriebsmittel.Funktionstext);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uT\\eR{l[Y"), aqh_ExcelExport_Betriebsmittel.Graviertext);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uTPxJhmR]g"), aqh_ExcelExport_Betriebsmittel.Montageort);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uU}KiSySNuxYb_"), aqh_ExcelExport_Betriebsmittel.TechnischeAngabe);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uPZRh]mW"), aqh_ExcelExport_Betriebsmittel.L_Anlage);
                                sqlite_cmd.Parameters.AddWithValue(StringTable.Get("uW}Ix}hxSXg/LvjN,EPZRh]mW,"), aqh_ExcelExport_Betriebsmittel.L_Anlagenbeschreibung);

                                sqlite_cmd.ExecuteNonQuery();
                            }
                            sqlite_tr.Commit();
                        }
                    }
                    sqlite_conn.Close();
                }
                catch
                {
                    // Rethrown rather than shown here, so each caller's catch reports the error
                    // and ImportFromExcel can restore the rows it deleted first.
                    throw;
                }
                // Not reached when the catch rethrows; the using block still disposes the
                // connection in that case.
                try
                {
                    sqlite_conn.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns a new list ordered by Vorzeichen, then Zähler, then L_Anlage, each compared
        /// naturally; the input list is not reordered. Each key is split by Regex.Split with a
        /// capturing group, so digit runs stay as separate elements. For example, K12 becomes "K",
        /// "12", "", and then K, 12 and an empty string once digit parts are turned into ints. A
        /// null key is treated as empty. A digit run too long for int stays a string. OrderBy and
        /// ThenBy are stable, so full ties keep their input order.
        /// </summary>
        public List<ExcelExport_Betriebsmittel> SortItemsMultiKey(List<ExcelExport_Betriebsmittel> items)
        {
            // Turns each split part into an int when int.TryParse accepts it and otherwise keeps
            // the text. SequenceComparer then compares the resulting sequences element by element.
            Func<string, object> toValue = part => { int number; return int.TryParse(part, out number) ? (object)number : part; };
            items = items.OrderBy(item => Regex.Split(item.Vorzeichen ?? string.Empty, "([0-9]+)").Select(toValue), new SequenceComparer<object>()).ThenBy(item => Regex.Split(item.Zähler ?? string.Empty, "([0-9]+)").Select(toValue), new SequenceComparer<object>()).ThenBy(item => Regex.Split(item.L_Anlage ?? string.Empty, "([0-9]+)").Select(toValue), new SequenceComparer<object>()).ToList();
            return items;
        }

        /// <summary>
        /// Same natural ordering as SortItemsMultiKey, but only by Funktionstext; it returns a new
        /// list.
        /// </summary>
        public List<ExcelExport_Betriebsmittel> SortArticles(List<ExcelExport_Betriebsmittel> items)
        {
            Func<string, object> toValue = part => { int number; return int.TryParse(part, out number) ? (object)number : part; };
            items = items.OrderBy(item => Regex.Split(item.Funktionstext ?? string.Empty, "([0-9]+)").Select(toValue), new SequenceComparer<object>()).ToList();
            return items;
        }

        /// <summary>
        /// Asks for a target file for the item selected in ItemTree, passes it to WriteWorkbook,
        /// and adds the path to the recent files list. Nothing happens when no DocumentTreeItem is
        /// selected. Any error is shown in a message box.
        /// </summary>
        private void ExportSelectedItem(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem selectedItem = this.ItemTree.SelectedItem as DocumentTreeItem;
            if (selectedItem == null)
            {
                return;
            }
            try
            {
                CommonSaveFileDialog saveDialog = new CommonSaveFileDialog();
                saveDialog.Title = StringTable.Get("}div8LegVGF?c4X=\\U^fcb;>@[>UbtOiUZ[QcRAaNTaz'QNFWDUY*ewmU=YZR^Tpf<>xkujq7ZU4Y/Ie=;");
                // Both the initial and default folders are the project directory followed by a
                // table-supplied suffix.
                saveDialog.InitialDirectory = AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off");
                saveDialog.AddToMostRecentlyUsedList = false;

                saveDialog.DefaultDirectory = AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off");
                saveDialog.EnsureFileExists = false;
                saveDialog.EnsurePathExists = true;
                saveDialog.EnsureReadOnly = false;
                saveDialog.EnsureValidNames = true;
                saveDialog.ShowPlacesList = true;
                saveDialog.DefaultExtension = StringTable.Get("TE@");
                // The suggested name is the item's NameItem followed by table-supplied text.
                saveDialog.DefaultFileName = selectedItem.NameItem + StringTable.Get("Oh[KJITaZxjtunprqk}{`!/eyzp5\\\\Z[{Yd_Sa^f=uryox$irz}gzr'}{s+1][_Xg^dBSD57JG/nrha>*(*^R=VSKG(36\\PNQGF8<PVEGML.2?SB@*&SL@H:5T<E=;");
                saveDialog.AlwaysAppendDefaultExtension = false;

                saveDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get("|~~`AtL&7*0606"), StringTable.Get("oBY`[Uen{vg{?")));
                saveDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get("|~~`AtL&7*0606"), StringTable.Get("eAZa\\`Z|h{|Wv$")));

                if (saveDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Only the file name part is kept here; the directory is added back further
                    // down.
                    string targetPath = (new FileInfo(saveDialog.FileName)).Name;
                    // Cuts the name at the last occurrence of a table-supplied marker. If the
                    // marker is absent, LastIndexOf returns -1 and Substring throws, which the
                    // catch below reports.
                    targetPath = targetPath.Substring(0, targetPath.LastIndexOf(StringTable.Get(".")));
                    // SelectedFileTypeIndex is 1-based in this dialog library. Index 2 appends the
                    // second suffix, while 1 and any other value append the default one, so an
                    // unexpected index still gets a suffix.
                    switch (saveDialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            targetPath = targetPath + StringTable.Get("TE@");
                            break;
                        case 2:
                            targetPath = targetPath + StringTable.Get("Ak_4XZ");
                            break;
                        default:
                            targetPath = targetPath + StringTable.Get("TE@");
                            break;
                    }
                    targetPath = System.IO.Path.GetDirectoryName(saveDialog.FileName) + StringTable.Get("off") + targetPath;
                    // The filter index is passed along with the path, so WriteWorkbook receives
                    // the chosen file type.
                    this.WriteWorkbook(selectedItem, targetPath, saveDialog.SelectedFileTypeIndex);

                    // Adds an entry stamped with the current time to the list returned by
                    // GetRecentFiles; whether it is saved depends on that list's owner.
                    List<RecentFileEntry> recentFiles = AppEnvironment2.GetInstance().GetRecentFiles();
                    RecentFileEntry recentFile = new RecentFileEntry()
                    {
                        Pfad = targetPath
                    };
                    recentFile.SetLastOpened(DateTime.Now);
                    recentFiles.Add(recentFile);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Reached after success, cancel and handled errors alike, so the wait cursor set above
            // is always cleared.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Replaces the equipment rows of the selected item's database with the rows read from a
        /// chosen workbook. The current rows are saved first so they can be written back if the
        /// replacement throws. The database file is the project directory, a table-supplied
        /// separator, the item's GuidItem and a table-supplied suffix; the same path is built at
        /// every call below.
        /// </summary>
        private void ImportFromExcel(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem selectedItem = this.ItemTree.SelectedItem as DocumentTreeItem;
            if (selectedItem == null)
            {
                return;
            }
            try
            {
                CommonOpenFileDialog openDialog = new CommonOpenFileDialog();
                openDialog.Title = StringTable.Get("b[hY^83rnwuYJZY>=Tfi|<?xkmmze7\\R5oz%qyKlvlq1z|q\"NQAY'az~f:/03?a-1S$->)'&");
                openDialog.IsFolderPicker = false;
                // Initial and default folders are fixed table-supplied paths, unlike the export
                // dialog, which starts in the project directory.
                openDialog.InitialDirectory = StringTable.Get("rlhss2ZkY`Je~Woj]jkajY^;\"}|%\\dvax)}yausyoov|klymtnwwtk5u$2\"abcZ4lS");
                openDialog.AddToMostRecentlyUsedList = true;
                openDialog.AllowNonFileSystemItems = false;

                openDialog.DefaultDirectory = StringTable.Get("rlhss2ZkY`Je~Woj]jkajY^;\"}|%\\dvax)}yausyoov|klymtnwwtk5u$2\"abcZ4lS");
                openDialog.EnsureFileExists = true;
                openDialog.EnsurePathExists = true;
                openDialog.EnsureReadOnly = false;
                openDialog.EnsureValidNames = true;
                openDialog.Multiselect = false;
                openDialog.ShowPlacesList = true;

                openDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get("|~~`AtL&7*0606"), StringTable.Get("oBY`[Uen{vg{?")));
                openDialog.Filters.Add(new CommonFileDialogFilter(StringTable.Get("|~~`AtL&7*0606"), StringTable.Get("eAZa\\`Z|h{|Wv$")));

                if (openDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    // Saves the current table into equipmentItems; the catch block writes this
                    // copy back. LoadItems reports its own errors, so the import goes on even if
                    // this read failed.
                    this.LoadItems(AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off") + selectedItem.GuidItem.ToString() + StringTable.Get("|uzqnugfxp"));
                    List<ExcelExport_Betriebsmittel> aqk_List_ExcelExport_Betriebsmittel = new List<ExcelExport_Betriebsmittel>();
                    using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(openDialog.FileName)))
                    {
                        // Rows are read from row 5 + offset, starting at row 5. The offset grows
                        // by one for every row checked, valid or not.
                        int aqq_Int32_Zeile_Nr_Abweichung = 0;
                        int aql_Int32_Zeile_Nr_Zelle = 5;
                        int aqq_Int32_Zeile_Nr_Leere = 0;
                        // Reading stops after 10 invalid rows in a row, since each valid row
                        // resets the counter. For example, with valid rows 5 to 7 and nothing
                        // after them, rows 8 to 17 are checked and the loop ends with offset 13. A
                        // single invalid row between valid ones is skipped without ending the
                        // import.
                        while (aqq_Int32_Zeile_Nr_Leere < 10)
                        {
                            // The sheet is looked up by a table-supplied name on every row.
                            ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets[StringTable.Get("TX9")];
                            string aql_String_ZelleInhalt_SeitenID = string.Empty;
                            string aql_String_ZelleInhalt_BetriebsmittelID = string.Empty;
                            string aql_String_ZelleInhalt_Vorzeichen = string.Empty;
                            string aql_String_ZelleInhalt_Zaehler = string.Empty;
                            string aql_String_ZelleInhalt_Funktionstext = string.Empty;
                            string aql_String_ZelleInhalt_Graviertext = string.Empty;
                            string aql_String_ZelleInhalt_Montageort = string.Empty;
                            string aql_String_ZelleInhalt_TechnischeAngabe = string.Empty;
                            string aql_String_ZelleInhalt_L_Anlage = string.Empty;
                            string aql_String_ZelleInhalt_L_Anlagenbeschreibung = string.Empty;
                            // Each cell address is a table-supplied column prefix plus the current
                            // row number. An empty cell leaves the field as an empty string; any
                            // other value is converted with ToString.
                            if (worksheet.Cells[StringTable.Get("KJRIe") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_SeitenID = (worksheet.Cells[StringTable.Get("KJRIe") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("JK[Qq`bvyT,") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_BetriebsmittelID = (worksheet.Cells[StringTable.Get("JK[Qq`bvyT,") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("Vlf") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_Vorzeichen = (worksheet.Cells[StringTable.Get("Vlf") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("Kk[Keg") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_Zaehler = (worksheet.Cells[StringTable.Get("Kk[Keg") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("T]AwF#") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_Funktionstext = (worksheet.Cells[StringTable.Get("T]AwF#") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("Q`O*F.") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_Graviertext = (worksheet.Cells[StringTable.Get("Q`O*F.") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("IFy|rQys\\") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_Montageort = (worksheet.Cells[StringTable.Get("IFy|rQys\\") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("\\^Hx*gim") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_TechnischeAngabe = (worksheet.Cells[StringTable.Get("\\^Hx*gim") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("FW<x[T") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_L_Anlage = (worksheet.Cells[StringTable.Get("FW<x[T") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            if (worksheet.Cells[StringTable.Get("V`F%ayze/LP^N.L]`CV(bypfUk={tob:") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value != null)
                            {
                                aql_String_ZelleInhalt_L_Anlagenbeschreibung = (worksheet.Cells[StringTable.Get("V`F%ayze/LP^N.L]`CV(bypfUk={tob:") + (aql_Int32_Zeile_Nr_Zelle + aqq_Int32_Zeile_Nr_Abweichung)].Value).ToString();
                            }
                            Guid aqj, aqm;
                            // A row is kept only when both its first two fields parse as GUIDs.
                            // The parsed values are discarded and the original text is stored.
                            if ((Guid.TryParse(aql_String_ZelleInhalt_SeitenID, out aqm))
                            && (Guid.TryParse(aql_String_ZelleInhalt_BetriebsmittelID, out aqj)))
                            {
                                aqk_List_ExcelExport_Betriebsmittel.Add(new ExcelExport_Betriebsmittel()
                                {
                                    SeitenID = aql_String_ZelleInhalt_SeitenID,
                                    BetriebsmittelID = aql_String_ZelleInhalt_BetriebsmittelID,
                                    Vorzeichen = aql_String_ZelleInhalt_Vorzeichen,
                                    Zähler = aql_String_ZelleInhalt_Zaehler,
                                    Funktionstext = aql_String_ZelleInhalt_Funktionstext,
                                    Graviertext = aql_String_ZelleInhalt_Graviertext,
                                    Montageort = aql_String_ZelleInhalt_Montageort,
                                    TechnischeAngabe = aql_String_ZelleInhalt_TechnischeAngabe,

                                    L_Anlage = aql_String_ZelleInhalt_L_Anlage,
                                    L_Anlagenbeschreibung = aql_String_ZelleInhalt_L_Anlagenbeschreibung,

                                    Anlage = String.Empty,
                                    AnlageBeschreibung = String.Empty,
                                    Gewerk = String.Empty
                                });
                                // A valid row resets the count of consecutive invalid rows.
                                aqq_Int32_Zeile_Nr_Leere = 0;
                            }
                            else
                            {
                                aqq_Int32_Zeile_Nr_Leere += 1;
                            }
                            aqq_Int32_Zeile_Nr_Abweichung += 1;
                        }
                    }
                    // Delete and insert run as two separate transactions on separate connections,
                    // so a failure between them leaves the table empty until the catch block
                    // reinserts the saved rows. DeleteAllItems shows its own error and does not
                    // rethrow; InsertItems rethrows, so a failed insert reaches that catch block.
                    this.DeleteAllItems(AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off") + selectedItem.GuidItem.ToString() + StringTable.Get("|uzqnugfxp"));
                    this.InsertItems(AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off") + selectedItem.GuidItem.ToString() + StringTable.Get("|uzqnugfxp"), aqk_List_ExcelExport_Betriebsmittel);
                    // Runs only after a successful import; the catch path below does not reach it.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // Shows the error and then restores the table from the rows LoadItems saved in
                // equipmentItems, again as a delete followed by an insert. An exception thrown by
                // this restoring InsertItems leaves the handler, so the cursor reset below is not
                // reached in that case.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                this.DeleteAllItems(AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off") + selectedItem.GuidItem.ToString() + StringTable.Get("|uzqnugfxp"));
                this.InsertItems(AppEnvironment2.GetInstance().GetProjectDirectory() + StringTable.Get("off") + selectedItem.GuidItem.ToString() + StringTable.Get("|uzqnugfxp"), this.equipmentItems);
            }
            // Clears the wait cursor after success, cancel and a completed restore.
            Mouse.OverrideCursor = null;
        }
    }
}

#pragma warning restore CS1591
