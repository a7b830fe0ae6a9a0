/*
 * Builds an installation-list workbook for one tree item: it copies a template to the target path,
 * merges the article entries loaded from the item's temp XML, and writes a cover sheet plus one
 * row per merged article. The steps run in a fixed order: delete any old file, copy the template,
 * run the three loaders, merge articleRows and articles2 by summing quantities, sort, then open
 * the copy with EPPlus, fill it and save it in place. A templateType of 2 selects the
 * macro-enabled template, and any other value selects the plain one. Exceptions are not handled
 * here and reach the caller.
 */
using MahApps.Metro.Controls;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Markup;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Writes the export to filePath, replacing whatever is there. The copied template must
        /// contain worksheets named "Deckblatt" and "Installationsliste", because both are looked
        /// up by name and written to without a check. The item's temp XML must also exist before
        /// the call.
        /// </summary>
        private void ExportExcelFile(DocumentTreeItem item, string filePath, int templateType)
        {
            try
            {
                // File.Copy without the overwrite flag throws when the destination exists, so an
                // old export at filePath has to be removed before the template is copied.
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                // Only 2 picks the .xlsm template. 1, 0, negative numbers and any other value all
                // fall through to the .xlsx copy.
                switch (templateType)
                {
                    case 1:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + "/Template/Vorlagen/Installationsliste_Vorlage.xlsx", filePath);
                        break;
                    case 2:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + "/Template/Vorlagen/Installationsliste_Vorlage.xlsm", filePath);
                        break;
                    default:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + "/Template/Vorlagen/Installationsliste_Vorlage.xlsx", filePath);
                        break;
                }
                // All three loaders read the same per-item temp file named after the item's GUID.
                // That file must already exist, or the export ends in the catch below, which
                // passes the error on to the caller, without writing any rows.
                this.LoadItems(AppSession.Instance().GetProjectFolder() + "/Temp/" + item.GuidItem.ToString() + ".xml");
                this.LoadArticles(AppSession.Instance().GetProjectFolder() + "/Temp/" + item.GuidItem.ToString() + ".xml");
                this.LoadArticles2(AppSession.Instance().GetProjectFolder() + "/Temp/" + item.GuidItem.ToString() + ".xml");
                // The merge input is articleRows followed by articles2, read as they stand after
                // the three loader calls above. The loaders must therefore run first.
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> list = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                list.AddRange(this.articleRows);
                list.AddRange(this.articles2);
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> list2 = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                // Two entries are merged when the matcher predicate says they are the same
                // article. The first occurrence supplies every copied field, and later ones only
                // add to its quantity. Entries from articleRows therefore take precedence over articles2
                // because of the order of AddRange above.
                using (List<DiagramDesigner.Klassen.ExcelExport_Artikel>.Enumerator enumerator = list.GetEnumerator())
                {
                    for (; enumerator.MoveNext(); )
                    {
                        // A fresh matcher is made for each entry so that its Item is the current
                        // entry. Its IsSameArticle method group is then the predicate that Exists
                        // and First use to search the merged list.
                        ExportWindow2.ArticleMerger matcher = new ExportWindow2.ArticleMerger();
                        matcher.Item = enumerator.Current;
                        if (list2.Exists(matcher.IsSameArticle))
                        {
                            string sValue = list2.First(matcher.IsSameArticle).Menge;
                            string sValue2 = matcher.Item.Menge;
                            // The existing quantity is parsed with the current culture. If it is
                            // not a number, TryParse leaves dValue at 0, so the existing text is
                            // replaced by the new quantity alone. For example, "abc" plus "3"
                            // becomes "3".
                            double dValue;
                            double.TryParse(sValue, out dValue);
                            // If the incoming quantity does not parse, the merged entry keeps its
                            // old Menge unchanged. If both parse, "2" plus "3" is stored back as
                            // "5", formatted with the current culture.
                            if (double.TryParse(sValue2, out double num))
                            {
                                list2.First(matcher.IsSameArticle).Menge = (dValue + num).ToString();
                            }
                        }
                        else
                        {
                            // A new entry copies the article data but clears SeitenID, ArtikelID
                            // and the Anlage, Gewerk and Betriebsmittel fields. Merged rows are
                            // therefore not tied to one page, article instance or equipment tag.
                            list2.Add(new DiagramDesigner.Klassen.ExcelExport_Artikel
                            {
                                SeitenID = string.Empty,
                                ArtikelID = string.Empty,
                                Produktgruppe = matcher.Item.Produktgruppe,
                                Bezeichnung = matcher.Item.Bezeichnung,
                                Beschreibung = matcher.Item.Beschreibung,
                                Menge = matcher.Item.Menge,
                                Einheit = matcher.Item.Einheit,
                                EP = matcher.Item.EP,
                                Hersteller = matcher.Item.Hersteller,
                                HerstellerKurz = matcher.Item.HerstellerKurz,
                                Lieferant = matcher.Item.Lieferant,
                                Bestellnummer = matcher.Item.Bestellnummer,
                                EAN = matcher.Item.EAN,
                                Datenblatt = matcher.Item.Datenblatt,
                                Bauseits = matcher.Item.Bauseits,
                                Spannung = matcher.Item.Spannung,
                                Strom = matcher.Item.Strom,
                                Leistung = matcher.Item.Leistung,
                                Bemerkung = matcher.Item.Bemerkung,
                                Sonstiges = matcher.Item.Sonstiges,
                                Bereich = matcher.Item.Bereich,
                                Positionsart = matcher.Item.Positionsart,
                                LvKurz = matcher.Item.LvKurz,
                                LvLang = matcher.Item.LvLang,
                                Datei1Funktion = matcher.Item.Datei1Funktion,
                                Datei1Pfad = matcher.Item.Datei1Pfad,
                                Datei2Funktion = matcher.Item.Datei2Funktion,
                                Datei2Pfad = matcher.Item.Datei2Pfad,
                                Datei3Funktion = matcher.Item.Datei3Funktion,
                                Datei3Pfad = matcher.Item.Datei3Pfad,
                                Datei4Funktion = matcher.Item.Datei4Funktion,
                                Datei4Pfad = matcher.Item.Datei4Pfad,
                                Funktion = matcher.Item.Funktion,
                                Schein = matcher.Item.Schein,
                                ZF1 = matcher.Item.ZF1,
                                ZF2 = matcher.Item.ZF2,
                                FX1 = matcher.Item.FX1,
                                FX2 = matcher.Item.FX2,
                                FX3 = matcher.Item.FX3,
                                FX4 = matcher.Item.FX4,
                                FX5 = matcher.Item.FX5,
                                FX6 = matcher.Item.FX6,
                                FX7 = matcher.Item.FX7,
                                FX8 = matcher.Item.FX8,
                                FX9 = matcher.Item.FX9,
                                FX10 = matcher.Item.FX10,
                                FX11 = matcher.Item.FX11,
                                FX12 = matcher.Item.FX12,
                                FX13 = matcher.Item.FX13,
                                FX14 = matcher.Item.FX14,
                                FX15 = matcher.Item.FX15,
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
                }
                // The sorted list replaces list2, so the order of rows on the sheet is whatever
                // SortItems returns.
                list2 = this.SortItems(list2);
                // The package opens the template copy at filePath, and Save at the end writes the
                // filled workbook back to that same file.
                using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(filePath)))
                {
                    // When templateType is 2 (the .xlsm copy) and the template holds no VBA
                    // project, one is created before anything is written. Templates that already
                    // have one keep it.
                    if (excelPackage.Workbook.VbaProject == null && templateType == 2)
                    {
                        excelPackage.Workbook.CreateVBAProject();
                    }
                    // Cover sheet: column T holds the project header, approval and three change
                    // blocks. G38, G40 and R40 hold the item's own name, description and tag.
                    ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets["Deckblatt"];
                    excelWorksheet.Cells["T20"].Value = item.IspErstellerFirma;
                    excelWorksheet.Cells["T19"].Value = item.IspKunde;
                    excelWorksheet.Cells["T18"].Value = item.IspProjekt;
                    excelWorksheet.Cells["T23"].Value = item.IspHinweis;
                    excelWorksheet.Cells["T22"].Value = item.IspKommission;
                    excelWorksheet.Cells["T21"].Value = item.IspZeichnungsnummer;
                    excelWorksheet.Cells["T24"].Value = item.IspErsteller;
                    excelWorksheet.Cells["T25"].Value = item.IspErstellerDatum;
                    excelWorksheet.Cells["T26"].Value = item.IspGeprüft;
                    excelWorksheet.Cells["T27"].Value = item.IspGeprüftDatum;
                    excelWorksheet.Cells["T30"].Value = item.IspÄnderung1;
                    excelWorksheet.Cells["T31"].Value = item.IspÄnderungDatum1;
                    excelWorksheet.Cells["T32"].Value = item.IspÄnderungName1;
                    excelWorksheet.Cells["T34"].Value = item.IspÄnderung2;
                    excelWorksheet.Cells["T35"].Value = item.IspÄnderungDatum2;
                    excelWorksheet.Cells["T36"].Value = item.IspÄnderungName2;
                    excelWorksheet.Cells["T38"].Value = item.IspÄnderung3;
                    excelWorksheet.Cells["T39"].Value = item.IspÄnderungDatum3;
                    excelWorksheet.Cells["T40"].Value = item.IspÄnderungName3;
                    excelWorksheet.Cells["G38"].Value = item.NameItem;
                    excelWorksheet.Cells["G40"].Value = item.BeschreibungItem;
                    // The two tag parts are joined with no separator in one cell.
                    excelWorksheet.Cells["R40"].Value = item.VorBmkItem + item.BmkItem;
                    ExcelWorksheet excelWorksheet2 = excelPackage.Workbook.Worksheets["Installationsliste"];
                    // With no merged articles, the list sheet is left as the template has it, but
                    // the cover sheet is still filled and the file is still saved.
                    if (list2.Count > 0)
                    {
                        // Data rows start at worksheet row 5, so list index 0 goes to row 5.
                        int num2 = 5;
                        int num3 = 0;
                        for (int i = 0; i < list2.Count; i++)
                        {
                            bool flag = true;
                            double dValue2;
                            // A Menge that does not parse counts as 0 here. An entry with Schein
                            // set is left out when its quantity is 0 or unreadable, for example
                            // Schein true with Menge "". An entry with Schein false is written
                            // even with Menge "0".
                            double.TryParse(list2[i].Menge, out dValue2);
                            if (list2[i].Schein && dValue2 == 0.0)
                            {
                                flag = false;
                            }
                            if (flag)
                            {
                                // The row number comes from the list index i, not from the count
                                // of written rows. A skipped entry therefore leaves its row empty:
                                // if index 3 is skipped, row 8 stays blank and index 4 goes to row
                                // 9.
                                excelWorksheet2.Cells["A" + (i + num2).ToString()].Value = list2[i].Produktgruppe;
                                excelWorksheet2.Cells["D" + (i + num2).ToString()].Value = list2[i].Bezeichnung;
                                excelWorksheet2.Cells["I" + (i + num2).ToString()].Value = list2[i].Beschreibung;
                                excelWorksheet2.Cells["N" + (i + num2).ToString()].Value = list2[i].Menge;
                                excelWorksheet2.Cells["O" + (i + num2).ToString()].Value = list2[i].Einheit;
                                excelWorksheet2.Cells["P" + (i + num2).ToString()].Value = list2[i].EP;
                                excelWorksheet2.Cells["Q" + (i + num2).ToString()].Value = list2[i].Hersteller;
                                excelWorksheet2.Cells["R" + (i + num2).ToString()].Value = list2[i].HerstellerKurz;
                                excelWorksheet2.Cells["S" + (i + num2).ToString()].Value = list2[i].Lieferant;
                                excelWorksheet2.Cells["T" + (i + num2).ToString()].Value = list2[i].Bestellnummer;
                                excelWorksheet2.Cells["U" + (i + num2).ToString()].Value = list2[i].EAN;
                                // Bauseits is written as the text "Ja" or "Nein" rather than as a
                                // boolean cell value.
                                excelWorksheet2.Cells["V" + (i + num2).ToString()].Value = (list2[i].Bauseits ? "Ja" : "Nein");
                                excelWorksheet2.Cells["W" + (i + num2).ToString()].Value = list2[i].Spannung;
                                excelWorksheet2.Cells["X" + (i + num2).ToString()].Value = list2[i].Strom;
                                excelWorksheet2.Cells["Y" + (i + num2).ToString()].Value = list2[i].Leistung;
                                excelWorksheet2.Cells["Z" + (i + num2).ToString()].Value = list2[i].Bemerkung;
                                excelWorksheet2.Cells["AA" + (i + num2).ToString()].Value = list2[i].Sonstiges;
                                excelWorksheet2.Cells["AB" + (i + num2).ToString()].Value = list2[i].Bereich;
                                excelWorksheet2.Cells["AC" + (i + num2).ToString()].Value = list2[i].Positionsart;
                                excelWorksheet2.Cells["AD" + (i + num2).ToString()].Value = list2[i].LvKurz;
                                excelWorksheet2.Cells["AE" + (i + num2).ToString()].Value = list2[i].LvLang;
                                excelWorksheet2.Cells["AF" + (i + num2).ToString()].Value = list2[i].Datei1Funktion;
                                excelWorksheet2.Cells["AG" + (i + num2).ToString()].Value = list2[i].Datei1Pfad;
                                excelWorksheet2.Cells["AH" + (i + num2).ToString()].Value = list2[i].Datei2Funktion;
                                excelWorksheet2.Cells["AI" + (i + num2).ToString()].Value = list2[i].Datei2Pfad;
                                excelWorksheet2.Cells["AJ" + (i + num2).ToString()].Value = list2[i].Datei3Funktion;
                                excelWorksheet2.Cells["AK" + (i + num2).ToString()].Value = list2[i].Datei3Pfad;
                                excelWorksheet2.Cells["AL" + (i + num2).ToString()].Value = list2[i].Datei4Funktion;
                                excelWorksheet2.Cells["AM" + (i + num2).ToString()].Value = list2[i].Datei4Pfad;
                                // Columns AN and AO are set to empty strings, and ZF1 follows in
                                // AP. The Funktion and Schein fields copied during the merge are
                                // not written to any column.
                                excelWorksheet2.Cells["AN" + (i + num2).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells["AO" + (i + num2).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells["AP" + (i + num2).ToString()].Value = list2[i].ZF1;
                                excelWorksheet2.Cells["AQ" + (i + num2).ToString()].Value = list2[i].ZF2;
                                excelWorksheet2.Cells["AR" + (i + num2).ToString()].Value = list2[i].FX1;
                                excelWorksheet2.Cells["AS" + (i + num2).ToString()].Value = list2[i].FX2;
                                excelWorksheet2.Cells["AT" + (i + num2).ToString()].Value = list2[i].FX3;
                                excelWorksheet2.Cells["AU" + (i + num2).ToString()].Value = list2[i].FX4;
                                excelWorksheet2.Cells["AV" + (i + num2).ToString()].Value = list2[i].FX5;
                                excelWorksheet2.Cells["AW" + (i + num2).ToString()].Value = list2[i].FX6;
                                excelWorksheet2.Cells["AX" + (i + num2).ToString()].Value = list2[i].FX7;
                                excelWorksheet2.Cells["AY" + (i + num2).ToString()].Value = list2[i].FX8;
                                excelWorksheet2.Cells["AZ" + (i + num2).ToString()].Value = list2[i].FX9;
                                excelWorksheet2.Cells["BA" + (i + num2).ToString()].Value = list2[i].FX10;
                                excelWorksheet2.Cells["BB" + (i + num2).ToString()].Value = list2[i].FX11;
                                excelWorksheet2.Cells["BC" + (i + num2).ToString()].Value = list2[i].FX12;
                                excelWorksheet2.Cells["BD" + (i + num2).ToString()].Value = list2[i].FX13;
                                excelWorksheet2.Cells["BE" + (i + num2).ToString()].Value = list2[i].FX14;
                                excelWorksheet2.Cells["BF" + (i + num2).ToString()].Value = list2[i].FX15;
                                num3++;
                            }
                        }
                    }
                    // Nothing reaches the disk until this call. An exception before it leaves the
                    // unmodified template copy at filePath.
                    excelPackage.Save();
                }
                // Forces a garbage collection after the package has been disposed by the using
                // block.
                GC.Collect();
            }
            catch
            {
                // A bare throw rethrows the caught exception with its original stack trace. The
                // file at filePath is not removed, so it can hold a partly prepared export.
                throw;
            }
        }
    }
}
