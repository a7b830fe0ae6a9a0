/*
 * Exports the documentation items under the selected tree node into one multi-page file, and
 * deletes those items together with their stored PDFs. Export renders each "Kategorie" diagram
 * found under an "Anlage" or "Vertrag" child onto the shared Canvas. Each rendered Canvas is
 * written as a landscape page into an XPS package held in memory. Spire.PDF then converts that
 * package and saves it. Both operations reset the Canvas and SearchText and set the wait cursor,
 * so neither should run while the other is in progress.
 */
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using Rhetos.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Printing;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents.Serialization;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Xceed.Wpf.Toolkit;
using Spire.Pdf; // Spire.PDF.dll

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Menu or button handler; all export logic is in ExportSelected so it can also be called
        /// without a UI event.
        /// </summary>
        private void OnStepEClicked(object sender, RoutedEventArgs e)
        {
            ExportSelected();
        }

        /// <summary>
        /// Pages follow tree order: children of the selected item, then their "Kategorie" children.
        /// Children that are neither "Anlage" nor "Vertrag", and deeper levels, produce no pages.
        /// </summary>
        public void ExportSelected()
        {
            // If nothing, or a non-DocumentTreeItem, is selected, until is null. The first
            // dereference below then throws, and the catch shows that error.
            DocumentTreeItem until = ItemTree.SelectedItem as DocumentTreeItem;
            // Invoking at Background priority on the current dispatcher lets queued
            // higher-priority work run before the reset.
            Dispatcher.CurrentDispatcher.Invoke(delegate { Canvas.ResetDiagram(); }, DispatcherPriority.Background);
            try
            {
                CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog();
                ((CommonFileDialog)commonSaveFileDialog).Title = "Speicherort der Gesamtdokumentation auswählen";
                ((CommonFileDialog)commonSaveFileDialog).InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                ((CommonFileDialog)commonSaveFileDialog).AddToMostRecentlyUsedList = false;
                ((CommonFileDialog)commonSaveFileDialog).DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                ((CommonFileDialog)commonSaveFileDialog).EnsureFileExists = false;
                ((CommonFileDialog)commonSaveFileDialog).EnsurePathExists = true;
                ((CommonFileDialog)commonSaveFileDialog).EnsureReadOnly = false;
                ((CommonFileDialog)commonSaveFileDialog).EnsureValidNames = true;
                ((CommonFileDialog)commonSaveFileDialog).ShowPlacesList = true;
                ((CommonFileDialog)commonSaveFileDialog).DefaultExtension = "pdf";
                ((CommonFileDialog)commonSaveFileDialog).DefaultFileName = until.NameItem + ".pdf";
                commonSaveFileDialog.AlwaysAppendDefaultExtension = false;
                ((System.Collections.ObjectModel.Collection<CommonFileDialogFilter>)((CommonFileDialog)commonSaveFileDialog).Filters).Add(new CommonFileDialogFilter("PDF-Datei", "*.pdf"));
                ((System.Collections.ObjectModel.Collection<CommonFileDialogFilter>)((CommonFileDialog)commonSaveFileDialog).Filters).Add(new CommonFileDialogFilter("TIF-Datei", "*.tiff;*.tif"));
                ((System.Collections.ObjectModel.Collection<CommonFileDialogFilter>)((CommonFileDialog)commonSaveFileDialog).Filters).Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));
                // Cancelling the dialog skips the export; the cleanup after the try block still
                // runs.
                if (((CommonFileDialog)commonSaveFileDialog).ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The wait cursor is set only once a path was chosen. It is cleared
                    // unconditionally at the end of the method.
                    Mouse.OverrideCursor = Cursors.Wait;
                    Canvas.ResetDiagram();
                    SearchText = string.Empty;
                    // The chosen name is cut back to its base name and given the extension of the
                    // selected filter. For example, "Desktop\Plan.v2.pdf" becomes "Plan.v2", then
                    // "Plan.v2.pdf". A name without a dot makes LastIndexOf return -1, so
                    // Substring throws and the catch reports it.
                    String fileName = new FileInfo(((CommonFileDialog)commonSaveFileDialog).FileName).Name;
                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));

                    // SelectedFileTypeIndex is 1-based and follows the order the filters were
                    // added above. Index 3 is the "Alle Dateien" filter.
                    int i = ((CommonFileDialog)commonSaveFileDialog).SelectedFileTypeIndex;
                    switch (i)
                    {
                        case 1:
                            {
                                fileName = fileName + ".pdf";
                                break;
                            }

                        case 2:
                            {
                                fileName = fileName + ".tiff";
                                break;
                            }

                        case 3:
                            {
                                fileName = fileName + ".tif";
                                break;
                            }

                        // Any index other than 1 to 3 falls back to PDF, matching the save switch
                        // further down.
                        default:
                            {
                                fileName = fileName + ".pdf";
                                break;
                            }
                    }

                    // The extension-corrected name is rejoined with the directory the dialog
                    // returned.
                    fileName = Path.GetDirectoryName(((CommonFileDialog)commonSaveFileDialog).FileName) + @"\" + fileName;
                    // An existing file at the final path is removed before any rendering starts.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    Console.WriteLine(fileName);
                    // The XPS package lives only in this MemoryStream. No intermediate XPS file is
                    // written to disk.
                    MemoryStream memoryStream = new MemoryStream();
                    Package package = Package.Open(memoryStream, FileMode.Create);
                    XpsDocument xpsDocument = new XpsDocument(package);
                    // The visuals collator appends one fixed page per Write call between
                    // BeginBatchWrite and EndBatchWrite.
                    SerializerWriterCollator serializerWriterCollator = XpsDocument.CreateXpsDocumentWriter(xpsDocument).CreateVisualsCollator();
                    serializerWriterCollator.BeginBatchWrite();

                    // The same landscape ticket is passed with every page, so all pages are
                    // landscape.
                    PrintTicket ticket = new PrintTicket()
                    {
                        PageOrientation = PageOrientation.Landscape
                    };

                    foreach (DocumentTreeItem item in until.Items)
                    {
                        if (item.FunktionItem == "Anlage")
                        {
                            foreach (DocumentTreeItem item2 in item.Items)
                            {
                                if (item2.FunktionItem == "Kategorie")
                                {
                                    // The session values come from the selected item and its
                                    // current "Anlage" child. They are set again for each
                                    // category, right before that category's diagram is loaded
                                    // onto the Canvas.
                                    AppSession.Instance().SetVorBmk(until.VorBmkItem);
                                    AppSession.Instance().SetBmk(until.BmkItem);
                                    AppSession.Instance().SetAnlageGewerk(item.AnlageGewerk);
                                    AppSession.Instance().SetAnlageBmk(item.BmkItem);
                                    // The Canvas is cleared before each load so no element from
                                    // the previous category ends up on the next page.
                                    Canvas.ResetDiagram();
                                    Canvas.LoadDiagram(item2.GuidItem.ToString(), item2, item, until);
                                    // The Background-priority Invoke lets queued layout and render
                                    // work for the loaded diagram run first. RefreshLayout
                                    // therefore completes before the Canvas is serialized as a
                                    // page.
                                    Dispatcher.CurrentDispatcher.Invoke(delegate { Canvas.RefreshLayout(); }, DispatcherPriority.Background);
                                    serializerWriterCollator.Write(Canvas, ticket);
                                }
                            }
                        }

                        // "Vertrag" categories follow the same steps as "Anlage" ones. The only
                        // difference is that RefreshContractLayout is used instead of
                        // RefreshLayout.
                        if (item.FunktionItem == "Vertrag")
                        {
                            foreach (DocumentTreeItem item3 in item.Items)
                            {
                                if (item3.FunktionItem == "Kategorie")
                                {
                                    AppSession.Instance().SetVorBmk(until.VorBmkItem);
                                    AppSession.Instance().SetBmk(until.BmkItem);
                                    AppSession.Instance().SetAnlageGewerk(item.AnlageGewerk);
                                    AppSession.Instance().SetAnlageBmk(item.BmkItem);
                                    Canvas.ResetDiagram();
                                    Canvas.LoadDiagram(item3.GuidItem.ToString(), item3, item, until);
                                    Dispatcher.CurrentDispatcher.Invoke(delegate { Canvas.RefreshContractLayout(); }, DispatcherPriority.Background);
                                    serializerWriterCollator.Write(Canvas, ticket);
                                }
                            }
                        }
                    }

                    // The batch must be ended and the XPS document and package closed in this
                    // order. That flushes all pages into memoryStream before Spire reads it.
                    serializerWriterCollator.EndBatchWrite();
                    xpsDocument.Close();
                    package.Close();

                    // Spire.PDF reads the finished in-memory XPS package.
                    PdfDocument pdfDocument = new PdfDocument();
                    pdfDocument.LoadFromXPS(memoryStream);

                    // The filter index is read again so the output format follows the same choice
                    // that set the extension.
                    i = ((CommonFileDialog)commonSaveFileDialog).SelectedFileTypeIndex;
                    switch (i)
                    {
                        case 1:
                            {
                                pdfDocument.SaveToFile(fileName, FileFormat.PDF);
                                break;
                            }

                        case 2:
                            {
                                pdfDocument.SaveToFile(fileName, FileFormat.PCL);
                                break;
                            }

                        case 3:
                            {
                                pdfDocument.SaveToFile(fileName, FileFormat.SVG);
                                break;
                            }

                        default:
                            {
                                pdfDocument.SaveToFile(fileName, FileFormat.PDF);
                                break;
                            }
                    }

                    // The saved path is added to the session's recent-file list with the current
                    // time as its timestamp.
                    List<RecentFileEntry> until1 = AppSession.Instance().GetRecentFiles();
                    RecentFile item1 = new RecentFile
                    {
                        Pfad = fileName
                    };
                    item1.SetTimestamp(DateTime.Now);
                    until1.Add(item1);
                    GC.Collect();
                }

            }
            catch (Exception exception)
            {
                // The stack trace is shown as the message text and the exception message as the
                // caption. The exception is not rethrown, so the cleanup below always runs.
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Clears the last rendered diagram and the search text, and restores the normal
            // cursor, whether the export succeeded, failed or was cancelled.
            Canvas.ResetDiagram();
            SearchText = string.Empty;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Menu handler; the removal logic is in DeleteSelected.
        /// </summary>
        private void OnTreeMenu5Click(object sender, RoutedEventArgs e)
        {
            DeleteSelected();
        }

        /// <summary>
        /// Removes every "Kategorie" grandchild under the selected item's "Anlage" and "Vertrag"
        /// children. The PDF stored for each one is deleted as well.
        /// </summary>
        public void DeleteSelected()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SearchText = string.Empty;
            Canvas.ResetDiagram();
            try
            {
                // With no DocumentTreeItem selected, tag2 is null. The foreach then throws, and
                // the error is shown by the catch.
                DocumentTreeItem tag2 = ItemTree.SelectedItem as DocumentTreeItem;
                foreach (DocumentTreeItem item in tag2.Items)
                {
                    if (item.FunktionItem == "Anlage")
                    {
                        // Iterating from the last index down keeps the unvisited indexes valid
                        // when an item is removed. With three children, index 2 goes first and
                        // indexes 0 and 1 stay in place.
                        for (int i = item.Items.Count - 1; i >= 0; i--)
                        {
                            DocumentTreeItem child = new DocumentTreeItem();
                            child = (item.Items[i] as DocumentTreeItem);
                            if (child.FunktionItem == "Kategorie")
                            {
                                // The stored PDF path is DocumentFolder\<selected item
                                // Guid>\<category Guid>.pdf. A missing file is skipped, and the
                                // tree entry is removed anyway.
                                if (File.Exists(AppSession.Instance().GetDocumentFolder() + @"\" + tag2.GuidItem + @"\" + child.GuidItem + ".pdf"))
                                {
                                    File.Delete(AppSession.Instance().GetDocumentFolder() + @"\" + tag2.GuidItem + @"\" + child.GuidItem + ".pdf");
                                }
                                item.Items.Remove(item.Items[i]);
                            }
                        }
                    }

                    // Same removal for "Vertrag" categories, using the same folder layout.
                    if (item.FunktionItem == "Vertrag")
                    {
                        for (int j = item.Items.Count - 1; j >= 0; j--)
                        {
                            DocumentTreeItem child2 = new DocumentTreeItem();
                            child2 = (item.Items[j] as DocumentTreeItem);
                            if (child2.FunktionItem == "Kategorie")
                            {
                                if (File.Exists(AppSession.Instance().GetDocumentFolder() + @"\" + tag2.GuidItem + @"\" + child2.GuidItem + ".pdf"))
                                {
                                    File.Delete(AppSession.Instance().GetDocumentFolder() + @"\" + tag2.GuidItem + @"\" + child2.GuidItem + ".pdf");
                                }
                                item.Items.Remove(item.Items[j]);
                            }
                        }
                    }
                }

                // Focus goes back to the tree, and the selected item is refreshed so the removed
                // categories disappear from view.
                ItemTree.Focus();
                RefreshItem(tag2);
            }
            catch (Exception exception)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Runs after both success and a caught exception, so the wait cursor is always
            // cleared.
            GC.Collect();
            Mouse.OverrideCursor = null;
        }

    }

}
