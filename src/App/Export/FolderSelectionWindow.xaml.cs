/*
 * Lists the subfolders of one folder under the application's base directory in a grid and lets the
 * user tick which ones are listed. The choice is saved to an XML file in the same base directory.
 * Loading first adds every folder unticked, then ticks those named in the saved file. Saving
 * writes only ticked folders and runs when the window closes or Escape is pressed. Read and write
 * errors are shown in a message box.
 */
using App.Export;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;using System.Data;using System.ComponentModel;using Microsoft.Win32;using System.Windows.Controls;using System.Collections;using System.IO;

namespace App.Export
{
    /// <summary>
    /// Interaction logic for FolderSelectionWindow.xaml
    /// </summary>
    public sealed partial class FolderSelectionWindow : MetroWindow
    {
        /// <summary>
        /// Shared by the grid and the save logic; each Name is the full directory path returned by
        /// GetDirectories.
        /// </summary>
        private List<FolderEntry> folders = new List<FolderEntry>();
        public FolderSelectionWindow()
        {
            // LoadFolders uses FolderGrid, so it can only run after InitializeComponent has
            // created the grid.
            InitializeComponent();
            LoadFolders();
            this.FolderGrid.ItemsSource = null;
            this.FolderGrid.ItemsSource = folders;
            this.FolderGrid.CanUserAddRows = false;
            this.FolderGrid.AutoGenerateColumns = false;
            this.FolderGrid.CanUserSortColumns = false;
        }

        /// <summary>
        /// Escape also reaches this handler through Close, so on that path the file is written
        /// twice with the same content.
        /// </summary>
        public void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveSelection();
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
        }

        public void LoadFolders()
        {
            // Every entry starts unticked, and the saved selection only switches entries on.
            foreach( string str in System.IO.Directory.GetDirectories(ContextHolder.GetCurrent().GetBaseDirectory() + StringTable.sj(1641622540)) )
            {
                folders.Add(new FolderEntry() { IsListed = false, Name = str });
            }
            // Null when the file could not be loaded, in which case every folder stays unticked.
            XElement xElement = LoadSelection();
            if (xElement == null)
                return;
            // Names are matched by exact string comparison, so saved names with no matching folder
            // on disk are ignored.
            foreach (XElement xElement1 in xElement.Elements(StringTable.sj(1641650081)))
            {
                foreach (FolderEntry ls in folders)
                {
                    if (xElement1.Attribute(StringTable.sj(1641623901)).Value == ls.Name)
                    {
                        ls.IsListed = true;
                    }
                }
            }
            // Setting ItemsSource to null and back makes the grid rebuild its rows from the list.
            this.FolderGrid.ItemsSource = null;
            this.FolderGrid.ItemsSource = folders;
        }

        private XElement LoadSelection()
        {
            try
            {
                return XElement.Load(ContextHolder.GetCurrent().GetBaseDirectory() + StringTable.sj(1641650142));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;

        }

        public void SaveSelection()
        {
            // CommitEdit pushes a pending checkbox edit into its entry before IsListed is read.
            this.FolderGrid.CommitEdit();
            this.FolderGrid.BeginEdit();
            XElement xElement = new XElement(StringTable.sj(1641614799));
            XElement xElement2;
            foreach (FolderEntry entry in folders)
            {
                // Only ticked folders are written, and loading ticks any folder that has an
                // element, without reading the stored flag.
                if (entry.IsListed == true)
                {
                    xElement2 = new XElement(StringTable.sj(1641650081), new XAttribute(StringTable.sj(1641650175), entry.IsListed.ToString()), new XAttribute(StringTable.sj(1641623901), entry.Name.ToString()));
                    xElement.Add(xElement2);
                }
            }
            try
            {
                // Replaces the whole file with the current selection.
                xElement.Save(ContextHolder.GetCurrent().GetBaseDirectory() + StringTable.sj(1641650142));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
        }

        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                SaveSelection();
                this.Close();
            }
        }

        private void OnSelectAllClick(object sender, RoutedEventArgs e)
        {
            foreach (FolderEntry entry in folders)
            {
                // Ticks every folder; the grid reset below makes the change visible.
                entry.IsListed = true;
            }
            this.FolderGrid.ItemsSource = null;
            this.FolderGrid.ItemsSource = folders;
        }

        private void OnClearAllClick(object sender, RoutedEventArgs e)
        {
            foreach (FolderEntry entry in folders)
            {
                entry.IsListed = false;
            }
            this.FolderGrid.ItemsSource = null;
            this.FolderGrid.ItemsSource = folders;
        }
    }
}
