/*
 * Exports the catalog items of the manufacturer picked in the catalog tree into a copy of a
 * bundled Excel template, with one worksheet for each kind of item. The click handler asks for a
 * target path and copies the template there. It then filters the loaded products by manufacturer,
 * sorts them, and for each article collects the matching cables, data points and optional
 * products. Next it opens the copied workbook four times in a row, each time filling one named
 * sheet from row 3 downwards and saving before the next open, so each pass starts from the file
 * the previous pass wrote. Any exception is shown in a message box, and afterwards the wait cursor
 * is cleared and the window gets focus again.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using OfficeOpenXml;

namespace App.Export {
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Handles the export click. The whole export runs synchronously on the UI thread, so the
        /// window does not respond until all four sheets are written and saved. Nothing is written
        /// unless the user confirms the save dialog and a tree item of the expected type is
        /// selected.
        /// </summary>
        private void OnExportClick5(object sender, RoutedEventArgs e) {
            // Everything from the dialog to the last save sits in this one try. A failure in any
            // step (copy, package open, a missing sheet, a failing getter) ends the export at that
            // point and jumps to the message box. Sheets saved by earlier passes stay in the file,
            // and later sheets keep the template's content.
            try {
                // These counters and sheet references live at method scope and are assigned inside
                // the nested blocks. Each loop sets its own index to 0 before use, so no value
                // carries over between passes.
                int deviceIndex, connectionIndex;
                List<Article> articles;
                List<AdditionalArticle> additionalArticles;
                ExcelWorksheet devicesSheet;
                int devicesStartRow;
                ExcelWorksheet connectionSheet;
                int connectionStartRow, cableIndex, dataPointIndex;
                // The save dialog only picks a path and does not create the file. EnsureFileExists
                // is off because the target normally does not exist yet. EnsurePathExists keeps
                // the user inside an existing folder, so the later copy has a valid destination
                // folder. The same string serves as initial and default directory.
                var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog() {
                    Title = StringTable.sj(1641665773)/* Datei speichern unter... */,
                    InitialDirectory = StringTable.sj(1641622296),
                    AddToMostRecentlyUsedList = false,
                    DefaultDirectory = StringTable.sj(1641622296),
                    EnsureFileExists = false,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    ShowPlacesList = true,
                    DefaultExtension = StringTable.sj(1641628249)/* .xlsx */,
                    DefaultFileName = StringTable.sj(1641665594)/* Import_Schema_EPLAN */
                };
                {
                    // The single filter limits the listing to the workbook extension that the
                    // template copy will carry, matching the default extension set above.
                    dialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(StringTable.sj(
                                    1641628287)/* Excel-Dateien (*.xlsx)|*.xlsx */, StringTable.sj(1641628562)/* *.xlsx */));
                    // On cancel or close, the whole body is skipped and control falls through to
                    // the cursor reset and Focus call at the end of the method, with no file
                    // created or removed.
                    if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok) {
                        List<Cable> cables;
                        var dataPoints = new List<DataPoint>();
                        {
                            // These two sheet references are declared at this level but assigned
                            // only in the general and Ref_Part passes further down.
                            ExcelWorksheet refPartSheet;
                            int refPartStartRow;
                            ExcelWorksheet generalSheet;
                            int generalStartRow;
                            // The wait cursor is set before the slow part. It is cleared either on
                            // the early return below or at the end of the method, which also runs
                            // after a caught exception.
                            Mouse.OverrideCursor = Cursors.Wait;
                            // The matcher takes the tree's selected item. The as cast yields null
                            // both when nothing is selected and when the selection is some other
                            // node type, and the check below catches both cases.
                            var matcher = new ComponentManufacturerMatcher {
                                Source = CatalogTree.SelectedItem as DocumentTreeItem
                            };
                            {
                                // Comparing as object forces a plain reference check, so any ==
                                // overload on the item type plays no part in deciding whether to
                                // stop.
                                if ((object)matcher.Source == null) {
                                    // This reset is needed because return leaves the method before
                                    // the reset at its end runs; without it the wait cursor would
                                    // stay after a click with no valid selection. The user has
                                    // already chosen a path, but no file has been touched at this
                                    // point.
                                    Mouse.OverrideCursor = null;
                                    return;
                                }
                                // File.Copy without the overwrite flag throws when the destination
                                // exists, so an existing file at the chosen path is removed first.
                                // Each export therefore starts from a fresh template copy and
                                // never merges with the rows of an earlier export.
                                if (File.Exists(dialog.FileName)) { File.Delete(dialog.FileName); }
                                // The template path is the application's base directory joined
                                // with a relative path string. If the template cannot be found,
                                // Copy throws and the catch reports it; by then any older file at
                                // the target has already been deleted.
                                File.Copy(
                                    ContextHolder.GetCurrent().GetBaseDirectory() + (/* \\Templates\\EPLAN\\Schema_Import.xlsx */
                                                     StringTable.sj(1641665570)),
                                    dialog.FileName);
                                // The database load comes after the template copy and before any
                                // of the collections below are read. A failure while loading
                                // therefore still leaves the fresh, unfilled copy at the target
                                // path.
                                LoadDatabase();
                                {
                                    // All four result lists are rebuilt here, so each click works
                                    // from empty lists and nothing from an earlier export is
                                    // carried over.
                                    cables = new List<Cable>();
                                    dataPoints = new List<DataPoint>();
                                    articles = new List<Article>();
                                    additionalArticles = new List<AdditionalArticle>();
                                    // MatchesManufacturer is passed as a predicate, so articles
                                    // holds only the products accepted for the selected tree item,
                                    // in the order products yields them before sorting.
                                    articles.AddRange(products.Where(matcher.MatchesManufacturer));
                                    // The sorted order sets the row order on the devices sheet. It
                                    // also sets the order in which the dependent items are
                                    // gathered in the loop below, and so the row order of the
                                    // other three sheets.
                                    articles = SortArticles(articles);
                                    // Dependent items are appended per article, so in their sheets
                                    // they appear grouped by article in the article's sorted
                                    // order. An element accepted by two articles is added once for
                                    // each and so appears twice in its sheet; an element accepted
                                    // by none is left out.
                                    foreach (var article in articles) {
                                        // A fresh matcher per article binds the current record.
                                        // Its MatchesElement is then used as the predicate over
                                        // three different collections.
                                        var elementMatcher = new ElementMatcher {
                                            Record = article
                                        };
                                        // As the passes below show, cables2 feeds the Ref_Part
                                        // sheet, Functions feeds the general sheet and
                                        // OptionalProducts feeds the connection sheet.
                                        cables.AddRange(cables2.Where(elementMatcher.MatchesElement));
                                        dataPoints.AddRange(Functions.Where(elementMatcher.MatchesElement));
                                        additionalArticles.AddRange(OptionalProducts.Where(elementMatcher.MatchesElement));
                                    }
                                    {
                                        // This is the first of four separate package opens on the
                                        // same path. Each using block saves and disposes its
                                        // package before the next one reads the file, so the
                                        // sheets are filled strictly one after another in this
                                        // order of blocks. With two packages open at once, the
                                        // later save would write over the earlier one's changes.
                                        using (var devicesPackage =
                                               new ExcelPackage(new FileInfo(dialog.FileName))) {
                                            // The sheet is looked up by name in the template copy,
                                            // so the template must contain a sheet with exactly
                                            // this name; otherwise the cell writes fail and the
                                            // catch reports the error.
                                            devicesSheet = devicesPackage.Workbook.Worksheets[StringTable.sj(1641665615)/* devices */];
                                            // With no articles the loop is skipped and the sheet
                                            // keeps the template's contents. Save still runs
                                            // either way.
                                            if (articles.Count > 0) {
                                                // Rows 1 and 2 of the template are left untouched,
                                                // so data begins at row 3. Article index i goes to
                                                // row i + 3; for example, index 0 goes to A3 and
                                                // index 4 to A7.
                                                devicesStartRow = 3;
                                                for (deviceIndex = 0; deviceIndex < articles.Count; deviceIndex++) {
                                                    // Each cell address joins a column letter with the
                                                    // row number as text, so "A" and 5 give "A5". Column
                                                    // A takes the value returned by GetID rather than a
                                                    // stored property.
                                                    devicesSheet.Cells[StringTable.sj(1641624516)/* A */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].GetID();
                                                    // Columns B to L copy stored properties one to one,
                                                    // and each value is placed in its cell as the
                                                    // property returns it.
                                                    devicesSheet.Cells[StringTable.sj(1641628609)/* B */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Produktgruppe;
                                                    devicesSheet.Cells[StringTable.sj(1641628665)/* C */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Bezeichnung;
                                                    devicesSheet.Cells[StringTable.sj(1641614540)/* D */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Beschreibung;
                                                    devicesSheet.Cells[StringTable.sj(1641628657)/* E */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Menge;
                                                    devicesSheet.Cells[StringTable.sj(1641614433)/* F */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Einheit;
                                                    devicesSheet.Cells[StringTable.sj(1641628649)/* G */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].EP;
                                                    devicesSheet.Cells[StringTable.sj(1641628641)/* H */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Hersteller;
                                                    devicesSheet.Cells[StringTable.sj(1641628441)/* I */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].HerstellerKurz;
                                                    devicesSheet.Cells[StringTable.sj(1641628433)/* J */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Lieferant;
                                                    devicesSheet.Cells[StringTable.sj(1641628425)/* K */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Bestellnummer;
                                                    devicesSheet.Cells[StringTable.sj(1641628417)/* L */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].EAN;
                                                    // Column M receives one of two fixed strings instead
                                                    // of the boolean itself, so the cell holds text
                                                    // rather than a logical value.
                                                    devicesSheet.Cells[StringTable.sj(1641628473)/* M */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()]
                                                            .Value = articles[deviceIndex].Bauseits
                                                              ? StringTable.sj(1641648193)/* WAHR */
                                                              : StringTable.sj(1641648250)/* FALSCH */;
                                                    // Columns N to V continue with stored properties,
                                                    // again written unchanged in the same
                                                    // one-column-per-field pattern.
                                                    devicesSheet.Cells[StringTable.sj(1641628465)/* N */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Spannung;
                                                    devicesSheet.Cells[StringTable.sj(1641628457)/* O */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Strom;
                                                    devicesSheet.Cells[StringTable.sj(1641628449)/* P */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Leistung;
                                                    devicesSheet.Cells[StringTable.sj(1641628505)/* Q */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Bemerkung;
                                                    devicesSheet.Cells[StringTable.sj(1641628497)/* R */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Sonstiges;
                                                    devicesSheet.Cells[StringTable.sj(1641628489)/* S */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Bereich;
                                                    devicesSheet.Cells[StringTable.sj(1641628481)/* T */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Positionsart;
                                                    devicesSheet.Cells[StringTable.sj(1641628537)/* U */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].LvKurz;
                                                    devicesSheet.Cells[StringTable.sj(1641613101)/* V */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].LvLang;
                                                    // Columns W to AD hold four file slots as pairs. For
                                                    // slots 1 to 4, a value computed by
                                                    // GetDateiNFunktion is followed by the stored
                                                    // DateiNPfad in the next column.
                                                    devicesSheet.Cells[StringTable.sj(1641624184)/* W */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].GetDatei1Funktion();
                                                    devicesSheet.Cells[StringTable.sj(1641614568)/* X */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Datei1Pfad;
                                                    devicesSheet.Cells[StringTable.sj(1641614560)/* Y */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].GetDatei2Funktion();
                                                    devicesSheet.Cells[StringTable.sj(1641614360)/* Z */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Datei2Pfad;
                                                    devicesSheet.Cells[StringTable.sj(1641628529)/* AA */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].GetDatei3Funktion();
                                                    devicesSheet.Cells[StringTable.sj(1641628522)/* AB */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Datei3Pfad;
                                                    devicesSheet.Cells[StringTable.sj(1641628515)/* AC */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].GetDatei4Funktion();
                                                    devicesSheet.Cells[StringTable.sj(1641627804)/* AD */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Datei4Pfad;
                                                    // From AE on, the row ends with Funktion, ZF1 and
                                                    // ZF2, then the FX fields, so a device row spans 48
                                                    // columns, A to AV.
                                                    devicesSheet.Cells[StringTable.sj(1641627797)/* AE */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].Funktion;
                                                    devicesSheet.Cells[StringTable.sj(1641627790)/* AF */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].ZF1;
                                                    devicesSheet.Cells[StringTable.sj(1641627783)/* AG */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].ZF2;
                                                    // FX1 to FX15 fill AH to AV, one column each in
                                                    // ascending order.
                                                    devicesSheet.Cells[StringTable.sj(1641627824)/* AH */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX1;
                                                    devicesSheet.Cells[StringTable.sj(1641613065)/* AI */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX2;
                                                    devicesSheet.Cells[StringTable.sj(1641627817)/* AJ */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX3;
                                                    devicesSheet.Cells[StringTable.sj(1641627810)/* AK */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX4;
                                                    devicesSheet.Cells[StringTable.sj(1641627867)/* AL */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX5;
                                                    devicesSheet.Cells[StringTable.sj(1641627860)/* AM */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX6;
                                                    devicesSheet.Cells[StringTable.sj(1641627853)/* AN */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX7;
                                                    devicesSheet.Cells[StringTable.sj(1641613072)/* AO */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX8;
                                                    devicesSheet.Cells[StringTable.sj(1641627846)/* AP */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX9;
                                                    devicesSheet.Cells[StringTable.sj(1641663622)/* AQ */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX10;
                                                    devicesSheet.Cells[StringTable.sj(1641663679)/* AR */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX11;
                                                    devicesSheet.Cells[StringTable.sj(1641642449)/* AS */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX12;
                                                    devicesSheet.Cells[StringTable.sj(1641663656)/* AT */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX13;
                                                    devicesSheet.Cells[StringTable.sj(1641663649)/* AU */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX14;
                                                    devicesSheet.Cells[StringTable.sj(1641663706)/* AV */ + ((deviceIndex + devicesStartRow))
                                                        .ToString()].Value = articles[deviceIndex].FX15;
                                                }
                                            }
                                            // Save writes the filled devices sheet back to the
                                            // chosen path before the package is disposed, and the
                                            // next block reads this saved file.
                                            devicesPackage.Save();
                                        } {
                                            // The second pass over the same file writes the
                                            // optional products gathered per article. It uses the
                                            // same A to AV layout and field order as the devices
                                            // sheet, except for column A and the four file slots.
                                            using (var connectionPackage =
                                                   new ExcelPackage(new FileInfo(dialog.FileName))) {
                                                // As with the devices sheet, the template must
                                                // provide a sheet under this name before any row can
                                                // be written.
                                                connectionSheet = connectionPackage.Workbook.Worksheets[StringTable.sj(1641665661)/* connection */];
                                                // An empty list again leaves the connection sheet as
                                                // the template has it, while the save below still
                                                // runs.
                                                if (additionalArticles.Count > 0) {
                                                    // The offset is the same as on the devices sheet, so
                                                    // item index i lands on row i + 3.
                                                    connectionStartRow = 3;
                                                    for (connectionIndex = 0; connectionIndex < additionalArticles.Count; connectionIndex++) {
                                                        // Here column A is filled from GetGUID, not from an
                                                        // ID getter as for devices.
                                                        connectionSheet.Cells[StringTable.sj(1641624516)/* A */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].GetGUID();
                                                        connectionSheet.Cells[StringTable.sj(1641628609)/* B */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Produktgruppe;
                                                        connectionSheet.Cells[StringTable.sj(1641628665)/* C */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Bezeichnung;
                                                        connectionSheet.Cells[StringTable.sj(1641614540)/* D */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Beschreibung;
                                                        connectionSheet.Cells[StringTable.sj(1641628657)/* E */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Menge;
                                                        connectionSheet.Cells[StringTable.sj(1641614433)/* F */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Einheit;
                                                        connectionSheet.Cells[StringTable.sj(1641628649)/* G */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].EP;
                                                        connectionSheet.Cells[StringTable.sj(1641628641)/* H */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Hersteller;
                                                        connectionSheet.Cells[StringTable.sj(1641628441)/* I */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].HerstellerKurz;
                                                        connectionSheet.Cells[StringTable.sj(1641628433)/* J */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Lieferant;
                                                        connectionSheet.Cells[StringTable.sj(1641628425)/* K */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Bestellnummer;
                                                        connectionSheet.Cells[StringTable.sj(1641628417)/* L */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].EAN;
                                                        // The same two fixed strings used on the devices
                                                        // sheet stand for the boolean in column M.
                                                        connectionSheet.Cells[StringTable.sj(1641628473)/* M */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()]
                                                                .Value = additionalArticles[connectionIndex].Bauseits
                                                                  ? StringTable.sj(1641648193)/* WAHR */
                                                                  : StringTable.sj(1641648250)/* FALSCH */;
                                                        connectionSheet.Cells[StringTable.sj(1641628465)/* N */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Spannung;
                                                        connectionSheet.Cells[StringTable.sj(1641628457)/* O */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Strom;
                                                        connectionSheet.Cells[StringTable.sj(1641628449)/* P */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Leistung;
                                                        connectionSheet.Cells[StringTable.sj(1641628505)/* Q */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Bemerkung;
                                                        connectionSheet.Cells[StringTable.sj(1641628497)/* R */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Sonstiges;
                                                        connectionSheet.Cells[StringTable.sj(1641628489)/* S */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Bereich;
                                                        connectionSheet.Cells[StringTable.sj(1641628481)/* T */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Positionsart;
                                                        connectionSheet.Cells[StringTable.sj(1641628537)/* U */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].LvKurz;
                                                        connectionSheet.Cells[StringTable.sj(1641613101)/* V */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].LvLang;
                                                        // In the file slots, the computed column comes from
                                                        // GetDateiNURL instead of GetDateiNFunktion, paired
                                                        // as before with DateiNPfad in the next column.
                                                        connectionSheet.Cells[StringTable.sj(1641624184)/* W */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].GetDatei1URL();
                                                        connectionSheet.Cells[StringTable.sj(1641614568)/* X */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Datei1Pfad;
                                                        connectionSheet.Cells[StringTable.sj(1641614560)/* Y */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].GetDatei2URL();
                                                        connectionSheet.Cells[StringTable.sj(1641614360)/* Z */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Datei2Pfad;
                                                        connectionSheet.Cells[StringTable.sj(1641628529)/* AA */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].GetDatei3URL();
                                                        connectionSheet.Cells[StringTable.sj(1641628522)/* AB */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Datei3Pfad;
                                                        connectionSheet.Cells[StringTable.sj(1641628515)/* AC */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].GetDatei4URL();
                                                        connectionSheet.Cells[StringTable.sj(1641627804)/* AD */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Datei4Pfad;
                                                        // AE to AV match the devices layout: Funktion, ZF1,
                                                        // ZF2, then FX1 to FX15.
                                                        connectionSheet.Cells[StringTable.sj(1641627797)/* AE */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].Funktion;
                                                        connectionSheet.Cells[StringTable.sj(1641627790)/* AF */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].ZF1;
                                                        connectionSheet.Cells[StringTable.sj(1641627783)/* AG */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].ZF2;
                                                        connectionSheet.Cells[StringTable.sj(1641627824)/* AH */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX1;
                                                        connectionSheet.Cells[StringTable.sj(1641613065)/* AI */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX2;
                                                        connectionSheet.Cells[StringTable.sj(1641627817)/* AJ */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX3;
                                                        connectionSheet.Cells[StringTable.sj(1641627810)/* AK */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX4;
                                                        connectionSheet.Cells[StringTable.sj(1641627867)/* AL */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX5;
                                                        connectionSheet.Cells[StringTable.sj(1641627860)/* AM */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX6;
                                                        connectionSheet.Cells[StringTable.sj(1641627853)/* AN */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX7;
                                                        connectionSheet.Cells[StringTable.sj(1641613072)/* AO */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX8;
                                                        connectionSheet.Cells[StringTable.sj(1641627846)/* AP */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX9;
                                                        connectionSheet.Cells[StringTable.sj(1641663622)/* AQ */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX10;
                                                        connectionSheet.Cells[StringTable.sj(1641663679)/* AR */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX11;
                                                        connectionSheet.Cells[StringTable.sj(1641642449)/* AS */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX12;
                                                        connectionSheet.Cells[StringTable.sj(1641663656)/* AT */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX13;
                                                        connectionSheet.Cells[StringTable.sj(1641663649)/* AU */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX14;
                                                        connectionSheet.Cells[StringTable.sj(1641663706)/* AV */ + ((connectionIndex + connectionStartRow))
                                                            .ToString()].Value = additionalArticles[connectionIndex].FX15;
                                                    }
                                                }
                                                // Saving here makes the connection rows part of the
                                                // file that the general pass reopens.
                                                connectionPackage.Save();
                                            }
                                        }
                                        {
                                            // The third pass writes the data points gathered per
                                            // article to the general sheet.
                                            using (var generalPackage =
                                                   new ExcelPackage(new FileInfo(dialog.FileName))) {
                                                // The general sheet is found by name in the file as
                                                // saved by the connection pass.
                                                generalSheet = generalPackage.Workbook.Worksheets[StringTable.sj(1641665644)/* general */];
                                                // This pass is skipped on an empty list, leaving
                                                // that sheet as the template has it.
                                                if (dataPoints.Count > 0) {
                                                    // Data again starts at row 3, so data point 2 is
                                                    // written to row 5.
                                                    generalStartRow = 3;
                                                    for (dataPointIndex = 0; dataPointIndex < dataPoints.Count; dataPointIndex++) {
                                                        // Only columns A to N are used here. A holds GetID
                                                        // and D holds the value from GetZugehoerigeId; the
                                                        // rest are stored properties.
                                                        generalSheet.Cells[StringTable.sj(1641624516)/* A */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].GetID();
                                                        generalSheet.Cells[StringTable.sj(1641628609)/* B */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Vorzeichen;
                                                        // Columns B and C take Vorzeichen and Zähler, the
                                                        // same pair of fields that the Ref_Part pass writes
                                                        // into B and C for cables.
                                                        generalSheet.Cells[StringTable.sj(1641628665)/* C */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Zähler;
                                                        generalSheet.Cells[StringTable.sj(1641614540)/* D */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].GetZugehoerigeId();
                                                        generalSheet.Cells[StringTable.sj(1641628657)/* E */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Art;
                                                        generalSheet.Cells[StringTable.sj(1641614433)/* F */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Kommunikation;
                                                        generalSheet.Cells[StringTable.sj(1641628649)/* G */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Funktion;
                                                        generalSheet.Cells[StringTable.sj(1641628641)/* H */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].FunktionKurz;
                                                        generalSheet.Cells[StringTable.sj(1641628441)/* I */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Signal;
                                                        generalSheet.Cells[StringTable.sj(1641628433)/* J */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Typ;
                                                        generalSheet.Cells[StringTable.sj(1641628425)/* K */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Bemerkung;
                                                        generalSheet.Cells[StringTable.sj(1641628417)/* L */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Sonstiges;
                                                        // Funktion_Funktionsliste in M and Zusatzfeld in N
                                                        // end each data point row.
                                                        generalSheet.Cells[StringTable.sj(1641628473)/* M */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Funktion_Funktionsliste;
                                                        generalSheet.Cells[StringTable.sj(1641628465)/* N */ + ((dataPointIndex + generalStartRow))
                                                            .ToString()].Value = dataPoints[dataPointIndex].Zusatzfeld;
                                                    }
                                                }
                                                // After this save the file holds the devices,
                                                // connection and general data for the Ref_Part pass
                                                // to build on.
                                                generalPackage.Save();
                                            }
                                        }
                                        {
                                            // The fourth and last pass writes the cables to the
                                            // Ref_Part sheet.
                                            using (var refPartPackage =
                                                   new ExcelPackage(new FileInfo(dialog.FileName))) {
                                                // The Ref_Part sheet is looked up by name like the
                                                // others, in the file as saved by the general pass.
                                                refPartSheet = refPartPackage.Workbook.Worksheets[StringTable.sj(1641665950)/* Ref_Part */];
                                                // With no cables the template rows on this sheet
                                                // stay as they are, and Save still runs.
                                                if (cables.Count > 0) {
                                                    refPartStartRow = 3;
                                                    for (cableIndex = 0; cableIndex < cables.Count; cableIndex++) {
                                                        // Cable rows use columns A to O, with A filled from
                                                        // GetNR; cable index 0 goes to row 3 and index 1 to
                                                        // row 4.
                                                        refPartSheet.Cells[StringTable.sj(1641624516)/* A */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].GetNR();
                                                        // B and C hold the same pair of fields as on the
                                                        // general sheet, so cable rows and data point rows
                                                        // line up in these two columns.
                                                        refPartSheet.Cells[StringTable.sj(1641628609)/* B */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Vorzeichen;
                                                        refPartSheet.Cells[StringTable.sj(1641628665)/* C */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Zähler;
                                                        refPartSheet.Cells[StringTable.sj(1641614540)/* D */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Gruppe;
                                                        // The Verbraucher flag in column E is written as the
                                                        // same two fixed strings used for booleans on the
                                                        // other sheets.
                                                        refPartSheet.Cells[StringTable.sj(1641628657)/* E */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Verbraucher
                                                                               ? StringTable.sj(1641648193)/* WAHR */
                                                                               : StringTable.sj(1641648250)/* FALSCH */;
                                                        refPartSheet.Cells[StringTable.sj(1641614433)/* F */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Funktion;
                                                        // Columns F to O hold stored cable properties
                                                        // written unchanged, with Länge in M and the two
                                                        // text fields in N and O.
                                                        refPartSheet.Cells[StringTable.sj(1641628649)/* G */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].StartPunkt;
                                                        refPartSheet.Cells[StringTable.sj(1641628641)/* H */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Typ;
                                                        refPartSheet.Cells[StringTable.sj(1641628441)/* I */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Querschnitt;
                                                        refPartSheet.Cells[StringTable.sj(1641628433)/* J */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Spannung;
                                                        refPartSheet.Cells[StringTable.sj(1641628425)/* K */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Strom;
                                                        refPartSheet.Cells[StringTable.sj(1641628417)/* L */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Leistung;
                                                        refPartSheet.Cells[StringTable.sj(1641628473)/* M */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Länge;
                                                        refPartSheet.Cells[StringTable.sj(1641628465)/* N */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Bemerkung;
                                                        refPartSheet.Cells[StringTable.sj(1641628457)/* O */ + ((cableIndex + refPartStartRow))
                                                            .ToString()].Value = cables[cableIndex].Sonstiges;
                                                    }
                                                }
                                                // This last save completes the export. The file at
                                                // the chosen path now holds the template plus all
                                                // four filled sheets.
                                                refPartPackage.Save();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // The message box shows the stack trace as its body and the exception message as
                // its title. Work saved by earlier passes stays in the file.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // This runs after success, cancel and a caught exception, but not after the early
            // return above, which clears the cursor itself.
            Mouse.OverrideCursor = null;
            // Focus goes back to this window once the dialogs have closed.
            this.Focus();
        }
    }
}
