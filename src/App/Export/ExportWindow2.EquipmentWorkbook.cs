/*
 * Exports a selected DocumentTreeItem to a workbook file and keeps SQLite helpers for
 * ExcelExport_Kabel rows. OnExportClick asks for a target path and a file type, then hands both to
 * WriteWorkbook. WriteWorkbook copies a template, collects rows from equipmentItems grouped under
 * the item's children, fills a cover sheet and a list sheet, and saves the file. LoadCables,
 * ResetDatabase and InsertItems each open their own connection and show errors in a message box
 * instead of throwing; LoadCables refills the shared cableRows field. SortItems orders cable lists
 * with two multi-part keys.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;

#nullable disable
namespace App.Export
{
  public sealed partial class ExportWindow2 : MetroWindow, System.Windows.Markup.IComponentConnector
  {




    /// <summary>
    /// Returns at once when nothing, or something other than a DocumentTreeItem, is selected in
    /// ItemTree. Otherwise it shows a save dialog, writes the workbook and adds the result to the
    /// session's recent-file list. Any exception from these steps, including those WriteWorkbook
    /// rethrows, ends in the catch below.
    /// </summary>
    private void OnExportClick(object sender, RoutedEventArgs e)
    {
      DocumentTreeItem item = this.ItemTree.SelectedItem as DocumentTreeItem;
      if (item == null)
        return;
      try
      {
        CommonSaveFileDialog dialog = new CommonSaveFileDialog();
        dialog.Title = global::Resources.GetString(1641664282);
        // Both the initial and the default folder are the project directory joined with the same
        // resource string that later separates the folder from the file name.
        dialog.InitialDirectory = AppSession.GetInstance().GetProjectDirectory() + global::Resources.GetString(1641615171);
        dialog.AddToMostRecentlyUsedList = false;
        dialog.DefaultDirectory = AppSession.GetInstance().GetProjectDirectory() + global::Resources.GetString(1641615171);
        dialog.EnsureFileExists = false;
        dialog.EnsurePathExists = true;
        dialog.EnsureReadOnly = false;
        dialog.EnsureValidNames = true;
        dialog.ShowPlacesList = true;
        dialog.DefaultExtension = global::Resources.GetString(1641628249);
        // The suggested name is the selected item's NameItem plus a resource suffix. The two
        // filters added below set what SelectedFileTypeIndex can be.
        dialog.DefaultFileName = item.NameItem + global::Resources.GetString(1641663965);
        dialog.AlwaysAppendDefaultExtension = false;
        dialog.Filters.Add(new CommonFileDialogFilter(global::Resources.GetString(1641628287), global::Resources.GetString(1641628562)));
        dialog.Filters.Add(new CommonFileDialogFilter(global::Resources.GetString(1641628287), global::Resources.GetString(1641646174)));
        // If the dialog is cancelled nothing is written, and the cursor reset at the end still
        // runs.
        if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
        {
          Mouse.OverrideCursor = Cursors.Wait;
          string fileName = new FileInfo(dialog.FileName).Name;
          // Keeps only the part of the chosen name before the last occurrence of a resource
          // string. If that string does not occur, LastIndexOf returns -1, Substring throws
          // ArgumentOutOfRangeException, and the catch below reports it.
          fileName = fileName.Substring(0, fileName.LastIndexOf(global::Resources.GetString(1641621690)));
          // SelectedFileTypeIndex is 1-based for CommonFileDialog: 1 is the first filter and 2 the
          // second. Any other value gets the first filter's extension, the same as case 1.
          switch (dialog.SelectedFileTypeIndex)
          {
            case 1:
              fileName += global::Resources.GetString(1641628249);
              break;
            case 2:
              fileName += global::Resources.GetString(1641646155);
              break;
            default:
              fileName += global::Resources.GetString(1641628249);
              break;
          }
          // The full path is rebuilt from the dialog's folder and the trimmed name, so the
          // extension set by the filter index replaces whatever extension the user typed.
          fileName = Path.GetDirectoryName(dialog.FileName) + global::Resources.GetString(1641615171) + fileName;
          // The same file type index passed here picks the template and decides whether a VBA
          // project is created.
          this.WriteWorkbook(item, fileName, dialog.SelectedFileTypeIndex);
          // An entry is added only after WriteWorkbook returns without an exception. The entry
          // records the final path and the current time.
          List<RecentFileEntry> recentFiles = AppSession.GetInstance().GetRecentFiles();
          RecentFile entry = new RecentFile();
          entry.Pfad = fileName;
          entry.SetLastOpened(DateTime.Now);
          recentFiles.Add(entry);
        }
      }
      catch (Exception ex)
      {
        // The stack trace is shown as the message text and the exception message as the caption.
        // The method then goes on to reset the cursor.
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      // Runs after success, cancel and a caught error alike, so the wait cursor set above is
      // always cleared.
      Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Builds the output file from a template and fills it from the tree item and equipmentItems.
    /// Exceptions are passed on to the caller.
    /// </summary>
    private void WriteWorkbook(DocumentTreeItem item, string fileName, int fileTypeIndex)
    {
      try
      {
        // An existing file at the target path is removed first, because File.Copy without the
        // overwrite flag throws when the target exists.
        if (File.Exists(fileName))
          File.Delete(fileName);
        // Index 2 copies the second template. Index 1 and every other value copy the first one.
        switch (fileTypeIndex)
        {
          case 1:
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + global::Resources.GetString(1641663995), fileName);
            break;
          case 2:
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + global::Resources.GetString(1641663772), fileName);
            break;
          default:
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + global::Resources.GetString(1641663995), fileName);
            break;
        }
        // Called with a path made of the project directory, the item's GuidItem and a resource
        // suffix. The grouping below reads equipmentItems only after this call returns.
        this.LoadItems(AppSession.GetInstance().GetProjectDirectory() + global::Resources.GetString(1641615171) + item.GuidItem.ToString() + global::Resources.GetString(1641615227));
        List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> equipmentRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
        // Only direct children whose FunktionItem equals a resource string add rows. Their output
        // order is the order of item.Items, and each child's rows are sorted on their own.
        foreach (DocumentTreeItem anlageItem in item.Items)
        {
          if (anlageItem.FunktionItem == global::Resources.GetString(1641613312))
          {
            List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> groupRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
            // If two grandchildren share a GuidItem, the same rows are added twice to groupRows.
            foreach (DocumentTreeItem source in anlageItem.Items)
            {
              // A row belongs to the source child whose page it stands on.
              Predicate<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> matchesSeitenId = row => row.SeitenID == source.GuidItem.ToString();
              groupRows.AddRange(this.equipmentItems.FindAll(matchesSeitenId));
            }
            // These assignments change the shared objects in equipmentItems, including Gewerk.
            foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportBetriebsmittel in groupRows)
            {
              exportBetriebsmittel.Anlage = anlageItem.BmkItem;
              exportBetriebsmittel.AnlageBeschreibung = anlageItem.BeschreibungItem;
              exportBetriebsmittel.Gewerk = anlageItem.AnlageGewerk;
            }
            // Sorting is done per child, after the Anlage fields are set, so the sort sees the
            // values just assigned.
            List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> betriebsmittelList = this.SortItemsMultiKey(groupRows);
            equipmentRows.AddRange(betriebsmittelList);
          }
        }
        FileInfo fileInfo = new FileInfo(fileName);
        // Opens the copied template in place. Everything written below reaches the file only
        // through package.Save.
        using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(fileInfo))
        {
          // The cover sheet is looked up by a resource name. The cells below are addressed by
          // resource strings and filled from the item's own fields.
          OfficeOpenXml.ExcelWorksheet coverSheet = package.Workbook.Worksheets[global::Resources.GetString(1641646477)];
          // A VBA project is created only for file type 2 and only when the template does not
          // already hold one.
          if (package.Workbook.VbaProject == null && fileTypeIndex == 2)
            package.Workbook.CreateVBAProject();
          coverSheet.Cells[global::Resources.GetString(1641646513)].Value = item.IspErstellerFirma;
          coverSheet.Cells[global::Resources.GetString(1641646506)].Value = item.IspKunde;
          coverSheet.Cells[global::Resources.GetString(1641646499)].Value = item.IspProjekt;
          coverSheet.Cells[global::Resources.GetString(1641646556)].Value = item.IspHinweis;
          coverSheet.Cells[global::Resources.GetString(1641646549)].Value = item.IspKommission;
          coverSheet.Cells[global::Resources.GetString(1641646542)].Value = item.IspZeichnungsnummer;
          coverSheet.Cells[global::Resources.GetString(1641646535)].Value = item.IspErsteller;
          coverSheet.Cells[global::Resources.GetString(1641646576)].Value = item.IspErstellerDatum;
          coverSheet.Cells[global::Resources.GetString(1641646569)].Value = item.IspGeprüft;
          coverSheet.Cells[global::Resources.GetString(1641646562)].Value = item.IspGeprüftDatum;
          coverSheet.Cells[global::Resources.GetString(1641646363)].Value = item.IspÄnderung1;
          coverSheet.Cells[global::Resources.GetString(1641646357)].Value = item.IspÄnderungDatum1;
          coverSheet.Cells[global::Resources.GetString(1641646351)].Value = item.IspÄnderungName1;
          coverSheet.Cells[global::Resources.GetString(1641646393)].Value = item.IspÄnderung2;
          coverSheet.Cells[global::Resources.GetString(1641646387)].Value = item.IspÄnderungDatum2;
          coverSheet.Cells[global::Resources.GetString(1641646381)].Value = item.IspÄnderungName2;
          coverSheet.Cells[global::Resources.GetString(1641646375)].Value = item.IspÄnderung3;
          coverSheet.Cells[global::Resources.GetString(1641646417)].Value = item.IspÄnderungDatum3;
          coverSheet.Cells[global::Resources.GetString(1641646411)].Value = item.IspÄnderungName3;
          coverSheet.Cells[global::Resources.GetString(1641646405)].Value = item.NameItem;
          coverSheet.Cells[global::Resources.GetString(1641646463)].Value = item.BeschreibungItem;
          coverSheet.Cells[global::Resources.GetString(1641646441)].Value = item.BmkItem;
          coverSheet.Cells[global::Resources.GetString(1641646435)].Value = item.VorBmkItem;
          // The list sheet receives the collected rows. When equipmentRows is empty it is left as
          // the template has it.
          OfficeOpenXml.ExcelWorksheet listSheet = package.Workbook.Worksheets[global::Resources.GetString(1641647767)];
          if (equipmentRows.Count > 0)
          {
            string currentAnlage = string.Empty;
            // The first sheet row used is 5. Each row i goes to sheet row i + rowOffset, and
            // rowOffset grows by one for every inserted group heading.
            int rowOffset = 5;
            for (int index = 0; index < equipmentRows.Count; ++index)
            {
              // A heading row is inserted each time the resolved Anlage value differs from the
              // previous row's. currentAnlage starts empty, so a leading run whose resolved value
              // is empty gets no heading. Example with resolved values A, A, B: a heading goes to
              // row 5 and the data to rows 6 and 7, then a heading goes to row 8 and the data to
              // row 9.
              if (this.anlageResolver.SelectValue(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage) != currentAnlage)
              {
                currentAnlage = this.anlageResolver.SelectValue(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage);
                // The fill colour comes from an HTML colour string held in the resources.
                System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(global::Resources.GetString(1641663646));
                // The range address joins two column names around the current row number, so it
                // covers one row, from one column to another.
                listSheet.Cells[global::Resources.GetString(1641624516) + (rowOffset + index).ToString() + global::Resources.GetString(1641663805) + (rowOffset + index).ToString()].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                listSheet.Cells[global::Resources.GetString(1641624516) + (rowOffset + index).ToString() + global::Resources.GetString(1641663805) + (rowOffset + index).ToString()].Style.Fill.BackgroundColor.SetColor(color);
                // The heading row blanks every listed column except one, which holds the resolved
                // Anlage value written below.
                listSheet.Cells[global::Resources.GetString(1641624516) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628609) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628665) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641614540) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628657) + (index + rowOffset).ToString()].Value = this.anlageResolver.SelectValue(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage);
                listSheet.Cells[global::Resources.GetString(1641614433) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628649) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628641) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628441) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628433) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628425) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628417) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628473) + (index + rowOffset).ToString()].Value = string.Empty;
                listSheet.Cells[global::Resources.GetString(1641628465) + (index + rowOffset).ToString()].Value = string.Empty;
                // Moves every later row down one place, so the data row for this index lands under
                // its heading.
                ++rowOffset;
              }
              // Each cell address is a column name from the resources followed by the sheet row
              // number computed from index and rowOffset.
              listSheet.Cells[global::Resources.GetString(1641624516) + (index + rowOffset).ToString()].Value = equipmentRows[index].SeitenID;
              listSheet.Cells[global::Resources.GetString(1641628609) + (index + rowOffset).ToString()].Value = equipmentRows[index].BetriebsmittelID;
              listSheet.Cells[global::Resources.GetString(1641628665) + (index + rowOffset).ToString()].Value = equipmentRows[index].Gewerk;
              // The alternate-selection call receives both the Anlage pair and the description
              // pair. The next column receives only the value picked from the Anlage pair, the
              // same value used for grouping.
              listSheet.Cells[global::Resources.GetString(1641614540) + (index + rowOffset).ToString()].Value = this.anlageResolver.SelectAlternate(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage, equipmentRows[index].AnlageBeschreibung, equipmentRows[index].L_Anlagenbeschreibung);
              listSheet.Cells[global::Resources.GetString(1641628657) + (index + rowOffset).ToString()].Value = this.anlageResolver.SelectValue(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage);
              listSheet.Cells[global::Resources.GetString(1641614433) + (index + rowOffset).ToString()].Value = equipmentRows[index].Vorzeichen;
              listSheet.Cells[global::Resources.GetString(1641628649) + (index + rowOffset).ToString()].Value = equipmentRows[index].Zähler;
              listSheet.Cells[global::Resources.GetString(1641628641) + (index + rowOffset).ToString()].Value = equipmentRows[index].Funktionstext;
              listSheet.Cells[global::Resources.GetString(1641628441) + (index + rowOffset).ToString()].Value = equipmentRows[index].Graviertext;
              listSheet.Cells[global::Resources.GetString(1641628433) + (index + rowOffset).ToString()].Value = equipmentRows[index].Montageort;
              listSheet.Cells[global::Resources.GetString(1641628425) + (index + rowOffset).ToString()].Value = equipmentRows[index].TechnischeAngabe;
              // This column combines the tree item's VorBmkItem and BmkItem with the row's own
              // fields through the resolver's RenderTokens.
              listSheet.Cells[global::Resources.GetString(1641628417) + (index + rowOffset).ToString()].Value = this.anlageResolver.RenderTokens(item.VorBmkItem, item.BmkItem, this.anlageResolver.SelectValue(equipmentRows[index].Anlage, equipmentRows[index].L_Anlage), equipmentRows[index].Gewerk, equipmentRows[index].Vorzeichen, equipmentRows[index].Zähler, equipmentRows[index].Funktionstext, equipmentRows[index].TechnischeAngabe, equipmentRows[index].Graviertext, equipmentRows[index].Montageort);
              listSheet.Cells[global::Resources.GetString(1641628473) + (index + rowOffset).ToString()].Value = equipmentRows[index].L_Anlage;
              listSheet.Cells[global::Resources.GetString(1641628465) + (index + rowOffset).ToString()].Value = equipmentRows[index].L_Anlagenbeschreibung;
            }
          }
          package.Save();
        }
        GC.Collect();
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Replaces cableRows with the rows returned by one stored query. On any failure an error box
    /// is shown and the method returns normally.
    /// </summary>
    public void LoadCables(string databasePath)
    {
      // The connection string is a resource format string with the database path inserted. The
      // same format is used by ResetDatabase and InsertItems.
      using (System.Data.SQLite.SQLiteConnection sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(global::Resources.GetString(1641614835), databasePath)))
      {
        // ParseViaFramework makes System.Data.SQLite use the framework's connection-string parser
        // instead of its own.
        sqLiteConnection.ParseViaFramework = true;
        try
        {
          // cableRows is replaced before the connection opens. If opening or the query fails,
          // callers see an empty or partly filled list, never the previous contents.
          this.cableRows = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();
          sqLiteConnection.Open();
          using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
          {
            using (System.Data.SQLite.SQLiteTransaction sqLiteTransaction = sqLiteConnection.BeginTransaction())
            {
              command.CommandText = global::Resources.GetString(1641628146);
              // Columns are read by ordinal 0 to 15, so the query's column order must match the
              // property order below. GetString throws on a NULL or non-text value; the loop then
              // stops, and rows already added stay in cableRows.
              System.Data.SQLite.SQLiteDataReader sqLiteDataReader = command.ExecuteReader();
              while (sqLiteDataReader.Read())
              {
                // Verbraucher is true only when column 15 equals the resource string that
                // InsertItems writes for true. The Anlage and Betriebsmittel_ fields start empty,
                // and nothing in this method fills them.
                this.cableRows.Add(new DiagramDesigner.Klassen.ExcelExport_Kabel()
                {
                  SeitenID = sqLiteDataReader.GetString(0),
                  KabelID = sqLiteDataReader.GetString(1),
                  Vorzeichen = sqLiteDataReader.GetString(2),
                  Zähler = sqLiteDataReader.GetString(3),
                  Funktion = sqLiteDataReader.GetString(4),
                  StartPunkt = sqLiteDataReader.GetString(5),
                  Typ = sqLiteDataReader.GetString(6),
                  Querschnitt = sqLiteDataReader.GetString(7),
                  Spannung = sqLiteDataReader.GetString(8),
                  Strom = sqLiteDataReader.GetString(9),
                  Leistung = sqLiteDataReader.GetString(10),
                  Länge = sqLiteDataReader.GetString(11),
                  Bemerkung = sqLiteDataReader.GetString(12),
                  Sonstiges = sqLiteDataReader.GetString(13),
                  Gruppe = sqLiteDataReader.GetString(14),
                  Verbraucher = sqLiteDataReader.GetString(15) == global::Resources.GetString(1641618482),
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
              }
              sqLiteDataReader.Close();
              // The read runs inside a transaction. If an exception is thrown before Commit,
              // disposing the transaction rolls it back.
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection.Close();
        }
        catch (Exception ex)
        {
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        // Runs whether or not the block above failed. Any exception from this second Close is
        // ignored.
        try
        {
          sqLiteConnection.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Runs one stored non-query command against the database at databasePath inside a transaction.
    /// Errors are shown in a message box and not passed on.
    /// </summary>
    public void ResetDatabase(string databasePath)
    {
      using (System.Data.SQLite.SQLiteConnection sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(global::Resources.GetString(1641614835), databasePath)))
      {
        sqLiteConnection.ParseViaFramework = true;
        try
        {
          sqLiteConnection.Open();
          using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
          {
            using (System.Data.SQLite.SQLiteTransaction sqLiteTransaction = sqLiteConnection.BeginTransaction())
            {
              command.CommandText = global::Resources.GetString(1641627933);
              command.ExecuteNonQuery();
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection.Close();
        }
        catch (Exception ex)
        {
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Writes every cable with the same parameterized command inside a single transaction. Either
    /// all rows are committed or, after an exception, the transaction is disposed uncommitted and
    /// rolled back. An empty list commits nothing; a null list throws inside the try and is
    /// reported.
    /// </summary>
    public void InsertItems(string databasePath, List<DiagramDesigner.Klassen.ExcelExport_Kabel> cables)
    {
      using (System.Data.SQLite.SQLiteConnection sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(global::Resources.GetString(1641614835), databasePath)))
      {
        sqLiteConnection.ParseViaFramework = true;
        try
        {
          sqLiteConnection.Open();
          using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
          {
            using (System.Data.SQLite.SQLiteTransaction sqLiteTransaction = sqLiteConnection.BeginTransaction())
            {
              foreach (DiagramDesigner.Klassen.ExcelExport_Kabel exportKabel in cables)
              {
                string str = global::Resources.GetString(1641619672);
                // The command text is joined from two resource strings and is the same on every
                // pass of the loop.
                string commandText = str + global::Resources.GetString(1641619553);
                command.CommandText = commandText;
                // Parameters are cleared on each pass, so every execution binds only the current
                // cable's 16 values.
                command.Parameters.Clear();
                command.Parameters.AddWithValue(global::Resources.GetString(1641615913), exportKabel.SeitenID);
                command.Parameters.AddWithValue(global::Resources.GetString(1641615961), exportKabel.KabelID);
                command.Parameters.AddWithValue(global::Resources.GetString(1641615957), exportKabel.Vorzeichen);
                command.Parameters.AddWithValue(global::Resources.GetString(1641615943), exportKabel.Zähler);
                command.Parameters.AddWithValue(global::Resources.GetString(1641617365), exportKabel.Funktion);
                command.Parameters.AddWithValue(global::Resources.GetString(1641619761), exportKabel.StartPunkt);
                command.Parameters.AddWithValue(global::Resources.GetString(1641617383), exportKabel.Typ);
                command.Parameters.AddWithValue(global::Resources.GetString(1641619747), exportKabel.Querschnitt);
                command.Parameters.AddWithValue(global::Resources.GetString(1641618761), exportKabel.Spannung);
                command.Parameters.AddWithValue(global::Resources.GetString(1641618809), exportKabel.Strom);
                command.Parameters.AddWithValue(global::Resources.GetString(1641618806), exportKabel.Leistung);
                command.Parameters.AddWithValue(global::Resources.GetString(1641619798), exportKabel.Länge);
                command.Parameters.AddWithValue(global::Resources.GetString(1641617170), exportKabel.Bemerkung);
                command.Parameters.AddWithValue(global::Resources.GetString(1641617155), exportKabel.Sonstiges);
                command.Parameters.AddWithValue(global::Resources.GetString(1641619779), exportKabel.Gruppe);
                // Booleans are stored as one of two resource strings. The true value is the one
                // LoadCables compares column 15 with, so a stored row reads back with the same
                // flag.
                command.Parameters.AddWithValue(global::Resources.GetString(1641619825), exportKabel.Verbraucher ? global::Resources.GetString(1641618482) : global::Resources.GetString(1641618438));
                command.ExecuteNonQuery();
              }
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection.Close();
        }
        catch (Exception ex)
        {
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Returns a new sorted list and leaves the input list unchanged. The primary key compares
    /// Betriebsmittel_Vorzeichen, Betriebsmittel_Zähler, Zähler and SeitenID as a sequence through
    /// SequenceComparer. Rows that key leaves tied are ordered by how many digits SeitenID holds,
    /// then by SeitenID itself; for example "a1b23" counts 3. OrderBy is stable, so rows equal on
    /// both keys keep their input order. A null SeitenID makes the digit count throw.
    /// </summary>
    public List<DiagramDesigner.Klassen.ExcelExport_Kabel> SortItems(List<DiagramDesigner.Klassen.ExcelExport_Kabel> cables)
    {
      return cables.OrderBy<DiagramDesigner.Klassen.ExcelExport_Kabel, IEnumerable<object>>(cable => new object[4]
      {
        cable.Betriebsmittel_Vorzeichen,
        cable.Betriebsmittel_Zähler,
        cable.Zähler,
        cable.SeitenID
      }, new SequenceComparer<object>()).ThenBy<DiagramDesigner.Klassen.ExcelExport_Kabel, IEnumerable<object>>(cable => new object[2]
      {
        cable.SeitenID.ToCharArray().Where(char.IsDigit).Count(),
        cable.SeitenID
      }, new SequenceComparer<object>()).ToList();
    }
  }
}
