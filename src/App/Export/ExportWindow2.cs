/*
 * Handles the keyboard shortcuts and toolbar clicks of the export window. These drive the diagram
 * canvas, switch view modes and overlay flags, and open modal dialogs. View mode, marker opacity
 * and the hide and show flags live in the shared AppEnvironment2 instance, while settings and the
 * data path live in AppEnvironment. Button backgrounds are set by hand to mirror those values, so
 * each handler that changes a value also repaints the matching buttons. The folder panel is
 * rebuilt by RefreshThumbnails, which lists directories under the data path, keeps those an XML
 * index names, and hands each to AddFolderExpander to build expanders of image tiles. LoadSettings
 * rebuilds the settings store from the current user's registry key, and MigrateRegistrySettings
 * copies machine-wide keys to the user hive once and then ends the process.
 */
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Xceed.Wpf.Toolkit;
using ZoomAndPan;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {




        /// <summary>
        /// Toggles only the first RasterContainer child of the canvas between Visible and Hidden.
        /// With no such child it does nothing. A Collapsed value is left as it is, because neither
        /// branch matches it. Any exception is swallowed.
        /// </summary>
        private void ToggleFirstImage(object sender, RoutedEventArgs e)
        {
            try
            {
                IEnumerable<RasterContainer> rasters = Canvas.Children.OfType<RasterContainer>();
                if (rasters == null)
                {
                    return;
                }
                if (rasters.Count<RasterContainer>() == 0)
                {
                    return;
                }
                if (rasters.First<RasterContainer>().Raster == Visibility.Visible)
                {
                    rasters.First<RasterContainer>().Raster = Visibility.Hidden;
                    return;
                }
                if (rasters.First<RasterContainer>().Raster == Visibility.Hidden)
                {
                    rasters.First<RasterContainer>().Raster = Visibility.Visible;
                }
            }
            catch
            {
            }
        }

        private void HandleKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The key tests are independent ifs, so apart from Ctrl+S, which returns early, a key
        /// press runs every branch whose test matches. Only Ctrl+S, Ctrl+L, Ctrl+K, Ctrl+B and
        /// Shift+C test modifiers, and they require exactly that modifier, so Ctrl+Shift+C does not
        /// clear anything. The other keys match whatever modifiers are held, so Shift+S still
        /// nudges.
        /// </summary>
        private void HandleKeyShortcuts(object sender, KeyEventArgs e)
        {
            // The base key-down handling runs first, before any shortcut below marks the event
            // handled.
            base.OnKeyDown(e);
            if (e.Key == Key.S && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The save button is driven through a non-public Button method found by reflection
                // under a StringTable name. It is called with true before the save and with false
                // after it, so the button shows that state for the whole save plus the pause. If
                // GetMethod finds no such method it returns null and Invoke then throws.
                typeof(Button).GetMethod(StringTable.Get(1641657920), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.SaveButton, new object[]
                                                                                                                 {
                                                                                                                 true
                                                                                                                 });
                this.Canvas.SaveDiagram(this.SearchText);
                // Thread.Sleep blocks the UI thread, so the window does not respond during these
                // 200 ms.
                Thread.Sleep(200);
                typeof(Button).GetMethod(StringTable.Get(1641657920), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.SaveButton, new object[]
                                                                                                                 {
                                                                                                                 false
                                                                                                                 });
                Mouse.OverrideCursor = null;
                e.Handled = true;
                // Returning here keeps Ctrl+S away from the plain S nudge branch below.
                return;
            }
            if (e.Key == Key.Space)
            {
                // Zooms to the canvas's full rendered area plus a margin of one fortieth of its
                // actual size on each side. For an 800 by 600 canvas, Inflate adds 20 and 15,
                // giving a rectangle from (-20, -15) sized 840 by 630.
                Rect bounds = new Rect(0.0, 0.0, Canvas.RenderSize.Width, Canvas.RenderSize.Height);
                bounds.Inflate(Canvas.ActualWidth / 40.0, Canvas.ActualHeight / 40.0);
                ZoomView.AnimatedZoomTo(bounds);
                e.Handled = true;
            }
            if (e.Key == Key.I)
            {
                Canvas.ImportSvg();
                e.Handled = true;
            }
            if (e.Key == Key.Escape)
            {
                // Button highlights are reset before the canvas interaction is ended.
                ResetButtonHighlights();
                Canvas.EndInteraction();
                e.Handled = true;
            }
            // W or Up, S or Down, D or Right, and A or Left each call one Canvas nudge method;
            // what each method moves is decided in Canvas.
            if (e.Key == Key.W || e.Key == Key.Up)
            {
                Canvas.NudgeLeft();
                e.Handled = true;
            }
            if (e.Key == Key.S || e.Key == Key.Down)
            {
                Canvas.NudgeRight();
                e.Handled = true;
            }
            if (e.Key == Key.D || e.Key == Key.Right)
            {
                Canvas.NudgeDown();
                e.Handled = true;
            }
            if (e.Key == Key.A || e.Key == Key.Left)
            {
                Canvas.NudgeUp();
                e.Handled = true;
            }
            if (e.Key == Key.Q)
            {
                // Q cycles the view mode 1 → 2 → 5 → 1 and highlights the matching button, using
                // the same values that SelectSingleViewClick, SelectPairViewClick and
                // SelectGridViewClick set. Any other mode, such as 30 from the list view, goes to
                // 5.
                switch (AppEnvironment2.GetCurrent().GetViewMode())
                {
                    case 1:
                        this.SingleViewButton.Background = Brushes.Transparent;
                        this.GridViewButton.Background = Brushes.Transparent;
                        this.ListViewButton.Background = Brushes.Transparent;
                        this.PairViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                        AppEnvironment2.GetCurrent().SetViewMode(2);
                        break;
                    case 2:
                        this.SingleViewButton.Background = Brushes.Transparent;
                        this.GridViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                        this.ListViewButton.Background = Brushes.Transparent;
                        this.PairViewButton.Background = Brushes.Transparent;
                        AppEnvironment2.GetCurrent().SetViewMode(5);
                        break;
                    case 5:
                        this.PairViewButton.Background = Brushes.Transparent;
                        this.GridViewButton.Background = Brushes.Transparent;
                        this.ListViewButton.Background = Brushes.Transparent;
                        this.SingleViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                        AppEnvironment2.GetCurrent().SetViewMode(1);
                        break;
                    default:
                        this.SingleViewButton.Background = Brushes.Transparent;
                        this.GridViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                        this.ListViewButton.Background = Brushes.Transparent;
                        this.PairViewButton.Background = Brushes.Transparent;
                        AppEnvironment2.GetCurrent().SetViewMode(5);
                        break;
                }
                e.Handled = true;
            }
            if (e.Key == Key.R)
            {
                Canvas.RotateItemNinety();
                e.Handled = true;
            }
            if (e.Key == Key.E)
            {
                Canvas.EditSelection();
                e.Handled = true;
            }
            if (e.Key == Key.F)
            {
                Canvas.BringToFront();
                e.Handled = true;
            }
            if (e.Key == Key.L && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Canvas.FlipItemHorizontally();
                e.Handled = true;
            }
            if (e.Key == Key.K && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Canvas.FlipItemVertically();
                e.Handled = true;
            }
            if (e.Key == Key.C && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                Canvas.RemoveDiagramElements();
                e.Handled = true;
            }
            if (e.Key == Key.B && Keyboard.Modifiers == ModifierKeys.Control)
            {
                Canvas.ToggleSelectionStyle();
                e.Handled = true;
            }
        }

        private void OnSaveButtonClick(object sender, MouseButtonEventArgs e)
        {
            // The same save as Ctrl+S above, started from the button.
            Mouse.OverrideCursor = Cursors.Wait;
            // Unlike the shortcut, it skips the reflection call and the pause, so only the wait
            // cursor marks the save, and the event is not marked handled.
            this.Canvas.SaveDiagram(this.SearchText);
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Empties FolderList from its last child back and clears the canvas thumbnails. It then
        /// rebuilds the list from disk and the index through RefreshThumbnails, so folders the
        /// index still names come back.
        /// </summary>
        private void ClearThumbnailsClick(object sender, RoutedEventArgs e)
        {
            while (this.FolderList.Children.Count > 0)
            {
                this.FolderList.Children.RemoveAt(this.FolderList.Children.Count - 1);
            }
            Canvas.ClearThumbnails();
            RefreshThumbnails();
        }

        private void ShowInfoDialog(object sender, RoutedEventArgs e)
        {
            // After the modal folder window closes, the panel is rebuilt so that any change the
            // window made to folders or the index is shown.
            FolderSelectionWindow window = new FolderSelectionWindow();
            window.ShowDialog();
            RefreshThumbnails();
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            RefreshThumbnails();
        }

        /// <summary>
        /// Shows the catalogue page beside the catalogue tree.
        /// </summary>
        private void OnToolButton14Click(object sender, RoutedEventArgs e)
        {
            // The page is hosted in a new modal window owned by this one, so it stays above this
            // window and blocks it until closed.
            new Window { Content = new CatalogPage(), Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Shows the listings of the data tables for the data panel.
        /// </summary>
        private void OnToolButton41Click(object sender, RoutedEventArgs e)
        {
            // Hosted the same way as the catalogue page: a modal window owned by this one.
            new Window { Content = new DataGridPage(), Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Opens a folder picker. Only on OK is the chosen path handed to ModSyncWindow, shown
        /// modally, after which the thumbnail panel and then the data are reloaded. GC.Collect runs
        /// on cancel as well.
        /// </summary>
        private void BrowseFolderClick(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.Title = StringTable.Get(1641657972);
            dialog.IsFolderPicker = true;
            dialog.InitialDirectory = StringTable.Get(1641622296);
            dialog.AddToMostRecentlyUsedList = false;
            dialog.AllowNonFileSystemItems = false;
            dialog.DefaultDirectory = StringTable.Get(1641622296);
            dialog.EnsureFileExists = true;
            dialog.EnsurePathExists = true;
            dialog.EnsureReadOnly = false;
            dialog.EnsureValidNames = true;
            dialog.Multiselect = false;
            dialog.ShowPlacesList = true;
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                ModSyncWindow syncWindow = new ModSyncWindow(dialog.FileName);
                syncWindow.ShowDialog();
                RefreshThumbnails();
                LoadData();
            }
            GC.Collect();
        }

        /// <summary>
        /// Rebuilds the folder panel. Directories under the data path plus a StringTable suffix are
        /// shown only if the XML index names them, in the order GetDirectories returns them rather
        /// than index order. Directories the index doesn't name are left out, and so are index
        /// entries without a directory. The wait cursor is reset after the catch, so it is cleared
        /// even on failure.
        /// </summary>
        public void RefreshThumbnails()
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                this.FolderList.Children.Clear();
                // Passing -1 for both the minimum and maximum size asks Windows to remove as many
                // pages as it can from the process working set.
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
                List<FolderEntry> folders = new List<FolderEntry>();
                // Every subdirectory starts unlisted; only the index check below can mark it
                // listed.
                foreach (string directory in Directory.GetDirectories(AppEnvironment.GetCurrent().GetDataPath() + StringTable.Get(1641622540)))
                {
                    folders.Add(new FolderEntry
                    {
                        IsListed = false,
                        Name = directory
                    });
                }
                XElement index = this.LoadXmlIndex();
                // A null index means LoadXmlIndex already showed the error. The panel stays empty,
                // since it was cleared above.
                if (index == null)
                {
                    Mouse.OverrideCursor = null;
                    return;
                }
                // Each index element's attribute is compared with the full directory path by
                // exact, case-sensitive string equality. A path that differs only in case or by a
                // trailing separator therefore does not match. Several entries naming one folder
                // still add it only once. An element without the attribute throws, and the catch
                // then leaves the panel empty, because nothing is added until the next loop.
                foreach (XElement entry in index.Elements(StringTable.Get(1641650081)))
                {
                    using (List<FolderEntry>.Enumerator folderEnumerator = folders.GetEnumerator())
                    {
                        while (folderEnumerator.MoveNext())
                        {
                            FolderEntry folder = folderEnumerator.Current;
                            if (entry.Attribute(StringTable.Get(1641623901)).Value == folder.Name)
                            {
                                folder.IsListed = true;
                            }
                        }
                    }
                }
                using (List<FolderEntry>.Enumerator listedEnumerator = folders.GetEnumerator())
                {
                    while (listedEnumerator.MoveNext())
                    {
                        FolderEntry folder = listedEnumerator.Current;
                        if (folder.IsListed)
                        {
                            // The expander header is the last path segment, for example "maps" for
                            // a directory path ending in \maps.
                            string header = new DirectoryInfo(folder.Name).Name;
                            this.AddFolderExpander(folder.Name, header);
                        }
                    }
                }
                folders.Clear();
            }
            catch
            {
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Loads the index from the data path plus a StringTable suffix. Any failure, such as a
        /// missing or malformed file, shows the stack trace as the message with the exception
        /// message as the caption, and then returns null.
        /// </summary>
        private XElement LoadXmlIndex()
        {
            try
            {
                return XElement.Load(AppEnvironment.GetCurrent().GetDataPath() + StringTable.Get(1641650142));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;
        }

        /// <summary>
        /// Builds one collapsed expander for a folder. It holds an expander per direct subfolder,
        /// each with a TileList of that subfolder's images, followed by a TileList of the folder's
        /// own images, so top-level images sit below the subfolder groups. Deeper folders are not
        /// scanned. Any exception drops the whole expander, since it is added to FolderList only as
        /// the last step.
        /// </summary>
        public void AddFolderExpander(string folderPath, string header)
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                Expander folderExpander = new Expander();
                folderExpander.IsExpanded = false;
                folderExpander.Header = header;
                folderExpander.Focusable = false;
                StackPanel panel = new StackPanel();
                string[] subFolders = Directory.GetDirectories(folderPath);
                // Files in the top folder that match one StringTable pattern are renamed to
                // another extension before images are listed; subfolders are not renamed.
                // File.Move throws if a file with the new name already exists, which ends the
                // method without adding the folder.
                foreach (FileInfo file in folder.GetFiles(StringTable.Get(1641656880)))
                {
                    File.Move(file.FullName, Path.ChangeExtension(file.FullName, StringTable.Get(1641622642)));
                }
                foreach (string subFolderPath in subFolders)
                {
                    DirectoryInfo subFolder = new DirectoryInfo(subFolderPath);
                    Expander subExpander = new Expander();
                    subExpander.IsExpanded = false;
                    // Subfolder headers are a fixed StringTable prefix followed by the subfolder's
                    // name, and the 10-unit bottom margin spaces the groups apart.
                    subExpander.Header = StringTable.Get(1641658247) + new DirectoryInfo(subFolderPath).Name;
                    subExpander.Focusable = false;
                    subExpander.Margin = new Thickness(0.0, 0.0, 0.0, 10.0);
                    TileList subTiles = new TileList();
                    foreach (FileInfo imageFile in subFolder.GetFiles(StringTable.Get(1641656842)))
                    {
                        DraggableImageControl image = new DraggableImageControl();
                        // String.Replace swaps every occurrence of the extension string in the
                        // full path, not only the one at the end, to derive the path stored in
                        // PfadXml.
                        image.PfadXml = imageFile.FullName.Replace(StringTable.Get(1641622642), StringTable.Get(1641622591));
                        // The tooltip is the file name with that same string removed wherever it
                        // occurs.
                        image.ToolTipText = imageFile.Name.Replace(StringTable.Get(1641622642), string.Empty);
                        image.Focusable = false;
                        // File.ReadAllBytes opens and closes the file, and the bitmap decodes from
                        // a MemoryStream. The tile therefore holds no open handle on the image
                        // file, and later renames or deletes are not blocked by it.
                        byte[] imageBytes = File.ReadAllBytes(imageFile.FullName);
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.StreamSource = new MemoryStream(imageBytes);
                        bitmap.EndInit();
                        image.ImgSource = bitmap;
                        subTiles.Items.Add(image);
                    }
                    subExpander.Content = subTiles;
                    panel.Children.Add(subExpander);
                }
                TileList tiles = new TileList();
                // The folder's own images are turned into tiles exactly as the subfolder images
                // above are.
                foreach (FileInfo imageFile in folder.GetFiles(StringTable.Get(1641656842)))
                {
                    DraggableImageControl image = new DraggableImageControl();
                    image.PfadXml = imageFile.FullName.Replace(StringTable.Get(1641622642), StringTable.Get(1641622591));
                    image.ToolTipText = imageFile.Name.Replace(StringTable.Get(1641622642), string.Empty);
                    image.Focusable = false;
                    byte[] imageBytes = File.ReadAllBytes(imageFile.FullName);
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = new MemoryStream(imageBytes);
                    bitmap.EndInit();
                    image.ImgSource = bitmap;
                    tiles.Items.Add(image);
                }
                panel.Children.Add(tiles);
                folderExpander.Content = panel;
                this.FolderList.Children.Add(folderExpander);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks the logical tree depth-first, yielding each child before its descendants. Every
        /// child is yielded through an as cast, so children that aren't T come through as null,
        /// including non-DependencyObject content such as strings; callers must skip the nulls.
        /// Only DependencyObject children are recursed into.
        /// </summary>
        public static IEnumerable<T> FindDescendants<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                yield return child as T;
                if (child is DependencyObject childObject)
                {
                    foreach (T descendant in FindDescendants<T>(childObject))
                    {
                        yield return descendant;
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Marking RequestBringIntoView handled stops it from bubbling to an enclosing
        /// ScrollViewer. Focusing or selecting an element under this handler then does not scroll
        /// the view to it.
        /// </summary>
        private void SuppressBringIntoView2(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The test is exact equality with 1.0. At 1.0 the button ends highlighted and opacity goes
        /// to 0. At any other value, 0 included, the highlight is removed and opacity goes to 1, so
        /// the highlight marks opacity 0. Canvas.RefreshMarkerOpacity then applies the new value.
        /// </summary>
        private void ToggleFitClick(object sender, RoutedEventArgs e)
        {
            if (AppEnvironment2.GetCurrent().GetMarkerOpacity() == 1.0)
            {
                this.ToggleFitButton.Background = Brushes.Transparent;
                this.ToggleFitButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                AppEnvironment2.GetCurrent().SetMarkerOpacity(0.0);
                Canvas.RefreshMarkerOpacity();
                return;
            }
            this.ToggleFitButton.Background = Brushes.Transparent;
            AppEnvironment2.GetCurrent().SetMarkerOpacity(1.0);
            Canvas.RefreshMarkerOpacity();
        }

        private void ShowOptionsClick(object sender, RoutedEventArgs e)
        {
            OptionsDialog dialog = new OptionsDialog();
            dialog.ShowDialog();
            // LoadSettings runs after the dialog closes so that values written to the registry
            // take effect; it replaces the whole settings store.
            LoadSettings();
        }

        /// <summary>
        /// True only when the current Windows identity is in the built-in Administrators role.
        /// Under UAC, an unelevated process gets false even for an administrator account.
        /// </summary>
        public static bool IsRunningAsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Opens the button's context menu on a normal click, placed at the button. The sender is
        /// cast with as, so a sender that is not a Button, or a button with no ContextMenu, throws
        /// a NullReferenceException.
        /// </summary>
        private void OpenContextMenuClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            ContextMenu menu = button.ContextMenu;
            menu.PlacementTarget = button;
            menu.IsOpen = true;
            e.Handled = true;
        }

        private void ShowHelpClick(object sender, RoutedEventArgs e)
        {
            MergeWindow window = new MergeWindow();
            window.ShowDialog();
            // Activate brings this window back to the foreground after the modal MergeWindow
            // closes.
            base.Activate();
        }

        private void ExportZipClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = StringTable.Get(1641658291);
                dialog.IsFolderPicker = true;
                dialog.InitialDirectory = StringTable.Get(1641622296);
                dialog.AddToMostRecentlyUsedList = false;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = StringTable.Get(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    string folderPath = dialog.FileName;
                    string folderName = new DirectoryInfo(folderPath).Name;
                    // The zip is written next to the chosen folder, in its parent directory, and
                    // named after the folder. For a drive root, GetParent returns null and this
                    // throws, which the catch reports.
                    string zipPath = Directory.GetParent(folderPath).FullName + StringTable.Get(1641615171) + folderName + StringTable.Get(1641658305);
                    // ZipFile.CreateFromDirectory throws if the target file exists, so an older
                    // zip of the same name is deleted first and each export replaces it. Writing
                    // outside the chosen folder also keeps the zip from becoming part of its own
                    // contents.
                    if (File.Exists(zipPath))
                    {
                        File.Delete(zipPath);
                    }
                    ZipFile.CreateFromDirectory(folderPath, zipPath);
                    GC.Collect();
                }
                else
                {
                    // Cancelling returns here without calling Activate; success and failure both
                    // reach Activate below.
                    return;
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            base.Activate();
        }

        private void ShowToolsClick(object sender, RoutedEventArgs e)
        {
            AboutDialog dialog = new AboutDialog();
            dialog.ShowDialog();
        }

        /// <summary>
        /// Replaces the current AppEnvironment with a new SettingsStore, so a setting missing from
        /// the registry falls back to whatever SettingsStore starts with rather than keeping its
        /// earlier value. The user key is opened read-only, and if it is missing only the base
        /// directory is set. Each value is copied only when present and always as its ToString
        /// text, so a DWORD value arrives as its decimal digits.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                AppEnvironment.SetCurrent(new SettingsStore());
                // The base directory comes from the application domain, not the registry, so it is
                // set on every load.
                AppEnvironment.GetCurrent().SetBaseDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString());
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641649962)))
                {
                    if (key != null)
                    {
                        object option1 = key.GetValue(StringTable.Get(1641658364));
                        if (option1 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption1(option1.ToString());
                        }
                        object option2 = key.GetValue(StringTable.Get(1641658344));
                        if (option2 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption2(option2.ToString());
                        }
                        object option3 = key.GetValue(StringTable.Get(1641658340));
                        if (option3 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption3(option3.ToString());
                        }
                        object option4 = key.GetValue(StringTable.Get(1641658128));
                        if (option4 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption4(option4.ToString());
                        }
                        object option5 = key.GetValue(StringTable.Get(1641658124));
                        if (option5 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption5(option5.ToString());
                        }
                        object dataPath = key.GetValue(StringTable.Get(1641650040));
                        if (dataPath != null)
                        {
                            AppEnvironment.GetCurrent().SetDataPath(dataPath.ToString());
                        }
                        object option6 = key.GetValue(StringTable.Get(1641650025));
                        if (option6 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption6(option6.ToString());
                        }
                        object option7 = key.GetValue(StringTable.Get(1641649307));
                        if (option7 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption7(option7.ToString());
                        }
                        object option8 = key.GetValue(StringTable.Get(1641649294));
                        if (option8 != null)
                        {
                            AppEnvironment.GetCurrent().SetOption8(option8.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Runs a one-time copy for two registry keys. For each key, only when it is missing under
        /// HKEY_CURRENT_USER and present under HKEY_LOCAL_MACHINE is the user key created and the
        /// listed values copied. A user key that already exists, even an empty one, is left alone.
        /// If either key was copied, a message is shown and the process is killed, so the next
        /// start finds the user keys and the copy does not run again. Any exception, such as denied
        /// access, is swallowed.
        /// </summary>
        private void MigrateRegistrySettings()
        {
            try
            {
                bool migrated = false;
                using (RegistryKey userKey = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641649962), true))
                {
                    if (userKey == null)
                    {
                        using (RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(StringTable.Get(1641649962)))
                        {
                            if (machineKey != null)
                            {
                                Registry.CurrentUser.CreateSubKey(StringTable.Get(1641649962));
                                RegistryKey newUserKey = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641649962), true);
                                // Every copied value is written back with its ToString text, so a
                                // DWORD under the machine key becomes a string of decimal digits
                                // in the user key.
                                object value1 = machineKey.GetValue(StringTable.Get(1641658168));
                                if (value1 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641658168), value1.ToString());
                                }
                                object value2 = machineKey.GetValue(StringTable.Get(1641658156));
                                if (value2 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641658156), value2.ToString());
                                }
                                object value3 = machineKey.GetValue(StringTable.Get(1641658207));
                                if (value3 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641658207), value3.ToString());
                                }
                                object value4 = machineKey.GetValue(StringTable.Get(1641658180));
                                if (value4 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641658180), value4.ToString());
                                }
                                object value5 = machineKey.GetValue(StringTable.Get(1641658223));
                                if (value5 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641658223), value5.ToString());
                                }
                                object value6 = machineKey.GetValue(StringTable.Get(1641657490));
                                if (value6 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657490), value6.ToString());
                                }
                                object value7 = machineKey.GetValue(StringTable.Get(1641657485));
                                if (value7 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657485), value7.ToString());
                                }
                                object value8 = machineKey.GetValue(StringTable.Get(1641657531));
                                if (value8 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657531), value8.ToString());
                                }
                                object value9 = machineKey.GetValue(StringTable.Get(1641650040));
                                if (value9 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641650040), value9.ToString());
                                }
                                object value10 = machineKey.GetValue(StringTable.Get(1641650025));
                                if (value10 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641650025), value10.ToString());
                                }
                                object value11 = machineKey.GetValue(StringTable.Get(1641649307));
                                if (value11 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641649307), value11.ToString());
                                }
                                object value12 = machineKey.GetValue(StringTable.Get(1641649294));
                                if (value12 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641649294), value12.ToString());
                                }
                                migrated = true;
                            }
                        }
                    }
                }
                // The second key is handled the same way with its own three values. Both blocks
                // set the same flag, so a single restart covers both copies.
                using (RegistryKey userKey = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641657511), true))
                {
                    if (userKey == null)
                    {
                        using (RegistryKey machineKey = Registry.LocalMachine.OpenSubKey(StringTable.Get(1641657511)))
                        {
                            if (machineKey != null)
                            {
                                Registry.CurrentUser.CreateSubKey(StringTable.Get(1641657511));
                                RegistryKey newUserKey = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641657511), true);
                                object value13 = machineKey.GetValue(StringTable.Get(1641657578));
                                if (value13 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657578), value13.ToString());
                                }
                                object value14 = machineKey.GetValue(StringTable.Get(1641657372));
                                if (value14 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657372), value14.ToString());
                                }
                                object value15 = machineKey.GetValue(StringTable.Get(1641657358));
                                if (value15 != null)
                                {
                                    newUserKey.SetValue(StringTable.Get(1641657358), value15.ToString());
                                }
                                migrated = true;
                            }
                        }
                    }
                }
                if (migrated)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.Get(1641657392), StringTable.Get(1641657435), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Kill ends the process as soon as the message box closes, without the
                    // window's normal closing handlers running.
                    Process.GetCurrentProcess().Kill();
                    base.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Pair view is mode 2. This handler and the next three each clear the other three view
        /// buttons and highlight their own with the same StringTable brush, matching what the Q
        /// shortcut paints.
        /// </summary>
        private void SelectPairViewClick(object sender, RoutedEventArgs e)
        {
            this.SingleViewButton.Background = Brushes.Transparent;
            this.GridViewButton.Background = Brushes.Transparent;
            this.ListViewButton.Background = Brushes.Transparent;
            this.PairViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
            AppEnvironment2.GetCurrent().SetViewMode(2);
        }

        private void SelectListViewClick(object sender, RoutedEventArgs e)
        {
            this.SingleViewButton.Background = Brushes.Transparent;
            this.GridViewButton.Background = Brushes.Transparent;
            this.PairViewButton.Background = Brushes.Transparent;
            this.ListViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
            // List view sets mode 30, a value the Q cycle never produces; pressing Q from it moves
            // to grid mode 5.
            AppEnvironment2.GetCurrent().SetViewMode(30);
        }

        private void SelectGridViewClick(object sender, RoutedEventArgs e)
        {
            this.SingleViewButton.Background = Brushes.Transparent;
            this.GridViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
            this.ListViewButton.Background = Brushes.Transparent;
            this.PairViewButton.Background = Brushes.Transparent;
            AppEnvironment2.GetCurrent().SetViewMode(5);
        }

        private void SelectSingleViewClick(object sender, RoutedEventArgs e)
        {
            this.PairViewButton.Background = Brushes.Transparent;
            this.GridViewButton.Background = Brushes.Transparent;
            this.ListViewButton.Background = Brushes.Transparent;
            this.SingleViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
            AppEnvironment2.GetCurrent().SetViewMode(1);
        }

        /// <summary>
        /// Public counterpart of SelectSingleViewClick for callers without event arguments; it sets
        /// mode 1 and the single-view highlight the same way.
        /// </summary>
        public void SelectSingleView()
        {
            this.PairViewButton.Background = Brushes.Transparent;
            this.GridViewButton.Background = Brushes.Transparent;
            this.ListViewButton.Background = Brushes.Transparent;
            this.SingleViewButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
            AppEnvironment2.GetCurrent().SetViewMode(1);
        }

        /// <summary>
        /// Flips the shared HideAll flag and its button highlight, and turning it on also clears
        /// ClearHighlightButton. Every CanvasChild and ConnectorPath is then made visible, and each
        /// CanvasChild redraws through UpdateAppearance, so items hidden before come back and their
        /// look follows the new flag. The flag is independent of ShowAll; neither handler changes
        /// the other's button.
        /// </summary>
        private void ToggleOverlaysClick(object sender, RoutedEventArgs e)
        {
            if (AppEnvironment2.GetCurrent().GetHideAll())
            {
                AppEnvironment2.GetCurrent().SetHideAll(false);
                this.HideAllButton.Background = Brushes.Transparent;
            }
            else
            {
                AppEnvironment2.GetCurrent().SetHideAll(true);
                this.HideAllButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                ClearHighlightButton.Background = Brushes.Transparent;
            }
            foreach (CanvasChild child in Canvas.Children.OfType<CanvasChild>())
            {
                child.Visibility = Visibility.Visible;
                child.UpdateAppearance();
            }
            using (IEnumerator<ConnectorPath> connectorEnumerator = Canvas.Children.OfType<ConnectorPath>().GetEnumerator())
            {
                while (connectorEnumerator.MoveNext())
                {
                    ConnectorPath connector = connectorEnumerator.Current;
                    connector.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ToggleOverlaysClick for the ShowAll flag and ShowAllButton.
        /// The flag flips, turning it on clears ClearHighlightButton, and all canvas children and
        /// connectors are made visible and redrawn.
        /// </summary>
        private void ToggleMarkersClick(object sender, RoutedEventArgs e)
        {
            if (AppEnvironment2.GetCurrent().GetShowAll())
            {
                AppEnvironment2.GetCurrent().SetShowAll(false);
                this.ShowAllButton.Background = Brushes.Transparent;
            }
            else
            {
                AppEnvironment2.GetCurrent().SetShowAll(true);
                this.ShowAllButton.Background = ((SolidColorBrush)new BrushConverter().ConvertFrom((object)StringTable.Get(1641654864)));
                ClearHighlightButton.Background = Brushes.Transparent;
            }
            foreach (CanvasChild child in Canvas.Children.OfType<CanvasChild>())
            {
                child.Visibility = Visibility.Visible;
                child.UpdateAppearance();
            }
            using (IEnumerator<ConnectorPath> connectorEnumerator = Canvas.Children.OfType<ConnectorPath>().GetEnumerator())
            {
                while (connectorEnumerator.MoveNext())
                {
                    ConnectorPath connector = connectorEnumerator.Current;
                    connector.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
