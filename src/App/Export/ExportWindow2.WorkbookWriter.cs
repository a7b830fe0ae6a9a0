/*
 * Fills an Excel workbook for one project tree item by copying a template to the output path and
 * writing into it through EPPlus. WriteWorkbook2 first gathers equipment from the pages under the
 * item's qualifying children and stamps each entry with its parent's Anlage data. It then loads
 * the article sources and copies each equipment entry's fields onto the articles whose ids it
 * matches. Project metadata goes to an info sheet, and the collected articles are written row by
 * row to a second sheet, with a coloured header row inserted whenever the Anlage value changes. On
 * any failure the partly written file is deleted and the exception is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DiagramDesigner.Klassen;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace App.Export {
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// item is the project node whose children and pages feed the export, path is the output
        /// file, and mode picks the template: 2 selects a second template plus a VBA project, and
        /// any other value selects the first template. The whole body runs inside one try, so any
        /// exception from the copy, the loaders, the sheet writes or the save reaches the cleanup
        /// in the catch.
        /// </summary>
        private void WriteWorkbook2(DocumentTreeItem item, string path, int mode) {
            try {
                // File.Copy without the overwrite flag throws when the destination exists, so an
                // earlier output at path is removed before the template is copied there.
                if (File.Exists(path)) {
                    File.Delete(path);
                }
                // Mode 1 and the default branch copy the same template and only mode 2 uses a
                // different one, so for example mode 0 or 3 behaves exactly like mode 1.
                switch (mode) {
                case 1:
                    File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641665316), path);
                    break;
                case 2:
                    File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641665358), path);
                    break;
                default:
                    File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641665316), path);
                    break;
                }
                string itemsBase = AppEnvironment2.Instance().GetProjectFolder();
                string itemsFolder = StringTable.sj(1641615171);
                int index;
                int rowOffset;
                ExcelWorksheet sheet;
                List<ExcelExport_Artikel> articles;
                ExportWindow2.EquipmentArticleFilter filter;
                ExcelPackage package;
                Guid guid = item.GuidItem;
                // The path is the project folder, a fixed folder part, the item's guid in its
                // default string format and a fixed suffix joined with no separator added. The
                // loaders further down receive a path built the same way.
                LoadItems(itemsBase + itemsFolder + guid.ToString() + StringTable.sj(1641615227));

                DocumentTreeItem child;
                IDisposable disposable;
                List<ExcelExport_Artikel> matchedArticles;
                IEnumerator childEnumerator;
                List<ExcelExport_Betriebsmittel> equipment;
                IEnumerator subEnumerator;
                // allEquipment collects the equipment from every qualifying child in child order,
                // and articles becomes the final, row-ordered list that is written to the sheet.
                List<ExcelExport_Betriebsmittel> allEquipment = new List<ExcelExport_Betriebsmittel>();
                articles = new List<ExcelExport_Artikel>();
                // The children are walked with an explicit enumerator so that it can be disposed
                // in the finally even when a cast or a filter call throws.
                childEnumerator = ((IEnumerable)item.Items).GetEnumerator();
                PageEquipmentFilter resourceFilter;
                string currentAnlage;
                try {
                    while (childEnumerator.MoveNext()) {
                        // A child that is not a DocumentTreeItem makes this cast throw, which ends
                        // the whole export through the outer catch.
                        child = (DocumentTreeItem)childEnumerator.Current;
                        // Only children whose FunktionItem equals one fixed string contribute
                        // equipment, and all other children are skipped together with their pages.
                        if (child.FunktionItem == StringTable.sj(1641613312)) {
                            equipment = new List<ExcelExport_Betriebsmittel>();
                            subEnumerator = ((IEnumerable)child.Items).GetEnumerator();
                            try {
                                while (subEnumerator.MoveNext()) {
                                    // A fresh filter per page holds that page for IsOnPage.
                                    // FindAll returns the matching entries of equipmentItems in
                                    // their list order, and these are appended page by page.
                                    resourceFilter = new PageEquipmentFilter();
                                    resourceFilter.Page = (DocumentTreeItem)subEnumerator.Current;
                                    equipment.AddRange(equipmentItems.FindAll(resourceFilter.IsOnPage));
                                }
                            } finally {
                                // A non-generic enumerator need not implement IDisposable, hence
                                // the as-cast and the null check before disposing.
                                disposable = subEnumerator as IDisposable;
                                if (disposable != null) {
                                    disposable.Dispose();
                                }
                            }
                            // Setting properties through a foreach variable compiles only for a
                            // reference type, so these writes change the objects held in
                            // equipmentItems themselves, not copies.
                            foreach (ExcelExport_Betriebsmittel equipmentItem in equipment) {
                                // Any earlier Anlage value is overwritten, so an equipment entry
                                // found on pages of two qualifying children ends up with the later
                                // child's data.
                                equipmentItem.Anlage = child.BmkItem;
                                equipmentItem.AnlageBeschreibung = child.BeschreibungItem;
                                equipmentItem.Gewerk = child.AnlageGewerk;
                            }
                            allEquipment.AddRange(equipment);
                        }
                    }
                } finally {
                    disposable = childEnumerator as IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
                // Each loader gets the same path as the first LoadItems call. articles2, which the
                // next loop searches, is read only after all of these loaders have run.
                string articlesBase = AppEnvironment2.Instance().GetProjectFolder();
                string articlesFolder = StringTable.sj(1641615171);
                guid = item.GuidItem;
                LoadArticles(articlesBase + articlesFolder + guid.ToString() + StringTable.sj(1641615227));
                string articles2Base = AppEnvironment2.Instance().GetProjectFolder();
                string articles2Folder = StringTable.sj(1641615171);
                guid = item.GuidItem;
                LoadArticles2(articles2Base + articles2Folder + guid.ToString() + StringTable.sj(1641615227));
                string cablesBase = AppEnvironment2.Instance().GetProjectFolder();
                string cablesFolder = StringTable.sj(1641615171);
                guid = item.GuidItem;
                LoadCables(cablesBase + cablesFolder + guid.ToString() + StringTable.sj(1641615227));
                string itemsBase2 = AppEnvironment2.Instance().GetProjectFolder();
                string itemsFolder2 = StringTable.sj(1641615171);
                guid = item.GuidItem;
                LoadItems(itemsBase2 + itemsFolder2 + guid.ToString() + StringTable.sj(1641615227));
                string datapointsBase = AppEnvironment2.Instance().GetProjectFolder();
                string datapointsFolder = StringTable.sj(1641615171);
                guid = item.GuidItem;
                LoadDatapoints(datapointsBase + datapointsFolder + guid.ToString() + StringTable.sj(1641615227));
                // Each equipment entry in turn pulls its matching articles out of articles2 and
                // stamps them with its own data before they are appended to articles.
                List<ExcelExport_Betriebsmittel>.Enumerator equipmentEnumerator = allEquipment.GetEnumerator();
                Color headerColor;
                try {
                    while (equipmentEnumerator.MoveNext()) {
                        // A new filter per equipment entry keeps the predicate bound to that
                        // entry, and its Item is also the source of every value copied onto the
                        // matched articles.
                        filter = new ExportWindow2.EquipmentArticleFilter();
                        filter.Item = equipmentEnumerator.Current;
                        matchedArticles = new List<ExcelExport_Artikel>();
                        // MatchesArtikelIds decides which articles belong to the current equipment
                        // entry. FindAll puts the references into a new list, so sorting that list
                        // does not reorder articles2.
                        matchedArticles.AddRange(articles2.FindAll(filter.MatchesArtikelIds));
                        // The articles are reference objects as well, so these writes also land on
                        // the entries in articles2. An article matched by two equipment entries is
                        // stamped twice and keeps the later entry's data.
                        foreach (ExcelExport_Artikel article in matchedArticles) {
                            // The Anlage and its description are chosen by anlageResolver from the
                            // equipment's own value and its L_ counterpart, while the remaining
                            // fields are copied as they are.
                            article.Anlage = anlageResolver.SelectValue(filter.Item.Anlage, filter.Item.L_Anlage);
                            article.AnlageBeschreibung = anlageResolver.SelectAlternate(filter.Item.Anlage, filter.Item.L_Anlage, filter.Item.AnlageBeschreibung, filter.Item.L_Anlagenbeschreibung);
                            article.Gewerk = filter.Item.Gewerk;
                            article.Betriebsmittel_Vorzeichen = filter.Item.Vorzeichen;
                            article.Betriebsmittel_Zähler = filter.Item.Zähler;
                            article.Betriebsmittel_Funktionstext = filter.Item.Funktionstext;
                            article.Betriebsmittel_Graviertext = filter.Item.Graviertext;
                            article.Betriebsmittel_Montageort = filter.Item.Montageort;
                            article.Betriebsmittel_TechnischeAngabe = filter.Item.TechnischeAngabe;
                        }
                        // Sorting happens per equipment group, so the final order follows
                        // equipment order first and SortItems order inside each group.
                        matchedArticles = SortItems(matchedArticles);
                        articles.AddRange(matchedArticles);
                    }
                } finally {
                    // List<T>.Enumerator is a struct, and the variable itself is disposed here in
                    // the finally.
                    equipmentEnumerator.Dispose();
                }
                package = new ExcelPackage(new FileInfo(path));
                try {
                    // Only mode 2 gets a VBA project, and only when the copied template does not
                    // already contain one.
                    if (package.Workbook.VbaProject == null && mode == 2) {
                        package.Workbook.CreateVBAProject();
                    }
                    // Worksheets and cells are found by name. If the template lacks a sheet, the
                    // indexer yields null, the next access throws, and the outer catch ends the
                    // export, removes the unfilled template copy and passes the error on.
                    ExcelWorksheet infoSheet = package.Workbook.Worksheets[StringTable.sj(1641646477)];
                    // Each project-level field of item is placed in its own named cell and stored
                    // as the value it is, with no formatting applied.
                    infoSheet.Cells[StringTable.sj(1641646513)].Value = item.IspErstellerFirma;
                    infoSheet.Cells[StringTable.sj(1641646506)].Value = item.IspKunde;
                    infoSheet.Cells[StringTable.sj(1641646499)].Value = item.IspProjekt;
                    infoSheet.Cells[StringTable.sj(1641646556)].Value = item.IspHinweis;
                    infoSheet.Cells[StringTable.sj(1641646549)].Value = item.IspKommission;
                    infoSheet.Cells[StringTable.sj(1641646542)].Value = item.IspZeichnungsnummer;
                    infoSheet.Cells[StringTable.sj(1641646535)].Value = item.IspErsteller;
                    infoSheet.Cells[StringTable.sj(1641646576)].Value = item.IspErstellerDatum;
                    infoSheet.Cells[StringTable.sj(1641646569)].Value = item.IspGeprüft;
                    infoSheet.Cells[StringTable.sj(1641646562)].Value = item.IspGeprüftDatum;
                    infoSheet.Cells[StringTable.sj(1641646363)].Value = item.IspÄnderung1;
                    infoSheet.Cells[StringTable.sj(1641646357)].Value = item.IspÄnderungDatum1;
                    infoSheet.Cells[StringTable.sj(1641646351)].Value = item.IspÄnderungName1;
                    infoSheet.Cells[StringTable.sj(1641646393)].Value = item.IspÄnderung2;
                    infoSheet.Cells[StringTable.sj(1641646387)].Value = item.IspÄnderungDatum2;
                    infoSheet.Cells[StringTable.sj(1641646381)].Value = item.IspÄnderungName2;
                    infoSheet.Cells[StringTable.sj(1641646375)].Value = item.IspÄnderung3;
                    infoSheet.Cells[StringTable.sj(1641646417)].Value = item.IspÄnderungDatum3;
                    infoSheet.Cells[StringTable.sj(1641646411)].Value = item.IspÄnderungName3;
                    // Name, description and both Bmk values come from the item's own properties
                    // rather than from its Isp fields.
                    infoSheet.Cells[StringTable.sj(1641646405)].Value = item.NameItem;
                    infoSheet.Cells[StringTable.sj(1641646463)].Value = item.BeschreibungItem;
                    infoSheet.Cells[StringTable.sj(1641646441)].Value = item.BmkItem;
                    infoSheet.Cells[StringTable.sj(1641646435)].Value = item.VorBmkItem;
                    // With no articles nothing is written to this sheet and the template's rows
                    // stay as they were, but the workbook is still saved.
                    sheet = package.Workbook.Worksheets[StringTable.sj(1641647767)];
                    if (articles.Count > 0) {
                        // Data starts at sheet row 5, and rowOffset grows by one for each inserted
                        // header, so an article's row is index + rowOffset. For example, Anlage
                        // values A, A, B give a header at row 5, articles at rows 6 and 7, a
                        // header at row 8 and the B article at row 9.
                        rowOffset = 5;
                        // Starting from the empty string means the first article gets a header
                        // unless its own Anlage is the empty string.
                        currentAnlage = string.Empty;
                        for (index = 0; index < articles.Count; index++) {
                            // A header is inserted only when the value differs from the previous
                            // article's value, so an Anlage that reappears after a different one
                            // gets another header.
                            if (articles[index].Anlage != currentAnlage) {
                                currentAnlage = articles[index].Anlage;
                                // The header colour is parsed from a fixed HTML colour string on
                                // every header row.
                                headerColor = ColorTranslator.FromHtml(StringTable.sj(1641663646));
                                // The range runs from the first column to the last column on the
                                // header row and gets a solid fill, so the background colour set
                                // on the next line becomes visible.
                                sheet.Cells[StringTable.sj(1641624516) + (rowOffset + index) + StringTable.sj(1641665384) + (rowOffset + index)].Style.Fill.PatternType = ExcelFillStyle.Solid;
                                sheet.Cells[StringTable.sj(1641624516) + (rowOffset + index) + StringTable.sj(1641665384) + (rowOffset + index)].Style.Fill.BackgroundColor.SetColor(headerColor);
                                // Every data column on the header row is set to the empty string,
                                // which overwrites anything the template holds in those cells.
                                sheet.Cells[StringTable.sj(1641624516) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628609) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628665) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641614540) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628657) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641614433) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628649) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628641) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628441) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628433) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628417) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628425) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628417) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628473) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628465) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628457) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628449) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628505) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628497) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628489) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628481) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628537) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641613101) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641624184) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641614568) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641614560) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641614360) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628529) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628522) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641628515) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627804) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627797) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627790) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627783) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627824) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641613065) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627817) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627810) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627867) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627860) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627853) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641613072) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641627846) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663622) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663679) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641642449) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663656) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663649) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663706) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663699) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663692) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663685) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663742) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663735) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641642442) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663712) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663513) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663506) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663499) + (index + rowOffset)].Value = string.Empty;
                                sheet.Cells[StringTable.sj(1641663492) + (index + rowOffset)].Value = string.Empty;
                                // This pushes the current article and all later ones down by one
                                // row, so the article lands directly below the header just
                                // written.
                                rowOffset++;
                            }
                            // The article row writes the same columns that the header block
                            // clears, so a header row and an article row cover the same cells.
                            sheet.Cells[StringTable.sj(1641624516) + (index + rowOffset)].Value = articles[index].SeitenID;
                            sheet.Cells[StringTable.sj(1641628609) + (index + rowOffset)].Value = articles[index].ArtikelID;
                            sheet.Cells[StringTable.sj(1641628665) + (index + rowOffset)].Value = articles[index].Gewerk;
                            sheet.Cells[StringTable.sj(1641614540) + (index + rowOffset)].Value = articles[index].AnlageBeschreibung;
                            sheet.Cells[StringTable.sj(1641628657) + (index + rowOffset)].Value = articles[index].Anlage;
                            // The prefix and the counter are joined into one cell with no
                            // separator.
                            sheet.Cells[StringTable.sj(1641614433) + (index + rowOffset)].Value = articles[index].Betriebsmittel_Vorzeichen + articles[index].Betriebsmittel_Zähler;
                            sheet.Cells[StringTable.sj(1641628649) + (index + rowOffset)].Value = articles[index].Betriebsmittel_Funktionstext;
                            sheet.Cells[StringTable.sj(1641628641) + (index + rowOffset)].Value = articles[index].Betriebsmittel_Graviertext;
                            sheet.Cells[StringTable.sj(1641628441) + (index + rowOffset)].Value = articles[index].Betriebsmittel_Montageort;
                            sheet.Cells[StringTable.sj(1641628433) + (index + rowOffset)].Value = articles[index].Betriebsmittel_TechnischeAngabe;
                            // This column holds a string built by anlageResolver from the
                            // project's VorBmk and Bmk together with the article's Anlage, Gewerk
                            // and equipment fields.
                            sheet.Cells[StringTable.sj(1641628425) + (index + rowOffset)].Value = anlageResolver.RenderTokens(item.VorBmkItem, item.BmkItem, articles[index].Anlage, articles[index].Gewerk, articles[index].Betriebsmittel_Vorzeichen, articles[index].Betriebsmittel_Zähler, articles[index].Betriebsmittel_Funktionstext, articles[index].Betriebsmittel_TechnischeAngabe, articles[index].Betriebsmittel_Graviertext, articles[index].Betriebsmittel_Montageort);
                            sheet.Cells[StringTable.sj(1641628417) + (index + rowOffset)].Value = articles[index].Produktgruppe;
                            sheet.Cells[StringTable.sj(1641628473) + (index + rowOffset)].Value = articles[index].Bezeichnung;
                            sheet.Cells[StringTable.sj(1641628465) + (index + rowOffset)].Value = articles[index].Beschreibung;
                            sheet.Cells[StringTable.sj(1641628457) + (index + rowOffset)].Value = articles[index].Menge;
                            sheet.Cells[StringTable.sj(1641628449) + (index + rowOffset)].Value = articles[index].Einheit;
                            sheet.Cells[StringTable.sj(1641628505) + (index + rowOffset)].Value = articles[index].EP;
                            sheet.Cells[StringTable.sj(1641628497) + (index + rowOffset)].Value = articles[index].Hersteller;
                            sheet.Cells[StringTable.sj(1641628489) + (index + rowOffset)].Value = articles[index].HerstellerKurz;
                            sheet.Cells[StringTable.sj(1641628481) + (index + rowOffset)].Value = articles[index].Lieferant;
                            sheet.Cells[StringTable.sj(1641628537) + (index + rowOffset)].Value = articles[index].Bestellnummer;
                            sheet.Cells[StringTable.sj(1641613101) + (index + rowOffset)].Value = articles[index].EAN;
                            // The boolean is written as one of two fixed strings rather than as a
                            // spreadsheet TRUE or FALSE.
                            sheet.Cells[StringTable.sj(1641624184) + (index + rowOffset)].Value = articles[index].Bauseits ? StringTable.sj(1641651016) : StringTable.sj(1641651037);
                            sheet.Cells[StringTable.sj(1641614568) + (index + rowOffset)].Value = articles[index].Spannung;
                            sheet.Cells[StringTable.sj(1641614560) + (index + rowOffset)].Value = articles[index].Strom;
                            sheet.Cells[StringTable.sj(1641614360) + (index + rowOffset)].Value = articles[index].Leistung;
                            sheet.Cells[StringTable.sj(1641628529) + (index + rowOffset)].Value = articles[index].Bemerkung;
                            sheet.Cells[StringTable.sj(1641628522) + (index + rowOffset)].Value = articles[index].Sonstiges;
                            sheet.Cells[StringTable.sj(1641628515) + (index + rowOffset)].Value = articles[index].Bereich;
                            sheet.Cells[StringTable.sj(1641627804) + (index + rowOffset)].Value = articles[index].Positionsart;
                            sheet.Cells[StringTable.sj(1641627797) + (index + rowOffset)].Value = articles[index].LvKurz;
                            sheet.Cells[StringTable.sj(1641627790) + (index + rowOffset)].Value = articles[index].LvLang;
                            sheet.Cells[StringTable.sj(1641627783) + (index + rowOffset)].Value = articles[index].Datei1Funktion;
                            sheet.Cells[StringTable.sj(1641627824) + (index + rowOffset)].Value = articles[index].Datei1Pfad;
                            sheet.Cells[StringTable.sj(1641613065) + (index + rowOffset)].Value = articles[index].Datei2Funktion;
                            sheet.Cells[StringTable.sj(1641627817) + (index + rowOffset)].Value = articles[index].Datei2Pfad;
                            sheet.Cells[StringTable.sj(1641627810) + (index + rowOffset)].Value = articles[index].Datei3Funktion;
                            sheet.Cells[StringTable.sj(1641627867) + (index + rowOffset)].Value = articles[index].Datei3Pfad;
                            sheet.Cells[StringTable.sj(1641627860) + (index + rowOffset)].Value = articles[index].Datei4Funktion;
                            sheet.Cells[StringTable.sj(1641627853) + (index + rowOffset)].Value = articles[index].Datei4Pfad;
                            // These two columns are always left empty on article rows.
                            sheet.Cells[StringTable.sj(1641613072) + (index + rowOffset)].Value = string.Empty;
                            sheet.Cells[StringTable.sj(1641627846) + (index + rowOffset)].Value = string.Empty;
                            // ZF1, ZF2 and FX1 to FX15 each go to their own column in the same
                            // order as the header block clears them.
                            sheet.Cells[StringTable.sj(1641663622) + (index + rowOffset)].Value = articles[index].ZF1;
                            sheet.Cells[StringTable.sj(1641663679) + (index + rowOffset)].Value = articles[index].ZF2;
                            sheet.Cells[StringTable.sj(1641642449) + (index + rowOffset)].Value = articles[index].FX1;
                            sheet.Cells[StringTable.sj(1641663656) + (index + rowOffset)].Value = articles[index].FX2;
                            sheet.Cells[StringTable.sj(1641663649) + (index + rowOffset)].Value = articles[index].FX3;
                            sheet.Cells[StringTable.sj(1641663706) + (index + rowOffset)].Value = articles[index].FX4;
                            sheet.Cells[StringTable.sj(1641663699) + (index + rowOffset)].Value = articles[index].FX5;
                            sheet.Cells[StringTable.sj(1641663692) + (index + rowOffset)].Value = articles[index].FX6;
                            sheet.Cells[StringTable.sj(1641663685) + (index + rowOffset)].Value = articles[index].FX7;
                            sheet.Cells[StringTable.sj(1641663742) + (index + rowOffset)].Value = articles[index].FX8;
                            sheet.Cells[StringTable.sj(1641663735) + (index + rowOffset)].Value = articles[index].FX9;
                            sheet.Cells[StringTable.sj(1641642442) + (index + rowOffset)].Value = articles[index].FX10;
                            sheet.Cells[StringTable.sj(1641663712) + (index + rowOffset)].Value = articles[index].FX11;
                            sheet.Cells[StringTable.sj(1641663513) + (index + rowOffset)].Value = articles[index].FX12;
                            sheet.Cells[StringTable.sj(1641663506) + (index + rowOffset)].Value = articles[index].FX13;
                            sheet.Cells[StringTable.sj(1641663499) + (index + rowOffset)].Value = articles[index].FX14;
                            sheet.Cells[StringTable.sj(1641663492) + (index + rowOffset)].Value = articles[index].FX15;
                        }
                    }
                    package.Save();
                } finally {
                    package.Dispose();
                }
                // This is reached only after a successful save and dispose, and the failure path
                // skips it.
                System.GC.Collect();
            } catch {
                // The half-filled copy is removed so that no incomplete workbook stays at path. A
                // failing delete is swallowed so that it cannot replace the original error.
                if (File.Exists(path)) {
                    try {
                        File.Delete(path);
                    } catch (Exception) {
                    }
                }
                // A bare throw rethrows the original exception with its stack trace intact for the
                // caller.
                throw;
            }
        }
    }
}
