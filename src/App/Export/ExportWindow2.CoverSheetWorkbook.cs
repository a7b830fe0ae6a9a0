/*
 * Exports a selected document-tree schema to an Excel workbook built from a template. The click
 * handler asks the user for a target path, sets the extension from the chosen filter, passes the
 * path and filter index to ExportExcelFile, and adds the path to the session's recent files.
 * ExportToExcel2 copies a template to the target and reads the schema's .isp data. It then merges
 * articles that share an order number, sorts them, and writes the schema's header fields to
 * "Deckblatt" and one row per article to "Auflistung" using EPPlus.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using OfficeOpenXml;

namespace App.Export
{
  public sealed partial class ExportWindow2 : MetroWindow
  {
    /// <summary>
    /// Builds the export by copying a template to Pfad and then filling its "Deckblatt" and
    /// "Auflistung" sheets. DokumentArt 2 selects the macro template; 1 and any other value select
    /// the plain template. Every exception is passed on to the caller, and a failed export may
    /// leave a partly written or missing file.
    /// </summary>
    private void ExportToExcel2(DocumentTreeItem Schema, string Pfad, int DokumentArt)
    {
      try
      {
        // File.Copy below is called without the overwrite flag and throws if the target exists, so
        // an existing file at Pfad is removed first.
        if (File.Exists(Pfad))
        {
          File.Delete(Pfad);
        }

        switch (DokumentArt)
        {
          case 1:
            // Templates are read from the directory given by the current context, not from the app
            // directory used for the .isp data.
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + @"\InstallationsSchemaBasis.xlsx", Pfad);
            break;
          case 2:
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + @"\InstallationsSchemaBasisM.xlsm", Pfad);
            break;
          default:
            File.Copy(ContextHolder.GetCurrent().GetTemplateDirectory() + @"\InstallationsSchemaBasis.xlsx", Pfad);
            break;
        }

        // Both loaders get the same .isp file, named after the schema's GuidItem in the app
        // directory; the merge below reads its input from the articles2 field.
        LoadItems(AppSession.GetInstance().GetAppDirectory() + @"\" + Schema.GuidItem.ToString() + ".isp");
        LoadArticles2(AppSession.GetInstance().GetAppDirectory() + @"\" + Schema.GuidItem.ToString() + ".isp");

        // The loop walks a copy of articles2, so ExportItems is built as a separate list of new
        // objects rather than by editing the loaded articles.
        List<ExcelExport_Artikel> temp = new List<ExcelExport_Artikel>();
        temp.AddRange(articles2);
        List<ExcelExport_Artikel> ExportItems = new List<ExcelExport_Artikel>();

        foreach (var item in temp)
        {
          // Articles with equal Bestellnummer are merged into the first one seen: its Menge
          // becomes the numeric sum and all its other fields stay as they were.
          if (ExportItems.Exists(e => e.Bestellnummer.Equals(item.Bestellnummer)))
          {
            string temp1 = ExportItems.First(e => e.Bestellnummer.Equals(item.Bestellnummer)).Menge;
            string temp2 = item.Menge;
            double term1;
            // A Menge that does not parse counts as 0, for example "abc" plus "3" gives "3", and
            // "2" plus "3.5" gives "5.5". Parsing and ToString use the current culture.
            double.TryParse(temp1, out term1);
            double term2;
            // If the incoming Menge does not parse, the stored Menge is left unchanged rather than
            // being replaced.
            if (double.TryParse(temp2, out term2))
            {
              ExportItems.First(e => e.Bestellnummer.Equals(item.Bestellnummer)).Menge = (term1 + term2).ToString();
            }
          }
          else
          {
            // A new entry copies the article's data fields but clears SeitenID, ArtikelID,
            // Funktion, the Anlage fields, Gewerk and every Betriebsmittel field, and sets Schein
            // to false.
            ExportItems.Add(new ExcelExport_Artikel()
            {
              SeitenID = string.Empty,
              ArtikelID = string.Empty,
              Produktgruppe = item.Produktgruppe,
              Bezeichnung = item.Bezeichnung,
              Beschreibung = item.Beschreibung,
              Menge = item.Menge,
              Einheit = item.Einheit,
              EP = item.EP,
              Hersteller = item.Hersteller,
              HerstellerKurz = item.HerstellerKurz,
              Lieferant = item.Lieferant,
              Bestellnummer = item.Bestellnummer,
              EAN = item.EAN,
              Datenblatt = item.Datenblatt,
              Bauseits = item.Bauseits,
              Spannung = item.Spannung,
              Strom = item.Strom,
              Leistung = item.Leistung,
              Bemerkung = item.Bemerkung,
              Sonstiges = item.Sonstiges,
              Bereich = item.Bereich,
              Positionsart = item.Positionsart,
              LvKurz = item.LvKurz,
              LvLang = item.LvLang,
              Datei1Funktion = item.Datei1Funktion,
              Datei1Pfad = item.Datei1Pfad,
              Datei2Funktion = item.Datei2Funktion,
              Datei2Pfad = item.Datei2Pfad,
              Datei3Funktion = item.Datei3Funktion,
              Datei3Pfad = item.Datei3Pfad,
              Datei4Funktion = item.Datei4Funktion,
              Datei4Pfad = item.Datei4Pfad,
              Funktion = string.Empty,
              Schein = false,
              ZF1 = item.ZF1,
              ZF2 = item.ZF2,
              FX1 = item.FX1,
              FX2 = item.FX2,
              FX3 = item.FX3,
              FX4 = item.FX4,
              FX5 = item.FX5,
              FX6 = item.FX6,
              FX7 = item.FX7,
              FX8 = item.FX8,
              FX9 = item.FX9,
              FX10 = item.FX10,
              FX11 = item.FX11,
              FX12 = item.FX12,
              FX13 = item.FX13,
              FX14 = item.FX14,
              FX15 = item.FX15,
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
        }

        // The sorted order decides which row each article gets in "Auflistung".
        ExportItems = SortItems(ExportItems);

        // The package opens the file just copied from the template, so the template's sheets,
        // formatting and any macros are the starting point.
        using (ExcelPackage package = new ExcelPackage(new FileInfo(Pfad)))
        {
          // Only for DokumentArt 2 does the workbook get a VBA project created when it has none,
          // so the macro-enabled output carries one.
          if (package.Workbook.VbaProject == null && DokumentArt == 2)
          {
            package.Workbook.CreateVBAProject();
          }

          // EPPlus returns null for a sheet name it cannot find, so a template without "Deckblatt"
          // fails here with a NullReferenceException that reaches the caller.
          ExcelWorksheet worksheet = package.Workbook.Worksheets["Deckblatt"];
          // Column F rows 7 to 12 take the project header. Row 13 is not written here.
          worksheet.Cells["F7"].Value = Schema.IspErstellerFirma;
          worksheet.Cells["F8"].Value = Schema.IspKunde;
          worksheet.Cells["F9"].Value = Schema.IspProjekt;
          worksheet.Cells["F10"].Value = Schema.IspHinweis;
          worksheet.Cells["F11"].Value = Schema.IspKommission;
          worksheet.Cells["F12"].Value = Schema.IspZeichnungsnummer;
          // Rows 14 to 17 hold the author and checker, each followed by its date.
          worksheet.Cells["F14"].Value = Schema.IspErsteller;
          worksheet.Cells["F15"].Value = Schema.IspErstellerDatum;
          worksheet.Cells["F16"].Value = Schema.IspGeprüft;
          worksheet.Cells["F17"].Value = Schema.IspGeprüftDatum;

          // Three change entries follow, each using three rows in the order change, date, name:
          // rows 18-20, 21-23 and 24-26.
          worksheet.Cells["F18"].Value = Schema.IspÄnderung1;
          worksheet.Cells["F19"].Value = Schema.IspÄnderungDatum1;
          worksheet.Cells["F20"].Value = Schema.IspÄnderungName1;
          worksheet.Cells["F21"].Value = Schema.IspÄnderung2;
          worksheet.Cells["F22"].Value = Schema.IspÄnderungDatum2;
          worksheet.Cells["F23"].Value = Schema.IspÄnderungName2;
          worksheet.Cells["F24"].Value = Schema.IspÄnderung3;
          worksheet.Cells["F25"].Value = Schema.IspÄnderungDatum3;
          worksheet.Cells["F26"].Value = Schema.IspÄnderungName3;

          // The schema item's own name, description and the two Bmk values go to column G, rows 27
          // to 30.
          worksheet.Cells["G27"].Value = Schema.NameItem;
          worksheet.Cells["G28"].Value = Schema.BeschreibungItem;
          worksheet.Cells["G29"].Value = Schema.BmkItem;
          worksheet.Cells["G30"].Value = Schema.VorBmkItem;

          ExcelWorksheet worksheetAuflistung = package.Workbook.Worksheets["Auflistung"];

          if (ExportItems.Count > 0)
          {
            // Item i is written to row i + 5, for example the first item to row 5 and the third to
            // row 7.
            int StartRow = 5;
            int Count = 0;
            for (int i = 0; i < ExportItems.Count; i++)
            {
              bool Export = true;
              double Test;
              // A Menge that does not parse counts as 0 here, so a Schein item with an unreadable
              // quantity is skipped as well.
              double.TryParse(ExportItems[i].Menge, out Test);
              // Items marked Schein with a quantity of zero are left out. Because the row number
              // comes from i, a skipped item leaves its row empty rather than moving later items
              // up.
              if (ExportItems[i].Schein && Test == 0)
              {
                Export = false;
              }

              if (Export)
              {
                worksheetAuflistung.Cells["A" + (i + StartRow).ToString()].Value = ExportItems[i].Produktgruppe;
                worksheetAuflistung.Cells["B" + (i + StartRow).ToString()].Value = ExportItems[i].Bezeichnung;
                worksheetAuflistung.Cells["C" + (i + StartRow).ToString()].Value = ExportItems[i].Beschreibung;
                // Menge is written as the stored string, so the cell holds text rather than a
                // number.
                worksheetAuflistung.Cells["D" + (i + StartRow).ToString()].Value = ExportItems[i].Menge;
                worksheetAuflistung.Cells["E" + (i + StartRow).ToString()].Value = ExportItems[i].Einheit;
                worksheetAuflistung.Cells["F" + (i + StartRow).ToString()].Value = ExportItems[i].EP;
                worksheetAuflistung.Cells["G" + (i + StartRow).ToString()].Value = ExportItems[i].Hersteller;
                worksheetAuflistung.Cells["H" + (i + StartRow).ToString()].Value = ExportItems[i].HerstellerKurz;
                worksheetAuflistung.Cells["I" + (i + StartRow).ToString()].Value = ExportItems[i].Lieferant;
                worksheetAuflistung.Cells["J" + (i + StartRow).ToString()].Value = ExportItems[i].Bestellnummer;
                worksheetAuflistung.Cells["K" + (i + StartRow).ToString()].Value = ExportItems[i].EAN;
                // Boolean fields are written as the words "Ja" or "Nein"; the same applies to
                // Schein in column AE.
                worksheetAuflistung.Cells["L" + (i + StartRow).ToString()].Value = ExportItems[i].Bauseits ? "Ja" : "Nein";
                worksheetAuflistung.Cells["M" + (i + StartRow).ToString()].Value = ExportItems[i].Spannung;
                worksheetAuflistung.Cells["N" + (i + StartRow).ToString()].Value = ExportItems[i].Strom;
                worksheetAuflistung.Cells["O" + (i + StartRow).ToString()].Value = ExportItems[i].Leistung;
                worksheetAuflistung.Cells["P" + (i + StartRow).ToString()].Value = ExportItems[i].Bemerkung;
                worksheetAuflistung.Cells["Q" + (i + StartRow).ToString()].Value = ExportItems[i].Sonstiges;
                worksheetAuflistung.Cells["R" + (i + StartRow).ToString()].Value = ExportItems[i].Bereich;
                worksheetAuflistung.Cells["S" + (i + StartRow).ToString()].Value = ExportItems[i].Positionsart;
                worksheetAuflistung.Cells["T" + (i + StartRow).ToString()].Value = ExportItems[i].LvKurz;
                worksheetAuflistung.Cells["U" + (i + StartRow).ToString()].Value = ExportItems[i].LvLang;
                worksheetAuflistung.Cells["V" + (i + StartRow).ToString()].Value = ExportItems[i].Datei1Funktion;
                worksheetAuflistung.Cells["W" + (i + StartRow).ToString()].Value = ExportItems[i].Datei1Pfad;
                worksheetAuflistung.Cells["X" + (i + StartRow).ToString()].Value = ExportItems[i].Datei2Funktion;
                worksheetAuflistung.Cells["Y" + (i + StartRow).ToString()].Value = ExportItems[i].Datei2Pfad;
                worksheetAuflistung.Cells["Z" + (i + StartRow).ToString()].Value = ExportItems[i].Datei3Funktion;
                worksheetAuflistung.Cells["AA" + (i + StartRow).ToString()].Value = ExportItems[i].Datei3Pfad;
                worksheetAuflistung.Cells["AB" + (i + StartRow).ToString()].Value = ExportItems[i].Datei4Funktion;
                worksheetAuflistung.Cells["AC" + (i + StartRow).ToString()].Value = ExportItems[i].Datei4Pfad;
                worksheetAuflistung.Cells["AD" + (i + StartRow).ToString()].Value = ExportItems[i].Funktion;
                worksheetAuflistung.Cells["AE" + (i + StartRow).ToString()].Value = ExportItems[i].Schein ? "Ja" : "Nein";
                // Columns AF to AV hold ZF1, ZF2 and FX1 to FX15 in order, one field per column.
                worksheetAuflistung.Cells["AF" + (i + StartRow).ToString()].Value = ExportItems[i].ZF1;
                worksheetAuflistung.Cells["AG" + (i + StartRow).ToString()].Value = ExportItems[i].ZF2;
                worksheetAuflistung.Cells["AH" + (i + StartRow).ToString()].Value = ExportItems[i].FX1;
                worksheetAuflistung.Cells["AI" + (i + StartRow).ToString()].Value = ExportItems[i].FX2;
                worksheetAuflistung.Cells["AJ" + (i + StartRow).ToString()].Value = ExportItems[i].FX3;
                worksheetAuflistung.Cells["AK" + (i + StartRow).ToString()].Value = ExportItems[i].FX4;
                worksheetAuflistung.Cells["AL" + (i + StartRow).ToString()].Value = ExportItems[i].FX5;
                worksheetAuflistung.Cells["AM" + (i + StartRow).ToString()].Value = ExportItems[i].FX6;
                worksheetAuflistung.Cells["AN" + (i + StartRow).ToString()].Value = ExportItems[i].FX7;
                worksheetAuflistung.Cells["AO" + (i + StartRow).ToString()].Value = ExportItems[i].FX8;
                worksheetAuflistung.Cells["AP" + (i + StartRow).ToString()].Value = ExportItems[i].FX9;
                worksheetAuflistung.Cells["AQ" + (i + StartRow).ToString()].Value = ExportItems[i].FX10;
                worksheetAuflistung.Cells["AR" + (i + StartRow).ToString()].Value = ExportItems[i].FX11;
                worksheetAuflistung.Cells["AS" + (i + StartRow).ToString()].Value = ExportItems[i].FX12;
                worksheetAuflistung.Cells["AT" + (i + StartRow).ToString()].Value = ExportItems[i].FX13;
                worksheetAuflistung.Cells["AU" + (i + StartRow).ToString()].Value = ExportItems[i].FX14;
                worksheetAuflistung.Cells["AV" + (i + StartRow).ToString()].Value = ExportItems[i].FX15;
                Count++;
              }
            }
          }

          package.Save();
        }

        // A full garbage collection is forced after the package has been saved and disposed.
        GC.Collect();
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Handles the export button. It does nothing when no DocumentTreeItem is selected. Otherwise
    /// it shows a save dialog, builds the final path and exports. Any exception, from the dialog or
    /// the export, is shown in a message box with its stack trace.
    /// </summary>
    private void OnExportClicked(Object sender, RoutedEventArgs e)
    {
      try
      {
        // The selection is cast with "as", so a selected node of another type counts the same as
        // no selection.
        DocumentTreeItem ItemClick = ItemTree.SelectedItem as DocumentTreeItem;
        if (ItemClick == null)
        {
          return;
        }

        CommonSaveFileDialog dialog = new CommonSaveFileDialog();
        dialog.Title = "Pfad auswählen, um DOKU zu speichern";
        dialog.InitialDirectory = AppSession.GetInstance().GetAppDirectory() + @"\";
        dialog.AddToMostRecentlyUsedList = false;

        dialog.DefaultDirectory = AppSession.GetInstance().GetAppDirectory() + @"\";
        // EnsureFileExists is off so a new file name is accepted; the export itself deletes any
        // existing target before copying.
        dialog.EnsureFileExists = false;
        dialog.EnsurePathExists = true;
        dialog.EnsureReadOnly = false;
        dialog.EnsureValidNames = true;
        dialog.ShowPlacesList = true;

        dialog.DefaultExtension = ".xlsx";
        // The default file name appends the fixed text "_Änderung DATUM" to the item name; no date
        // is filled in.
        dialog.DefaultFileName = ItemClick.NameItem + "_Änderung DATUM";

        dialog.AlwaysAppendDefaultExtension = false;

        dialog.Filters.Add(new CommonFileDialogFilter("Excel-Arbeitsmappe|*.xlsx", "*.xlsx"));
        // Both filters share one display name, but the second matches *.xlsm. Its position as the
        // second filter is what the switch below maps to the .xlsm extension.
        dialog.Filters.Add(new CommonFileDialogFilter("Excel-Arbeitsmappe|*.xlsx", "*.xlsm"));
        if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
        {
          // The wait cursor stays on until the reset after the try block, which runs whether the
          // export succeeds or fails.
          Mouse.OverrideCursor = Cursors.Wait;

          string Pfad = new FileInfo(dialog.FileName).Name;
          // Whatever follows the last dot is dropped and replaced from the selected filter. For
          // example, "Plan_v1.2.xlsx" with the second filter becomes "Plan_v1.2.xlsm". A name with
          // no dot makes Substring throw, and that error is shown by the catch below.
          Pfad = Pfad.Substring(0, Pfad.LastIndexOf(@"."));
          switch (dialog.SelectedFileTypeIndex)
          {
            case 1:
              Pfad += ".xlsx";
              break;
            case 2:
              Pfad += ".xlsm";
              break;
            default:
              Pfad += ".xlsx";
              break;
          }

          // The file name is put back together with the directory the user chose in the dialog.
          Pfad = Path.GetDirectoryName(dialog.FileName) + @"\" + Pfad;

          // The filter index also goes to the export as the document type, so index 2 pairs the
          // .xlsm name with the macro choice.
          ExportExcelFile(ItemClick, Pfad, dialog.SelectedFileTypeIndex);
          
          // The entry is added to the session list in memory. A failed export throws before
          // this point, so the catch below reports it and no entry is added.
          List<RecentFileEntry> Ps = AppSession.GetInstance().GetRecentFiles();
          RecentFile pad = new RecentFile();
          pad.Pfad = Pfad;
          pad.SetTimestamp(DateTime.Now);
          Ps.Add(pad);
        }
      }
      catch (Exception ex)
      {
        // The stack trace is used as the message text and the exception message as the title.
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }

      // This runs after both success and failure. An early return for no selection skips it, but
      // the cursor has not been changed at that point.
      Mouse.OverrideCursor = null;
    }
  }
}
