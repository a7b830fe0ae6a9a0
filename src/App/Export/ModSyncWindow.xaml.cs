/*
 * Compares an incoming set of files and an incoming XML configuration with what is installed under
 * the application's base directory, and lets the user choose which differences to apply. The
 * constructor fills installedItems and incomingItems from two folder trees and sorts them by Name
 * and FolderName into new, matched and obsolete lists. It sorts the configuration entries by
 * bezeichnung into added, changed and removed lists the same way, then binds all six lists to
 * grids. Mark and unmark buttons set ShouldApply on every row of one list, and saving copies or
 * deletes the marked files and rewrites the installed configuration before closing. The load,
 * compare and apply methods catch their own exceptions and show the stack trace, so a failure
 * leaves partly filled lists rather than closing the window.
 */
using MahApps.Metro.Controls;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ModSyncWindow : MetroWindow
    {
        /// <summary>
        /// Files found in the installed folders, filled by LoadInstalledItems and afterwards only
        /// read by CompareItems.
        /// </summary>
        private List<FileItem> installedItems = new List<FileItem>();
        /// <summary>
        /// Incoming files with no installed file of the same Name and FolderName; marked ones are
        /// copied in by ApplyChanges.
        /// </summary>
        private List<FileItem> newItems = new List<FileItem>();
        /// <summary>
        /// Installed files whose Name and FolderName appear among no incoming file; marked ones are
        /// deleted by ApplyChanges.
        /// </summary>
        private List<FileItem> obsoleteItems = new List<FileItem>();
        /// <summary>
        /// Incoming files that already have an installed counterpart; marked ones overwrite that
        /// counterpart.
        /// </summary>
        private List<FileItem> matchedItems = new List<FileItem>();
        private List<FileItem> incomingItems = new List<FileItem>();
        /// <summary>
        /// Root of the incoming folder tree, built from the constructor's sourcePath; each direct
        /// subfolder of it becomes one FolderName.
        /// </summary>
        private string incomingPath = string.Empty;
        /// <summary>
        /// Configuration file under sourcePath whose entries are offered to the user.
        /// </summary>
        private string baselineConfigPath = string.Empty;
        /// <summary>
        /// Configuration file under the base directory that SaveConfiguration rewrites.
        /// </summary>
        private string installedConfigPath = string.Empty;
        /// <summary>
        /// Set by LoadCurrentConfig when the installed file exists but could not be fully read, so
        /// that SaveConfiguration leaves it untouched.
        /// </summary>
        private bool installedConfigUnreadable = false;
        /// <summary>
        /// Entries read from the installed file; SaveConfiguration looks up the installed element
        /// of each changed entry here.
        /// </summary>
        private List<ConfigEntry> installedEntries = new List<ConfigEntry>();
        private List<ConfigEntry> addedEntries = new List<ConfigEntry>();
        private List<ConfigEntry> removedEntries = new List<ConfigEntry>();
        /// <summary>
        /// Baseline entries whose bezeichnung also occurs among the installed entries, each holding
        /// the baseline element.
        /// </summary>
        private List<ConfigEntry> changedEntries = new List<ConfigEntry>();
        private List<ConfigEntry> baselineEntries = new List<ConfigEntry>();
        public ModSyncWindow(string sourcePath)
        {
            InitializeComponent();
            Mouse.OverrideCursor = Cursors.Wait;
            // incomingPath has to be set before LoadIncomingItems runs, since that method reads
            // only this field.
            incomingPath = sourcePath + global::Resources.sj(1641656856);
            // Both file lists must be filled before CompareItems, which reads them and appends to
            // the three result lists.
            LoadInstalledItems();
            LoadIncomingItems();
            CompareItems();
            // ItemsSource is cleared before each assignment so the grid drops any earlier binding;
            // with column generation off, only the columns declared for the grid are shown.
            ObsoleteItemsGrid.ItemsSource = null;
            ObsoleteItemsGrid.ItemsSource = obsoleteItems;
            ObsoleteItemsGrid.CanUserAddRows = false;
            ObsoleteItemsGrid.AutoGenerateColumns = false;
            NewItemsGrid.ItemsSource = null;
            NewItemsGrid.ItemsSource = newItems;
            NewItemsGrid.CanUserAddRows = false;
            NewItemsGrid.AutoGenerateColumns = false;
            MatchedItemsGrid.ItemsSource = null;
            MatchedItemsGrid.ItemsSource = matchedItems;
            MatchedItemsGrid.CanUserAddRows = false;
            MatchedItemsGrid.AutoGenerateColumns = false;
            // Both configuration paths end in the same suffix: the baseline lies under sourcePath,
            // the installed one under the base directory that ContextHolder returns.
            baselineConfigPath = sourcePath + global::Resources.sj(1641626641);
            installedConfigPath = ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641626641);
            // The installed file is read first so that installedConfigUnreadable is settled;
            // CompareEntries then needs both entry lists.
            LoadCurrentConfig();
            LoadBaselineConfig();
            CompareEntries();
            RemovedEntriesGrid.ItemsSource = null;
            RemovedEntriesGrid.ItemsSource = removedEntries;
            RemovedEntriesGrid.CanUserAddRows = false;
            RemovedEntriesGrid.AutoGenerateColumns = false;
            AddedEntriesGrid.ItemsSource = null;
            AddedEntriesGrid.ItemsSource = addedEntries;
            AddedEntriesGrid.CanUserAddRows = false;
            AddedEntriesGrid.AutoGenerateColumns = false;
            ChangedEntriesGrid.ItemsSource = null;
            ChangedEntriesGrid.ItemsSource = changedEntries;
            ChangedEntriesGrid.CanUserAddRows = false;
            ChangedEntriesGrid.AutoGenerateColumns = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Files are applied before the configuration is written. ApplyChanges shows and swallows
        /// its own errors, so a failed copy does not stop SaveConfiguration or the close.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            ApplyChanges();
            SaveConfiguration();
            Close();
        }

        /// <summary>
        /// Sorts the items in two nested passes, so the work grows with the product of the two list
        /// sizes. Results are appended without clearing, so a second call would add every item
        /// again. Each result is a fresh FileItem copied from its source with ShouldApply false, so
        /// marking a row never changes installedItems or incomingItems.
        /// </summary>
        public void CompareItems()
        {
            try
            {
                bool found;
                foreach (FileItem incoming in incomingItems)
                {
                    found = false;
                    foreach (FileItem installed in installedItems)
                    {
                        // A pair matches only when Name and FolderName are both equal as
                        // case-sensitive ordinal strings. Example: incoming {A in x, B in y} and
                        // installed {A in x, C in z} give matched {A}, new {B}, and the second
                        // pass gives obsolete {C}. An incoming item equal to two installed items
                        // is added to matchedItems twice.
                        if (incoming.Name == installed.Name & incoming.FolderName == installed.FolderName)
                        {
                            List<FileItem> target = matchedItems;
                            FileItem item = new FileItem()
                            {
                                ShouldApply = false
                            };
                            // The copy keeps the incoming paths, so ApplyChanges later copies from
                            // the incoming tree.
                            item.SetKind(incoming.GetKind());
                            item.Name = incoming.Name;
                            item.FolderName = incoming.FolderName;
                            item.SetExtension(incoming.GetExtension());
                            item.SetPath(incoming.GetPath());
                            item.SetCompanionPath(incoming.GetCompanionPath());
                            target.Add(item);
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        List<FileItem> target = newItems;
                        FileItem item = new FileItem()
                        {
                            ShouldApply = false
                        };
                        item.SetKind(incoming.GetKind());
                        item.Name = incoming.Name;
                        item.FolderName = incoming.FolderName;
                        item.SetExtension(incoming.GetExtension());
                        item.SetPath(incoming.GetPath());
                        item.SetCompanionPath(incoming.GetCompanionPath());
                        target.Add(item);
                    }
                }

                bool stillShipped;
                // Second pass: an installed item that no incoming item names becomes an obsolete
                // row, keeping its installed paths and kind text.
                foreach (FileItem installed in installedItems)
                {
                    stillShipped = false;
                    foreach (FileItem incoming in incomingItems)
                    {
                        if (installed.Name == incoming.Name && installed.FolderName == incoming.FolderName)
                        {
                            stillShipped = true;
                        }
                    }

                    if (!stillShipped)
                    {
                        List<FileItem> target = obsoleteItems;
                        FileItem item = new FileItem()
                        {
                            ShouldApply = false
                        };
                        item.SetKind(installed.GetKind());
                        item.Name = installed.Name;
                        item.FolderName = installed.FolderName;
                        item.SetExtension(installed.GetExtension());
                        item.SetPath(installed.GetPath());
                        item.SetCompanionPath(installed.GetCompanionPath());
                        target.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Works through newItems, matchedItems and obsoleteItems in that order and acts only on
        /// rows with ShouldApply set. Any exception stops the rest of the run and is shown; files
        /// already copied or deleted stay as they are, and the wait cursor is reset either way.
        /// </summary>
        public void ApplyChanges()
        {
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                foreach (FileItem item in newItems)
                {
                    if (item.ShouldApply)
                    {
                        // The target folder is the base directory plus a fixed prefix, the item's
                        // FolderName and a fixed separator. It is created when missing so that
                        // File.Copy has a folder to write into.
                        if (!Directory.Exists(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171)))
                        {
                            Directory.CreateDirectory(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171));
                        }

                        // The main file is written as Name plus the item's own extension, and the
                        // companion as Name plus the companion suffix; both overwrite existing
                        // files. If the companion source does not exist, File.Copy throws and all
                        // remaining items are skipped.
                        File.Copy(item.GetPath(), ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + item.GetExtension(), true);
                        File.Copy(item.GetCompanionPath(), ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + global::Resources.sj(1641622591), true);
                    }
                }

                // Matched rows go through the same copy steps as new ones, so a marked matched
                // item replaces the installed pair.
                foreach (FileItem item in matchedItems)
                {
                    if (item.ShouldApply)
                    {
                        if (!Directory.Exists(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171)))
                        {
                            Directory.CreateDirectory(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171));
                        }

                        File.Copy(item.GetPath(), ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + item.GetExtension(), true);
                        File.Copy(item.GetCompanionPath(), ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + global::Resources.sj(1641622591), true);
                    }
                }

                // Obsolete rows are deleted only in the installed folder; each file is checked
                // first, so a missing one is skipped instead of raising an error.
                foreach (FileItem item in obsoleteItems)
                {
                    if (item.ShouldApply)
                    {
                        if (File.Exists(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + item.GetExtension()))
                        {
                            File.Delete(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + item.GetExtension());
                        }

                        if (File.Exists(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + global::Resources.sj(1641622591)))
                        {
                            File.Delete(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540) + item.FolderName + global::Resources.sj(1641615171) + item.Name + global::Resources.sj(1641622591));
                        }
                    }
                }
                // Afterwards each direct subfolder of the base directory plus the suffix also used
                // for incomingPath is removed when it holds no files and no subfolders.
                // Non-recursive Directory.Delete throws on a non-empty folder, and the emptiness
                // test excludes that case. If that folder is absent, GetDirectories throws; by
                // then all file work is done.
                foreach (string directory in Directory.GetDirectories(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641656856)))
                {
                    if (Directory.GetFiles(directory).Length == 0 && Directory.GetDirectories(directory).Length == 0)
                    {
                        Directory.Delete(directory, false);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Reads each direct subfolder of incomingPath, not deeper ones, and collects the files
        /// that match two search patterns; each file becomes one item whose FolderName is its
        /// subfolder's name. If incomingPath is missing, the first GetDirectories call throws and
        /// incomingItems stays empty, so every installed item is then listed as obsolete.
        /// </summary>
        public void LoadIncomingItems()
        {
            try
            {
                DirectoryInfo folder;
                foreach (string folderPath in Directory.GetDirectories(incomingPath))
                {
                    folder = new DirectoryInfo(folderPath);
                    foreach (FileInfo file in folder.GetFiles(global::Resources.sj(1641656842)))
                    {
                        List<FileItem> target = incomingItems;
                        FileItem item = new FileItem()
                        {
                            ShouldApply = false
                        };
                        item.SetKind(global::Resources.sj(1641656838));
                        // Name is the file name with the extension text removed, and Replace
                        // removes every occurrence, not only the trailing one. Example: with
                        // extension text E, a file fooE in folder bar gives Name foo, FolderName
                        // bar, and a companion path that is the full path with E replaced by the
                        // companion suffix.
                        item.Name = file.Name.Replace(global::Resources.sj(1641622642), string.Empty);
                        // DirectoryInfo on the bare folder name gives back that same last path
                        // segment.
                        item.FolderName = new DirectoryInfo(folder.Name).Name;
                        item.SetExtension(global::Resources.sj(1641622642));
                        item.SetPath(file.FullName);
                        // The companion path is derived, not checked; whether that file exists
                        // first comes out when ApplyChanges copies it.
                        item.SetCompanionPath(file.FullName.Replace(global::Resources.sj(1641622642), global::Resources.sj(1641622591)));
                        target.Add(item);
                    }

                    // The second pattern repeats the same steps with its own extension text; both
                    // kinds share one companion suffix.
                    foreach (FileInfo file in folder.GetFiles(global::Resources.sj(1641656880)))
                    {
                        List<FileItem> target = incomingItems;
                        FileItem item = new FileItem()
                        {
                            ShouldApply = false
                        };
                        item.SetKind(global::Resources.sj(1641656838));
                        item.Name = file.Name.Replace(global::Resources.sj(1641656876), string.Empty);
                        item.FolderName = new DirectoryInfo(folder.Name).Name;
                        item.SetExtension(global::Resources.sj(1641656876));
                        item.SetPath(file.FullName);
                        item.SetCompanionPath(file.FullName.Replace(global::Resources.sj(1641656876), global::Resources.sj(1641622591)));
                        target.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Mirrors LoadIncomingItems over the base directory plus the same prefix that ApplyChanges
        /// writes into, so installed and incoming items are keyed alike by Name and FolderName.
        /// Items here get a different kind text and keep ShouldApply at its default of false.
        /// </summary>
        public void LoadInstalledItems()
        {
            try
            {
                DirectoryInfo folder;
                foreach (string folderPath in Directory.GetDirectories(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641622540)))
                {
                    folder = new DirectoryInfo(folderPath);
                    foreach (FileInfo file in folder.GetFiles(global::Resources.sj(1641656842)))
                    {
                        List<FileItem> target = installedItems;
                        FileItem item = new FileItem();
                        item.SetKind(global::Resources.sj(1641656871));
                        item.Name = file.Name.Replace(global::Resources.sj(1641622642), string.Empty);
                        item.FolderName = new DirectoryInfo(folder.Name).Name;
                        item.SetExtension(global::Resources.sj(1641622642));
                        item.SetPath(file.FullName);
                        item.SetCompanionPath(file.FullName.Replace(global::Resources.sj(1641622642), global::Resources.sj(1641622591)));
                        target.Add(item);
                    }

                    foreach (FileInfo file in folder.GetFiles(global::Resources.sj(1641656880)))
                    {
                        List<FileItem> target = installedItems;
                        FileItem item = new FileItem();
                        item.SetKind(global::Resources.sj(1641656871));
                        item.Name = file.Name.Replace(global::Resources.sj(1641656876), string.Empty);
                        item.FolderName = new DirectoryInfo(folder.Name).Name;
                        item.SetExtension(global::Resources.sj(1641656876));
                        item.SetPath(file.FullName);
                        item.SetCompanionPath(file.FullName.Replace(global::Resources.sj(1641656876), global::Resources.sj(1641622591)));
                        target.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Deletes every file in the folder and, recursively, in all its subfolders, but leaves the
        /// folders themselves in place. Nothing here catches errors, so a file that cannot be
        /// deleted raises an exception in the caller.
        /// </summary>
        private void ClearDirectory(DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                file.Delete();
            }

            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                ClearDirectory(subDirectory);
            }
        }

        /// <summary>
        /// Marks every new item. A plain List raises no change notice, so ItemsSource is reset to
        /// make the grid re-read each row, including the changed ShouldApply values.
        /// </summary>
        private void MarkNewButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in newItems)
            {
                item.ShouldApply = true;
            }

            NewItemsGrid.ItemsSource = null;
            NewItemsGrid.ItemsSource = newItems;
        }

        /// <summary>
        /// Same pattern as the mark handler: clears the flag on every new item, then resets the
        /// grid source.
        /// </summary>
        private void UnmarkNewButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in newItems)
            {
                item.ShouldApply = false;
            }

            NewItemsGrid.ItemsSource = null;
            NewItemsGrid.ItemsSource = newItems;
        }

        /// <summary>
        /// Marking matched items makes ApplyChanges overwrite their installed files with the
        /// incoming ones.
        /// </summary>
        private void MarkMatchedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in matchedItems)
            {
                item.ShouldApply = true;
            }

            MatchedItemsGrid.ItemsSource = null;
            MatchedItemsGrid.ItemsSource = matchedItems;
        }

        private void UnmarkMatchedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in matchedItems)
            {
                item.ShouldApply = false;
            }

            MatchedItemsGrid.ItemsSource = null;
            MatchedItemsGrid.ItemsSource = matchedItems;
        }

        /// <summary>
        /// Marking obsolete items makes ApplyChanges delete their installed file pairs.
        /// </summary>
        private void MarkObsoleteButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in obsoleteItems)
            {
                item.ShouldApply = true;
            }

            ObsoleteItemsGrid.ItemsSource = null;
            ObsoleteItemsGrid.ItemsSource = obsoleteItems;
        }

        private void UnmarkObsoleteButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (FileItem item in obsoleteItems)
            {
                item.ShouldApply = false;
            }

            ObsoleteItemsGrid.ItemsSource = null;
            ObsoleteItemsGrid.ItemsSource = obsoleteItems;
        }

        /// <summary>
        /// Returns the parsed root element, or null after showing the error when loading fails;
        /// unlike the other handlers it uses the WPF message box. Callers treat null as an
        /// unreadable file.
        /// </summary>
        private XElement LoadXml(string path)
        {
            try
            {
                return XElement.Load(path);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return null;
        }

        /// <summary>
        /// Pairs entries by bezeichnung only, in the same two passes as CompareItems. A baseline
        /// entry with an installed twin goes to changedEntries holding the baseline element,
        /// whether or not the two elements differ; one without a twin goes to addedEntries.
        /// Installed entries without a baseline twin go to removedEntries holding the installed
        /// element. Example: installed {A, B} and baseline {B, C} give changed {B}, added {C},
        /// removed {A}.
        /// </summary>
        public void CompareEntries()
        {
            try
            {
                bool found, stillShipped;
                foreach (ConfigEntry baseline in baselineEntries)
                {
                    found = false;
                    foreach (ConfigEntry installed in installedEntries)
                    {
                        if (baseline.bezeichnung == installed.bezeichnung)
                        {
                            // This entry carries the baseline element; SaveConfiguration looks up
                            // the installed counterpart again by bezeichnung.
                            List<ConfigEntry> target = changedEntries;
                            ConfigEntry entry = new ConfigEntry()
                            {
                                ShouldApply = false,
                                bezeichnung = baseline.bezeichnung
                            };
                            entry.SetKey(baseline.GetKey());
                            entry.SetElement(baseline.GetElement());
                            target.Add(entry);
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        List<ConfigEntry> target = addedEntries;
                        ConfigEntry entry = new ConfigEntry()
                        {
                            ShouldApply = false,
                            bezeichnung = baseline.bezeichnung
                        };
                        entry.SetKey(baseline.GetKey());
                        entry.SetElement(baseline.GetElement());
                        target.Add(entry);
                    }
                }

                foreach (ConfigEntry installed in installedEntries)
                {
                    stillShipped = false;
                    foreach (ConfigEntry baseline in baselineEntries)
                    {
                        if (baseline.bezeichnung == installed.bezeichnung)
                        {
                            stillShipped = true;
                        }
                    }

                    if (!stillShipped)
                    {
                        List<ConfigEntry> target = removedEntries;
                        ConfigEntry entry = new ConfigEntry()
                        {
                            ShouldApply = false,
                            bezeichnung = installed.bezeichnung
                        };
                        entry.SetKey(installed.GetKey());
                        entry.SetElement(installed.GetElement());
                        target.Add(entry);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Rebuilds the installed file from scratch: a root with an empty header and one section
        /// holding one list. Added entries are written only when marked; changed entries as the
        /// baseline element when marked, otherwise as the installed one; removed entries are kept
        /// unless marked. With CompareEntries' example and nothing marked, the list gets installed
        /// B then A; with everything marked, C and baseline B, and A is dropped. Content of the
        /// installed file outside these entries is not carried over.
        /// </summary>
        public void SaveConfiguration()
        {
            // An installed file that could not be read completely is left as it is, because the
            // lists lack the entries that were not read; the load error was already shown.
            if (installedConfigUnreadable)
            {
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                XElement list;
                // Section and list names come from the same resource calls the loaders use, so a
                // saved file can be read back by LoadCurrentConfig.
                var root = new XElement(global::Resources.sj(1641614799));
                var header = new XElement(global::Resources.sj(1641628164));
                root.Add(header);
                var section = new XElement(global::Resources.sj(1641626683));
                list = new XElement(global::Resources.sj(1641611681));

                foreach (ConfigEntry entry in addedEntries)
                {
                    if (entry.ShouldApply)
                    {
                        list.Add(entry.GetElement());
                    }
                }

                foreach (ConfigEntry entry in changedEntries)
                {
                    if (entry.ShouldApply)
                    {
                        list.Add(entry.GetElement());
                    }
                    else
                    {
                        // Every changed entry came from an installed entry with the same
                        // bezeichnung, so this lookup finds that element; if names repeat, the
                        // first installed one is written.
                        list.Add(installedEntries.FirstOrDefault(x => x.bezeichnung == entry.bezeichnung).GetElement());
                    }
                }

                foreach (ConfigEntry entry in removedEntries)
                {
                    if (!entry.ShouldApply)
                    {
                        list.Add(entry.GetElement());
                    }
                }

                section.Add(list);
                root.Add(section);
                // Overwrites the installed file, or creates it when none existed; in that case it
                // holds only the chosen baseline entries.
                root.Save(installedConfigPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// A missing or unreadable baseline leaves baselineEntries empty, so every installed entry
        /// is listed as removed and is kept on save unless marked. No flag is set for this case.
        /// </summary>
        public void LoadBaselineConfig()
        {
            try
            {
                if (!File.Exists(baselineConfigPath))
                {
                    return;
                }

                XElement root = LoadXml(baselineConfigPath);
                if (root == null)
                {
                    return;
                }

                // Entries are the children of the list elements inside the section elements
                // directly under the root. Each must carry two attributes, one for bezeichnung and
                // one for the key; if one is missing, .Value throws and loading stops at that
                // element, keeping the entries read before it.
                foreach (XElement element in root.Elements(global::Resources.sj(1641626683)).Elements(global::Resources.sj(1641611681)).Elements(global::Resources.sj(1641627482)))
                {
                    List<ConfigEntry> target = baselineEntries;
                    ConfigEntry entry = new ConfigEntry()
                    {
                        ShouldApply = false,
                        bezeichnung = element.Attribute(global::Resources.sj(1641624565)).Value
                    };
                    entry.SetKey(element.Attribute(global::Resources.sj(1641613668)).Value);
                    entry.SetElement(element);
                    target.Add(entry);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// A missing file is not an error: the flag stays false and saving creates the file. A file
        /// that cannot be parsed, or whose entries lack an attribute, sets
        /// installedConfigUnreadable, which later keeps SaveConfiguration from overwriting it.
        /// </summary>
        public void LoadCurrentConfig()
        {
            try
            {
                if (!File.Exists(installedConfigPath))
                {
                    return;
                }

                XElement root = LoadXml(installedConfigPath);
                if (root == null)
                {
                    installedConfigUnreadable = true;
                    return;
                }

                foreach (XElement element in root.Elements(global::Resources.sj(1641626683)).Elements(global::Resources.sj(1641611681)).Elements(global::Resources.sj(1641627482)))
                {
                    List<ConfigEntry> target = installedEntries;
                    ConfigEntry entry = new ConfigEntry()
                    {
                        ShouldApply = false,
                        bezeichnung = element.Attribute(global::Resources.sj(1641624565)).Value
                    };
                    entry.SetKey(element.Attribute(global::Resources.sj(1641613668)).Value);
                    entry.SetElement(element);
                    target.Add(entry);
                }
            }
            catch (Exception ex)
            {
                // Set here too, because an exception in the loop leaves installedEntries holding
                // only part of the file.
                installedConfigUnreadable = true;
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Marking changed entries makes saving write the baseline version of each in place of the
        /// installed one.
        /// </summary>
        private void MarkChangedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in changedEntries)
            {
                entry.ShouldApply = true;
            }

            ChangedEntriesGrid.ItemsSource = null;
            ChangedEntriesGrid.ItemsSource = changedEntries;
        }

        private void UnmarkChangedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in changedEntries)
            {
                entry.ShouldApply = false;
            }

            ChangedEntriesGrid.ItemsSource = null;
            ChangedEntriesGrid.ItemsSource = changedEntries;
        }

        /// <summary>
        /// Marking removed entries drops them from the saved file; unmarked ones are kept.
        /// </summary>
        private void MarkRemovedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in removedEntries)
            {
                entry.ShouldApply = true;
            }

            RemovedEntriesGrid.ItemsSource = null;
            RemovedEntriesGrid.ItemsSource = removedEntries;
        }

        private void UnmarkRemovedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in removedEntries)
            {
                entry.ShouldApply = false;
            }

            RemovedEntriesGrid.ItemsSource = null;
            RemovedEntriesGrid.ItemsSource = removedEntries;
        }

        /// <summary>
        /// Among entries found only in the baseline, only marked ones reach the saved file.
        /// </summary>
        private void MarkAddedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in addedEntries)
            {
                entry.ShouldApply = true;
            }

            AddedEntriesGrid.ItemsSource = null;
            AddedEntriesGrid.ItemsSource = addedEntries;
        }

        private void UnmarkAddedButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (ConfigEntry entry in addedEntries)
            {
                entry.ShouldApply = false;
            }

            AddedEntriesGrid.ItemsSource = null;
            AddedEntriesGrid.ItemsSource = addedEntries;
        }

        public sealed partial class ConfigEntry
        {
            /// <summary>
            /// Row flag whose meaning in SaveConfiguration depends on the list the entry is in:
            /// write it, replace with the baseline version, or drop it.
            /// </summary>
            private bool shouldApply;
            /// <summary>
            /// Backs bezeichnung, the only value CompareEntries and SaveConfiguration match entries
            /// on.
            /// </summary>
            private string designation;
            /// <summary>
            /// Text of the key attribute, copied together with the element into each comparison
            /// result.
            /// </summary>
            private string key;
            /// <summary>
            /// The loaded XElement itself; comparison results hold the same object, and
            /// SaveConfiguration writes it as it is.
            /// </summary>
            private XElement element;
            public bool ShouldApply
            {
                set
                {
                    shouldApply = value;
                }
                get
                {
                    return shouldApply;
                }
            }

            /// <summary>
            /// Matching key for entries; it is compared with ==, so case and whitespace must agree
            /// exactly.
            /// </summary>
            public string bezeichnung
            {
                set
                {
                    designation = value;
                }
                get
                {
                    return designation;
                }
            }
            /// <summary>
            /// Key text of the entry.
            /// </summary>
            public string GetKey()
            {
                return key;
            }

            public void SetKey(string value)
            {
                key = value;
            }

            /// <summary>
            /// The whole XML element of the entry, which SaveConfiguration writes out.
            /// </summary>
            public XElement GetElement()
            {
                return element;
            }

            public void SetElement(XElement value)
            {
                element = value;
            }
        }

        public sealed partial class FileItem
        {
            /// <summary>
            /// Whether ApplyChanges acts on this row; the mark and unmark buttons set it for a
            /// whole list.
            /// </summary>
            private bool shouldApply;
            /// <summary>
            /// Kind text: one fixed value for incoming items and another for installed ones, copied
            /// into each comparison result.
            /// </summary>
            private string kind;
            private string name;
            private string folderName;
            /// <summary>
            /// Extension text that the loaders strip from the file name and that ApplyChanges
            /// appends again when it names the target file.
            /// </summary>
            private string extension;
            /// <summary>
            /// Full source path: for new and matched rows it points into the incoming tree, for
            /// obsolete rows into the installed one.
            /// </summary>
            private string path;
            private string companionPath;

            public bool ShouldApply
            {
                set
                {
                    shouldApply = value;
                }

                get
                {
                    return shouldApply;
                }
            }

            /// <summary>
            /// The file name without its extension text; together with FolderName it identifies an
            /// item across the two trees.
            /// </summary>
            public string Name
            {
                set
                {
                    name = value;
                }

                get
                {
                    return name;
                }
            }
            /// <summary>
            /// Name of the folder the file lies in.
            /// </summary>
            public string FolderName
            {
                set
                {
                    folderName = value;
                }

                get
                {
                    return folderName;
                }
            }

            /// <summary>
            /// Kind of the file (a fixed text per source).
            /// </summary>
            public string GetKind()
            {
                return kind;
            }

            public void SetKind(string value)
            {
                kind = value;
            }

            /// <summary>
            /// Extension of the file.
            /// </summary>
            public string GetExtension()
            {
                return extension;
            }

            public void SetExtension(string value)
            {
                extension = value;
            }

            /// <summary>
            /// Full path of the file.
            /// </summary>
            public string GetPath()
            {
                return path;
            }

            public void SetPath(string value)
            {
                path = value;
            }

            /// <summary>
            /// Full path of the companion file.
            /// </summary>
            public string GetCompanionPath()
            {
                return companionPath;
            }

            public void SetCompanionPath(string value)
            {
                companionPath = value;
            }
        }
    }
}
