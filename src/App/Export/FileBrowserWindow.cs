/*
 * Builds a three-level tree from every file that matches a search pattern, found recursively under
 * a folder of the current data path: one root node, one node per immediate parent folder name, and
 * file nodes under each folder. LoadTree runs from the constructor and fills both the tree and
 * filePaths. A double-click on a file node looks up its full path in filePaths, writes the folder
 * name and a shortened path into the result held from the constructor, and closes the window. The
 * remaining event handlers are empty except the wheel handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App.Export
{
    public sealed partial class FileBrowserWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Full paths of every file LoadTree found; a double-click maps a tree node back to its
        /// path by searching this list.
        /// </summary>
        private List<string> filePaths = new List<string>();

        private BrowseResult result = new BrowseResult();

        public FileBrowserWindow(ref BrowseResult browseResult)
        {
            // InitializeComponent must come first because LoadTree uses FileTree.
            InitializeComponent();
            result = browseResult;
            LoadTree();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Walks up the visual tree from the element under the mouse until it reaches a
        /// TreeViewItem or runs out of parents. It returns null for clicks on empty tree space.
        /// VisualTreeHelper.GetParent throws for elements that are not visuals, such as text runs,
        /// and the catch turns that into null too.
        /// </summary>
        private System.Windows.Controls.TreeViewItem GetClickedItem(
            System.Windows.Controls.TreeView treeView,
            System.Windows.Input.MouseButtonEventArgs args
        )
        {
            try
            {
                System.Windows.DependencyObject current =
                    args.OriginalSource as System.Windows.DependencyObject;
                while (current != null && !(current is System.Windows.Controls.TreeViewItem))
                {
                    current = System.Windows.Media.VisualTreeHelper.GetParent(current);
                }
                return current as System.Windows.Controls.TreeViewItem;
            }
            catch
            {
                return null;
            }
        }

        private void FileTree_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.GetClickedItem(this.FileTree, e) == null)
            {
                return;
            }
            // Marks the event handled so the double-click stops routing once it has landed on an
            // item.
            e.Handled = true;
            // Uses the selected item, not the one GetClickedItem returned. The root's parent is
            // the TreeView, not a DocumentTreeItem, so double-clicks on the root end at the
            // parentItem check.
            DocumentTreeItem item = this.FileTree.SelectedItem as DocumentTreeItem;
            DocumentTreeItem parentItem = item == null ? null : item.Parent as DocumentTreeItem;
            if (item == null)
            {
                return;
            }
            if (parentItem == null)
            {
                return;
            }
            // Only file nodes get this FunktionItem value in LoadTree, so double-clicks on folder
            // nodes stop here.
            if (item.FunktionItem == StringTable.sj(1641623841))
            {
                foreach (string path in this.filePaths)
                {
                    // Matching is by exact file name and immediate parent folder name, the same
                    // keys the tree was built from; the first match is taken.
                    if (Path.GetFileName(path) == item.BeschreibungItem
                        && Path.GetFileName(Path.GetDirectoryName(path)) == parentItem.BeschreibungItem)
                    {
                        this.result.Funktion = parentItem.BeschreibungItem;
                        // Replaces the search root, the data path plus the same suffix LoadTree
                        // searched under, with another table string, so the stored path no longer
                        // begins with the absolute root.
                        this.result.Pfad = path.Replace(
                            ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641649509),
                            StringTable.sj(1641649891)
                        );
                        this.Close();
                        break;
                    }
                }
            }
        }

        public void LoadTree()
        {
            // Shows a wait cursor during the synchronous directory scan and resets it at the end
            // of the method.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            FileTree.Items.Clear();
            DocumentTreeItem rootItem;
            DocumentTreeItem folderItem;
            DocumentTreeItem fileItem;
            List<string> files = new List<string>();
            files.AddRange(
                Directory.GetFiles(
                    ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641649509),
                    StringTable.sj(1641650838),
                    SearchOption.AllDirectories
                ).ToList()
            );
            filePaths.AddRange(files);
            List<string> folders = new List<string>();
            folders.Clear();
            foreach (string file in files)
            {
                // Folders are keyed by name only. For example, a\x\f1 and b\x\f2 both appear under
                // a single node "x".
                if (!folders.Contains(Path.GetFileName(Path.GetDirectoryName(file))))
                {
                    folders.Add(Path.GetFileName(Path.GetDirectoryName(file)));
                }
            }
            rootItem = new DocumentTreeItem();
            rootItem.NameItem = StringTable.sj(1641646978);
            rootItem.FunktionItem = StringTable.sj(1641646978);
            rootItem.ImgItem = StringTable.sj(1641647026);
            foreach (string folder in folders)
            {
                folderItem = new DocumentTreeItem();
                folderItem.NameItem = folder;
                folderItem.BeschreibungItem = folder;
                folderItem.FunktionItem = StringTable.sj(1641650081);
                folderItem.ImgItem = StringTable.sj(1641650816);
                rootItem.Items.Add(folderItem);
                List<string> fileNames = new List<string>();
                // Rescans the whole file list for each folder to collect the file names that
                // belong to it.
                foreach (string file in files)
                {
                    if (Path.GetFileName(Path.GetDirectoryName(file)) == folder)
                    {
                        fileNames.Add(Path.GetFileName(file));
                    }
                }
                foreach (string fileName in fileNames)
                {
                    fileItem = new DocumentTreeItem();
                    fileItem.NameItem = fileName;
                    fileItem.BeschreibungItem = fileName;
                    fileItem.FunktionItem = StringTable.sj(1641623841);
                    fileItem.ImgItem = StringTable.sj(1641650850);
                    folderItem.Items.Add(fileItem);
                }
            }
            // The root is added only after all folder and file nodes are attached.
            this.FileTree.Items.Add(rootItem);
            this.FileTree.Focus();
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        private void FileTree_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
        }

        private void FileTree_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
        }

        private void FileTree_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // A standard wheel notch has a Delta of 120, which scrolls 40 units. A positive Delta
            // lowers the offset, so rolling the wheel forward scrolls up.
            this.TreeScroller.ScrollToVerticalOffset(this.TreeScroller.VerticalOffset - e.Delta / 3);
        }
    }
}
