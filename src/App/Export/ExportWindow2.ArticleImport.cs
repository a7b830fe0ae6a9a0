/*
 * Imports articles from an Excel workbook the user picks and makes them the article list of the
 * page selected in the item tree, replacing what that page held. ImportArticlesFromExcel shows a
 * file dialog and reads the page's current articles through LoadArticles into this.articleRows. It
 * then scans one named worksheet row by row from row 5 and turns each row whose first two read
 * cells parse as Guids into an ExcelExport_Artikel. After ten such checks fail in a row, scanning
 * stops and the page store is emptied with ResetDatabase2 and refilled with InsertItems. Any
 * exception shows a message box and, when a page was selected, rewrites the store from
 * this.articleRows.
 */
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace App.Export
{ 
    /// <summary>
    /// Interaktionslogik für ExportWindow2.xaml
    /// </summary>
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// Click handler; neither argument is read. The page store is addressed by a path built the
        /// same way in four places: project folder, a fixed string, the selected item's GuidItem
        /// cast to Guid, and another fixed string. LoadArticles, ResetDatabase2 and both
        /// InsertItems calls must get the same path, or the rollback would restore a different
        /// store than the one the import emptied.
        /// </summary>
        private void ImportArticlesFromExcel(object @as, RoutedEventArgs by)
        {
            // If nothing is selected, or the selection is not a DocumentTreeItem, @or is null.
            // Then the path built from @or.GuidItem throws inside the try, and the catch block
            // skips its restore because there is no page to restore.
            DocumentTreeItem @or = this.ItemTree.SelectedItem as DocumentTreeItem;
            // The try covers the dialog, the cast of GuidItem, the workbook read and the store
            // writes, so a failure at any of these steps ends in the catch block below rather than
            // leaving the window.
            try
            {
                // The dialog picks exactly one existing file. EnsureFileExists and
                // EnsurePathExists make the dialog refuse names that do not resolve, so the later
                // FileInfo is built from a path that existed when the dialog closed.
                CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog
                {
                    Title = StringTable.sj(1641627903),
                    IsFolderPicker = false,
                    InitialDirectory = StringTable.sj(1641622296),
                    AddToMostRecentlyUsedList = true,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = StringTable.sj(1641622296),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };


                // Two filters are added with the same display text and different patterns. The
                // user can switch between them in the dialog's type list.
                commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641628562)));
                commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641628287), StringTable.sj(1641646174)));
                // If the dialog is cancelled, nothing is loaded, reset or written, and the method
                // goes straight to clearing the cursor override at its end.
                if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The wait cursor is set only after a file was chosen. It is cleared by the
                    // last statement of the method, which runs after both a successful import and
                    // the catch block.
                    Mouse.OverrideCursor = Cursors.Wait;

                    // The page's existing articles are read before the file is opened. The catch
                    // block restores from this.articleRows, so this call has to come before anything that
                    // can fail during the import.
                    this.LoadArticles(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + (Guid)@or.GuidItem + StringTable.sj(1641615227));
                    // Collects the parsed rows. Nothing touches the page store until the workbook
                    // has been read completely, so a read error leaves the store as LoadArticles
                    // found it.
                    List<ExcelExport_Artikel> excelExport_Artikels = new List<ExcelExport_Artikel>();
                    // The package is disposed when the block ends, before the store is written, so
                    // the workbook is released even if a later call fails.
                    using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(commonOpenFileDialog.FileName)))
                    {
                        // Offset from firstRow to the row being read; it grows by one on every
                        // pass, whether or not the row was kept.
                        int num = 0;
                        // Data rows are read from row 5 of the sheet. The rows above are not read.
                        int firstRow = 5;
                        // i counts consecutive rows that failed the Guid test, and the loop ends
                        // when it reaches 10. For example, if rows 5 to 7 are valid and rows 8 to
                        // 17 are not, i reaches 10 after row 17. Rows 18 and later are then never
                        // read, even if they hold valid data.
                        for (int i = 0; i < 10;)
                        {
                            // The worksheet is looked up by name on every pass, and always by the
                            // same name. A problem with the sheet surfaces as an exception from
                            // the cell reads and goes to the catch block.
                            ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[StringTable.sj(1641647767)];

                            // Each pass starts with all fields empty, so no value from the
                            // previous row can carry over into this one.
                            string sa = "";
                            string sb = "";
                            string sc = "";
                            string sd = "";
                            string se = "";
                            string sf = "";
                            string sg = "";
                            string sh = "";
                            string si = "";
                            string sj = "";
                            string sk = "";
                            string sl = "";
                            string sm = "";
                            string sn = "";
                            string so = "";
                            string sp = "";
                            string sq = "";
                            string sr = "";
                            string ss = "";
                            string st = "";
                            string su = "";
                            string sv = "";
                            string sw = "";
                            string sx = "";
                            string sy = "";
                            string sz = "";
                            string saa = "";
                            string sab = "";
                            string sac = "";
                            string sad = "";
                            string sae = "";
                            string sah = "";
                            string sai = "";
                            string saj = "";
                            string sak = "";
                            string sal = "";
                            string sam = "";
                            string san = "";
                            string sao = "";
                            string sap = "";
                            string saq = "";
                            string sar = "";
                            string sas = "";
                            string sat = "";
                            string sau = "";
                            string sav = "";
                            string saw = "";
                            string sax = "";
                            // Each cell address is a column string from the table joined with the
                            // row number firstRow + num. With num = 3, every read on this pass
                            // targets row 8. An empty cell (Value null) becomes string.Empty. Any
                            // other value is turned into text with ToString, so a number such as 2
                            // is stored as "2".
                            sa = excelWorksheet.Cells[StringTable.sj(1641624516) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641624516) + (firstRow + num)].Value.ToString();
                            sb = excelWorksheet.Cells[StringTable.sj(1641628609) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628609) + (firstRow + num)].Value.ToString();
                            sc = excelWorksheet.Cells[StringTable.sj(1641628417) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628417) + (firstRow + num)].Value.ToString();
                            sd = excelWorksheet.Cells[StringTable.sj(1641628473) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628473) + (firstRow + num)].Value.ToString();
                            se = excelWorksheet.Cells[StringTable.sj(1641628465) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628465) + (firstRow + num)].Value.ToString();
                            sf = excelWorksheet.Cells[StringTable.sj(1641628457) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628457) + (firstRow + num)].Value.ToString();
                            sg = excelWorksheet.Cells[StringTable.sj(1641628449) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628449) + (firstRow + num)].Value.ToString();
                            sh = excelWorksheet.Cells[StringTable.sj(1641628505) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628505) + (firstRow + num)].Value.ToString();
                            si = excelWorksheet.Cells[StringTable.sj(1641628497) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628497) + (firstRow + num)].Value.ToString();
                            sj = excelWorksheet.Cells[StringTable.sj(1641628489) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628489) + (firstRow + num)].Value.ToString();
                            sk = excelWorksheet.Cells[StringTable.sj(1641628481) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628481) + (firstRow + num)].Value.ToString();
                            sl = excelWorksheet.Cells[StringTable.sj(1641628537) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628537) + (firstRow + num)].Value.ToString();
                            sm = excelWorksheet.Cells[StringTable.sj(1641613101) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641613101) + (firstRow + num)].Value.ToString();
                            sn = excelWorksheet.Cells[StringTable.sj(1641624184) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641624184) + (firstRow + num)].Value.ToString();
                            so = excelWorksheet.Cells[StringTable.sj(1641614568) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641614568) + (firstRow + num)].Value.ToString();
                            sp = excelWorksheet.Cells[StringTable.sj(1641614560) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641614560) + (firstRow + num)].Value.ToString();
                            sq = excelWorksheet.Cells[StringTable.sj(1641614360) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641614360) + (firstRow + num)].Value.ToString();
                            sr = excelWorksheet.Cells[StringTable.sj(1641628529) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628529) + (firstRow + num)].Value.ToString();
                            ss = excelWorksheet.Cells[StringTable.sj(1641628522) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628522) + (firstRow + num)].Value.ToString();
                            st = excelWorksheet.Cells[StringTable.sj(1641628515) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641628515) + (firstRow + num)].Value.ToString();
                            su = excelWorksheet.Cells[StringTable.sj(1641627804) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627804) + (firstRow + num)].Value.ToString();
                            sv = excelWorksheet.Cells[StringTable.sj(1641627797) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627797) + (firstRow + num)].Value.ToString();
                            sw = excelWorksheet.Cells[StringTable.sj(1641627790) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627790) + (firstRow + num)].Value.ToString();
                            sx = excelWorksheet.Cells[StringTable.sj(1641627783) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627783) + (firstRow + num)].Value.ToString();
                            sy = excelWorksheet.Cells[StringTable.sj(1641627824) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627824) + (firstRow + num)].Value.ToString();
                            sz = excelWorksheet.Cells[StringTable.sj(1641613065) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641613065) + (firstRow + num)].Value.ToString();
                            saa = excelWorksheet.Cells[StringTable.sj(1641627817) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627817) + (firstRow + num)].Value.ToString();
                            sab = excelWorksheet.Cells[StringTable.sj(1641627810) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627810) + (firstRow + num)].Value.ToString();
                            sac = excelWorksheet.Cells[StringTable.sj(1641627867) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627867) + (firstRow + num)].Value.ToString();
                            sad = excelWorksheet.Cells[StringTable.sj(1641627860) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627860) + (firstRow + num)].Value.ToString();
                            sae = excelWorksheet.Cells[StringTable.sj(1641627853) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641627853) + (firstRow + num)].Value.ToString();
                            sah = excelWorksheet.Cells[StringTable.sj(1641663622) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663622) + (firstRow + num)].Value.ToString();
                            sai = excelWorksheet.Cells[StringTable.sj(1641663679) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663679) + (firstRow + num)].Value.ToString();
                            saj = excelWorksheet.Cells[StringTable.sj(1641642449) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641642449) + (firstRow + num)].Value.ToString();
                            sak = excelWorksheet.Cells[StringTable.sj(1641663656) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663656) + (firstRow + num)].Value.ToString();
                            sal = excelWorksheet.Cells[StringTable.sj(1641663649) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663649) + (firstRow + num)].Value.ToString();
                            sam = excelWorksheet.Cells[StringTable.sj(1641663706) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663706) + (firstRow + num)].Value.ToString();
                            san = excelWorksheet.Cells[StringTable.sj(1641663699) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663699) + (firstRow + num)].Value.ToString();
                            sao = excelWorksheet.Cells[StringTable.sj(1641663692) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663692) + (firstRow + num)].Value.ToString();
                            sap = excelWorksheet.Cells[StringTable.sj(1641663685) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663685) + (firstRow + num)].Value.ToString();
                            saq = excelWorksheet.Cells[StringTable.sj(1641663742) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663742) + (firstRow + num)].Value.ToString();
                            sar = excelWorksheet.Cells[StringTable.sj(1641663735) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663735) + (firstRow + num)].Value.ToString();
                            sas = excelWorksheet.Cells[StringTable.sj(1641642442) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641642442) + (firstRow + num)].Value.ToString();
                            sat = excelWorksheet.Cells[StringTable.sj(1641663712) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663712) + (firstRow + num)].Value.ToString();
                            sau = excelWorksheet.Cells[StringTable.sj(1641663513) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663513) + (firstRow + num)].Value.ToString();
                            sav = excelWorksheet.Cells[StringTable.sj(1641663506) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663506) + (firstRow + num)].Value.ToString();
                            saw = excelWorksheet.Cells[StringTable.sj(1641663499) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663499) + (firstRow + num)].Value.ToString();
                            sax = excelWorksheet.Cells[StringTable.sj(1641663492) + (firstRow + num)].Value == null ? string.Empty : excelWorksheet.Cells[StringTable.sj(1641663492) + (firstRow + num)].Value.ToString();
                            // A row is kept only when both sa and sb parse as Guids. Rows that
                            // fail are skipped without a message. Any other cell may be empty,
                            // because only these two are checked.
                            if (Guid.TryParse(sa, out _) && Guid.TryParse(sb, out _))
                            {
                                // Fields with no source cell get fixed values: Datenblatt,
                                // Funktion, Anlage and the Betriebsmittel texts are empty, and
                                // Schein is true. Bauseits is true only when its cell's text
                                // equals one fixed table string exactly; any other text, including
                                // an empty cell, gives false.
                                excelExport_Artikels.Add(new ExcelExport_Artikel
                                {
                                    SeitenID = sa,
                                    ArtikelID = sb,
                                    Produktgruppe = sc,
                                    Bezeichnung = sd,
                                    Beschreibung = se,
                                    Menge = sf,
                                    Einheit = sg,
                                    EP = sh,
                                    Hersteller = si,
                                    HerstellerKurz = sj,
                                    Lieferant = sk,
                                    Bestellnummer = sl,
                                    EAN = sm,
                                    Datenblatt = string.Empty,
                                    Bauseits = sn == StringTable.sj(1641651016),
                                    Spannung = so,
                                    Strom = sp,
                                    Leistung = sq,
                                    Bemerkung = sr,
                                    Sonstiges = ss,
                                    Bereich = st,
                                    Positionsart = su,
                                    LvKurz = sv,
                                    LvLang = sw,
                                    Datei1Funktion = sx,
                                    Datei1Pfad = sy,
                                    Datei2Funktion = sz,
                                    Datei2Pfad = saa,
                                    Datei3Funktion = sab,
                                    Datei3Pfad = sac,
                                    Datei4Funktion = sad,
                                    Datei4Pfad = sae,
                                    Funktion = string.Empty,
                                    Schein = true,
                                    ZF1 = sah,
                                    ZF2 = sai,
                                    FX1 = saj,
                                    FX2 = sak,
                                    FX3 = sal,
                                    FX4 = sam,
                                    FX5 = san,
                                    FX6 = sao,
                                    FX7 = sap,
                                    FX8 = saq,
                                    FX9 = sar,
                                    FX10 = sas,
                                    FX11 = sat,
                                    FX12 = sau,
                                    FX13 = sav,
                                    FX14 = saw,
                                    FX15 = sax,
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
                                // A valid row resets the miss counter, so scattered invalid rows
                                // inside the data do not end the scan. Only ten invalid rows one
                                // after another do.
                                i = 0;
                            }
                            else
                            {
                                // Counts one more consecutive miss toward the limit of ten checked
                                // by the loop condition.
                                i++;
                            }
                            // Advances to the next row on every pass, kept or skipped, so each
                            // sheet row is read once.
                            num++;
                        }
                    }
                    // Empties the page store before the imported rows are written, so after a
                    // successful run the page holds exactly the rows of this file. If the file
                    // held no valid row, the page ends up with no articles.
                    this.ResetDatabase2(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + (Guid)@or.GuidItem + StringTable.sj(1641615227));
                    // Writes the rows collected from the workbook into the store just emptied. If
                    // this call throws, the catch block empties the store again and writes back
                    // the list read before the import.
                    this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + (Guid)@or.GuidItem + StringTable.sj(1641615227), excelExport_Artikels);
                    // Requests a full garbage collection once the import has finished writing.
                    GC.Collect();
                }
            }
            catch (Exception ex)
            {
                // Shows the stack trace as the message body and the exception message as the
                // caption, with OK as the only button. The restore below runs only after the user
                // closes this box.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                // Without a selected page there is no store path to build, so the catch block only
                // shows the message.
                if (@or != null)
                {
                    // Uses the same path as the import; this.articleRows then supplies the rows to
                    // write back.
                    this.ResetDatabase2(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + (Guid)@or.GuidItem + StringTable.sj(1641615227));
                    // Rollback path: the store is emptied again and refilled from this.articleRows, the list
                    // LoadArticles read before the import began. If LoadArticles itself threw,
                    // this.articleRows still holds whatever it held before this call.
                    this.InsertItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + (Guid)@or.GuidItem + StringTable.sj(1641615227), this.articleRows);
                }
            }
            // Runs after the cancelled, successful and failed paths alike, so the wait cursor does
            // not stay in place after the handler returns.
            Mouse.OverrideCursor = null;
        }
    }
}
