/*
 * Turns BlockElement objects on the DiagramCanvas into LINQ to XML fragments, with one builder
 * method per aspect of an element. Each builder first compares element.Funktion with a
 * StringTable.sj key and returns null when the aspect does not apply. Because of that, a caller
 * can pass every builder's result as XElement content and keep only the parts that apply. All
 * element and attribute names come from StringTable.sj lookups, and many attribute keys are shared
 * between builders, so related fragments use the same attribute names. PositionElement is the only
 * builder that reads canvas state: it finds a related child on this canvas and records that
 * child's offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        // Canvas Child Properties
        private XElement ToGroupedXml(IEnumerable<BlockElement> elements)
        {
            // Each element is paired with its Content serialized through XamlWriter.Save, and each
            // pair goes to ToXmlTextShape; the results become the children of one wrapper element.
            // The XElement constructor enumerates the query at once, so every Content is
            // serialized right here, and an exception from XamlWriter.Save escapes this method.
            // Despite the range variable's name, nothing is grouped: each input element yields
            // exactly one pair and one child.
            return new XElement(StringTable.sj(1641614540), from grouping in (from element in elements select new Pair<BlockElement, string>(element, System.Windows.Markup.XamlWriter.Save(element.Content)))
                                                            select ToXmlTextShape(grouping));
        }

        public XElement ImageElement(BlockElement element)
        {
            // This test is inverted compared with the other builders: IMG is emitted for every
            // Funktion except this one key.
            if (element.Funktion != StringTable.sj(1641625258))
            {
                return new XElement(StringTable.sj(1641622806), element.IMG);
            }
            // LINQ to XML ignores null content, so a null result added to an XElement adds
            // nothing; every builder in this file relies on that convention.
            return null;
        }

        public XElement SignMarkElement(BlockElement element)
        {
            // This same sj key gates every builder here except ImageElement, TextElement and
            // DrawingFrameElement, so an element that matches it gets all of those fragments
            // together.
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Writes the BmkVorzeichen text as content plus nine formatting attributes.
                // TechnicalNoteElement, FunctionTextElement, EngravingElement and
                // MountLocationElement use the same attribute keys, so these five label fragments
                // differ only in element name and in which property group they read. Style, Größe,
                // Farbe, Schriftart, Vertikal and Horizontal go through ToString, so a null there
                // throws NullReferenceException. Schriftgröße, X and Y are passed as objects and
                // formatted by LINQ to XML.
                return new XElement(StringTable.sj(1641611303), element.BmkVorzeichen, new XAttribute(StringTable.sj(1641622784), element.BmkVorzeichenSchriftgröße), new XAttribute(StringTable.sj(1641622835), element.BmkVorzeichenStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.BmkVorzeichenGröße.ToString()), new XAttribute(StringTable.sj(1641615284), element.BmkVorzeichenFarbe.ToString()), new XAttribute(StringTable.sj(1641622875), element.BmkVorzeichenSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.BmkVorzeichenVertikal.ToString()), new XAttribute(StringTable.sj(1641622907), element.BmkVorzeichenHorizontal.ToString()), new XAttribute(StringTable.sj(1641614568), element.BmkVorzeichenX), new XAttribute(StringTable.sj(1641614560), element.BmkVorzeichenY));
            }
            return null;
        }

        public XElement CounterElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Emits only the BmkZähler value. PositionElement uses the same value to find the
                // related canvas child.
                return new XElement(StringTable.sj(1641611319), element.BmkZähler);
            }
            return null;
        }

        public XElement PositionElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                try
                {
                    // Takes the first CanvasChild in Children order whose Name contains both the
                    // fixed sj substring and the text of BmkZähler. If no name matches, child is
                    // null and the GetTop call below throws. That exception, or one from a null
                    // Name, is handled by the catch.
                    var child = Children.OfType<CanvasChild>().Where((CanvasChild candidate) => candidate.Name.Contains(StringTable.sj(1641614509)) && candidate.Name.Contains(element.BmkZähler.ToString())).FirstOrDefault();
                    // If Top or Left was never set on either object, Canvas returns NaN instead of
                    // throwing, and the differences below then come out as NaN.
                    double _Top = GetTop(child);
                    double _Left = GetLeft(child);
                    double __Top = GetTop(element);
                    double __Left = GetLeft(element);
                    // The offset is the child's position relative to this element. For example, a
                    // child at Left 150, Top 80 with the element at Left 100, Top 50 gives X 50
                    // and Y 30. A child above or to the left of the element gives negative values.
                    double ___Left = _Left - __Left;
                    double ____Top = _Top - __Top;
                    // The Z index written is the child's, not the element's. LINQ to XML formats
                    // the double offsets culture-invariantly, so 50.5 is written as "50.5".
                    return new XElement(StringTable.sj(1641614589), new XAttribute(StringTable.sj(1641614568), ___Left), new XAttribute(StringTable.sj(1641614560), ____Top), new XAttribute(StringTable.sj(1641614360), GetZIndex(child)));
                }
                catch
                {
                    // Any exception falls back to the same element shape, with fixed sj strings
                    // for X, Y and Z. A matching element therefore gets a position fragment either
                    // way.
                    return new XElement(StringTable.sj(1641614589), new XAttribute(StringTable.sj(1641614568), StringTable.sj(1641625253)), new XAttribute(StringTable.sj(1641614560), StringTable.sj(1641625253)), new XAttribute(StringTable.sj(1641614360), StringTable.sj(1641625311)));
                }
            }
            return null;
        }

        public XElement TechnicalNoteElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same layout as SignMarkElement, filled from the TechnischeAngabe property group.
                return new XElement(StringTable.sj(1641611666), element.TechnischeAngabe, new XAttribute(StringTable.sj(1641622784), element.TechnischeAngabeSchriftgröße), new XAttribute(StringTable.sj(1641622835), element.TechnischeAngabeStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.TechnischeAngabeGröße.ToString()), new XAttribute(StringTable.sj(1641615284), element.TechnischeAngabeFarbe.ToString()), new XAttribute(StringTable.sj(1641622875), element.TechnischeAngabeSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.TechnischeAngabeVertikal.ToString()), new XAttribute(StringTable.sj(1641622907), element.TechnischeAngabeHorizontal.ToString()), new XAttribute(StringTable.sj(1641614568), element.TechnischeAngabeX), new XAttribute(StringTable.sj(1641614560), element.TechnischeAngabeY));
            }
            return null;
        }

        public XElement FunctionTextElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same layout as SignMarkElement, filled from the Funktionstext property group.
                return new XElement(StringTable.sj(1641611374), element.Funktionstext, new XAttribute(StringTable.sj(1641622784), element.FunktionstextSchriftgröße), new XAttribute(StringTable.sj(1641622835), element.FunktionstextStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.FunktionstextGröße.ToString()), new XAttribute(StringTable.sj(1641615284), element.FunktionstextFarbe.ToString()), new XAttribute(StringTable.sj(1641622875), element.FunktionstextSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.FunktionstextVertikal.ToString()), new XAttribute(StringTable.sj(1641622907), element.FunktionstextHorizontal.ToString()), new XAttribute(StringTable.sj(1641614568), element.FunktionstextX), new XAttribute(StringTable.sj(1641614560), element.FunktionstextY));
            }
            return null;
        }

        public XElement EngravingElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same layout as SignMarkElement, filled from the Graviertext property group.
                return new XElement(StringTable.sj(1641611388), element.Graviertext, new XAttribute(StringTable.sj(1641622784), element.GraviertextSchriftgröße), new XAttribute(StringTable.sj(1641622835), element.GraviertextStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.GraviertextGröße.ToString()), new XAttribute(StringTable.sj(1641615284), element.GraviertextFarbe.ToString()), new XAttribute(StringTable.sj(1641622875), element.GraviertextSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.GraviertextVertikal.ToString()), new XAttribute(StringTable.sj(1641622907), element.GraviertextHorizontal.ToString()), new XAttribute(StringTable.sj(1641614568), element.GraviertextX), new XAttribute(StringTable.sj(1641614560), element.GraviertextY));
            }
            return null;
        }

        public XElement MountLocationElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same layout as SignMarkElement, filled from the Montageort property group.
                return new XElement(StringTable.sj(1641611339), element.Montageort, new XAttribute(StringTable.sj(1641622784), element.MontageortSchriftgröße), new XAttribute(StringTable.sj(1641622835), element.MontageortStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.MontageortGröße.ToString()), new XAttribute(StringTable.sj(1641615284), element.MontageortFarbe.ToString()), new XAttribute(StringTable.sj(1641622875), element.MontageortSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.MontageortVertikal.ToString()), new XAttribute(StringTable.sj(1641622907), element.MontageortHorizontal.ToString()), new XAttribute(StringTable.sj(1641614568), element.MontageortX), new XAttribute(StringTable.sj(1641614560), element.MontageortY));
            }
            return null;
        }

        public XElement TextElement(BlockElement element)
        {
            // Here the sj key is used both as the Funktion test and as the element name, so the
            // emitted element carries the name of the Funktion it matched.
            if (element.Funktion == StringTable.sj(1641613156))
            {
                // Extends the label layout with border colour, background colour, TextRahmen,
                // alignment and wrap attributes. TextSize, TextStyle and TextWeigth reuse the keys
                // that the label builders use for Schriftgröße, Style and Größe.
                return new XElement(StringTable.sj(1641613156), element.TextInhalt, new XAttribute(StringTable.sj(1641622784), element.TextSize), new XAttribute(StringTable.sj(1641622835), element.TextStyle.ToString()), new XAttribute(StringTable.sj(1641622831), element.TextWeigth.ToString()), new XAttribute(StringTable.sj(1641615284), element.TextFarbe.ToString()), new XAttribute(StringTable.sj(1641624251), element.TextFarbeRahmen.ToString()), new XAttribute(StringTable.sj(1641624212), element.TextFarbeHintergrund.ToString()), new XAttribute(StringTable.sj(1641624285), element.TextRahmen), new XAttribute(StringTable.sj(1641622875), element.TextSchriftart.ToString()), new XAttribute(StringTable.sj(1641622860), element.TextVertical.ToString()), new XAttribute(StringTable.sj(1641622907), element.TextHorizontal.ToString()), new XAttribute(StringTable.sj(1641624237), element.TextAlignment.ToString()), new XAttribute(StringTable.sj(1641624266), element.TextWarp.ToString()));
            }
            return null;
        }

        public XElement DrawingFrameElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614901))
            {
                // As in TextElement, the key serves as both the test and the element name. This
                // fragment has attributes only and no text content. Its background and
                // border-colour keys are the same ones TextElement uses for TextFarbeHintergrund
                // and TextFarbeRahmen.
                return new XElement(StringTable.sj(1641614901), new XAttribute(StringTable.sj(1641624261), element.ZeichnungRahmenbreite), new XAttribute(StringTable.sj(1641624088), element.ZeichnungOpacity.ToString()), new XAttribute(StringTable.sj(1641624212), element.ZeichnungHintergrundfarbe.ToString()), new XAttribute(StringTable.sj(1641624251), element.ZeichnungRahmenfarbe.ToString()), new XAttribute(StringTable.sj(1641624296), element.ZeichnungRahmenart.ToString()));
            }
            return null;
        }

        public XElement InstallationElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Writes L_Anlage as plain element text with no attributes;
                // InstallationDescriptionElement does the same for L_Anlagenbeschreibung.
                return new XElement(StringTable.sj(1641624086), element.L_Anlage);
            }
            return null;
        }

        public XElement InstallationDescriptionElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                return new XElement(StringTable.sj(1641624069), element.L_Anlagenbeschreibung);
            }
            return null;
        }

        public XElement DataPointsElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // The container is created before the null check, so a matching element always
                // gets it, left empty when Datenpunkte is null.
                XElement xElement = new XElement(StringTable.sj(1641624097));
                if (element.Datenpunkte != null)
                {
                    foreach (DataPoint Datenpunkte in element.Datenpunkte)
                    {
                        XElement xElement2 = new XElement(StringTable.sj(1641624154));
                        // XAttribute throws ArgumentNullException for a null value, and nothing
                        // here catches it, so every property written must be non-null.
                        // CablesElement reuses the Funktion, Typ, Vorzeichen, Zähler, Bemerkung
                        // and Sonstiges keys, and ArticlesElement reuses Funktion, Bemerkung and
                        // Sonstiges. ArticlesElement also writes ZF1 and ZF2 under the keys used
                        // here for Funktion_Funktionsliste and Zusatzfeld.
                        xElement2.Add(new XAttribute(StringTable.sj(1641622978), Datenpunkte.GetID()), new XAttribute(StringTable.sj(1641613343), Datenpunkte.GetZugehoerigeId()), new XAttribute(StringTable.sj(1641613577), Datenpunkte.Art), new XAttribute(StringTable.sj(1641613571), Datenpunkte.Kommunikation), new XAttribute(StringTable.sj(1641613623), Datenpunkte.Funktion), new XAttribute(StringTable.sj(1641613606), Datenpunkte.FunktionKurz), new XAttribute(StringTable.sj(1641614996), Datenpunkte.Signal), new XAttribute(StringTable.sj(1641613641), Datenpunkte.Vorzeichen), new XAttribute(StringTable.sj(1641614321), Datenpunkte.Zähler), new XAttribute(StringTable.sj(1641613690), Datenpunkte.Typ), new XAttribute(StringTable.sj(1641613684), Datenpunkte.Sonstiges), new XAttribute(StringTable.sj(1641613668), Datenpunkte.Bemerkung), new XAttribute(StringTable.sj(1641624148), Datenpunkte.Funktion_Funktionsliste), new XAttribute(StringTable.sj(1641624142), Datenpunkte.Zusatzfeld));
                        xElement.Add(xElement2);
                    }
                }
                return xElement;
            }
            return null;
        }

        public XElement CablesElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same contract as DataPointsElement: the container is always returned for a
                // matching Funktion and is empty when Kabel is null.
                XElement xElement = new XElement(StringTable.sj(1641624184));
                if (element.Kabel != null)
                {
                    foreach (Cable Kabel in element.Kabel)
                    {
                        // The string.Empty content makes each cable serialize with explicit start
                        // and end tags instead of self-closing, even though all its data is in
                        // attributes. GetNR fills the same ID key that DataPointsElement and
                        // ArticlesElement fill from GetID.
                        XElement xElement2 = new XElement(StringTable.sj(1641624176), string.Empty, new XAttribute(StringTable.sj(1641622978), Kabel.GetNR()), new XAttribute(StringTable.sj(1641613641), Kabel.Vorzeichen), new XAttribute(StringTable.sj(1641614321), Kabel.Zähler), new XAttribute(StringTable.sj(1641613623), Kabel.Funktion), new XAttribute(StringTable.sj(1641624169), Kabel.StartPunkt), new XAttribute(StringTable.sj(1641613690), Kabel.Typ), new XAttribute(StringTable.sj(1641624474), Kabel.Querschnitt), new XAttribute(StringTable.sj(1641624460), Kabel.Spannung), new XAttribute(StringTable.sj(1641624507), Kabel.Strom), new XAttribute(StringTable.sj(1641624503), Kabel.Leistung), new XAttribute(StringTable.sj(1641624486), Kabel.Länge), new XAttribute(StringTable.sj(1641613668), Kabel.Bemerkung), new XAttribute(StringTable.sj(1641613684), Kabel.Sonstiges), new XAttribute(StringTable.sj(1641612688), Kabel.Gruppe), new XAttribute(StringTable.sj(1641624530), Kabel.Verbraucher));
                        xElement.Add(xElement2);
                    }
                }
                return xElement;
            }
            return null;
        }

        public XElement ArticlesElement(BlockElement element)
        {
            if (element.Funktion == StringTable.sj(1641614848))
            {
                // Same contract as DataPointsElement: the container is always returned for a
                // matching Funktion and is empty when Artikel is null.
                XElement xElement = new XElement(StringTable.sj(1641624516));
                if (element.Artikel != null)
                {
                    foreach (Article Artikel in element.Artikel)
                    {
                        // Attributes are written in the order of this argument list. The data
                        // sheet and the four file functions come from getter methods, while the
                        // file paths are read directly from properties. Spannung, Strom and
                        // Leistung reuse the CablesElement keys. As in the other lists, a null
                        // value makes XAttribute throw and aborts the whole export of this
                        // element.
                        XElement xElement2 = new XElement(StringTable.sj(1641624572), string.Empty, new XAttribute(StringTable.sj(1641622978), Artikel.GetID()), new XAttribute(StringTable.sj(1641624565), Artikel.Bezeichnung), new XAttribute(StringTable.sj(1641615134), Artikel.Beschreibung), new XAttribute(StringTable.sj(1641624551), Artikel.Produktgruppe), new XAttribute(StringTable.sj(1641624331), Artikel.Menge), new XAttribute(StringTable.sj(1641624327), Artikel.Hersteller), new XAttribute(StringTable.sj(1641624360), Artikel.HerstellerKurz), new XAttribute(StringTable.sj(1641624413), Artikel.Lieferant), new XAttribute(StringTable.sj(1641624397), Artikel.Bestellnummer), new XAttribute(StringTable.sj(1641624433), Artikel.EAN), new XAttribute(StringTable.sj(1641624427), Artikel.GetDatenblatt()), new XAttribute(StringTable.sj(1641623708), Artikel.Bauseits), new XAttribute(StringTable.sj(1641623691), Artikel.LvKurz), new XAttribute(StringTable.sj(1641623736), Artikel.LvLang), new XAttribute(StringTable.sj(1641613668), Artikel.Bemerkung), new XAttribute(StringTable.sj(1641613684), Artikel.Sonstiges), new XAttribute(StringTable.sj(1641624148), Artikel.ZF1), new XAttribute(StringTable.sj(1641624142), Artikel.ZF2), new XAttribute(StringTable.sj(1641623733), Artikel.Schein), new XAttribute(StringTable.sj(1641623714), Artikel.Einheit), new XAttribute(StringTable.sj(1641623760), Artikel.EP), new XAttribute(StringTable.sj(1641623753), Artikel.Bereich), new XAttribute(StringTable.sj(1641623751), Artikel.Positionsart), new XAttribute(StringTable.sj(1641623786), Artikel.GetDatei1Funktion()), new XAttribute(StringTable.sj(1641623583), Artikel.Datei1Pfad), new XAttribute(StringTable.sj(1641623552), Artikel.GetDatei2Funktion()), new XAttribute(StringTable.sj(1641623605), Artikel.Datei2Pfad), new XAttribute(StringTable.sj(1641623590), Artikel.GetDatei3Funktion()), new XAttribute(StringTable.sj(1641623627), Artikel.Datei3Pfad), new XAttribute(StringTable.sj(1641623676), Artikel.GetDatei4Funktion()), new XAttribute(StringTable.sj(1641623649), Artikel.Datei4Pfad), new XAttribute(StringTable.sj(1641613623), Artikel.Funktion), new XAttribute(StringTable.sj(1641624460), Artikel.Spannung), new XAttribute(StringTable.sj(1641624507), Artikel.Strom), new XAttribute(StringTable.sj(1641624503), Artikel.Leistung), new XAttribute(StringTable.sj(1641623954), Artikel.FX1), new XAttribute(StringTable.sj(1641623948), Artikel.FX2), new XAttribute(StringTable.sj(1641623942), Artikel.FX3), new XAttribute(StringTable.sj(1641623984), Artikel.FX4), new XAttribute(StringTable.sj(1641623978), Artikel.FX5), new XAttribute(StringTable.sj(1641623972), Artikel.FX6), new XAttribute(StringTable.sj(1641624030), Artikel.FX7), new XAttribute(StringTable.sj(1641624008), Artikel.FX8), new XAttribute(StringTable.sj(1641624002), Artikel.FX9), new XAttribute(StringTable.sj(1641624060), Artikel.FX10), new XAttribute(StringTable.sj(1641624055), Artikel.FX11), new XAttribute(StringTable.sj(1641624034), Artikel.FX12), new XAttribute(StringTable.sj(1641623837), Artikel.FX13), new XAttribute(StringTable.sj(1641623816), Artikel.FX14), new XAttribute(StringTable.sj(1641623811), Artikel.FX15));
                        xElement.Add(xElement2);
                    }
                }
                return xElement;
            }
            return null;
        }
    }
}
