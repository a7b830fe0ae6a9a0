/*
 * Loads a diagram page from its XML file into this canvas, writes the canvas back to that file,
 * clears it, renders it to PNG and gathers its equipment and data points for a spreadsheet export.
 * LoadDiagram stores the file name and folder guid text in fields, and SaveDiagram rebuilds the
 * same path from them, so saving writes to the page last loaded. Loading empties the shared data
 * lists, calls LoadFromDatabase, and then hands each frame it builds only the records filtered to
 * that frame's ID. Connections, symbol links and lines are built only after the elements they
 * refer to by ID have been added. The layout kind read while loading later decides the bitmap size
 * in RenderPng, and BuildExportGroups reads the loaded children to group blocks under labels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace App.Export
{

  public sealed partial class DiagramCanvas : Canvas
  {
    /// <summary>
    /// Laden einer XML-Datei.
    /// </summary>
    /// <param name="documentName">Name der Datei.</param>
    public void LoadDiagram(string documentName, DocumentTreeItem page, DocumentTreeItem plant, DocumentTreeItem isp)
    {
      // Drawing state and the binding registry are reset before any element of the new page is
      // created or added.
      ResetDrawingState();

      GetBindingRegistry().Reset();

      // fileName and guidText are kept in fields because SaveDiagram builds its target path from
      // them; DatabasePath uses the same project folder and guid text with different lookup
      // pieces.
      fileName = documentName;
      guidText = isp.GuidItem.ToString();
      DatabasePath = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + guidText + StringTable.sj(1641615227);

      {
        TitleBlock titleBlock;
        XElement root;
        DiagramCanvas.GuidFilter guidFilter;
        ColoredLine line;
        BlockElement block;
        double frameZoom;
        DiagramCanvas.NoteFilter noteFilter;
        string path = string.Empty;
        // The page file path is the project folder, a separator lookup, the guid text, the
        // separator again, the file name and a suffix lookup; SaveDiagram builds exactly the same
        // string.
        path = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + guidText + StringTable.sj(1641615171) + fileName + StringTable.sj(1641615200);
        //Loeschen der Datenliste
        cables.Clear();
        // These shared lists are emptied here and searched per frame further down only after
        // LoadFromDatabase has run, so clearing must stay ahead of that call.
        dataPoints.Clear();
        ProductVariants.Clear();
        ProductRecords.Clear();
        CounterRecords.Clear();
        FileRules.Clear();
        notes.Clear();


        //Listen mit unkomplexen Datenaustauschobjekten
        List<Cable> blockCables = new List<Cable>();
        // These locals are reassigned after LoadFromDatabase and again per frame or per frame
        // reference; the empty lists created here are only starting values.
        List<DataPoint> blockDataPoints = new List<DataPoint>();
        List<Article> blockArticles = new List<Article>();
        List<AdditionalArticle> blockAdditionalArticles = new List<AdditionalArticle>();
        List<CounterRecord> blockCounters = new List<CounterRecord>();
        List<DocumentItem> blockConnections = new List<DocumentItem>();
        List<CategoryRecord> frameNotes = new List<CategoryRecord>();

        ImageItemControl imageItem;
        GraphicItem graphic;
        CanvasChild marker;
        ConnectorPath connectorPath;
        ConnectionElement connection;
        LabelElement label;
        ApparatusSymbol symbolLink;
        ColoredElement coloredElement;
        RasterContainer raster;
        double snapX, snapY;
        Guid fromId;
        string fromPortName, toPortName;
        ContactRef toContact;
        Guid symbolFromId;

        string symbolFromPortName, symbolToPortName;
        ConnectorPort toPort;
        string lineFromPortName, lineToPortName;
        ConnectionPoint lineEnd;

        // Everything from reading the file to the last line connector runs inside one try; an
        // exception stops loading where it happens, keeps the children added so far, and the
        // layout refresh after the catch still runs.
        try
        {
          //Laden des XML-Dokuments in das geladene XElement
          root = XElement.Load(path);
          if (root == null)
          {
            return;
          }

          //Laden der Symbole
          GetModelManager().ClearSelection();

          //Laden der IDrefSymbole
          foreach (var symbol in from idrefsymbol in root.Elements(StringTable.sj(1641614491)) //"IDrefSymbol"
                                 from symbolElement in idrefsymbol.Elements(StringTable.sj(1641614885))//"Symbol"
                                 select symbolElement)
          {
            // Each symbol element must carry an ID child holding a GUID string; a missing element
            // or malformed GUID throws and ends the load in the catch below.
            Guid id = new Guid(symbol.Element(StringTable.sj(1641614921)).Value);//"ID"

            // Symbols are created at offset 0,0 and added straight to Children with no template
            // step.
            raster = DeserializeContentItem(symbol, id, 0, 0);
            Children.Add(raster);

          }
          //Laden der Symbole
          foreach (var symbol in from idrefsymbol in root.Elements(StringTable.sj(1641614484)) //"ISPTitelBlockSymbol"
                                 from symbolElement in idrefsymbol.Elements(StringTable.sj(1641614957))//"ISPTitelBlockSymbol"
                                 select symbolElement)
          {
            Guid id = new Guid(symbol.Element(StringTable.sj(1641614921)).Value);//"ID"

            // Title-block images are added disabled so they take no input; layoutKind is
            // overwritten by each such element, so the last one decides the title-block offsets
            // below and the bitmap size in RenderPng.
            imageItem = DeserializeImageItem(symbol, id, 0, 0);
            Children.Add(imageItem);
            imageItem.IsEnabled = false;

            layoutKind = symbol.Element(StringTable.sj(1641615243)).Value;//"Format"

          }

          titleBlock = new TitleBlock();
          // Only a layout kind equal to this lookup shifts the title block by 436 and 306.5; any
          // other value leaves it at 0,0. Its size is set to 1052 by 744 in both cases.
          if (layoutKind == StringTable.sj(1641614477))//"Normal"
          {
            titleBlock.OffsetX = 436f;
            titleBlock.OffsetY = 306.5f;
          }
          else
          {
            titleBlock.OffsetX = 0;
            titleBlock.OffsetY = 0;
          }
          titleBlock.Width = 1052;
          titleBlock.Height = 744;
          // The title block is pinned at the canvas origin with Z index 0.
          Canvas.SetLeft(titleBlock, 0);
          Canvas.SetTop(titleBlock, 0);
          Panel.SetZIndex(titleBlock, 0);
          // Both logo paths are the project folder joined with fixed lookup suffixes.
          titleBlock.Logo = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641614470);
          titleBlock.LogoX = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641614518);

          // Revision, author, checker, company, customer, project, note, commission and drawing
          // fields come from the isp item; trade and plant description come from plant; page and
          // counter from page.
          titleBlock.Änderung1 = isp.IspÄnderung1;
          titleBlock.Änderung2 = isp.IspÄnderung2;
          titleBlock.Änderung3 = isp.IspÄnderung3;
          titleBlock.ÄnderungDatum1 = isp.IspÄnderungDatum1;
          titleBlock.ÄnderungDatum2 = isp.IspÄnderungDatum2;
          titleBlock.ÄnderungDatum3 = isp.IspÄnderungDatum3;
          titleBlock.ÄnderungName1 = isp.IspÄnderungName1;
          titleBlock.ÄnderungName2 = isp.IspÄnderungName2;
          titleBlock.ÄnderungName3 = isp.IspÄnderungName3;
          titleBlock.Ersteller = isp.IspErsteller;
          titleBlock.ErstellerDatum = isp.IspErstellerDatum;
          titleBlock.Geprüft = isp.IspGeprüft;
          titleBlock.GeprüftDatum = isp.IspGeprüftDatum;
          titleBlock.ErstellerFirma = isp.IspErstellerFirma;
          titleBlock.Kunde = isp.IspKunde;
          titleBlock.Projekt = isp.IspProjekt;
          titleBlock.Hinweis = isp.IspHinweis;
          titleBlock.Kommission = isp.IspKommission;
          titleBlock.Zeichnungsnummer = isp.IspZeichnungsnummer;
          titleBlock.Gewerk = plant.AnlageGewerk;
          // Both designation texts are computed by two formatter methods from the same four
          // environment values.
          titleBlock.BMK = bmkFormatter.RenderPrimary(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk());
          titleBlock.VorBMK = bmkFormatter.RenderSecondary(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk());
          titleBlock.ISP = isp.NameItem;
          titleBlock.Anlage = plant.BeschreibungItem;
          titleBlock.Seite = page.Seite;
          titleBlock.Zähler = page.Zähler;

          // Added disabled like the title-block images, after every field has been set.
          Children.Add(titleBlock);
          titleBlock.IsEnabled = false;


          //---------------------------

          LinkStyleName = plant.BmkItem;
          // NodeStyleName joins the isp's two designation parts with no separator, so "=A" and
          // "B1" give "=AB1"; both style names are passed into every ParseElement call below.
          NodeStyleName = isp.VorBmkItem + isp.BmkItem;

          // Runs before the frame loop, which filters cables, data points, articles, variants,
          // counters and file rules by frame ID.
          LoadFromDatabase(fileName);

          blockCables = new List<Cable>();
          blockDataPoints = new List<DataPoint>();
          blockArticles = new List<Article>();
          blockAdditionalArticles = new List<AdditionalArticle>();
          blockCounters = new List<CounterRecord>();
          blockConnections = new List<DocumentItem>();
          frameNotes = new List<CategoryRecord>();

          foreach (var symbol in from ispGroup in root.Elements(StringTable.sj(1641614503)) // "ISPGroup"//Laden der Snap-Module
                                 from snap1 in ispGroup.Elements(StringTable.sj(1641614545))// "Gruppe"
                                 select snap1)
          {
            Guid id = new Guid(symbol.Element(StringTable.sj(1641614921)).Value);//"ID"

            // Each group element becomes a GraphicItem; ApplyPartTemplate runs only after it is
            // already a child.
            graphic = ParseShapeElement(symbol, id, 0, 0);
            Children.Add(graphic);
            ApplyPartTemplate(graphic);

          }


          foreach (var frameRoot in from ispRoot in root.Elements(StringTable.sj(1641614540))//"ISP"
                                    from frameElement in ispRoot.Elements(StringTable.sj(1641614532))
                                    select frameElement)
          {
            guidFilter = new DiagramCanvas.GuidFilter();
            // The frame ID read here drives both the FindAll filters and ParseElement, so each
            // frame receives only the records that GuidFilter.BelongsToFrame accepts for that ID.
            guidFilter.FrameId = new Guid(frameRoot.Element(StringTable.sj(1641614921)).Value);

            blockCables = cables.FindAll(new Predicate<Cable>(guidFilter.BelongsToFrame));
            blockDataPoints = dataPoints.FindAll(new Predicate<DataPoint>(guidFilter.BelongsToFrame));
            blockArticles = ProductRecords.FindAll(new Predicate<Article>(guidFilter.BelongsToFrame));
            blockAdditionalArticles = ProductVariants.FindAll(new Predicate<AdditionalArticle>(guidFilter.BelongsToFrame));
            blockCounters = CounterRecords.FindAll(new Predicate<CounterRecord>(guidFilter.BelongsToFrame));
            blockConnections = FileRules.FindAll(new Predicate<DocumentItem>(guidFilter.BelongsToFrame));

            // Writes each frame ID to the console while loading.
            Console.WriteLine(guidFilter.FrameId);

            // The frame is built from its XML, both style names and the six filtered lists, then
            // added as a child.
            block = ParseElement(frameRoot, guidFilter.FrameId, 0, 0, NodeStyleName, LinkStyleName, blockCables, blockDataPoints, blockArticles, blockAdditionalArticles, blockCounters, blockConnections);
            this.Children.Add(block);
            // Reading the attribute's Value throws if a frame element lacks that attribute, ending
            // the load; only frames whose attribute equals the lookup value get connector
            // templates, a marker and a connecting path.
            if (frameRoot.Attribute(StringTable.sj(1641613623)).Value.ToString() == StringTable.sj(1641614848))//"snapid" "initial"
            {
              ApplyConnectorTemplates(block);
              // All coordinates parse with the invariant culture, so the file must use a dot as
              // decimal separator whatever the user's locale.
              snapX = double.Parse(frameRoot.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614568)).Value, CultureInfo.InvariantCulture);//"Snaps" "x"
              snapY = double.Parse(frameRoot.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614560)).Value, CultureInfo.InvariantCulture);//"Snaps" "y"

              var frameMax = double.Parse(frameRoot.Element(StringTable.sj(1641612003)).Value, CultureInfo.InvariantCulture);//"FrameMax"
              frameZoom = double.Parse(frameRoot.Element(StringTable.sj(1641614943)).Value, CultureInfo.InvariantCulture);//"FrameZoom"
              // The marker sits at the parsed maximum plus the snap x offset and at the parsed
              // zoom plus the snap y offset: maximum 200 with x 15 gives 215, zoom 40 with y 10
              // gives 50.
              var markerX = frameMax + snapX;
              frameZoom += snapY;
              marker = CreateMarker(markerX, frameZoom, block);
              Children.Add(marker);
              // The path joins the frame block to its marker and takes its Z index from the snap
              // element, parsed with the invariant culture.
              connectorPath = new ConnectorPath(block, marker);
              Panel.SetZIndex(connectorPath, int.Parse(frameRoot.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614360)).Value, CultureInfo.InvariantCulture));//"Snaps" "SetZindex"
              Children.Add(connectorPath);
            }
          }

          foreach (var symbol in from connectorRoot in root.Elements(StringTable.sj(1641614352)) //"IDrefConnector"
                                 from symbolElement in connectorRoot.Elements(StringTable.sj(1641614338))//"Connector"
                                 select symbolElement)
          {
            // This loop runs after symbols, groups and frames were added, so the ID lookups for
            // the start (FindPortControl) and the end (FindPortControlOnHousing) can see them.
            fromId = new Guid(symbol.Element(StringTable.sj(1641614387)).Value);//"FromItemID"
            Guid toId = new Guid(symbol.Element(StringTable.sj(1641614370)).Value);//"ToItemID"

            fromPortName = symbol.Element(StringTable.sj(1641614431)).Value;//"Fromid"
            toPortName = symbol.Element(StringTable.sj(1641614457)).Value;//"Toid"

            ContactRef fromContact = FindPortControl(fromId, fromPortName);
            toContact = FindPortControlOnHousing(toId, toPortName);

            connection = new ConnectionElement(fromContact, toContact, FindBlockById(fromId));
            // The Z index here is parsed with int.Parse in the current culture, unlike the frame
            // path above.
            Panel.SetZIndex(connection, int.Parse(symbol.Element(StringTable.sj(1641614914)).Value));//"SetZindex"
            Children.Add(connection);
          }

          foreach (var frameRef in from xl in root.Elements(StringTable.sj(1641614433))//"IDrefFrameRef"
                                   from snap1 in xl.Elements(StringTable.sj(1641615309))// "FrameRef"
                                   select snap1)
          {
            noteFilter = new DiagramCanvas.NoteFilter();
            // Each frame reference gets only the notes whose group ID matches its own ID, as
            // decided by NoteFilter.BelongsToGroup.
            noteFilter.GroupId = new Guid(frameRef.Element(StringTable.sj(1641614921)).Value);//"ID"

            frameNotes = notes.FindAll(new Predicate<CategoryRecord>(noteFilter.BelongsToGroup));


            label = DeserializeFunctionItem(frameRef, noteFilter.GroupId, 0, 0, frameNotes);
            // The border template is applied before the label becomes a child, while for groups
            // above the template runs after adding.
            ApplyBorderTemplate(label);

            Children.Add(label);

          }

          foreach (var symbol in from connectorRoot in root.Elements(StringTable.sj(1641614745)) //"IDrefConnectorPoint"
                                 from symbolElement in connectorRoot.Elements(StringTable.sj(1641614338))//"Connector"
                                 select symbolElement)
          {
            // Same ID and port-name scheme as the connectors above, but both ends resolve to
            // connector ports and the owning group is found by the start ID.
            symbolFromId = new Guid(symbol.Element(StringTable.sj(1641614387)).Value);//"FromItemID"
            Guid symbolToId = new Guid(symbol.Element(StringTable.sj(1641614370)).Value);//"ToItemID"

            symbolFromPortName = symbol.Element(StringTable.sj(1641614431)).Value;//"Fromid"
            symbolToPortName = symbol.Element(StringTable.sj(1641614457)).Value;//"Toid"

            ConnectorPort fromPort = FindConnectorPort(symbolFromId, symbolFromPortName);
            toPort = FindConnectorPortOnBlock(symbolToId, symbolToPortName);

            symbolLink = new ApparatusSymbol(fromPort, toPort, this.FindGroupById(symbolFromId));
            Panel.SetZIndex(symbolLink, int.Parse(symbol.Element(StringTable.sj(1641614914)).Value));//"SetZindex"
            Children.Add(symbolLink);

          }

          foreach (var text in from idreftext in root.Elements(StringTable.sj(1641614735)) //"IDrefText"
                               from textElement in idreftext.Elements(StringTable.sj(1641615288))//"Text"
                               select textElement)
          {
            Guid id = new Guid(text.Element(StringTable.sj(1641614921)).Value);//"ID"

            // Text elements become ColoredElement items with the route template applied before
            // they are added.
            coloredElement = DeserializeGroupItem(text, id, 0, 0);
            this.ApplyRouteTemplate(coloredElement);
            Children.Add(coloredElement);
          }

          foreach (var symbol in from connectorRoot in root.Elements(StringTable.sj(1641614781)) //"IDrefPoint2LineConnector"
                                 from symbolElement in connectorRoot.Elements(StringTable.sj(1641614338))//"Connector"
                                 select symbolElement)
          {
            // Line connectors are read last, so their ends can refer to connection points on any
            // element created above.
            Guid lineFromId = new Guid(symbol.Element(StringTable.sj(1641614387)).Value);//"FromItemID"
            Guid lineToId = new Guid(symbol.Element(StringTable.sj(1641614370)).Value);//"ToItemID"

            lineFromPortName = symbol.Element(StringTable.sj(1641614431)).Value;//"Fromid"
            lineToPortName = symbol.Element(StringTable.sj(1641614457)).Value;//"Toid"

            ConnectionPoint lineStart = this.FindConnectionPoint(lineFromId, lineFromPortName);
            lineEnd = this.FindConnectionPoint(lineToId, lineToPortName);

            line = new ColoredLine(lineStart, lineEnd);
            Panel.SetZIndex(line, int.Parse(symbol.Element(StringTable.sj(1641614914)).Value));//"SetZindex"
            // The color text goes through WPF's ColorConverter, which accepts named colors and hex
            // forms such as #FF0000; unknown text throws and ends the load. Width parses with the
            // invariant culture, the kind as a 32-bit integer.
            line.Farbe = (Color)ColorConverter.ConvertFromString(symbol.Element(StringTable.sj(1641615284)).Value.ToString());
            line.Breite = double.Parse(symbol.Element(StringTable.sj(1641614757)).Value, CultureInfo.InvariantCulture);
            line.ArtInt = Int32.Parse(symbol.Element(StringTable.sj(1641614802)).Value, CultureInfo.InvariantCulture);

            line.Text = symbol.Element(StringTable.sj(1641613156)).Value.ToString();


            Children.Add(line);

          }
        }
        catch (Exception exc)
        {
          // Only the stack trace and message are shown; nothing is rethrown and the method goes on
          // to the layout refresh below.
          Xceed.Wpf.Toolkit.MessageBox.Show(exc.StackTrace, exc.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        //Neues Set von RefernzIDs und SymbolIDs füllen nach dem laden.
        var currentReferenceIDsymbols = (System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<ConnectionElement>(Children)));
        // ToList takes snapshots, so the loops below walk fixed lists rather than the live
        // Children collection.
        var currentSymbolIDSsymbols = (System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<ApparatusSymbol>(Children)));

        foreach (ConnectionElement referenceSymbol in currentReferenceIDsymbols)
        {
          // Each connection gets its own layout pass once all children exist.
          referenceSymbol.UpdateLayout();
        }
        foreach (ApparatusSymbol apparatusSymbol in currentSymbolIDSsymbols)
        {
          // RefreshPath runs before UpdateLayout for each symbol. Keep that order when changing this loop.
          apparatusSymbol.RefreshPath();

          apparatusSymbol.UpdateLayout();
        }

        //Aktualisieren aller BMKs (im Nachhinein)
        UpdateMarkerVisibility();
        //Kontakte, Spulen, Blöcke Aktualisieren im Nachhinein (pages name / page number)

        UpdateCommandVisibility();



        // A final layout pass over the whole canvas after the visibility updates; the early return
        // for a null root skips all of this post-processing.
        UpdateLayout();
      }
    }

    /// <summary>
    /// Speichern des geladenen Dokuments als XML-Datei.
    /// </summary>
    public void SaveDiagram(string documentName)
    {
      // The binding registry is reset before writing, as in LoadDiagram and ResetDiagram.
      GetBindingRegistry().Reset();
      try
      {
        string savePath = string.Empty;

        // The path is rebuilt from the fields LoadDiagram set, so the file written is the one last
        // loaded.
        savePath = AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + guidText + StringTable.sj(1641615171) + fileName + StringTable.sj(1641615200);


        //Loeschen der Datenliste
        cables.Clear();
        // The shared lists are emptied before the children are serialised and before
        // DeleteProjectData and ExportProject run.
        dataPoints.Clear();
        ProductVariants.Clear();
        ProductRecords.Clear();
        CounterRecords.Clear();
        FileRules.Clear();
        notes.Clear();


        //Anfang des zu erstellenden Codes
        IEnumerable<RasterContainer> rasters = System.Linq.Enumerable.OfType<RasterContainer>(Children);
        // Each OfType sequence is lazy and is only walked when ConnectionsToXml consumes it below.
        IEnumerable<ImageItemControl> images = System.Linq.Enumerable.OfType<ImageItemControl>(Children);
        IEnumerable<BlockElement> blocks = System.Linq.Enumerable.OfType<BlockElement>(Children);
        IEnumerable<GraphicItem> graphics = System.Linq.Enumerable.OfType<GraphicItem>(Children);
        IEnumerable<LabelElement> labels = System.Linq.Enumerable.OfType<LabelElement>(Children);
        IEnumerable<ApparatusSymbol> symbols = System.Linq.Enumerable.OfType<ApparatusSymbol>(Children);
        IEnumerable<ConnectionElement> connections = System.Linq.Enumerable.OfType<ConnectionElement>(Children);
        IEnumerable<ColoredElement> coloredElements = System.Linq.Enumerable.OfType<ColoredElement>(Children);
        IEnumerable<ColoredLine> lines = System.Linq.Enumerable.OfType<ColoredLine>(Children);

        //Erstellen des XML Code 
        XElement rastersXml = this.ConnectionsToXml(rasters);
        XElement imagesXml = this.ConnectionsToXml(images);
        XElement coloredElementsXml = this.ConnectionsToXml(coloredElements);
        XElement labelsXml = this.ConnectionsToXml(labels);
        XElement blocksXml = this.ConnectionsToXml(blocks);
        XElement graphicsXml = this.ConnectionsToXml(graphics);
        XElement connectionsXml = this.ConnectionsToXml(connections);
        XElement linesXml = this.ConnectionsToXml(lines);
        XElement symbolsXml = this.ConnectionsToXml(symbols);

        // The root gets one child per element kind, added in this fixed order, which differs from
        // the order the parts were built in.
        XElement doc = new XElement(StringTable.sj(1641614799));//"ISPfileroot"
        doc.Add(rastersXml);

        doc.Add(imagesXml);
        doc.Add(blocksXml);
        doc.Add(labelsXml);
        doc.Add(coloredElementsXml);
        doc.Add(graphicsXml);
        doc.Add(connectionsXml);
        doc.Add(symbolsXml);
        doc.Add(linesXml);


        // Project data for this file is deleted, then exported, before the XML is written; if
        // either call throws, Save is skipped and the file on disk stays as it was.
        DeleteProjectData(fileName);
        ExportProject(fileName);

        doc.Save(savePath);
      }
      catch (Exception exc)
      {
        // Errors are shown the same way as in LoadDiagram and are not rethrown.
        Xceed.Wpf.Toolkit.MessageBox.Show(exc.StackTrace, exc.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    ///  Close a FrameOfProject by clearing its children.
    /// </summary>
    public void ResetDiagram()
    {
      // Removes every child and clears selection and bindings; the data lists and stored file
      // fields are not touched here.
      this.Children.Clear();
      GetModelManager().ClearSelection();
      GetBindingRegistry().Reset();
    }

    /// <summary>
    /// Konvertiert ein Canvas in einen MemoryStream der letztlich als Image Datei gespeichert wird.
    /// </summary>
    /// <param name="dpi">Angabe in DPI</param>
    /// <returns>MemoryStream</returns>
    public MemoryStream RenderPng(double dpi)
    {
      BitmapEncoder encoder = null;
      // The scale maps WPF's 96 units per inch to the requested dpi: 300 dpi gives 300 / 96 =
      // 3.125.
      double scale = dpi / 96d;
      MemoryStream stream = new MemoryStream();
      encoder = new PngBitmapEncoder();
      if (encoder == null)
      {
        return null;
      }
      // The two checks are independent and compare against different lookups; when layoutKind
      // matches neither, no frame is encoded and the stream comes back empty.
      if (layoutKind == StringTable.sj(1641614842))//"Landscape"
      {
        // At 300 dpi this bitmap is (int)3287.5 = 3287 by (int)2325 = 2325 pixels, with 300 dpi
        // stored as its resolution.
        RenderTargetBitmap landscapeBitmap = new RenderTargetBitmap((int)(scale * 1052d), (int)(scale * 744d), scale * 96d, scale * 96d, PixelFormats.Pbgra32);

        // Render draws the canvas as currently laid out, starting at its own origin, so content
        // beyond the bitmap size is cut off.
        landscapeBitmap.Render(this);
        encoder.Frames.Add(BitmapFrame.Create(landscapeBitmap));
        encoder.Save(stream);
      }
      if (layoutKind == StringTable.sj(1641614477))//"Normal"
      {
        // At 300 dpi this bitmap is 4650 by 3287 pixels.
        RenderTargetBitmap normalBitmap = new RenderTargetBitmap((int)(scale * 1488d), (int)(scale * 1052d), scale * 96d, scale * 96d, PixelFormats.Pbgra32);

        normalBitmap.Render(this);
        encoder.Frames.Add(BitmapFrame.Create(normalBitmap));
        encoder.Save(stream);
      }


      // After Save the stream's Position is at its end; ToArray still returns every byte, but a
      // reader must set Position to 0 first.
      return stream;
    }

    //###########################  Datenexport für Excel

    public List<ExportGroup> BuildExportGroups()
    {
      //Datenfelder ganzes Zeug
      var groups = new List<ExportGroup>();

      // One ExportGroup is built per LabelElement, in Children order; with no labels on the canvas
      // an empty list is returned.
      foreach (var labelElement in System.Linq.Enumerable.OfType<LabelElement>(Children))
      {

        // The closure carries the label so that StartsAtGroup can test each symbol against it.
        var functionGroup = new DiagramCanvas.FunctionGroupClosure();
        functionGroup.Group = labelElement;
        var group = new ExportGroup();
        group.SetDatenpunkte(new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>());
        group.SetBetriebsmittel(new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>());
        // The group copies the label's order, function group, description and text; both row lists
        // start empty and are filled below.
        group.SetReihenfolge(functionGroup.Group.Reihenfolge.ToString());
        group.SetFunktionsgruppe(functionGroup.Group.Funktionsgruppe);
        group.Beschreibung = functionGroup.Group.Beschreibung;//beispiel frame name "frame1"
        group.SetText(functionGroup.Group.Text);

        // For each symbol accepted by StartsAtGroup, every block that the symbol's IsSinkBlock
        // accepts becomes an equipment row, so a block reached through two symbols is exported
        // twice.
        foreach (ApparatusSymbol symbol in Enumerable.Where(Enumerable.OfType<ApparatusSymbol>(Children), new Func<ApparatusSymbol, bool>(functionGroup.StartsAtGroup)))
        {
          var equipment = new DiagramCanvas.EquipmentClosure();
          equipment.Symbol = symbol;

          foreach (BlockElement block in Enumerable.Where(Enumerable.OfType<BlockElement>(Children), new Func<BlockElement, bool>(equipment.IsSinkBlock)))
          {

            DiagramDesigner.Klassen.ExcelExport_Betriebsmittel equipmentRow = new DiagramDesigner.Klassen.ExcelExport_Betriebsmittel();
            equipmentRow.Vorzeichen = block.BmkVorzeichen;
            equipmentRow.Zähler = block.BmkZähler;
            equipmentRow.TechnischeAngabe = block.TechnischeAngabe;
            equipmentRow.Funktionstext = block.Funktionstext;
            equipmentRow.Graviertext = block.Graviertext;
            equipmentRow.Montageort = block.Montageort;
            DiagramDesigner.Klassen.ExcelExport_Betriebsmittel equipmentEntry = equipmentRow;
            Guid id = block.ID;
            equipmentEntry.BetriebsmittelID = id.ToString();
            equipmentRow.SeitenID = block.ExportID;
            // Plant fields stay empty; Gewerk starts empty and is overwritten after the data-point
            // loop.
            equipmentRow.Anlage = string.Empty;
            equipmentRow.AnlageBeschreibung = string.Empty;
            equipmentRow.Gewerk = string.Empty;
            equipmentRow.L_Anlage = block.L_Anlage;
            equipmentRow.L_Anlagenbeschreibung = block.L_Anlagenbeschreibung;
            group.GetBetriebsmittel().Add(equipmentRow);


            // Each data point of the block yields one row that carries the block's designation
            // fields next to its own.
            foreach (DataPoint dataPoint in block.Datenpunkte)
            {
              var dataPointRow = new DiagramDesigner.Klassen.ExcelExport_Datenpunkt();

              //XEndings
              dataPointRow.DatenpunktID = dataPoint.GetID();
              dataPointRow.RelationID = dataPoint.GetZugehoerigeId();
              //Anlage
              dataPointRow.Anlage = string.Empty;
              dataPointRow.AnlageBeschreibung = string.Empty;
              //Betriebsmittel
              dataPointRow.Betriebsmittel_Vorzeichen = block.BmkVorzeichen;
              dataPointRow.Betriebsmittel_Zähler = block.BmkZähler;
              dataPointRow.Betriebsmittel_TechnischeAngabe = block.TechnischeAngabe;
              dataPointRow.Betriebsmittel_Funktionstext = block.Funktionstext;
              dataPointRow.Betriebsmittel_Graviertext = block.Graviertext;
              dataPointRow.Betriebsmittel_Montageort = block.Montageort;
              //Alle anderen Daten aus Endings
              dataPointRow.Art = dataPoint.Art;
              dataPointRow.Kommunikation = dataPoint.Kommunikation;
              dataPointRow.Funktion = dataPoint.Funktion;
              dataPointRow.FunktionKurz = dataPoint.FunktionKurz;
              dataPointRow.Vorzeichen = dataPoint.Vorzeichen;
              dataPointRow.Zähler = dataPoint.Zähler;
              dataPointRow.Typ = dataPoint.Typ;
              dataPointRow.Sonstiges = dataPoint.Sonstiges;
              dataPointRow.Bemerkung = dataPoint.Bemerkung;
              // Signal and RelationID both take GetZugehoerigeId(), so the two columns always hold the same
              // value.
              dataPointRow.Signal = dataPoint.GetZugehoerigeId();
              //FunktionenListe
              dataPointRow.Funktion_Funktionsliste = dataPoint.Funktion_Funktionsliste;

              // Zusatzfeld is computed from the environment designations, the block fields and the
              // row's own values; the row's current Zusatzfeld is passed as the last argument
              // before being replaced.
              dataPointRow.Zusatzfeld = bmkFormatter.RenderTokensFullDefaulted(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk(), block.BmkVorzeichen, block.BmkZähler, block.Funktionstext, block.TechnischeAngabe, block.Graviertext, block.Montageort, block.L_Anlage, dataPointRow.Vorzeichen, dataPointRow.Zähler, dataPointRow.Kommunikation, dataPointRow.Art, dataPointRow.Typ, dataPointRow.Funktion, dataPointRow.FunktionKurz, dataPointRow.Signal,
                           dataPointRow.Bemerkung, dataPointRow.Sonstiges, dataPointRow.Funktion_Funktionsliste, dataPointRow.Zusatzfeld);


              group.GetDatenpunkte().Add(dataPointRow);

            }
            // Gewerk is filled only after all of the block's data points were added, from the
            // block fields without any data-point values.
            equipmentRow.Gewerk = bmkFormatter.RenderTokensDefaulted(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk(), block.BmkVorzeichen, block.BmkZähler, block.Funktionstext, block.TechnischeAngabe, block.Graviertext, block.Montageort, block.L_Anlage);
          }
        }

        // For a label whose function group equals this lookup, every BlockElement on the page is
        // appended as well, including blocks already added through symbols above.
        if (functionGroup.Group.Funktionsgruppe == StringTable.sj(1641613312))//"AuslassbareVerweisstelle"
        {
          //Alle BMKs auf der Seite exportieren

          foreach
            (BlockElement pageBlock in Enumerable.OfType<BlockElement>(Children)
          )
          {
            // Builds the same equipment row as the symbol path, this time from each block on the
            // page.
            DiagramDesigner.Klassen.ExcelExport_Betriebsmittel pageEquipmentRow = new DiagramDesigner.Klassen.ExcelExport_Betriebsmittel();
            pageEquipmentRow.Vorzeichen = pageBlock.BmkVorzeichen;
            pageEquipmentRow.Zähler = pageBlock.BmkZähler;
            pageEquipmentRow.TechnischeAngabe = pageBlock.TechnischeAngabe;
            pageEquipmentRow.Funktionstext = pageBlock.Funktionstext;
            pageEquipmentRow.Graviertext = pageBlock.Graviertext;
            pageEquipmentRow.Montageort = pageBlock.Montageort;
            DiagramDesigner.Klassen.ExcelExport_Betriebsmittel pageEquipmentEntry = pageEquipmentRow;
            Guid id = pageBlock.ID;
            pageEquipmentEntry.BetriebsmittelID = id.ToString();
            pageEquipmentRow.SeitenID = pageBlock.ExportID;
            pageEquipmentRow.Anlage = string.Empty;
            pageEquipmentRow.AnlageBeschreibung = string.Empty;
            pageEquipmentRow.Gewerk = string.Empty;
            pageEquipmentRow.L_Anlage = pageBlock.L_Anlage;
            pageEquipmentRow.L_Anlagenbeschreibung = pageBlock.L_Anlagenbeschreibung;
            group.GetBetriebsmittel().Add(pageEquipmentRow);


            foreach (DataPoint pageDataPoint in pageBlock.Datenpunkte)
            {
              var pageDataPointRow = new DiagramDesigner.Klassen.ExcelExport_Datenpunkt();

              //XEndings
              pageDataPointRow.DatenpunktID = pageDataPoint.GetID();
              // Data-point rows repeat the symbol path's mapping for the page block.
              pageDataPointRow.RelationID = pageDataPoint.GetZugehoerigeId();
              //Anlage
              pageDataPointRow.Anlage = string.Empty;
              pageDataPointRow.AnlageBeschreibung = string.Empty;
              //Betriebsmittel
              pageDataPointRow.Betriebsmittel_Vorzeichen = pageBlock.BmkVorzeichen;
              pageDataPointRow.Betriebsmittel_Zähler = pageBlock.BmkZähler;
              pageDataPointRow.Betriebsmittel_TechnischeAngabe = pageBlock.TechnischeAngabe;
              pageDataPointRow.Betriebsmittel_Funktionstext = pageBlock.Funktionstext;
              pageDataPointRow.Betriebsmittel_Graviertext = pageBlock.Graviertext;
              pageDataPointRow.Betriebsmittel_Montageort = pageBlock.Montageort;
              //Alle anderen Daten aus Endings
              pageDataPointRow.Art = pageDataPoint.Art;
              pageDataPointRow.Kommunikation = pageDataPoint.Kommunikation;
              pageDataPointRow.Funktion = pageDataPoint.Funktion;
              pageDataPointRow.FunktionKurz = pageDataPoint.FunktionKurz;
              pageDataPointRow.Vorzeichen = pageDataPoint.Vorzeichen;
              pageDataPointRow.Zähler = pageDataPoint.Zähler;
              pageDataPointRow.Typ = pageDataPoint.Typ;
              pageDataPointRow.Sonstiges = pageDataPoint.Sonstiges;
              pageDataPointRow.Bemerkung = pageDataPoint.Bemerkung;
              // As in the symbol path, Signal holds the same value as RelationID.
              pageDataPointRow.Signal = pageDataPoint.GetZugehoerigeId();
              //FunktionenListe
              pageDataPointRow.Funktion_Funktionsliste = pageDataPoint.Funktion_Funktionsliste;


              pageDataPointRow.Zusatzfeld = bmkFormatter.RenderTokensFullDefaulted(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk(), pageBlock.BmkVorzeichen, pageBlock.BmkZähler, pageBlock.Funktionstext, pageBlock.TechnischeAngabe, pageBlock.Graviertext, pageBlock.Montageort, pageBlock.L_Anlage, pageDataPointRow.Vorzeichen, pageDataPointRow.Zähler, pageDataPointRow.Kommunikation, pageDataPointRow.Art, pageDataPointRow.Typ, pageDataPointRow.Funktion, pageDataPointRow.FunktionKurz, pageDataPointRow.Signal,
                           pageDataPointRow.Bemerkung, pageDataPointRow.Sonstiges, pageDataPointRow.Funktion_Funktionsliste, pageDataPointRow.Zusatzfeld);


              group.GetDatenpunkte().Add(pageDataPointRow);

            }
            // Gewerk is again filled last, after this block's data points.
            pageEquipmentRow.Gewerk = bmkFormatter.RenderTokensDefaulted(AppEnvironment2.Instance().GetVorBmk(), AppEnvironment2.Instance().GetBmk(), AppEnvironment2.Instance().GetAnlageBmk(), AppEnvironment2.Instance().GetAnlageGewerk(), pageBlock.BmkVorzeichen, pageBlock.BmkZähler, pageBlock.Funktionstext, pageBlock.TechnischeAngabe, pageBlock.Graviertext, pageBlock.Montageort, pageBlock.L_Anlage);
          }
        }

        // The group is added even when both of its row lists stayed empty.
        groups.Add(group);

      }

      return groups;
    }


  }
}
