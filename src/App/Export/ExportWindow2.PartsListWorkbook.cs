/*
 * Builds a parts-list workbook for one document-tree section with EPPlus. It copies an Excel
 * template to the target path, loads the section's stored data through the window's loader
 * methods, gathers equipment for the section's function items, then attaches each equipment's
 * articles. Equipment is taken from function items whose FunktionItem equals a fixed string-table
 * value, by matching each child's GuidItem to an equipment's GuidGeraetTraeger. Articles are
 * matched to equipment by GuidBetriebsmittel and take over its plant, trade and marking fields.
 * The method reads instance fields such as equipmentItems and articleRows, so the loaders run
 * before the lookups that read them. The header sheet gets the section's title-block fields, and
 * on the parts sheet each run of articles sharing one Anlage value is preceded by a filled
 * separator row.
 */
using DiagramDesigner.Klassen;
using OfficeOpenXml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Writes the workbook for section code to path. cad picks the template: 2 uses its own
        /// template and also gets a VBA project when it lacks one, while 1 and every other value
        /// share the same template. Any file already at path is replaced.
        /// </summary>
        private void ExportWorkbook(DocumentTreeItem code, string path, int cad)
        {
            try
            {
                if (File.Exists(path))
                {
                    // File.Copy below is called without the overwrite flag and throws IOException
                    // when the destination exists, so an existing file is removed first.
                    File.Delete(path);
                }
                // Cases 1 and default copy the same template, so only cad == 2 changes the result
                // here. The copy at path is the file EPPlus later opens and saves in place.
                switch (cad)
                {
                    case 1:
                        File.Copy(AppEnvironment.GetInstance().GetTemplateFolder() + StringTable.Get(1641665316), path);
                        break;
                    case 2:
                        File.Copy(AppEnvironment.GetInstance().GetTemplateFolder() + StringTable.Get(1641665358), path);
                        break;
                    default:
                        File.Copy(AppEnvironment.GetInstance().GetTemplateFolder() + StringTable.Get(1641665316), path);
                        break;
                }
                string aipath = AppEnvironment2.GetInstance().GetProjectFolder();
                string text = StringTable.Get(1641615171);
                Guid guidItem = code.GuidItem;
                // The equipment lookup in the loop below searches this.equipmentItems, so this
                // load runs before it, with the path built from the project folder and the
                // section's GuidItem.
                this.LoadItems(aipath + text + guidItem.ToString() + StringTable.Get(1641615227));
                // list gathers equipment in function-item order. list2 gathers the final article
                // rows in the order they are written to the parts sheet.
                List<ExcelExport_Betriebsmittel> list = new List<ExcelExport_Betriebsmittel>();
                List<ExcelExport_Artikel> list2 = new List<ExcelExport_Artikel>();
                // The foreach casts each element of code.Items to DocumentTreeItem, so an element
                // of another type throws InvalidCastException. Function items whose FunktionItem
                // differs from the string-table value are skipped together with all their
                // children.
                foreach (DocumentTreeItem functionItem in (IEnumerable)code.Items)
                {
                    if (functionItem.FunktionItem == StringTable.Get(1641613312))
                    {
                        // Collects the equipment of this one function item, so the stamping below
                        // touches only these objects.
                        List<ExcelExport_Betriebsmittel> list3 = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem child in (IEnumerable)functionItem.Items)
                        {
                            // FindAll returns every equipment whose GuidGeraetTraeger equals this
                            // child's GuidItem. Matches therefore come out grouped by child in the
                            // children's order, and a child with no equipment adds nothing.
                            list3.AddRange(this.equipmentItems.FindAll(delegate (ExcelExport_Betriebsmittel fd)
                            {
                                Guid guidGeraetTraeger = fd.GuidGeraetTraeger;
                                Guid guidItem2 = child.GuidItem;
                                return guidGeraetTraeger == guidItem2;
                            }));
                        }
                        // Values are assigned through the foreach variable, which compiles only
                        // for a class, so these writes change the same instances that
                        // equipmentItems holds. Anlage, description and trade come from the
                        // function item, not from the child the equipment was found under.
                        foreach (ExcelExport_Betriebsmittel excelExport_Betriebsmittel in list3)
                        {
                            excelExport_Betriebsmittel.Anlage = functionItem.BmkItem;
                            excelExport_Betriebsmittel.AnlageBeschreibung = functionItem.BeschreibungItem;
                            excelExport_Betriebsmittel.Gewerk = functionItem.AnlageGewerk;
                        }
                        // Appending per function item keeps equipment in tree order, which later
                        // decides the row order on the parts sheet.
                        list.AddRange(list3);
                    }
                }
                string aipath2 = AppEnvironment2.GetInstance().GetProjectFolder();
                string text2 = StringTable.Get(1641615171);
                guidItem = code.GuidItem;
                // articleRows must be loaded before the part lookup further down reads it. Every
                // loader gets the same project-folder path built from the section guid.
                this.LoadArticles(aipath2 + text2 + guidItem.ToString() + StringTable.Get(1641615227));
                string aipath3 = AppEnvironment2.GetInstance().GetProjectFolder();
                string text3 = StringTable.Get(1641615171);
                guidItem = code.GuidItem;
                // LoadArticles2, LoadCables, LoadItems and LoadDatapoints all receive the same
                // path. The lookup below reads only articleRows, together with the equipment
                // gathered above.
                this.LoadArticles2(aipath3 + text3 + guidItem.ToString() + StringTable.Get(1641615227));
                string aipath4 = AppEnvironment2.GetInstance().GetProjectFolder();
                string text4 = StringTable.Get(1641615171);
                guidItem = code.GuidItem;
                this.LoadCables(aipath4 + text4 + guidItem.ToString() + StringTable.Get(1641615227));
                string aipath5 = AppEnvironment2.GetInstance().GetProjectFolder();
                string text5 = StringTable.Get(1641615171);
                guidItem = code.GuidItem;
                this.LoadItems(aipath5 + text5 + guidItem.ToString() + StringTable.Get(1641615227));
                string aipath6 = AppEnvironment2.GetInstance().GetProjectFolder();
                string text6a = StringTable.Get(1641615171);
                guidItem = code.GuidItem;
                this.LoadDatapoints(aipath6 + text6a + guidItem.ToString() + StringTable.Get(1641615227));
                // Each equipment's articles are appended as one block, so list2 follows the
                // equipment order from above and articles of one equipment stay together.
                using (List<ExcelExport_Betriebsmittel>.Enumerator enumerator4 = list.GetEnumerator())
                {
                    while (enumerator4.MoveNext())
                    {
                        ExcelExport_Betriebsmittel equipment = enumerator4.Current;
                        List<ExcelExport_Artikel> list4 = new List<ExcelExport_Artikel>();
                        // Articles are matched to this equipment by GuidBetriebsmittel in
                        // this.articleRows. An equipment with no matching article adds no rows.
                        list4.AddRange(this.articleRows.FindAll(delegate (ExcelExport_Artikel fd)
                        {
                            Guid guidBetriebsmittel = fd.GuidBetriebsmittel;
                            Guid guidBetriebsmittel2 = equipment.GuidBetriebsmittel;
                            return guidBetriebsmittel == guidBetriebsmittel2;
                        }));
                        using (List<ExcelExport_Artikel>.Enumerator enumerator5 = list4.GetEnumerator())
                        {
                            while (enumerator5.MoveNext())
                            {
                                ExcelExport_Artikel excelExport_Artikel = enumerator5.Current;
                                // The article's Anlage comes from anlageResolver.Format over the
                                // equipment's Anlage and L_Anlage. The description uses the
                                // four-argument overload, which also takes AnlageBeschreibung and
                                // L_Anlagenbeschreibung.
                                excelExport_Artikel.Anlage = this.anlageResolver.Format(equipment.Anlage, equipment.L_Anlage);
                                excelExport_Artikel.AnlageBeschreibung = this.anlageResolver.Format(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
                                // Trade and the equipment marking, function, engraving, mounting
                                // and technical texts are copied unchanged, so each article row
                                // can show its equipment without a further lookup.
                                excelExport_Artikel.Gewerk = equipment.Gewerk;
                                excelExport_Artikel.Betriebsmittel_Vorzeichen = equipment.Vorzeichen;
                                excelExport_Artikel.Betriebsmittel_Zähler = equipment.Zähler;
                                excelExport_Artikel.Betriebsmittel_Funktionstext = equipment.Funktionstext;
                                excelExport_Artikel.Betriebsmittel_Graviertext = equipment.Graviertext;
                                excelExport_Artikel.Betriebsmittel_Montageort = equipment.Montageort;
                                excelExport_Artikel.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
                            }
                        }
                        // SortItems gets only this equipment's articles, so whatever order it
                        // returns applies within this block and never moves rows between
                        // equipment.
                        list4 = this.SortItems(list4);
                        list2.AddRange(list4);
                    }
                }
                // Opens the copy made above. The using block disposes the package even when an
                // exception is thrown, and Save below writes the changes back to path.
                using (ExcelPackage excelPackage = new ExcelPackage(new FileInfo(path)))
                {
                    // Only for cad == 2, and only when the template has no VBA project, is an
                    // empty one created. An existing project is left as it is.
                    if (excelPackage.Workbook.VbaProject == null && cad == 2)
                    {
                        excelPackage.Workbook.CreateVBAProject();
                    }
                    // Header sheet looked up by a string-table name. Each of its cells gets one
                    // title-block field of the section item code, such as creator, customer,
                    // project, approval and three change entries with date and name.
                    ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[StringTable.Get(1641646477)];
                    excelWorksheet.Cells[StringTable.Get(1641646513)].Value = code.IspErstellerFirma;
                    excelWorksheet.Cells[StringTable.Get(1641646506)].Value = code.IspKunde;
                    excelWorksheet.Cells[StringTable.Get(1641646499)].Value = code.IspProjekt;
                    excelWorksheet.Cells[StringTable.Get(1641646556)].Value = code.IspHinweis;
                    excelWorksheet.Cells[StringTable.Get(1641646549)].Value = code.IspKommission;
                    excelWorksheet.Cells[StringTable.Get(1641646542)].Value = code.IspZeichnungsnummer;
                    excelWorksheet.Cells[StringTable.Get(1641646535)].Value = code.IspErsteller;
                    excelWorksheet.Cells[StringTable.Get(1641646576)].Value = code.IspErstellerDatum;
                    excelWorksheet.Cells[StringTable.Get(1641646569)].Value = code.IspGeprüft;
                    excelWorksheet.Cells[StringTable.Get(1641646562)].Value = code.IspGeprüftDatum;
                    excelWorksheet.Cells[StringTable.Get(1641646363)].Value = code.IspÄnderung1;
                    excelWorksheet.Cells[StringTable.Get(1641646357)].Value = code.IspÄnderungDatum1;
                    excelWorksheet.Cells[StringTable.Get(1641646351)].Value = code.IspÄnderungName1;
                    excelWorksheet.Cells[StringTable.Get(1641646393)].Value = code.IspÄnderung2;
                    excelWorksheet.Cells[StringTable.Get(1641646387)].Value = code.IspÄnderungDatum2;
                    excelWorksheet.Cells[StringTable.Get(1641646381)].Value = code.IspÄnderungName2;
                    excelWorksheet.Cells[StringTable.Get(1641646375)].Value = code.IspÄnderung3;
                    excelWorksheet.Cells[StringTable.Get(1641646417)].Value = code.IspÄnderungDatum3;
                    excelWorksheet.Cells[StringTable.Get(1641646411)].Value = code.IspÄnderungName3;
                    excelWorksheet.Cells[StringTable.Get(1641646405)].Value = code.NameItem;
                    excelWorksheet.Cells[StringTable.Get(1641646463)].Value = code.BeschreibungItem;
                    excelWorksheet.Cells[StringTable.Get(1641646441)].Value = code.BmkItem;
                    excelWorksheet.Cells[StringTable.Get(1641646435)].Value = code.VorBmkItem;
                    // Parts sheet, looked up by name. Article rows and separator rows are written
                    // here.
                    ExcelWorksheet excelWorksheet2 = excelPackage.Workbook.Worksheets[StringTable.Get(1641647767)];
                    // With no article rows the parts sheet is left exactly as the template has it.
                    if (list2.Count > 0)
                    {
                        // num is the offset from list index to sheet row. Data starts at row 5,
                        // and num grows by one for each separator row, so item i lands on row i +
                        // num.
                        int num = 5;
                        // text6 holds the Anlage of the previous item. Because it starts empty, a
                        // first item whose Anlage is the empty string gets no separator row above
                        // it.
                        string text6 = string.Empty;
                        for (int i = 0; i < list2.Count; i++)
                        {
                            // Example with Anlage values A, A, B: i=0 puts a separator on row 5
                            // and the item on row 6, i=1 goes to row 7, and i=2 differs, so a
                            // separator goes on row 8 (2 + 6) and the item on row 9. A value that
                            // returns after a different one starts another separator.
                            if (list2[i].Anlage != text6)
                            {
                                text6 = list2[i].Anlage;
                                // Separator fill color parsed with ColorTranslator.FromHtml from a
                                // string-table color text, done for each separator row.
                                Color color = ColorTranslator.FromHtml(StringTable.Get(1641663646));
                                // The pattern is set to Solid before the background color because
                                // EPPlus will not set a fill color while the pattern type is None.
                                // The range address joins two string-table pieces around the same
                                // row number, so it stays within that one row.
                                excelWorksheet2.Cells[StringTable.Get(1641624516) + (num + i).ToString() + StringTable.Get(1641665384) + (num + i).ToString()].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                excelWorksheet2.Cells[StringTable.Get(1641624516) + (num + i).ToString() + StringTable.Get(1641665384) + (num + i).ToString()].Style.Fill.BackgroundColor.SetColor(color);
                                // The separator row's cells are set to empty strings, overwriting
                                // any template content there, so the row shows only its fill.
                                excelWorksheet2.Cells[StringTable.Get(1641624516) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628609) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628665) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641614540) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628657) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641614433) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628649) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628641) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628441) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628433) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628417) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628425) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628417) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628473) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628465) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628457) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628449) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628505) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628497) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628489) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628481) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628537) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641613101) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641624184) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641614568) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641614560) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641614360) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628529) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628522) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641628515) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627804) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627797) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627790) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627783) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627824) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641613065) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627817) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627810) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627867) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627860) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627853) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641613072) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641627846) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663622) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663679) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641642449) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663656) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663649) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663706) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663699) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663692) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663685) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663742) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663735) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641642442) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663712) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663513) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663506) + (i + num).ToString()].Value = string.Empty;
                                excelWorksheet2.Cells[StringTable.Get(1641663492) + (i + num).ToString()].Value = string.Empty;
                                // Raising num after the separator moves the current item, and
                                // every later item, one row further down.
                                num++;
                            }
                            // Data row: each cell address is a string-table column prefix followed
                            // by the row number i + num, the same row the separator logic above
                            // reserved.
                            excelWorksheet2.Cells[StringTable.Get(1641624516) + (i + num).ToString()].Value = list2[i].SeitenID;
                            excelWorksheet2.Cells[StringTable.Get(1641628609) + (i + num).ToString()].Value = list2[i].ArtikelID;
                            excelWorksheet2.Cells[StringTable.Get(1641628665) + (i + num).ToString()].Value = list2[i].Gewerk;
                            excelWorksheet2.Cells[StringTable.Get(1641614540) + (i + num).ToString()].Value = list2[i].AnlageBeschreibung;
                            excelWorksheet2.Cells[StringTable.Get(1641628657) + (i + num).ToString()].Value = list2[i].Anlage;
                            // Equipment marking cell joins Vorzeichen and Zähler directly, with
                            // nothing between them.
                            excelWorksheet2.Cells[StringTable.Get(1641614433) + (i + num).ToString()].Value = list2[i].Betriebsmittel_Vorzeichen + list2[i].Betriebsmittel_Zähler;
                            excelWorksheet2.Cells[StringTable.Get(1641628649) + (i + num).ToString()].Value = list2[i].Betriebsmittel_Funktionstext;
                            excelWorksheet2.Cells[StringTable.Get(1641628641) + (i + num).ToString()].Value = list2[i].Betriebsmittel_Graviertext;
                            excelWorksheet2.Cells[StringTable.Get(1641628441) + (i + num).ToString()].Value = list2[i].Betriebsmittel_Montageort;
                            excelWorksheet2.Cells[StringTable.Get(1641628433) + (i + num).ToString()].Value = list2[i].Betriebsmittel_TechnischeAngabe;
                            // Combined marking from anlageResolver.Format, built from the
                            // section's VorBmkItem and BmkItem plus the item's plant, trade,
                            // marking, function, technical, engraving and mounting fields.
                            excelWorksheet2.Cells[StringTable.Get(1641628425) + (i + num).ToString()].Value = this.anlageResolver.Format(code.VorBmkItem, code.BmkItem, list2[i].Anlage, list2[i].Gewerk, list2[i].Betriebsmittel_Vorzeichen, list2[i].Betriebsmittel_Zähler, list2[i].Betriebsmittel_Funktionstext, list2[i].Betriebsmittel_TechnischeAngabe, list2[i].Betriebsmittel_Graviertext, list2[i].Betriebsmittel_Montageort);
                            excelWorksheet2.Cells[StringTable.Get(1641628417) + (i + num).ToString()].Value = list2[i].Produktgruppe;
                            excelWorksheet2.Cells[StringTable.Get(1641628473) + (i + num).ToString()].Value = list2[i].Bezeichnung;
                            excelWorksheet2.Cells[StringTable.Get(1641628465) + (i + num).ToString()].Value = list2[i].Beschreibung;
                            excelWorksheet2.Cells[StringTable.Get(1641628457) + (i + num).ToString()].Value = list2[i].Menge;
                            excelWorksheet2.Cells[StringTable.Get(1641628449) + (i + num).ToString()].Value = list2[i].Einheit;
                            excelWorksheet2.Cells[StringTable.Get(1641628505) + (i + num).ToString()].Value = list2[i].EP;
                            excelWorksheet2.Cells[StringTable.Get(1641628497) + (i + num).ToString()].Value = list2[i].Hersteller;
                            excelWorksheet2.Cells[StringTable.Get(1641628489) + (i + num).ToString()].Value = list2[i].HerstellerKurz;
                            excelWorksheet2.Cells[StringTable.Get(1641628481) + (i + num).ToString()].Value = list2[i].Lieferant;
                            excelWorksheet2.Cells[StringTable.Get(1641628537) + (i + num).ToString()].Value = list2[i].Bestellnummer;
                            excelWorksheet2.Cells[StringTable.Get(1641613101) + (i + num).ToString()].Value = list2[i].EAN;
                            // Bauseits is written as one of two string-table texts rather than as
                            // a boolean value.
                            excelWorksheet2.Cells[StringTable.Get(1641624184) + (i + num).ToString()].Value = list2[i].Bauseits ? StringTable.Get(1641651016) : StringTable.Get(1641651037);
                            excelWorksheet2.Cells[StringTable.Get(1641614568) + (i + num).ToString()].Value = list2[i].Spannung;
                            excelWorksheet2.Cells[StringTable.Get(1641614560) + (i + num).ToString()].Value = list2[i].Strom;
                            excelWorksheet2.Cells[StringTable.Get(1641614360) + (i + num).ToString()].Value = list2[i].Leistung;
                            excelWorksheet2.Cells[StringTable.Get(1641628529) + (i + num).ToString()].Value = list2[i].Bemerkung;
                            excelWorksheet2.Cells[StringTable.Get(1641628522) + (i + num).ToString()].Value = list2[i].Sonstiges;
                            excelWorksheet2.Cells[StringTable.Get(1641628515) + (i + num).ToString()].Value = list2[i].Bereich;
                            excelWorksheet2.Cells[StringTable.Get(1641627804) + (i + num).ToString()].Value = list2[i].Positionsart;
                            excelWorksheet2.Cells[StringTable.Get(1641627797) + (i + num).ToString()].Value = list2[i].LvKurz;
                            excelWorksheet2.Cells[StringTable.Get(1641627790) + (i + num).ToString()].Value = list2[i].LvLang;
                            excelWorksheet2.Cells[StringTable.Get(1641627783) + (i + num).ToString()].Value = list2[i].Datei1Funktion;
                            excelWorksheet2.Cells[StringTable.Get(1641627824) + (i + num).ToString()].Value = list2[i].Datei1Pfad;
                            excelWorksheet2.Cells[StringTable.Get(1641613065) + (i + num).ToString()].Value = list2[i].Datei2Funktion;
                            excelWorksheet2.Cells[StringTable.Get(1641627817) + (i + num).ToString()].Value = list2[i].Datei2Pfad;
                            excelWorksheet2.Cells[StringTable.Get(1641627810) + (i + num).ToString()].Value = list2[i].Datei3Funktion;
                            excelWorksheet2.Cells[StringTable.Get(1641627867) + (i + num).ToString()].Value = list2[i].Datei3Pfad;
                            excelWorksheet2.Cells[StringTable.Get(1641627860) + (i + num).ToString()].Value = list2[i].Datei4Funktion;
                            excelWorksheet2.Cells[StringTable.Get(1641627853) + (i + num).ToString()].Value = list2[i].Datei4Pfad;
                            // These two cells are written empty on every data row, so any template
                            // content in them is cleared.
                            excelWorksheet2.Cells[StringTable.Get(1641613072) + (i + num).ToString()].Value = string.Empty;
                            excelWorksheet2.Cells[StringTable.Get(1641627846) + (i + num).ToString()].Value = string.Empty;
                            // Additional fields ZF1, ZF2 and FX1 to FX15 are copied to the sheet
                            // unchanged.
                            excelWorksheet2.Cells[StringTable.Get(1641663622) + (i + num).ToString()].Value = list2[i].ZF1;
                            excelWorksheet2.Cells[StringTable.Get(1641663679) + (i + num).ToString()].Value = list2[i].ZF2;
                            excelWorksheet2.Cells[StringTable.Get(1641642449) + (i + num).ToString()].Value = list2[i].FX1;
                            excelWorksheet2.Cells[StringTable.Get(1641663656) + (i + num).ToString()].Value = list2[i].FX2;
                            excelWorksheet2.Cells[StringTable.Get(1641663649) + (i + num).ToString()].Value = list2[i].FX3;
                            excelWorksheet2.Cells[StringTable.Get(1641663706) + (i + num).ToString()].Value = list2[i].FX4;
                            excelWorksheet2.Cells[StringTable.Get(1641663699) + (i + num).ToString()].Value = list2[i].FX5;
                            excelWorksheet2.Cells[StringTable.Get(1641663692) + (i + num).ToString()].Value = list2[i].FX6;
                            excelWorksheet2.Cells[StringTable.Get(1641663685) + (i + num).ToString()].Value = list2[i].FX7;
                            excelWorksheet2.Cells[StringTable.Get(1641663742) + (i + num).ToString()].Value = list2[i].FX8;
                            excelWorksheet2.Cells[StringTable.Get(1641663735) + (i + num).ToString()].Value = list2[i].FX9;
                            excelWorksheet2.Cells[StringTable.Get(1641642442) + (i + num).ToString()].Value = list2[i].FX10;
                            excelWorksheet2.Cells[StringTable.Get(1641663712) + (i + num).ToString()].Value = list2[i].FX11;
                            excelWorksheet2.Cells[StringTable.Get(1641663513) + (i + num).ToString()].Value = list2[i].FX12;
                            excelWorksheet2.Cells[StringTable.Get(1641663506) + (i + num).ToString()].Value = list2[i].FX13;
                            excelWorksheet2.Cells[StringTable.Get(1641663499) + (i + num).ToString()].Value = list2[i].FX14;
                            excelWorksheet2.Cells[StringTable.Get(1641663492) + (i + num).ToString()].Value = list2[i].FX15;
                        }
                    }
                    // Writes the package back to the file at path, which EPPlus opened above.
                    excelPackage.Save();
                }
                // Forces a full garbage collection once the package has been disposed.
                GC.Collect();
            }
            catch
            {
                // The bare throw passes any exception from file copy, loading or EPPlus to the
                // caller with its stack trace. A template already copied to path stays there.
                throw;
            }
        }
    }
}
