using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using App.Export;
using System.Collections.Generic;
using DiagramDesigner.Klassen;
using System.Diagnostics;
using System.Runtime.InteropServices;
using word = DocumentFormat.OpenXml.Wordprocessing;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        #region "dll import Fields"
        #endregion
        #region "Event Handling"

        /// <summary>
        /// Exports both article lists of the selected tree item in two passes, one for `articleRows`
        /// (filled by LoadArticles) and one for `articles2` (filled by LoadArticles2). Each pass
        /// does the same four steps in order. It resolves the path tokens, copies every attached
        /// file into the export tree, rewrites each path to its place in that tree, and writes the
        /// list back. Each pass has its own try, so a failure in the first pass does not stop the
        /// second.
        /// </summary>
        private void OnExportClick4(object sender, RoutedEventArgs e)
        {
            // The wait cursor is cleared only after the outer try/catch, so it is reset both after
            // a normal run and after the message box has shown an error.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // Manufacturer names are appended straight onto this folder with no separator in
                // between, so any separator before them has to come from the suffix added here.
                string exportFolder = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650667);
                Guid guid;
                // Any exception in this pass is reported here and not rethrown, so an error in the first list
                // never keeps the second list from being exported.
                try
                {
                    string loadFolder = AppSession.Instance().GetProjectFolder();
                    string loadSeparator = StringTable.sj(1641615171);
                    DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                    guid = selectedItem.GuidItem;
                    // The list file is found by the selected item's GUID: root folder, separator,
                    // GUID, then a fixed suffix. The write-back at the end of this pass builds the
                    // same path, so both steps work on the same file.
                    LoadArticles(loadFolder + loadSeparator + guid.ToString() + StringTable.sj(1641615227));
                    // This first loop only resolves the path tokens. It has to finish before the
                    // copy loop, because File.Copy needs real source paths.
                    foreach (ExcelExport_Artikel article in articleRows)
                    {
                        // A path of two characters or fewer counts as "no file" and is left
                        // untouched. The same rule decides which slots the copy loop and the
                        // preview look at.
                        if (article.Datei1Pfad.Length > 2)
                        {
                            // The two tokens are replaced one after the other on the same string.
                            // A path holding both gets both roots, the context root first and then
                            // the session root.
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                    }
                    foreach (ExcelExport_Artikel article in articleRows)
                    {
                        if (article.Datei1Pfad.Length > 2)
                        {
                            // Each file slot has its own try. When a copy fails, that slot keeps
                            // the absolute path from the first loop, and the other slots and
                            // articles still go on.
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei1Funktion.Length == 1 && article.Datei1Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei1Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                // Example: with manufacturer "M", function "F" and source file
                                // "...\a.pdf", the stored path is the fixed prefix + "M" + sep +
                                // "F" + sep + "a.pdf". The copy goes to the same relative place
                                // under the export folder.
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei1Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei1Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                // A file that already exists is not overwritten. Two articles with
                                // the same manufacturer, function and file name share one copy,
                                // and the first one copied wins.
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei1Pfad, targetFile);
                                }
                                // This assignment runs only after the copy succeeded or the target
                                // was already there. Because of that, a stored relative path
                                // always points at a file present in the export tree.
                                article.Datei1Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei2Funktion.Length == 1 && article.Datei2Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei2Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei2Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei2Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei2Pfad, targetFile);
                                }
                                article.Datei2Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei3Funktion.Length == 1 && article.Datei3Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei3Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei3Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei3Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei3Pfad, targetFile);
                                }
                                article.Datei3Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei4Funktion.Length == 1 && article.Datei4Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei4Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei4Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei4Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei4Pfad, targetFile);
                                }
                                article.Datei4Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                    }
                    // The list file is reset before the changed articles are inserted. Both calls
                    // get the same GUID-based path as the load, taken again from the current tree
                    // selection.
                    string resetFolder = AppSession.Instance().GetProjectFolder();
                    string resetSeparator = StringTable.sj(1641615171);
                    selectedItem = (ItemTree.SelectedItem as DocumentTreeItem);
                    guid = selectedItem.GuidItem;
                    ResetDatabase2(resetFolder + resetSeparator + guid.ToString() + StringTable.sj(1641615227));
                    string insertFolder = AppSession.Instance().GetProjectFolder();
                    string insertSeparator = StringTable.sj(1641615171);
                    selectedItem = (ItemTree.SelectedItem as DocumentTreeItem);
                    guid = selectedItem.GuidItem;
                    // Writes back `articleRows`, which now holds relative paths for every slot whose copy
                    // succeeded.
                    InsertItems(insertFolder + insertSeparator + guid.ToString() + StringTable.sj(1641615227), articleRows);
                }
                catch (Exception ex)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // The second pass repeats the same steps for the list loaded by LoadArticles2. It
                // writes into the same export folder, so files already copied in the first pass
                // are reused and not copied again.
                try
                {
                    string loadFolder = AppSession.Instance().GetProjectFolder();
                    string loadSeparator = StringTable.sj(1641615171);
                    DocumentTreeItem selectedItem;
                    guid = (selectedItem = (ItemTree.SelectedItem as DocumentTreeItem)).GuidItem;
                    // The path is built the same way as in the first pass, with root, separator,
                    // GUID and suffix, so both lists belong to the same selected item.
                    LoadArticles2(loadFolder + loadSeparator + guid.ToString() + StringTable.sj(1641615227));
                    foreach (ExcelExport_Artikel article in articles2)
                    {
                        if (article.Datei1Pfad.Length > 2)
                        {
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                    }
                    // Same copy and rewrite rules as the first pass. Each slot has its own try,
                    // existing targets are kept, and the path is rewritten only after a successful
                    // copy.
                    foreach (ExcelExport_Artikel article in articles2)
                    {
                        if (article.Datei1Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei1Funktion.Length == 1 && article.Datei1Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei1Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei1Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei1Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei1Pfad, targetFile);
                                }
                                article.Datei1Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei2Funktion.Length == 1 && article.Datei2Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei2Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei2Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei2Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei2Pfad, targetFile);
                                }
                                article.Datei2Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei3Funktion.Length == 1 && article.Datei3Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei3Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei3Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei3Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei3Pfad, targetFile);
                                }
                                article.Datei3Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            try
                            {
                                string manufacturer = string.Empty;
                                string functionName = string.Empty;
                                manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641628641) : article.Hersteller);
                                manufacturer = ((manufacturer.Length > 0) ? manufacturer : StringTable.sj(1641628641));
                                functionName = ((article.Datei4Funktion.Length == 1 && article.Datei4Funktion.Contains(StringTable.sj(1641629598))) ? StringTable.sj(1641614433) : article.Datei4Funktion);
                                functionName = ((functionName.Length > 0) ? functionName : StringTable.sj(1641614433));
                                string relativePath = StringTable.sj(1641665013) + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei4Pfad);
                                string targetFolder = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171);
                                string targetFile = exportFolder + manufacturer + StringTable.sj(1641615171) + functionName + StringTable.sj(1641615171) + Path.GetFileName(article.Datei4Pfad);
                                if (!File.Exists(targetFolder))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
                                }
                                if (!File.Exists(targetFile))
                                {
                                    File.Copy(article.Datei4Pfad, targetFile);
                                }
                                article.Datei4Pfad = relativePath;
                            }
                            catch
                            {
                            }
                        }
                    }
                    string sqlFolder = AppSession.Instance().GetProjectFolder();
                    string sqlSeparator = StringTable.sj(1641615171);
                    selectedItem = (ItemTree.SelectedItem as DocumentTreeItem);
                    guid = selectedItem.GuidItem;
                    // ExecuteSqlCommand runs before SaveArticlesToDatabase, and both use the same
                    // GUID-based file path as the load above.
                    ExecuteSqlCommand(sqlFolder + sqlSeparator + guid.ToString() + StringTable.sj(1641615227));
                    string saveFolder = AppSession.Instance().GetProjectFolder();
                    string saveSeparator = StringTable.sj(1641615171);
                    selectedItem = (ItemTree.SelectedItem as DocumentTreeItem);
                    guid = selectedItem.GuidItem;
                    SaveArticlesToDatabase(saveFolder + saveSeparator + guid.ToString() + StringTable.sj(1641615227), articles2);
                }
                catch (Exception ex)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                // The stack trace is shown as the message text and the exception message as the
                // caption.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Builds the preview. It loads both lists and fills in plant data from the tree. Then it
        /// resolves the path tokens, merges both lists into one, and marks each file slot as
        /// present, missing or empty.
        /// </summary>
        private void OnPreviewClick(object sender, RoutedEventArgs e)
        {
            try
            {
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                // Starts empty, so if both loads fail the preview opens with no rows.
                List<ExcelExport_Artikel> articles = new List<ExcelExport_Artikel>();
                try
                {
                    LoadArticles(AppSession.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                    // Every child is cast straight to DocumentTreeItem. A child of another type
                    // throws InvalidCastException, and the catch below then drops this whole list
                    // from the preview.
                    foreach (object child in selectedItem.Items)
                    {
                        DocumentTreeItem plantItem = (DocumentTreeItem)child;
                        // Only children whose FunktionItem matches this fixed value are treated as
                        // plants. Their own children are the pages.
                        if (plantItem.FunktionItem == StringTable.sj(1641613312))
                        {
                            foreach (object pageChild in plantItem.Items)
                            {
                                DocumentTreeItem pageItem = (DocumentTreeItem)pageChild;
                                foreach (ExcelExport_Artikel article in articleRows)
                                {
                                    // The match is by string, so SeitenID must hold the GUID in
                                    // the default Guid.ToString() format (hyphenated, lower case)
                                    // for it to compare equal.
                                    if (pageItem.GuidItem.ToString() == article.SeitenID)
                                    {
                                        // When several pages match, the last matching page in tree
                                        // order sets the plant fields.
                                        article.Anlage = plantItem.NameItem;
                                        article.AnlageBeschreibung = plantItem.BeschreibungItem;
                                        article.Gewerk = plantItem.AnlageGewerk;
                                    }
                                }
                            }
                        }
                    }
                    // The paths are resolved here only for display and the existence check.
                    // Nothing in the preview copies files or writes the list back.
                    foreach (ExcelExport_Artikel article in articleRows)
                    {
                        if (article.Datei1Pfad.Length > 2)
                        {
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                    }
                    // Added only after the whole block succeeds. An exception anywhere above
                    // leaves `articleRows` out of the preview entirely.
                    articles.AddRange(articleRows);
                }
                catch
                {
                }
                // Same steps for the second list. Its rows are appended after those of the first
                // list.
                try
                {
                    LoadArticles2(AppSession.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                    foreach (object child in selectedItem.Items)
                    {
                        DocumentTreeItem plantItem = (DocumentTreeItem)child;
                        if (plantItem.FunktionItem == StringTable.sj(1641613312))
                        {
                            foreach (object pageChild in plantItem.Items)
                            {
                                DocumentTreeItem pageItem = (DocumentTreeItem)pageChild;
                                foreach (ExcelExport_Artikel article in articles2)
                                {
                                    if (pageItem.GuidItem.ToString() == article.SeitenID)
                                    {
                                        article.Anlage = plantItem.NameItem;
                                        article.AnlageBeschreibung = plantItem.BeschreibungItem;
                                        article.Gewerk = plantItem.AnlageGewerk;
                                    }
                                }
                            }
                        }
                    }
                    foreach (ExcelExport_Artikel article in articles2)
                    {
                        if (article.Datei1Pfad.Length > 2)
                        {
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei1Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei1Pfad = article.Datei1Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei2Pfad.Length > 2)
                        {
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei2Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei2Pfad = article.Datei2Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei3Pfad.Length > 2)
                        {
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei3Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei3Pfad = article.Datei3Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                        if (article.Datei4Pfad.Length > 2)
                        {
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641649891)))
                            {
                                string replacement = ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641649891), replacement);
                            }
                            if (article.Datei4Pfad.Contains(StringTable.sj(1641650539)))
                            {
                                string replacement = AppSession.Instance().GetProjectFolder() + StringTable.sj(1641650556);
                                article.Datei4Pfad = article.Datei4Pfad.Replace(StringTable.sj(1641650539), replacement);
                            }
                        }
                    }
                    articles.AddRange(articles2);
                }
                catch
                {
                }
                // Each FX marker follows the same rule. A path longer than two characters that
                // exists on disk gets the "present" marker. Every other path gets the "missing"
                // marker. An empty path then clears the marker. Example: "" gives no marker, "ab"
                // gives "missing", and a long path to a missing file also gives "missing".
                foreach (ExcelExport_Artikel article in articles)
                {
                    bool file1Exists = article.Datei1Pfad.Length > 2 && File.Exists(article.Datei1Pfad);
                    if (file1Exists)
                    {
                        article.FX1 = StringTable.sj(1641664994);
                    }
                    else
                    {
                        article.FX1 = StringTable.sj(1641664795);
                    }
                    // This check runs after the existence check on purpose, so an empty path ends
                    // with no marker instead of "missing".
                    bool file1Empty = article.Datei1Pfad == string.Empty;
                    if (file1Empty)
                    {
                        article.FX1 = string.Empty;
                    }
                    bool file2Exists = article.Datei2Pfad.Length > 2 && File.Exists(article.Datei2Pfad);
                    if (file2Exists)
                    {
                        article.FX2 = StringTable.sj(1641664994);
                    }
                    else
                    {
                        article.FX2 = StringTable.sj(1641664795);
                    }
                    bool file2Empty = article.Datei2Pfad == string.Empty;
                    if (file2Empty)
                    {
                        article.FX2 = string.Empty;
                    }
                    bool file3Exists = article.Datei3Pfad.Length > 2 && File.Exists(article.Datei3Pfad);
                    if (file3Exists)
                    {
                        article.FX3 = StringTable.sj(1641664994);
                    }
                    else
                    {
                        article.FX3 = StringTable.sj(1641664795);
                    }
                    bool file3Empty = article.Datei3Pfad == string.Empty;
                    if (file3Empty)
                    {
                        article.FX3 = string.Empty;
                    }
                    bool file4Exists = article.Datei4Pfad.Length > 2 && File.Exists(article.Datei4Pfad);
                    if (file4Exists)
                    {
                        article.FX4 = StringTable.sj(1641664994);
                    }
                    else
                    {
                        article.FX4 = StringTable.sj(1641664795);
                    }
                    bool file4Empty = article.Datei4Pfad == string.Empty;
                    if (file4Empty)
                    {
                        article.FX4 = string.Empty;
                    }
                }
                // The list is passed by ref, so the preview window can replace the reference held
                // here.
                ExportPreviewWindow previewWindow = new ExportPreviewWindow(ref articles);
                previewWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion
        #region "Private Methodes"
        /// <summary>
        /// Sorts the cables in natural order. The splitter breaks each plant designation into a
        /// sequence of parts, and SequenceComparer compares those sequences part by part. OrderBy
        /// is stable, so cables with equal keys keep their input order. The result is a new list,
        /// and the caller's list is not changed.
        /// </summary>
        public List<ExcelExport_Kabel> SortArticles(List<ExcelExport_Kabel> cables)
        {
            AnlageSplitter splitter = new AnlageSplitter();
            // The selector delegate is created once and cached in DelegateCache.ToDeviceObject.
            // Later calls reuse it instead of allocating a new delegate.
            splitter.Selector = DelegateCache.ToDeviceObject ?? (DelegateCache.ToDeviceObject = new Func<string, object>(DelegateCache.Instance.ConvertName));
            cables = cables.OrderBy(new Func<ExcelExport_Kabel, IEnumerable<object>>(splitter.SplitAnlage), new SequenceComparer<object>()).ToList();
            return cables;
        }
        #endregion
    }
}
