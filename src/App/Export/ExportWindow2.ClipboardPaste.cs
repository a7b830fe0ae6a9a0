/*
 * Pastes a page that was copied to the clipboard as XML text into the tree item passed in, along
 * with the records that belong to that page. PasteFromClipboard first resets the window's record
 * lists and parses the clipboard text. It checks that every image file the XML names exists, then
 * builds a new page item with one child per image and copies each image file into the project
 * folder under a fresh GUID. It then fills the lists with ExcelExport_Betriebsmittel,
 * ExcelExport_Datenpunkt, ExcelExport_Kabel, ExcelExport_Artikel, DocumentItem and CategoryRecord
 * entries, rewriting each entry's page ID through an old-to-new image GUID map. Once every list is
 * filled, it calls ExportDatabase with a path built from the target item's GUID, refreshes that
 * item and increments pasteCounter, which feeds the name of the next pasted page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DiagramDesigner.Klassen;
using System.Runtime.InteropServices;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Number appended to the pasted page's name, so repeated pastes in one window get
        /// different names. It starts at 0 and is incremented only when a paste runs to its end
        /// without an exception, so a failed paste leaves the next name unchanged.
        /// </summary>
        int pasteCounter = 0;

        /// <summary>
        /// gas is the tree item that receives the new page and whose GUID names the target folder
        /// and the ExportDatabase path. The method returns without changing gas if the clipboard
        /// holds no text, if the text is empty, if the XML lacks the expected page element, or if
        /// any listed image file is missing. Errors raised after parsing starts are caught and
        /// shown rather than rethrown.
        /// </summary>
        public void PasteFromClipboard(DocumentTreeItem gas)
        {
            // All seven lists are replaced before the clipboard is even checked. An early return
            // or an exception therefore leaves them empty or partly filled, never holding records
            // from an earlier paste.
            cables = new List<ExcelExport_Kabel>();
            dataPoints = new List<ExcelExport_Datenpunkt>();
            articles = new List<ExcelExport_Artikel>();
            ArticleGroupExports = new List<ExcelExport_Artikel>();
            equipment = new List<ExcelExport_Betriebsmittel>();
            ConnectorExports = new List<CategoryRecord>();
            files = new List<DocumentItem>();
            // Only text content is considered; other clipboard formats leave the freshly emptied
            // lists as they are and do nothing else.
            if (Clipboard.ContainsData(DataFormats.Text))
            {
                try
                {
                    // The "as string" cast yields null for non-string data, which the following
                    // check treats the same as empty text.
                    string textcb = Clipboard.GetData(DataFormats.Text) as string;
                    if (string.IsNullOrEmpty(textcb))
                        return;
                    // Malformed XML makes XElement.Load throw. The catch block below turns that
                    // into a message box, so text that is not XML never reaches the parsing steps
                    // that follow.
                    XElement root = XElement.Load(new StringReader(textcb));
                    if (root == null)
                        return;
                    // The page element named by StringTable.Get(1641657775) must exist directly
                    // under the root. Without it there is nothing to paste, and the later
                    // Element(...) calls on it would fail.
                    if (!root.Elements(StringTable.Get(1641657775)).Any())
                        return;
                    // Pre-check pass over every image element in every page element. It runs
                    // before anything is created, so a missing file aborts the paste before any
                    // page is added or any file is copied.
                    foreach (XElement seitePaste in root.Elements(StringTable.Get(1641657775)).Elements(StringTable.Get(1641657820)))
                    {
                        // A single missing file ends the whole method, not just this loop. A
                        // missing attribute instead throws a NullReferenceException, which is
                        // caught below.
                        if (!File.Exists(seitePaste.Attribute(StringTable.Get(1641657751)).Value))
                            return;
                    }
                    // New page item. Apart from its name, GuidItem and the two fixed strings for
                    // FunktionItem and ImgItem, its fields are copied from the first page
                    // element's attributes.
                    DocumentTreeItem seite = new DocumentTreeItem();
                    // Name is the copied attribute, then the string from
                    // StringTable.Get(1641657776), then the counter. For example, with
                    // pasteCounter at 2 the name ends in "2", and the next successful paste in
                    // this window ends in "3".
                    seite.NameItem = root.Element(StringTable.Get(1641657775)).Attribute(StringTable.Get(1641623901)).Value + StringTable.Get(1641657776) + pasteCounter.ToString();
                    // BeschreibungItem and HinweisItem both take the value of the same attribute.
                    seite.BeschreibungItem = root.Element(StringTable.Get(1641657775)).Attribute(StringTable.Get(1641615134)).Value;
                    seite.HinweisItem = root.Element(StringTable.Get(1641657775)).Attribute(StringTable.Get(1641615134)).Value;
                    seite.FunktionItem = StringTable.Get(1641613312);
                    // A fresh GUID gives the pasted page its own identity instead of reusing the
                    // copied page's GUID.
                    seite.GuidItem = Guid.NewGuid();
                    seite.BmkItem = root.Element(StringTable.Get(1641657775)).Attribute(StringTable.Get(1641645563)).Value;
                    seite.AnlageGewerk = root.Element(StringTable.Get(1641657775)).Attribute(StringTable.Get(1641612579)).Value;
                    seite.ImgItem = StringTable.Get(1641646924);
                    // Maps each image's GUID from the clipboard XML to the GUID given to its copy.
                    // Every record section below looks up its page attribute here, so records end
                    // up pointing at the new images.
                    Dictionary<Guid, Guid> dicImageGuids = new Dictionary<Guid, Guid>();
                    // This loop walks all image elements under all page elements, while the page
                    // fields above come only from the first page element.
                    foreach (XElement img in root.Elements(StringTable.Get(1641657775)).Elements(StringTable.Get(1641657820)))
                    {
                        Guid guidNewImage;
                        // new Guid throws a FormatException if the attribute is not a valid GUID
                        // string. The exception is caught below, after some images may already
                        // have been copied.
                        Guid guidOldImage = new Guid(img.Attribute(StringTable.Get(1641614921)).Value);
                        guidNewImage = Guid.NewGuid();
                        // Dictionary.Add throws an ArgumentException when two image elements carry
                        // the same GUID, so duplicate images stop the paste at that point.
                        dicImageGuids.Add(guidOldImage, guidNewImage);
                        // Child item of the new page for this image. It uses the new GUID and
                        // fixed strings for Seite, Zähler, FunktionItem and ImgItem, with an empty
                        // LinkItem.
                        DocumentTreeItem img1 = new DocumentTreeItem();
                        img1.NameItem = img.Attribute(StringTable.Get(1641623901)).Value;
                        img1.BeschreibungItem = img.Attribute(StringTable.Get(1641615134)).Value;
                        img1.HinweisItem = img.Attribute(StringTable.Get(1641615134)).Value;
                        img1.FunktionItem = StringTable.Get(1641657412);
                        img1.GuidItem = guidNewImage;
                        img1.Seite = StringTable.Get(1641621701);
                        img1.Zähler = StringTable.Get(1641621701);
                        img1.LinkItem = string.Empty;
                        img1.ImgItem = StringTable.Get(1641657615);
                        seite.Items.Add(img1);
                        // Same attribute that the pre-check tested with File.Exists, used here as
                        // the copy source.
                        string ori = img.Attribute(StringTable.Get(1641657751)).Value;
                        // Destination is the project folder, then the StringTable.Get(1641615171)
                        // string, the target item's GUID, that string again, the new image GUID
                        // and the StringTable.Get(1641615200) suffix. File.Copy without an
                        // overwrite flag throws if the destination exists; the fresh GUID keeps
                        // the name unique, but a missing target folder still throws.
                        File.Copy(ori, AppEnvironment2.GetInstance().GetProjectFolder() + StringTable.Get(1641615171) + gas.GuidItem.ToString() + StringTable.Get(1641615171) + guidNewImage.ToString() + StringTable.Get(1641615200));
                    }
                    // The page is attached only after every image has been copied. An exception in
                    // any record section below still leaves this page and its copied files in
                    // place.
                    gas.Items.Add(seite);

                    // Reads every record under every container element of this name. A missing
                    // container gives an empty sequence, so the list simply stays empty.
                    foreach (XElement betriebsmittel in root.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641628609)))
                    {
                        // The record's page GUID must be one of the images copied above. Otherwise
                        // the dictionary lookup throws KeyNotFoundException and the paste stops
                        // with a message.
                        Guid seitenGuid = new Guid(betriebsmittel.Attribute(StringTable.Get(1641614277)).Value);
                        // SeitenID is remapped to the new image GUID. BetriebsmittelID keeps the
                        // copied GUID, which is parsed and formatted again through Guid. Anlage,
                        // AnlageBeschreibung and Gewerk start empty, not copied from the XML.
                        equipment.Add(new ExcelExport_Betriebsmittel
                        {
                            SeitenID = dicImageGuids[seitenGuid].ToString(),
                            BetriebsmittelID = new Guid(betriebsmittel.Attribute(StringTable.Get(1641614921)).Value).ToString(),
                            Vorzeichen = betriebsmittel.Attribute(StringTable.Get(1641613641)).Value,
                            Zähler = betriebsmittel.Attribute(StringTable.Get(1641614321)).Value,
                            Funktionstext = betriebsmittel.Attribute(StringTable.Get(1641611374)).Value,
                            Graviertext = betriebsmittel.Attribute(StringTable.Get(1641611388)).Value,
                            Montageort = betriebsmittel.Attribute(StringTable.Get(1641611339)).Value,
                            TechnischeAngabe = betriebsmittel.Attribute(StringTable.Get(1641611666)).Value,
                            L_Anlage = betriebsmittel.Attribute(StringTable.Get(1641624086)).Value,
                            L_Anlagenbeschreibung = betriebsmittel.Attribute(StringTable.Get(1641625967)).Value,
                            Anlage = string.Empty,
                            AnlageBeschreibung = string.Empty,
                            Gewerk = string.Empty
                        });
                    }

                    // Same flattened traversal as the previous section, using this section's own
                    // container and item element names.
                    foreach (XElement datenpunkt in root.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641651439)))
                    {
                        Guid seitenGuid = new Guid(datenpunkt.Attribute(StringTable.Get(1641614277)).Value);
                        // Each data point gets a freshly generated RelationID, while DatenpunktID
                        // keeps the copied GUID. The Anlage and Betriebsmittel_* fields are set to
                        // empty strings, and the remaining fields are copied attribute values.
                        dataPoints.Add(new ExcelExport_Datenpunkt
                        {
                            SeitenID = dicImageGuids[seitenGuid].ToString(),
                            DatenpunktID = new Guid(datenpunkt.Attribute(StringTable.Get(1641614921)).Value).ToString(),
                            RelationID = Guid.NewGuid().ToString(),
                            Anlage = string.Empty,
                            AnlageBeschreibung = string.Empty,
                            Gewerk = string.Empty,
                            Betriebsmittel_Vorzeichen = string.Empty,
                            Betriebsmittel_Zähler = string.Empty,
                            Betriebsmittel_Funktionstext = string.Empty,
                            Betriebsmittel_Graviertext = string.Empty,
                            Betriebsmittel_Montageort = string.Empty,
                            Betriebsmittel_TechnischeAngabe = string.Empty,
                            Art = datenpunkt.Attribute(StringTable.Get(1641613577)).Value,
                            Kommunikation = datenpunkt.Attribute(StringTable.Get(1641613571)).Value,
                            Funktion = datenpunkt.Attribute(StringTable.Get(1641613623)).Value,
                            FunktionKurz = datenpunkt.Attribute(StringTable.Get(1641613606)).Value,
                            Vorzeichen = datenpunkt.Attribute(StringTable.Get(1641613641)).Value,
                            Zähler = datenpunkt.Attribute(StringTable.Get(1641614321)).Value,
                            Typ = datenpunkt.Attribute(StringTable.Get(1641613690)).Value,
                            Sonstiges = datenpunkt.Attribute(StringTable.Get(1641613684)).Value,
                            Bemerkung = datenpunkt.Attribute(StringTable.Get(1641613668)).Value,
                            Funktion_Funktionsliste = datenpunkt.Attribute(StringTable.Get(1641657840)).Value,
                            Zusatzfeld = datenpunkt.Attribute(StringTable.Get(1641657629)).Value,
                            Signal = datenpunkt.Attribute(StringTable.Get(1641614996)).Value
                        });
                    }

                    // Cable records follow the same pattern: look up the page GUID in the map,
                    // then copy the attributes.
                    foreach (XElement kabel in root.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641628425)))
                    {
                        Guid seitenGuid = new Guid(kabel.Attribute(StringTable.Get(1641614277)).Value);
                        // Verbraucher is true only when the attribute equals
                        // StringTable.Get(1641657639) exactly, by ordinal string equality. Any
                        // other value, including different casing, gives false. A missing
                        // attribute throws, like every other field here.
                        cables.Add(new ExcelExport_Kabel
                        {
                            SeitenID = dicImageGuids[seitenGuid].ToString(),
                            KabelID = new Guid(kabel.Attribute(StringTable.Get(1641614921)).Value).ToString(),
                            Vorzeichen = kabel.Attribute(StringTable.Get(1641613641)).Value,
                            Zähler = kabel.Attribute(StringTable.Get(1641614321)).Value,
                            Gruppe = kabel.Attribute(StringTable.Get(1641612688)).Value,
                            Funktion = kabel.Attribute(StringTable.Get(1641613623)).Value,
                            StartPunkt = kabel.Attribute(StringTable.Get(1641624169)).Value,
                            Typ = kabel.Attribute(StringTable.Get(1641613690)).Value,
                            Querschnitt = kabel.Attribute(StringTable.Get(1641624474)).Value,
                            Spannung = kabel.Attribute(StringTable.Get(1641624460)).Value,
                            Strom = kabel.Attribute(StringTable.Get(1641624507)).Value,
                            Leistung = kabel.Attribute(StringTable.Get(1641624503)).Value,
                            Länge = kabel.Attribute(StringTable.Get(1641624486)).Value,
                            Bemerkung = kabel.Attribute(StringTable.Get(1641613668)).Value,
                            Sonstiges = kabel.Attribute(StringTable.Get(1641613684)).Value,
                            Verbraucher = kabel.Attribute(StringTable.Get(1641624530)).Value == StringTable.Get(1641657639),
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

                    // Article records are read from the container named by
                    // StringTable.Get(1641627198) into the articles list.
                    foreach (XElement artikel in root.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624516)))
                    {
                        Guid seitenGuid = new Guid(artikel.Attribute(StringTable.Get(1641614277)).Value);
                        // Bauseits and Schein use the same exact-match rule as Verbraucher, and
                        // Datenblatt is always left empty. FX1 to FX15 and ZF1 to ZF2 are plain
                        // attribute copies, so every one of these attributes must be present on
                        // each element.
                        articles.Add(new ExcelExport_Artikel
                        {
                            SeitenID = dicImageGuids[seitenGuid].ToString(),
                            ArtikelID = new Guid(artikel.Attribute(StringTable.Get(1641614921)).Value).ToString(),
                            Produktgruppe = artikel.Attribute(StringTable.Get(1641624551)).Value,
                            Bezeichnung = artikel.Attribute(StringTable.Get(1641624565)).Value,
                            Beschreibung = artikel.Attribute(StringTable.Get(1641615134)).Value,
                            Menge = artikel.Attribute(StringTable.Get(1641624331)).Value,
                            Einheit = artikel.Attribute(StringTable.Get(1641623714)).Value,
                            EP = artikel.Attribute(StringTable.Get(1641623760)).Value,
                            Hersteller = artikel.Attribute(StringTable.Get(1641624327)).Value,
                            HerstellerKurz = artikel.Attribute(StringTable.Get(1641624360)).Value,
                            Lieferant = artikel.Attribute(StringTable.Get(1641624413)).Value,
                            Bestellnummer = artikel.Attribute(StringTable.Get(1641624397)).Value,
                            EAN = artikel.Attribute(StringTable.Get(1641624433)).Value,
                            Datenblatt = string.Empty,
                            Bauseits = artikel.Attribute(StringTable.Get(1641623708)).Value == StringTable.Get(1641657639),
                            Spannung = artikel.Attribute(StringTable.Get(1641624460)).Value,
                            Strom = artikel.Attribute(StringTable.Get(1641624507)).Value,
                            Leistung = artikel.Attribute(StringTable.Get(1641624503)).Value,
                            Bemerkung = artikel.Attribute(StringTable.Get(1641613668)).Value,
                            Sonstiges = artikel.Attribute(StringTable.Get(1641613684)).Value,
                            Bereich = artikel.Attribute(StringTable.Get(1641623753)).Value,
                            Positionsart = artikel.Attribute(StringTable.Get(1641623751)).Value,
                            LvKurz = artikel.Attribute(StringTable.Get(1641623691)).Value,
                            LvLang = artikel.Attribute(StringTable.Get(1641623736)).Value,
                            Datei1Funktion = artikel.Attribute(StringTable.Get(1641623786)).Value,
                            Datei1Pfad = artikel.Attribute(StringTable.Get(1641623583)).Value,
                            Datei2Funktion = artikel.Attribute(StringTable.Get(1641623552)).Value,
                            Datei2Pfad = artikel.Attribute(StringTable.Get(1641623605)).Value,
                            Datei3Funktion = artikel.Attribute(StringTable.Get(1641623590)).Value,
                            Datei3Pfad = artikel.Attribute(StringTable.Get(1641623627)).Value,
                            Datei4Funktion = artikel.Attribute(StringTable.Get(1641623676)).Value,
                            Datei4Pfad = artikel.Attribute(StringTable.Get(1641623649)).Value,
                            Funktion = artikel.Attribute(StringTable.Get(1641613623)).Value,
                            Schein = artikel.Attribute(StringTable.Get(1641623733)).Value == StringTable.Get(1641657639),
                            ZF1 = artikel.Attribute(StringTable.Get(1641624148)).Value,
                            ZF2 = artikel.Attribute(StringTable.Get(1641624142)).Value,
                            FX1 = artikel.Attribute(StringTable.Get(1641623954)).Value,
                            FX2 = artikel.Attribute(StringTable.Get(1641623948)).Value,
                            FX3 = artikel.Attribute(StringTable.Get(1641623942)).Value,
                            FX4 = artikel.Attribute(StringTable.Get(1641623984)).Value,
                            FX5 = artikel.Attribute(StringTable.Get(1641623978)).Value,
                            FX6 = artikel.Attribute(StringTable.Get(1641623972)).Value,
                            FX7 = artikel.Attribute(StringTable.Get(1641624030)).Value,
                            FX8 = artikel.Attribute(StringTable.Get(1641624008)).Value,
                            FX9 = artikel.Attribute(StringTable.Get(1641624002)).Value,
                            FX10 = artikel.Attribute(StringTable.Get(1641624060)).Value,
                            FX11 = artikel.Attribute(StringTable.Get(1641624055)).Value,
                            FX12 = artikel.Attribute(StringTable.Get(1641624034)).Value,
                            FX13 = artikel.Attribute(StringTable.Get(1641623837)).Value,
                            FX14 = artikel.Attribute(StringTable.Get(1641623816)).Value,
                            FX15 = artikel.Attribute(StringTable.Get(1641623811)).Value,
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

                    // Group article elements are read from their own container but map to the same
                    // ExcelExport_Artikel type. They go into ArticleGroupExports, kept separate
                    // from articles.
                    foreach (XElement gruppenArtikel in root.Elements(StringTable.Get(1641657800)).Elements(StringTable.Get(1641623870)))
                    {
                        Guid seitenGuid = new Guid(gruppenArtikel.Attribute(StringTable.Get(1641614277)).Value);
                        // Field mapping is identical to the article section above, so a change to
                        // one mapping likely needs the same change in the other.
                        ArticleGroupExports.Add(new ExcelExport_Artikel
                        {
                            SeitenID = dicImageGuids[seitenGuid].ToString(),
                            ArtikelID = new Guid(gruppenArtikel.Attribute(StringTable.Get(1641614921)).Value).ToString(),
                            Produktgruppe = gruppenArtikel.Attribute(StringTable.Get(1641624551)).Value,
                            Bezeichnung = gruppenArtikel.Attribute(StringTable.Get(1641624565)).Value,
                            Beschreibung = gruppenArtikel.Attribute(StringTable.Get(1641615134)).Value,
                            Menge = gruppenArtikel.Attribute(StringTable.Get(1641624331)).Value,
                            Einheit = gruppenArtikel.Attribute(StringTable.Get(1641623714)).Value,
                            EP = gruppenArtikel.Attribute(StringTable.Get(1641623760)).Value,
                            Hersteller = gruppenArtikel.Attribute(StringTable.Get(1641624327)).Value,
                            HerstellerKurz = gruppenArtikel.Attribute(StringTable.Get(1641624360)).Value,
                            Lieferant = gruppenArtikel.Attribute(StringTable.Get(1641624413)).Value,
                            Bestellnummer = gruppenArtikel.Attribute(StringTable.Get(1641624397)).Value,
                            EAN = gruppenArtikel.Attribute(StringTable.Get(1641624433)).Value,
                            Datenblatt = string.Empty,
                            Bauseits = gruppenArtikel.Attribute(StringTable.Get(1641623708)).Value == StringTable.Get(1641657639),
                            Spannung = gruppenArtikel.Attribute(StringTable.Get(1641624460)).Value,
                            Strom = gruppenArtikel.Attribute(StringTable.Get(1641624507)).Value,
                            Leistung = gruppenArtikel.Attribute(StringTable.Get(1641624503)).Value,
                            Bemerkung = gruppenArtikel.Attribute(StringTable.Get(1641613668)).Value,
                            Sonstiges = gruppenArtikel.Attribute(StringTable.Get(1641613684)).Value,
                            Bereich = gruppenArtikel.Attribute(StringTable.Get(1641623753)).Value,
                            Positionsart = gruppenArtikel.Attribute(StringTable.Get(1641623751)).Value,
                            LvKurz = gruppenArtikel.Attribute(StringTable.Get(1641623691)).Value,
                            LvLang = gruppenArtikel.Attribute(StringTable.Get(1641623736)).Value,
                            Datei1Funktion = gruppenArtikel.Attribute(StringTable.Get(1641623786)).Value,
                            Datei1Pfad = gruppenArtikel.Attribute(StringTable.Get(1641623583)).Value,
                            Datei2Funktion = gruppenArtikel.Attribute(StringTable.Get(1641623552)).Value,
                            Datei2Pfad = gruppenArtikel.Attribute(StringTable.Get(1641623605)).Value,
                            Datei3Funktion = gruppenArtikel.Attribute(StringTable.Get(1641623590)).Value,
                            Datei3Pfad = gruppenArtikel.Attribute(StringTable.Get(1641623627)).Value,
                            Datei4Funktion = gruppenArtikel.Attribute(StringTable.Get(1641623676)).Value,
                            Datei4Pfad = gruppenArtikel.Attribute(StringTable.Get(1641623649)).Value,
                            Funktion = gruppenArtikel.Attribute(StringTable.Get(1641613623)).Value,
                            Schein = gruppenArtikel.Attribute(StringTable.Get(1641623733)).Value == StringTable.Get(1641657639),
                            ZF1 = gruppenArtikel.Attribute(StringTable.Get(1641624148)).Value,
                            ZF2 = gruppenArtikel.Attribute(StringTable.Get(1641624142)).Value,
                            FX1 = gruppenArtikel.Attribute(StringTable.Get(1641623954)).Value,
                            FX2 = gruppenArtikel.Attribute(StringTable.Get(1641623948)).Value,
                            FX3 = gruppenArtikel.Attribute(StringTable.Get(1641623942)).Value,
                            FX4 = gruppenArtikel.Attribute(StringTable.Get(1641623984)).Value,
                            FX5 = gruppenArtikel.Attribute(StringTable.Get(1641623978)).Value,
                            FX6 = gruppenArtikel.Attribute(StringTable.Get(1641623972)).Value,
                            FX7 = gruppenArtikel.Attribute(StringTable.Get(1641624030)).Value,
                            FX8 = gruppenArtikel.Attribute(StringTable.Get(1641624008)).Value,
                            FX9 = gruppenArtikel.Attribute(StringTable.Get(1641624002)).Value,
                            FX10 = gruppenArtikel.Attribute(StringTable.Get(1641624060)).Value,
                            FX11 = gruppenArtikel.Attribute(StringTable.Get(1641624055)).Value,
                            FX12 = gruppenArtikel.Attribute(StringTable.Get(1641624034)).Value,
                            FX13 = gruppenArtikel.Attribute(StringTable.Get(1641623837)).Value,
                            FX14 = gruppenArtikel.Attribute(StringTable.Get(1641623816)).Value,
                            FX15 = gruppenArtikel.Attribute(StringTable.Get(1641623811)).Value,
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

                    // Document elements become DocumentItem objects in the files list. Their page,
                    // ID and Gewerk are set through setter methods, not property initialisers.
                    foreach (XElement dokumentElement in root.Elements(StringTable.Get(1641626869)).Elements(StringTable.Get(1641657622)))
                    {
                        Guid seitenGuid = new Guid(dokumentElement.Attribute(StringTable.Get(1641614277)).Value);
                        // The page ID is remapped through the image map. The document ID keeps the
                        // copied GUID after parsing and formatting it again.
                        DocumentItem dokument = new DocumentItem();
                        dokument.SetSeitenId(dicImageGuids[seitenGuid].ToString());
                        dokument.SetDokumentId(new Guid(dokumentElement.Attribute(StringTable.Get(1641614921)).Value).ToString());
                        dokument.Anlage = string.Empty;
                        dokument.AnlageBeschreibung = string.Empty;
                        dokument.SetGewerk(string.Empty);
                        dokument.Name = dokumentElement.Attribute(StringTable.Get(1641623901)).Value;
                        dokument.Beschreibung = dokumentElement.Attribute(StringTable.Get(1641615134)).Value;
                        dokument.Pfad = dokumentElement.Attribute(StringTable.Get(1641623880)).Value;
                        dokument.Funktion = dokumentElement.Attribute(StringTable.Get(1641613623)).Value;
                        // DateiNameErsetzen and DateiNameAnfuegen are separate exact-match flags,
                        // each compared against StringTable.Get(1641657639).
                        dokument.DateiNameErsetzen = dokumentElement.Attribute(StringTable.Get(1641623875)).Value == StringTable.Get(1641657639);
                        dokument.DateiNameAnfuegen = dokumentElement.Attribute(StringTable.Get(1641623915)).Value == StringTable.Get(1641657639);
                        // The active flag uses the same comparison, and the link attribute is
                        // copied unchanged.
                        dokument.SetAktiv(dokumentElement.Attribute(StringTable.Get(1641625235)).Value == StringTable.Get(1641657639));
                        dokument.SetLink(dokumentElement.Attribute(StringTable.Get(1641625275)).Value);
                        files.Add(dokument);
                    }

                    // CategoryRecord entries are read from the container named by
                    // StringTable.Get(1641611374), each with its page ID remapped and its own ID
                    // kept.
                    foreach (XElement verbindung in root.Elements(StringTable.Get(1641611374)).Elements(StringTable.Get(1641657799)))
                    {
                        Guid seitenGuid = new Guid(verbindung.Attribute(StringTable.Get(1641614277)).Value);
                        // Target, source and kind are set through setters with the copied
                        // attribute values, and the description is taken from the shared
                        // description attribute.
                        CategoryRecord eintrag = new CategoryRecord();
                        eintrag.SetSeitenId(dicImageGuids[seitenGuid].ToString());
                        eintrag.SetId(new Guid(verbindung.Attribute(StringTable.Get(1641614921)).Value).ToString());
                        eintrag.SetZiel(verbindung.Attribute(StringTable.Get(1641615302)).Value);
                        eintrag.SetQuelle(verbindung.Attribute(StringTable.Get(1641615336)).Value);
                        eintrag.Beschreibung = verbindung.Attribute(StringTable.Get(1641615134)).Value;
                        eintrag.SetArt(verbindung.Attribute(StringTable.Get(1641613156)).Value);
                        ConnectorExports.Add(eintrag);
                    }

                    // Folder and separator are the same values used when the image files were
                    // copied above.
                    string projectFolder = AppEnvironment2.GetInstance().GetProjectFolder();
                    string separator = StringTable.Get(1641615171);
                    // Called only after all seven lists have been filled. The path is the project
                    // folder, the separator, the target item's GUID and the
                    // StringTable.Get(1641615227) suffix.
                    this.ExportDatabase(projectFolder + separator + gas.GuidItem.ToString() + StringTable.Get(1641615227));
                    // The target item is refreshed after ExportDatabase, so the refresh runs with
                    // the pasted page already attached.
                    RefreshItem(gas);

                    // Reached only when every step above succeeded, so only completed pastes
                    // advance the name suffix.
                    pasteCounter++;
                }
                catch (Exception ex)
                {
                    // Any exception from parsing, GUID handling, dictionary lookups, file copying
                    // or the calls above ends up here. Only its message is shown, owned by this
                    // window. Lists already filled and files already copied are not rolled back.
                    MessageBox.Show(this, ex.Message);
                }
            }
        }
    }
}
