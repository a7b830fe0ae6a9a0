/*
 * Builds an Excel export of the class library from a copied template workbook, and handles the
 * window's tree drag starts, its Escape close and its bring-into-view requests. ExportToExcel asks
 * for a target path, copies a bundled template there, and fills the copy through EPPlus. It writes
 * project header fields to one sheet and one block of rows per class to another. The two drag
 * paths use a mouse-down handler to record a start point, a mouse-move handler that checks the
 * selected item and the system drag distance, and a start method that runs DragDrop.DoDragDrop.
 * Each path has its own busy and completed flags.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace App.Export
{
    public sealed partial class ExportWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Runs the whole export inside one try block, so a cancelled dialog, a missing template
        /// sheet or a failed copy all end at the same cursor reset and window reactivation at the
        /// bottom.
        /// </summary>
        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new CommonSaveFileDialog
                {
                    Title = "ISP-KLASSEN-BIB in Excel-Datei exportieren",
                    InitialDirectory = AppEnvironment2.Instance().GetProjectFolder() + "\\",
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = AppEnvironment2.Instance().GetProjectFolder() + "\\",
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = ".xlsx",
                    DefaultFileName = "ISP-KLASSEN-BIB",
                    AlwaysAppendDefaultExtension = false,
                };
                // SelectedFileTypeIndex is 1-based and follows the order of these Add calls, so
                // the switch statements below map 1 to .xlsx and 2 to .xlsm; reordering these
                // filters changes which template is copied.
                dialog.Filters.Add(new CommonFileDialogFilter("Excel-Arbeitsmappe (*.xlsx)", "*.xlsx"));
                dialog.Filters.Add(new CommonFileDialogFilter("Excel-Arbeitsmappe (*.xlsx)", "*.xlsm"));

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The wait cursor is cleared after the catch block, so it is reset even when
                    // the export throws.
                    Mouse.OverrideCursor = Cursors.Wait;
                    var fileInfo = new FileInfo(dialog.FileName);
                    var targetPath = fileInfo.Name;
                    // Strips the chosen extension so the one matching the selected filter can be
                    // appended, e.g. "Anlage.xlsx" picked with filter 2 becomes "Anlage" and then
                    // "Anlage.xlsm".
                    targetPath = targetPath.Substring(0, targetPath.LastIndexOf("."));
                    switch (dialog.SelectedFileTypeIndex)
                    {
                        case 1: targetPath = targetPath + ".xlsx"; break;
                        case 2: targetPath = targetPath + ".xlsm"; break;
                        default: targetPath = targetPath + ".xlsx"; break;
                    }
                    // The bare file name built above is joined back onto the directory the dialog
                    // returned.
                    targetPath = Path.GetDirectoryName(dialog.FileName) + "\\" + targetPath;
                    // File.Copy without an overwrite flag throws when the target exists, so an
                    // existing file is deleted first; this replaces the user's file without a
                    // further prompt.
                    if (File.Exists(targetPath)) { File.Delete(targetPath); }
                    switch (dialog.SelectedFileTypeIndex)
                    {
                        // The template's extension matches the chosen filter, so an .xlsm target
                        // receives the macro-enabled template. The default branch is the same as
                        // filter 1.
                        case 1: File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + @"AppfilesKonstruktion\Vorlagen\ISP-KLASSEN-BIB_6N5I_V_12.xlsx", targetPath); break;
                        case 2: File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + @"AppfilesKonstruktion\Vorlagen\ISP-KLASSEN-BIB_6N5I_V_12.xlsm", targetPath); break;
                        default: File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + @"AppfilesKonstruktion\Vorlagen\ISP-KLASSEN-BIB_6N5I_V_12.xlsx", targetPath); break;
                    }
                    // Every edit below goes to the freshly copied file, and Save at the end writes
                    // it back to targetPath. If anything throws before Save, the copied template
                    // stays on disk unfilled.
                    using (var xlPackage = new ExcelPackage(new FileInfo(targetPath)))
                    {
                        // For the .xlsm choice, an empty VBA project is created when the template
                        // does not already carry one.
                        if (xlPackage.Workbook.VbaProject == null && dialog.SelectedFileTypeIndex == 2) { xlPackage.Workbook.CreateVBAProject(); }
                        // The ISP-INFO sheet receives the header data from bmkSource at fixed cell
                        // addresses, so moving fields in the template requires changing these
                        // addresses too.
                        ExcelWorksheet worksheet = xlPackage.Workbook.Worksheets["ISP-INFO"];
                        worksheet.Cells["F10"].Value = bmkSource.IspErstellerFirma;
                        worksheet.Cells["E11"].Value = bmkSource.IspKunde;
                        worksheet.Cells["E12"].Value = bmkSource.IspProjekt;
                        worksheet.Cells["D13"].Value = bmkSource.IspHinweis;
                        worksheet.Cells["F15"].Value = bmkSource.IspKommission;
                        worksheet.Cells["F16"].Value = bmkSource.IspZeichnungsnummer;
                        worksheet.Cells["F19"].Value = bmkSource.IspErsteller;
                        worksheet.Cells["F20"].Value = bmkSource.IspErstellerDatum;
                        worksheet.Cells["D19"].Value = bmkSource.IspGeprüft;
                        worksheet.Cells["D20"].Value = bmkSource.IspGeprüftDatum;
                        worksheet.Cells["C23"].Value = bmkSource.IspÄnderung1;
                        worksheet.Cells["E23"].Value = bmkSource.IspÄnderungDatum1;
                        worksheet.Cells["F23"].Value = bmkSource.IspÄnderungName1;
                        worksheet.Cells["C24"].Value = bmkSource.IspÄnderung2;
                        worksheet.Cells["E24"].Value = bmkSource.IspÄnderungDatum2;
                        worksheet.Cells["F24"].Value = bmkSource.IspÄnderungName2;
                        worksheet.Cells["C25"].Value = bmkSource.IspÄnderung3;
                        worksheet.Cells["E25"].Value = bmkSource.IspÄnderungDatum3;
                        worksheet.Cells["F25"].Value = bmkSource.IspÄnderungName3;
                        worksheet.Cells["E29"].Value = bmkSource.NameItem;
                        worksheet.Cells["E31"].Value = bmkSource.BeschreibungItem;
                        worksheet.Cells["E33"].Value = bmkSource.BmkItem;
                        worksheet.Cells["E34"].Value = bmkSource.VorBmkItem;
                        ExcelWorksheet KlassenBlatt;
                        // If nothing is selected in ExportTree, or the selection is not a
                        // DeviceTreeItem, classRoot is null. The next line then throws, and the
                        // catch block reports it.
                        var classRoot = ExportTree.SelectedItem as DeviceTreeItem;
                        // TC_Art is used directly as the cell address here instead of an A1
                        // reference.
                        worksheet.Cells["TC_Art"].Value = classRoot.Art;
                        // Rows above 5 belong to the template's own header. Each class takes one
                        // header row followed by one row per data point. For example, two classes
                        // with 3 and 1 data points fill rows 5, 6–8, 9 and 10.
                        int row = 5;
                        KlassenBlatt = xlPackage.Workbook.Worksheets["ISP-Klassen-Bibliothek"];
                        foreach (DeviceTreeItem classItem in classRoot.Items)
                        {
                            Color headerColor = System.Drawing.ColorTranslator.FromHtml("#FFDBEAF0");
                            // The header row is shaded across columns A to IV, which is columns 1
                            // to 256, not just the written cells.
                            KlassenBlatt.Cells["A" + row.ToString() + ":IV" + row.ToString()].Style.Fill.PatternType = ExcelFillStyle.Solid;
                            KlassenBlatt.Cells["A" + row.ToString() + ":IV" + row.ToString()].Style.Fill.BackgroundColor.SetColor(headerColor);
                            KlassenBlatt.Cells["A" + row.ToString()].Value = classItem.Art;
                            // The data columns run from Q to BI in steps of two, 23 columns in
                            // all, the same set the data-point rows fill. On the class header row
                            // they are set to empty strings, so only column A shows the class
                            // name.
                            KlassenBlatt.Cells["Q" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["S" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["U" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["W" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["Y" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AA" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AC" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AE" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AG" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AI" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AK" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AM" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AO" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AQ" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AS" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AU" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AW" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["AY" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["BA" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["BC" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["BE" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["BG" + row.ToString()].Value = "";
                            KlassenBlatt.Cells["BI" + row.ToString()].Value = "";
                            // The row counter moves past the header before the class's data
                            // points, so the first point lands directly under its class.
                            row = row + 1;
                            // Only the direct children of each class are written; deeper levels of
                            // the tree are not visited.
                            foreach (DeviceTreeItem dataPoint in classItem.Items)
                            {
                                // Column A is blanked on data-point rows so that only header rows
                                // carry the class name.
                                KlassenBlatt.Cells["A" + row.ToString()].Value = "";
                                KlassenBlatt.Cells["Q" + row.ToString()].Value = dataPoint.IO;
                                KlassenBlatt.Cells["S" + row.ToString()].Value = (dataPoint.Gewerk == string.Empty ? string.Empty : dataPoint.Gewerk);
                                KlassenBlatt.Cells["U" + row.ToString()].Value = (dataPoint.AnlageBeschreibung == string.Empty ? string.Empty : dataPoint.AnlageBeschreibung);
                                KlassenBlatt.Cells["W" + row.ToString()].Value = (dataPoint.Anlage == string.Empty ? string.Empty : dataPoint.Anlage);
                                // Prefix and counter are joined into one cell, e.g. "M" and "3"
                                // give "M3".
                                KlassenBlatt.Cells["Y" + row.ToString()].Value = (dataPoint.Betriebsmittel_Vorzeichen + dataPoint.Betriebsmittel_Zähler);
                                KlassenBlatt.Cells["AA" + row.ToString()].Value = (dataPoint.Betriebsmittel_Funktionstext == string.Empty ? string.Empty : dataPoint.Betriebsmittel_Funktionstext);
                                KlassenBlatt.Cells["AC" + row.ToString()].Value = (dataPoint.Betriebsmittel_Graviertext == string.Empty ? string.Empty : dataPoint.Betriebsmittel_Graviertext);
                                KlassenBlatt.Cells["AE" + row.ToString()].Value = (dataPoint.Betriebsmittel_Montageort == string.Empty ? string.Empty : dataPoint.Betriebsmittel_Montageort);
                                KlassenBlatt.Cells["AG" + row.ToString()].Value = (dataPoint.Betriebsmittel_TechnischeAngabe == string.Empty ? string.Empty : dataPoint.Betriebsmittel_TechnischeAngabe);
                                // Column AI holds the text that bmkResolver renders from the
                                // source's VorBmkItem and BmkItem together with this data point's
                                // fields. The argument order must match RenderTokensFull's
                                // parameter list.
                                KlassenBlatt.Cells["AI" + row.ToString()].Value = bmkResolver.RenderTokensFull(bmkSource.VorBmkItem, bmkSource.BmkItem, dataPoint.Anlage, dataPoint.Gewerk,
                                    dataPoint.Betriebsmittel_Vorzeichen, dataPoint.Betriebsmittel_Zähler, dataPoint.Betriebsmittel_Funktionstext, dataPoint.Betriebsmittel_TechnischeAngabe,
                                    dataPoint.Betriebsmittel_Graviertext, dataPoint.Betriebsmittel_Montageort, dataPoint.Vorzeichen, dataPoint.Zähler, dataPoint.Kommunikation, dataPoint.Art,
                                    dataPoint.Typ, dataPoint.Funktion, dataPoint.FunktionKurz, dataPoint.Signal, dataPoint.Bemerkung, dataPoint.Sonstiges, dataPoint.ZF_1, dataPoint.ZF_2);
                                KlassenBlatt.Cells["AK" + row.ToString()].Value = (dataPoint.Vorzeichen == string.Empty ? string.Empty : dataPoint.Vorzeichen);
                                KlassenBlatt.Cells["AM" + row.ToString()].Value = (dataPoint.Zähler == string.Empty ? string.Empty : dataPoint.Zähler);
                                KlassenBlatt.Cells["AO" + row.ToString()].Value = (dataPoint.RelationID == string.Empty ? string.Empty : dataPoint.RelationID);
                                KlassenBlatt.Cells["AQ" + row.ToString()].Value = (dataPoint.Art == string.Empty ? string.Empty : dataPoint.Art);
                                KlassenBlatt.Cells["AS" + row.ToString()].Value = (dataPoint.Kommunikation == string.Empty ? string.Empty : dataPoint.Kommunikation);
                                KlassenBlatt.Cells["AU" + row.ToString()].Value = (dataPoint.Funktion == string.Empty ? string.Empty : dataPoint.Funktion);
                                KlassenBlatt.Cells["AW" + row.ToString()].Value = (dataPoint.FunktionKurz == string.Empty ? string.Empty : dataPoint.FunktionKurz);
                                KlassenBlatt.Cells["AY" + row.ToString()].Value = (dataPoint.Signal == string.Empty ? string.Empty : dataPoint.Signal);
                                KlassenBlatt.Cells["BA" + row.ToString()].Value = (dataPoint.Typ == string.Empty ? string.Empty : dataPoint.Typ);
                                KlassenBlatt.Cells["BC" + row.ToString()].Value = (dataPoint.Bemerkung == string.Empty ? string.Empty : dataPoint.Bemerkung);
                                KlassenBlatt.Cells["BE" + row.ToString()].Value = (dataPoint.Sonstiges == string.Empty ? string.Empty : dataPoint.Sonstiges);
                                KlassenBlatt.Cells["BG" + row.ToString()].Value = (dataPoint.ZF_1 == string.Empty ? string.Empty : dataPoint.ZF_1);
                                KlassenBlatt.Cells["BI" + row.ToString()].Value = (dataPoint.ZF_2 == string.Empty ? string.Empty : dataPoint.ZF_2);
                                row = row + 1;
                            }
                        }
                        // Save runs inside the using block, before the package is disposed;
                        // without it the copied template remains unchanged.
                        xlPackage.Save();
                    }
                    // The new entry is only appended to the list that GetRecentFiles returns,
                    // timestamped with the export time. No save of that list happens here.
                    List<RecentFileEntry> recentFiles = AppEnvironment2.Instance().GetRecentFiles();
                    var recentFile = new RecentFileEntry { Pfad = targetPath };
                    recentFile.SetTimestamp(DateTime.Now);
                    recentFiles.Add(recentFile);
                    // A full collection is forced once the package has been disposed.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // The stack trace becomes the message body and the exception message becomes the
                // caption.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs after success, cancel or failure alike, giving focus back to this window after
            // the dialog or message box.
            Activate();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// DragDrop.DoDragDrop blocks until the drop finishes or is cancelled, so isDragActive
        /// stays true for the whole drag. During that time StructureTreeMouseMove will not start
        /// another drag from a right-button move.
        /// </summary>
        private void StartStructureDrag(MouseEventArgs e)
        {
            isDragActive = true;
            var selectedItem = FunctionTree.SelectedItem;
            DataObject dragData = null;
            // The same "KlassenWurzel" format is used by both drag sources, so a drop target reads
            // either source through that one key.
            dragData = new DataObject("KlassenWurzel", selectedItem);
            if (dragData != null)
            {
                DragDropEffects effects = DragDropEffects.Move;
                // A left-button drag offers only Move; holding the right button offers all
                // effects.
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    effects = DragDropEffects.All;
                }
                DragDrop.DoDragDrop(FunctionTree, dragData, effects);
            }
            // isDropPending is set after every drag, whether it ended in a drop or a cancel, and
            // focus moves to ExportTree.
            isDropPending = true;
            ExportTree.Focus();
            isDragActive = false;
        }

        /// <summary>
        /// Mirrors StartStructureDrag for ComponentTree, using componentDragging as the busy flag
        /// and componentDragCompleted as the after-drag marker.
        /// </summary>
        private void StartComponentDrag(MouseEventArgs e)
        {
            componentDragging = true;
            var selectedItem = ComponentTree.SelectedItem;
            DataObject dragData = null;
            dragData = new DataObject("KlassenWurzel", selectedItem);
            if (dragData != null)
            {
                DragDropEffects effects = DragDropEffects.Move;
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    effects = DragDropEffects.All;
                }
                DragDrop.DoDragDrop(ComponentTree, dragData, effects);
            }
            componentDragCompleted = true;
            ExportTree.Focus();
            componentDragging = false;
        }

        private void RecordComponentMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The press position is relative to the window, the same reference
            // ComponentTreeMouseMove uses, so the two can be subtracted directly.
            ComponentDragStart = e.GetPosition(null);
        }

        private void ComponentTreeMouseMove(object sender, MouseEventArgs e)
        {
            var selectedItem = ComponentTree.SelectedItem as DeviceTreeItem;
            if (selectedItem == null)
            {
                return;
            }
            // A left-button move always qualifies. A right-button move qualifies only while no
            // component drag is running, which keeps the move events during DoDragDrop from
            // starting a nested drag.
            if (e.LeftButton == MouseButtonState.Pressed || (e.RightButton == MouseButtonState.Pressed && componentDragging == false))
            {
                // Only items whose FunktionItem is "Vergabe" or "Typ" can be dragged from the
                // component tree.
                if (selectedItem.FunktionItem == "Vergabe" || selectedItem.FunktionItem == "Typ")
                {
                    System.Windows.Point position = e.GetPosition(null);
                    // A drag starts only once the pointer has moved beyond the system minimum on
                    // either axis. For example, with a minimum of 4, a press at (100,100) and a
                    // move to (103,106) starts a drag because of the 6-pixel vertical distance.
                    if (Math.Abs(position.X - ComponentDragStart.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(position.Y - ComponentDragStart.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        StartComponentDrag(e);
                    }
                }
            }
        }

        private void RecordStructureMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stores the press point that StructureTreeMouseMove measures against.
            StructureDragStart = e.GetPosition(null);
        }

        private void StructureTreeMouseMove(object sender, MouseEventArgs e)
        {
            var selectedItem = FunctionTree.SelectedItem as DeviceTreeItem;
            if (selectedItem == null)
            {
                return;
            }
            if (e.LeftButton == MouseButtonState.Pressed || (e.RightButton == MouseButtonState.Pressed && isDragActive == false))
            {
                // Only items whose FunktionItem is "Klassen" can be dragged from the function
                // tree; the button and distance checks are the same as for the component tree.
                if (selectedItem.FunktionItem == "Klassen")
                {
                    System.Windows.Point position = e.GetPosition(null);
                    if (Math.Abs(position.X - StructureDragStart.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(position.Y - StructureDragStart.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        StartStructureDrag(e);
                    }
                }
            }
        }

        /// <summary>
        /// Escape saves the tree twice before closing: once to DEX_QM.xml under the data path
        /// through SaveTree, and once to the project folder under CurrentFileName through
        /// SaveTreeToXml. Close runs only after both calls return.
        /// </summary>
        private void HandleEscapeKey(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                SaveTree(AppEnvironment.GetCurrent().GetDataPath() + @"\Konstruktion_cs\DEX_QM.xml");
                SaveTreeToXml(AppEnvironment2.Instance().GetProjectFolder() + "\\" + CurrentFileName + ".xml");
                Mouse.OverrideCursor = null;
                Close();
            }
        }

        //Bring itemsbrowser back to start = no scroll from middle to topic - causes blanks
        private void SuppressBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Every bring-into-view request that reaches this handler is marked handled, whatever
            // element raised it.
            e.Handled = true;
        }
    }
}
