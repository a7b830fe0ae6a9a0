/*
 * Handlers for the export window's tree commands, each acting on the node selected in ItemTree.
 * They zip a node's project folder, render a node's drawing pages into a bookmarked PDF, XPS or
 * SVG file, and delete nodes. They also edit a node's texts or inspection data, add an
 * AnlagenKnoten child, and sort or reorder children. The shared Canvas is the render surface for
 * every exported page and is reset before and after use. The AppEnvironment2 singleton supplies
 * the project path and receives the oef_ fields before each page loads. Every change to the tree
 * ends in RefreshItem or ShowTreeView, and both save the whole tree through SaveTree.
 */
namespace App.Export
{
    using MahApps.Metro.Controls;
    using Microsoft.WindowsAPICodePack.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Printing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Documents.Serialization;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Xps;
    using System.Windows.Xps.Packaging;

    public sealed partial class ExportWindow2 : MetroWindow
    {
        #region Imports von Kernel32iDLL
        #endregion
        #region Exportieren als Datei oder Pdf
        #region Exportieren als Datei
        /// <summary>
        /// Writes the selected node's folder, named by its Guid under the project path, into one
        /// archive at the path chosen in the dialog.
        /// </summary>
        private void ExportZip(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            TreeViewItem parentNode = treeNode.Parent as TreeViewItem;
            CommonSaveFileDialog oCommonSaveFileDialog = new CommonSaveFileDialog();
            oCommonSaveFileDialog.Title = "Anlage exportieren"; // Get or set the dialog title.
            oCommonSaveFileDialog.InitialDirectory = "C:/Temp";
            oCommonSaveFileDialog.AddToMostRecentlyUsedList = false;
            oCommonSaveFileDialog.DefaultDirectory = "C:/Temp";
            oCommonSaveFileDialog.EnsureFileExists = false;
            oCommonSaveFileDialog.EnsurePathExists = true;
            oCommonSaveFileDialog.EnsureReadOnly = false;
            oCommonSaveFileDialog.EnsureValidNames = true;
            oCommonSaveFileDialog.ShowPlacesList = true;
            // The archive is a standard ZIP written by System.IO.Compression and only carries this
            // extension, matching the single "rrz" filter below.
            oCommonSaveFileDialog.DefaultExtension = "RRZ"; //Get or set the default file extension. This method returns a file extension containing the default extension or null if not set.
            oCommonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("ZIP-Archiv", "rrz"));
            if (oCommonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // The wait cursor is cleared at the end of the method on every path, including a
                // cancelled dialog, because that reset sits outside the if.
                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    DirectoryInfo filesDirectory = new DirectoryInfo(AppEnvironment2.getInstance().GetProjektPfad());
                    try
                    {
                        // ZipFile.CreateFromDirectory throws when the destination file already
                        // exists, so an older archive at the chosen path is deleted first.
                        if (File.Exists(oCommonSaveFileDialog.FileName))
                        {
                            File.Delete(oCommonSaveFileDialog.FileName);
                        }
                        // Source is project path + "\" + Guid + "\", for example C:\P\{guid}\;
                        // includeBaseDirectory false puts the folder's files at the archive root
                        // rather than under a Guid folder, and Fastest trades size for speed.
                        System.IO.Compression.ZipFile.CreateFromDirectory(AppEnvironment2.getInstance().GetProjektPfad() + @"\" + treeNode.GuidItem.ToString() + @"\", oCommonSaveFileDialog.FileName, System.IO.Compression.CompressionLevel.Fastest, false);
                    }
                    catch (Exception ex)
                    {
                        // Any error, such as a missing node folder, is shown with the stack trace
                        // as text and the message as caption; the method then returns normally and
                        // the cursor is reset.
                        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            Mouse.OverrideCursor = null;
        }
        #endregion Exportieren als Datei
        #region Ausdrucken als Pdf
        /// <summary>
        /// Asks for a target file and type, forces the extension to match the chosen filter,
        /// renders through WriteBookmarkedPdf and records the file in the recent PDF list; canvas,
        /// search text and cursor are reset afterwards whether the export succeeded, failed or was
        /// cancelled.
        /// </summary>
        private void ExportPdfDocument(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            TreeViewItem parentNode = treeNode.Parent as TreeViewItem;

            // Invoking an empty action at Background priority on the current dispatcher returns
            // only after the queued higher-priority work, such as layout and rendering, has been
            // processed, so pending UI updates finish before the dialog opens.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
            try
            {
                //Ausdrucken
                CommonSaveFileDialog oCommonSaveFileDialog = new CommonSaveFileDialog();
                oCommonSaveFileDialog.Title = "Anlage in Pdf-Datei exportieren"; // Get or set the dialog title.
                oCommonSaveFileDialog.InitialDirectory = "C:/Temp";
                oCommonSaveFileDialog.AddToMostRecentlyUsedList = false;
                oCommonSaveFileDialog.DefaultDirectory = "C:/Temp";
                oCommonSaveFileDialog.EnsureFileExists = false;
                oCommonSaveFileDialog.EnsurePathExists = true;
                oCommonSaveFileDialog.EnsureReadOnly = false;
                oCommonSaveFileDialog.EnsureValidNames = true;
                oCommonSaveFileDialog.ShowPlacesList = true;
                oCommonSaveFileDialog.DefaultExtension = ".PDF"; //Get or set the default file extension. This method returns a file extension containing the default extension or null if not set.
                // The suggested name is the node's name plus "_", for example "Anlage1_".
                oCommonSaveFileDialog.DefaultFileName = treeNode.NameItem + "_";
                // The dialog does not append the default extension itself; the extension is
                // rebuilt from the filter index further down.
                oCommonSaveFileDialog.AlwaysAppendDefaultExtension = false;
                // Filter order fixes SelectedFileTypeIndex: 1 is PDF, 2 is XPS and 3 is "Alle
                // Dateien", which the switch below maps to SVG.
                oCommonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Adobe PDF-Document (optimiert)", "PDF"));
                oCommonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("XML Paper Specification (kompatibel)", "XPS"));
                oCommonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*"));
                if (oCommonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Rendering starts from an empty canvas and with the search text cleared.
                    Canvas.ResetDiagram();
                    SearchText = string.Empty;
                    // Only the file name part is kept here; the directory is joined back on below.
                    string fileName = new System.IO.FileInfo(oCommonSaveFileDialog.FileName).Name;
                    // Cuts at the last dot, so "Plan_.v2.pdf" becomes "Plan_.v2"; a name with no
                    // dot makes LastIndexOf return -1 and Substring throw, which the catch below
                    // reports.
                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));  //einlesen des pdf-Datei-Namens ohne Endung
                    // SelectedFileTypeIndex is one-based; for example "Plan_.pdf" saved with the
                    // XPS filter becomes "Plan_.XPS", and any unexpected index falls back to
                    // ".PDF".
                    switch (oCommonSaveFileDialog.SelectedFileTypeIndex) //welche Endung hat der Dateityp, der gewählt wurde
                    {
                        case 1:
                            fileName += ".PDF";
                            break;
                        case 2:
                            fileName += ".XPS";
                            break;
                        case 3:
                            fileName += ".SVG";
                            break;
                        default:
                            fileName += ".PDF";
                            break;
                    }
                    // Joins the chosen directory back on, for example C:\Temp + "\" + "Plan_.XPS".
                    fileName = System.IO.Path.GetDirectoryName(oCommonSaveFileDialog.FileName) + "\\" + fileName;

                    // The same filter index is passed on as p_iFile and selects the save format
                    // there, so the extension and the written format always agree.
                    WriteBookmarkedPdf(treeNode, fileName, (int)oCommonSaveFileDialog.SelectedFileTypeIndex);
                    //zuletzt für Pdf exportierte Dateien merken.
                    List<RecentFileEntry> lstPdfFiles = AppEnvironment2.getInstance().GetPdfFiles();
                    RecentFileEntry pdfFile = new RecentFileEntry()
                    {
                        Pfad = fileName
                    };
                    pdfFile.Date = DateTime.Now;
                    lstPdfFiles.Add(pdfFile);
                    // Forces a full garbage collection after rendering and conversion have
                    // finished.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the name handling or WriteBookmarkedPdf all end here as
                // a message box; nothing is added to the recent list.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // These resets run after success, failure and cancel alike, leaving the canvas empty
            // and the normal cursor back.
            Canvas.ResetDiagram();
            SearchText = string.Empty;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Renders every drawing page below p_TreeNode onto the canvas, collects the pages into an
        /// in-memory XPS, converts it with Spire.PDF and adds a three-level bookmark tree: root,
        /// section, page. Any failure is passed on to the caller.
        /// </summary>
        public void WriteBookmarkedPdf(DocumentTreeItem p_TreeNode, string p_FileName, int p_iFile)
        {
            try
            {
                #region Löschen und speichern von Dokumtentinfos
                GenerateDocuments(p_TreeNode);
                // An existing target is removed before rendering starts, so if a later step
                // throws, the old file is already gone and no new one is written.
                if (File.Exists(p_FileName))
                {
                    File.Delete(p_FileName);
                }
                #endregion

                //Dokument fertigen
                PrintTicket oPrintTicket = new PrintTicket
                {
                    PageOrientation = PageOrientation.Landscape
                };
                // The whole XPS is built in memory; FileMode.Create starts a new, empty package
                // over the stream.
                MemoryStream oMemoryStream = new MemoryStream();
                System.IO.Packaging.Package oPackage = System.IO.Packaging.Package.Open(oMemoryStream, FileMode.Create);
                XpsDocument oXpsDocument = new XpsDocument(oPackage);
                XpsDocumentWriter oxpsDocumentWriter = XpsDocument.CreateXpsDocumentWriter(oXpsDocument);
                // A visuals collator gathers every Write between BeginBatchWrite and EndBatchWrite
                // into one fixed document, one page per visual written.
                SerializerWriterCollator writer = oxpsDocumentWriter.CreateVisualsCollator(); //Sammelsurium
                writer.BeginBatchWrite();

                #region Dokument
                // iPageCount counts the pages written so far, and each bookmark stores in Index2
                // the zero-based page it jumps to; with a first section of two pages, the section
                // and its first page get 0, its second page 1, and the next section 2.
                int iPageCount = 0;
                // Builds the three-level bookmark tree while writing pages, then replays it on the
                // converted PDF once page indices are known.
                BookmarkNode allBookMarks = new BookmarkNode();
                allBookMarks.Index2 = iPageCount;
                allBookMarks.Name = p_TreeNode.NameItem;
                allBookMarks.SetChildren(new List<BookmarkNode>());
                // Every direct child becomes a section bookmark, but only AnlagenKomponente,
                // AnlagenApparat and AnlagenKnoten children produce pages; any other child, such
                // as a Projektinformationskopf added at this level, gets a section bookmark with
                // no pages.
                foreach (DocumentTreeItem item in p_TreeNode.Items)
                {
                    BookmarkNode allBookMarks1 = new BookmarkNode();
                    // A section points at the index of its first page; a trailing section without
                    // pages gets an Index2 equal to the final page count, which the clamp at the
                    // bookmark step handles.
                    allBookMarks1.Index2 = iPageCount;
                    allBookMarks1.Name = item.NameItem + " - " + item.BeschreibungItem;
                    allBookMarks1.SetChildren(new List<BookmarkNode>());
                    #region Ableitung von TreeItem AnlagenKomponente
                    // Each grandchild of a component section becomes exactly one page bookmarked
                    // by its NameItem; the AnlagenApparat block below does the same.
                    if (item.FunktionItem == "AnlagenKomponente")
                    {
                        foreach (DocumentTreeItem item1 in item.Items)
                        {
                            BookmarkNode allBookMarks2 = new BookmarkNode();
                            allBookMarks2.Index2 = iPageCount;
                            allBookMarks2.Name = item1.NameItem;
                            allBookMarks1.GetChildren().Add(allBookMarks2);
                            // The counter rises after Index2 was taken, so the bookmark holds the
                            // zero-based index of the page about to be written.
                            iPageCount += 1;
                            // These shared fields are filled from the root (VorBmkItem, BmkItem)
                            // and the section (AnlageGewerk, BmkItem) before LoadDiagram, so
                            // whatever reads them while the page is built sees the current root
                            // and section.
                            AppEnvironment2.getInstance().oef_Projektkennung = p_TreeNode.VorBmkItem;
                            AppEnvironment2.getInstance().oef_Projektname = p_TreeNode.BmkItem;
                            AppEnvironment2.getInstance().oef_ModellElement = item.AnlageGewerk;
                            AppEnvironment2.getInstance().oef_ModellSteckkarte = item.BmkItem;

                            // The same Canvas serves every page: it is cleared, then the page's
                            // diagram is loaded by the grandchild's Guid together with the page,
                            // section and root nodes.
                            this.Canvas.ResetDiagram();
                            this.Canvas.LoadDiagram(item1.GuidItem.ToString(), item1, item, p_TreeNode);
                            // Waits at Background priority so the loaded diagram is laid out and
                            // rendered before the canvas is serialized.
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                            // Write is synchronous and copies the current canvas into the batch as
                            // one landscape page, so resetting the canvas for the next page does
                            // not change pages already written.
                            writer.Write(this.Canvas, oPrintTicket);
                        }
                    }
                    #endregion

                    #region Ableitung von TreeItem AnlagenApparat
                    if (item.FunktionItem == "AnlagenApparat")
                    {
                        foreach (DocumentTreeItem item1 in item.Items)
                        {
                            BookmarkNode allBookMarks2 = new BookmarkNode();
                            allBookMarks2.Index2 = iPageCount;
                            allBookMarks2.Name = item1.NameItem;
                            allBookMarks1.GetChildren().Add(allBookMarks2);

                            iPageCount += 1;
                            AppEnvironment2.getInstance().oef_Projektkennung = p_TreeNode.VorBmkItem;
                            AppEnvironment2.getInstance().oef_Projektname = p_TreeNode.BmkItem;
                            AppEnvironment2.getInstance().oef_ModellElement = item.AnlageGewerk;
                            AppEnvironment2.getInstance().oef_ModellSteckkarte = item.BmkItem;

                            this.Canvas.ResetDiagram();
                            this.Canvas.LoadDiagram(item1.GuidItem.ToString(), item1, item, p_TreeNode);
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                            writer.Write(this.Canvas, oPrintTicket);
                        }
                    }
                    #endregion

                    #region Ableitung von TreeItem AnlagenKnoten
                    // Nodes made by AddNode; their info header child, a CommonTreeItem, is
                    // bookmarked as "Projektinformationskopf - " plus its description, and every
                    // other child by its name.
                    if (item.FunktionItem == "AnlagenKnoten")
                    {
                        foreach (DocumentTreeItem item1 in item.Items)
                        {
                            BookmarkNode allBookMarks2 = new BookmarkNode();
                            allBookMarks2.Index2 = iPageCount;
                            #region CommonTreeItem
                            if (item1.FunktionItem == "CommonTreeItem")
                            {
                                allBookMarks2.Name = "Projektinformationskopf - " + item1.BeschreibungItem;
                            }
                            #endregion
                            else
                            {
                                allBookMarks2.Name = item1.NameItem;
                            }
                            allBookMarks1.GetChildren().Add(allBookMarks2);
                            iPageCount += 1;
                            AppEnvironment2.getInstance().oef_Projektkennung = p_TreeNode.VorBmkItem;
                            AppEnvironment2.getInstance().oef_Projektname = p_TreeNode.BmkItem;
                            AppEnvironment2.getInstance().oef_ModellElement = item.AnlageGewerk;
                            AppEnvironment2.getInstance().oef_ModellSteckkarte = item.BmkItem;

                            this.Canvas.ResetDiagram();
                            this.Canvas.LoadDiagram(item1.GuidItem.ToString(), item1, item, p_TreeNode);
                            System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                            writer.Write(this.Canvas, oPrintTicket);
                        }
                    }
                    #endregion

                    // Hinzufügen in allBookMarks
                    allBookMarks.GetChildren().Add(allBookMarks1);
                }
                // The batch must be ended before the package is closed. Closing the package
                // writes the XPS parts into oMemoryStream (the document only flushes them), and
                // only then can Spire read the stream.
                writer.EndBatchWrite();
                #endregion
                oXpsDocument.Close();
                oPackage.Close();
                // Spire converts the in-memory XPS into a PDF whose pages follow the write order,
                // which is why the recorded Index2 values can be used as page indices.
                Spire.Pdf.PdfDocument oPdfDocument = new Spire.Pdf.PdfDocument();
                oPdfDocument.LoadFromXPS(oMemoryStream);
                #region Lesezeichen
                Spire.Pdf.Bookmarks.PdfBookmarkCollection bookmarks = oPdfDocument.Bookmarks;
                Spire.Pdf.Bookmarks.PdfBookmark bookmark1;
                Spire.Pdf.Bookmarks.PdfBookmark bookmark2;
                Spire.Pdf.General.PdfDestination des1;
                Spire.Pdf.General.PdfDestination des2;
                // Pages[0] needs at least one written page. With an empty section this throws, and
                // the error is passed on to the caller, so no file is written.
                des1 = new Spire.Pdf.General.PdfDestination(oPdfDocument.Pages[0], new System.Drawing.PointF(0, 0));

                Spire.Pdf.PdfPageBase singlePage = oPdfDocument.Pages[0];
                // The root bookmark is bold, black, titled with the root's name and jumps to the
                // first page.
                bookmark1 = bookmarks.Add(allBookMarks.Name);
                bookmark1.Color = System.Drawing.Color.Black;
                bookmark1.DisplayStyle = Spire.Pdf.Bookmarks.PdfTextStyle.Bold;
                bookmark1.Action = new Spire.Pdf.Actions.PdfGoToAction(des1);

                foreach (BookmarkNode item in allBookMarks.GetChildren())
                {
                    // The section target is clamped to the last page: with 5 pages, a trailing
                    // section without pages has Index2 5 and is sent to page 4.
                    des1 = new Spire.Pdf.General.PdfDestination(oPdfDocument.Pages[Math.Min(item.Index2, oPdfDocument.Pages.Count - 1)], new System.Drawing.PointF(0, 0));
                    bookmark2 = bookmark1.Add(item.Name);
                    bookmark2.Color = System.Drawing.Color.Black;
                    bookmark2.DisplayStyle = Spire.Pdf.Bookmarks.PdfTextStyle.Bold;
                    bookmark2.Action = new Spire.Pdf.Actions.PdfGoToAction(des1);
                    foreach (BookmarkNode item2 in item.GetChildren())
                    {
                        // Page targets are not clamped; each Index2 was recorded for a page that
                        // was then written, so it lies below the page count as long as the
                        // conversion keeps one PDF page per written canvas.
                        des2 = new Spire.Pdf.General.PdfDestination(oPdfDocument.Pages[item2.Index2], new System.Drawing.PointF(0, 0));
                        Spire.Pdf.Bookmarks.PdfBookmark bookmark3 = bookmark2.Add(item2.Name);
                        bookmark3.Color = System.Drawing.Color.Black;
                        // Page bookmarks are Regular, while the root and section bookmarks are
                        // Bold.
                        bookmark3.DisplayStyle = Spire.Pdf.Bookmarks.PdfTextStyle.Regular;
                        bookmark3.Action = new Spire.Pdf.Actions.PdfGoToAction(des2);
                    }
                }
                #endregion
                // Uses the dialog's filter index: 1 saves PDF, 2 XPS, 3 SVG, and any other value
                // PDF.
                switch (p_iFile)
                {
                    case 1:
                        oPdfDocument.SaveToFile(p_FileName, Spire.Pdf.FileFormat.PDF);
                        break;
                    case 2:
                        oPdfDocument.SaveToFile(p_FileName, Spire.Pdf.FileFormat.XPS);
                        break;
                    case 3:
                        oPdfDocument.SaveToFile(p_FileName, Spire.Pdf.FileFormat.SVG);
                        break;
                    default:
                        oPdfDocument.SaveToFile(p_FileName, Spire.Pdf.FileFormat.PDF);
                        break;
                }
            }
            catch
            {
                throw;
            }

        }
        #endregion Ausdrucken als Pdf
        #endregion #Exportieren als Datei oder Pdf
        #region Bearbeiten {Löschen, Bearbeiten}
        /// <summary>
        /// Deletes the node selected in the tree, going through the confirmation in DeleteNode.
        /// </summary>
        private void DeleteSelectedNode(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            DeleteNode(treeNode);
        }

        /// <summary>
        /// Asks for confirmation, removes the node's project folder when a "&lt;Guid&gt;.txt" file
        /// sits beside it, takes the node out of the tree and saves the tree.
        /// </summary>
        public void DeleteNode(DocumentTreeItem treeNode)
        {
            // Starts as Cancel so that only an explicit OK continues.
            MessageBoxResult oMessageBoxResult = MessageBoxResult.Cancel;
            // Create the style
            var myMessageBoxStyle = new Style();
            // Add a new setter.
            myMessageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, "Ja"));
            // OK and Cancel are relabelled "Ja" and "Nein", so "Nein" returns Cancel and stops the
            // deletion below.
            myMessageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, "Nein"));
            myMessageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CaptionForegroundProperty, Brushes.White));
            myMessageBoxStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily("Univers 67 Condensed")));

            myMessageBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom("LightGray")));

            // Use the style when the dialog is displayed.
            oMessageBoxResult = Xceed.Wpf.Toolkit.MessageBox.Show("Möchten Sie diesen Eintrag wirklich löschen?", "Löschen von Anlagen-Gruppe oder Prozess-Stelle", MessageBoxButton.OKCancel, MessageBoxImage.None, myMessageBoxStyle);

            if (oMessageBoxResult == MessageBoxResult.Cancel)
            {
                return;
            }
            TreeViewItem parentNode = treeNode.Parent as TreeViewItem;
            try
            {
                // Only the existence of "<project path>\<Guid>.txt" is checked; then the folder
                // "<project path>\<Guid>" is deleted recursively with all its contents, while the
                // .txt file itself is left in place.
                if (File.Exists(AppEnvironment2.getInstance().GetProjektPfad() + @"\" + treeNode.GuidItem.ToString() + ".txt"))
                {
                    Directory.Delete(AppEnvironment2.getInstance().GetProjektPfad() + @"\" + treeNode.GuidItem.ToString(), true);
                }
                // Canvas and search text are reset before the node leaves the tree.
                this.Canvas.ResetDiagram();
                SearchText = string.Empty;
                // parentNode comes from Parent cast to TreeViewItem, so the node is removed from
                // its direct parent's Items, or from the tree's own Items for a top-level node.
                if (parentNode != null)
                {
                    parentNode.Items.Remove(treeNode);
                }
                else
                {
                    this.ItemTree.Items.Remove(treeNode);
                }
                // ShowTreeView redraws the tree and saves it, so the removal persists in the
                // project file.
                ShowTreeView();
                this.ItemTree.Focus();
            }
            catch (System.Exception ex)
            {
                // If the folder deletion throws, for example because a file is in use, the error
                // is shown and the node stays in the tree, since removal comes after the deletion.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Copies the node's name, description, BMK and VorBmk into an EditItemData, shows the
        /// editor modally and writes the values back without checking how the dialog was closed; if
        /// the editor leaves the data unchanged, the node keeps its values.
        /// </summary>
        private void EditNodeDetails(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            EditItemData oCommon = new EditItemData();
            oCommon.Name = treeNode.NameItem;
            oCommon.Beschreibung = treeNode.BeschreibungItem;
            oCommon.BMK = treeNode.BmkItem;
            oCommon.setVorBmk(treeNode.VorBmkItem);

            EditItemWindow oEditWindow1 = new EditItemWindow(ref oCommon);
            oEditWindow1.ShowDialog();

            treeNode.NameItem = oCommon.Name;
            treeNode.BeschreibungItem = oCommon.Beschreibung;
            // The hint text is overwritten with the description, not edited separately.
            treeNode.HinweisItem = oCommon.Beschreibung;
            treeNode.BmkItem = oCommon.BMK;
            treeNode.VorBmkItem = oCommon.getVorBmk();

            //Damit man sofort erkennt das eine aenderung vollzogen wurde.
            ShowTreeView();
        }
        /// <summary>
        /// Same round trip as EditNodeDetails but through ItemEditorWindow2, carrying AnlageGewerk
        /// instead of VorBmk; the parent is refreshed, and when Parent is not a DocumentTreeItem,
        /// RefreshItem gets null and redraws the whole tree.
        /// </summary>
        private void EditTradeDetails(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            EditItemData oCommon = new EditItemData();
            oCommon.Name = treeNode.NameItem;
            oCommon.Beschreibung = treeNode.BeschreibungItem;
            oCommon.BMK = treeNode.BmkItem;
            oCommon.setAnlageGewerk(treeNode.AnlageGewerk);

            ItemEditorWindow2 oEditWindow = new ItemEditorWindow2(ref oCommon);
            oEditWindow.ShowDialog();

            treeNode.NameItem = oCommon.Name;
            treeNode.BeschreibungItem = oCommon.Beschreibung;
            treeNode.HinweisItem = oCommon.Beschreibung;
            treeNode.BmkItem = oCommon.BMK;
            treeNode.AnlageGewerk = oCommon.getAnlageGewerk();

            //Damit man sofort erkennt das eine aenderung vollzogen wurde.
            RefreshItem(treeNode.Parent as DocumentTreeItem);
        }
        #endregion
        #region Informationen
        /// <summary>
        /// Copies each Isp inspection field of the selected node into an InspectionForm, edits it
        /// in EntryEditorWindow and copies every field back.
        /// </summary>
        private void EditInspection(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;

            InspectionForm infoDialog = new InspectionForm();

            //Public Set-Get-Eigenschaften
            infoDialog.IspÄnderung1 = treeNode.IspÄnderung1;
            infoDialog.IspÄnderungDatum1 = treeNode.IspÄnderungDatum1;
            infoDialog.IspÄnderungName1 = treeNode.IspÄnderungName1;
            infoDialog.IspÄnderung2 = treeNode.IspÄnderung2;
            infoDialog.IspÄnderungDatum2 = treeNode.IspÄnderungDatum2;
            infoDialog.IspÄnderungName2 = treeNode.IspÄnderungName2;
            infoDialog.IspÄnderung3 = treeNode.IspÄnderung3;
            infoDialog.IspÄnderungDatum3 = treeNode.IspÄnderungDatum3;
            infoDialog.IspÄnderungName3 = treeNode.IspÄnderungName3;
            infoDialog.IspErstellerDatum = treeNode.IspErstellerDatum;
            infoDialog.IspErsteller = treeNode.IspErsteller;
            infoDialog.IspGeprüftDatum = treeNode.IspGeprüftDatum;
            infoDialog.IspGeprüft = treeNode.IspGeprüft;
            infoDialog.IspErstellerFirma = treeNode.IspErstellerFirma;
            infoDialog.IspKunde = treeNode.IspKunde;
            infoDialog.IspProjekt = treeNode.IspProjekt;
            infoDialog.IspKommission = treeNode.IspKommission;
            infoDialog.IspZeichnungsnummer = treeNode.IspZeichnungsnummer;
            infoDialog.IspHinweis = treeNode.IspHinweis;

            EntryEditorWindow infoWindow = new EntryEditorWindow(ref infoDialog);
            // Modal: the copy-back below starts only after the window closes, and runs whatever
            // way it was closed.
            infoWindow.ShowDialog();
            #region End

            //Public Set-Get-Eigenschaften
            treeNode.IspÄnderung1 = infoDialog.IspÄnderung1;
            treeNode.IspÄnderungDatum1 = infoDialog.IspÄnderungDatum1;
            treeNode.IspÄnderungName1 = infoDialog.IspÄnderungName1;
            treeNode.IspÄnderung2 = infoDialog.IspÄnderung2;
            treeNode.IspÄnderungDatum2 = infoDialog.IspÄnderungDatum2;
            treeNode.IspÄnderungName2 = infoDialog.IspÄnderungName2;
            treeNode.IspÄnderung3 = infoDialog.IspÄnderung3;
            treeNode.IspÄnderungDatum3 = infoDialog.IspÄnderungDatum3;
            treeNode.IspÄnderungName3 = infoDialog.IspÄnderungName3;
            treeNode.IspErstellerDatum = infoDialog.IspErstellerDatum;
            treeNode.IspErsteller = infoDialog.IspErsteller;
            treeNode.IspGeprüftDatum = infoDialog.IspGeprüftDatum;
            treeNode.IspGeprüft = infoDialog.IspGeprüft;
            treeNode.IspErstellerFirma = infoDialog.IspErstellerFirma;
            treeNode.IspKunde = infoDialog.IspKunde;
            treeNode.IspProjekt = infoDialog.IspProjekt;
            treeNode.IspKommission = infoDialog.IspKommission;
            treeNode.IspZeichnungsnummer = infoDialog.IspZeichnungsnummer;
            treeNode.IspHinweis = infoDialog.IspHinweis;

            //Damit man sofort erkennt das eine aenderung vollzogen wurde.
            ShowTreeView();
            #endregion
        }
        #endregion
        #region Neuen Knoten {Anlagen-Knoten} anlegen
        /// <summary>
        /// First adds the standard info header to a node that has no children yet, whatever its
        /// type; then, only when the selected node is a CommonTreeItem, creates a new AnlagenKnoten
        /// child from the editor's values.
        /// </summary>
        private void AddNode(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            // Created up front but added to the tree only in the CommonTreeItem branch.
            DocumentTreeItem treeNode1 = new DocumentTreeItem();
            if (treeNode.Items.Count == 0)
            {
                addCommonTreeItemInfoStandar(treeNode);
            }

            #region Anlagen-Knoten
            if (treeNode.FunktionItem == "CommonTreeItem")
            {
                // The editor opens with empty values, and whatever it leaves, empty names
                // included, becomes the new node's data.
                EditItemData oCommon = new EditItemData();
                oCommon.Name = "";
                oCommon.Beschreibung = "";
                oCommon.BMK = "";
                oCommon.setHinweis("");
                oCommon.setAnlageGewerk("");

                EntryEditWindow oEditWindow1 = new EntryEditWindow(ref oCommon);
                oEditWindow1.ShowDialog();

                treeNode1.NameItem = oCommon.Name;
                treeNode1.BeschreibungItem = oCommon.Beschreibung;
                treeNode1.HinweisItem = oCommon.Beschreibung;
                treeNode1.FunktionItem = "AnlagenKnoten";
                // The new Guid keys the node's diagram for LoadDiagram and names its folder for
                // ZIP export and deletion.
                treeNode1.GuidItem = Guid.NewGuid();
                treeNode1.BmkItem = oCommon.BMK;
                treeNode1.AnlageGewerk = oCommon.getAnlageGewerk();
                treeNode1.ImgItem = "Ordner";

                // The new node goes to the end of the children; RefreshItem expands the parent and
                // saves the tree.
                treeNode.Items.Add(treeNode1);
                RefreshItem(treeNode);
            }
            #endregion
        }


        /// <summary>
        /// Adds the standard info header to the node: one CommonTreeItem page with a fresh Guid,
        /// described like the node. The PDF export bookmarks it as "Projektinformationskopf".
        /// </summary>
        public void addCommonTreeItemInfoStandar(DocumentTreeItem treeNode)
        {
            DocumentTreeItem infoNode = new DocumentTreeItem();
            infoNode.NameItem = "Projektinformationskopf";
            infoNode.BeschreibungItem = treeNode.BeschreibungItem;
            infoNode.HinweisItem = treeNode.BeschreibungItem;
            infoNode.FunktionItem = "CommonTreeItem";
            // The fresh Guid keys this header's diagram when the export loads it as a page.
            infoNode.GuidItem = Guid.NewGuid();
            infoNode.BmkItem = treeNode.BmkItem;
            infoNode.ImgItem = "Images/page_word.png";
            treeNode.Items.Add(infoNode);
        }

        #endregion
        #region Bearbeitung der Anlage {Sortieren, Reihenfolge}
        /// <summary>
        /// Splits the children into a pinned group (AnlagenKomponente, AnlagenApparat,
        /// Ispinformationskopf), which keeps its order and comes first, and the rest, which is
        /// ordered by SortItems and follows; the CommonTreeItem header is not pinned and is ordered
        /// among the rest by its name.
        /// </summary>
        private void SortChildren(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            // A node without children first gets the info header, which then is the only child to
            // sort.
            if (treeNode.Items.Count == 0)
            {
                addCommonTreeItemInfoStandar(treeNode);
            }
            int j;
            DocumentTreeItem nodeTemp;
            //Trennen von Infoköpfen, AnlagenApparat Signale von der restlichen Anlage und Guid
            List<DocumentTreeItem> allNodesInfoKopfAnlagenApparat = new List<DocumentTreeItem>();
            List<DocumentTreeItem> allNodes = new List<DocumentTreeItem>();
            for (j = 0; j < treeNode.Items.Count; j++)
            {
                nodeTemp = treeNode.Items[j] as DocumentTreeItem;
                if (nodeTemp.FunktionItem == "AnlagenKomponente" || nodeTemp.FunktionItem == "AnlagenApparat" || nodeTemp.FunktionItem == "Ispinformationskopf")
                {
                    allNodesInfoKopfAnlagenApparat.Add(treeNode.Items[j] as DocumentTreeItem);
                }
                else
                {
                    allNodes.Add(treeNode.Items[j] as DocumentTreeItem);
                }
            }
            // Items is emptied before rebuilding, so every child is added back exactly once from
            // the two lists.
            treeNode.Items.Clear();
            allNodes = this.SortItems(allNodes);
            //Einsetzten der Anlage-Apparate an die erste Stelle beim Sortieren
            foreach (DocumentTreeItem item in allNodesInfoKopfAnlagenApparat)
            {
                treeNode.Items.Add(item);
            }
            //Einsetzten der restlichen Anlage
            foreach (DocumentTreeItem item in allNodes)
            {
                treeNode.Items.Add(item);
            }
            RefreshItem(treeNode);
        }

        /// <summary>
        /// Same split as SortChildren, but the non-pinned children are ordered by the user in
        /// ItemOrderWindow, which gets the list by ref; the list as the dialog leaves it is added
        /// after the pinned group, and each of these items has its hint reset to its description.
        /// </summary>
        private void ReorderChildren(object sender, RoutedEventArgs e)
        {
            DocumentTreeItem treeNode = this.ItemTree.SelectedItem as DocumentTreeItem;
            int j;
            DocumentTreeItem nodeTemp;
            List<DocumentTreeItem> allNodesInfoKopfAnlagenApparat = new List<DocumentTreeItem>();
            List<DocumentTreeItem> allNodes = new List<DocumentTreeItem>();
            for (j = 0; j < treeNode.Items.Count; j++)
            {
                nodeTemp = treeNode.Items[j] as DocumentTreeItem;
                if (nodeTemp.FunktionItem == "AnlagenKomponente" || nodeTemp.FunktionItem == "AnlagenApparat" || nodeTemp.FunktionItem == "Ispinformationskopf")
                {
                    allNodesInfoKopfAnlagenApparat.Add(treeNode.Items[j] as DocumentTreeItem);
                }
                else
                {
                    allNodes.Add(treeNode.Items[j] as DocumentTreeItem);
                }
            }
            // Children are removed before the dialog opens and re-added only after it closes.
            treeNode.Items.Clear();
            ItemOrderWindow oItemOrderWindow = new ItemOrderWindow(ref allNodes);
            oItemOrderWindow.ShowDialog();
            //Einsetzten der Anlage-Apparate an die erste Stelle
            foreach (DocumentTreeItem item in allNodesInfoKopfAnlagenApparat)
            {
                treeNode.Items.Add(item);
            }
            //Einsetzten der restlichen Anlage
            foreach (DocumentTreeItem item in allNodes)
            {
                item.HinweisItem = item.BeschreibungItem;
                treeNode.Items.Add(item);
            }
            RefreshItem(treeNode);
        }

        /// <summary>
        /// Orders tree items by their name; number runs compare as numbers, so "10" sorts after
        /// "9". OrderBy is stable, so equal names keep their order.
        /// </summary>
        public List<DocumentTreeItem> SortItems(List<DocumentTreeItem> items)
        {
            // The name converter is created on first use and stored in DelegateCache.ToNameObject,
            // so later calls reuse the same delegate.
            Func<string, object> converter = DelegateCache.ToNameObject ?? (DelegateCache.ToNameObject = DelegateCache.Instance.ConvertName);
            // Regex.Split with a capturing group keeps the digit runs as elements, so "Pumpe12a"
            // splits into "Pumpe", "12", "a"; a null name is treated as empty, and the converted
            // parts are compared element by element with SequenceComparer.
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(items,
                item => System.Linq.Enumerable.Select(System.Text.RegularExpressions.Regex.Split(item.NameItem ?? string.Empty, "([0-9]+)"), converter),
                new SequenceComparer<object>()));
        }

        /// <summary>
        /// Redraws a node after its children or texts changed, so the change shows at once and
        /// the node stays open, then saves the whole tree to the project file. Without a node the
        /// whole tree is redrawn.
        /// </summary>
        public void RefreshItem(DocumentTreeItem item)
        {
            if (item == null)
            {
                ShowTreeView();
                return;
            }
            // Items.Refresh rebuilds the node's child view, and IsExpanded keeps the changed
            // children visible.
            item.Items.Refresh();
            item.IsExpanded = true;
            SaveTree();
        }

        /// <summary>Redraws the whole tree and saves it to the project file.</summary>
        public void ShowTreeView()
        {
            // Refreshing the tree's Items redraws every level; SaveTree then writes the tree
            // whatever the change was.
            this.ItemTree.Items.Refresh();
            SaveTree();
        }
        #endregion
    }
}
