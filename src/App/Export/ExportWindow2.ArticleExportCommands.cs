/*
 * Event handlers of the export window act on the DocumentTreeItem selected in ItemTree. The two
 * save handlers build the same save dialog and derive the same target path, then differ only in
 * dialog texts and in whether ExportToExcel or ExportWorkbook writes the file; both then add the
 * path to the list from GetRecentFiles. The two copy handlers first call LoadArticles on the
 * item's Guid-keyed store, which fills the articleRows field. They then copy up to four attached
 * files per row into a folder tree. The local variant also points each row at its copy and writes
 * the rows back with ResetDatabase2 followed by InsertItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;
using MahApps.Metro.Controls;
using DiagramDesigner.Klassen;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// Does nothing unless the tree selection is a DocumentTreeItem; otherwise asks for a
        /// target file, writes it through ExportToExcel and records the path as a recent file.
        /// </summary>
        private void SaveExportPrimary(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(ItemTree.SelectedItem is DocumentTreeItem item))
                {
                    return;
                }
                // AlwaysAppendDefaultExtension is false, so the dialog leaves the typed name
                // alone; the code below replaces the extension itself according to the chosen
                // filter.
                CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog()
                {
                    Title = StringTable.sj(1641665424),
                    InitialDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171),
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171),
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = StringTable.sj(1641628249),
                    DefaultFileName = item.NameItem + StringTable.sj(1641665453),
                    AlwaysAppendDefaultExtension = false
                };
                // Filter order matters: SelectedFileTypeIndex is one-based in this API, so these
                // two filters come back as 1 and 2 in the switch below.
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641628562)));
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641646174)));
                if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    // Only the bare file name is kept here; the folder is re-attached after the
                    // suffix is replaced.
                    string text = new FileInfo(commonSaveFileDialog.FileName).Name;
                    // Cuts at the last occurrence of the table string, so a name with two
                    // occurrences keeps everything before the second. If there is none,
                    // LastIndexOf gives -1, Substring throws and the outer catch shows the error.
                    text = text.Substring(0, text.LastIndexOf(StringTable.sj(1641621690)));
                    // Index 1 and any unexpected index get the same suffix; only index 2 gets the
                    // other one, so the written name follows the filter rather than what was
                    // typed.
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
                    text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + StringTable.sj(1641615171) + text;

                    // The filter index is passed on as well, so the export method can pick its
                    // output format to match the suffix chosen above.
                    ExportToExcel(item, text, commonSaveFileDialog.SelectedFileTypeIndex);
                    // The entry is added to the list object returned by GetRecentFiles, with the
                    // current time as its timestamp; nothing here writes that list anywhere.
                    List<RecentFileEntry> customers = AppEnvironment2.Instance().GetRecentFiles();
                    RecentFileEntry bbl = new RecentFileEntry();
                    bbl.Pfad = text;
                    bbl.SetTimestamp(DateTime.Now);
                    customers.Add(bbl);
                }
            }
            catch (Exception ex)
            {
                // The stack trace becomes the message body and the exception message the caption.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Reached after success or after a caught error, so the wait cursor set above is
            // always cleared; the early return leaves before any cursor change.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Same flow as SaveExportPrimary with another title and default name, but the file is
        /// written by ExportWorkbook.
        /// </summary>
        private void SaveExportSecondary(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(ItemTree.SelectedItem is DocumentTreeItem item))
                {
                    return;
                }

                CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog()
                {
                    Title = StringTable.sj(1641664282),
                    InitialDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171),
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171),
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = StringTable.sj(1641628249),
                    DefaultFileName = item.NameItem + StringTable.sj(1641665487),
                    AlwaysAppendDefaultExtension = false
                };
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641628562)));
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641646174)));

                if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;

                    string text = new FileInfo(commonSaveFileDialog.FileName).Name;
                    text = text.Substring(0, text.LastIndexOf(StringTable.sj(1641621690)));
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
                    text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + StringTable.sj(1641615171) + text;

                    // Receives the rebuilt path and the one-based filter index, exactly as
                    // ExportToExcel does in the primary handler.
                    ExportWorkbook(item, text, commonSaveFileDialog.SelectedFileTypeIndex);
                    List<RecentFileEntry> customers = AppEnvironment2.Instance().GetRecentFiles();
                    RecentFileEntry bbl = new RecentFileEntry();
                    bbl.Pfad = text;
                    bbl.SetTimestamp(DateTime.Now);
                    customers.Add(bbl);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Asks for a target folder and copies the selected item's attached article files into it,
        /// grouped first by manufacturer and then by each file's function.
        /// </summary>
        private void CopyArticleFilesToFolder(object sender, RoutedEventArgs e)
        {
            // With IsFolderPicker set, FileName returns the chosen folder, which becomes the base
            // of every target path below.
            CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog()
            {
                Title = StringTable.sj(1641665515),
                IsFolderPicker = true,
                InitialDirectory = StringTable.sj(1641622296),
                AddToMostRecentlyUsedList = false,
                AllowNonFileSystemItems = false,
                DefaultDirectory = StringTable.sj(1641622296),
                EnsureFileExists = true,
                EnsurePathExists = true,
                EnsureReadOnly = false,
                EnsureValidNames = true,
                Multiselect = false,
                ShowPlacesList = true
            };

            if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    // An as-cast: with no DocumentTreeItem selected, item is null and the GuidItem
                    // access throws, which the catch below reports.
                    DocumentTreeItem item = ItemTree.SelectedItem as DocumentTreeItem;

                    // Directory.CreateDirectory returns the existing directory without error, so
                    // creating the parent of ltdres is safe to repeat.
                    string ltdres = commonOpenFileDialog.FileName + StringTable.sj(1641665292);
                    if (!File.Exists(ltdres))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(ltdres));
                    }

                    // LoadArticles fills the articleRows field from the project's per-item store, which is
                    // keyed by the item's Guid. The loop below depends on that side effect.
                    LoadArticles(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + item.GuidItem.ToString() + StringTable.sj(1641615227));
                    foreach (ExcelExport_Artikel ea in articleRows)
                    {
                        // Rows with an empty Hersteller fall back to a fixed folder name from the
                        // table; all others are filed under the manufacturer's name.
                        string outpath = StringTable.sj(1641665323);
                        if (ea.Hersteller.Length > 0) { outpath = ea.Hersteller; }

                        // A path of two characters or fewer counts as no file for this slot. Each
                        // of the four slots uses the target ltdres + outpath + DateiNFunktion +
                        // file name, joined by the table string.
                        if (ea.Datei1Pfad.Length > 2)
                        {
                            try
                            {
                                // File.Exists returns false for a directory path, so this branch
                                // runs whenever the target is a directory; CreateDirectory then
                                // just returns the existing folder.
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei1Funktion + StringTable.sj(1641615171)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei1Funktion + StringTable.sj(1641615171)));
                                }
                                // A file of the same name already in the target is kept, not
                                // overwritten, so two rows naming the same file copy it only once.
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad)))
                                {
                                    File.Copy(ea.Datei1Pfad, ltdres + outpath + StringTable.sj(1641615171) + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad));
                                }
                            }
                            catch { }
                        }
                        // Second file slot, same threshold and target layout as the first.
                        if (ea.Datei2Pfad.Length > 2)
                        {
                            try
                            {
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei2Funktion + StringTable.sj(1641615171)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei2Funktion + StringTable.sj(1641615171)));
                                }
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad)))
                                {
                                    File.Copy(ea.Datei2Pfad, ltdres + outpath + StringTable.sj(1641615171) + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad));
                                }
                            }
                            catch { }
                        }
                        // Third file slot, handled the same way.
                        if (ea.Datei3Pfad.Length > 2)
                        {
                            try
                            {
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei3Funktion + StringTable.sj(1641615171)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei3Funktion + StringTable.sj(1641615171)));
                                }
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad)))
                                {
                                    File.Copy(ea.Datei3Pfad, ltdres + outpath + StringTable.sj(1641615171) + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad));
                                }
                            }
                            catch { }
                        }
                        // Fourth file slot, handled the same way.
                        if (ea.Datei4Pfad.Length > 2)
                        {
                            try
                            {
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei4Funktion + StringTable.sj(1641615171)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei4Funktion + StringTable.sj(1641615171)));
                                }
                                if (!File.Exists(ltdres + outpath + StringTable.sj(1641615171) + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad)))
                                {
                                    File.Copy(ea.Datei4Pfad, ltdres + outpath + StringTable.sj(1641615171) + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad));
                                }
                            }
                            catch { }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Reports errors outside the per-file blocks, such as a null selection or a
                    // failure in LoadArticles.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Copies the selected item's attached files into the project folder, with no manufacturer
        /// level, repoints each row at its local copy and stores the updated rows again.
        /// </summary>
        private void CopyArticleFilesLocally(object sender, RoutedEventArgs e)
        {
            // The cursor is set before the try, so the reset at the end runs on both success and a
            // caught error.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // As in CopyArticleFilesToFolder, a null selection makes the GuidItem access below
                // throw into the catch.
                DocumentTreeItem selitem = ItemTree.SelectedItem as DocumentTreeItem;

                string ltdres = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641665292);
                if (!File.Exists(ltdres))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(ltdres));
                }

                LoadArticles(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selitem.GuidItem.ToString() + StringTable.sj(1641615227));

                // The loop iterates a separate copy of the list because ResetDatabase2 and
                // InsertItems below work on the store. The updated objects must be preserved
                // independently of articleRows.
                List<ExcelExport_Artikel> newList = new List<ExcelExport_Artikel>();
                newList.AddRange(articleRows);
                foreach (ExcelExport_Artikel ea in newList)
                {
                    // The path is rewritten only after the copy succeeds or when the target
                    // already exists; if the copy throws, the assignment is skipped and the row
                    // keeps its original path. Example: Datei1Pfad pointing at a file x.pdf with
                    // Datei1Funktion F becomes ltdres + F + table string + x.pdf.
                    if (ea.Datei1Pfad.Length > 2)
                    {
                        try
                        {
                            if (!File.Exists(ltdres + ea.Datei1Funktion + StringTable.sj(1641615171)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(ltdres + ea.Datei1Funktion + StringTable.sj(1641615171)));
                            }
                            if (!File.Exists(ltdres + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad)))
                            {
                                File.Copy(ea.Datei1Pfad, ltdres + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad));
                                // Assigning after File.Copy ensures a failed copy never leaves the
                                // row pointing at a file that does not exist.
                                ea.Datei1Pfad = ltdres + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad);
                            }
                            else
                            {
                                // An existing file of the same name is reused without copying or
                                // comparing contents; the row simply points at it.
                                ea.Datei1Pfad = ltdres + ea.Datei1Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei1Pfad);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Second slot, same copy-then-repoint rule as the first.
                    if (ea.Datei2Pfad.Length > 2)
                    {
                        try
                        {
                            if (!File.Exists(ltdres + ea.Datei2Funktion + StringTable.sj(1641615171)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(ltdres + ea.Datei2Funktion + StringTable.sj(1641615171)));
                            }
                            if (!File.Exists(ltdres + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad)))
                            {
                                File.Copy(ea.Datei2Pfad, ltdres + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad));
                                ea.Datei2Pfad = ltdres + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad);
                            }
                            else
                            {
                                ea.Datei2Pfad = ltdres + ea.Datei2Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei2Pfad);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Third slot, same rule.
                    if (ea.Datei3Pfad.Length > 2)
                    {
                        try
                        {
                            if (!File.Exists(ltdres + ea.Datei3Funktion + StringTable.sj(1641615171)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(ltdres + ea.Datei3Funktion + StringTable.sj(1641615171)));
                            }
                            if (!File.Exists(ltdres + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad)))
                            {
                                File.Copy(ea.Datei3Pfad, ltdres + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad));
                                ea.Datei3Pfad = ltdres + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad);
                            }
                            else
                            {
                                ea.Datei3Pfad = ltdres + ea.Datei3Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei3Pfad);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Fourth slot, same rule.
                    if (ea.Datei4Pfad.Length > 2)
                    {
                        try
                        {
                            if (!File.Exists(ltdres + ea.Datei4Funktion + StringTable.sj(1641615171)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(ltdres + ea.Datei4Funktion + StringTable.sj(1641615171)));
                            }
                            if (!File.Exists(ltdres + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad)))
                            {
                                File.Copy(ea.Datei4Pfad, ltdres + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad));
                                ea.Datei4Pfad = ltdres + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad);
                            }
                            else
                            {
                                ea.Datei4Pfad = ltdres + ea.Datei4Funktion + StringTable.sj(1641615171) + Path.GetFileName(ea.Datei4Pfad);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Uses the same Guid-based store path as LoadArticles, so the rows go back to the
                // store they were read from; rows whose copies failed are written with their
                // original paths.
                ResetDatabase2(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selitem.GuidItem.ToString() + StringTable.sj(1641615227));
                InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selitem.GuidItem.ToString() + StringTable.sj(1641615227), newList);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Mouse.OverrideCursor = null;
        }
    }
}
