/*
 * Exports the articles of the document selected in ItemTree in three ways: it writes article rows
 * into an SQLite table, copies each article's attached files into a folder tree, and runs three
 * save handlers that build a .zip or .7z target path and pass it to an export method. The save
 * handlers share one flow. Each needs a selected DocumentTreeItem, shows a save dialog rooted in
 * the AppSession project folder, and rebuilds the chosen file name with the extension of the
 * selected filter. It then calls the export and records the final path in the session's
 * recent-files list. Errors are shown in a message box with the stack trace as text and the
 * exception message as caption.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, System.Windows.Markup.IComponentConnector
    {

        /// <summary>
        /// Inserts one row into the artikel table of the SQLite file at strxmlexportdatei for each
        /// entry of lstItems. All inserts reuse a single command inside a single transaction.
        /// </summary>
        public void SaveArticlesToDatabase(string strxmlexportdatei, List<ExcelExport_Artikel> lstItems)
        {
            // BinaryGUID=False makes System.Data.SQLite store Guid values as text instead of
            // 16-byte blobs.
            using (var connection = new SQLiteConnection($"Data Source={strxmlexportdatei};BinaryGUID=False"))
            {
                connection.ParseViaFramework = true;

                try
                {
                    // Opening creates the file if it is missing, but the artikel table must
                    // already exist, or the first insert throws and is reported below.
                    connection.Open();

                    using (var command = new SQLiteCommand(connection))
                    {
                        // The commit only happens after the loop finishes. If any insert throws,
                        // the commit is skipped and disposing the uncommitted transaction rolls it
                        // back, so the file receives either all rows or none.
                        using (SQLiteTransaction transaction = connection.BeginTransaction())
                        {
                            foreach (var item in lstItems)
                            {
                                // The text is identical on every pass. Column names and
                                // @-parameters must stay paired in the same order, so adding a
                                // column means editing the column list, the VALUES list and the
                                // AddWithValue calls together.
                                var query = "INSERT INTO artikel (";
                                query += "SeitenID,ArtikelID,Produktgruppe,Bezeichnung,Beschreibung,Menge,Hersteller,HerstellerKurz,";
                                query += "Lieferant,Bestellnummer,EAN,Datenblatt,Bauseits,LvKurz,LvLang,ZF1,ZF2,Bemerkung,Sonstiges,";
                                query += "Schein,Einheit,EP,Bereich,Positionsart,Datei1_Funktion,Datei1_Pfad,Datei2_Funktion,Datei2_Pfad,";
                                query += "Datei3_Funktion,Datei3_Pfad,Datei4_Funktion,Datei4_Pfad,Funktion,Spannung,Strom,Leistung,FX1,";
                                query += "FX2,FX3,FX4,FX5,FX6,FX7,FX8,FX9,FX10,FX11,FX12,FX13,FX14,FX15";
                                query += ") VALUES(";
                                query += "@SeitenID,@ArtikelID,@Produktgruppe,@Bezeichnung,@Beschreibung,@Menge,@Hersteller,@HerstellerKurz,";
                                query += "@Lieferant,@Bestellnummer,@EAN,@Datenblatt,@Bauseits,@LvKurz,@LvLang,@ZF1,@ZF2,@Bemerkung,@Sonstiges,";
                                query += "@Schein,@Einheit,@EP,@Bereich,@Positionsart,@Datei1_Funktion,@Datei1_Pfad,@Datei2_Funktion,@Datei2_Pfad,";
                                query += "@Datei3_Funktion,@Datei3_Pfad,@Datei4_Funktion,@Datei4_Pfad,@Funktion,@Spannung,@Strom,@Leistung,@FX1,";
                                query += "@FX2,@FX3,@FX4,@FX5,@FX6,@FX7,@FX8,@FX9,@FX10,@FX11,@FX12,@FX13,@FX14,@FX15";
                                query += ")";

                                command.CommandText = query;
                                // The same command is used on every pass of the loop, so its
                                // parameters are cleared before this article's values are added.
                                command.Parameters.Clear();
                                command.Parameters.AddWithValue("@SeitenID", item.SeitenID);
                                command.Parameters.AddWithValue("@ArtikelID", item.ArtikelID);
                                command.Parameters.AddWithValue("@Produktgruppe", item.Produktgruppe);
                                command.Parameters.AddWithValue("@Bezeichnung", item.Bezeichnung);
                                command.Parameters.AddWithValue("@Beschreibung", item.Beschreibung);
                                command.Parameters.AddWithValue("@Menge", item.Menge);
                                command.Parameters.AddWithValue("@Hersteller", item.Hersteller);
                                command.Parameters.AddWithValue("@HerstellerKurz", item.HerstellerKurz);
                                command.Parameters.AddWithValue("@Lieferant", item.Lieferant);
                                command.Parameters.AddWithValue("@Bestellnummer", item.Bestellnummer);
                                command.Parameters.AddWithValue("@EAN", item.EAN);
                                command.Parameters.AddWithValue("@Datenblatt", item.Datenblatt);
                                // Stored as the text "1" or "0". Only a value equal to true gives
                                // "1"; anything else, including null if the property is nullable,
                                // gives "0".
                                command.Parameters.AddWithValue("@Bauseits", (item.Bauseits == true ? "1" : "0"));
                                command.Parameters.AddWithValue("@LvKurz", item.LvKurz);
                                command.Parameters.AddWithValue("@LvLang", item.LvLang);
                                command.Parameters.AddWithValue("@ZF1", item.ZF1);
                                command.Parameters.AddWithValue("@ZF2", item.ZF2);
                                command.Parameters.AddWithValue("@Bemerkung", item.Bemerkung);
                                command.Parameters.AddWithValue("@Sonstiges", item.Sonstiges);
                                // Same "1"/"0" text encoding as Bauseits.
                                command.Parameters.AddWithValue("@Schein", (item.Schein == true ? "1" : "0"));
                                command.Parameters.AddWithValue("@Einheit", item.Einheit);
                                command.Parameters.AddWithValue("@EP", item.EP);
                                command.Parameters.AddWithValue("@Bereich", item.Bereich);
                                command.Parameters.AddWithValue("@Positionsart", item.Positionsart);
                                command.Parameters.AddWithValue("@Datei1_Funktion", item.Datei1Funktion);
                                command.Parameters.AddWithValue("@Datei1_Pfad", item.Datei1Pfad);
                                command.Parameters.AddWithValue("@Datei2_Funktion", item.Datei2Funktion);
                                command.Parameters.AddWithValue("@Datei2_Pfad", item.Datei2Pfad);
                                command.Parameters.AddWithValue("@Datei3_Funktion", item.Datei3Funktion);
                                command.Parameters.AddWithValue("@Datei3_Pfad", item.Datei3Pfad);
                                command.Parameters.AddWithValue("@Datei4_Funktion", item.Datei4Funktion);
                                command.Parameters.AddWithValue("@Datei4_Pfad", item.Datei4Pfad);
                                command.Parameters.AddWithValue("@Funktion", item.Funktion);
                                command.Parameters.AddWithValue("@Spannung", item.Spannung);
                                command.Parameters.AddWithValue("@Strom", item.Strom);
                                command.Parameters.AddWithValue("@Leistung", item.Leistung);
                                command.Parameters.AddWithValue("@FX1", item.FX1);
                                command.Parameters.AddWithValue("@FX2", item.FX2);
                                command.Parameters.AddWithValue("@FX3", item.FX3);
                                command.Parameters.AddWithValue("@FX4", item.FX4);
                                command.Parameters.AddWithValue("@FX5", item.FX5);
                                command.Parameters.AddWithValue("@FX6", item.FX6);
                                command.Parameters.AddWithValue("@FX7", item.FX7);
                                command.Parameters.AddWithValue("@FX8", item.FX8);
                                command.Parameters.AddWithValue("@FX9", item.FX9);
                                command.Parameters.AddWithValue("@FX10", item.FX10);
                                command.Parameters.AddWithValue("@FX11", item.FX11);
                                command.Parameters.AddWithValue("@FX12", item.FX12);
                                command.Parameters.AddWithValue("@FX13", item.FX13);
                                command.Parameters.AddWithValue("@FX14", item.FX14);
                                command.Parameters.AddWithValue("@FX15", item.FX15);
                                command.ExecuteNonQuery();
                            }
                            // With an empty lstItems this commits an empty transaction and leaves
                            // the table unchanged.
                            transaction.Commit();
                        }
                    }

                    connection.Close();
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown, so the caller returns normally whether or not
                    // the rows were written.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // This close runs after both the success and the error path, and any error it
                // raises is ignored. The using block then disposes the connection.
                try
                {
                    connection.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Save handler for the "Produktschein" export. It hands the rebuilt path and the chosen
        /// filter index to ExportToExcel2.
        /// </summary>
        private void ExportSelectedItem3(object sender, RoutedEventArgs e)
        {
            try
            {
                // Without a selected DocumentTreeItem the handler returns at once. The cursor
                // reset after the catch still runs, although the cursor was never changed.
                if (!(ItemTree.SelectedItem is DocumentTreeItem treeItem))
                {
                    return;
                }

                var dialog = new CommonSaveFileDialog
                {
                    Title = "Produktschein Export",
                    InitialDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    DefaultExtension = ".zip",
                    ShowPlacesList = true,
                    DefaultFileName = treeItem.NameItem + "_Produktschein",
                    AlwaysAppendDefaultExtension = false
                };

                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".zip"));
                // Both filters carry the same label, so only their order tells them apart.
                // SelectedFileTypeIndex is 1-based: 1 is .zip and 2 is .7z.
                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".7z"));

                if ((dialog.ShowDialog() == CommonFileDialogResult.Ok))
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // Only the file name is kept here, and everything from its last dot on is
                    // dropped. For example, "Haus_Produktschein.zip" chosen with the second filter
                    // becomes "Haus_Produktschein", then "Haus_Produktschein.7z".
                    string final = new FileInfo(dialog.FileName).Name;
                    final = final.Substring(0, final.LastIndexOf('.'));
                    // Any index other than 1 or 2 falls back to .zip.
                    switch (dialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            final += ".zip";
                            break;
                        case 2:
                            final += ".7z";
                            break;
                        default:
                            final += ".zip";
                            break;
                    }
                    // The directory is joined back on, giving for example
                    // "D:\Projekte\Haus_Produktschein.7z".
                    final = Path.GetDirectoryName(dialog.FileName) + "\\" + final;
                    ExportToExcel2(treeItem, final, (int)dialog.SelectedFileTypeIndex);

                    // The recent-files entry is added only when the export returned without
                    // throwing. It is stamped with the local time of this call.
                    var MyListe = AppSession.Instance().GetRecentFiles();
                    var myEintrag = new RecentFile { Pfad = final };
                    myEintrag.SetTimestamp(DateTime.Now);
                    MyListe.Add(myEintrag);
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This sits outside the try, so the wait cursor is cleared after success, after an
            // error, and after the early return.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Save handler for the "Produktdatenbank" export. It uses the same dialog and path
        /// rebuilding as ExportSelectedItem3 but passes the result to WriteWorkbook2.
        /// </summary>
        private void ExportSelectedItemAlternate(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(ItemTree.SelectedItem is DocumentTreeItem treeItem))
                {
                    return;
                }

                var dialog = new CommonSaveFileDialog
                {
                    Title = "Produkt-Datenbank Export",
                    InitialDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    DefaultExtension = ".zip",
                    ShowPlacesList = true,
                    DefaultFileName = treeItem.NameItem + "_Produktdatenbank",
                    AlwaysAppendDefaultExtension = false
                };

                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".zip"));
                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".7z"));

                if ((dialog.ShowDialog() == CommonFileDialogResult.Ok))
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    string final = new FileInfo(dialog.FileName).Name;
                    // Drops the last extension, which is then replaced according to the filter
                    // index below.
                    final = final.Substring(0, final.LastIndexOf('.'));
                    switch (dialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            final += ".zip";
                            break;
                        case 2:
                            final += ".7z";
                            break;
                        default:
                            final += ".zip";
                            break;
                    }
                    final = Path.GetDirectoryName(dialog.FileName) + "\\" + final;
                    // WriteWorkbook2 receives the rebuilt path and the 1-based filter index.
                    WriteWorkbook2(treeItem, final, (int)dialog.SelectedFileTypeIndex);

                    // Reached only if WriteWorkbook2 did not throw.
                    var MyListe = AppSession.Instance().GetRecentFiles();
                    var myEintrag = new RecentFile { Pfad = final };
                    myEintrag.SetTimestamp(DateTime.Now);
                    MyListe.Add(myEintrag);
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs on every path, so the wait cursor set above never stays active.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Copies the attachment files of every article of the selected document into a folder
        /// chosen by the user. Files are grouped into one subfolder per attachment function.
        /// </summary>
        private void CopyAttachmentsToFolder(object sender, RoutedEventArgs e)
        {
            // A folder picker rather than a file dialog, starting at C:\. Its FileName is the
            // chosen folder.
            var dialog = new CommonOpenFileDialog
            {
                Title = "Export Anhänge",
                IsFolderPicker = true,
                InitialDirectory = "C:\\",
                AddToMostRecentlyUsedList = false,
                AllowNonFileSystemItems = false,
                DefaultDirectory = "C:\\",
                EnsureFileExists = true,
                EnsurePathExists = true,
                EnsureReadOnly = false,
                EnsureValidNames = true,
                Multiselect = false,
                ShowPlacesList = true
            };

            // On cancel nothing happens, and the cursor is never changed.
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                try
                {
                    // With no selected DocumentTreeItem nothing is copied, but the cursor is still
                    // reset below.
                    var treeItem = ItemTree.SelectedItem as DocumentTreeItem;
                    if (treeItem != null)
                    {
                        // For a chosen folder "D:\Out" and item "Haus" this gives
                        // "D:\Out\Anhänge_Haus\".
                        string folder = dialog.FileName + "\\Anhänge_" + treeItem.NameItem + "\\";
                        if (!File.Exists(folder))
                        {
                            // GetDirectoryName on the path ending in a backslash returns the
                            // folder itself, "D:\Out\Anhänge_Haus". CreateDirectory does nothing
                            // if that folder already exists.
                            Directory.CreateDirectory(Path.GetDirectoryName(folder));
                        }

                        // The item's article database is named after its GuidItem inside the
                        // project folder. LoadArticles2 is called before articles2 is read in the
                        // loop.
                        LoadArticles2(AppSession.Instance().GetProjectFolder() + "\\" + treeItem.GuidItem.ToString() + ".db");

                        // Each article can contribute up to four files, one for each function/path
                        // pair.
                        foreach (var article in articles2)
                        {
                            CopyAttachment(folder, article.Datei1Funktion, article.Datei1Pfad);
                            CopyAttachment(folder, article.Datei2Funktion, article.Datei2Pfad);
                            CopyAttachment(folder, article.Datei3Funktion, article.Datei3Pfad);
                            CopyAttachment(folder, article.Datei4Funktion, article.Datei4Pfad);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Cleared inside the OK branch because that is the only place the wait cursor is
                // set.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Copies one attachment into a subfolder of folder named after function. It never
        /// overwrites an existing file, and it never lets an error escape.
        /// </summary>
        private static void CopyAttachment(string folder, string function, string path)
        {
            // Only paths longer than two characters are copied, so a null, empty or very short
            // path is skipped.
            if (path == null || path.Length <= 2)
            {
                return;
            }

            // Any failure, such as a missing source file or an invalid function name, is
            // swallowed. One bad attachment therefore does not stop the remaining copies in the
            // loop.
            try
            {
                // For folder "D:\Out\Anhänge_Haus\" and function "Datenblatt" this is
                // "D:\Out\Anhänge_Haus\Datenblatt\". GetDirectoryName below trims the trailing
                // backslash so CreateDirectory creates that subfolder.
                string target = folder + function + "\\";
                if (!File.Exists(target))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                }

                // Only the source file name is kept. Attachments with the same name under the same
                // function map to the same target, and the first one copied wins.
                string targetFile = target + Path.GetFileName(path);
                // An existing target is left untouched, so running the export again skips files
                // already copied.
                if (!File.Exists(targetFile))
                {
                    File.Copy(path, targetFile);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Save handler for the "Leistungsverzeichnis" export. It follows the same flow as
        /// ExportSelectedItemAlternate, passing the rebuilt path and filter index to
        /// WriteWorkbook2.
        /// </summary>
        private void ExportSelectedItemToFile(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(ItemTree.SelectedItem is DocumentTreeItem treeItem))
                {
                    return;
                }

                var dialog = new CommonSaveFileDialog
                {
                    Title = "Leistungsverzeichnis Export",
                    InitialDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppSession.Instance().GetProjectFolder() + "\\",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    DefaultExtension = ".zip",
                    ShowPlacesList = true,
                    DefaultFileName = treeItem.NameItem + "_Leistungsverzeichnis",
                    AlwaysAppendDefaultExtension = false
                };

                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".zip"));
                dialog.Filters.Add(new CommonFileDialogFilter("ZIP (Windows-Standard)", ".7z"));

                if ((dialog.ShowDialog() == CommonFileDialogResult.Ok))
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    string final = new FileInfo(dialog.FileName).Name;
                    // Drops the last extension, so the selected filter alone decides whether the
                    // result ends in .zip or .7z.
                    final = final.Substring(0, final.LastIndexOf('.'));
                    switch (dialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            final += ".zip";
                            break;
                        case 2:
                            final += ".7z";
                            break;
                        default:
                            final += ".zip";
                            break;
                    }
                    // Rejoins the original directory with the rebuilt file name.
                    final = Path.GetDirectoryName(dialog.FileName) + "\\" + final;
                    WriteWorkbook2(treeItem, final, (int)dialog.SelectedFileTypeIndex);

                    // The recent-files entry uses the rebuilt path, not the raw dialog name.
                    var MyListe = AppSession.Instance().GetRecentFiles();
                    var myEintrag = new RecentFile { Pfad = final };
                    myEintrag.SetTimestamp(DateTime.Now);
                    MyListe.Add(myEintrag);
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Cleared after the try so the cursor is restored on success, error or early return.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
    }
}
