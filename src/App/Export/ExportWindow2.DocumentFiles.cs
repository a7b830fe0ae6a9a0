/*
 * Handlers for the export window that work on a SQLite database file whose name is built from the
 * selected tree item's GuidItem. One handler renumbers data points and writes them back. The
 * others load, clear and rewrite the ExcelExport_Config rows that list document files.
 * LoadFileRecords fills the shared documentFiles list, which OnExportFilesClick,
 * OnPrepareFilesClick and OnReviewClicked then enrich with data from ItemTree, resolve the
 * %GLOPATH% and %LOCPATH% placeholders in, and then copy, mark or persist. Each database method
 * opens its own connection, shows failures in a message box and does not rethrow, so callers
 * always continue. The section buttons move the highlight and switch the Canvas interaction mode.
 */
#pragma warning disable CS1591

namespace App.Export {
    using DiagramDesigner.Klassen;
    using MahApps.Metro.Controls;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Runtime.InteropServices;
    using System.Data.SQLite;

    public sealed partial class ExportWindow2 : MetroWindow {
        #region IMPORTS


        //IMPORTS Header Color


        #endregion IMPORTS

        private void OnExportClicked2(object sender, RoutedEventArgs e) {
            // The style relabels the OK and Cancel buttons "Ja" and "Nein" and sets a custom
            // caption colour, font and background, so OK means continue and Cancel means abort.
            Style messageBoxStyle = new Style();

            messageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, "Ja"));
            messageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, "Nein"));
            messageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.CaptionForegroundProperty, Brushes.White));
            messageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.FontFamilyProperty, new FontFamily("Arial")));
            messageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom("#FF4E4E4E")));

            // Answering Nein (Cancel) returns before anything changes; the reset and renumbering
            // below run only after confirmation.
            if (Xceed.Wpf.Toolkit.MessageBox.Show("Die Zuordnungstabelle wird zurück gesetzt\n\nSoll der Vorgang fortgesetzt werden?", "Frage", MessageBoxButton.OKCancel, MessageBoxImage.None, messageBoxStyle) == MessageBoxResult.Cancel) {
                return;
            }
            
            // The diagram and the search text are reset before any database work, so they stay
            // reset even if the export below later fails and shows an error.
            Canvas.ResetDiagram();

            SearchText = string.Empty;

            // itemInfo is pre-filled and passed by ref to the dialog; whatever Name holds after
            // the dialog closes becomes the prefix for new counters, so if the dialog leaves it
            // unchanged the prefix is "+Name".
            EditItemData itemInfo = new EditItemData();
            itemInfo.Name = "+Name";
            itemInfo.Beschreibung = string.Empty;
            itemInfo.BMK = string.Empty;
            itemInfo.SetGewerk(string.Empty);

            NumericInputWindow editDialog = new NumericInputWindow(ref itemInfo);
            editDialog.ShowDialog();

            string counterPrefix = itemInfo.Name;

            try {
                // The wait cursor is cleared after the catch, so it is reset both after success
                // and after a reported error.
                Mouse.OverrideCursor = Cursors.Wait;

                // With no selection, or a selection that is not a DocumentTreeItem, selectedItem
                // is null and the next line throws, which ends in the error box.
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;

                LoadItems(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                List<ExcelExport_Betriebsmittel> equipmentList = new List<ExcelExport_Betriebsmittel>();
                List<ExcelExport_Datenpunkt> dataPoints = new List<ExcelExport_Datenpunkt>();
                List<string> signs = new List<string>();

                // Only direct children whose FunktionItem is "Funktion" contribute; equipment
                // under any other kind of child is never exported.
                foreach (DocumentTreeItem functionItem in selectedItem.Items) {
                    if (functionItem.FunktionItem == "Funktion") {
                        List<ExcelExport_Betriebsmittel> functionEquipment = new List<ExcelExport_Betriebsmittel>();

                        // For each child of the function, matching entries of equipmentItems are
                        // collected through ItemEquipmentFilter.MatchesSeitenId; an entry that
                        // matched two children would be collected twice.
                        foreach (DocumentTreeItem childItem in functionItem.Items) {
                            ItemEquipmentFilter equipmentFilter = new ItemEquipmentFilter();
                            equipmentFilter.Source = childItem;
                            functionEquipment.AddRange(equipmentItems.FindAll(equipmentFilter.MatchesSeitenId));
                        }

                        // The function's BmkItem, description and AnlageGewerk are stamped on
                        // every collected entry, overwriting whatever Anlage, AnlageBeschreibung
                        // and Gewerk it held.
                        foreach (ExcelExport_Betriebsmittel equipment in functionEquipment) {
                            equipment.Anlage = functionItem.BmkItem;
                            equipment.AnlageBeschreibung = functionItem.BeschreibungItem;
                            equipment.Gewerk = functionItem.AnlageGewerk;
                        }

                        // Sorting is done per function, so the final list keeps functions in tree
                        // order, with each function's equipment ordered by SortItemsMultiKey.
                        functionEquipment = SortItemsMultiKey(functionEquipment);

                        equipmentList.AddRange(functionEquipment);
                    }
                }

                //Datenpunkte für Geräte finden
                LoadDatapoints(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                // Each equipment entry pulls its data points from dataPoints2 through
                // DatapointIdFilter and copies its own values onto them; Anlage and its
                // description are chosen by anlageResolver, which receives both the Anlage and the
                // L_Anlage values.
                foreach (ExcelExport_Betriebsmittel equipment in equipmentList) {
                    DatapointIdFilter datapointFilter = new DatapointIdFilter();
                    datapointFilter.Item = equipment;
                    List<ExcelExport_Datenpunkt> matchingDataPoints = new List<ExcelExport_Datenpunkt>();
                    matchingDataPoints.AddRange(dataPoints2.FindAll(datapointFilter.MatchesDatapoint));
                    foreach (ExcelExport_Datenpunkt dataPoint in matchingDataPoints) {
                        dataPoint.Anlage = anlageResolver.SelectValue(datapointFilter.Item.Anlage, datapointFilter.Item.L_Anlage);
                        dataPoint.AnlageBeschreibung = anlageResolver.SelectAlternate(datapointFilter.Item.Anlage, datapointFilter.Item.L_Anlage, datapointFilter.Item.AnlageBeschreibung, datapointFilter.Item.L_Anlagenbeschreibung);
                        dataPoint.Gewerk = datapointFilter.Item.Gewerk;
                        dataPoint.Betriebsmittel_Vorzeichen = datapointFilter.Item.Vorzeichen;
                        dataPoint.Betriebsmittel_Zähler = datapointFilter.Item.Zähler;
                        dataPoint.Betriebsmittel_Funktionstext = datapointFilter.Item.Funktionstext;
                        dataPoint.Betriebsmittel_Graviertext = datapointFilter.Item.Graviertext;
                        dataPoint.Betriebsmittel_Montageort = datapointFilter.Item.Montageort;
                        dataPoint.Betriebsmittel_TechnischeAngabe = datapointFilter.Item.TechnischeAngabe;
                    }
                    // Only matched data points reach dataPoints, so a data point without matching
                    // equipment is not in the list InsertItems receives; one matched by two
                    // equipment entries is added twice and keeps the later entry's values.
                    dataPoints.AddRange(matchingDataPoints);
                }

                // signs gathers each distinct Vorzeichen once, in first-seen order, so every sign
                // is numbered exactly once below.
                foreach (ExcelExport_Datenpunkt dataPoint in dataPoints) {
                    if (!signs.Contains(dataPoint.Vorzeichen)) {
                        signs.Add(dataPoint.Vorzeichen);
                    }
                }

                foreach (string sign in signs) {
                    SignGroupFilter signFilter = new SignGroupFilter();
                    signFilter.Vorzeichen = sign;

                    // counter restarts at 0 for every sign, so new numbers are assigned per sign,
                    // not across all data points.
                    int counter = 0;
                    int maxCounter = 0;

                    //find largest current count

                    foreach (ExcelExport_Datenpunkt countedDataPoint in dataPoints.FindAll(signFilter.MatchesForMaximum)) {
                        int currentCounter = 0;
                        int.TryParse(countedDataPoint.Zähler, out currentCounter);
                        maxCounter = Math.Max(maxCounter, currentCounter);
                    }

                    //set new null counter

                    foreach (ExcelExport_Datenpunkt numberedDataPoint in dataPoints.FindAll(signFilter.MatchesForNumbering)) {
                        if (numberedDataPoint.Zähler == "#NULL#") {
                            counter += 1;
                            numberedDataPoint.Zähler = FormatCounter(counter + maxCounter, counterPrefix);
                        }
                    }
                }

                // The renumbered list is written after ClearDatabase on the same file; an
                // exception anywhere earlier skips both calls, leaving the file untouched.
                ClearDatabase(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                InsertItems(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il", dataPoints);
            } catch (Exception ex) {
                // The stack trace is shown as the message text and the exception message as the
                // caption.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Mouse.OverrideCursor = null;
        }

        public void LoadFileRecords(string databasePath) {
            // The connection string names the given path as Data Source with Version=3; the using
            // block disposes the connection on every path out of this method.
            using (SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0}; Version=3;", (object)databasePath))) {
                connection.ParseViaFramework = true;

                try {
                    // documentFiles is replaced before the connection opens, so if opening or reading fails,
                    // callers see an empty list instead of stale records.
                    documentFiles = new List<DocumentItem>();
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(connection)) {
                        // The read runs inside a transaction that is committed only after the
                        // reader is closed.
                        using (SQLiteTransaction transaction = connection.BeginTransaction()) {
                            command.CommandText = "SELECT Guid,IDGuid,Name,Beschreibung,Pfad,Funktion,NameEr,NameAn,Systemobjekt,Order_st FROM ExcelExport_Config";

                            // Every column is read with GetString, so a column that cannot be read
                            // as a string throws; records read before that point stay in
                            // documentFiles.
                            SQLiteDataReader reader = command.ExecuteReader();
                            while (reader.Read()) {
                                // Anlage and AnlageBeschreibung start empty, which keeps the
                                // Length checks in OnExportFilesClick valid for records that no
                                // function claims.
                                DocumentItem record = new DocumentItem { Anlage = string.Empty, AnlageBeschreibung = string.Empty };
                                record.SetGewerk(string.Empty);
                                record.SetGuid(reader.GetString(0));
                                record.SetIdGuid(reader.GetString(1));
                                record.Name = reader.GetString(2);
                                record.Beschreibung = reader.GetString(3);
                                record.Pfad = reader.GetString(4);
                                record.Funktion = reader.GetString(5);
                                // Flags are stored as text: only the exact string "True" yields
                                // true, so "true" or "1" read as false. InsertItems writes "True"
                                // and "False" to match.
                                record.DateiNameErsetzen = reader.GetString(6) == "True";
                                record.DateiNameAnfuegen = reader.GetString(7) == "True";
                                record.SetSystemObject(reader.GetString(8) == "True");
                                record.SetOrder(reader.GetString(9));
                                documentFiles.Add(record);
                            }
                            reader.Close();
                            transaction.Commit();
                        }
                    }
                    connection.Close();
                } catch (Exception ex) {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // This second Close covers the case where an exception skipped the first; closing
                // an already closed connection has no effect, and any error here is ignored.
                try {
                    connection.Close();
                } catch {
                }
            }
        }

        /// <summary>
        /// Removes every row of ExcelExport_Config in one transaction. A failure is only shown, so
        /// a caller such as OnPrepareFilesClick still calls InsertItems, and the new rows are then
        /// added to the old ones.
        /// </summary>
        public void ClearFileRecords(string databasePath) {
            using (SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0}; Version=3;", (object)databasePath))) {
                connection.ParseViaFramework = true;

                try {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(connection)) {
                        using (SQLiteTransaction transaction = connection.BeginTransaction()) {
                            command.CommandText = "DELETE FROM ExcelExport_Config";
                            command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                    }
                    connection.Close();
                } catch (Exception ex) {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                try {
                    connection.Close();
                } catch {
                }
            }
        }

        /// <summary>
        /// All rows go in one transaction: if any insert throws, Commit is never reached and
        /// disposing the transaction rolls it back, so none of the new rows are kept. An empty list
        /// commits an empty transaction.
        /// </summary>
        public void InsertItems(string databasePath, List<DocumentItem> records) {
            using (SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0}; Version=3;", (object)databasePath))) {
                connection.ParseViaFramework = true;

                try {
                    connection.Open();

                    using (SQLiteCommand command = new SQLiteCommand(connection)) {
                        using (SQLiteTransaction transaction = connection.BeginTransaction()) {
                            string commandText;
                            // One command is reused for all records; its text is rebuilt
                            // identically on each pass, and Parameters.Clear drops the previous
                            // record's values before the new ones are bound.
                            foreach (DocumentItem record in records) {
                                commandText = "";
                                commandText += "INSERT INTO ExcelExport_Config (";
                                commandText += "Guid,";
                                commandText += "IDGuid,";
                                commandText += "Name,";
                                commandText += "Beschreibung,";
                                commandText += "Pfad,";
                                commandText += "Funktion,";
                                commandText += "NameEr,";
                                commandText += "NameAn,";
                                commandText += "Systemobjekt,";
                                commandText += "Order_st";
                                commandText += ") ";
                                commandText += "VALUES ";
                                commandText += "(";
                                commandText += "@guid_s,";
                                commandText += "@idguid_s,";
                                commandText += "@name_s,";
                                commandText += "@desc_s,";
                                commandText += "@path_s,";
                                commandText += "@func_s,";
                                commandText += "@ner_s,";
                                commandText += "@an_s,";
                                commandText += "@sysobj_s,";
                                commandText += "@order";
                                commandText += ")";

                                command.CommandText = commandText;

                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@guid_s", record.GetGuid());
                                command.Parameters.AddWithValue("@idguid_s", record.GetIdGuid());
                                command.Parameters.AddWithValue("@name_s", record.Name);
                                command.Parameters.AddWithValue("@desc_s", record.Beschreibung);
                                command.Parameters.AddWithValue("@path_s", record.Pfad);
                                command.Parameters.AddWithValue("@func_s", record.Funktion);
                                // Booleans are written as "True" or "False", the only form
                                // LoadFileRecords reads back as true.
                                command.Parameters.AddWithValue("@ner_s", record.DateiNameErsetzen ? "True" : "False");
                                command.Parameters.AddWithValue("@an_s", record.DateiNameAnfuegen ? "True" : "False");
                                command.Parameters.AddWithValue("@sysobj_s", record.IsSystemObject() ? "True" : "False");
                                command.Parameters.AddWithValue("@order", record.GetOrder());

                                command.ExecuteNonQuery();
                            }

                            transaction.Commit();
                        }
                    }
                    connection.Close();
                } catch (Exception ex) {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                try {
                    connection.Close();
                } catch {
                }
            }
        }

        private void OnExportFilesClick(object sender, RoutedEventArgs e) {
            // The dialog picks a folder rather than a file, and FileName then holds the chosen
            // folder path.
            CommonOpenFileDialog folderDialog = new CommonOpenFileDialog();
            folderDialog.Title = "Ziel wählen lassen";
            folderDialog.IsFolderPicker = true;
            folderDialog.InitialDirectory = @"C:\Users\MusterM\Desktop";
            folderDialog.AddToMostRecentlyUsedList = false;
            folderDialog.AllowNonFileSystemItems = false;
            folderDialog.DefaultDirectory = @"C:\Users\MusterM\Desktop";
            folderDialog.EnsureFileExists = true;
            folderDialog.EnsurePathExists = true;
            folderDialog.EnsureReadOnly = false;
            folderDialog.EnsureValidNames = true;
            folderDialog.Multiselect = false;
            folderDialog.ShowPlacesList = true;

            // Any result other than Ok does nothing at all, not even a cursor change.
            if (folderDialog.ShowDialog() == CommonFileDialogResult.Ok) {
                Mouse.OverrideCursor = Cursors.Wait;
                try {
                    string targetFolder;

                    DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;

                    // Files go into a subfolder named after the selected tree item: a chosen
                    // folder "D:\Out" and NameItem "A" give "D:\Out\A\".
                    targetFolder = folderDialog.FileName + "\\" + selectedItem.NameItem + "\\";

                    // File.Exists is false for a folder path, so CreateDirectory runs every time;
                    // GetDirectoryName of a path ending in a backslash returns that folder, and
                    // CreateDirectory does nothing if the folder already exists.
                    if (!System.IO.File.Exists(targetFolder))
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolder));

                    LoadFileRecords(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                    // A record whose Guid equals a child's GuidItem under a "Funktion" item gets
                    // that function's NameItem, description and AnlageGewerk; records matched by
                    // no child keep an empty Anlage.
                    foreach (DocumentTreeItem functionItem in selectedItem.Items) {
                        if (functionItem.FunktionItem == "Funktion") {
                            foreach (DocumentTreeItem childItem in functionItem.Items) {
                                foreach (DocumentItem record in documentFiles) {
                                    if (childItem.GuidItem.ToString() == record.GetGuid()) {
                                        record.Anlage = functionItem.NameItem;
                                        record.AnlageBeschreibung = functionItem.BeschreibungItem;
                                        record.SetGewerk(functionItem.AnlageGewerk);
                                    }
                                }
                            }
                        }
                    }

                    foreach (DocumentItem record in documentFiles) {
                        // %GLOPATH% resolves to the project folder's Vorlagen subfolder and
                        // %LOCPATH% to the application folder's; both checks run, so a path
                        // containing both has both replaced.
                        if (record.Pfad.Contains("%GLOPATH%")) {
                            String templateFolder = ContextHolder.GetCurrent().GetProjectFolderPath() + "Vorlagen\\";
                            record.Pfad = record.Pfad.Replace("%GLOPATH%", templateFolder);
                        }

                        if (record.Pfad.Contains("%LOCPATH%")) {
                            String templateFolder = AppSession.GetInstance().GetApplicationFolderPath() + "Vorlagen\\";
                            record.Pfad = record.Pfad.Replace("%LOCPATH%", templateFolder);
                        }

                        //Keine Namen ersetzung .. Originalnamen
                        if (record.DateiNameAnfuegen == true) {
                            // With DateiNameAnfuegen, Anlage is appended to the file name: Pfad
                            // "C:\T\Plan.xlsx" and Anlage "A1" give Name "C:\T\Plan-A1.xlsx",
                            // where extension is what is left of "Plan.xlsx" after removing
                            // "Plan", i.e. ".xlsx".
                            string extension = String.Empty;
                            string fileName = Path.GetFileName(record.Pfad);
                            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(record.Pfad);

                            if (fileName.Contains(fileNameWithoutExtension) == true) {
                                extension = fileName.Replace(fileNameWithoutExtension, "");
                                // With an empty Anlage, Name keeps its stored value, and the copy
                                // below then takes its file name from that Name.
                                if (record.Anlage.Length > 0) {
                                    record.Name = record.Pfad.Replace(fileName, fileNameWithoutExtension + "-" + record.Anlage + extension);
                                }
                            }
                        }

                        //Namen ersetzen ... BMK einsetzen
                        if (record.DateiNameErsetzen == true) {
                            // With DateiNameErsetzen, Anlage goes in front instead, giving
                            // "C:\T\A1-Plan.xlsx"; when both flags are set, this block runs second
                            // and its Name wins.
                            String extension = String.Empty;

                            String fileName = Path.GetFileName(record.Pfad);
                            String fileNameWithoutExtension = Path.GetFileNameWithoutExtension(record.Pfad);

                            if (fileName.Contains(fileNameWithoutExtension) == true) {
                                extension = fileName.Replace(fileNameWithoutExtension, "");
                                if (record.Anlage.Length > 0) {
                                    record.Name = record.Pfad.Replace(fileName, record.Anlage + "-" + fileNameWithoutExtension + extension);
                                }
                            }
                        }
                    }

                    foreach (DocumentItem record in documentFiles) {
                        // Records with neither flag are copied under their original file name into
                        // a subfolder named by Funktion; paths of two characters or fewer,
                        // including empty ones, are skipped.
                        if (record.Pfad.Length > 2 & record.DateiNameAnfuegen == false & record.DateiNameErsetzen == false) {
                            try {
                                if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\"))
                                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolder + record.Funktion + "\\"));

                                // An existing target file is never overwritten, and the empty
                                // catch means a missing source or failed copy skips just this
                                // record without any message.
                                if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Pfad)))
                                    System.IO.File.Copy(record.Pfad, targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Pfad));
                            } catch {
                            }
                        }

                        // Records with either flag are copied from the resolved Pfad, but under
                        // the file name of the Name built above, so the target is renamed while
                        // the source stays unchanged.
                        if (record.Pfad.Length > 2 & (record.DateiNameAnfuegen | record.DateiNameErsetzen)) {
                            try {
                                if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\"))
                                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolder + record.Funktion + "\\"));

                                if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Name)))
                                    System.IO.File.Copy(record.Pfad, targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Name));
                            } catch {
                            }
                        }
                    }
                } catch (Exception ex) {
                    // This box only reports failures outside the per-file copies, such as a
                    // missing selection or a failing directory creation for the base folder.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Copies each existing template into the application's Ausgabe folder, grouped by
        /// Funktion. The table is then replaced with only the records that were copied, each with
        /// Pfad pointing at its copy. Unlike the export, no function data is attached here.
        /// </summary>
        private void OnPrepareFilesClick(object sender, RoutedEventArgs e) {
            Mouse.OverrideCursor = Cursors.Wait;
            try {
                string targetFolder;

                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;

                targetFolder = AppSession.GetInstance().GetApplicationFolderPath() + "Ausgabe" + "\\";

                if (!System.IO.File.Exists(targetFolder))
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolder));

                // documentFiles is reloaded from the database, so earlier edits to the in-memory
                // records do not carry over into this run.
                LoadFileRecords(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                foreach (DocumentItem record in documentFiles) {
                    if (record.Pfad.Contains("%GLOPATH%")) {
                        String templateFolder = ContextHolder.GetCurrent().GetProjectFolderPath() + "Vorlagen\\";
                        record.Pfad = record.Pfad.Replace("%GLOPATH%", templateFolder);
                    }

                    if (record.Pfad.Contains("%LOCPATH%")) {
                        String templateFolder = AppSession.GetInstance().GetApplicationFolderPath() + "Vorlagen\\";
                        record.Pfad = record.Pfad.Replace("%LOCPATH%", templateFolder);
                    }
                }

                List<DocumentItem> copiedRecords = new List<DocumentItem>();

                foreach (DocumentItem record in documentFiles) {
                    // Records whose file is missing, whose path is two characters or fewer, or
                    // whose copy throws are left out of copiedRecords and are therefore dropped
                    // from the table below.
                    if (record.Pfad.Length > 2 & System.IO.File.Exists(record.Pfad)) {
                        try {
                            if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\"))
                                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetFolder + record.Funktion + "\\"));

                            // When the target already exists it is kept as is, yet the record is
                            // still repointed to it and kept in the list.
                            if (!System.IO.File.Exists(targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Pfad)))
                                System.IO.File.Copy(record.Pfad, targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Pfad));

                            // The stored path is rewritten to the copy in the output folder's function
                            // subfolder ("%LOCPATH%" would resolve into the "Vorlagen" folder instead).
                            record.Pfad = targetFolder + record.Funktion + "\\" + System.IO.Path.GetFileName(record.Pfad);

                            copiedRecords.Add(record);
                        } catch {
                        }
                    }
                }

                // Clear and insert both use the selected item's database file and report their own
                // errors, so a failed clear does not stop the insert.
                ClearFileRecords(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");
                InsertItems(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il", copiedRecords);

                System.GC.Collect();
            } catch (Exception ex) {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Checks each record's resolved path and shows the list with Name replaced by a found or
        /// error marker; the marker exists only in memory and is never saved. Any exception,
        /// including one from a missing selection, is swallowed without a message.
        /// </summary>
        private void OnReviewClicked(object sender, RoutedEventArgs e) {
            try {
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;

                LoadFileRecords(AppSession.GetInstance().GetApplicationFolderPath() + "l1Il" + selectedItem.GuidItem.ToString() + ".l1il");

                foreach (DocumentTreeItem functionItem in selectedItem.Items) {
                    if (functionItem.FunktionItem == "Funktion") {
                        foreach (DocumentTreeItem childItem in functionItem.Items) {
                            foreach (DocumentItem record in documentFiles) {
                                if (childItem.GuidItem.ToString() == record.GetGuid()) {
                                    record.Anlage = functionItem.NameItem;
                                    record.AnlageBeschreibung = functionItem.BeschreibungItem;
                                    record.SetGewerk(functionItem.AnlageGewerk);
                                }
                            }
                        }
                    }
                }

                foreach (DocumentItem record in documentFiles) {
                    if (record.Pfad.Contains("%GLOPATH%")) {
                        String templateFolder = ContextHolder.GetCurrent().GetProjectFolderPath() + "Vorlagen\\";
                        record.Pfad = record.Pfad.Replace("%GLOPATH%", templateFolder);
                    }

                    if (record.Pfad.Contains("%LOCPATH%")) {
                        String templateFolder = AppSession.GetInstance().GetApplicationFolderPath() + "Vorlagen\\";
                        record.Pfad = record.Pfad.Replace("%LOCPATH%", templateFolder);
                    }
                }

                // "Datei gefunden" marks a resolved path that exists; " Fehler !!!" marks any
                // other, including paths of two characters or fewer.
                foreach (DocumentItem record in documentFiles) {
                    if (record.Pfad.Length > 2 & System.IO.File.Exists(record.Pfad)) {
                        record.Name = "Datei gefunden";
                    } else {
                        record.Name = " Fehler !!!";
                    }
                }

                // The window receives documentFiles by reference, so it works on the same list that was just
                // marked.
                ItemListWindow fileListWindow = new ItemListWindow(ref documentFiles);
                // ShowDialog blocks until the list window closes, and nothing is written back to
                // the database afterwards.
                fileListWindow.ShowDialog();
            } catch {
            }
        }

        /// <summary>
        /// Each section handler gives one button the highlight brush, sets the other six to
        /// Transparent and then switches Canvas into a mode; this one ends selection mode.
        /// </summary>
        private void OnSectionOneClick(object sender, RoutedEventArgs e) {
            SectionOneButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF5591BE");
            SectionSixButton.Background = Brushes.Transparent;
            SectionFiveButton.Background = Brushes.Transparent;
            SectionThreeButton.Background = Brushes.Transparent;
            SectionFourButton.Background = Brushes.Transparent;
            SectionTwoButton.Background = Brushes.Transparent;
            SectionSevenButton.Background = Brushes.Transparent;

            Canvas.EndSelectionMode();
        }

        private void OnSectionTwoClick(object sender, RoutedEventArgs e) {
            SectionOneButton.Background = Brushes.Transparent;
            SectionSixButton.Background = Brushes.Transparent;
            SectionFiveButton.Background = Brushes.Transparent;
            SectionThreeButton.Background = Brushes.Transparent;
            SectionFourButton.Background = Brushes.Transparent;
            SectionTwoButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF5591BE");
            SectionSevenButton.Background = Brushes.Transparent;

            // After SectionTwoButton is highlighted, Canvas enters pick mode.
            Canvas.BeginPickMode();
        }

        /// <summary>
        /// This handler highlights SectionFiveButton, sets SectionThreeButton and the other five to
        /// Transparent, and then starts Canvas move mode.
        /// </summary>
        private void OnSectionThreeClick(object sender, RoutedEventArgs e) {
            SectionOneButton.Background = Brushes.Transparent;
            SectionSixButton.Background = Brushes.Transparent;
            SectionFiveButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF5591BE");
            SectionThreeButton.Background = Brushes.Transparent;
            SectionFourButton.Background = Brushes.Transparent;
            SectionTwoButton.Background = Brushes.Transparent;
            SectionSevenButton.Background = Brushes.Transparent;

            Canvas.BeginMoveMode();
        }
    }
}
