/*
 * Imports a spreadsheet into the window's product data after the user confirms and picks one .xlsx
 * file. Four passes in a row over the same file each read one named worksheet row by row, starting
 * at row 3. Each pass turns every row whose column A parses as a GUID into a Cable,
 * AdditionalArticle, DataPoint or Article, and stops after ten consecutive rows that do not. Only
 * after all four lists are built does LoadProducts run. Each imported Article with no match among
 * products is then passed to SaveProductData together with the Cable, DataPoint and
 * AdditionalArticle entries its ElementTypeMatcher accepts, and RebuildTree runs once at the end.
 * Any exception in this sequence is shown in a message box instead of being passed to the caller.
 */
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        // Start folder of the import dialog; empty lets the dialog choose.
        private string _openedFileName = string.Empty;

        /// <summary>
        /// Click handler that does all of its work synchronously inside the call: confirmation,
        /// file choice, four sheet passes, saving and tree rebuild. It returns without touching any
        /// data when the confirmation is cancelled or the file dialog is not closed with Ok.
        /// </summary>
        private void ImportFromSpreadsheet(object sender, RoutedEventArgs e)
        {
            // Text of column A for the row being read in whichever pass is running. It is cleared
            // before every row, so a blank cell never inherits the GUID of the row above it.
            string ruleschein;

            // t_columns holds the 1-based worksheet row number in the first pass, and t_rows holds
            // it in the other three passes.
            int t_rows;
            int t_columns;
            // Counts consecutive rows whose column A is not a parsable GUID. A pass ends when this
            // count reaches 10, and every record row sets it back to 0.
            int row;

            // Style used only by the confirmation box below. Its setters relabel the two buttons
            // and set the caption colour, the font and a dark window background.
            var dlg_interchange = new Style();

            // With MessageBoxButton.OKCancel these setters only change the button text. Pressing
            // the button labelled Import still returns MessageBoxResult.OK, and the labelled
            // Cancel button returns MessageBoxResult.Cancel.
            dlg_interchange.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, "Import"));
            dlg_interchange.Setters.Add(new Setter(MessageBox.CancelButtonContentProperty, "Cancel"));

            dlg_interchange.Setters.Add(new Setter(MessageBox.CaptionForegroundProperty, Brushes.White));
            dlg_interchange.Setters.Add(new Setter(MessageBox.FontFamilyProperty, new FontFamily("Calibri Light")));
            // BrushConverter turns the #AARRGGBB string into a brush. The cast to SolidColorBrush
            // holds because a plain colour string converts to a solid brush.
            dlg_interchange.Setters.Add(new Setter(MessageBox.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom("#FF1E1E1E")));

            // Modal prompt asking the user to confirm importing the complete working state and all
            // the individual position tables. The returned value alone decides whether the import
            // goes on.
            var x = MessageBox.Show("Sind sie sicher das sie den kompletten Bearbeitungsstand und die einzelnen Positionstabellen importieren wollen?", "Import", MessageBoxButton.OKCancel, MessageBoxImage.None, dlg_interchange);

            // Only Cancel stops here; every other result falls through to the file dialog.
            if (x == MessageBoxResult.Cancel)
                return;
                        
            // Windows common open dialog, set up below so it returns exactly one existing .xlsx
            // file.
            CommonOpenFileDialog openFileDialog = new CommonOpenFileDialog();

            openFileDialog.Title = "Import Excel File";

            // Adds the chosen file to the shell's recent list. AllowNonFileSystemItems set to
            // false limits choices to real file system paths, which the FileInfo objects built
            // later need.
            openFileDialog.AddToMostRecentlyUsedList = true;
            openFileDialog.AllowNonFileSystemItems = false;

            // The dialog opens in the folder held by _openedFileName. Nothing in this method
            // assigns that field after a successful pick, so the start folder is the same on each
            // call unless other code changes it.
            openFileDialog.DefaultDirectory = _openedFileName;

            // The dialog refuses names of missing files or folders. When ShowDialog returns Ok,
            // FileName therefore points at an existing path, though the file may still fail to
            // open as a workbook later.
            openFileDialog.EnsureFileExists = true;
            openFileDialog.EnsurePathExists = true;
            openFileDialog.EnsureReadOnly = false;
            openFileDialog.EnsureValidNames = true;

            // Single selection, so FileName holds one path and every pass below opens that same
            // file.
            openFileDialog.Multiselect = false;

            openFileDialog.ShowPlacesList = true;

            // The only filter offered: it limits the listing to .xlsx files, the Open XML format
            // that ExcelPackage reads.
            openFileDialog.Filters.Add(new CommonFileDialogFilter("Excel Files (*.xlsx)", "*.xlsx"));

            // Everything below runs only for an Ok result. Closing the dialog any other way leaves
            // the cursor, focus and all data as they were.
            if (openFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Covers parsing, saving and the tree rebuild. A failure at any stage jumps to the
                // catch block and skips every later step, including LoadProducts, saving and
                // RebuildTree if the failure happens while a sheet is being read.
                try
                {
                    // Wait cursor for the whole synchronous import. It is cleared after the catch
                    // block, so the normal cursor comes back on both the success path and the
                    // handled-failure path.
                    Mouse.OverrideCursor = Cursors.Wait;
                            
                    // Records from the fourth sheet. They are the only candidates the save loop
                    // iterates, so this list decides what gets saved at all.
                    List<Article> rulesregeln = new List<Article>();
                    // Records from the third sheet. They are only ever filtered per article by the
                    // article's matcher.
                    List<DataPoint> rulesfunktionsliste = new List<DataPoint>();
                    // Records from the first sheet. They are only ever filtered per article by the
                    // article's matcher.
                    List<Cable> rulesschema = new List<Cable>();
                    // Records from the second sheet. They are only ever filtered per article by
                    // the article's matcher.
                    List<AdditionalArticle> rulesschemaliste = new List<AdditionalArticle>();

                    // First pass: a fresh package on the chosen file, disposed when the block
                    // ends. The three later passes reopen the same file the same way, one after
                    // another.
                    using (ExcelPackage excelpackage = new ExcelPackage(new FileInfo(openFileDialog.FileName)))
                    {
                        // t_columns starts at 2 and is incremented before each read, so row 3 is
                        // the first row examined. Rows 1 and 2 are never read in any pass.
                        row = 0; t_columns = 2;

                        // Example of the stop rule: with GUIDs in rows 3 to 7 and blanks below,
                        // rows 8 to 17 push the count from 1 to 10, so row 17 is the last row
                        // read. A gap of up to nine non-GUID rows between records is bridged,
                        // because the next GUID row resets the count.
                        while (row < 10)
                        {
                            // Looks the sheet up by a localized name on every iteration. The
                            // workbook needs a sheet with exactly this name for the cell reads
                            // below to work.
                            ExcelWorksheet excelWorksheet = excelpackage.Workbook.Worksheets[Localize.Schemaliste_positon];

                            // Cleared per row so that Guid.TryParse below sees an empty string
                            // when column A is blank.
                            ruleschein = string.Empty;

                            // Moves to the next worksheet row before reading it. On the first turn
                            // this builds addresses A3, B3 and so on up to O3.
                            t_columns++;

                            // Every field starts as an empty string and is declared inside the
                            // loop body, so no value from one row can leak into the next.
                            string vorzeichen = string.Empty;
                            string zähler = string.Empty;
                            string gruppe = string.Empty;
                            string verbraucher = string.Empty;
                            string funktion = string.Empty;
                            string starthpunk = string.Empty;
                            string typ = string.Empty;
                            string querschnitt = string.Empty;
                            string spannung = string.Empty;
                            string strom = string.Empty;
                            string leistung = string.Empty;
                            string länge = string.Empty;
                            string bemerkung = string.Empty;
                            string sonstiges = string.Empty;                          

                            // Cell values arrive as objects. ToString gives their text form, with
                            // numeric cells formatted by the current culture, and a null (empty)
                            // cell leaves the field as an empty string.
                            if (excelWorksheet.Cells["A" + t_columns].Value != null)
                                ruleschein = excelWorksheet.Cells["A" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["B" + t_columns].Value != null)
                                vorzeichen = excelWorksheet.Cells["B" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["C" + t_columns].Value != null)
                                zähler = excelWorksheet.Cells["C" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["D" + t_columns].Value != null)
                                gruppe = excelWorksheet.Cells["D" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["E" + t_columns].Value != null)
                                verbraucher = excelWorksheet.Cells["E" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["F" + t_columns].Value != null)
                                funktion = excelWorksheet.Cells["F" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["G" + t_columns].Value != null)
                                starthpunk = excelWorksheet.Cells["G" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["H" + t_columns].Value != null)
                                typ = excelWorksheet.Cells["H" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["I" + t_columns].Value != null)
                                querschnitt = excelWorksheet.Cells["I" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["J" + t_columns].Value != null)
                                spannung = excelWorksheet.Cells["J" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["K" + t_columns].Value != null)
                                strom = excelWorksheet.Cells["K" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["L" + t_columns].Value != null)
                                leistung = excelWorksheet.Cells["L" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["M" + t_columns].Value != null)
                                länge = excelWorksheet.Cells["M" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["N" + t_columns].Value != null)
                                bemerkung = excelWorksheet.Cells["N" + t_columns].Value.ToString();

                            if (excelWorksheet.Cells["O" + t_columns].Value != null)
                                sonstiges = excelWorksheet.Cells["O" + t_columns].Value.ToString();

                            // Column A decides whether a row is a record. Any text Guid.TryParse
                            // accepts counts, the parsed value is thrown away, and the original
                            // text is stored unchanged as GUID. Headers, notes and blank rows are
                            // skipped and count toward the stop limit.
                            if (Guid.TryParse(ruleschein, out Guid _))
                            {
                                // Builds a Cable from columns A to O. Gruppe is reduced to one of
                                // two localized values: text equal to the first keeps it, and any
                                // other text, including empty, becomes the second. Verbraucher is
                                // true only for the exact, case-sensitive text Ja.
                                rulesschema.Add(new Cable() 
                                { 
                                    GUID = ruleschein, 
                                    Vorzeichen = vorzeichen, 
                                    Zähler = zähler, 
                                    Gruppe = ((gruppe == Localize.dszyquixtl) ? Localize.dszyquixtl : Localize.biujgpskto), 
                                    Funktion = funktion, 
                                    StartPunkt = starthpunk, 
                                    Typ = typ, 
                                    Querschnitt = querschnitt, 
                                    Spannung = spannung, 
                                    Strom = strom, 
                                    Leistung = leistung, 
                                    Länge = länge, 
                                    Bemerkung = bemerkung, 
                                    Sonstiges = sonstiges, 
                                    Verbraucher = (verbraucher == "Ja")
                                });

                                // A record sets the miss count back to zero, so the ten-row limit
                                // only counts misses that follow each other.
                                row = 0;
                            }                             
                            else
                                row++;
                        }
                    }

                    // Second pass over the same file, for the sheet whose rows become
                    // AdditionalArticle entries.
                    using (ExcelPackage excelpackage = new ExcelPackage(new FileInfo(openFileDialog.FileName)))
                    {
                        // Same start as the first pass: the first row read is row 3.
                        row = 0; t_rows = 2;

                        // Same stop rule as the first pass: ten consecutive rows without a GUID in
                        // column A end it.
                        while (row < 10)
                        {
                            // Second localized sheet name; 48 cells, A to AV, are read from each
                            // of its rows.
                            ExcelWorksheet excelWorksheet = excelpackage.Workbook.Worksheets[Localize.Schemaliste_position_projekt];

                            ruleschein = string.Empty;

                            t_rows++;

                            // One variable for each column from B to AV, declared in column order.
                            string produktgruppe = string.Empty;
                            string bezeichnung = string.Empty;
                            string beschreibung = string.Empty;
                            string menge = string.Empty;
                            string einheit = string.Empty;
                            string ep = string.Empty;
                            string hersteller = string.Empty;
                            string hersteller_kurz = string.Empty;
                            string lieferant = string.Empty;
                            string bestell = string.Empty;
                            string ean = string.Empty;
                            string bauseits = string.Empty;
                            string spannung = string.Empty;
                            string strom = string.Empty;
                            string leistung = string.Empty;
                            string bemerkung = string.Empty;
                            string sonstiges = string.Empty;
                            string bereich = string.Empty;
                            string positionsart = string.Empty;
                            string lvkurz = string.Empty;
                            string lvlang = string.Empty;
                            string datei1link = string.Empty;
                            string datei1datei = string.Empty;
                            string datei2link = string.Empty;
                            string datei2datei = string.Empty;
                            string datei3link = string.Empty;
                            string datei3datei = string.Empty;
                            string datei4link = string.Empty;
                            string datei4datei = string.Empty;
                            string funktion = string.Empty;
                            string zwischenfeld1 = string.Empty;
                            string zwischenfeld2 = string.Empty;
                            string funktionsfeld1 = string.Empty;
                            string funktionsfeld2 = string.Empty;
                            string funktionsfeld3 = string.Empty;
                            string funktionsfeld4 = string.Empty;
                            string funktionsfeld5 = string.Empty;
                            string funktionsfeld6 = string.Empty;
                            string funktionsfeld7 = string.Empty;
                            string funktionsfeld8 = string.Empty;
                            string funktionsfeld9 = string.Empty;
                            string funktionsfeld10 = string.Empty;
                            string funktionsfeld11 = string.Empty;
                            string funktionsfeld12 = string.Empty;
                            string funktionsfeld13 = string.Empty;
                            string funktionsfeld14 = string.Empty;
                            string funktionsfeld15 = string.Empty;

                            // Column A again holds the GUID that marks a row as a record.
                            if (excelWorksheet.Cells["A" + t_rows].Value != null)
                                ruleschein = excelWorksheet.Cells["A" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["B" + t_rows].Value != null)
                                produktgruppe = excelWorksheet.Cells["B" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["C" + t_rows].Value != null)
                                bezeichnung = excelWorksheet.Cells["C" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["D" + t_rows].Value != null)
                                beschreibung = excelWorksheet.Cells["D" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["E" + t_rows].Value != null)
                                menge = excelWorksheet.Cells["E" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["F" + t_rows].Value != null)
                                einheit = excelWorksheet.Cells["F" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["G" + t_rows].Value != null)
                                ep = excelWorksheet.Cells["G" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["H" + t_rows].Value != null)
                                hersteller = excelWorksheet.Cells["H" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["I" + t_rows].Value != null)
                                hersteller_kurz = excelWorksheet.Cells["I" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["J" + t_rows].Value != null)
                                lieferant = excelWorksheet.Cells["J" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["K" + t_rows].Value != null)
                                bestell = excelWorksheet.Cells["K" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["L" + t_rows].Value != null)
                                ean = excelWorksheet.Cells["L" + t_rows].Value.ToString();

                            // Column M is kept as text here and turned into a flag only when the
                            // record is built.
                            if (excelWorksheet.Cells["M" + t_rows].Value != null)
                                bauseits = excelWorksheet.Cells["M" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["N" + t_rows].Value != null)
                                spannung = excelWorksheet.Cells["N" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["O" + t_rows].Value != null)
                                strom = excelWorksheet.Cells["O" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["P" + t_rows].Value != null)
                                leistung = excelWorksheet.Cells["P" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Q" + t_rows].Value != null)
                                bemerkung = excelWorksheet.Cells["Q" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["R" + t_rows].Value != null)
                                sonstiges = excelWorksheet.Cells["R" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["S" + t_rows].Value != null)
                                bereich = excelWorksheet.Cells["S" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["T" + t_rows].Value != null)
                                positionsart = excelWorksheet.Cells["T" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["U" + t_rows].Value != null)
                                lvkurz = excelWorksheet.Cells["U" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["V" + t_rows].Value != null)
                                lvlang = excelWorksheet.Cells["V" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["W" + t_rows].Value != null)
                                datei1link = excelWorksheet.Cells["W" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["X" + t_rows].Value != null)
                                datei1datei = excelWorksheet.Cells["X" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Y" + t_rows].Value != null)
                                datei2link = excelWorksheet.Cells["Y" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Z" + t_rows].Value != null)
                                datei2datei = excelWorksheet.Cells["Z" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AA" + t_rows].Value != null)
                                datei3link = excelWorksheet.Cells["AA" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AB" + t_rows].Value != null)
                                datei3datei = excelWorksheet.Cells["AB" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AC" + t_rows].Value != null)
                                datei4link = excelWorksheet.Cells["AC" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AD" + t_rows].Value != null)
                                datei4datei = excelWorksheet.Cells["AD" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AE" + t_rows].Value != null)
                                funktion = excelWorksheet.Cells["AE" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AF" + t_rows].Value != null)
                                zwischenfeld1 = excelWorksheet.Cells["AF" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AG" + t_rows].Value != null)
                                zwischenfeld2 = excelWorksheet.Cells["AG" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AH" + t_rows].Value != null)
                                funktionsfeld1 = excelWorksheet.Cells["AH" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AI" + t_rows].Value != null)
                                funktionsfeld2 = excelWorksheet.Cells["AI" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AJ" + t_rows].Value != null)
                                funktionsfeld3 = excelWorksheet.Cells["AJ" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AK" + t_rows].Value != null)
                                funktionsfeld4 = excelWorksheet.Cells["AK" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AL" + t_rows].Value != null)
                                funktionsfeld5 = excelWorksheet.Cells["AL" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AM" + t_rows].Value != null)
                                funktionsfeld6 = excelWorksheet.Cells["AM" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AN" + t_rows].Value != null)
                                funktionsfeld7 = excelWorksheet.Cells["AN" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AO" + t_rows].Value != null)
                                funktionsfeld8 = excelWorksheet.Cells["AO" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AP" + t_rows].Value != null)
                                funktionsfeld9 = excelWorksheet.Cells["AP" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AQ" + t_rows].Value != null)
                                funktionsfeld10 = excelWorksheet.Cells["AQ" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AR" + t_rows].Value != null)
                                funktionsfeld11 = excelWorksheet.Cells["AR" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AS" + t_rows].Value != null)
                                funktionsfeld12 = excelWorksheet.Cells["AS" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AT" + t_rows].Value != null)
                                funktionsfeld13 = excelWorksheet.Cells["AT" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AU" + t_rows].Value != null)
                                funktionsfeld14 = excelWorksheet.Cells["AU" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AV" + t_rows].Value != null)
                                funktionsfeld15 = excelWorksheet.Cells["AV" + t_rows].Value.ToString();

                            // Same record test as the first pass: any text that parses as a GUID
                            // makes the row a record.
                            if (Guid.TryParse(ruleschein, out Guid _))
                            {
                                // Maps all 48 cells read onto the entry. Nummer is always empty
                                // and Schein always false for imported rows, and Bauseits is true
                                // only when column M is exactly Ja, case-sensitive.
                                rulesschemaliste.Add(new AdditionalArticle() 
                                { 
                                    GUID = ruleschein, 
                                    Produktgruppe = produktgruppe, 
                                    Bezeichnung = bezeichnung, 
                                    Beschreibung = beschreibung, 
                                    Menge = menge, 
                                    Einheit = einheit, 
                                    EP = ep, 
                                    Hersteller = hersteller, 
                                    HerstellerKurz = hersteller_kurz, 
                                    Lieferant = lieferant, 
                                    Bestellnummer = bestell, 
                                    EAN = ean, 
                                    Nummer = string.Empty, 
                                    Bauseits = (bauseits == "Ja"), 
                                    Spannung = spannung, 
                                    Strom = strom, 
                                    Leistung = leistung, 
                                    Bemerkung = bemerkung, 
                                    Sonstiges = sonstiges, 
                                    Bereich = bereich, 
                                    Positionsart = positionsart, 
                                    LvKurz = lvkurz, 
                                    LvLang = lvlang, 
                                    Datei1URL = datei1link, 
                                    Datei1Pfad = datei1datei, 
                                    Datei2URL = datei2link, 
                                    Datei2Pfad = datei2datei, 
                                    Datei3URL = datei3link, 
                                    Datei3Pfad = datei3datei, 
                                    Datei4URL = datei4link, 
                                    Datei4Pfad = datei4datei, 
                                    Funktion = funktion, 
                                    Schein = false, 
                                    ZF1 = zwischenfeld1, 
                                    ZF2 = zwischenfeld2, 
                                    FX1 = funktionsfeld1, 
                                    FX2 = funktionsfeld2, 
                                    FX3 = funktionsfeld3, 
                                    FX4 = funktionsfeld4, 
                                    FX5 = funktionsfeld5, 
                                    FX6 = funktionsfeld6, 
                                    FX7 = funktionsfeld7, 
                                    FX8 = funktionsfeld8, 
                                    FX9 = funktionsfeld9, 
                                    FX10 = funktionsfeld10, 
                                    FX11 = funktionsfeld11, 
                                    FX12 = funktionsfeld12, 
                                    FX13 = funktionsfeld13, 
                                    FX14 = funktionsfeld14, 
                                    FX15 = funktionsfeld15
                                });

                                // A record resets the miss counter, as in the first pass.
                                row = 0;
                            }
                            else
                                row++;
                        }
                    }

                    // Third pass, for the sheet whose rows become DataPoint entries. Its layout is
                    // narrower, columns A to N.
                    using (ExcelPackage excelpackage = new ExcelPackage(new FileInfo(openFileDialog.FileName)))
                    {
                        // The first row read is row 3 again, because t_rows is incremented before
                        // each read.
                        row = 0; t_rows = 2;

                        while (row < 10)
                        {
                            // Third localized sheet name, looked up once per iteration like the
                            // others.
                            ExcelWorksheet excelWorksheet = excelpackage.Workbook.Worksheets[Localize.Schemaliste_position_funktionsliste];

                            ruleschein = string.Empty;

                            t_rows++;

                            // Twelve fields fed from columns B, C and E to N; column D is never
                            // read in this pass.
                            string vorzeichen = string.Empty;
                            string zähler = string.Empty;
                            string art = string.Empty;
                            string kommunikation = string.Empty;
                            string funktion = string.Empty;
                            string funktionkurz = string.Empty;
                            string signal = string.Empty;
                            string typ = string.Empty;
                            string bemerkung = string.Empty;
                            string sonstiges = string.Empty;
                            string funktion_funktionsliste = string.Empty;
                            string zusatzfeld = string.Empty;

                            if (excelWorksheet.Cells["A" + t_rows].Value != null)
                                ruleschein = excelWorksheet.Cells["A" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["B" + t_rows].Value != null)
                                vorzeichen = excelWorksheet.Cells["B" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["C" + t_rows].Value != null)
                                zähler = excelWorksheet.Cells["C" + t_rows].Value.ToString();

                            // Because column D is skipped, art comes from column E, and each later
                            // field sits one column to the right of where its place in the list
                            // above would suggest.
                            if (excelWorksheet.Cells["E" + t_rows].Value != null)
                                art = excelWorksheet.Cells["E" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["F" + t_rows].Value != null)
                                kommunikation = excelWorksheet.Cells["F" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["G" + t_rows].Value != null)
                                funktion = excelWorksheet.Cells["G" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["H" + t_rows].Value != null)
                                funktionkurz = excelWorksheet.Cells["H" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["I" + t_rows].Value != null)
                                signal = excelWorksheet.Cells["I" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["J" + t_rows].Value != null)
                                typ = excelWorksheet.Cells["J" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["K" + t_rows].Value != null)
                                bemerkung = excelWorksheet.Cells["K" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["L" + t_rows].Value != null)
                                sonstiges = excelWorksheet.Cells["L" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["M" + t_rows].Value != null)
                                funktion_funktionsliste = excelWorksheet.Cells["M" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["N" + t_rows].Value != null)
                                zusatzfeld = excelWorksheet.Cells["N" + t_rows].Value.ToString();

                            // Same GUID test decides whether this row becomes a DataPoint.
                            if (Guid.TryParse(ruleschein, out Guid _))
                            {
                                // ID gets a newly generated GUID on every import. Importing the
                                // same row twice therefore gives two entries with the same GUID
                                // text but different IDs, while GUID keeps the text from column A.
                                rulesfunktionsliste.Add(new DataPoint()
                                {
                                    GUID = ruleschein,
                                    Vorzeichen = vorzeichen,
                                    Zähler = zähler,
                                    ID = Guid.NewGuid().ToString(),
                                    Art = art,
                                    Kommunikation = kommunikation,
                                    Funktion = funktion,
                                    FunktionKurz = funktionkurz,
                                    Signal = signal,
                                    Typ = typ,
                                    Bemerkung = bemerkung,
                                    Sonstiges = sonstiges,
                                    Funktion_Funktionsliste = funktion_funktionsliste,
                                    Zusatzfeld = zusatzfeld
                                });

                                // A record resets the miss counter, so only consecutive misses end
                                // this pass.
                                row = 0;
                            }
                            else
                                row++;
                        }
                    }

                    // Fourth pass, for the sheet whose rows become Article entries. It uses the
                    // same A to AV layout as the second sheet.
                    using (ExcelPackage excelpackage = new ExcelPackage(new FileInfo(openFileDialog.FileName)))
                    {
                        row = 0; t_rows = 2;

                        while (row < 10)
                        {
                            // Fourth localized sheet name, looked up once per iteration like the
                            // others.
                            ExcelWorksheet excelWorksheet = excelpackage.Workbook.Worksheets[Localize.Schemaliste_postion_liste];

                            ruleschein = string.Empty;

                            t_rows++;

                            // Same 47 field variables as the second pass, one for each column from
                            // B to AV.
                            string produktgruppe = string.Empty;
                            string bezeichnung = string.Empty;
                            string beschreibung = string.Empty;
                            string menge = string.Empty;
                            string einheit = string.Empty;
                            string ep = string.Empty;
                            string hersteller = string.Empty;
                            string hersteller_kurz = string.Empty;
                            string lieferant = string.Empty;
                            string bestell = string.Empty;
                            string ean = string.Empty;
                            string bauseits = string.Empty;
                            string spannung = string.Empty;
                            string strom = string.Empty;
                            string leistung = string.Empty;
                            string bemerkung = string.Empty;
                            string sonstiges = string.Empty;
                            string bereich = string.Empty;
                            string positionsart = string.Empty;
                            string lvkurz = string.Empty;
                            string lvlang = string.Empty;
                            string datei1link = string.Empty;
                            string datei1datei = string.Empty;
                            string datei2link = string.Empty;
                            string datei2datei = string.Empty;
                            string datei3link = string.Empty;
                            string datei3datei = string.Empty;
                            string datei4link = string.Empty;
                            string datei4datei = string.Empty;
                            string funktion = string.Empty;
                            string zwischenfeld1 = string.Empty;
                            string zwischenfeld2 = string.Empty;
                            string funktionsfeld1 = string.Empty;
                            string funktionsfeld2 = string.Empty;
                            string funktionsfeld3 = string.Empty;
                            string funktionsfeld4 = string.Empty;
                            string funktionsfeld5 = string.Empty;
                            string funktionsfeld6 = string.Empty;
                            string funktionsfeld7 = string.Empty;
                            string funktionsfeld8 = string.Empty;
                            string funktionsfeld9 = string.Empty;
                            string funktionsfeld10 = string.Empty;
                            string funktionsfeld11 = string.Empty;
                            string funktionsfeld12 = string.Empty;
                            string funktionsfeld13 = string.Empty;
                            string funktionsfeld14 = string.Empty;
                            string funktionsfeld15 = string.Empty;

                            // Column A holds the GUID that marks a row as a record in this sheet
                            // too.
                            if (excelWorksheet.Cells["A" + t_rows].Value != null)
                                ruleschein = excelWorksheet.Cells["A" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["B" + t_rows].Value != null)
                                produktgruppe = excelWorksheet.Cells["B" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["C" + t_rows].Value != null)
                                bezeichnung = excelWorksheet.Cells["C" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["D" + t_rows].Value != null)
                                beschreibung = excelWorksheet.Cells["D" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["E" + t_rows].Value != null)
                                menge = excelWorksheet.Cells["E" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["F" + t_rows].Value != null)
                                einheit = excelWorksheet.Cells["F" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["G" + t_rows].Value != null)
                                ep = excelWorksheet.Cells["G" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["H" + t_rows].Value != null)
                                hersteller = excelWorksheet.Cells["H" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["I" + t_rows].Value != null)
                                hersteller_kurz = excelWorksheet.Cells["I" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["J" + t_rows].Value != null)
                                lieferant = excelWorksheet.Cells["J" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["K" + t_rows].Value != null)
                                bestell = excelWorksheet.Cells["K" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["L" + t_rows].Value != null)
                                ean = excelWorksheet.Cells["L" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["M" + t_rows].Value != null)
                                bauseits = excelWorksheet.Cells["M" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["N" + t_rows].Value != null)
                                spannung = excelWorksheet.Cells["N" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["O" + t_rows].Value != null)
                                strom = excelWorksheet.Cells["O" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["P" + t_rows].Value != null)
                                leistung = excelWorksheet.Cells["P" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Q" + t_rows].Value != null)
                                bemerkung = excelWorksheet.Cells["Q" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["R" + t_rows].Value != null)
                                sonstiges = excelWorksheet.Cells["R" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["S" + t_rows].Value != null)
                                bereich = excelWorksheet.Cells["S" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["T" + t_rows].Value != null)
                                positionsart = excelWorksheet.Cells["T" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["U" + t_rows].Value != null)
                                lvkurz = excelWorksheet.Cells["U" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["V" + t_rows].Value != null)
                                lvlang = excelWorksheet.Cells["V" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["W" + t_rows].Value != null)
                                datei1link = excelWorksheet.Cells["W" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["X" + t_rows].Value != null)
                                datei1datei = excelWorksheet.Cells["X" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Y" + t_rows].Value != null)
                                datei2link = excelWorksheet.Cells["Y" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["Z" + t_rows].Value != null)
                                datei2datei = excelWorksheet.Cells["Z" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AA" + t_rows].Value != null)
                                datei3link = excelWorksheet.Cells["AA" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AB" + t_rows].Value != null)
                                datei3datei = excelWorksheet.Cells["AB" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AC" + t_rows].Value != null)
                                datei4link = excelWorksheet.Cells["AC" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AD" + t_rows].Value != null)
                                datei4datei = excelWorksheet.Cells["AD" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AE" + t_rows].Value != null)
                                funktion = excelWorksheet.Cells["AE" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AF" + t_rows].Value != null)
                                zwischenfeld1 = excelWorksheet.Cells["AF" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AG" + t_rows].Value != null)
                                zwischenfeld2 = excelWorksheet.Cells["AG" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AH" + t_rows].Value != null)
                                funktionsfeld1 = excelWorksheet.Cells["AH" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AI" + t_rows].Value != null)
                                funktionsfeld2 = excelWorksheet.Cells["AI" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AJ" + t_rows].Value != null)
                                funktionsfeld3 = excelWorksheet.Cells["AJ" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AK" + t_rows].Value != null)
                                funktionsfeld4 = excelWorksheet.Cells["AK" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AL" + t_rows].Value != null)
                                funktionsfeld5 = excelWorksheet.Cells["AL" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AM" + t_rows].Value != null)
                                funktionsfeld6 = excelWorksheet.Cells["AM" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AN" + t_rows].Value != null)
                                funktionsfeld7 = excelWorksheet.Cells["AN" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AO" + t_rows].Value != null)
                                funktionsfeld8 = excelWorksheet.Cells["AO" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AP" + t_rows].Value != null)
                                funktionsfeld9 = excelWorksheet.Cells["AP" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AQ" + t_rows].Value != null)
                                funktionsfeld10 = excelWorksheet.Cells["AQ" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AR" + t_rows].Value != null)
                                funktionsfeld11 = excelWorksheet.Cells["AR" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AS" + t_rows].Value != null)
                                funktionsfeld12 = excelWorksheet.Cells["AS" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AT" + t_rows].Value != null)
                                funktionsfeld13 = excelWorksheet.Cells["AT" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AU" + t_rows].Value != null)
                                funktionsfeld14 = excelWorksheet.Cells["AU" + t_rows].Value.ToString();

                            if (excelWorksheet.Cells["AV" + t_rows].Value != null)
                                funktionsfeld15 = excelWorksheet.Cells["AV" + t_rows].Value.ToString();

                            // Same record test as the other passes.
                            if (Guid.TryParse(ruleschein, out Guid _))
                            {
                                // Same mapping as the second pass, but into Article. These entries
                                // are the only ones the save loop walks, so if this sheet has no
                                // GUID rows, nothing is saved even when the other sheets have
                                // records.
                                rulesregeln.Add(new Article()
                                {
                                    GUID = ruleschein,
                                    Produktgruppe = produktgruppe,
                                    Bezeichnung = bezeichnung,
                                    Beschreibung = beschreibung,
                                    Menge = menge,
                                    Einheit = einheit,
                                    EP = ep,
                                    Hersteller = hersteller,
                                    HerstellerKurz = hersteller_kurz,
                                    Lieferant = lieferant,
                                    Bestellnummer = bestell,
                                    EAN = ean,
                                    Nummer = string.Empty,
                                    Bauseits = (bauseits == "Ja"),
                                    Spannung = spannung,
                                    Strom = strom,
                                    Leistung = leistung,
                                    Bemerkung = bemerkung,
                                    Sonstiges = sonstiges,
                                    Bereich = bereich,
                                    Positionsart = positionsart,
                                    LvKurz = lvkurz,
                                    LvLang = lvlang,
                                    Datei1URL = datei1link,
                                    Datei1Pfad = datei1datei,
                                    Datei2URL = datei2link,
                                    Datei2Pfad = datei2datei,
                                    Datei3URL = datei3link,
                                    Datei3Pfad = datei3datei,
                                    Datei4URL = datei4link,
                                    Datei4Pfad = datei4datei,
                                    Funktion = funktion,
                                    Schein = false,
                                    ZF1 = zwischenfeld1,
                                    ZF2 = zwischenfeld2,
                                    FX1 = funktionsfeld1,
                                    FX2 = funktionsfeld2,
                                    FX3 = funktionsfeld3,
                                    FX4 = funktionsfeld4,
                                    FX5 = funktionsfeld5,
                                    FX6 = funktionsfeld6,
                                    FX7 = funktionsfeld7,
                                    FX8 = funktionsfeld8,
                                    FX9 = funktionsfeld9,
                                    FX10 = funktionsfeld10,
                                    FX11 = funktionsfeld11,
                                    FX12 = funktionsfeld12,
                                    FX13 = funktionsfeld13,
                                    FX14 = funktionsfeld14,
                                    FX15 = funktionsfeld15
                                });
                                // A record resets the miss counter, as in the other three passes.
                                row = 0;
                            }
                            else
                                row++;
                        }
                    }

                    // Reached only after all four sheets were read without an exception. products
                    // is queried right after this call for every imported article.
                    LoadProducts();

                    // Walks the imported articles in the order of their rows in the fourth sheet.
                    foreach (var rule in rulesregeln)
                    {
                        // A new matcher for each article, with the article as its Record. The same
                        // MatchesElementType predicate is then used against products and against
                        // each of the three other imported lists.
                        var matcher = new ElementTypeMatcher();
                        matcher.Record = rule;

                        // Collects the existing products that the predicate accepts for this
                        // article.
                        var sucheregel = products.FindAll(matcher.MatchesElementType);

                        // An article with at least one existing match is skipped, together with
                        // all of its related entries. Only articles with no match reach
                        // SaveProductData.
                        if (sucheregel.Count() == 0)
                        {
                            // Passes the article itself, plus the subsets of the first-, third-
                            // and second-sheet lists that the same predicate accepts. An entry
                            // accepted for several unmatched articles is passed once with each of
                            // them.
                            SaveProductData(matcher.Record, rulesschema.FindAll(matcher.MatchesElementType), 
                                                  rulesfunktionsliste.FindAll(matcher.MatchesElementType), 
                                                  rulesschemaliste.FindAll(matcher.MatchesElementType));
                        }
                    }

                    // Runs once after the loop, even when no article was saved.
                    RebuildTree();
                }
                catch (Exception ex)
                {
                    // Shows the stack trace as the body and the exception message as the caption.
                    // Articles already passed to SaveProductData before the failure are not undone
                    // here.
                    MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                // Reached both after success and after a handled exception, and clears the wait
                // cursor set at the start of the try block.
                Mouse.OverrideCursor = null;

                // Gives keyboard focus back to this window once the message box and file dialog
                // have closed.
                this.Focus();
            }
        }
    }
}
