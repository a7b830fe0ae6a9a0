/*
 * Exports catalog product data to an Excel workbook that starts as a copy of a file from the
 * program directory. A single click handler asks for a target path and checks the tree selection.
 * It then replaces any existing file at that path with the copy and fills four worksheets in turn:
 * articles, plus the additional articles, data points and cables whose Rl matches an article. Each
 * worksheet is written through its own ExcelPackage, which is opened on the same file, saved and
 * disposed before the next one opens, so every later package sees the rows the earlier ones saved.
 * Any exception ends the export and is shown in a message box; the wait cursor is then cleared and
 * the window refocused.
 */
using System.Linq;
using OfficeOpenXml;

namespace App.Export {
    //Excel Export
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Click handler that runs the whole export synchronously on the UI thread; nothing is
        /// written unless the user confirms the save dialog with Ok, and a cancelled dialog falls
        /// through to the cursor reset and Focus at the end.
        /// </summary>
        private void ExportButtonClick2 (object sender, System.Windows.RoutedEventArgs e) {
            try {
                // Loop counters and sheet handles are declared up front but assigned only inside
                // the confirmed-dialog branch.
                int articleIndex, additionalIndex;
                System.Collections.Generic.List<Article> articles;
                OfficeOpenXml.ExcelWorksheet articleSheet;
                int articleRowOffset;
                OfficeOpenXml.ExcelWorksheet additionalSheet;
                int additionalRowOffset;
                System.Collections.Generic.List<AdditionalArticle> additionalArticles;
                int cableIndex, dataPointIndex;
                // The dialog's title, start folder, default extension, default file name and its
                // single filter all come from StringTable by numeric key; EnsureFileExists is off
                // so a new file name can be chosen, while EnsurePathExists requires the folder to
                // exist.
                Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog saveDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog ();
                saveDialog.Title = StringTable.GetString (1641666024);
                saveDialog.InitialDirectory = StringTable.GetString (1641622296);
                saveDialog.AddToMostRecentlyUsedList = false;
                saveDialog.DefaultDirectory = StringTable.GetString (1641622296);
                saveDialog.EnsureFileExists = false;
                saveDialog.EnsurePathExists = true;
                saveDialog.EnsureReadOnly = false;
                saveDialog.EnsureValidNames = true;
                saveDialog.ShowPlacesList = true;
                saveDialog.DefaultExtension = StringTable.GetString (1641628249);
                saveDialog.DefaultFileName = StringTable.GetString (1641665594);
                saveDialog.Filters.Add (new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter (StringTable.GetString (1641628287), StringTable.GetString (1641628562)));
                // Only Ok proceeds; any other result skips straight to resetting the cursor and
                // focusing the window.
                if (saveDialog.ShowDialog () == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok) {
                    // The wait cursor is set before the selection check, so that check has to
                    // clear it itself before returning early.
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // An export needs a DocumentTreeItem selected in CatalogTree; with no
                    // selection or another item type the handler returns before touching the
                    // target file, and this return also skips the Focus call at the end.
                    if (!(CatalogTree.SelectedItem is DocumentTreeItem)) {
                        System.Windows.Input.Mouse.OverrideCursor = null;
                        return;
                    }
                    // File.Copy without an overwrite flag throws when the destination exists, so
                    // an existing file at the chosen path is deleted first; the user picked this
                    // path in the save dialog.
                    if (System.IO.File.Exists (saveDialog.FileName)) {
                        System.IO.File.Delete (saveDialog.FileName);
                    }
                    // The workbook is built by copying a file from the program directory, so every
                    // worksheet looked up below must already exist in that copy under its
                    // StringTable name; the code never creates sheets or header rows, and a
                    // missing source file throws into the outer catch.
                    System.IO.File.Copy ((ContextHolder.GetCurrent ().GetProgramDirectory ()) + StringTable.GetString (1641665806), saveDialog.FileName);
                    // LoadDatabase runs before products, cables2, Functions and OptionalProducts
                    // are read below, but after the target file has been replaced, so an exception
                    // here leaves the unfilled copy at the chosen path.
                    LoadDatabase ();
                    System.Collections.Generic.List<Cable> cables = new System.Collections.Generic.List<Cable> ();
                    OfficeOpenXml.ExcelWorksheet dataPointSheet;
                    int dataPointRowOffset;
                    // The related-item lists are created fresh on each export and filled only by
                    // the matching loop, so no rows carry over from an earlier click.
                    System.Collections.Generic.List<DataPoint> dataPoints = new System.Collections.Generic.List<DataPoint> ();
                    articles = new System.Collections.Generic.List<Article> ();
                    additionalArticles = new System.Collections.Generic.List<AdditionalArticle> ();
                    // articles is a new list copied from products and passed through SortArticles,
                    // whose result sets the row order of the article sheet and, through the
                    // matching loop, the grouping order of the other three sheets.
                    articles.AddRange (products);
                    articles = SortArticles (articles);
                    // Related items are matched to an article by Rl. An item that matches no
                    // article is not exported. An item whose Rl matches several articles is added
                    // once for each of them. Within one article, items keep their order in the
                    // source collection.
                    foreach (var article in articles) {
                        cables.AddRange (cables2.Where (cable => cable.Rl == article.GetRl ()));
                        dataPoints.AddRange (Functions.Where (dataPoint => dataPoint.Rl == article.GetRl ()));
                        additionalArticles.AddRange (OptionalProducts.Where (additionalArticle => additionalArticle.Rl == article.GetRl ()));
                    }
                    // First of four packages opened in turn on the same file; each is saved and
                    // then disposed in its finally block before the next is created, so the next
                    // package reads the file with the previous sheet's rows already in it.
                    ExcelPackage articlePackage = new ExcelPackage (new System.IO.FileInfo (saveDialog.FileName));
                    try {
                        // The sheet is looked up by name in the copied workbook; no sheet is added
                        // if the name is absent.
                        articleSheet = articlePackage.Workbook.Worksheets[StringTable.GetString (1641665844)];
                        // With no articles the loop is skipped but the package is still saved,
                        // leaving the sheet as it was in the copied file.
                        if (articles.Count > 0) {
                            // Data starts on row 3, leaving rows 1 and 2 as copied; index 0 goes
                            // to row 3 and index 4 to row 7.
                            articleRowOffset = 3;
                            for (articleIndex = 0; articleIndex < articles.Count; articleIndex++) {
                                // Each cell address is a StringTable column prefix joined with the
                                // row number as text, so the first article's cells use the prefix
                                // plus "3"; the same keys are reused on all four sheets, so the
                                // key decides the column, not the field.
                                articleSheet.Cells[StringTable.GetString (1641624516) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].GetRl ();
                                // The two columns after Rl are written empty for articles, while
                                // the other three sheets put a new GUID in the first of them.
                                articleSheet.Cells[StringTable.GetString (1641628609) + ((articleIndex + articleRowOffset).ToString ())].Value = string.Empty;
                                articleSheet.Cells[StringTable.GetString (1641628665) + ((articleIndex + articleRowOffset).ToString ())].Value = string.Empty;
                                articleSheet.Cells[StringTable.GetString (1641614540) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Bezeichnung;
                                articleSheet.Cells[StringTable.GetString (1641628657) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Beschreibung;
                                articleSheet.Cells[StringTable.GetString (1641614433) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Produktgruppe;
                                articleSheet.Cells[StringTable.GetString (1641628649) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Hersteller;
                                articleSheet.Cells[StringTable.GetString (1641628641) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].HerstellerKurz;
                                articleSheet.Cells[StringTable.GetString (1641628441) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Lieferant;
                                articleSheet.Cells[StringTable.GetString (1641628433) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].EAN;
                                articleSheet.Cells[StringTable.GetString (1641628425) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Bestellnummer;
                                articleSheet.Cells[StringTable.GetString (1641628417) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Einheit;
                                articleSheet.Cells[StringTable.GetString (1641628473) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Menge;
                                // The bool Bauseits is written as one of two StringTable texts
                                // rather than as a boolean cell; the same pair is used for
                                // Bauseits on the additional sheet and for Verbraucher on the
                                // cable sheet.
                                articleSheet.Cells[StringTable.GetString (1641628465) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Bauseits ? StringTable.GetString (1641665887) : StringTable.GetString (1641665827);
                                articleSheet.Cells[StringTable.GetString (1641628457) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].LvKurz;
                                articleSheet.Cells[StringTable.GetString (1641628449) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].LvLang;
                                articleSheet.Cells[StringTable.GetString (1641628505) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Bereich;
                                articleSheet.Cells[StringTable.GetString (1641628497) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Positionsart;
                                // Three columns between Positionsart and Sonstiges are written
                                // empty, replacing whatever the copied file had in those cells for
                                // this row.
                                articleSheet.Cells[StringTable.GetString (1641628489) + ((articleIndex + articleRowOffset).ToString ())].Value = string.Empty;
                                articleSheet.Cells[StringTable.GetString (1641628481) + ((articleIndex + articleRowOffset).ToString ())].Value = string.Empty;
                                articleSheet.Cells[StringTable.GetString (1641628537) + ((articleIndex + articleRowOffset).ToString ())].Value = string.Empty;
                                articleSheet.Cells[StringTable.GetString (1641613101) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Sonstiges;
                                articleSheet.Cells[StringTable.GetString (1641624184) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Bemerkung;
                                // The Pl value sits in a later column than Rl.
                                articleSheet.Cells[StringTable.GetString (1641614560) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].GetPl ();
                                // File columns: the first file gets only a path, while files 2 to
                                // 4 each get a name from a Get method followed by the path.
                                articleSheet.Cells[StringTable.GetString (1641614360) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Datei1Pfad;
                                articleSheet.Cells[StringTable.GetString (1641628529) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].GetDatei2Name ();
                                articleSheet.Cells[StringTable.GetString (1641628522) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Datei2Pfad;
                                articleSheet.Cells[StringTable.GetString (1641628515) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].GetDatei3Name ();
                                articleSheet.Cells[StringTable.GetString (1641627804) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Datei3Pfad;
                                articleSheet.Cells[StringTable.GetString (1641627797) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].GetDatei4Name ();
                                articleSheet.Cells[StringTable.GetString (1641627790) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].Datei4Pfad;
                                // FX1 to FX15 fill fifteen further columns in numeric order and
                                // are the last cells written on each article row.
                                articleSheet.Cells[StringTable.GetString (1641627824) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX1;
                                articleSheet.Cells[StringTable.GetString (1641613065) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX2;
                                articleSheet.Cells[StringTable.GetString (1641627817) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX3;
                                articleSheet.Cells[StringTable.GetString (1641627810) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX4;
                                articleSheet.Cells[StringTable.GetString (1641627867) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX5;
                                articleSheet.Cells[StringTable.GetString (1641627860) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX6;
                                articleSheet.Cells[StringTable.GetString (1641627853) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX7;
                                articleSheet.Cells[StringTable.GetString (1641613072) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX8;
                                articleSheet.Cells[StringTable.GetString (1641627846) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX9;
                                articleSheet.Cells[StringTable.GetString (1641663622) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX10;
                                articleSheet.Cells[StringTable.GetString (1641663679) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX11;
                                articleSheet.Cells[StringTable.GetString (1641642449) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX12;
                                articleSheet.Cells[StringTable.GetString (1641663656) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX13;
                                articleSheet.Cells[StringTable.GetString (1641663649) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX14;
                                articleSheet.Cells[StringTable.GetString (1641663706) + ((articleIndex + articleRowOffset).ToString ())].Value = articles[articleIndex].FX15;
                            }
                        }
                        // Save writes the package back to the chosen path even when no rows were
                        // added; the finally disposes it whether or not Save or a cell write
                        // throws.
                        articlePackage.Save ();
                    } finally {
                        articlePackage.Dispose ();
                    }
                    // The second package reopens the file saved above, so the article rows are
                    // kept; if an earlier block throws, this one never runs and the later sheets
                    // stay as copied.
                    ExcelPackage additionalPackage = new ExcelPackage (new System.IO.FileInfo (saveDialog.FileName));
                    try {
                        additionalSheet = additionalPackage.Workbook.Worksheets[StringTable.GetString (1641665866)];
                        // Rows come from additionalArticles in matching order, one per match, and
                        // start again at row 3 regardless of how many articles were written.
                        if (additionalArticles.Count > 0) {
                            additionalRowOffset = 3;
                            for (additionalIndex = 0; additionalIndex < additionalArticles.Count; additionalIndex++) {
                                additionalSheet.Cells[StringTable.GetString (1641624516) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].GetRl ();
                                // A fresh GUID is made for every row on every export, so this
                                // column differs between two exports of the same data and cannot
                                // match rows across files.
                                additionalSheet.Cells[StringTable.GetString (1641628609) + ((additionalIndex + additionalRowOffset).ToString ())].Value = System.Guid.NewGuid ().ToString ();
                                additionalSheet.Cells[StringTable.GetString (1641628665) + ((additionalIndex + additionalRowOffset).ToString ())].Value = string.Empty;
                                // The rest of the field layout matches the article sheet column
                                // for column; only the second column differs, holding the
                                // generated GUID instead of an empty value.
                                additionalSheet.Cells[StringTable.GetString (1641614540) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Bezeichnung;
                                additionalSheet.Cells[StringTable.GetString (1641628657) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Beschreibung;
                                additionalSheet.Cells[StringTable.GetString (1641614433) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Produktgruppe;
                                additionalSheet.Cells[StringTable.GetString (1641628649) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Hersteller;
                                additionalSheet.Cells[StringTable.GetString (1641628641) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].HerstellerKurz;
                                additionalSheet.Cells[StringTable.GetString (1641628441) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Lieferant;
                                additionalSheet.Cells[StringTable.GetString (1641628433) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].EAN;
                                additionalSheet.Cells[StringTable.GetString (1641628425) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Bestellnummer;
                                additionalSheet.Cells[StringTable.GetString (1641628417) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Einheit;
                                additionalSheet.Cells[StringTable.GetString (1641628473) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Menge;
                                additionalSheet.Cells[StringTable.GetString (1641628465) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Bauseits ? StringTable.GetString (1641665887) : StringTable.GetString (1641665827);
                                additionalSheet.Cells[StringTable.GetString (1641628457) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].LvKurz;
                                additionalSheet.Cells[StringTable.GetString (1641628449) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].LvLang;
                                additionalSheet.Cells[StringTable.GetString (1641628505) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Bereich;
                                additionalSheet.Cells[StringTable.GetString (1641628497) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Positionsart;
                                additionalSheet.Cells[StringTable.GetString (1641628489) + ((additionalIndex + additionalRowOffset).ToString ())].Value = string.Empty;
                                additionalSheet.Cells[StringTable.GetString (1641628481) + ((additionalIndex + additionalRowOffset).ToString ())].Value = string.Empty;
                                additionalSheet.Cells[StringTable.GetString (1641628537) + ((additionalIndex + additionalRowOffset).ToString ())].Value = string.Empty;
                                additionalSheet.Cells[StringTable.GetString (1641613101) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Sonstiges;
                                additionalSheet.Cells[StringTable.GetString (1641624184) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Bemerkung;
                                additionalSheet.Cells[StringTable.GetString (1641614560) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].GetPl ();
                                additionalSheet.Cells[StringTable.GetString (1641614360) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Datei1Pfad;
                                additionalSheet.Cells[StringTable.GetString (1641628529) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].GetDatei2Name ();
                                additionalSheet.Cells[StringTable.GetString (1641628522) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Datei2Pfad;
                                additionalSheet.Cells[StringTable.GetString (1641628515) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].GetDatei3Name ();
                                additionalSheet.Cells[StringTable.GetString (1641627804) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Datei3Pfad;
                                additionalSheet.Cells[StringTable.GetString (1641627797) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].GetDatei4Name ();
                                additionalSheet.Cells[StringTable.GetString (1641627790) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].Datei4Pfad;
                                additionalSheet.Cells[StringTable.GetString (1641627824) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX1;
                                additionalSheet.Cells[StringTable.GetString (1641613065) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX2;
                                additionalSheet.Cells[StringTable.GetString (1641627817) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX3;
                                additionalSheet.Cells[StringTable.GetString (1641627810) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX4;
                                additionalSheet.Cells[StringTable.GetString (1641627867) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX5;
                                additionalSheet.Cells[StringTable.GetString (1641627860) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX6;
                                additionalSheet.Cells[StringTable.GetString (1641627853) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX7;
                                additionalSheet.Cells[StringTable.GetString (1641613072) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX8;
                                additionalSheet.Cells[StringTable.GetString (1641627846) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX9;
                                additionalSheet.Cells[StringTable.GetString (1641663622) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX10;
                                additionalSheet.Cells[StringTable.GetString (1641663679) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX11;
                                additionalSheet.Cells[StringTable.GetString (1641642449) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX12;
                                additionalSheet.Cells[StringTable.GetString (1641663656) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX13;
                                additionalSheet.Cells[StringTable.GetString (1641663649) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX14;
                                additionalSheet.Cells[StringTable.GetString (1641663706) + ((additionalIndex + additionalRowOffset).ToString ())].Value = additionalArticles[additionalIndex].FX15;
                            }
                        }
                        additionalPackage.Save ();
                    } finally {
                        additionalPackage.Dispose ();
                    }
                    // Third package, opened on the file as saved by the additional-article block.
                    ExcelPackage dataPointPackage = new ExcelPackage (new System.IO.FileInfo (saveDialog.FileName));
                    try {
                        dataPointSheet = dataPointPackage.Workbook.Worksheets[StringTable.GetString (1641665907)];
                        // An empty dataPoints list leaves the sheet as copied, but the package is
                        // still saved.
                        if (dataPoints.Count > 0) {
                            dataPointRowOffset = 3;
                            for (dataPointIndex = 0; dataPointIndex < dataPoints.Count; dataPointIndex++) {
                                // Data point rows reuse the article column keys with a shorter,
                                // different set of fields; the key that holds Bezeichnung on the
                                // article sheet holds Vorzeichen here, and Zähler takes the
                                // Beschreibung column.
                                dataPointSheet.Cells[StringTable.GetString (1641624516) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].GetRl ();
                                dataPointSheet.Cells[StringTable.GetString (1641628609) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = System.Guid.NewGuid ().ToString ();
                                dataPointSheet.Cells[StringTable.GetString (1641628665) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = string.Empty;
                                dataPointSheet.Cells[StringTable.GetString (1641614540) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Vorzeichen;
                                dataPointSheet.Cells[StringTable.GetString (1641628657) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Zähler;
                                dataPointSheet.Cells[StringTable.GetString (1641614433) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Funktion;
                                // The column keyed like Hersteller is left empty, and FunktionKurz
                                // goes where HerstellerKurz sits on the article sheet.
                                dataPointSheet.Cells[StringTable.GetString (1641628649) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = string.Empty;
                                dataPointSheet.Cells[StringTable.GetString (1641628641) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].FunktionKurz;
                                dataPointSheet.Cells[StringTable.GetString (1641628441) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Typ;
                                dataPointSheet.Cells[StringTable.GetString (1641628433) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Art;
                                dataPointSheet.Cells[StringTable.GetString (1641628425) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Kommunikation;
                                dataPointSheet.Cells[StringTable.GetString (1641628417) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Signal;
                                dataPointSheet.Cells[StringTable.GetString (1641628473) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Funktion_Funktionsliste;
                                // One more column is written empty; Sonstiges and Bemerkung then
                                // take the two columns that hold LvKurz and LvLang on the article
                                // sheet, and no cells past them are written.
                                dataPointSheet.Cells[StringTable.GetString (1641628465) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = string.Empty;
                                dataPointSheet.Cells[StringTable.GetString (1641628457) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Sonstiges;
                                dataPointSheet.Cells[StringTable.GetString (1641628449) + ((dataPointIndex + dataPointRowOffset).ToString ())].Value = dataPoints[dataPointIndex].Bemerkung;
                            }
                        }
                        dataPointPackage.Save ();
                    } finally {
                        dataPointPackage.Dispose ();
                    }
                    // The last package opens the file holding the three earlier sheets; its Save
                    // is the final write of the export.
                    ExcelPackage cablePackage = new ExcelPackage (new System.IO.FileInfo (saveDialog.FileName));
                    try {
                        // cableSheet and cableRowOffset are declared locally here, unlike the
                        // earlier sheet handles declared at the top of the handler.
                        OfficeOpenXml.ExcelWorksheet cableSheet = cablePackage.Workbook.Worksheets[StringTable.GetString (1641665892)];
                        if (cables.Count > 0) {
                            int cableRowOffset = 3;
                            for (cableIndex = 0; cableIndex < cables.Count; cableIndex++) {
                                // Cable rows follow the same Rl, GUID, empty pattern as the other
                                // related sheets; StartPunkt, Funktion and the Verbraucher text
                                // then fill the columns used for Produktgruppe, Hersteller and
                                // HerstellerKurz on the article sheet.
                                cableSheet.Cells[StringTable.GetString (1641624516) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].GetRl ();
                                cableSheet.Cells[StringTable.GetString (1641628609) + ((cableIndex + cableRowOffset).ToString ())].Value = System.Guid.NewGuid ().ToString ();
                                cableSheet.Cells[StringTable.GetString (1641628665) + ((cableIndex + cableRowOffset).ToString ())].Value = string.Empty;
                                cableSheet.Cells[StringTable.GetString (1641614540) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Vorzeichen;
                                cableSheet.Cells[StringTable.GetString (1641628657) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Zähler;
                                cableSheet.Cells[StringTable.GetString (1641614433) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].StartPunkt;
                                cableSheet.Cells[StringTable.GetString (1641628649) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Funktion;
                                cableSheet.Cells[StringTable.GetString (1641628641) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Verbraucher ? StringTable.GetString (1641665887) : StringTable.GetString (1641665827);
                                cableSheet.Cells[StringTable.GetString (1641628441) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Typ;
                                cableSheet.Cells[StringTable.GetString (1641628433) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Querschnitt;
                                cableSheet.Cells[StringTable.GetString (1641628425) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Spannung;
                                cableSheet.Cells[StringTable.GetString (1641628417) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Strom;
                                cableSheet.Cells[StringTable.GetString (1641628473) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Leistung;
                                cableSheet.Cells[StringTable.GetString (1641628465) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Sonstiges;
                                cableSheet.Cells[StringTable.GetString (1641628457) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Länge;
                                // Two columns are written empty before Bemerkung, which lands in
                                // the column holding Positionsart on the article sheet.
                                cableSheet.Cells[StringTable.GetString (1641628449) + ((cableIndex + cableRowOffset).ToString ())].Value = string.Empty;
                                cableSheet.Cells[StringTable.GetString (1641628505) + ((cableIndex + cableRowOffset).ToString ())].Value = string.Empty;
                                cableSheet.Cells[StringTable.GetString (1641628497) + ((cableIndex + cableRowOffset).ToString ())].Value = cables[cableIndex].Bemerkung;
                            }
                        }
                        cablePackage.Save ();
                    } finally {
                        cablePackage.Dispose ();
                    }
                }
            } catch (System.Exception ex) {
                // An exception from the dialog, file copy, LoadDatabase or any package is shown
                // with its message as the caption and the stack trace as the text; sheets saved
                // before the failure stay in the file.
                Xceed.Wpf.Toolkit.MessageBox.Show (ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // Reached after success, cancel or a caught exception, so the wait cursor set after Ok
            // is cleared here; only the early return for a wrong selection bypasses this line,
            // having cleared the cursor itself.
            System.Windows.Input.Mouse.OverrideCursor = null;
            // Focus hands keyboard focus back to this window after the save dialog and any message
            // box have closed.
            Focus ();
        }
    }
}
