/*
 * Serializes one tree item and its page children into a single XML document and puts it on the
 * clipboard as text. The partial class's shared list fields (cables, dataPoints, articles,
 * ArticleGroupExports, equipment, ConnectorExports, files) are reset first. For each child marked
 * as a page, LoadExportData is called with the page Guid and a path under the export directory,
 * and a page element is attached to the main object. The lists are read only after that page loop,
 * so the record sections hold whatever the lists contain once every page has been loaded. The root
 * then gets the main object followed by seven record sections, with attribute names taken from
 * StringTable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using MahApps.Metro.Controls;
using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// TreeItem is the object being exported, and only its direct Items are scanned, one level
        /// deep. The method returns nothing and reports no failure to its caller. Any exception
        /// ends in the empty catch, possibly after the clipboard has already been cleared.
        /// </summary>
        public void ExportToClipboard(DocumentTreeItem TreeItem)
        {
            // Everything runs inside this try, including the clipboard calls. The XAttribute
            // constructor throws ArgumentNullException for a null value, so one null property on
            // the tree item or on any record aborts the whole export.
            try
            {
                // The as cast gives null when there is no parent or the parent is another type.
                // parentItem is only used inside the page branch, so an item with no page children
                // still exports. An item with a page child and no such parent throws at the
                // LoadExportData call and ends in the catch.
                var parentItem = TreeItem.Parent as DocumentTreeItem;

                {
                    // These fields are replaced with fresh lists on every call, so records from an
                    // earlier export cannot leak into this one. The section loops below read these
                    // same fields.
                    cables = new List<ExcelExport_Kabel>();
                    dataPoints = new List<ExcelExport_Datenpunkt>();
                    articles = new List<ExcelExport_Artikel>();
                    ArticleGroupExports = new List<ExcelExport_Artikel>();
                    equipment = new List<ExcelExport_Betriebsmittel>();
                    ConnectorExports = new List<CategoryRecord>();
                    files = new List<DocumentItem>();

                    // The clipboard is cleared before anything is built. If a later step throws,
                    // the clipboard stays empty instead of keeping its previous content.
                    Clipboard.Clear();

                    // pasteCounter is reset to 1 on every export; this method never reads it.
                    pasteCounter = 1;

                    System.Xml.Linq.XElement ApplikationsElement = new System.Xml.Linq.XElement("Applikation");
                    // The main object's attributes come straight from the tree item. It becomes
                    // the root's first child once all page elements have been added to it.
                    System.Xml.Linq.XElement HauptObjektElement = new System.Xml.Linq.XElement("HauptObjekt", new
                        XAttribute("Name", TreeItem.NameItem),
                        new XAttribute("Beschreibung", TreeItem.BeschreibungItem),
                        new XAttribute("Guid", TreeItem.GuidItem),
                        new XAttribute("BMK", TreeItem.BmkItem),
                        new XAttribute("Anlagengewerk", TreeItem.AnlageGewerk));

                    // Children are visited in their Items order, so pages are loaded and their
                    // page elements appended in that same order.
                    foreach (DocumentTreeItem IPStruct in TreeItem.Items)
                    {
                        // The comparison is exact and case-sensitive. Any other child contributes
                        // neither loaded data nor a page element.
                        if (IPStruct.FunktionItem == "Seite")
                        {
                            // The export root is fetched again for every page rather than once
                            // before the loop.
                            string exportPath = AppEnvironment2.Instance().GetExportPath();

                            // The second argument is the export root, table entry 1641615171, the
                            // parent Guid, then entry 1641615227. It therefore depends only on the
                            // parent, so every page gets the same path. For pages P1 and P2 under
                            // parent A, both calls get A's path, with P1 and then P2 as the first
                            // argument.
                            LoadExportData(IPStruct.GuidItem.ToString(),
                                exportPath + StringTable.Get(1641615171) + parentItem.GuidItem.ToString() + StringTable.Get(1641615227));

                            // The path attribute repeats the root, separator entry 1641615171 and
                            // parent Guid. It then adds the same separator entry, the page Guid,
                            // and entry 1641615200. So each page element's path differs from the
                            // one passed to LoadExportData by the extra page segment and the
                            // different ending.
                            HauptObjektElement.Add(
                                new XElement(StringTable.Get(1641657820),
                                new XAttribute(StringTable.Get(1641657751), string.Concat(
                                    AppEnvironment2.Instance().GetExportPath(),
                                    StringTable.Get(1641615171),
                                    parentItem.GuidItem.ToString(),
                                    StringTable.Get(1641615171),
                                    IPStruct.GuidItem.ToString(),
                                    StringTable.Get(1641615200))),
                                new XAttribute("Name", IPStruct.NameItem),
                                new XAttribute("Beschreibung", IPStruct.BeschreibungItem),
                                new XAttribute("Guid", IPStruct.GuidItem)
                                ));
                        }
                    }

                    // It is added before any section, so the main object is always the root's
                    // first child.
                    ApplikationsElement.Add(HauptObjektElement);

                    // All seven section containers are created unconditionally. An empty list
                    // still yields an empty section element, so the output always has the same
                    // seven sections.
                    System.Xml.Linq.XElement KabelElement = new System.Xml.Linq.XElement(StringTable.Get(1641627138));
                    System.Xml.Linq.XElement DatenpunktElement = new System.Xml.Linq.XElement(StringTable.Get(1641626835));
                    System.Xml.Linq.XElement ArtikelElement = new System.Xml.Linq.XElement(StringTable.Get(1641627198));
                    System.Xml.Linq.XElement ZusatzartikelElement = new System.Xml.Linq.XElement(StringTable.Get(1641657800));
                    System.Xml.Linq.XElement BetriebsmittelElement = new System.Xml.Linq.XElement(StringTable.Get(1641614848));
                    System.Xml.Linq.XElement KategorienElement = new System.Xml.Linq.XElement(StringTable.Get(1641611374));
                    System.Xml.Linq.XElement DateienElement = new System.Xml.Linq.XElement(StringTable.Get(1641626869));

                    // Both articles and ArticleGroupExports are serialized through this local
                    // function, so the two sections share an identical attribute set and differ
                    // only in element name. The string.Empty content makes the element serialize
                    // with an explicit closing tag instead of self-closing.
                    XElement CreateArtikelElement(XName elementName, ExcelExport_Artikel artikel)
                    {
                        return new XElement(elementName,
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), artikel.SeitenID),
                            new XAttribute("Guid", artikel.ArtikelID),
                            new XAttribute(StringTable.Get(1641624565), artikel.Bezeichnung),
                            new XAttribute("Beschreibung", artikel.Beschreibung),
                            new XAttribute(StringTable.Get(1641624551), artikel.Produktgruppe),
                            new XAttribute(StringTable.Get(1641624331), artikel.Menge),
                            new XAttribute(StringTable.Get(1641624327), artikel.Hersteller),
                            new XAttribute(StringTable.Get(1641624360), artikel.HerstellerKurz),
                            new XAttribute(StringTable.Get(1641624413), artikel.Lieferant),
                            new XAttribute(StringTable.Get(1641624397), artikel.Bestellnummer),
                            new XAttribute(StringTable.Get(1641624433), artikel.EAN),
                            new XAttribute(StringTable.Get(1641624427), artikel.Datenblatt),
                            new XAttribute(StringTable.Get(1641623708), artikel.Bauseits),
                            new XAttribute(StringTable.Get(1641623691), artikel.LvKurz),
                            new XAttribute(StringTable.Get(1641623736), artikel.LvLang),
                            new XAttribute(StringTable.Get(1641613668), artikel.Bemerkung),
                            new XAttribute(StringTable.Get(1641613684), artikel.Sonstiges),
                            new XAttribute(StringTable.Get(1641624148), artikel.ZF1),
                            new XAttribute(StringTable.Get(1641624142), artikel.ZF2),
                            new XAttribute(StringTable.Get(1641623733), artikel.Schein),
                            new XAttribute(StringTable.Get(1641623714), artikel.Einheit),
                            new XAttribute(StringTable.Get(1641623760), artikel.EP),
                            new XAttribute(StringTable.Get(1641623753), artikel.Bereich),
                            new XAttribute(StringTable.Get(1641623751), artikel.Positionsart),
                            new XAttribute(StringTable.Get(1641623786), artikel.Datei1Funktion),
                            new XAttribute(StringTable.Get(1641623583), artikel.Datei1Pfad),
                            new XAttribute(StringTable.Get(1641623552), artikel.Datei2Funktion),
                            new XAttribute(StringTable.Get(1641623605), artikel.Datei2Pfad),
                            new XAttribute(StringTable.Get(1641623590), artikel.Datei3Funktion),
                            new XAttribute(StringTable.Get(1641623627), artikel.Datei3Pfad),
                            new XAttribute(StringTable.Get(1641623676), artikel.Datei4Funktion),
                            new XAttribute(StringTable.Get(1641623649), artikel.Datei4Pfad),
                            new XAttribute(StringTable.Get(1641613623), artikel.Funktion),
                            new XAttribute(StringTable.Get(1641624460), artikel.Spannung),
                            new XAttribute(StringTable.Get(1641624507), artikel.Strom),
                            new XAttribute(StringTable.Get(1641624503), artikel.Leistung),
                            new XAttribute(StringTable.Get(1641623954), artikel.FX1),
                            new XAttribute(StringTable.Get(1641623948), artikel.FX2),
                            new XAttribute(StringTable.Get(1641623942), artikel.FX3),
                            new XAttribute(StringTable.Get(1641623984), artikel.FX4),
                            new XAttribute(StringTable.Get(1641623978), artikel.FX5),
                            new XAttribute(StringTable.Get(1641623972), artikel.FX6),
                            new XAttribute(StringTable.Get(1641624030), artikel.FX7),
                            new XAttribute(StringTable.Get(1641624008), artikel.FX8),
                            new XAttribute(StringTable.Get(1641624002), artikel.FX9),
                            new XAttribute(StringTable.Get(1641624060), artikel.FX10),
                            new XAttribute(StringTable.Get(1641624055), artikel.FX11),
                            new XAttribute(StringTable.Get(1641624034), artikel.FX12),
                            new XAttribute(StringTable.Get(1641623837), artikel.FX13),
                            new XAttribute(StringTable.Get(1641623816), artikel.FX14),
                            new XAttribute(StringTable.Get(1641623811), artikel.FX15));
                    }

                    /////////////////////////////////
                    //
                    // Kabel
                    //
                    /////////////////////////////////
                    foreach (ExcelExport_Kabel kabel in cables)
                    {
                        // One element is added per cable, in list order. Every record type puts
                        // the attribute keyed by entry 1641614277 first, carrying the record's
                        // page id, and uses the literal name Guid for the record id.
                        KabelElement.Add(new XElement(StringTable.Get(1641628425),
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), kabel.SeitenID),
                            new XAttribute("Guid", kabel.KabelID),
                            new XAttribute(StringTable.Get(1641613641), kabel.Vorzeichen),
                            new XAttribute(StringTable.Get(1641614321), kabel.Zähler),
                            new XAttribute(StringTable.Get(1641613623), kabel.Funktion),
                            new XAttribute(StringTable.Get(1641624169), kabel.StartPunkt),
                            new XAttribute(StringTable.Get(1641613690), kabel.Typ),
                            new XAttribute(StringTable.Get(1641624474), kabel.Querschnitt),
                            new XAttribute(StringTable.Get(1641624460), kabel.Spannung),
                            new XAttribute(StringTable.Get(1641624507), kabel.Strom),
                            new XAttribute(StringTable.Get(1641624503), kabel.Leistung),
                            new XAttribute(StringTable.Get(1641624486), kabel.Länge),
                            new XAttribute(StringTable.Get(1641613668), kabel.Bemerkung),
                            new XAttribute(StringTable.Get(1641613684), kabel.Sonstiges),
                            new XAttribute(StringTable.Get(1641612688), kabel.Gruppe),
                            new XAttribute(StringTable.Get(1641624530), kabel.Verbraucher)));
                    }

                    foreach (ExcelExport_Betriebsmittel betriebsmittel in equipment)
                    {
                        // Equipment is built before categories and data points, but its place in
                        // the output is set by the Add order at the end, not by this loop's
                        // position.
                        BetriebsmittelElement.Add(new XElement(StringTable.Get(1641628609),
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), betriebsmittel.SeitenID),
                            new XAttribute("Guid", betriebsmittel.BetriebsmittelID),
                            new XAttribute(StringTable.Get(1641613641), betriebsmittel.Vorzeichen),
                            new XAttribute(StringTable.Get(1641614321), betriebsmittel.Zähler),
                            new XAttribute(StringTable.Get(1641611374), betriebsmittel.Funktionstext),
                            new XAttribute(StringTable.Get(1641611666), betriebsmittel.TechnischeAngabe),
                            new XAttribute(StringTable.Get(1641611388), betriebsmittel.Graviertext),
                            new XAttribute(StringTable.Get(1641611339), betriebsmittel.Montageort),
                            new XAttribute(StringTable.Get(1641624086), betriebsmittel.L_Anlage),
                            new XAttribute(StringTable.Get(1641625967), betriebsmittel.L_Anlagenbeschreibung)));
                    }

                    foreach (CategoryRecord kategorie in ConnectorExports)
                    {
                        // Most category values come from getter methods; only Beschreibung is read
                        // as a property.
                        KategorienElement.Add(new XElement(StringTable.Get(1641657799),
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), kategorie.GetPageId()),
                            new XAttribute("Guid", kategorie.GetRecordId()),
                            new XAttribute(StringTable.Get(1641615302), kategorie.GetPrimaryText()),
                            new XAttribute(StringTable.Get(1641615336), kategorie.GetSecondaryText()),
                            new XAttribute("Beschreibung", kategorie.Beschreibung),
                            new XAttribute(StringTable.Get(1641613156), kategorie.GetCategory())));
                    }

                    foreach (ExcelExport_Datenpunkt datenpunkt in dataPoints)
                    {
                        // Unlike the other records, this element gets no string.Empty content and
                        // has its attributes added afterwards. It therefore serializes as a
                        // self-closing element. Attribute names within one element must differ,
                        // since adding a duplicate name throws InvalidOperationException and
                        // aborts the export.
                        XElement DatenpunktItem = new XElement(StringTable.Get(1641651439));
                        DatenpunktItem.Add(
                            new XAttribute(StringTable.Get(1641614277), datenpunkt.SeitenID),
                            new XAttribute("Guid", datenpunkt.DatenpunktID),
                            new XAttribute(StringTable.Get(1641613343), datenpunkt.RelationID),
                            new XAttribute(StringTable.Get(1641613577), datenpunkt.Art),
                            new XAttribute(StringTable.Get(1641613571), datenpunkt.Kommunikation),
                            new XAttribute(StringTable.Get(1641613623), datenpunkt.Funktion),
                            new XAttribute(StringTable.Get(1641613606), datenpunkt.FunktionKurz),
                            new XAttribute(StringTable.Get(1641614996), datenpunkt.Signal),
                            new XAttribute(StringTable.Get(1641613641), datenpunkt.Vorzeichen),
                            new XAttribute(StringTable.Get(1641614321), datenpunkt.Zähler),
                            new XAttribute(StringTable.Get(1641613690), datenpunkt.Typ),
                            new XAttribute(StringTable.Get(1641613684), datenpunkt.Sonstiges),
                            new XAttribute(StringTable.Get(1641613668), datenpunkt.Bemerkung),
                            new XAttribute(StringTable.Get(1641657840), datenpunkt.Funktion_Funktionsliste),
                            new XAttribute(StringTable.Get(1641657629), datenpunkt.Zusatzfeld));
                        // Data points keep their list order in the section.
                        DatenpunktElement.Add(DatenpunktItem);
                    }

                    foreach (ExcelExport_Artikel artikel in articles)
                    {
                        // Articles use element name entry 1641624516; the additional articles
                        // below use entry 1641623870 with the same attribute layout.
                        ArtikelElement.Add(CreateArtikelElement(StringTable.Get(1641624516), artikel));
                    }

                    foreach (ExcelExport_Artikel zusatzartikel in ArticleGroupExports)
                    {
                        // ArticleGroupExports fills the additional-article section through the
                        // same helper.
                        ZusatzartikelElement.Add(CreateArtikelElement(StringTable.Get(1641623870), zusatzartikel));
                    }

                    foreach (DocumentItem datei in files)
                    {
                        // Each file record carries its page id and document id like the other
                        // records, plus path, function, file-name options and two option values
                        // from getter methods.
                        DateienElement.Add(new XElement(StringTable.Get(1641657622),
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), datei.GetPageId()),
                            new XAttribute("Guid", datei.GetDocumentId()),
                            new XAttribute("Name", datei.Name),
                            new XAttribute("Beschreibung", datei.Beschreibung),
                            new XAttribute(StringTable.Get(1641623880), datei.Pfad),
                            new XAttribute(StringTable.Get(1641613623), datei.Funktion),
                            new XAttribute(StringTable.Get(1641623875), datei.DateiNameErsetzen),
                            new XAttribute(StringTable.Get(1641623915), datei.DateiNameAnfuegen),
                            new XAttribute(StringTable.Get(1641625235), datei.GetFirstOption()),
                            new XAttribute(StringTable.Get(1641625275), datei.GetSecondOption())));
                    }

                    // This Add sequence fixes the output order: cables, data points, articles,
                    // additional articles, equipment, categories, files. Reordering these lines
                    // changes the XML consumers receive.
                    ApplikationsElement.Add(KabelElement);
                    ApplikationsElement.Add(DatenpunktElement);
                    ApplikationsElement.Add(ArtikelElement);
                    ApplikationsElement.Add(ZusatzartikelElement);
                    ApplikationsElement.Add(BetriebsmittelElement);
                    ApplikationsElement.Add(KategorienElement);
                    ApplikationsElement.Add(DateienElement);

                    // Only reached when every step succeeded. XElement.ToString produces indented
                    // XML without an XML declaration, and it is stored as DataFormats.Text, so
                    // readers get it as a plain string.
                    Clipboard.SetData(DataFormats.Text, ApplikationsElement.ToString());
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
