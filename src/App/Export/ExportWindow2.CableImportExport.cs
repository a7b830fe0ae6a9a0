/*
 * Handles three actions on the item selected in ItemTree: two save-as exports that differ only in
 * dialog title and suggested name, and an import that reads cable rows from a workbook into the
 * item's JSON data file. The exports derive the file extension from the dialog's filter index,
 * pass the path and that index to WriteExcelFile, and add a RecentFileEntry to the list from
 * AppEnvironment2. The import calls LoadCables on the item's data file and parses the "Kabelliste"
 * sheet into ExcelExport_Kabel objects. It then calls ResetDatabase and InsertItems on that file,
 * and on failure refills it from cableRows instead. The handlers set the wait cursor only after
 * their dialog returns Ok and clear it at their end.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using OfficeOpenXml;
using Rhetos.Utilities;
using MahApps.Metro.Controls;

using Microsoft.WindowsAPICodePack.Dialogs;

using System;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Input;

using System.Windows.Controls;

using System.Collections.Generic;
using System.IO;
using Xceed.Wpf.Toolkit;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// Click handler that saves the selected tree item as a project file. It returns silently
        /// when nothing is selected; that return happens before the cursor is changed, so skipping
        /// the reset at the end leaves nothing to undo.
        /// </summary>
        private void ExportSelectedItem2(object sender, RoutedEventArgs e)
        {
            try
            {
                var treeView = ItemTree;
                var selectedItem = treeView.SelectedItem as DocumentTreeItem;
                if (selectedItem == null)
                    return;
                // The default extension ".ang" and the suggested name "<NameItem> - Projektdatei"
                // only prefill the dialog; the extension actually written is decided from the
                // filter index below.
                var commonSaveFileDialog = new CommonSaveFileDialog
                {
                    Title = "Projektdatei exportieren",
                    InitialDirectory = "C:\\Users",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = "C:\\Users",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = ".ang",
                    DefaultFileName = selectedItem.NameItem + " - Projektdatei",
                    AlwaysAppendDefaultExtension = false
                };

                // Filter order matters. SelectedFileTypeIndex counts from 1, so the first filter
                // (*.ang) is 1 and the second (*.json) is 2, which matches the switch below.
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.ang"));
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.json"));
                if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // Rebuilds the path from the bare file name plus a forced extension. For
                    // "C:\Docs\Plan.v2.ang" saved with the *.json filter, "Plan.v2.ang" is cut at
                    // its last dot to "Plan.v2", becomes "Plan.v2.json" and is rejoined with
                    // "C:\Docs". A name with no dot makes LastIndexOf return -1, so Substring
                    // throws and the catch reports it.
                    string text = new FileInfo(commonSaveFileDialog.FileName).Name;
                    text = text.Substring(0, text.LastIndexOf("."));
                    // Any index other than 1 or 2 falls back to ".ang", the same as the first
                    // filter.
                    switch (commonSaveFileDialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            text += ".ang";
                            break;
                        case 2:
                            text += ".json";
                            break;
                        default:
                            text += ".ang";
                            break;
                    }

                    text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + "\\" + text;
                    // The filter index is passed on as well, so WriteExcelFile receives both the
                    // final path and the format choice.
                    WriteExcelFile(selectedItem, text, commonSaveFileDialog.SelectedFileTypeIndex);

                    // The entry is added to the list instance returned by AppEnvironment2. Nothing
                    // here checks for an existing entry with the same path, so exporting twice to
                    // one file adds two entries.
                    List<RecentFileEntry> recentFiles = AppEnvironment2.GetInstance().GetRecentFiles();
                    RecentFileEntry recentFile = new RecentFileEntry();
                    recentFile.Pfad = text;
                    recentFile.SetLastOpened(DateTime.Now);

                    recentFiles.Add(recentFile);
                }
            }
            catch (Exception ex)
            {
                // The stack trace becomes the message body and the exception message the caption;
                // after the box closes, execution continues to the cursor reset.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Click handler that rebuilds the cable data of the selected item from rows read from a
        /// workbook. The null check sits outside the try because the catch needs selectedItem to
        /// build the data file path.
        /// </summary>
        private void ImportCablesFromExcel(object sender, RoutedEventArgs e)
        {
            var selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
            if (selectedItem == null)
                return;
            try
            {
                var commonOpenFileDialog = new CommonOpenFileDialog();
                ((CommonFileDialog)commonOpenFileDialog).Title = "Exceldatei importieren...";
                commonOpenFileDialog.IsFolderPicker = false;
                ((CommonFileDialog)commonOpenFileDialog).InitialDirectory = "C:\\Users";
                ((CommonFileDialog)commonOpenFileDialog).AddToMostRecentlyUsedList = true;
                commonOpenFileDialog.AllowNonFileSystemItems = false;
                ((CommonFileDialog)commonOpenFileDialog).DefaultDirectory = "C:\\Users";
                ((CommonFileDialog)commonOpenFileDialog).EnsureFileExists = true;
                ((CommonFileDialog)commonOpenFileDialog).EnsurePathExists = true;
                ((CommonFileDialog)commonOpenFileDialog).EnsureReadOnly = false;
                ((CommonFileDialog)commonOpenFileDialog).EnsureValidNames = true;
                commonOpenFileDialog.Multiselect = false;
                ((CommonFileDialog)commonOpenFileDialog).ShowPlacesList = true;
                ((CommonFileDialog)commonOpenFileDialog).Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.ang"));
                ((CommonFileDialog)commonOpenFileDialog).Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.json"));
                // The filters offer *.ang and *.json, but whatever file is chosen is opened below
                // as an Excel package regardless of its extension.
                if (((CommonFileDialog)commonOpenFileDialog).ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // The item's data file is the data directory plus "\<GuidItem>.json". The same
                    // path is reset and refilled after the read, and again in the catch.
                    // LoadCables runs before anything is written to it.
                    LoadCables(AppEnvironment2.GetInstance().GetDataDirectory() + "\\" + selectedItem.GuidItem.ToString() + ".json");

                    var kabelListe = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();

                    using (var excelPackage = new ExcelPackage(new FileInfo(((CommonFileDialog)commonOpenFileDialog).FileName)))
                    {
                        // Rows are scanned downward from row 5 (xAchse), with ausgangsPointer as
                        // the offset; versuchsWiederholung counts consecutive rejected rows.
                        var ausgangsPointer = 0;
                        var xAchse = 5;
                        var versuchsWiederholung = 0;
                        // The scan ends after 10 rejected rows in a row, so gaps of up to nine
                        // unusable rows are skipped. Example: with valid rows 5 to 7 and nothing
                        // after, rows 8 to 17 are rejected and the loop stops holding three
                        // cables.
                        while (versuchsWiederholung < 10)
                        {
                            // The sheet is looked up by name on every pass. If the workbook lacks
                            // a usable "Kabelliste" sheet, the cell access throws and the catch
                            // block takes over.
                            var excelWorksheet = excelPackage.Workbook.Worksheets["Kabelliste"];
                            var strKabelseitenID = string.Empty;
                            var strKabelID = string.Empty;
                            var strVorzeichen = string.Empty;
                            var strZähler = string.Empty;
                            var strGruppe = string.Empty;
                            var strFunktion = string.Empty;
                            var strStartpunkt = string.Empty;
                            var strTyp = string.Empty;
                            var strQuerschnitt = string.Empty;
                            var strSpannung = string.Empty;
                            var strStrom = string.Empty;
                            var strLeistung = string.Empty;
                            var strLänge = string.Empty;
                            var strBemerkung = string.Empty;
                            var strSonstiges = string.Empty;
                            var strVerbraucher = string.Empty;
                            // Columns A to P map one to one onto the variables above. An empty
                            // cell (null Value) leaves its variable as an empty string instead of
                            // throwing on ToString.
                            if (excelWorksheet.Cells["A" + (xAchse + ausgangsPointer)].Value != null)
                                strKabelseitenID = excelWorksheet.Cells["A" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["B" + (xAchse + ausgangsPointer)].Value != null)
                                strKabelID = excelWorksheet.Cells["B" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["C" + (xAchse + ausgangsPointer)].Value != null)
                                strVorzeichen = excelWorksheet.Cells["C" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["D" + (xAchse + ausgangsPointer)].Value != null)
                                strZähler = excelWorksheet.Cells["D" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["E" + (xAchse + ausgangsPointer)].Value != null)
                                strGruppe = excelWorksheet.Cells["E" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["F" + (xAchse + ausgangsPointer)].Value != null)
                                strFunktion = excelWorksheet.Cells["F" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["G" + (xAchse + ausgangsPointer)].Value != null)
                                strStartpunkt = excelWorksheet.Cells["G" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["H" + (xAchse + ausgangsPointer)].Value != null)
                                strTyp = excelWorksheet.Cells["H" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["I" + (xAchse + ausgangsPointer)].Value != null)
                                strQuerschnitt = excelWorksheet.Cells["I" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["J" + (xAchse + ausgangsPointer)].Value != null)
                                strSpannung = excelWorksheet.Cells["J" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["K" + (xAchse + ausgangsPointer)].Value != null)
                                strStrom = excelWorksheet.Cells["K" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["L" + (xAchse + ausgangsPointer)].Value != null)
                                strLeistung = excelWorksheet.Cells["L" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["M" + (xAchse + ausgangsPointer)].Value != null)
                                strLänge = excelWorksheet.Cells["M" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["N" + (xAchse + ausgangsPointer)].Value != null)
                                strBemerkung = excelWorksheet.Cells["N" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["O" + (xAchse + ausgangsPointer)].Value != null)
                                strSonstiges = excelWorksheet.Cells["O" + (xAchse + ausgangsPointer)].Value.ToString();
                            if (excelWorksheet.Cells["P" + (xAchse + ausgangsPointer)].Value != null)
                                strVerbraucher = excelWorksheet.Cells["P" + (xAchse + ausgangsPointer)].Value.ToString();
                            // A row counts only when both column A and column B parse as GUIDs.
                            // This keeps header lines, blank rows and free text out of the list;
                            // the original strings are what get stored.
                            if (System.Guid.TryParse(strKabelseitenID, out var guid) && System.Guid.TryParse(strKabelID, out var guid2))
                            {
                                // Only columns A to P come from the sheet. Anlage,
                                // AnlageBeschreibung, Gewerk and the Betriebsmittel_ fields are
                                // set to empty strings, and Verbraucher is true only for the exact
                                // text "Ja" in column P, so "ja" or "JA" give false.
                                kabelListe.Add(new DiagramDesigner.Klassen.ExcelExport_Kabel()
                                {
                                    SeitenID = strKabelseitenID,
                                    KabelID = strKabelID,
                                    Vorzeichen = strVorzeichen,
                                    Zähler = strZähler,
                                    Gruppe = strGruppe,
                                    Funktion = strFunktion,
                                    StartPunkt = strStartpunkt,
                                    Typ = strTyp,
                                    Querschnitt = strQuerschnitt,
                                    Spannung = strSpannung,
                                    Strom = strStrom,
                                    Leistung = strLeistung,
                                    Länge = strLänge,
                                    Bemerkung = strBemerkung,
                                    Sonstiges = strSonstiges,
                                    Verbraucher = strVerbraucher == "Ja",
                                    Anlage = string.Empty,
                                    AnlageBeschreibung = string.Empty,
                                    Gewerk = string.Empty,
                                    Betriebsmittel_Vorzeichen = string.Empty,
                                    Betriebsmittel_Zähler = string.Empty,
                                    Betriebsmittel_Funktionstext = string.Empty,
                                    Betriebsmittel_Graviertext = string.Empty,
                                    Betriebsmittel_Montageort = string.Empty,
                                    Betriebsmittel_TechnischeAngabe = string.Empty,
                                });
                                // A valid row restarts the count of rejected rows, so the 10-row
                                // limit applies only to consecutive misses.
                                versuchsWiederholung = 0;
                            }
                            else
                                versuchsWiederholung++;

                            // The offset advances on every pass, valid or not, so each row is read
                            // exactly once.
                            ausgangsPointer++;
                        }
                    }

                    // ResetDatabase runs before InsertItems, and InsertItems receives only
                    // kabelListe; if no row was valid, that list is empty.
                    ResetDatabase(AppEnvironment2.GetInstance().GetDataDirectory() + "\\" + selectedItem.GuidItem.ToString() + ".json");
                    InsertItems(AppEnvironment2.GetInstance().GetDataDirectory() + "\\" + selectedItem.GuidItem.ToString() + ".json", kabelListe);
                    // Forces a full garbage collection after the workbook has been disposed by the
                    // using block.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // On a failure in the dialog, the read or the write, the error is shown. The data
                // file is then reset again and refilled from cableRows instead of the partly built
                // kabelListe.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                ResetDatabase(AppEnvironment2.GetInstance().GetDataDirectory() + "\\" + selectedItem.GuidItem.ToString() + ".json");
                InsertItems(AppEnvironment2.GetInstance().GetDataDirectory() + "\\" + selectedItem.GuidItem.ToString() + ".json", cableRows);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Click handler for the same save-as export as the project-file handler, differing only in
        /// the dialog title and the suggested name "&lt;NameItem&gt; - Dokumentationsdatei". It
        /// calls WriteExcelFile with the same kind of arguments.
        /// </summary>
        private void ExportSelectedItemToNewFile(object sender, RoutedEventArgs e)
        {
            try
            {
                var treeView = ItemTree;
                var selectedItem = treeView.SelectedItem as DocumentTreeItem;
                if (selectedItem == null)
                    return;
                var commonSaveFileDialog = new CommonSaveFileDialog
                {
                    Title = "Dokumentationsdatei exportieren",
                    InitialDirectory = "C:\\Users",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = "C:\\Users",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = ".ang",
                    DefaultFileName = selectedItem.NameItem + " - Dokumentationsdatei",
                    AlwaysAppendDefaultExtension = false
                };

                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.ang"));
                commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter("Anlagenschema", "*.json"));
                // Same extension handling as the other export: filter 1 or an unknown index forces
                // ".ang", filter 2 forces ".json", and the result is rejoined with the chosen
                // directory.
                if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    string text = new FileInfo(commonSaveFileDialog.FileName).Name;
                    text = text.Substring(0, text.LastIndexOf("."));
                    switch (commonSaveFileDialog.SelectedFileTypeIndex)
                    {
                        case 1:
                            text += ".ang";
                            break;
                        case 2:
                            text += ".json";
                            break;
                        default:
                            text += ".ang";
                            break;
                    }

                    text = Path.GetDirectoryName(commonSaveFileDialog.FileName) + "\\" + text;
                    WriteExcelFile(selectedItem, text, commonSaveFileDialog.SelectedFileTypeIndex);

                    // Adds the written path, stamped with the current time, to the recent-files
                    // list from AppEnvironment2, the same way the project export does; repeated
                    // exports to one path add repeated entries.
                    List<RecentFileEntry> recentFiles = AppEnvironment2.GetInstance().GetRecentFiles();
                    RecentFileEntry recentFile = new RecentFileEntry();
                    recentFile.Pfad = text;
                    recentFile.SetLastOpened(DateTime.Now);

                    recentFiles.Add(recentFile);
                }
            }
            catch (Exception ex)
            {
                // Error reporting matches the other handlers: stack trace as the text, message as
                // the caption, then the cursor is cleared.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Mouse.OverrideCursor = null;
        }
    }
}
