/*
 * Builds an Excel export of one project's data points by copying a workbook template to the target
 * path and filling two of its sheets through EPPlus. Equipment records are taken from the
 * project's child nodes whose FunktionItem matches a fixed value, and each record is stamped with
 * that node's identifiers. Those records then find and stamp their data points, so each point
 * carries the fields of the equipment it belongs to. The collected points feed a count grid on one
 * sheet, with one cell per pair of column key and type key. They also feed a row-per-point list on
 * another sheet, which gets a shaded heading row whenever the Anlage value changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Win32;
using System.IO;
using MahApps.Metro.Controls;

using MahApps.Metro;
using DiagramDesigner.Klassen;
using OfficeOpenXml;
using System.Drawing;
using System.Windows.Media.Animation;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// templateKind 2 selects the second template and, if that copy has no VBA project, adds
        /// one. Kind 1 and every other value use the first template. Any file already at fileName
        /// is replaced.
        /// </summary>
        private void ExportProjectToExcel(DocumentTreeItem project, string fileName, int templateKind)
        {
            try
            {
                // File.Copy without an overwrite flag throws if the destination exists, so an
                // existing file is removed first. Once this runs, a failure later in the method
                // leaves fileName missing or holding only the copied template.
                if (File.Exists(fileName)) { File.Delete(fileName); };
                switch (templateKind)
                {
                    case 1:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641665237), fileName);
                        break;
                    case 2:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641665267), fileName);
                        break;
                    // Any templateKind other than 1 or 2 falls back to the same template as kind
                    // 1.
                    default:
                        File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641665237), fileName);
                        break;
                }
                // Called with the project folder and the project's Guid before equipmentItems is
                // first read below. LoadDatapoints later gets the same path before dataPoints2 is
                // read. Each load call must stay ahead of the read that follows it.
                LoadItems(
              AppSession.Instance().GetProjectFolder()
              + Resources.sj(1641615171)
              + project.GuidItem.ToString() + Resources.sj(1641615227));

                // equipmentList gathers equipment in the order of the child nodes. exportPoints
                // gathers their data points in equipment order, and that order becomes the row
                // order of the list sheet.
                List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> equipmentList = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> exportPoints = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();

                // Only direct children whose FunktionItem equals the constant are scanned, and
                // only one level below them, through child.Items, is searched.
                foreach (DocumentTreeItem child in project.Items)
                {
                    if (child.FunktionItem == Resources.sj(1641613312))
                    {
                        List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> matches = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                        // Each entry gets its own filter, whose MatchesSeitenId predicate compares
                        // equipment against that entry. An equipment record that matches two
                        // entries is added to matches twice.
                        foreach (DocumentTreeItem entry in child.Items)
                        {
                            FunctionNodeContext filter = new FunctionNodeContext();
                            filter.Source = entry;
                            matches.AddRange(equipmentItems.FindAll(filter.MatchesSeitenId));
                        }
                        // These assignments change the same objects held in equipmentItems,
                        // because a struct's foreach variable could not be assigned to. The parent
                        // node's Anlage, description and Gewerk therefore stay on those records
                        // after the export.
                        foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel equipment in matches)
                        {
                            equipment.Anlage = child.BmkItem;
                            equipment.AnlageBeschreibung = child.BeschreibungItem;
                            equipment.Gewerk = child.AnlageGewerk;
                        }
                        equipmentList.AddRange(matches);
                    }
                }
                LoadDatapoints(AppSession.Instance().GetProjectFolder()
               + Resources.sj(1641615171)
               + project.GuidItem.ToString() + Resources.sj(1641615227));

                // Each equipment record finds its points in dataPoints2 through a fresh matcher. A
                // point that belongs to equipment A and then B is stamped twice and added twice as
                // the same object, so both occurrences show B's values.
                foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel equipment in equipmentList)
                {
                    EquipmentDatapointMatcher matcher = new EquipmentDatapointMatcher();
                    matcher.Equipment = equipment;
                    List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> found = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
                    found.AddRange(dataPoints2.FindAll(matcher.BelongsToEquipment));
                    foreach (DiagramDesigner.Klassen.ExcelExport_Datenpunkt point in found)
                    {
                        // Anlage and its description are chosen by anlageResolver from the
                        // equipment's own values and their L_ counterparts. Gewerk and the
                        // Betriebsmittel_ fields are copied directly.
                        point.Anlage = anlageResolver.SelectValue(equipment.Anlage, equipment.L_Anlage);
                        point.AnlageBeschreibung = anlageResolver.SelectAlternate(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
                        point.Gewerk = equipment.Gewerk;

                        point.Betriebsmittel_Vorzeichen = equipment.Vorzeichen;
                        point.Betriebsmittel_Zähler = equipment.Zähler;
                        point.Betriebsmittel_Funktionstext = equipment.Funktionstext;
                        point.Betriebsmittel_Graviertext = equipment.Graviertext;
                        point.Betriebsmittel_Montageort = equipment.Montageort;
                        point.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
                    }
                    exportPoints.AddRange(found);
                    // The removal scans the whole accumulated list after each equipment. When the
                    // loop ends, no point that IsBusDataPoint accepts remains, and with no
                    // equipment the list is empty anyway.
                    exportPoints.RemoveAll(DelegateCache.Instance.IsBusDataPoint);
                }

                // Nineteen column keys for the count grid. Each one is mapped to a column
                // reference in the if-chain below.
                List<string> columnKeys = new List<string>();
                columnKeys.Add(Resources.sj(1641611747));
                columnKeys.Add(Resources.sj(1641611548));
                columnKeys.Add(Resources.sj(1641611532));
                columnKeys.Add(Resources.sj(1641611583));
                columnKeys.Add(Resources.sj(1641611567));
                columnKeys.Add(Resources.sj(1641611600));
                columnKeys.Add(Resources.sj(1641611597));
                columnKeys.Add(Resources.sj(1641611641));
                columnKeys.Add(Resources.sj(1641611635));
                columnKeys.Add(Resources.sj(1641611629));

                columnKeys.Add(Resources.sj(1641612952));
                columnKeys.Add(Resources.sj(1641612946));
                columnKeys.Add(Resources.sj(1641612941));
                columnKeys.Add(Resources.sj(1641612987));
                columnKeys.Add(Resources.sj(1641645882));
                columnKeys.Add(Resources.sj(1641612967));
                columnKeys.Add(Resources.sj(1641613014));
                columnKeys.Add(Resources.sj(1641612997));
                columnKeys.Add(Resources.sj(1641613044));

                // Nine type keys, whose order gives the grid rows 7 to 15. The last key here uses
                // the same resource id as the last column key.
                List<string> typeKeys = new List<string>();
                typeKeys.Add(Resources.sj(1641613072));
                typeKeys.Add(Resources.sj(1641613065));
                typeKeys.Add(Resources.sj(1641613287));
                typeKeys.Add(Resources.sj(1641613058));
                typeKeys.Add(Resources.sj(1641613093));
                typeKeys.Add(Resources.sj(1641613150));
                typeKeys.Add(Resources.sj(1641613115));
                typeKeys.Add(Resources.sj(1641613101));
                typeKeys.Add(Resources.sj(1641613044));

                // The package opens the copied template in memory. Nothing is written to fileName
                // until package.Save near the end of this block, and leaving the block disposes
                // the package.
                using (var package = new ExcelPackage(new FileInfo(fileName)))
                {
                    // A VBA project is created only for template kind 2, and only when the copied
                    // template has none.
                    if (package.Workbook.VbaProject == null && templateKind == 2)
                    {
                        package.Workbook.CreateVBAProject();

                    }

                    // The first sheet's header cells each take one project value: the Isp fields,
                    // the name, the description and both Bmk values.
                    var workSheet = package.Workbook.Worksheets[Resources.sj(1641646477)];
                    workSheet.Cells[Resources.sj(1641646513)].Value = project.IspErstellerFirma;
                    workSheet.Cells[Resources.sj(1641646506)].Value = project.IspKunde;
                    workSheet.Cells[Resources.sj(1641646499)].Value = project.IspProjekt;
                    workSheet.Cells[Resources.sj(1641646556)].Value = project.IspHinweis;
                    workSheet.Cells[Resources.sj(1641646549)].Value = project.IspKommission;
                    workSheet.Cells[Resources.sj(1641646542)].Value = project.IspZeichnungsnummer;
                    workSheet.Cells[Resources.sj(1641646535)].Value = project.IspErsteller;
                    workSheet.Cells[Resources.sj(1641646576)].Value = project.IspErstellerDatum;
                    workSheet.Cells[Resources.sj(1641646569)].Value = project.IspGeprüft;
                    workSheet.Cells[Resources.sj(1641646562)].Value = project.IspGeprüftDatum;
                    workSheet.Cells[Resources.sj(1641646363)].Value = project.IspÄnderung1;
                    workSheet.Cells[Resources.sj(1641646357)].Value = project.IspÄnderungDatum1;
                    workSheet.Cells[Resources.sj(1641646351)].Value = project.IspÄnderungName1;
                    workSheet.Cells[Resources.sj(1641646393)].Value = project.IspÄnderung2;
                    workSheet.Cells[Resources.sj(1641646387)].Value = project.IspÄnderungDatum2;
                    workSheet.Cells[Resources.sj(1641646381)].Value = project.IspÄnderungName2;
                    workSheet.Cells[Resources.sj(1641646375)].Value = project.IspÄnderung3;
                    workSheet.Cells[Resources.sj(1641646417)].Value = project.IspÄnderungDatum3;
                    workSheet.Cells[Resources.sj(1641646411)].Value = project.IspÄnderungName3;
                    workSheet.Cells[Resources.sj(1641646405)].Value = project.NameItem;
                    workSheet.Cells[Resources.sj(1641646463)].Value = project.BeschreibungItem;
                    workSheet.Cells[Resources.sj(1641646441)].Value = project.BmkItem;
                    workSheet.Cells[Resources.sj(1641646435)].Value = project.VorBmkItem;

                    // Used only on the list sheet, where it is set each time a heading row is
                    // written.
                    System.Drawing.Color fillColor;
                    // For each column key, the nine type counts go down that key's column starting
                    // at row 7. For example, the third column key writes rows 7 through 15 of its
                    // own column.
                    foreach (string columnKey in columnKeys)
                    {
                        ColumnLabel label = new ColumnLabel();
                        label.Text = columnKey;
                        // This starting value equals the first key's column. All nineteen keys
                        // have a branch below, but a key added to columnKeys without one would
                        // write into this column and overwrite the first key's counts.
                        string column = Resources.sj(1641628425);
                        int row = 7;
                        // label.Text holds the key just assigned, and each comparison below is an
                        // ordinal string equality test.
                        string key = label.Text;
                        if (key == Resources.sj(1641611747))
                        {
                            column = Resources.sj(1641628425);
                        }
                        else if (key == Resources.sj(1641611548))
                        {
                            column = Resources.sj(1641628417);
                        }
                        else if (key == Resources.sj(1641611532))
                        {
                            column = Resources.sj(1641628473);
                        }
                        else if (key == Resources.sj(1641611583))
                        {
                            column = Resources.sj(1641628465);
                        }
                        else if (key == Resources.sj(1641611567))
                        {
                            column = Resources.sj(1641628457);
                        }
                        else if (key == Resources.sj(1641611600))
                        {
                            column = Resources.sj(1641628449);
                        }
                        else if (key == Resources.sj(1641611597))
                        {
                            column = Resources.sj(1641628505);
                        }
                        else if (key == Resources.sj(1641611641))
                        {
                            column = Resources.sj(1641628497);
                        }
                        else if (key == Resources.sj(1641611635))
                        {
                            column = Resources.sj(1641628489);
                        }
                        else if (key == Resources.sj(1641611629))
                        {
                            column = Resources.sj(1641628481);
                        }
                        else if (key == Resources.sj(1641612952))
                        {
                            column = Resources.sj(1641628537);
                        }
                        else if (key == Resources.sj(1641612946))
                        {
                            column = Resources.sj(1641613101);
                        }
                        else if (key == Resources.sj(1641612941))
                        {
                            column = Resources.sj(1641624184);
                        }
                        else if (key == Resources.sj(1641612987))
                        {
                            column = Resources.sj(1641614568);
                        }
                        else if (key == Resources.sj(1641645882))
                        {
                            column = Resources.sj(1641614560);
                        }
                        else if (key == Resources.sj(1641612967))
                        {
                            column = Resources.sj(1641614360);
                        }
                        else if (key == Resources.sj(1641613014))
                        {
                            column = Resources.sj(1641628529);
                        }
                        else if (key == Resources.sj(1641612997))
                        {
                            column = Resources.sj(1641628522);
                        }
                        else if (key == Resources.sj(1641613044))
                        {
                            column = Resources.sj(1641628515);
                        }
                        // Each pair of column key and type key gets its own LabelGroup, whose
                        // Matches predicate picks the points counted in one cell.
                        foreach (string typeKey in typeKeys)
                        {
                            LabelGroup group = new LabelGroup();
                            group.Column = label;
                            group.Kind = typeKey;
                            List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> matches = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
                            matches.AddRange(exportPoints.FindAll(group.Matches));
                            int count = 0;
                            // count ends equal to matches.Count. A pair with no matching points
                            // writes 0, so every cell of the 19 by 9 grid is overwritten.
                            foreach (DiagramDesigner.Klassen.ExcelExport_Datenpunkt point in matches) { count++; }

                            // The address is the column reference followed by the row number. For
                            // example, the fifth type key lands in row 11.
                            workSheet.Cells[column + row.ToString()].Value = count;
                            row++;

                        }
                    }


                    // The second sheet gets one row per export point from row 5 on, in
                    // exportPoints order. That order follows the equipment order and is not sorted
                    // by Anlage.
                    var worksheet = package.Workbook.Worksheets[Resources.sj(1641647767)];
                    // With no points, this sheet keeps the template's content as copied.
                    if (exportPoints.Count > 0)
                    {
                        int index = 0;
                        // rowOffset grows by one with each heading row, so a point's sheet row is
                        // always index + rowOffset.
                        int rowOffset = 5;
                        string lastAnlage = string.Empty;


                        for (index = 0; index < exportPoints.Count; index++)
                        {
                            // A heading row goes in whenever Anlage differs from the previous
                            // point's. For Anlage values A, A, B: heading at row 5 and data at 6,
                            // data at 7, then heading at 8 and data at 9. Because lastAnlage
                            // starts empty, a first point with an empty Anlage gets no heading. An
                            // Anlage that returns after a different one gets a second heading.
                            if (exportPoints[index].Anlage != lastAnlage)
                            {
                                lastAnlage = exportPoints[index].Anlage;
                                // The solid fill covers the range between two fixed columns on the
                                // heading row. The cells are then emptied so no template text
                                // shows there, and only the Anlage column is given a value.
                                worksheet.Cells[Resources.sj(1641624516) + (index + rowOffset).ToString() + Resources.sj(1641665041) + (index + rowOffset).ToString()].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                fillColor = ColorTranslator.FromHtml(Resources.sj(1641663646));
                                worksheet.Cells[Resources.sj(1641624516) + (index + rowOffset).ToString() + Resources.sj(1641665041) + (index + rowOffset).ToString()].Style.Fill.BackgroundColor.SetColor(fillColor);
                                worksheet.Cells[Resources.sj(1641624516) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628609) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628665) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641614540) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628657) + (index + rowOffset)].Value = exportPoints[index].Anlage;

                                worksheet.Cells[Resources.sj(1641614433) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628649) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628641) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628441) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628433) + (index + rowOffset)].Value = string.Empty;

                                worksheet.Cells[Resources.sj(1641628425) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628417) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628473) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628465) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628457) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628449) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628505) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628497) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628489) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628481) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641628537) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641613101) + (index + rowOffset)].Value = string.Empty;
                                worksheet.Cells[Resources.sj(1641624184) + (index + rowOffset)].Value = string.Empty;

                                // Shifts the current point and all later points down one row, so
                                // the point lands just below its heading.
                                rowOffset++;
                            }
                            // The data columns mirror the heading row's emptied columns. They are
                            // filled from the point's own fields and from the Betriebsmittel_
                            // fields copied off its equipment.
                            worksheet.Cells[Resources.sj(1641624516) + (index + rowOffset).ToString()].Value = exportPoints[index].SeitenID;
                            worksheet.Cells[Resources.sj(1641628609) + (index + rowOffset).ToString()].Value = exportPoints[index].DatenpunktID;
                            worksheet.Cells[Resources.sj(1641628665) + (index + rowOffset).ToString()].Value = exportPoints[index].Gewerk;
                            worksheet.Cells[Resources.sj(1641614540) + (index + rowOffset).ToString()].Value = exportPoints[index].AnlageBeschreibung;
                            worksheet.Cells[Resources.sj(1641628657) + (index + rowOffset).ToString()].Value = exportPoints[index].Anlage;

                            worksheet.Cells[Resources.sj(1641614433) + (index + rowOffset).ToString()].Value = exportPoints[index].Betriebsmittel_Vorzeichen + exportPoints[index].Betriebsmittel_Zähler;
                            worksheet.Cells[Resources.sj(1641628649) + (index + rowOffset).ToString()].Value = exportPoints[index].Betriebsmittel_Funktionstext;
                            worksheet.Cells[Resources.sj(1641628641) + (index + rowOffset).ToString()].Value = exportPoints[index].Betriebsmittel_Graviertext;
                            worksheet.Cells[Resources.sj(1641628441) + (index + rowOffset).ToString()].Value = exportPoints[index].Betriebsmittel_Montageort;
                            worksheet.Cells[Resources.sj(1641628433) + (index + rowOffset).ToString()].Value = exportPoints[index].Betriebsmittel_TechnischeAngabe;

                            worksheet.Cells[Resources.sj(1641628425) + (index + rowOffset).ToString()].Value = exportPoints[index].Vorzeichen;
                            worksheet.Cells[Resources.sj(1641628417) + (index + rowOffset).ToString()].Value = exportPoints[index].Zähler;
                            worksheet.Cells[Resources.sj(1641628473) + (index + rowOffset).ToString()].Value = exportPoints[index].RelationID;
                            worksheet.Cells[Resources.sj(1641628465) + (index + rowOffset).ToString()].Value = exportPoints[index].Art;
                            worksheet.Cells[Resources.sj(1641628457) + (index + rowOffset).ToString()].Value = exportPoints[index].Kommunikation;
                            worksheet.Cells[Resources.sj(1641628449) + (index + rowOffset).ToString()].Value = exportPoints[index].Funktion;
                            worksheet.Cells[Resources.sj(1641628505) + (index + rowOffset).ToString()].Value = exportPoints[index].FunktionKurz;
                            worksheet.Cells[Resources.sj(1641628497) + (index + rowOffset).ToString()].Value = exportPoints[index].Signal;
                            worksheet.Cells[Resources.sj(1641628489) + (index + rowOffset).ToString()].Value = exportPoints[index].Typ;
                            worksheet.Cells[Resources.sj(1641628481) + (index + rowOffset).ToString()].Value = exportPoints[index].Bemerkung;
                            worksheet.Cells[Resources.sj(1641628537) + (index + rowOffset).ToString()].Value = exportPoints[index].Sonstiges;
                            worksheet.Cells[Resources.sj(1641613101) + (index + rowOffset).ToString()].Value = exportPoints[index].Funktion_Funktionsliste;
                            worksheet.Cells[Resources.sj(1641624184) + (index + rowOffset).ToString()].Value = exportPoints[index].Zusatzfeld;

                            // anlageResolver.RenderTokensFull receives the project's VorBmkItem
                            // and BmkItem plus twenty of the point's fields, and its result fills
                            // one more column of the same row.
                            worksheet.Cells[Resources.sj(1641614568) + (index + rowOffset).ToString()].Value = anlageResolver.RenderTokensFull(project.VorBmkItem, project.BmkItem, exportPoints[index].Anlage, exportPoints[index].Gewerk, exportPoints[index].Betriebsmittel_Vorzeichen, exportPoints[index].Betriebsmittel_Zähler,
                                exportPoints[index].Betriebsmittel_Funktionstext, exportPoints[index].Betriebsmittel_TechnischeAngabe, exportPoints[index].Betriebsmittel_Graviertext, exportPoints[index].Betriebsmittel_Montageort, exportPoints[index].Vorzeichen,
                                exportPoints[index].Zähler, exportPoints[index].Kommunikation, exportPoints[index].Art, exportPoints[index].Typ, exportPoints[index].Funktion, exportPoints[index].FunktionKurz,
                                exportPoints[index].Signal, exportPoints[index].Bemerkung, exportPoints[index].Sonstiges, exportPoints[index].Funktion_Funktionsliste, exportPoints[index].Zusatzfeld);


                        }
                    }

                    package.Save();


                }
                // Reached only when loading, filling and saving all succeed, after the package has
                // been disposed.
                System.GC.Collect();
            }
            catch
            {
                // A bare throw rethrows with the original stack trace, so callers see failures
                // from the file calls, EPPlus or the load methods unchanged.
                throw;
            }

        }
    }

}
