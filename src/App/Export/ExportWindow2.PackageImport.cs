/*
 * Imports a zip package into the document tree under the item selected in ItemTree. After the user
 * picks one file, the handler extracts it to a fresh temporary folder, loads an XML file from it,
 * builds a new folder tree item with one child per page, and copies each page's file into the
 * selected item's project folder under a newly generated page Guid. A dictionary from old to new
 * page ids then re-points every equipment, data point, cable, article, group article, file and
 * connector record at the new pages, filling class-level lists that are reset at the start of each
 * import. ExportDatabase and RefreshItem run only after every list is filled, and an exception
 * inside the try block is reported in a message box.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using DiagramDesigner.Klassen;
using System.Windows.Input;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Click handler that drives the whole import in one pass: file choice, extraction, XML
        /// parsing, page-file copying, record mapping, then ExportDatabase and RefreshItem. Nothing
        /// happens unless the dialog returns Ok, and nothing past the list reset happens unless a
        /// tree item is selected.
        /// </summary>
        private void OnBrowseClick2(object sender, RoutedEventArgs e)
        {
            // Every caption, folder and filter string for the dialog comes from StringTable.sj, so
            // changing what the user sees means changing those table entries, not this method.
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.Title = StringTable.sj(1641659746);
            dialog.IsFolderPicker = false;
            // InitialDirectory and DefaultDirectory are given the same StringTable.sj value, so
            // the dialog opens in one fixed place whether or not it has a remembered location.
            dialog.InitialDirectory = StringTable.sj(1641622296);
            dialog.AddToMostRecentlyUsedList = true;
            dialog.AllowNonFileSystemItems = false;
            dialog.DefaultDirectory = StringTable.sj(1641622296);
            // With EnsureFileExists, EnsurePathExists and Multiselect false, an Ok result yields
            // exactly one existing file in dialog.FileName, which is the only path the extraction
            // step reads.
            dialog.EnsureFileExists = true;
            dialog.EnsurePathExists = true;
            dialog.EnsureReadOnly = false;
            dialog.EnsureValidNames = true;
            dialog.Multiselect = false;
            dialog.ShowPlacesList = true;
            // A single filter is registered, so the picker lists only files matching that one
            // StringTable.sj pattern unless the user types a name by hand.
            dialog.Filters.Add(new CommonFileDialogFilter(StringTable.sj(1641659737), StringTable.sj(1641659712)));
            // Cancelling the dialog leaves the lists, the tree and the cursor untouched; all work
            // below depends on an Ok result.
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // The wait cursor is set before any file or XML work, and every exit path below
                // clears it again: the early return for a missing selection, the catch block and
                // the finally block.
                Mouse.OverrideCursor = Cursors.Wait;
                // All seven record lists are replaced with new empty lists before the selection
                // check, so even an import that stops at the next check clears records left over
                // from a previous run.
                cables = new List<ExcelExport_Kabel>();
                dataPoints = new List<ExcelExport_Datenpunkt>();
                articles = new List<ExcelExport_Artikel>();
                ArticleGroupExports = new List<ExcelExport_Artikel>();
                equipment = new List<ExcelExport_Betriebsmittel>();
                ConnectorExports = new List<CategoryRecord>();
                files = new List<DocumentItem>();
                // The tree item selected by the user becomes the parent of the imported folder,
                // and its GuidItem names the project subfolder that receives the copied page
                // files.
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                // This return sits outside the try block, so the finally below would not run; the
                // cursor is cleared here explicitly for that reason.
                if (selectedItem == null)
                {
                    Mouse.OverrideCursor = null;
                    return;
                }
                // Maps each page id found in the package to the fresh Guid given to that page
                // here, e.g. a page listed as old id A and assigned new id B makes every later
                // record that names A carry B as its page id.
                Dictionary<Guid, Guid> pageIds = new Dictionary<Guid, Guid>();
                // A new Guid as folder name gives each import its own extraction folder under the
                // user's temp path, so files from an earlier or parallel import cannot clash with
                // this one.
                string tempName = Guid.NewGuid().ToString();
                string tempPath = Path.GetTempPath();
                Directory.CreateDirectory(tempPath + StringTable.sj(1641615171) + tempName);
                try
                {
                    // ExtractToDirectory unpacks every entry of the chosen zip into the new
                    // folder; a corrupt or non-zip file throws here and ends up in the catch
                    // block's message box.
                    ZipFile.ExtractToDirectory(dialog.FileName, tempPath + StringTable.sj(1641615171) + tempName + StringTable.sj(1641615171));
                    // XElement.Load parses the whole XML file into memory; a missing file or
                    // malformed XML throws and is reported by the catch block.
                    XElement root = XElement.Load(tempPath + StringTable.sj(1641615171) + tempName + StringTable.sj(1641659762));
                    if (root == null) return;
                    // A package without the expected top-level element ends the import silently
                    // here, before any tree item is created or any file copied; the finally block
                    // still clears the cursor.
                    if (!root.Elements(StringTable.sj(1641657775)).Any()) return;

                    // The folder node gets a fresh GuidItem rather than one from the package, so
                    // importing the same package twice produces two distinct folders.
                    DocumentTreeItem folderItem = new DocumentTreeItem();
                    // Folder attributes are read from the first matching top-level element only,
                    // while the page loop below walks pages under every element of that name. A
                    // missing attribute makes Attribute return null, so the Value access throws
                    // and the import stops in the catch block.
                    folderItem.NameItem = root.Element(StringTable.sj(1641657775)).Attribute(StringTable.sj(1641623901)).Value + StringTable.sj(1641661056);
                    folderItem.BeschreibungItem = root.Element(StringTable.sj(1641657775)).Attribute(StringTable.sj(1641615134)).Value;
                    // HinweisItem and BeschreibungItem both receive the same attribute value.
                    folderItem.HinweisItem = root.Element(StringTable.sj(1641657775)).Attribute(StringTable.sj(1641615134)).Value;
                    folderItem.FunktionItem = StringTable.sj(1641613312);
                    folderItem.GuidItem = Guid.NewGuid();
                    folderItem.BmkItem = root.Element(StringTable.sj(1641657775)).Attribute(StringTable.sj(1641645563)).Value;
                    folderItem.AnlageGewerk = root.Element(StringTable.sj(1641657775)).Attribute(StringTable.sj(1641612579)).Value;
                    folderItem.ImgItem = StringTable.sj(1641646924);

                    // Each page element becomes one child node of the folder and one copied file;
                    // the order of children follows the order of page elements in the XML.
                    foreach (XElement page in root.Elements(StringTable.sj(1641657775)).Elements(StringTable.sj(1641657820)))
                    {
                        // new Guid throws FormatException if the id attribute is not a valid Guid
                        // string, stopping the import before later pages are processed.
                        Guid oldId = new Guid(page.Attribute(StringTable.sj(1641614921)).Value);
                        Guid newId = Guid.NewGuid();
                        // Dictionary.Add throws ArgumentException if two page elements carry the
                        // same id, so a package with duplicate page ids fails at the second one.
                        pageIds.Add(oldId, newId);

                        DocumentTreeItem pageItem = new DocumentTreeItem();
                        pageItem.NameItem = page.Attribute(StringTable.sj(1641623901)).Value;
                        pageItem.BeschreibungItem = page.Attribute(StringTable.sj(1641615134)).Value;
                        pageItem.HinweisItem = page.Attribute(StringTable.sj(1641615134)).Value;
                        pageItem.FunktionItem = StringTable.sj(1641657412);
                        // The tree node receives the new id, not the package id; all record loops
                        // below reach this node only through the pageIds mapping.
                        pageItem.GuidItem = newId;
                        pageItem.Seite = StringTable.sj(1641621701);
                        pageItem.Zähler = StringTable.sj(1641621701);
                        pageItem.LinkItem = string.Empty;
                        pageItem.ImgItem = StringTable.sj(1641657615);
                        // Children are attached to the folder node, which is still detached from
                        // the tree at this point.
                        folderItem.Items.Add(pageItem);

                        // The source file name is the raw id attribute text plus a fixed suffix,
                        // so the page file inside the zip must be named exactly as the id is
                        // written in the XML, including its case and format.
                        string sourceFile = tempPath + StringTable.sj(1641615171) + tempName + StringTable.sj(1641615171) + page.Attribute(StringTable.sj(1641614921)).Value + StringTable.sj(1641615200);
                        // The copy target uses newId, e.g. a package page with old id A is copied
                        // to project folder, then the selected item's GuidItem folder, then B plus
                        // the same suffix. File.Copy without overwrite throws if the target exists
                        // or if the selected item's folder does not.
                        File.Copy(sourceFile, AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + newId.ToString() + StringTable.sj(1641615200));
                    }

                    // The folder is attached to the selected item only after every page file has
                    // been copied, so a failed copy leaves the tree without the new folder.
                    selectedItem.Items.Add(folderItem);

                    // From here on, each loop reads one record type from its own top-level element
                    // and maps it into a class-level list; all of them rely on pageIds being
                    // complete.
                    foreach (XElement equipmentElement in root.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641628609)))
                    {
                        // The page attribute holds an old page id; the lookup on the next lines
                        // throws KeyNotFoundException if it names a page that the package did not
                        // list, which ends the import in the catch block.
                        Guid pageId = new Guid(equipmentElement.Attribute(StringTable.sj(1641614277)).Value);
                        ExcelExport_Betriebsmittel equipmentRow = new ExcelExport_Betriebsmittel();
                        equipmentRow.SeitenID = pageIds[pageId].ToString();
                        // Parsing and re-printing the id normalizes it to the lowercase hyphenated
                        // Guid format, e.g. an id written in uppercase with braces comes out in
                        // lowercase without them. Unlike pages, records keep their own ids.
                        equipmentRow.BetriebsmittelID = new Guid(equipmentElement.Attribute(StringTable.sj(1641614921)).Value).ToString();
                        equipmentRow.Vorzeichen = equipmentElement.Attribute(StringTable.sj(1641613641)).Value;
                        equipmentRow.Zähler = equipmentElement.Attribute(StringTable.sj(1641614321)).Value;
                        equipmentRow.Funktionstext = equipmentElement.Attribute(StringTable.sj(1641611374)).Value;
                        equipmentRow.Graviertext = equipmentElement.Attribute(StringTable.sj(1641611388)).Value;
                        equipmentRow.Montageort = equipmentElement.Attribute(StringTable.sj(1641611339)).Value;
                        equipmentRow.TechnischeAngabe = equipmentElement.Attribute(StringTable.sj(1641611666)).Value;
                        equipmentRow.L_Anlage = equipmentElement.Attribute(StringTable.sj(1641624086)).Value;
                        equipmentRow.L_Anlagenbeschreibung = equipmentElement.Attribute(StringTable.sj(1641625967)).Value;
                        // Anlage, AnlageBeschreibung and Gewerk are set empty rather than read
                        // from the package; the same pattern repeats for the other record types
                        // below.
                        equipmentRow.Anlage = string.Empty;
                        equipmentRow.AnlageBeschreibung = string.Empty;
                        equipmentRow.Gewerk = string.Empty;
                        equipment.Add(equipmentRow);
                    }

                    // Data points are mapped the same way: page id remapped through pageIds and
                    // own id normalized, while all Betriebsmittel_ fields are blanked.
                    foreach (XElement dataPointElement in root.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641651439)))
                    {
                        Guid pageId = new Guid(dataPointElement.Attribute(StringTable.sj(1641614277)).Value);
                        ExcelExport_Datenpunkt dataPoint = new ExcelExport_Datenpunkt();
                        dataPoint.SeitenID = pageIds[pageId].ToString();
                        dataPoint.DatenpunktID = new Guid(dataPointElement.Attribute(StringTable.sj(1641614921)).Value).ToString();
                        // RelationID is not taken from the package; every imported data point gets
                        // a new random value, so two imports of one package never share relation
                        // ids.
                        dataPoint.RelationID = Guid.NewGuid().ToString();
                        dataPoint.Anlage = string.Empty;
                        dataPoint.AnlageBeschreibung = string.Empty;
                        dataPoint.Gewerk = string.Empty;
                        dataPoint.Betriebsmittel_Vorzeichen = string.Empty;
                        dataPoint.Betriebsmittel_Zähler = string.Empty;
                        dataPoint.Betriebsmittel_Funktionstext = string.Empty;
                        dataPoint.Betriebsmittel_Graviertext = string.Empty;
                        dataPoint.Betriebsmittel_Montageort = string.Empty;
                        dataPoint.Betriebsmittel_TechnischeAngabe = string.Empty;
                        // Art through Signal are copied from attributes as plain strings with no
                        // parsing or validation; any one of them missing throws when its Value is
                        // read.
                        dataPoint.Art = dataPointElement.Attribute(StringTable.sj(1641613577)).Value;
                        dataPoint.Kommunikation = dataPointElement.Attribute(StringTable.sj(1641613571)).Value;
                        dataPoint.Funktion = dataPointElement.Attribute(StringTable.sj(1641613623)).Value;
                        dataPoint.FunktionKurz = dataPointElement.Attribute(StringTable.sj(1641613606)).Value;
                        dataPoint.Vorzeichen = dataPointElement.Attribute(StringTable.sj(1641613641)).Value;
                        dataPoint.Zähler = dataPointElement.Attribute(StringTable.sj(1641614321)).Value;
                        dataPoint.Typ = dataPointElement.Attribute(StringTable.sj(1641613690)).Value;
                        dataPoint.Sonstiges = dataPointElement.Attribute(StringTable.sj(1641613684)).Value;
                        dataPoint.Bemerkung = dataPointElement.Attribute(StringTable.sj(1641613668)).Value;
                        dataPoint.Funktion_Funktionsliste = dataPointElement.Attribute(StringTable.sj(1641657840)).Value;
                        dataPoint.Zusatzfeld = dataPointElement.Attribute(StringTable.sj(1641657629)).Value;
                        dataPoint.Signal = dataPointElement.Attribute(StringTable.sj(1641614996)).Value;
                        dataPoints.Add(dataPoint);
                    }

                    // Cables follow the same pattern; Gruppe and Funktion are filled from two
                    // different attributes.
                    foreach (XElement cableElement in root.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641628425)))
                    {
                        Guid pageId = new Guid(cableElement.Attribute(StringTable.sj(1641614277)).Value);
                        ExcelExport_Kabel cable = new ExcelExport_Kabel();
                        cable.SeitenID = pageIds[pageId].ToString();
                        cable.KabelID = new Guid(cableElement.Attribute(StringTable.sj(1641614921)).Value).ToString();
                        cable.Vorzeichen = cableElement.Attribute(StringTable.sj(1641613641)).Value;
                        cable.Zähler = cableElement.Attribute(StringTable.sj(1641614321)).Value;
                        cable.Gruppe = cableElement.Attribute(StringTable.sj(1641613623)).Value;
                        cable.Funktion = cableElement.Attribute(StringTable.sj(1641612688)).Value;
                        cable.StartPunkt = cableElement.Attribute(StringTable.sj(1641624169)).Value;
                        cable.Typ = cableElement.Attribute(StringTable.sj(1641613690)).Value;
                        cable.Querschnitt = cableElement.Attribute(StringTable.sj(1641624474)).Value;
                        cable.Spannung = cableElement.Attribute(StringTable.sj(1641624460)).Value;
                        cable.Strom = cableElement.Attribute(StringTable.sj(1641624507)).Value;
                        cable.Leistung = cableElement.Attribute(StringTable.sj(1641624503)).Value;
                        cable.Länge = cableElement.Attribute(StringTable.sj(1641624486)).Value;
                        cable.Bemerkung = cableElement.Attribute(StringTable.sj(1641613668)).Value;
                        cable.Sonstiges = cableElement.Attribute(StringTable.sj(1641613684)).Value;
                        // Verbraucher becomes true only when the attribute text equals the
                        // StringTable.sj(1641657639) value exactly; string equality is ordinal and
                        // case-sensitive, so any other text, including a different letter case,
                        // gives false. Bauseits, Schein and the DocumentItem flags below use the
                        // same comparison.
                        cable.Verbraucher = cableElement.Attribute(StringTable.sj(1641624530)).Value == StringTable.sj(1641657639);
                        // Plant, trade and Betriebsmittel_ context fields are blanked for cables
                        // as well.
                        cable.Anlage = string.Empty;
                        cable.AnlageBeschreibung = string.Empty;
                        cable.Gewerk = string.Empty;
                        cable.Betriebsmittel_Vorzeichen = string.Empty;
                        cable.Betriebsmittel_Zähler = string.Empty;
                        cable.Betriebsmittel_Funktionstext = string.Empty;
                        cable.Betriebsmittel_Graviertext = string.Empty;
                        cable.Betriebsmittel_Montageort = string.Empty;
                        cable.Betriebsmittel_TechnischeAngabe = string.Empty;
                        cables.Add(cable);
                    }

                    // Articles read the widest set of attributes; the group-article loop below
                    // maps the same attributes field for field into a separate list.
                    foreach (XElement articleElement in root.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624516)))
                    {
                        Guid pageId = new Guid(articleElement.Attribute(StringTable.sj(1641614277)).Value);
                        ExcelExport_Artikel article = new ExcelExport_Artikel();
                        article.SeitenID = pageIds[pageId].ToString();
                        article.ArtikelID = new Guid(articleElement.Attribute(StringTable.sj(1641614921)).Value).ToString();
                        article.Produktgruppe = articleElement.Attribute(StringTable.sj(1641624551)).Value;
                        article.Bezeichnung = articleElement.Attribute(StringTable.sj(1641624565)).Value;
                        article.Beschreibung = articleElement.Attribute(StringTable.sj(1641615134)).Value;
                        article.Menge = articleElement.Attribute(StringTable.sj(1641624331)).Value;
                        article.Einheit = articleElement.Attribute(StringTable.sj(1641623714)).Value;
                        article.EP = articleElement.Attribute(StringTable.sj(1641623760)).Value;
                        article.Hersteller = articleElement.Attribute(StringTable.sj(1641624327)).Value;
                        article.HerstellerKurz = articleElement.Attribute(StringTable.sj(1641624360)).Value;
                        article.Lieferant = articleElement.Attribute(StringTable.sj(1641624413)).Value;
                        article.Bestellnummer = articleElement.Attribute(StringTable.sj(1641624397)).Value;
                        article.EAN = articleElement.Attribute(StringTable.sj(1641624433)).Value;
                        // Datenblatt is always empty after import; no attribute is read for it.
                        article.Datenblatt = string.Empty;
                        // Bauseits and Schein are the two boolean article fields, each true only
                        // on an exact match with the same StringTable.sj value.
                        article.Bauseits = articleElement.Attribute(StringTable.sj(1641623708)).Value == StringTable.sj(1641657639);
                        article.Spannung = articleElement.Attribute(StringTable.sj(1641624460)).Value;
                        article.Strom = articleElement.Attribute(StringTable.sj(1641624507)).Value;
                        article.Leistung = articleElement.Attribute(StringTable.sj(1641624503)).Value;
                        article.Bemerkung = articleElement.Attribute(StringTable.sj(1641613668)).Value;
                        article.Sonstiges = articleElement.Attribute(StringTable.sj(1641613684)).Value;
                        article.Bereich = articleElement.Attribute(StringTable.sj(1641623753)).Value;
                        article.Positionsart = articleElement.Attribute(StringTable.sj(1641623751)).Value;
                        article.LvKurz = articleElement.Attribute(StringTable.sj(1641623691)).Value;
                        article.LvLang = articleElement.Attribute(StringTable.sj(1641623736)).Value;
                        article.Datei1Funktion = articleElement.Attribute(StringTable.sj(1641623786)).Value;
                        article.Datei1Pfad = articleElement.Attribute(StringTable.sj(1641623583)).Value;
                        article.Datei2Funktion = articleElement.Attribute(StringTable.sj(1641623552)).Value;
                        article.Datei2Pfad = articleElement.Attribute(StringTable.sj(1641623605)).Value;
                        article.Datei3Funktion = articleElement.Attribute(StringTable.sj(1641623590)).Value;
                        article.Datei3Pfad = articleElement.Attribute(StringTable.sj(1641623627)).Value;
                        article.Datei4Funktion = articleElement.Attribute(StringTable.sj(1641623676)).Value;
                        article.Datei4Pfad = articleElement.Attribute(StringTable.sj(1641623649)).Value;
                        article.Funktion = articleElement.Attribute(StringTable.sj(1641613623)).Value;
                        article.Schein = articleElement.Attribute(StringTable.sj(1641623733)).Value == StringTable.sj(1641657639);
                        // ZF1, ZF2 and FX1 to FX15 are copied one to one from their own
                        // attributes; each one must be present in the XML or the Value access
                        // throws.
                        article.ZF1 = articleElement.Attribute(StringTable.sj(1641624148)).Value;
                        article.ZF2 = articleElement.Attribute(StringTable.sj(1641624142)).Value;
                        article.FX1 = articleElement.Attribute(StringTable.sj(1641623954)).Value;
                        article.FX2 = articleElement.Attribute(StringTable.sj(1641623948)).Value;
                        article.FX3 = articleElement.Attribute(StringTable.sj(1641623942)).Value;
                        article.FX4 = articleElement.Attribute(StringTable.sj(1641623984)).Value;
                        article.FX5 = articleElement.Attribute(StringTable.sj(1641623978)).Value;
                        article.FX6 = articleElement.Attribute(StringTable.sj(1641623972)).Value;
                        article.FX7 = articleElement.Attribute(StringTable.sj(1641624030)).Value;
                        article.FX8 = articleElement.Attribute(StringTable.sj(1641624008)).Value;
                        article.FX9 = articleElement.Attribute(StringTable.sj(1641624002)).Value;
                        article.FX10 = articleElement.Attribute(StringTable.sj(1641624060)).Value;
                        article.FX11 = articleElement.Attribute(StringTable.sj(1641624055)).Value;
                        article.FX12 = articleElement.Attribute(StringTable.sj(1641624034)).Value;
                        article.FX13 = articleElement.Attribute(StringTable.sj(1641623837)).Value;
                        article.FX14 = articleElement.Attribute(StringTable.sj(1641623816)).Value;
                        article.FX15 = articleElement.Attribute(StringTable.sj(1641623811)).Value;
                        // As with the other record types, context and Betriebsmittel_ fields are
                        // set empty instead of read.
                        article.Anlage = string.Empty;
                        article.AnlageBeschreibung = string.Empty;
                        article.Gewerk = string.Empty;
                        article.Betriebsmittel_Vorzeichen = string.Empty;
                        article.Betriebsmittel_Zähler = string.Empty;
                        article.Betriebsmittel_Funktionstext = string.Empty;
                        article.Betriebsmittel_Graviertext = string.Empty;
                        article.Betriebsmittel_Montageort = string.Empty;
                        article.Betriebsmittel_TechnischeAngabe = string.Empty;
                        articles.Add(article);
                    }

                    // Group articles use different element names from plain articles but identical
                    // attribute keys and field assignments, and are collected in
                    // ArticleGroupExports instead of articles.
                    foreach (XElement groupArticleElement in root.Elements(StringTable.sj(1641657800)).Elements(StringTable.sj(1641623870)))
                    {
                        Guid pageId = new Guid(groupArticleElement.Attribute(StringTable.sj(1641614277)).Value);
                        ExcelExport_Artikel groupArticle = new ExcelExport_Artikel();
                        groupArticle.SeitenID = pageIds[pageId].ToString();
                        groupArticle.ArtikelID = new Guid(groupArticleElement.Attribute(StringTable.sj(1641614921)).Value).ToString();
                        groupArticle.Produktgruppe = groupArticleElement.Attribute(StringTable.sj(1641624551)).Value;
                        groupArticle.Bezeichnung = groupArticleElement.Attribute(StringTable.sj(1641624565)).Value;
                        groupArticle.Beschreibung = groupArticleElement.Attribute(StringTable.sj(1641615134)).Value;
                        groupArticle.Menge = groupArticleElement.Attribute(StringTable.sj(1641624331)).Value;
                        groupArticle.Einheit = groupArticleElement.Attribute(StringTable.sj(1641623714)).Value;
                        groupArticle.EP = groupArticleElement.Attribute(StringTable.sj(1641623760)).Value;
                        groupArticle.Hersteller = groupArticleElement.Attribute(StringTable.sj(1641624327)).Value;
                        groupArticle.HerstellerKurz = groupArticleElement.Attribute(StringTable.sj(1641624360)).Value;
                        groupArticle.Lieferant = groupArticleElement.Attribute(StringTable.sj(1641624413)).Value;
                        groupArticle.Bestellnummer = groupArticleElement.Attribute(StringTable.sj(1641624397)).Value;
                        groupArticle.EAN = groupArticleElement.Attribute(StringTable.sj(1641624433)).Value;
                        groupArticle.Datenblatt = string.Empty;
                        groupArticle.Bauseits = groupArticleElement.Attribute(StringTable.sj(1641623708)).Value == StringTable.sj(1641657639);
                        groupArticle.Spannung = groupArticleElement.Attribute(StringTable.sj(1641624460)).Value;
                        groupArticle.Strom = groupArticleElement.Attribute(StringTable.sj(1641624507)).Value;
                        groupArticle.Leistung = groupArticleElement.Attribute(StringTable.sj(1641624503)).Value;
                        groupArticle.Bemerkung = groupArticleElement.Attribute(StringTable.sj(1641613668)).Value;
                        groupArticle.Sonstiges = groupArticleElement.Attribute(StringTable.sj(1641613684)).Value;
                        groupArticle.Bereich = groupArticleElement.Attribute(StringTable.sj(1641623753)).Value;
                        groupArticle.Positionsart = groupArticleElement.Attribute(StringTable.sj(1641623751)).Value;
                        groupArticle.LvKurz = groupArticleElement.Attribute(StringTable.sj(1641623691)).Value;
                        groupArticle.LvLang = groupArticleElement.Attribute(StringTable.sj(1641623736)).Value;
                        groupArticle.Datei1Funktion = groupArticleElement.Attribute(StringTable.sj(1641623786)).Value;
                        groupArticle.Datei1Pfad = groupArticleElement.Attribute(StringTable.sj(1641623583)).Value;
                        groupArticle.Datei2Funktion = groupArticleElement.Attribute(StringTable.sj(1641623552)).Value;
                        groupArticle.Datei2Pfad = groupArticleElement.Attribute(StringTable.sj(1641623605)).Value;
                        groupArticle.Datei3Funktion = groupArticleElement.Attribute(StringTable.sj(1641623590)).Value;
                        groupArticle.Datei3Pfad = groupArticleElement.Attribute(StringTable.sj(1641623627)).Value;
                        groupArticle.Datei4Funktion = groupArticleElement.Attribute(StringTable.sj(1641623676)).Value;
                        groupArticle.Datei4Pfad = groupArticleElement.Attribute(StringTable.sj(1641623649)).Value;
                        groupArticle.Funktion = groupArticleElement.Attribute(StringTable.sj(1641613623)).Value;
                        groupArticle.Schein = groupArticleElement.Attribute(StringTable.sj(1641623733)).Value == StringTable.sj(1641657639);
                        groupArticle.ZF1 = groupArticleElement.Attribute(StringTable.sj(1641624148)).Value;
                        groupArticle.ZF2 = groupArticleElement.Attribute(StringTable.sj(1641624142)).Value;
                        groupArticle.FX1 = groupArticleElement.Attribute(StringTable.sj(1641623954)).Value;
                        groupArticle.FX2 = groupArticleElement.Attribute(StringTable.sj(1641623948)).Value;
                        groupArticle.FX3 = groupArticleElement.Attribute(StringTable.sj(1641623942)).Value;
                        groupArticle.FX4 = groupArticleElement.Attribute(StringTable.sj(1641623984)).Value;
                        groupArticle.FX5 = groupArticleElement.Attribute(StringTable.sj(1641623978)).Value;
                        groupArticle.FX6 = groupArticleElement.Attribute(StringTable.sj(1641623972)).Value;
                        groupArticle.FX7 = groupArticleElement.Attribute(StringTable.sj(1641624030)).Value;
                        groupArticle.FX8 = groupArticleElement.Attribute(StringTable.sj(1641624008)).Value;
                        groupArticle.FX9 = groupArticleElement.Attribute(StringTable.sj(1641624002)).Value;
                        groupArticle.FX10 = groupArticleElement.Attribute(StringTable.sj(1641624060)).Value;
                        groupArticle.FX11 = groupArticleElement.Attribute(StringTable.sj(1641624055)).Value;
                        groupArticle.FX12 = groupArticleElement.Attribute(StringTable.sj(1641624034)).Value;
                        groupArticle.FX13 = groupArticleElement.Attribute(StringTable.sj(1641623837)).Value;
                        groupArticle.FX14 = groupArticleElement.Attribute(StringTable.sj(1641623816)).Value;
                        groupArticle.FX15 = groupArticleElement.Attribute(StringTable.sj(1641623811)).Value;
                        groupArticle.Anlage = string.Empty;
                        groupArticle.AnlageBeschreibung = string.Empty;
                        groupArticle.Gewerk = string.Empty;
                        groupArticle.Betriebsmittel_Vorzeichen = string.Empty;
                        groupArticle.Betriebsmittel_Zähler = string.Empty;
                        groupArticle.Betriebsmittel_Funktionstext = string.Empty;
                        groupArticle.Betriebsmittel_Graviertext = string.Empty;
                        groupArticle.Betriebsmittel_Montageort = string.Empty;
                        groupArticle.Betriebsmittel_TechnischeAngabe = string.Empty;
                        // Keeping group articles in their own list keeps them apart from the
                        // entries in articles.
                        ArticleGroupExports.Add(groupArticle);
                    }

                    // File records become DocumentItem objects; page id, id, Gewerk, active state
                    // and link go through setter methods instead of property assignment.
                    foreach (XElement fileElement in root.Elements(StringTable.sj(1641626869)).Elements(StringTable.sj(1641657622)))
                    {
                        Guid pageId = new Guid(fileElement.Attribute(StringTable.sj(1641614277)).Value);
                        DocumentItem fileItem = new DocumentItem();
                        // The page id passed to SetPageId is the remapped id, so the file record
                        // points at the newly created page node.
                        fileItem.SetPageId(pageIds[pageId].ToString());
                        fileItem.SetID(new Guid(fileElement.Attribute(StringTable.sj(1641614921)).Value).ToString());
                        fileItem.Anlage = string.Empty;
                        fileItem.AnlageBeschreibung = string.Empty;
                        fileItem.SetGewerk(string.Empty);
                        fileItem.Name = fileElement.Attribute(StringTable.sj(1641623901)).Value;
                        fileItem.Beschreibung = fileElement.Attribute(StringTable.sj(1641615134)).Value;
                        fileItem.Pfad = fileElement.Attribute(StringTable.sj(1641623880)).Value;
                        fileItem.Funktion = fileElement.Attribute(StringTable.sj(1641613623)).Value;
                        // DateiNameErsetzen, DateiNameAnfuegen and the value passed to SetActive
                        // are each true only on an exact match with the StringTable.sj(1641657639)
                        // value.
                        fileItem.DateiNameErsetzen = fileElement.Attribute(StringTable.sj(1641623875)).Value == StringTable.sj(1641657639);
                        fileItem.DateiNameAnfuegen = fileElement.Attribute(StringTable.sj(1641623915)).Value == StringTable.sj(1641657639);
                        fileItem.SetActive(fileElement.Attribute(StringTable.sj(1641625235)).Value == StringTable.sj(1641657639));
                        fileItem.SetLink(fileElement.Attribute(StringTable.sj(1641625275)).Value);
                        files.Add(fileItem);
                    }

                    // Connector records become CategoryRecord objects in ConnectorExports, again
                    // with the page id remapped and the own id normalized.
                    foreach (XElement recordElement in root.Elements(StringTable.sj(1641611374)).Elements(StringTable.sj(1641657799)))
                    {
                        Guid pageId = new Guid(recordElement.Attribute(StringTable.sj(1641614277)).Value);
                        CategoryRecord record = new CategoryRecord();
                        record.SetSeitenID(pageIds[pageId].ToString());
                        record.SetID(new Guid(recordElement.Attribute(StringTable.sj(1641614921)).Value).ToString());
                        // Start and end are stored as the attribute text, without parsing.
                        record.SetStart(recordElement.Attribute(StringTable.sj(1641615302)).Value);
                        record.SetEnde(recordElement.Attribute(StringTable.sj(1641615336)).Value);
                        record.Beschreibung = recordElement.Attribute(StringTable.sj(1641615134)).Value;
                        record.SetArt(recordElement.Attribute(StringTable.sj(1641613156)).Value);
                        ConnectorExports.Add(record);
                    }

                    // ExportDatabase is called only after all seven lists are filled; its path
                    // argument starts with the same project folder and selected item GuidItem used
                    // for the page copies. The lists reach it as class fields, not as arguments.
                    ExportDatabase(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                    // RefreshItem runs on the selected item after ExportDatabase has returned.
                    RefreshItem(selectedItem);
                    // The recursive delete removes the whole extraction folder, including the XML
                    // and page files already copied into the project; it runs as the last step
                    // inside the try block.
                    Directory.Delete(tempPath + StringTable.sj(1641615171) + tempName, true);
                }
                catch (Exception ex)
                {
                    // Any exception from parsing, copying or mapping ends the import here; only
                    // its Message is shown, and everything done before the throw stays as it was.
                    Mouse.OverrideCursor = null;
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Clears the wait cursor on every path that entered the try block, including
                    // the silent early returns after loading the XML.
                    Mouse.OverrideCursor = null;
                }
            }
        }
    }
}
