/*
 * Loads a project's records from a SQLite database into the canvas's in-memory lists, and rebuilds
 * the canvas children from an XML diagram through command handlers. LoadFromDatabase runs seven
 * queries, each filtered by the escaped project key, inside one transaction on one reused command,
 * and appends one object per row to the matching list. RebuildDiagram takes the element from
 * OpenDiagramFile and clears Children and the selection. It then walks the XML section by section,
 * adding the element kinds before the three connection kinds that look up their endpoints by id.
 * Both loaders change state held by this partial class: the record lists and the Children
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Appends rows to CounterRecords, dataPoints, cables, ProductRecords, ProductVariants,
        /// FileRules and notes. None of these lists is cleared here, so a second call with the same
        /// key adds every row again. Column 0 of each result is never read and mapping starts at
        /// index 1, so each index below must stay in step with the column order of its select text.
        /// An exception from opening, querying or mapping stops the load at that point, and the
        /// rows added before it stay in their lists.
        /// </summary>
        public void LoadFromDatabase(string projectKey)
        {
            SQLiteDataReader reader;
            SQLiteDataReader sQLiteDataReader;
            SQLiteDataReader reader2;
            SQLiteDataReader reader3;
            SQLiteCommand sQLiteCommand;
            SQLiteDataReader reader4;
            SQLiteDataReader reader5;
            // Single quotes are doubled because the key is concatenated into the SQL text rather
            // than bound as a parameter. A null key becomes an empty string.
            string escapedKey = (projectKey ?? string.Empty).Replace("'", "''");
            // DatabasePath is formatted into a fixed connection-string template. The using block
            // disposes the connection even when the catch below has handled an error.
            using (SQLiteConnection sQLiteConnection = new SQLiteConnection(string.Format(StringTable.sj(1641614835), DatabasePath)))
            {
                sQLiteConnection.ParseViaFramework = true;
                try
                {
                    // Opening inside the try sends a failure to open the database to the message
                    // box in the catch, so it does not reach the caller.
                    sQLiteConnection.Open();
                    // One command object serves every query. Each pass sets CommandText, runs
                    // ExecuteReader, reads all rows and closes the reader before the next text is
                    // set.
                    sQLiteCommand = new SQLiteCommand(sQLiteConnection);
                    using (sQLiteCommand)
                    {
                        // All seven reads run inside this transaction, and Commit is reached only
                        // after the last reader closes. If an exception leaves the block first,
                        // the transaction is disposed without Commit.
                        SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction();
                        using (sQLiteTransaction)
                        {
                            // Each query is a fixed prefix, the escaped key and the same fixed
                            // suffix. For example, a key ab'c goes into the text as ab''c, which
                            // SQL reads back as one quote.
                            sQLiteCommand.CommandText = StringTable.sj(1641620862) + escapedKey + StringTable.sj(1641622148);
                            reader4 = sQLiteCommand.ExecuteReader();
                            while (reader4.Read())
                            {
                                // One CounterRecord is built per row, in reader order. Fields that
                                // have a setter method go through it, and the rest are assigned
                                // directly.
                                CounterRecord counter = new CounterRecord();
                                counter.SetID(reader4.GetString(1));
                                counter.Vorzeichen = reader4.GetString(2);
                                counter.Zähler = reader4.GetString(3);
                                counter.SetAnzahlDerZeichen(reader4.GetString(4));
                                counter.SetZKorrekturFaktor(reader4.GetString(5));
                                counter.SetZKorrekturStellen(reader4.GetString(6));
                                counter.SetEingabetyp(reader4.GetString(7));
                                counter.SetFormat(reader4.GetString(8));
                                counter.SetAuswertung(reader4.GetString(9));
                                CounterRecords.Add(counter);
                            }
                            reader4.Close();
                            // Same query pattern with a different prefix; the suffix and the key
                            // are shared with every other query.
                            sQLiteCommand.CommandText = StringTable.sj(1641622205) + escapedKey + StringTable.sj(1641622148);
                            reader2 = sQLiteCommand.ExecuteReader();
                            while (reader2.Read())
                            {
                                // DataPoint rows map columns 1 to 14 in order, with column 2 going
                                // through SetZugehoerigeId.
                                DataPoint dataPoint = new DataPoint();
                                dataPoint.SetID(reader2.GetString(1));
                                dataPoint.SetZugehoerigeId(reader2.GetString(2));
                                dataPoint.Art = reader2.GetString(3);
                                dataPoint.Kommunikation = reader2.GetString(4);
                                dataPoint.Funktion = reader2.GetString(5);
                                dataPoint.FunktionKurz = reader2.GetString(6);
                                dataPoint.Signal = reader2.GetString(7);
                                dataPoint.Vorzeichen = reader2.GetString(8);
                                dataPoint.Zähler = reader2.GetString(9);
                                dataPoint.Typ = reader2.GetString(10);
                                dataPoint.Sonstiges = reader2.GetString(11);
                                dataPoint.Bemerkung = reader2.GetString(12);
                                dataPoint.Funktion_Funktionsliste = reader2.GetString(13);
                                dataPoint.Zusatzfeld = reader2.GetString(14);
                                dataPoints.Add(dataPoint);
                            }
                            reader2.Close();
                            sQLiteCommand.CommandText = StringTable.sj(1641622223) + escapedKey + StringTable.sj(1641622148);
                            reader = sQLiteCommand.ExecuteReader();
                            while (reader.Read())
                            {
                                // Cable rows map columns 1 to 15, with column 1 going through
                                // SetNR and the last column becoming a flag.
                                Cable cable = new Cable();
                                cable.SetNR(reader.GetString(1));
                                cable.Vorzeichen = reader.GetString(2);
                                cable.Zähler = reader.GetString(3);
                                cable.Funktion = reader.GetString(4);
                                cable.StartPunkt = reader.GetString(5);
                                cable.Typ = reader.GetString(6);
                                cable.Querschnitt = reader.GetString(7);
                                cable.Spannung = reader.GetString(8);
                                cable.Strom = reader.GetString(9);
                                cable.Leistung = reader.GetString(10);
                                cable.Länge = reader.GetString(11);
                                cable.Bemerkung = reader.GetString(12);
                                cable.Sonstiges = reader.GetString(13);
                                cable.Gruppe = reader.GetString(14);
                                // Verbraucher is true only when the column text equals the fixed
                                // string exactly. String == compares ordinally, so a value that
                                // differs only in case or spacing gives false. The other flags in
                                // this method use the same test.
                                cable.Verbraucher = reader.GetString(15) == StringTable.sj(1641618482);
                                cables.Add(cable);
                            }
                            reader.Close();
                            sQLiteCommand.CommandText = StringTable.sj(1641622044) + escapedKey + StringTable.sj(1641622148);
                            reader5 = sQLiteCommand.ExecuteReader();
                            while (reader5.Read())
                            {
                                // Article rows are the widest, at columns 1 to 50. Columns 24, 26,
                                // 28 and 30 pass through SetDatei1Funktion to SetDatei4Funktion,
                                // each followed by its path column, and columns 36 to 50 fill FX1
                                // to FX15.
                                Article article = new Article();
                                article.SetID(reader5.GetString(1));
                                article.Produktgruppe = reader5.GetString(2);
                                article.Bezeichnung = reader5.GetString(3);
                                article.Beschreibung = reader5.GetString(4);
                                article.Menge = reader5.GetString(5);
                                article.Hersteller = reader5.GetString(6);
                                article.HerstellerKurz = reader5.GetString(7);
                                article.Lieferant = reader5.GetString(8);
                                article.Bestellnummer = reader5.GetString(9);
                                article.EAN = reader5.GetString(10);
                                article.SetDatenblatt(reader5.GetString(11));
                                article.Bauseits = reader5.GetString(12) == StringTable.sj(1641618482);
                                article.LvKurz = reader5.GetString(13);
                                article.LvLang = reader5.GetString(14);
                                article.ZF1 = reader5.GetString(15);
                                article.ZF2 = reader5.GetString(16);
                                article.Bemerkung = reader5.GetString(17);
                                article.Sonstiges = reader5.GetString(18);
                                article.Schein = reader5.GetString(19) == StringTable.sj(1641618482);
                                article.Einheit = reader5.GetString(20);
                                article.EP = reader5.GetString(21);
                                article.Bereich = reader5.GetString(22);
                                article.Positionsart = reader5.GetString(23);
                                article.SetDatei1Funktion(reader5.GetString(24));
                                article.Datei1Pfad = reader5.GetString(25);
                                article.SetDatei2Funktion(reader5.GetString(26));
                                article.Datei2Pfad = reader5.GetString(27);
                                article.SetDatei3Funktion(reader5.GetString(28));
                                article.Datei3Pfad = reader5.GetString(29);
                                article.SetDatei4Funktion(reader5.GetString(30));
                                article.Datei4Pfad = reader5.GetString(31);
                                article.Funktion = reader5.GetString(32);
                                article.Spannung = reader5.GetString(33);
                                article.Strom = reader5.GetString(34);
                                article.Leistung = reader5.GetString(35);
                                article.FX1 = reader5.GetString(36);
                                article.FX2 = reader5.GetString(37);
                                article.FX3 = reader5.GetString(38);
                                article.FX4 = reader5.GetString(39);
                                article.FX5 = reader5.GetString(40);
                                article.FX6 = reader5.GetString(41);
                                article.FX7 = reader5.GetString(42);
                                article.FX8 = reader5.GetString(43);
                                article.FX9 = reader5.GetString(44);
                                article.FX10 = reader5.GetString(45);
                                article.FX11 = reader5.GetString(46);
                                article.FX12 = reader5.GetString(47);
                                article.FX13 = reader5.GetString(48);
                                article.FX14 = reader5.GetString(49);
                                article.FX15 = reader5.GetString(50);
                                ProductRecords.Add(article);
                            }
                            reader5.Close();
                            sQLiteCommand.CommandText = StringTable.sj(1641622059) + escapedKey + StringTable.sj(1641622148);
                            reader3 = sQLiteCommand.ExecuteReader();
                            while (reader3.Read())
                            {
                                // AdditionalArticle rows use the same 50-column layout as Article
                                // rows. Here column 1 goes to SetGUID, column 11 to SetNummer and
                                // the four file columns to the SetDatei…URL setters, and the
                                // objects land in ProductVariants.
                                AdditionalArticle additionalArticle = new AdditionalArticle();
                                additionalArticle.SetGUID(reader3.GetString(1));
                                additionalArticle.Produktgruppe = reader3.GetString(2);
                                additionalArticle.Bezeichnung = reader3.GetString(3);
                                additionalArticle.Beschreibung = reader3.GetString(4);
                                additionalArticle.Menge = reader3.GetString(5);
                                additionalArticle.Hersteller = reader3.GetString(6);
                                additionalArticle.HerstellerKurz = reader3.GetString(7);
                                additionalArticle.Lieferant = reader3.GetString(8);
                                additionalArticle.Bestellnummer = reader3.GetString(9);
                                additionalArticle.EAN = reader3.GetString(10);
                                additionalArticle.SetNummer(reader3.GetString(11));
                                additionalArticle.Bauseits = reader3.GetString(12) == StringTable.sj(1641618482);
                                additionalArticle.LvKurz = reader3.GetString(13);
                                additionalArticle.LvLang = reader3.GetString(14);
                                additionalArticle.ZF1 = reader3.GetString(15);
                                additionalArticle.ZF2 = reader3.GetString(16);
                                additionalArticle.Bemerkung = reader3.GetString(17);
                                additionalArticle.Sonstiges = reader3.GetString(18);
                                additionalArticle.Schein = reader3.GetString(19) == StringTable.sj(1641618482);
                                additionalArticle.Einheit = reader3.GetString(20);
                                additionalArticle.EP = reader3.GetString(21);
                                additionalArticle.Bereich = reader3.GetString(22);
                                additionalArticle.Positionsart = reader3.GetString(23);
                                additionalArticle.SetDatei1URL(reader3.GetString(24));
                                additionalArticle.Datei1Pfad = reader3.GetString(25);
                                additionalArticle.SetDatei2URL(reader3.GetString(26));
                                additionalArticle.Datei2Pfad = reader3.GetString(27);
                                additionalArticle.SetDatei3URL(reader3.GetString(28));
                                additionalArticle.Datei3Pfad = reader3.GetString(29);
                                additionalArticle.SetDatei4URL(reader3.GetString(30));
                                additionalArticle.Datei4Pfad = reader3.GetString(31);
                                additionalArticle.Funktion = reader3.GetString(32);
                                additionalArticle.Spannung = reader3.GetString(33);
                                additionalArticle.Strom = reader3.GetString(34);
                                additionalArticle.Leistung = reader3.GetString(35);
                                additionalArticle.FX1 = reader3.GetString(36);
                                additionalArticle.FX2 = reader3.GetString(37);
                                additionalArticle.FX3 = reader3.GetString(38);
                                additionalArticle.FX4 = reader3.GetString(39);
                                additionalArticle.FX5 = reader3.GetString(40);
                                additionalArticle.FX6 = reader3.GetString(41);
                                additionalArticle.FX7 = reader3.GetString(42);
                                additionalArticle.FX8 = reader3.GetString(43);
                                additionalArticle.FX9 = reader3.GetString(44);
                                additionalArticle.FX10 = reader3.GetString(45);
                                additionalArticle.FX11 = reader3.GetString(46);
                                additionalArticle.FX12 = reader3.GetString(47);
                                additionalArticle.FX13 = reader3.GetString(48);
                                additionalArticle.FX14 = reader3.GetString(49);
                                additionalArticle.FX15 = reader3.GetString(50);
                                ProductVariants.Add(additionalArticle);
                            }
                            reader3.Close();
                            sQLiteCommand.CommandText = StringTable.sj(1641622128) + escapedKey + StringTable.sj(1641622148);
                            sQLiteDataReader = sQLiteCommand.ExecuteReader();
                            while (sQLiteDataReader.Read())
                            {
                                // DocumentItem rows, collected in FileRules, map columns 1 to 9.
                                // Columns 6, 7 and 8 become booleans by the exact-text test.
                                DocumentItem rule = new DocumentItem();
                                rule.ID = sQLiteDataReader.GetString(1);
                                rule.Name = sQLiteDataReader.GetString(2);
                                rule.Beschreibung = sQLiteDataReader.GetString(3);
                                rule.Pfad = sQLiteDataReader.GetString(4);
                                rule.Funktion = sQLiteDataReader.GetString(5);
                                rule.DateiNameErsetzen = sQLiteDataReader.GetString(6) == StringTable.sj(1641618482);
                                rule.DateiNameAnfuegen = sQLiteDataReader.GetString(7) == StringTable.sj(1641618482);
                                rule.PDF11 = sQLiteDataReader.GetString(8) == StringTable.sj(1641618482);
                                rule.Externer_Link = sQLiteDataReader.GetString(9);
                                FileRules.Add(rule);
                            }
                            sQLiteDataReader.Close();
                            sQLiteCommand.CommandText = StringTable.sj(1641622414) + escapedKey + StringTable.sj(1641622148);
                            // The reader variable from the cable query is assigned again for the
                            // CategoryRecord rows. Start, end and Art go through setters, and
                            // Beschreibung is assigned directly.
                            reader = sQLiteCommand.ExecuteReader();
                            while (reader.Read())
                            {
                                CategoryRecord note = new CategoryRecord();
                                note.SetID(reader.GetString(1));
                                note.SetStart(reader.GetString(2));
                                note.SetEnde(reader.GetString(3));
                                note.Beschreibung = reader.GetString(4);
                                note.SetArt(reader.GetString(5));
                                notes.Add(note);
                            }
                            reader.Close();
                            // All readers are closed before Commit. The lists already hold the
                            // copied rows, so the commit changes nothing in memory.
                            sQLiteTransaction.Commit();
                        }
                    }
                    // Close runs inside the try on success and again below after the catch, so the
                    // connection is also closed on the error path before the using block disposes
                    // it.
                    sQLiteConnection.Close();
                }
                catch (Exception ex)
                {
                    // The Xceed toolkit box shows the stack trace as text and the exception
                    // message as caption. The method then returns normally, so the caller gets no
                    // sign of the failure.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                try
                {
                    // Any exception from this second Close is swallowed by the empty catch.
                    sQLiteConnection.Close();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Command handler that removes every child from the canvas and clears the selection held
        /// by the model manager. Neither argument is used.
        /// </summary>
        private void ClearDiagram(object ii1iII11iil1, ExecutedRoutedEventArgs l11ill1iilII)
        {
            base.Children.Clear();
            GetModelManager().ClearSelection();
        }
        /// <summary>
        /// Command handler that replaces the canvas content with the diagram returned by
        /// OpenDiagramFile. Nothing here catches exceptions. A missing child element makes Element
        /// return null, and Value then throws NullReferenceException; id text that is not a GUID
        /// makes the Guid constructor throw FormatException. In either case the children added
        /// before that point stay on the canvas.
        /// </summary>
        private void RebuildDiagram(object lIiilII1l1ll, ExecutedRoutedEventArgs il11ilIII1lI)
        {
            XElement xElement = OpenDiagramFile();
            // A null diagram returns before the clear steps, so the current children and selection
            // stay as they were.
            if (xElement == null)
            {
                return;
            }
            base.Children.Clear();
            GetModelManager().ClearSelection();
            // Each section is read as container elements, then their item children. A diagram
            // without a given container yields an empty sequence, and that section adds nothing.
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614491)).Elements(StringTable.sj(1641614885)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current = enumerator.Current;
                    // Every non-connection section reads its id from a child element with the same
                    // name and passes it to that section's deserializer.
                    Guid primäreDiagrammId = new Guid(current.Element(StringTable.sj(1641614921)).Value);
                    RasterContainer element = DeserializeContentItem(current, primäreDiagrammId, 0.0, 0.0);
                    base.Children.Add(element);
                }
            }
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614484)).Elements(StringTable.sj(1641614957)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current2 = enumerator.Current;
                    Guid universälesSymbolId = new Guid(current2.Element(StringTable.sj(1641614921)).Value);
                    ImageItemControl element2 = DeserializeImageItem(current2, universälesSymbolId, 0.0, 0.0);
                    base.Children.Add(element2);
                    // Image items are disabled after being added, so WPF routes no mouse or
                    // keyboard input to them; title blocks in the next section get the same
                    // treatment.
                    element2.IsEnabled = false;
                }
            }
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641622475)).Elements(StringTable.sj(1641622468)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current3 = enumerator.Current;
                    Guid universälesSymbolRahmenId = new Guid(current3.Element(StringTable.sj(1641614921)).Value);
                    TitleBlock element3 = DeserializeNodeItem(current3, universälesSymbolRahmenId, 0.0, 0.0);
                    base.Children.Add(element3);
                    element3.IsEnabled = false;
                }
            }
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614503)).Elements(StringTable.sj(1641614545)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current4 = enumerator.Current;
                    Guid text2ElementId = new Guid(current4.Element(StringTable.sj(1641614921)).Value);
                    GraphicItem element4 = ParseShapeElement(current4, text2ElementId, 0.0, 0.0);
                    base.Children.Add(element4);
                    // Shapes, blocks, labels and routes each get their template call only after
                    // the element has joined Children.
                    ApplyPartTemplate(element4);
                }
            }
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614540)).Elements(StringTable.sj(1641614532)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current5 = enumerator.Current;
                    Guid comboBox2ElementId = new Guid(current5.Element(StringTable.sj(1641614921)).Value);
                    BlockElement element5 = LoadElement(current5, comboBox2ElementId, 0.0, 0.0, NodeStyleName, LinkStyleName);
                    base.Children.Add(element5);
                    // Only blocks whose attribute equals the fixed text get a marker and a path.
                    // Reading Value here requires every block item to carry this attribute, since
                    // a missing one throws.
                    if (current5.Attribute(StringTable.sj(1641613623)).Value.ToString() == StringTable.sj(1641614848))
                    {
                        current5.Attribute(StringTable.sj(1641613623)).Value.ToString();
                        // Both offsets come from attributes of one child element and are parsed
                        // with InvariantCulture, so the decimal separator is always a dot,
                        // whatever the user's culture.
                        double offsetX = double.Parse(current5.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614568)).Value, CultureInfo.InvariantCulture);
                        double offsetY = double.Parse(current5.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614560)).Value, CultureInfo.InvariantCulture);
                        double num = double.Parse(current5.Element(StringTable.sj(1641612003)).Value, CultureInfo.InvariantCulture);
                        double num2 = double.Parse(current5.Element(StringTable.sj(1641614943)).Value, CultureInfo.InvariantCulture);
                        // The marker sits at the stored X and Y plus the offsets. For example, 100
                        // and 200 with offsets 15 and -5 place it at 115, 195.
                        num += offsetX;
                        num2 += offsetY;
                        CanvasChild element6 = CreateMarker(num, num2, element5);
                        base.Children.Add(element6);
                        // The path joins the block and its marker, both already in Children. Its
                        // z-index comes from a third attribute of the offset element.
                        ConnectorPath element7 = new ConnectorPath(element5, element6);
                        Panel.SetZIndex(element7, int.Parse(current5.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614360)).Value, CultureInfo.InvariantCulture));
                        base.Children.Add(element7);
                    }
                    ApplyConnectorTemplates(element5);
                }
            }
            // Marker visibility is updated once, after every block and marker is in place.
            // InvalidateVisual asks WPF to render the canvas again.
            UpdateMarkerVisibility();
            InvalidateVisual();
            // The three connection sections use the same item element name and differ only by
            // container. Each item names two ids and two connection-type strings, and the block
            // section has already run when this one starts.
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614352)).Elements(StringTable.sj(1641614338)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current6 = enumerator.Current;
                    Guid cableGuidA2 = new Guid(current6.Element(StringTable.sj(1641614387)).Value);
                    Guid cableGuidB = new Guid(current6.Element(StringTable.sj(1641614370)).Value);
                    string cableConnectionTypeA = current6.Element(StringTable.sj(1641614431)).Value;
                    string cableConnectionTypeB = current6.Element(StringTable.sj(1641614457)).Value;
                    // The A end is found with FindPortControl and the B end with
                    // FindPortControlOnHousing. The third argument is looked up by the A-side id
                    // alone.
                    ConnectionElement element8 = new ConnectionElement(FindPortControl(cableGuidA2, cableConnectionTypeA), FindPortControlOnHousing(cableGuidB, cableConnectionTypeB), FindBlockById(cableGuidA2));
                    // The z-index here, and in the apparatus and line sections, is parsed without
                    // a culture argument, so int.Parse uses the current culture.
                    Panel.SetZIndex(element8, int.Parse(current6.Element(StringTable.sj(1641614914)).Value));
                    base.Children.Add(element8);
                }
            }
            // Labels are read after the first connection section and get ApplyBorderTemplate once
            // added.
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614433)).Elements(StringTable.sj(1641615309)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current7 = enumerator.Current;
                    Guid textElementId = new Guid(current7.Element(StringTable.sj(1641614921)).Value);
                    LabelElement element9 = ReadItem(current7, textElementId, 0.0, 0.0);
                    base.Children.Add(element9);
                    ApplyBorderTemplate(element9);
                }
            }
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614745)).Elements(StringTable.sj(1641614338)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current8 = enumerator.Current;
                    Guid lineGuidA = new Guid(current8.Element(StringTable.sj(1641614387)).Value);
                    Guid lineGuidB = new Guid(current8.Element(StringTable.sj(1641614370)).Value);
                    string lineConnectionTypeA = current8.Element(StringTable.sj(1641614431)).Value;
                    string lineConnectionTypeB = current8.Element(StringTable.sj(1641614457)).Value;
                    ConnectorPort element10 = FindConnectorPort(lineGuidA, lineConnectionTypeA);
                    ConnectorPort element11 = FindConnectorPortOnBlock(lineGuidB, lineConnectionTypeB);
                    // ApparatusSymbol gets its ports from FindConnectorPort and
                    // FindConnectorPortOnBlock, plus the group found by the A-side id.
                    ApparatusSymbol element12 = new ApparatusSymbol(element10, element11, FindGroupById(lineGuidA));
                    Panel.SetZIndex(element12, int.Parse(current8.Element(StringTable.sj(1641614914)).Value));
                    base.Children.Add(element12);
                }
            }
            // Command visibility is refreshed after the apparatus symbols and before the route
            // section.
            UpdateCommandVisibility();
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614735)).Elements(StringTable.sj(1641615288)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current9 = enumerator.Current;
                    Guid polylineElementId = new Guid(current9.Element(StringTable.sj(1641614921)).Value);
                    // Route items are read like the other element sections and get
                    // ApplyRouteTemplate after being added.
                    ColoredElement element13 = DeserializeGroupItem(current9, polylineElementId, 0.0, 0.0);
                    base.Children.Add(element13);
                    ApplyRouteTemplate(element13);
                }
            }
            InvalidateVisual();
            using (IEnumerator<XElement> enumerator = xElement.Elements(StringTable.sj(1641614781)).Elements(StringTable.sj(1641614338)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XElement current10 = enumerator.Current;
                    Guid cableGuidA = new Guid(current10.Element(StringTable.sj(1641614387)).Value);
                    Guid cableGuidB = new Guid(current10.Element(StringTable.sj(1641614370)).Value);
                    string cableConnectionTypeA = current10.Element(StringTable.sj(1641614431)).Value;
                    string cableConnectionTypeB = current10.Element(StringTable.sj(1641614457)).Value;
                    // Unlike the other two connection sections, both ends of a line are found with
                    // the same FindConnectionPoint lookup.
                    ConnectionPoint cableA = FindConnectionPoint(cableGuidA, cableConnectionTypeA);
                    ConnectionPoint cableB = FindConnectionPoint(cableGuidB, cableConnectionTypeB);
                    ColoredLine element14 = new ColoredLine(cableA, cableB);
                    Panel.SetZIndex(element14, int.Parse(current10.Element(StringTable.sj(1641614914)).Value));
                    // ColorConverter accepts named colors or hex text; for example, "#FF0000FF"
                    // gives opaque blue. Text it can't read throws FormatException, and the cast
                    // unboxes the returned object to Color.
                    element14.Farbe = (Color)ColorConverter.ConvertFromString(current10.Element(StringTable.sj(1641615284)).Value.ToString());
                    // Breite and ArtInt are parsed with InvariantCulture, so "1.5" gives a width
                    // of 1.5 in every culture.
                    element14.Breite = double.Parse(current10.Element(StringTable.sj(1641614757)).Value, CultureInfo.InvariantCulture);
                    element14.ArtInt = int.Parse(current10.Element(StringTable.sj(1641614802)).Value, CultureInfo.InvariantCulture);
                    element14.Text = current10.Element(StringTable.sj(1641613156)).Value.ToString();
                    base.Children.Add(element14);
                }
            }
            // The grid size on the instance from AppEnvironment2.Instance() is set to 5 only when
            // the rebuild reaches its end without an exception.
            AppEnvironment2.Instance().SetGridSize(5);
        }
        /// <summary>
        /// Command handler with an empty body, so a command bound to it runs without any effect.
        /// </summary>
        private void HandleNoop(object lIill1lI11i, ExecutedRoutedEventArgs llIi1I1Ii1I)
        {
        }
    }
}
