/*
 * Imports article rows from an Excel workbook the user picks into the article data kept for the
 * item selected in ItemTree. The click handler asks for one existing file and calls LoadArticles
 * on a per-item path. It then walks one named worksheet row by row from row 5, turning each row
 * whose first two read cells parse as GUIDs into an ExcelExport_Artikel, and stops after ten
 * rejected rows in a row. The same per-item path then goes to ExecuteSqlCommand and
 * SaveArticlesToDatabase with the collected list. On an exception the handler shows the error,
 * makes those two calls with articles2, and finally clears the wait cursor.
 */
using System;
using System.Collections.Generic;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Runs as a WPF routed-event handler on the UI thread, so the dialog, the workbook read
        /// and both database calls block the window until they finish. The wait cursor set after
        /// the dialog is the only sign of this.
        /// </summary>
        private void OnImportClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // num is the offset from the first data row and num2 is the first data row, so each
            // pass reads row num2 + num. Both get their values only once the workbook is open.
            int num;
            int num2;
            // Holds the worksheet, which is fetched again by name on every loop pass.
            OfficeOpenXml.ExcelWorksheet ExcelWorksheet;
            // Declared outside the try but created inside it; only the success path reads its
            // FileName.
            Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog;
            // as yields null when nothing is selected or the selection is not a DocumentTreeItem.
            // Both cases return before any dialog opens, so selectedItem is non-null for every
            // path built later, including those in the catch block.
            DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
            if (selectedItem == null)
            {
                return;
            }
            // Only receives Guid.TryParse results. The record later stores the cell text, not this
            // parsed value.
            System.Guid guid = default(System.Guid);
            try
            {
                // Everything from here to the save sits in one try, so a failure in the dialog,
                // the workbook read or either database call lands in the same catch.
                commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
                commonOpenFileDialog.Title = StringTable.Get(1641627903);
                commonOpenFileDialog.IsFolderPicker = false;
                // The initial and the default folder both come from the same StringTable entry.
                commonOpenFileDialog.InitialDirectory = StringTable.Get(1641622296);
                commonOpenFileDialog.AddToMostRecentlyUsedList = true;
                commonOpenFileDialog.AllowNonFileSystemItems = false;
                commonOpenFileDialog.DefaultDirectory = StringTable.Get(1641622296);
                // EnsureFileExists and EnsurePathExists make the dialog accept only existing
                // names, so when it returns Ok the FileInfo opened below points at an existing
                // file.
                commonOpenFileDialog.EnsureFileExists = true;
                commonOpenFileDialog.EnsurePathExists = true;
                commonOpenFileDialog.EnsureReadOnly = false;
                commonOpenFileDialog.EnsureValidNames = true;
                // With Multiselect off, FileName holds exactly one path.
                commonOpenFileDialog.Multiselect = false;
                commonOpenFileDialog.ShowPlacesList = true;
                // Both filters use the same display label from StringTable and differ only in
                // their extension string.
                commonOpenFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641628562)));
                commonOpenFileDialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(StringTable.Get(1641628287), StringTable.Get(1641646174)));
                // Cancelling or closing the dialog skips the whole import and leaves the cursor
                // unchanged, so the null assignment at the end does nothing in that case.
                if (commonOpenFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    // Set only after Ok, so the wait cursor never shows over the dialog. It is
                    // cleared after the try/catch, both on success and after a handled exception.
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // The per-item path joins the data folder, a StringTable piece, the item's
                    // GuidItem and another StringTable piece. The same expression is rebuilt
                    // before each later call for this item.
                    string filepath = AppEnvironment2.Current().GetDataFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                    // LoadArticles runs on the per-item path before the workbook is opened.
                    LoadArticles(filepath);
                    // Collects one record per accepted row. This is the list
                    // SaveArticlesToDatabase receives on the success path.
                    List<DiagramDesigner.Klassen.ExcelExport_Artikel> list = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                    // The using block disposes the package, which releases the workbook before the
                    // database calls below run.
                    using (OfficeOpenXml.ExcelPackage excelPackage = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(commonOpenFileDialog.FileName)))
                    {
                        // Rows are read from row 5 downward: the first pass reads row 5 + 0, the
                        // next row 5 + 1, and so on.
                        num = 0;
                        num2 = 5;
                        // num4 counts rejected rows in a row. It goes up on each row whose first
                        // two cells are not both GUIDs and goes back to 0 on each accepted row.
                        int num4 = 0;
                        // The loop ends only after ten rejected rows in a row, so a gap of up to
                        // nine blank or invalid rows inside the data is stepped over. Example:
                        // with data in rows 5 to 20 and nothing below, rows 21 to 30 are rejected,
                        // num4 reaches 10 after row 30, and num ends at 26.
                        while (num4 < 10)
                        {
                            // Looked up by name on every pass. If the lookup yields null, the
                            // first Cells access throws and the catch block takes over.
                            ExcelWorksheet = excelPackage.Workbook.Worksheets[StringTable.Get(1641647767)];
                            // Every field starts as an empty string on each pass, so an empty cell
                            // gives an empty field rather than a value left over from the previous
                            // row.
                            string text = string.Empty;
                            string text2 = string.Empty;
                            string text3 = string.Empty;
                            string text4 = string.Empty;
                            string text5 = string.Empty;
                            string text6 = string.Empty;
                            string text7 = string.Empty;
                            string text8 = string.Empty;
                            string text9 = string.Empty;
                            string text10 = string.Empty;
                            string text11 = string.Empty;
                            string text12 = string.Empty;
                            string text13 = string.Empty;
                            string text14 = string.Empty;
                            string text15 = string.Empty;
                            string text16 = string.Empty;
                            string text17 = string.Empty;
                            string text18 = string.Empty;
                            string text19 = string.Empty;
                            string text20 = string.Empty;
                            string text21 = string.Empty;
                            string text22 = string.Empty;
                            string text23 = string.Empty;
                            string text24 = string.Empty;
                            string text25 = string.Empty;
                            string text26 = string.Empty;
                            string text27 = string.Empty;
                            string text28 = string.Empty;
                            string text29 = string.Empty;
                            string text30 = string.Empty;
                            string text31 = string.Empty;
                            string text32 = string.Empty;
                            string text33 = string.Empty;
                            string text34 = string.Empty;
                            string text35 = string.Empty;
                            string text36 = string.Empty;
                            string text37 = string.Empty;
                            string text38 = string.Empty;
                            string text39 = string.Empty;
                            string text40 = string.Empty;
                            string text41 = string.Empty;
                            string text42 = string.Empty;
                            string text43 = string.Empty;
                            string text44 = string.Empty;
                            string text45 = string.Empty;
                            string text46 = string.Empty;
                            string text47 = string.Empty;
                            string text48 = string.Empty;
                            // Each cell address is a StringTable column string followed by the row
                            // number num2 + num, so each StringTable id picks a column. A null
                            // Value leaves the field empty; any other value is stored through
                            // ToString, so a numeric cell arrives as text.
                            if (ExcelWorksheet.Cells[StringTable.Get(1641624516) + (num2 + num).ToString()].Value != null)
                            {
                                text = ExcelWorksheet.Cells[StringTable.Get(1641624516) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628609) + (num2 + num).ToString()].Value != null)
                            {
                                text2 = ExcelWorksheet.Cells[StringTable.Get(1641628609) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628417) + (num2 + num).ToString()].Value != null)
                            {
                                text3 = ExcelWorksheet.Cells[StringTable.Get(1641628417) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628473) + (num2 + num).ToString()].Value != null)
                            {
                                text4 = ExcelWorksheet.Cells[StringTable.Get(1641628473) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628465) + (num2 + num).ToString()].Value != null)
                            {
                                text5 = ExcelWorksheet.Cells[StringTable.Get(1641628465) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628457) + (num2 + num).ToString()].Value != null)
                            {
                                text6 = ExcelWorksheet.Cells[StringTable.Get(1641628457) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628449) + (num2 + num).ToString()].Value != null)
                            {
                                text7 = ExcelWorksheet.Cells[StringTable.Get(1641628449) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628505) + (num2 + num).ToString()].Value != null)
                            {
                                text8 = ExcelWorksheet.Cells[StringTable.Get(1641628505) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628497) + (num2 + num).ToString()].Value != null)
                            {
                                text9 = ExcelWorksheet.Cells[StringTable.Get(1641628497) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628489) + (num2 + num).ToString()].Value != null)
                            {
                                text10 = ExcelWorksheet.Cells[StringTable.Get(1641628489) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628481) + (num2 + num).ToString()].Value != null)
                            {
                                text11 = ExcelWorksheet.Cells[StringTable.Get(1641628481) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628537) + (num2 + num).ToString()].Value != null)
                            {
                                text12 = ExcelWorksheet.Cells[StringTable.Get(1641628537) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641613101) + (num2 + num).ToString()].Value != null)
                            {
                                text13 = ExcelWorksheet.Cells[StringTable.Get(1641613101) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641624184) + (num2 + num).ToString()].Value != null)
                            {
                                text14 = ExcelWorksheet.Cells[StringTable.Get(1641624184) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641614568) + (num2 + num).ToString()].Value != null)
                            {
                                text15 = ExcelWorksheet.Cells[StringTable.Get(1641614568) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641614560) + (num2 + num).ToString()].Value != null)
                            {
                                text16 = ExcelWorksheet.Cells[StringTable.Get(1641614560) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641614360) + (num2 + num).ToString()].Value != null)
                            {
                                text17 = ExcelWorksheet.Cells[StringTable.Get(1641614360) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628529) + (num2 + num).ToString()].Value != null)
                            {
                                text18 = ExcelWorksheet.Cells[StringTable.Get(1641628529) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628522) + (num2 + num).ToString()].Value != null)
                            {
                                text19 = ExcelWorksheet.Cells[StringTable.Get(1641628522) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641628515) + (num2 + num).ToString()].Value != null)
                            {
                                text20 = ExcelWorksheet.Cells[StringTable.Get(1641628515) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627804) + (num2 + num).ToString()].Value != null)
                            {
                                text21 = ExcelWorksheet.Cells[StringTable.Get(1641627804) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627797) + (num2 + num).ToString()].Value != null)
                            {
                                text22 = ExcelWorksheet.Cells[StringTable.Get(1641627797) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627790) + (num2 + num).ToString()].Value != null)
                            {
                                text23 = ExcelWorksheet.Cells[StringTable.Get(1641627790) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627783) + (num2 + num).ToString()].Value != null)
                            {
                                text24 = ExcelWorksheet.Cells[StringTable.Get(1641627783) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627824) + (num2 + num).ToString()].Value != null)
                            {
                                text25 = ExcelWorksheet.Cells[StringTable.Get(1641627824) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641613065) + (num2 + num).ToString()].Value != null)
                            {
                                text26 = ExcelWorksheet.Cells[StringTable.Get(1641613065) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627817) + (num2 + num).ToString()].Value != null)
                            {
                                text27 = ExcelWorksheet.Cells[StringTable.Get(1641627817) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627810) + (num2 + num).ToString()].Value != null)
                            {
                                text28 = ExcelWorksheet.Cells[StringTable.Get(1641627810) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627867) + (num2 + num).ToString()].Value != null)
                            {
                                text29 = ExcelWorksheet.Cells[StringTable.Get(1641627867) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627860) + (num2 + num).ToString()].Value != null)
                            {
                                text30 = ExcelWorksheet.Cells[StringTable.Get(1641627860) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627853) + (num2 + num).ToString()].Value != null)
                            {
                                text31 = ExcelWorksheet.Cells[StringTable.Get(1641627853) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641613072) + (num2 + num).ToString()].Value != null)
                            {
                                ExcelWorksheet.Cells[StringTable.Get(1641613072) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641627846) + (num2 + num).ToString()].Value != null)
                            {
                                ExcelWorksheet.Cells[StringTable.Get(1641627846) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663622) + (num2 + num).ToString()].Value != null)
                            {
                                text32 = ExcelWorksheet.Cells[StringTable.Get(1641663622) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663679) + (num2 + num).ToString()].Value != null)
                            {
                                text33 = ExcelWorksheet.Cells[StringTable.Get(1641663679) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641642449) + (num2 + num).ToString()].Value != null)
                            {
                                text34 = ExcelWorksheet.Cells[StringTable.Get(1641642449) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663656) + (num2 + num).ToString()].Value != null)
                            {
                                text35 = ExcelWorksheet.Cells[StringTable.Get(1641663656) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663649) + (num2 + num).ToString()].Value != null)
                            {
                                text36 = ExcelWorksheet.Cells[StringTable.Get(1641663649) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663706) + (num2 + num).ToString()].Value != null)
                            {
                                text37 = ExcelWorksheet.Cells[StringTable.Get(1641663706) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663699) + (num2 + num).ToString()].Value != null)
                            {
                                text38 = ExcelWorksheet.Cells[StringTable.Get(1641663699) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663692) + (num2 + num).ToString()].Value != null)
                            {
                                text39 = ExcelWorksheet.Cells[StringTable.Get(1641663692) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663685) + (num2 + num).ToString()].Value != null)
                            {
                                text40 = ExcelWorksheet.Cells[StringTable.Get(1641663685) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663742) + (num2 + num).ToString()].Value != null)
                            {
                                text41 = ExcelWorksheet.Cells[StringTable.Get(1641663742) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663735) + (num2 + num).ToString()].Value != null)
                            {
                                text42 = ExcelWorksheet.Cells[StringTable.Get(1641663735) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641642442) + (num2 + num).ToString()].Value != null)
                            {
                                text43 = ExcelWorksheet.Cells[StringTable.Get(1641642442) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663712) + (num2 + num).ToString()].Value != null)
                            {
                                text44 = ExcelWorksheet.Cells[StringTable.Get(1641663712) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663513) + (num2 + num).ToString()].Value != null)
                            {
                                text45 = ExcelWorksheet.Cells[StringTable.Get(1641663513) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663506) + (num2 + num).ToString()].Value != null)
                            {
                                text46 = ExcelWorksheet.Cells[StringTable.Get(1641663506) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663499) + (num2 + num).ToString()].Value != null)
                            {
                                text47 = ExcelWorksheet.Cells[StringTable.Get(1641663499) + (num2 + num).ToString()].Value.ToString();
                            }
                            if (ExcelWorksheet.Cells[StringTable.Get(1641663492) + (num2 + num).ToString()].Value != null)
                            {
                                text48 = ExcelWorksheet.Cells[StringTable.Get(1641663492) + (num2 + num).ToString()].Value.ToString();
                            }
                            // A row is kept only if both the first and the second read cells parse
                            // as GUIDs. Because || short-circuits, the second cell is not parsed
                            // once the first fails. Header rows, blank rows and any row with a
                            // non-GUID id all count toward the ten-row stop.
                            if (!Guid.TryParse(text, out guid) || !Guid.TryParse(text2, out guid))
                            {
                                num4++;
                            }
                            else
                            {
                                // The record takes the cell texts in the order they were read.
                                // Bauseits is true only when its cell text equals the StringTable
                                // value exactly, by case-sensitive ordinal comparison. Datenblatt,
                                // Funktion, Schein and the Anlage, Gewerk and Betriebsmittel
                                // fields get fixed empty or false values rather than sheet data.
                                list.Add(new DiagramDesigner.Klassen.ExcelExport_Artikel
                                {
                                    SeitenID = text,
                                    ArtikelID = text2,
                                    Produktgruppe = text3,
                                    Bezeichnung = text4,
                                    Beschreibung = text5,
                                    Menge = text6,
                                    Einheit = text7,
                                    EP = text8,
                                    Hersteller = text9,
                                    HerstellerKurz = text10,
                                    Lieferant = text11,
                                    Bestellnummer = text12,
                                    EAN = text13,
                                    Datenblatt = string.Empty,
                                    Bauseits = text14 == StringTable.Get(1641651016),
                                    Spannung = text15,
                                    Strom = text16,
                                    Leistung = text17,
                                    Bemerkung = text18,
                                    Sonstiges = text19,
                                    Bereich = text20,
                                    Positionsart = text21,
                                    LvKurz = text22,
                                    LvLang = text23,
                                    Datei1Funktion = text24,
                                    Datei1Pfad = text25,
                                    Datei2Funktion = text26,
                                    Datei2Pfad = text27,
                                    Datei3Funktion = text28,
                                    Datei3Pfad = text29,
                                    Datei4Funktion = text30,
                                    Datei4Pfad = text31,
                                    Funktion = string.Empty,
                                    Schein = false,
                                    ZF1 = text32,
                                    ZF2 = text33,
                                    FX1 = text34,
                                    FX2 = text35,
                                    FX3 = text36,
                                    FX4 = text37,
                                    FX5 = text38,
                                    FX6 = text39,
                                    FX7 = text40,
                                    FX8 = text41,
                                    FX9 = text42,
                                    FX10 = text43,
                                    FX11 = text44,
                                    FX12 = text45,
                                    FX13 = text46,
                                    FX14 = text47,
                                    FX15 = text48,
                                    Anlage = string.Empty,
                                    AnlageBeschreibung = string.Empty,
                                    Gewerk = string.Empty,
                                    Betriebsmittel_Vorzeichen = string.Empty,
                                    Betriebsmittel_Zähler = string.Empty,
                                    Betriebsmittel_Funktionstext = string.Empty,
                                    Betriebsmittel_Graviertext = string.Empty,
                                    Betriebsmittel_Montageort = string.Empty,
                                    Betriebsmittel_TechnischeAngabe = string.Empty
								});
                                // Resetting here makes the stop count only rejections that come in
                                // a row. Example: with rows 5 to 9 valid, 10 to 14 empty and 15
                                // valid, reading goes on, and num4 is back to 0 after row 15.
                                num4 = 0;
                            }
                            // Advances the row on every pass, whether the row was accepted or not,
                            // so each row is visited once.
                            num++;
                        }
                    }
                    // Built the same way as the path given to LoadArticles. ExecuteSqlCommand runs
                    // on it first, and SaveArticlesToDatabase then follows on the same path.
                    string filepath2 = AppEnvironment2.Current().GetDataFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                    ExecuteSqlCommand(filepath2);
                    string text56 = AppEnvironment2.Current().GetDataFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                    // Receives every accepted row. If no row passed the GUID test, the list is
                    // empty and is still passed on.
                    SaveArticlesToDatabase(text56, list);
                    // Forces a full collection after the workbook has been disposed and the list
                    // saved.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // Shows the stack trace as the message body and the exception message as the
                // caption, with an OK button and the Hand icon. The box blocks until it is closed,
                // and only then do the database calls below run. If the failure came after Ok, the
                // wait cursor is still set while the box is open.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                // Even after a failure, the same per-item path gets ExecuteSqlCommand and then
                // SaveArticlesToDatabase, in the same order as on success.
                string filepath3 = AppEnvironment2.Current().GetDataFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                ExecuteSqlCommand(filepath3);
                string filepath4 = AppEnvironment2.Current().GetDataFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                // Saves articles2 instead of the local list, which is declared inside the try and
                // is out of scope here.
                SaveArticlesToDatabase(filepath4, articles2);
            }
            // Runs after both the success path and a handled exception, and clears the override so
            // the normal cursor returns.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
    }
}
