/*
 * Exports the page's detail rows to an Excel workbook. The user picks a target path in a save
 * dialog, and a template workbook from the data directory is copied there. One named worksheet of
 * the copy gets one row per DetailRows entry, starting at row 3, and the file is saved and added
 * to the session's recent files. Each cell address joins a prefix read from Resources to the row
 * number. Any exception ends in a message box rather than escaping the handler, and the wait
 * cursor is cleared afterwards on every path.
 */
#pragma warning disable CS1591

namespace App.Export
{
    using Microsoft.WindowsAPICodePack.Dialogs;
    using OfficeOpenXml;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Interaction logic for CatalogPage.xaml
    /// </summary>
    public sealed partial class CatalogPage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Runs the whole export in order: dialog, replace the target file, copy the template, fill
        /// the sheet, save, then record the recent file. Each step depends on the one before, so
        /// the recent entry is only added when the file was written without error.
        /// </summary>
        private void OnExportClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Everything from building the dialog to recording the recent file sits in this one
            // try. A failure at any step, such as the copy, the worksheet lookup or the save, goes
            // to the same catch.
            try
            {
                int index;
                ExcelWorksheet worksheet;
                int firstRow;
                CommonSaveFileDialog dialog = new CommonSaveFileDialog();
                dialog.Title = Resources.GetString(1641622764);
                dialog.InitialDirectory = Resources.GetString(1641622296);
                dialog.AddToMostRecentlyUsedList = false;
                dialog.DefaultDirectory = Resources.GetString(1641622296);
                // The chosen file may be new, but its folder must already exist because
                // EnsurePathExists is true.
                dialog.EnsureFileExists = false;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.ShowPlacesList = true;
                // The default extension, default file name and filter pair all come from
                // Resources, just like the title and folders above.
                dialog.DefaultExtension = Resources.GetString(1641628249);
                dialog.DefaultFileName = Resources.GetString(1641628245);
                dialog.Filters.Add(new CommonFileDialogFilter(Resources.GetString(1641628287), Resources.GetString(1641628562)));
                // If the dialog is cancelled or closed, nothing is written and the cursor reset at
                // the end still runs harmlessly.
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The wait cursor is set only once a path is confirmed. It is cleared after
                    // the try/catch, so it is cleared on both success and failure.
                    Mouse.OverrideCursor = Cursors.Wait;
                    // File.Copy without the overwrite flag throws when the destination exists, so
                    // an existing file at the chosen path is deleted first.
                    if (System.IO.File.Exists(dialog.FileName))
                    {
                        File.Delete(dialog.FileName);
                    }
                    // The source path is the data directory string with a resource string appended
                    // directly, with no separator inserted between them. The template must exist
                    // there or the copy throws into the catch below.
                    File.Copy(ContextHolder.GetCurrent().GetDataDirectory() + Resources.GetString(1641628559), dialog.FileName);
                    // The package is opened on the fresh copy rather than the template, so Save
                    // writes into the user's chosen file and the template stays untouched.
                    ExcelPackage package = new ExcelPackage(new System.IO.FileInfo(dialog.FileName));
                    try
                    {
                        // The template must contain a worksheet with this resource-provided name
                        // for the cell writes below to work.
                        worksheet = package.Workbook.Worksheets[Resources.GetString(1641628583)];
                        // With no detail rows, the copied template is saved with no cells written.
                        if (DetailRows.Count > 0)
                        {
                            // Rows 1 and 2 are left as they are in the template. Row numbers are
                            // index + firstRow, so index 0 goes to row 3 and index 4 goes to row
                            // 7.
                            firstRow = 3;
                            for (index = 0; index < DetailRows.Count; index++)
                            {
                                // Each address is a resource prefix followed by the row number.
                                // For the first entry that is the prefix plus "3". Bezeichnung
                                // goes in the first column written.
                                worksheet.Cells[Resources.GetString(1641624516) + (index + firstRow).ToString()].Value = DetailRows[index].Bezeichnung;
                                // VdiValue11 through VdiValue50 follow, 40 values each in its own
                                // column, in the order of the resource prefixes. To add or move a
                                // column, change both the prefix and the property.
                                worksheet.Cells[Resources.GetString(1641628609) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue11;
                                worksheet.Cells[Resources.GetString(1641628665) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue12;
                                worksheet.Cells[Resources.GetString(1641614540) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue13;
                                worksheet.Cells[Resources.GetString(1641628657) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue14;
                                worksheet.Cells[Resources.GetString(1641614433) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue15;
                                worksheet.Cells[Resources.GetString(1641628649) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue16;
                                worksheet.Cells[Resources.GetString(1641628641) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue17;
                                worksheet.Cells[Resources.GetString(1641628441) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue18;
                                worksheet.Cells[Resources.GetString(1641628433) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue19;
                                worksheet.Cells[Resources.GetString(1641628425) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue20;
                                worksheet.Cells[Resources.GetString(1641628417) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue21;
                                worksheet.Cells[Resources.GetString(1641628473) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue22;
                                worksheet.Cells[Resources.GetString(1641628465) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue23;
                                worksheet.Cells[Resources.GetString(1641628457) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue24;
                                worksheet.Cells[Resources.GetString(1641628449) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue25;
                                worksheet.Cells[Resources.GetString(1641628505) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue26;
                                worksheet.Cells[Resources.GetString(1641628497) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue27;
                                worksheet.Cells[Resources.GetString(1641628489) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue28;
                                worksheet.Cells[Resources.GetString(1641628481) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue29;
                                worksheet.Cells[Resources.GetString(1641628537) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue30;
                                worksheet.Cells[Resources.GetString(1641613101) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue31;
                                worksheet.Cells[Resources.GetString(1641624184) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue32;
                                worksheet.Cells[Resources.GetString(1641614568) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue33;
                                worksheet.Cells[Resources.GetString(1641614560) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue34;
                                worksheet.Cells[Resources.GetString(1641614360) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue35;
                                worksheet.Cells[Resources.GetString(1641628529) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue36;
                                worksheet.Cells[Resources.GetString(1641628522) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue37;
                                worksheet.Cells[Resources.GetString(1641628515) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue38;
                                worksheet.Cells[Resources.GetString(1641627804) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue39;
                                worksheet.Cells[Resources.GetString(1641627797) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue40;
                                worksheet.Cells[Resources.GetString(1641627790) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue41;
                                worksheet.Cells[Resources.GetString(1641627783) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue42;
                                worksheet.Cells[Resources.GetString(1641627824) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue43;
                                worksheet.Cells[Resources.GetString(1641613065) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue44;
                                worksheet.Cells[Resources.GetString(1641627817) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue45;
                                worksheet.Cells[Resources.GetString(1641627810) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue46;
                                worksheet.Cells[Resources.GetString(1641627867) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue47;
                                worksheet.Cells[Resources.GetString(1641627860) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue48;
                                worksheet.Cells[Resources.GetString(1641627853) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue49;
                                worksheet.Cells[Resources.GetString(1641613072) + (index + firstRow).ToString()].Value = DetailRows[index].VdiValue50;
                                // Bemerkung is written last in each row, after VdiValue50.
                                worksheet.Cells[Resources.GetString(1641627846) + (index + firstRow).ToString()].Value = DetailRows[index].Bemerkung;
                            }
                        }
                        package.Save();
                    }
                    finally
                    {
                        package.Dispose();
                    }
                    // Reached only after the package has been saved and disposed. The chosen path
                    // is appended to the list returned by the session, stamped with the current
                    // time.
                    List<RecentFileEntry> recentFiles = AppSession.GetInstance().GetRecentFiles();
                    RecentFile recentFile = new RecentFile() { Pfad = dialog.FileName };
                    recentFile.SetLastUsed(DateTime.Now);
                    recentFiles.Add(recentFile);
                    // Forces a full garbage collection once the export and the recent-file update
                    // are done.
                    GC.Collect();
                }
            }
            catch (System.Exception ex)
            {
                // The stack trace becomes the message body and the exception message the caption.
                // The exception is not rethrown, so a partly written file may stay at the chosen
                // path if the failure came after the copy.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Runs on every path through the handler, including cancel and failure, so the cursor
            // never stays on Wait.
            Mouse.OverrideCursor = null;
        }
    }
}
