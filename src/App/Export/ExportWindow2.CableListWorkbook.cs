/*
 * Builds a cable-list workbook for one document tree item. It copies an Excel template to the
 * target path, then collects equipment objects from the item's function nodes and attaches
 * matching cables and joined article text to them. Finally it writes the title block and the cable
 * rows through EPPlus. It reads the instance lists equipmentItems, articleRows and cableRows after
 * calling LoadItems, LoadCables and LoadArticles, and it edits the objects it finds in them in
 * place. Matching uses an Anlage compared without case, as a prefix or as exact text, plus an
 * L_Anlage string that must equal that Anlage's length. On the sheet, each change of Anlage opens
 * a separator row before its group.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Fills a copy of the chosen template with the title-block fields and the cable list for
        /// the given document. Any exception goes to the caller, whose catch shows it; a failed
        /// export may leave a partly written or missing file at filePath.
        /// </summary>
        private void WriteExcelFile(DocumentTreeItem item, string filePath, int template)
        {
            try
            {

                // File.Copy below is called without the overwrite flag, so it throws IOException
                // when the destination exists. Deleting first lets an export replace an earlier
                // file at the same path. If that file is locked, Delete throws and nothing is
                // copied.
                if (System.IO.File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // Template 2 picks a second template file. Template 1, and any other number
                // including 0 or a negative one, copies the same file as case 1. The template
                // number is read again later to decide whether a VBA project is created.
                switch (template)

                {
                    case 1:
                        // Folder and file name are joined by plain string concatenation with no
                        // separator added, so the two parts must fit together as given.
                        File.Copy(ContextHolder.GetCurrent().GetTemplateFolder() + Resources.GetString(1641663812), filePath);
                        break;
                    case 2:
                        File.Copy(ContextHolder.GetCurrent().GetTemplateFolder() + Resources.GetString(1641663852), filePath);
                        break;
                    default:
                        File.Copy(ContextHolder.GetCurrent().GetTemplateFolder() + Resources.GetString(1641663812), filePath);
                        break;

                }

                // The path is made of the project folder, two resource strings and item.GuidItem,
                // so it varies only with the item's GuidItem.
                var itemsDatabase = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641615171) + item.GuidItem + Resources.GetString(1641615227);

                // This call comes before equipmentItems is searched below; keep that order.
                LoadItems(itemsDatabase);

                OfficeOpenXml.ExcelWorksheet cableSheet;

                // Equipment gathered from all matching function nodes, in node order, before any
                // sorting.
                var equipments = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();

                var cables = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();

                // Only direct children of item are inspected as function nodes, and only their
                // direct children serve as match keys; deeper levels are not visited.
                foreach (DocumentTreeItem functionNode in item.Items)
                {

                    // A node whose FunktionItem differs from this resource value contributes
                    // nothing, and neither do its children.
                    if (functionNode.FunktionItem == Resources.GetString(1641613312))
                    {

                        var functionEquipments = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();

                        foreach (DocumentTreeItem childNode in functionNode.Items)
                        { 
                        
                            // A candidate matches a child when its Anlage starts with the child's
                            // BmkItem, compared in upper case, and its L_Anlage text equals that
                            // BmkItem's length in decimal. For BmkItem "AB", a candidate with
                            // Anlage "ab7" and L_Anlage "2" matches, but one with L_Anlage "02"
                            // does not. An equipment matched by two children is added twice. A
                            // null Anlage or BmkItem throws here.
                            functionEquipments.AddRange(this.equipmentItems.FindAll(candidate => candidate.Anlage.ToUpper().StartsWith(childNode.BmkItem.ToUpper()) && candidate.L_Anlage == childNode.BmkItem.Length.ToString()));
                        
                        }

                        // Members are assigned through the foreach variable, which the language
                        // allows only for a class, so these writes change the objects held in
                        // equipmentItems, not copies. Afterwards each Anlage is the function
                        // node's BmkItem, while L_Anlage keeps its loaded value.
                        foreach (var equipment in functionEquipments)
                        {
                            equipment.Anlage = functionNode.BmkItem;
                            equipment.AnlageBeschreibung = functionNode.BeschreibungItem;
                            equipment.Gewerk = functionNode.AnlageGewerk;

                        }

                        equipments.AddRange(functionEquipments);

                    }

                }

                // Built the same way as itemsDatabase, so LoadCables and LoadArticles are given
                // the identical path.
                var cablesDatabase = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641615171) + item.GuidItem + Resources.GetString(1641615227);
                // cableRows and articleRows are searched only after these two calls.
                LoadCables(cablesDatabase);

                var articlesDatabase = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641615171) + item.GuidItem + Resources.GetString(1641615227);
                LoadArticles(articlesDatabase);

                // First pass, over equipments in collection order.
                foreach (var equipment in equipments)
                {

                    // Stays empty when no article matches, and is then written as an empty cell.
                    var articleText = string.Empty;

                    var articles = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();

                    // Articles match like equipment: a case-insensitive prefix of the equipment's
                    // Anlage, which is now the function node's BmkItem, plus an L_Anlage equal to
                    // that length as text.
                    articles.AddRange(this.articleRows.FindAll(article => article.Anlage.ToUpper().StartsWith(equipment.Anlage.ToUpper()) && article.L_Anlage == equipment.Anlage.Length.ToString()));


                    if (articles.Count > 0)
                    {
                        // Joins Bezeichnung values in list order with the resource separator
                        // between them. For articles A, B and C the result is A, separator, B,
                        // separator, C, with nothing before the first or after the last.
                        for (int index = 0; index < articles.Count; index++)
                        {
                            if (index > 0)
                            {
                                articleText = articleText + Resources.GetString(1641629284) + articles[index].Bezeichnung;
                            }
                            else
                            {
                                articleText += articles[index].Bezeichnung;
                            }
                        }
                    }

                    var equipmentCables = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();

                    // Cables need an exact case-insensitive Anlage match rather than a prefix,
                    // with the same length check on L_Anlage.
                    equipmentCables.AddRange(this.cableRows.FindAll(candidate => candidate.Anlage.ToUpper() == equipment.Anlage.ToUpper() && candidate.L_Anlage == equipment.Anlage.Length.ToString()));

                    // Cable objects are edited in place, so these values also land in the objects
                    // held by cableRows. Each cable takes the data of the equipment it matched.
                    foreach (var cable in equipmentCables)
                    {
                        // Overwrites the cable's Anlage, so any later search of cableRows by
                        // Anlage compares against this resolved value, not the loaded one.
                        cable.Anlage = anlageResolver.Resolve(equipment.Anlage, equipment.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.Resolve(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
                        cable.Gewerk = equipment.Gewerk;

                        cable.Betriebsmittel_Vorzeichen = equipment.Vorzeichen;
                        cable.Betriebsmittel_Zähler = equipment.Zähler;
                        cable.Betriebsmittel_Funktionstext = equipment.Funktionstext;
                        cable.Betriebsmittel_Graviertext = equipment.Graviertext;
                        cable.Betriebsmittel_Montageort = equipment.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
                        // Every cable of one equipment gets the same joined article text.
                        cable.Betriebsmittel_Artikel = articleText;
                    }


                    // Appended block by block, in equipment order.
                    cables.AddRange(equipmentCables);

                }

                // The first pass ends in one list sorted by SortItems. The second pass below keeps
                // the order given by SortArticles and sorts only within each equipment, and its
                // rows replace the first block.
                cables = SortItems(cables);

                // The order returned here decides the order of the equipment blocks on the sheet.
                equipments = SortArticles(equipments);

                // Collects the per-equipment blocks of the second pass.
                var extraCables = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();

                foreach (var equipment in equipments)
                {

                    var articleText = string.Empty;

                    var articles = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();

                    // Same article match and joining as in the first pass, now run on the
                    // reordered equipment.
                    articles.AddRange(this.articleRows.FindAll(article => article.Anlage.ToUpper().StartsWith(equipment.Anlage.ToUpper()) && article.L_Anlage == equipment.Anlage.Length.ToString()));


                    if (articles.Count > 0)
                    {
                        for (int index = 0; index < articles.Count; index++)
                        {
                            if (index > 0)
                            {
                                articleText = articleText + Resources.GetString(1641629284) + articles[index].Bezeichnung;
                            }
                            else
                            {
                                articleText += articles[index].Bezeichnung;
                            }
                        }
                    }

                    var equipmentCables = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();

                    // This search runs over cableRows after the first pass rewrote the Anlage of
                    // the cables it found. Whenever Resolve changes an Anlage, the set returned
                    // here can differ from the first pass.
                    equipmentCables.AddRange(this.cableRows.FindAll(candidate => candidate.Anlage.ToUpper() == equipment.Anlage.ToUpper() && candidate.L_Anlage == equipment.Anlage.Length.ToString()));

                    // The same field copies as in the first pass, applied again to the cables
                    // found now.
                    foreach (var cable in equipmentCables)
                    {
                        cable.Anlage = anlageResolver.Resolve(equipment.Anlage, equipment.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.Resolve(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
                        cable.Gewerk = equipment.Gewerk;

                        cable.Betriebsmittel_Vorzeichen = equipment.Vorzeichen;
                        cable.Betriebsmittel_Zähler = equipment.Zähler;
                        cable.Betriebsmittel_Funktionstext = equipment.Funktionstext;
                        cable.Betriebsmittel_Graviertext = equipment.Graviertext;
                        cable.Betriebsmittel_Montageort = equipment.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
                        cable.Betriebsmittel_Artikel = articleText;
                    }

                    // Sorting each block on its own keeps the cables of one equipment together.
                    equipmentCables = SortItems(equipmentCables);

                    extraCables.AddRange(equipmentCables);
                }

                // From here on, only the second-pass rows are written.
                cables = extraCables;

                // EPPlus opens the copied template at filePath. The edits reach disk only through
                // package.Save, and the end of the using block disposes the package.
                using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new FileInfo(filePath)))
                {

                    // The sheet is looked up by a resource name. If the template has no such
                    // sheet, the indexer returns null and the first Cells write throws.
                    OfficeOpenXml.ExcelWorksheet titleSheet = package.Workbook.Worksheets[Resources.GetString(1641646477)];
                
                    // Only template 2 gets a VBA project, and only when the copied file has none,
                    // so an existing project in the template is kept.
                    if (package.Workbook.VbaProject == null && template == 2)
                    {
                        package.Workbook.CreateVBAProject();
                    }

                    // Each title-block value goes to a fixed cell address held as a resource
                    // string and is written exactly as it stands on item.
                    titleSheet.Cells[Resources.GetString(1641646513)].Value = item.IspErstellerFirma;
                    titleSheet.Cells[Resources.GetString(1641646506)].Value = item.IspKunde;
                    titleSheet.Cells[Resources.GetString(1641646499)].Value = item.IspProjekt;
                    titleSheet.Cells[Resources.GetString(1641646556)].Value = item.IspHinweis;
                    titleSheet.Cells[Resources.GetString(1641646549)].Value = item.IspKommission;
                    titleSheet.Cells[Resources.GetString(1641646542)].Value = item.IspZeichnungsnummer;
                    titleSheet.Cells[Resources.GetString(1641646535)].Value = item.IspErsteller;
                    titleSheet.Cells[Resources.GetString(1641646576)].Value = item.IspErstellerDatum;
                    titleSheet.Cells[Resources.GetString(1641646569)].Value = item.IspGeprüft;
                    titleSheet.Cells[Resources.GetString(1641646562)].Value = item.IspGeprüftDatum;
                    titleSheet.Cells[Resources.GetString(1641646363)].Value = item.IspÄnderung1;
                    titleSheet.Cells[Resources.GetString(1641646357)].Value = item.IspÄnderungDatum1;
                    titleSheet.Cells[Resources.GetString(1641646351)].Value = item.IspÄnderungName1;
                    titleSheet.Cells[Resources.GetString(1641646393)].Value = item.IspÄnderung2;
                    titleSheet.Cells[Resources.GetString(1641646387)].Value = item.IspÄnderungDatum2;
                    titleSheet.Cells[Resources.GetString(1641646381)].Value = item.IspÄnderungName2;
                    titleSheet.Cells[Resources.GetString(1641646375)].Value = item.IspÄnderung3;
                    titleSheet.Cells[Resources.GetString(1641646417)].Value = item.IspÄnderungDatum3;
                    titleSheet.Cells[Resources.GetString(1641646411)].Value = item.IspÄnderungName3;
                    titleSheet.Cells[Resources.GetString(1641646405)].Value = item.NameItem;
                    titleSheet.Cells[Resources.GetString(1641646463)].Value = item.BeschreibungItem;
                    titleSheet.Cells[Resources.GetString(1641646441)].Value = item.BmkItem;
                    titleSheet.Cells[Resources.GetString(1641646435)].Value = item.VorBmkItem;

                
                    // Looked up by name like the title sheet; the row writes below assume it
                    // exists.
                    cableSheet = package.Workbook.Worksheets[Resources.GetString(1641647767)];


                    // With no cables, the sheet keeps its template content and only the title
                    // block changes before saving.
                    if (cables.Count > 0)
                    {
                        // Holds the Anlage of the previous row's group. Starting empty makes the
                        // first cable with a non-empty Anlage open a group.
                        string lastAnlage = string.Empty;
                        // The sheet row is always index + rowOffset, and rowOffset grows by one
                        // per separator row. Example: Anlage X, X, Y gives a separator on row 5, X
                        // on rows 6 and 7, a separator on row 8 and Y on row 9.
                        int rowOffset = 5;

                        for (int index = 0; index < cables.Count; index++)
                        {

                            // Taken before rowOffset can change, so the fill lands on the same row
                            // as the separator cells below.
                            int row = index + rowOffset;

                            // A new Anlage whose first cable has this Gruppe value gets a filled
                            // separator row. Setting lastAnlage here makes the plain test below
                            // false, so one change never adds two rows. Only the group's first
                            // cable decides the fill; a later cable of the same Anlage with this
                            // Gruppe gets none.
                            if (cables[index].Anlage != lastAnlage && cables[index].Gruppe == Resources.GetString(1641645842))
                            {
                                lastAnlage = cables[index].Anlage;

                                // ColorTranslator.FromHtml parses the resource colour text; a
                                // value it cannot parse throws here.
                                System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(Resources.GetString(1641663646));

                                // The fill covers the range between two column addresses on this
                                // one row. The second line sets the colour after the solid pattern
                                // is set.
                                cableSheet.Cells[Resources.GetString(1641624516) + row.ToString() + Resources.GetString(1641665172) + row.ToString()].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                cableSheet.Cells[Resources.GetString(1641624516) + row.ToString() + Resources.GetString(1641665172) + row.ToString()].Style.Fill.BackgroundColor.SetColor(color);

                                // Writes an empty string into each of the 26 columns that a data
                                // row uses, so any template content on the separator row is
                                // replaced.
                                cableSheet.Cells[Resources.GetString(1641624516) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628609) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628665) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614540) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628657) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614433) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628649) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628641) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628441) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628433) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628425) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628417) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628473) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628465) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628457) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628449) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628505) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628497) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628489) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628481) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628537) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641613101) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641624184) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614568) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614560) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628529) + (index + rowOffset).ToString()].Value = string.Empty;

                                // Shifts this cable and every later one down by one row.
                                rowOffset = rowOffset + 1;
                            }

                            // Plain separator for a new Anlage whose first cable has a different
                            // Gruppe: the same 26 empty cells, with no fill.
                            if (cables[index].Anlage != lastAnlage)
                            {
                                lastAnlage = cables[index].Anlage;
                                cableSheet.Cells[Resources.GetString(1641624516) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628609) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628665) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614540) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628657) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614433) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628649) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628641) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628441) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628433) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628425) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628417) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628473) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628465) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628457) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628449) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628505) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628497) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628489) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628481) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628537) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641613101) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641624184) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614568) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641614560) + (index + rowOffset).ToString()].Value = string.Empty;
                                cableSheet.Cells[Resources.GetString(1641628529) + (index + rowOffset).ToString()].Value = string.Empty;

                                rowOffset = rowOffset + 1;
                            }


                            // Data row: 26 cells at the same addresses, in the same order, as the
                            // separator rows blank. It lands on the row after a separator when one
                            // was just written.
                            cableSheet.Cells[Resources.GetString(1641624516) + (index + rowOffset).ToString()].Value = cables[index].SeitenID;
                            cableSheet.Cells[Resources.GetString(1641628609) + (index + rowOffset).ToString()].Value = cables[index].KabelID;
                            cableSheet.Cells[Resources.GetString(1641628665) + (index + rowOffset).ToString()].Value = cables[index].Gewerk;
                            cableSheet.Cells[Resources.GetString(1641614540) + (index + rowOffset).ToString()].Value = cables[index].AnlageBeschreibung;
                            cableSheet.Cells[Resources.GetString(1641628657) + (index + rowOffset).ToString()].Value = cables[index].Anlage;
                            cableSheet.Cells[Resources.GetString(1641614433) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_Vorzeichen + cables[index].Betriebsmittel_Zähler;
                            cableSheet.Cells[Resources.GetString(1641628649) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_Funktionstext;
                            cableSheet.Cells[Resources.GetString(1641628641) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_Graviertext;
                            cableSheet.Cells[Resources.GetString(1641628441) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_Montageort;
                            cableSheet.Cells[Resources.GetString(1641628433) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_TechnischeAngabe;
                            // This cell holds Resolve's result, built from the item's VorBmkItem
                            // and BmkItem plus the cable's Anlage, Gewerk and copied equipment
                            // fields.
                            cableSheet.Cells[Resources.GetString(1641628425) + (index + rowOffset).ToString()].Value = anlageResolver.Resolve(item.VorBmkItem, item.BmkItem, cables[index].Anlage, cables[index].Gewerk, cables[index].Betriebsmittel_Vorzeichen, cables[index].Betriebsmittel_Zähler, cables[index].Betriebsmittel_Funktionstext, cables[index].Betriebsmittel_TechnischeAngabe, cables[index].Betriebsmittel_Graviertext, cables[index].Betriebsmittel_Montageort);
                            cableSheet.Cells[Resources.GetString(1641628417) + (index + rowOffset).ToString()].Value = cables[index].Vorzeichen;
                            cableSheet.Cells[Resources.GetString(1641628473) + (index + rowOffset).ToString()].Value = cables[index].Zähler;
                            cableSheet.Cells[Resources.GetString(1641628465) + (index + rowOffset).ToString()].Value = cables[index].Gruppe;
                            // Verbraucher is a bool, written as one of two resource texts rather
                            // than as true or false.
                            cableSheet.Cells[Resources.GetString(1641628457) + (index + rowOffset).ToString()].Value = cables[index].Verbraucher ? Resources.GetString(1641651016) : Resources.GetString(1641651037);
                            cableSheet.Cells[Resources.GetString(1641628449) + (index + rowOffset).ToString()].Value = cables[index].Funktion;
                            cableSheet.Cells[Resources.GetString(1641628505) + (index + rowOffset).ToString()].Value = cables[index].StartPunkt;
                            cableSheet.Cells[Resources.GetString(1641628497) + (index + rowOffset).ToString()].Value = cables[index].Typ;
                            cableSheet.Cells[Resources.GetString(1641628489) + (index + rowOffset).ToString()].Value = cables[index].Querschnitt;
                            cableSheet.Cells[Resources.GetString(1641628481) + (index + rowOffset).ToString()].Value = cables[index].Spannung;
                            cableSheet.Cells[Resources.GetString(1641628537) + (index + rowOffset).ToString()].Value = cables[index].Strom;
                            cableSheet.Cells[Resources.GetString(1641613101) + (index + rowOffset).ToString()].Value = cables[index].Leistung;
                            cableSheet.Cells[Resources.GetString(1641624184) + (index + rowOffset).ToString()].Value = cables[index].Länge;
                            cableSheet.Cells[Resources.GetString(1641614568) + (index + rowOffset).ToString()].Value = cables[index].Bemerkung;
                            cableSheet.Cells[Resources.GetString(1641614560) + (index + rowOffset).ToString()].Value = cables[index].Sonstiges;
                            cableSheet.Cells[Resources.GetString(1641628529) + (index + rowOffset).ToString()].Value = cables[index].Betriebsmittel_Artikel;

                        }


                    }

                    package.Save();
                }


                // Forces a full blocking collection on each export. It runs after the using block
                // has disposed the package.
                System.GC.Collect();

            }
            catch
            {
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }

        }
    }
}
