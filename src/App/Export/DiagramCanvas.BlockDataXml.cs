/*
 * Rebuilds one diagram block from its XML description and, in the other direction, feeds a block's
 * data back into the canvas's shared collections. ParseElement creates a BlockElement and reads
 * the size, position, content and transform fields that every block has. It then branches on the
 * Funktion string. Hardware blocks take their label texts from the first entry of the caller's
 * counter list and their label styling from the XML. Funktion blocks take their file-rule fields
 * from the first entry of the file list. The Add methods check the same Funktion value, stamp the
 * block's ID onto the items and append them to the canvas collections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace App.Export
{
    #region Diagram Classes

    /// <summary>
    /// Represents a diagram.
    /// </summary>
    public sealed partial class DiagramCanvas : System.Windows.Controls.Canvas
    {
        #region Methods
        /// <summary>
        /// Builds a block from one XML element, with each attribute parsed straight into a
        /// property. If a required element or attribute is missing, Element or Attribute returns
        /// null, so the following .Value throws NullReferenceException. Malformed numbers, GUIDs,
        /// booleans, enum names or colours also throw, so one bad field aborts the whole block. The
        /// id argument becomes the block's ID, while ParentItemID in the XML only sets ParentID.
        /// The lists supply the Hardware and Funktion data that the XML element itself does not
        /// hold.
        /// </summary>
        public static BlockElement ParseElement(XElement attributes, Guid id, double offsetLeft, double offsetTop, string firstInfo, string secondInfo, List<Cable> cableList, List<DataPoint> dataPointList, List<Article> articleList, List<AdditionalArticle> additionalArticleList, List<CounterRecord> counterList, List<DocumentItem> fileList)
        {
            // The block is built before its Funktion is known, so each switch branch below only
            // adds to a fully positioned item.
            BlockElement diagramItem = new BlockElement(id);

            //General
            diagramItem.Funktion = attributes.Attribute("Funktion").Value.ToString();
            diagramItem.ExportID = attributes.Attribute("ExportID").Value.ToString();
            System.Console.WriteLine(diagramItem.ExportID);

            //Group/Element
            diagramItem.Width = double.Parse(attributes.Element("Width").Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramItem.Height = double.Parse(attributes.Element("Height").Value, System.Globalization.CultureInfo.InvariantCulture);
            // The Guid constructor throws FormatException if the ParentItemID text is not a valid
            // GUID string.
            diagramItem.ParentID = new Guid(attributes.Element("ParentItemID").Value);
            // bool.Parse accepts "True" or "false" in any letter case, but throws on anything
            // else, including "1".
            diagramItem.IsGroup = bool.Parse(attributes.Element("IsGroup").Value);

            //Position
            System.Windows.Controls.Canvas.SetLeft(diagramItem, double.Parse(attributes.Element("X").Value, System.Globalization.CultureInfo.InvariantCulture) + offsetLeft);
            System.Windows.Controls.Canvas.SetTop(diagramItem, double.Parse(attributes.Element("Y").Value, System.Globalization.CultureInfo.InvariantCulture) + offsetTop);
            // ZIndex is an attached Panel property, so stacking order is kept only once the item
            // sits in a Panel such as this canvas.
            System.Windows.Controls.Panel.SetZIndex(diagramItem, int.Parse(attributes.Element("ZIndex").Value));

            // Every block type needs an Inhalt element, because its text is handed to
            // LoadCheckedContent before the switch and the result becomes the block's Content.
            object itemContent = LoadCheckedContent(attributes.Element("Inhalt").Value);
            diagramItem.Content = itemContent;

            // Rotation and both flip values are attributes of the same Inhalt element, so that
            // element must carry Roatation, FlipX and FlipY for every type, not just for drawings.
            diagramItem.Roatate = double.Parse(attributes.Element("Inhalt").Attribute("Roatation").Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramItem.FlipX = double.Parse(attributes.Element("Inhalt").Attribute("FlipX").Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramItem.FlipY = double.Parse(attributes.Element("Inhalt").Attribute("FlipY").Value, System.Globalization.CultureInfo.InvariantCulture);

            string funkt = diagramItem.Funktion;

            // The match is exact and case-sensitive, so "hardware" goes to default and keeps only
            // the general fields set above.
            switch (funkt)
            {
                case "Hardware":
                    {
                        // Hardware is the only branch that makes connectors visible. Every other
                        // branch hides them.
                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Visible;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Visible;
                        // IMGPfad is read as plain text and stored without any check that the path
                        // exists.
                        diagramItem.IMG = attributes.Element("IMGPfad").Value.ToString();

                        // firstInfo and secondInfo are stored only for Hardware blocks. The other
                        // branches ignore them.
                        diagramItem.cgi = firstInfo;
                        diagramItem.cgh = secondInfo;

                        // The label texts come from the first counter record, not from the XML.
                        // First() throws InvalidOperationException if counterList is empty and
                        // ArgumentNullException if it is null.
                        diagramItem.BmkVorzeichen = counterList.First().Vorzeichen;
                        // Each Hardware label element (BmkVorzeichen, TechnischeAngabe,
                        // Funktionstext, Graviertext, Montageort) uses the same nine attributes:
                        // FontSize, FontStyle, FontWeight, BrushColor, FontFamily, two alignment
                        // keys, Left and Top. A change to one label's keys has to be matched in
                        // the writer for that label.
                        diagramItem.BmkVorzeichenSchriftgröße = double.Parse(attributes.Element("BmkVorzeichen").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        // FontStyleConverter turns names such as "Italic" into a FontStyle. The
                        // result is an object, hence the cast.
                        diagramItem.BmkVorzeichenStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("BmkVorzeichen").Attribute("FontStyle").Value);
                        diagramItem.BmkVorzeichenGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("BmkVorzeichen").Attribute("FontWeight").Value);
                        // ColorConverter accepts named colours and hex forms such as "#FFFF0000".
                        // The object it returns is cast to Color.
                        diagramItem.BmkVorzeichenFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("BmkVorzeichen").Attribute("BrushColor").Value.ToString());
                        diagramItem.BmkVorzeichenSchriftart = new System.Windows.Media.FontFamily(attributes.Element("BmkVorzeichen").Attribute("FontFamily").Value.ToString());
                        // The vertical key is named BmkVorzeichenVertical in every label element,
                        // and it parses into the DockingPosition enum rather than WPF's
                        // VerticalAlignment. ignoreCase true lets "top" and "Top" both match.
                        diagramItem.BmkVorzeichenVertikal = (DiagramDesigner.DockingPosition)Enum.Parse(typeof(DiagramDesigner.DockingPosition), attributes.Element("BmkVorzeichen").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.BmkVorzeichenHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("BmkVorzeichen").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        diagramItem.BmkVorzeichenX = double.Parse(attributes.Element("BmkVorzeichen").Attribute("Left").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.BmkVorzeichenY = double.Parse(attributes.Element("BmkVorzeichen").Attribute("Top").Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Vorzeichen and Zähler are read as properties here, while the remaining
                        // texts come through getter methods. AddMarking writes them back through
                        // the matching property and setter pairs.
                        diagramItem.BmkZähler = counterList.First().Zähler;

                        // TechnischeAngabe is read from GetEingabetyp, and AddMarking stores it
                        // back with SetEingabetyp. The two mappings have to stay paired, or a
                        // reload would put a text into the wrong field.
                        diagramItem.TechnischeAngabe = counterList.First().GetEingabetyp();

                        diagramItem.TechnischeAngabeSchriftgröße = double.Parse(attributes.Element("TechnischeAngabe").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.TechnischeAngabeStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("TechnischeAngabe").Attribute("FontStyle").Value);
                        diagramItem.TechnischeAngabeGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("TechnischeAngabe").Attribute("FontWeight").Value);
                        diagramItem.TechnischeAngabeFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("TechnischeAngabe").Attribute("BrushColor").Value.ToString());
                        diagramItem.TechnischeAngabeSchriftart = new System.Windows.Media.FontFamily(attributes.Element("TechnischeAngabe").Attribute("FontFamily").Value.ToString());
                        diagramItem.TechnischeAngabeVertikal = (DiagramDesigner.DockingPosition)Enum.Parse(typeof(DiagramDesigner.DockingPosition), attributes.Element("TechnischeAngabe").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.TechnischeAngabeHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("TechnischeAngabe").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        diagramItem.TechnischeAngabeX = double.Parse(attributes.Element("TechnischeAngabe").Attribute("Left").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.TechnischeAngabeY = double.Parse(attributes.Element("TechnischeAngabe").Attribute("Top").Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Funktionstext pairs with GetAnzahlDerZeichen / SetAnzahlDerZeichen in
                        // the counter record, in both directions.
                        diagramItem.Funktionstext = counterList.First().GetAnzahlDerZeichen();

                        diagramItem.FunktionstextSchriftgröße = double.Parse(attributes.Element("Funktionstext").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.FunktionstextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("Funktionstext").Attribute("FontStyle").Value);
                        diagramItem.FunktionstextGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("Funktionstext").Attribute("FontWeight").Value);
                        diagramItem.FunktionstextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Funktionstext").Attribute("BrushColor").Value.ToString());
                        diagramItem.FunktionstextSchriftart = new System.Windows.Media.FontFamily(attributes.Element("Funktionstext").Attribute("FontFamily").Value.ToString());
                        diagramItem.FunktionstextVertikal = (DiagramDesigner.DockingPosition)Enum.Parse(typeof(DiagramDesigner.DockingPosition), attributes.Element("Funktionstext").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.FunktionstextHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("Funktionstext").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        diagramItem.FunktionstextX = double.Parse(attributes.Element("Funktionstext").Attribute("Left").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.FunktionstextY = double.Parse(attributes.Element("Funktionstext").Attribute("Top").Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Graviertext pairs with GetZKorrekturFaktor / SetZKorrekturFaktor.
                        diagramItem.Graviertext = counterList.First().GetZKorrekturFaktor();

                        diagramItem.GraviertextSchriftgröße = double.Parse(attributes.Element("Graviertext").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.GraviertextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("Graviertext").Attribute("FontStyle").Value);
                        diagramItem.GraviertextGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("Graviertext").Attribute("FontWeight").Value);
                        diagramItem.GraviertextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Graviertext").Attribute("BrushColor").Value.ToString());
                        diagramItem.GraviertextSchriftart = new System.Windows.Media.FontFamily(attributes.Element("Graviertext").Attribute("FontFamily").Value.ToString());
                        diagramItem.GraviertextVertikal = (DiagramDesigner.DockingPosition)Enum.Parse(typeof(DiagramDesigner.DockingPosition), attributes.Element("Graviertext").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.GraviertextHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("Graviertext").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        diagramItem.GraviertextX = double.Parse(attributes.Element("Graviertext").Attribute("Left").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.GraviertextY = double.Parse(attributes.Element("Graviertext").Attribute("Top").Value, System.Globalization.CultureInfo.InvariantCulture);

                        // Montageort pairs with GetZKorrekturStellen / SetZKorrekturStellen.
                        diagramItem.Montageort = counterList.First().GetZKorrekturStellen();

                        diagramItem.MontageortSchriftgröße = double.Parse(attributes.Element("Montageort").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.MontageortStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("Montageort").Attribute("FontStyle").Value);
                        diagramItem.MontageortGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("Montageort").Attribute("FontWeight").Value);
                        diagramItem.MontageortFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Montageort").Attribute("BrushColor").Value.ToString());
                        diagramItem.MontageortSchriftart = new System.Windows.Media.FontFamily(attributes.Element("Montageort").Attribute("FontFamily").Value.ToString());
                        diagramItem.MontageortVertikal = (DiagramDesigner.DockingPosition)Enum.Parse(typeof(DiagramDesigner.DockingPosition), attributes.Element("Montageort").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.MontageortHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("Montageort").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        diagramItem.MontageortX = double.Parse(attributes.Element("Montageort").Attribute("Left").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.MontageortY = double.Parse(attributes.Element("Montageort").Attribute("Top").Value, System.Globalization.CultureInfo.InvariantCulture);

                        // L_Anlage and L_Anlagenbeschreibung pair with Format and Auswertung.
                        // Neither has styling attributes in the XML.
                        diagramItem.L_Anlage = counterList.First().GetFormat();
                        diagramItem.L_Anlagenbeschreibung = counterList.First().GetAuswertung();

                        // The lists are assigned as given, not filtered by block ID. Any IDs
                        // already on their entries are replaced later, when the Add methods stamp
                        // the block's ID onto them.
                        diagramItem.Datenpunkte = dataPointList;
                        diagramItem.Kabel = cableList;
                        diagramItem.Artikel = articleList;
                        diagramItem.ZusatzArtikel = additionalArticleList;

                        // The general text size and font are fixed values for Hardware blocks and
                        // are not read from the XML.
                        diagramItem.TextSize = 6;
                        diagramItem.TextSchriftart = new System.Windows.Media.FontFamily("Arial Narrow");
                        break;
                    }
                case "Text":
                    {
                        // Text blocks hide both connectors and content, so only the text
                        // properties set below are shown.
                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.TextInhalt = attributes.Element("Text").Value.ToString();
                        diagramItem.TextSize = double.Parse(attributes.Element("Text").Attribute("FontSize").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.TextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(attributes.Element("Text").Attribute("FontStyle").Value);
                        diagramItem.TextWeigth = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(attributes.Element("Text").Attribute("FontWeight").Value);
                        diagramItem.TextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Text").Attribute("BrushColor").Value.ToString());
                        diagramItem.TextFarbeHintergrund = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Text").Attribute("BrushColorBackground").Value.ToString());
                        diagramItem.TextFarbeRahmen = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Text").Attribute("BrushColorRahmen").Value.ToString());
                        diagramItem.TextSchriftart = new System.Windows.Media.FontFamily(attributes.Element("Text").Attribute("FontFamily").Value.ToString());
                        // Unlike the Hardware labels, Text parses its vertical key into
                        // VerticalAlignment. A saved DockingPosition name that VerticalAlignment
                        // lacks would throw here.
                        diagramItem.TextVertical = (System.Windows.VerticalAlignment)Enum.Parse(typeof(System.Windows.VerticalAlignment), attributes.Element("Text").Attribute("BmkVorzeichenVertical").Value.ToString(), true);
                        diagramItem.TextHorizontal = (System.Windows.HorizontalAlignment)Enum.Parse(typeof(System.Windows.HorizontalAlignment), attributes.Element("Text").Attribute("BmkVorzeichenHorizontal").Value.ToString(), true);
                        // The attribute keys are looked up exactly as written, including
                        // TaxtAlignment and TextWrap, so a writer must use the same spellings.
                        diagramItem.TextAlignment = (System.Windows.TextAlignment)Enum.Parse(typeof(System.Windows.TextAlignment), attributes.Element("Text").Attribute("TaxtAlignment").Value.ToString(), true);
                        diagramItem.TextRahmen = double.Parse(attributes.Element("Text").Attribute("FrameThickness").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.TextWarp = (System.Windows.TextWrapping)Enum.Parse(typeof(System.Windows.TextWrapping), attributes.Element("Text").Attribute("TextWrap").Value.ToString(), true);
                        break;
                    }
                case "Drawing":
                    {
                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Visible;
                        // Drawing styling sits on a Drawing child element, whose five attributes
                        // are all required.
                        diagramItem.ZeichnungRahmenbreite = double.Parse(attributes.Element("Drawing").Attribute("FrameThickness").Value, System.Globalization.CultureInfo.InvariantCulture);
                        diagramItem.ZeichnungHintergrundfarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Drawing").Attribute("BrushColorBackground").Value.ToString());
                        diagramItem.ZeichnungRahmenfarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(attributes.Element("Drawing").Attribute("BrushColorRahmen").Value.ToString());
                        // BorderType is kept as a raw integer and is not mapped to any enum here.
                        diagramItem.ZeichnungRahmenart = int.Parse(attributes.Element("Drawing").Attribute("BorderType").Value);
                        diagramItem.ZeichnungOpacity = double.Parse(attributes.Element("Drawing").Attribute("Opacity").Value, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                case "Shapes":
                    {
                        // Shapes read nothing beyond the general fields. Their look comes entirely
                        // from the Inhalt content.
                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case "Image":
                    {
                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Visible;
                        // Image blocks read only IMGPfad, with no font or frame data.
                        diagramItem.IMG = attributes.Element("IMGPfad").Value.ToString();
                        break;
                    }
                case "Funktion":
                    {
                        // All eight file fields come from the first DocumentItem, so fileList must
                        // be non-empty for a Funktion block, or First() throws.
                        diagramItem.F_Name = fileList.First().Name;
                        diagramItem.F_Beschreibung = fileList.First().Beschreibung;
                        diagramItem.F_Pfad = fileList.First().Pfad;
                        diagramItem.F_Funktion = fileList.First().Funktion;
                        diagramItem.F_DateiNameErsetzen = fileList.First().DateiNameErsetzen;
                        diagramItem.F_DateiNameAnfuegen = fileList.First().DateiNameAnfuegen;
                        // PDF11 maps to F_ElementeEinsetzen and Externer_Link maps to F_DateiTyp.
                        // AddFiles reverses exactly these pairings.
                        diagramItem.F_ElementeEinsetzen = fileList.First().PDF11;
                        diagramItem.F_DateiTyp = fileList.First().Externer_Link;

                        diagramItem.IMG = attributes.Element("IMGPfad").Value.ToString();

                        diagramItem.ConnectorVisibility = System.Windows.Visibility.Hidden;
                        diagramItem.ContentVisibility = System.Windows.Visibility.Visible;
                        break;
                    }
                // Unknown Funktion values are accepted silently, and the block keeps whatever
                // visibility defaults BlockElement has.
                default:
                    break;
            }

            return diagramItem;
        }

        /// <summary>
        /// For a Hardware block, rebuilds a counter record from the block's label texts and appends
        /// it to CounterRecords. Other block types change nothing. Both branches return null, so
        /// callers get nothing back and rely on the append.
        /// </summary>
        public XElement AddMarking(BlockElement source)
        {
            if (source.Funktion == "Hardware")
            {
                // The record is appended with List.Add, so calling this twice for one block leaves
                // two records with the same ID.
                List<CounterRecord> newList = CounterRecords;
                CounterRecord BmkEnty = new CounterRecord();

                // The block's GUID is stored as a string, for example
                // "d3b07384-d9a0-4c9b-8a1e-0e1f2a3b4c5d", which links the record to its block.
                BmkEnty.SetID(source.ID.ToString());
                BmkEnty.Vorzeichen = source.BmkVorzeichen;
                BmkEnty.Zähler = source.BmkZähler;
                // These setters mirror the getters ParseElement uses, so a parse followed by
                // AddMarking puts each text back into the same counter field.
                BmkEnty.SetAnzahlDerZeichen(source.Funktionstext);
                BmkEnty.SetZKorrekturFaktor(source.Graviertext);
                BmkEnty.SetZKorrekturStellen(source.Montageort);
                BmkEnty.SetEingabetyp(source.TechnischeAngabe);
                BmkEnty.SetFormat(source.L_Anlage);
                BmkEnty.SetAuswertung(source.L_Anlagenbeschreibung);
                
                newList.Add(BmkEnty);

                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// For Hardware blocks, stamps the block's ID string onto each data point and then appends
        /// them all to dataPoints. A null list, or any other block type, adds nothing and still
        /// returns null.
        /// </summary>
        public XElement AddDataPoints(BlockElement source)
        {
            if (source.Funktion == "Hardware")
            {
                if (source.Datenpunkte != null)
                {
                    foreach (DataPoint kt in source.Datenpunkte)
                    {
                        // The ID is set on the existing objects, so any other list holding them
                        // sees the new ID too.
                        kt.SetID(source.ID.ToString());
                    }

                    // AddRange appends without checking for duplicates, so repeated calls grow
                    // dataPoints each time.
                    dataPoints.AddRange(source.Datenpunkte);
                }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Works like AddDataPoints but for cables, whose link to the block is set through SetNR
        /// rather than SetID.
        /// </summary>
        public XElement AddCables(BlockElement source)
        {
            if (source.Funktion == "Hardware")
            {
                if (source.Kabel != null)
                {
                    foreach (Cable kt in source.Kabel)
                    {
                        // Each cable's NR becomes the block's GUID string, so every cable in the
                        // list ends up with the same value.
                        kt.SetNR(source.ID.ToString());
                    }

                    cables.AddRange(source.Kabel);
                }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Stamps the block ID onto each article of a Hardware block and appends them to
        /// ProductRecords. Non-Hardware blocks and null lists add nothing.
        /// </summary>
        public XElement AddArticles(BlockElement source)
        {
            if (source.Funktion == "Hardware")
            {
                if (source.Artikel != null)
                {
                    foreach (Article kt in source.Artikel)
                    {
                        kt.SetID(source.ID.ToString());
                    }

                    ProductRecords.AddRange(source.Artikel);
                }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// Same pattern for the ZusatzArtikel list, which goes into ProductVariants.
        /// </summary>
        public XElement AddAdditionalArticles(BlockElement source)
        {
            if (source.Funktion == "Hardware")
            {
                if (source.ZusatzArtikel != null)
                {
                    foreach (AdditionalArticle kt in source.ZusatzArtikel)
                    {
                        // Additional articles take the block ID through SetGUID, so the link to
                        // the block uses a different setter than the other item types.
                        kt.SetGUID(source.ID.ToString());
                    }

                    ProductVariants.AddRange(source.ZusatzArtikel);
                }
                return null;
            }
            else
                return null;
        }

        /// <summary>
        /// The counterpart of the Funktion branch in ParseElement. It copies the block's eight F_
        /// fields and its ID into a new DocumentItem and appends it to FileRules. Other block types
        /// add nothing, and both branches return null.
        /// </summary>
        public XElement AddFiles(BlockElement source)
        {
            if (source.Funktion == "Funktion")
            {
                List<DocumentItem> newList = FileRules;
                DocumentItem fuc = new DocumentItem();

                // ID is set directly from the block's GUID string, so FileRules entries can be
                // matched back to their block.
                fuc.ID = source.ID.ToString();
                fuc.Name = source.F_Name;
                fuc.Beschreibung = source.F_Beschreibung;
                fuc.Pfad = source.F_Pfad;
                fuc.Funktion = source.F_Funktion;
                fuc.DateiNameErsetzen = source.F_DateiNameErsetzen;
                fuc.DateiNameAnfuegen = source.F_DateiNameAnfuegen;
                // The pairings reverse ParseElement's: F_ElementeEinsetzen goes to PDF11 and
                // F_DateiTyp to Externer_Link. If one side changes, the other must change with it.
                fuc.PDF11 = source.F_ElementeEinsetzen;
                fuc.Externer_Link = source.F_DateiTyp;
                
                newList.Add(fuc);

                return null;
            }
            else
                return null;
        }
        
        #endregion
    }

    #endregion
}
