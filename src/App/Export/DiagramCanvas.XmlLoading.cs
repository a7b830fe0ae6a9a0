/*
 * Rebuilds a diagram on the canvas from an XML string, reading it in fixed passes: function blocks
 * with optional markers and connector paths, external mediators, internal connections, event
 * controls and finally external connections. Elements are added to the canvas before any
 * connection that names them by Guid and port id, so the connection lookups can find their
 * endpoints. The model manager's selection is cleared first and refilled at the end with every
 * marker and with each block, mediator and control whose ParentID is Guid.Empty. Any required XML
 * element or attribute that is absent makes `.Value` throw, which aborts the load and leaves the
 * children added so far on the canvas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Windows.Documents;
using System.Xml.Linq;

namespace App.Export
{
    /// <summary>
    /// Canvas-Klasse tragen alle von mir relevanten Daten das mit dem Zeichnen und erstellen von Modellen zu tuen hat.
    /// Kümmert sich also um die gesamte Funktion und Interaktivität der Modellieroberfläche.
    /// </summary>
    public sealed partial class DiagramCanvas : Canvas
    {
        /// <summary>
        /// Laden des Modells, hierbei wird der gesamte XMLInhalt in unsere Objekte umgewandelt
        /// </summary>
        public void LoadDiagram(string inhalt)
        {
            
            //Übergebenen String in XElement umwandeln
            System.Xml.Linq.XElement xmlInhalt = System.Xml.Linq.XElement.Parse(inhalt);
                        
            //Inhalt vorhanden?
            if (xmlInhalt == null) { return;}

            //Simulator zurücksetzen
            GetModelManager().ClearSelection();

            //Auszulesende Elemente in diesen Listen auslesen            
            List<ColoredElement> iInvieobj_ext_vermittler = new List<ColoredElement>();            
            // Created elements are collected per kind in these lists so the selection pass at the
            // end can filter them by ParentID.
            List<BlockElement> iInvieobj_funktionen = new List<BlockElement>();
            List<LabelElement> iInvieobj_event_steuerung = new List<LabelElement>();
            // Holds only the markers created for blocks; unlike the other lists, every entry is
            // selected without a ParentID check.
            List<CanvasChild> iInvieobj_event = new List<CanvasChild>();

            //Variablen um evtl. nicht zulässige Elemente hinter der gedachten Stelle zu verschieben
            double dX;
            // Both offsets are parsed from the same table entry, so they are equal. Each loader
            // receives them, and they are added to every marker position.
            double dY;

            //X Stelle
            dX = Double.Parse(StringTable.sj(1641621701));
            //Y Stelle
            dY = Double.Parse(StringTable.sj(1641621701));

            //Funktionen auslesen
            foreach (System.Xml.Linq.XElement xFunktion in xmlInhalt.Elements(StringTable.sj(1641614540)).Elements(StringTable.sj(1641614532)))
            {
                //Guid auslesen
                Guid Guid = new Guid(xFunktion.Element(StringTable.sj(1641614921)).Value);

                // The block is built from its XML node, its Guid, the shared offsets and the
                // canvas's node and link style names.
                BlockElement iOFunktion = LoadElement(xFunktion, Guid, dX, dY, NodeStyleName, LinkStyleName);
                // The block is placed on the canvas before its marker and path, because both of
                // those are constructed with a reference to it.
                this.Children.Add(iOFunktion);

                //Markierung vorhanden?
                if (xFunktion.Attribute(StringTable.sj(1641613623)).Value.ToString() == StringTable.sj(1641614848))
                {
                    //Versatz der Markierung auslesen
                    double dXMarker = double.Parse(xFunktion.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                    // The marker offsets are relative to the block's stored position and are
                    // parsed with InvariantCulture, so "12.5" reads the same on any locale.
                    double dYMarker = double.Parse(xFunktion.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                    //Position der Funktion auslesen
                    double dXPos = double.Parse(xFunktion.Element(StringTable.sj(1641612003)).Value, System.Globalization.CultureInfo.InvariantCulture);
                    // The block position is read again from the XML rather than from the created
                    // block. Example: block X 100 and marker offset 20 give a marker X of 120 plus
                    // dX.
                    double dYPos = double.Parse(xFunktion.Element(StringTable.sj(1641614943)).Value, System.Globalization.CultureInfo.InvariantCulture);

                    //Markierung erzeugen
                    CanvasChild iOMarker = CreateMarker(dXPos + dXMarker + dX, dYPos + dYMarker + dY, iOFunktion);
                    this.Children.Add(iOMarker);
                    // The marker is remembered so it is added to the selection at the end.
                    iInvieobj_event.Add(iOMarker);

                    //Verbindung zur Markierung erzeugen
                    ConnectorPath iOPfad = new ConnectorPath(iOFunktion, iOMarker);
                    // The path's Z-index comes from an attribute of the same child element that
                    // holds the marker offsets.
                    System.Windows.Controls.Panel.SetZIndex(iOPfad, int.Parse(xFunktion.Element(StringTable.sj(1641614589)).Attribute(StringTable.sj(1641614360)).Value, System.Globalization.CultureInfo.InvariantCulture));
                    this.Children.Add(iOPfad);
                }

                // Templates are applied only after the block and any marker path are on the
                // canvas.
                ApplyConnectorTemplates(iOFunktion);
                iInvieobj_funktionen.Add(iOFunktion);
            }//end for                   
            // Runs once, after all blocks and markers exist, rather than once per block.
            UpdateMarkerVisibility();


            //Externe_Vermittler auslesen
            foreach (System.Xml.Linq.XElement xVermittler in xmlInhalt.Elements(StringTable.sj(1641614735)).Elements(StringTable.sj(1641615288)))
            {
                //Guid auslesen
                Guid Guid = new Guid(xVermittler.Element(StringTable.sj(1641614921)).Value);

                // Mediators get the same Guid and offset handling as blocks but have no marker.
                ColoredElement iOVermittler = DeserializeGroupItem(xVermittler, Guid, dX, dY);
                this.Children.Add(iOVermittler);
                // The route template is applied after the element is attached to the canvas.
                ApplyRouteTemplate(iOVermittler);
                iInvieobj_ext_vermittler.Add(iOVermittler);
            }//end for
                    
            //Interne Verbindungen auslesen
            foreach (System.Xml.Linq.XElement xVerbindungIntern in xmlInhalt.Elements(StringTable.sj(1641614781)).Elements(StringTable.sj(1641614338)))
            {
                //Guid Variablen deklarieren
                Guid oVon;
                Guid oNach;

                //Guid Werte sichern
                oVon = new Guid(xVerbindungIntern.Element(StringTable.sj(1641614387)).Value);
                // The source and target Guids come from two separate child elements of the
                // connection node.
                oNach = new Guid(xVerbindungIntern.Element(StringTable.sj(1641614370)).Value);

                string iOStringPort_Id_To = xVerbindungIntern.Element(StringTable.sj(1641614431)).Value;
                // The port id read into the "To" variable is looked up together with the source
                // Guid, and the "From" id together with the target Guid.
                string iOStringPort_Id_From   = xVerbindungIntern.Element(StringTable.sj(1641614457)).Value;

                //Elemente auslesen
                ConnectionPoint iOaVon = FindConnectionPoint(oVon, iOStringPort_Id_To);
                ConnectionPoint iOaNach = FindConnectionPoint(oNach, iOStringPort_Id_From);

                // The line is created from both points first; its color, width, kind and text are
                // set afterwards.
                ColoredLine iOaVerbindung = new ColoredLine(iOaVon, iOaNach);
                //Ausgelesene Werte angeben      



                //Farbe auslesen
                iOaVerbindung.Farbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(xVerbindungIntern.Element(StringTable.sj(1641615284)).Value.ToString());
                //Breite auslesen
                iOaVerbindung.Breite = double.Parse( xVerbindungIntern.Element(StringTable.sj(1641614757)).Value, System.Globalization.CultureInfo.InvariantCulture);
                //Art auslesen
                iOaVerbindung.ArtInt = int.Parse( xVerbindungIntern.Element(StringTable.sj(1641614802)).Value, System.Globalization.CultureInfo.InvariantCulture);
                //Text Auslesen
                iOaVerbindung.Text = xVerbindungIntern.Element(StringTable.sj(1641613156)).Value.ToString();

                //Ebene angeben
                System.Windows.Controls.Panel.SetZIndex(iOaVerbindung, int.Parse(xVerbindungIntern.Element(StringTable.sj(1641614914)).Value));
                //An das Canvas anhängen
                this.Children.Add(iOaVerbindung);
            }//end for                  

            //Ereignissteuerungen auslesen
            foreach (System.Xml.Linq.XElement xSteuerung in xmlInhalt.Elements(StringTable.sj(1641614433)).Elements(StringTable.sj(1641615309)))
            {
                //Guid auslesen
                Guid Guid = new Guid(xSteuerung.Element(StringTable.sj(1641614921)).Value);

                // Event controls are read after the internal connections and before the external
                // ones, with the same Guid and offset handling as blocks.
                LabelElement iOSteuerung = ReadItem(xSteuerung, Guid, dX, dY);
                this.Children.Add(iOSteuerung);
                // The border template is applied once the control is on the canvas.
                ApplyBorderTemplate(iOSteuerung);
                iInvieobj_event_steuerung.Add(iOSteuerung);
                 
            }//end for      

            //Verbindungen auslesen
            foreach (System.Xml.Linq.XElement xVerbindungExtern in xmlInhalt.Elements(StringTable.sj(1641614745)).Elements(StringTable.sj(1641614338)))
            {
                //Guid Variablen deklarieren
                Guid oVon;
                Guid oNach;
                string iOStringPort_Id_To;
                string iOStringPort_Id_From;

                //Guid Werte sichern
                oVon = new Guid(xVerbindungExtern.Element(StringTable.sj(1641614387)).Value);
                oNach = new Guid(xVerbindungExtern.Element(StringTable.sj(1641614370)).Value);
                iOStringPort_Id_To = xVerbindungExtern.Element(StringTable.sj(1641614431)).Value;
                iOStringPort_Id_From = xVerbindungExtern.Element(StringTable.sj(1641614457)).Value;
                

                //Elemente auslesen
                ConnectorPort iOaVon = FindConnectorPort(oVon, iOStringPort_Id_To);
                // The source port comes from FindConnectorPort and the target port from
                // FindConnectorPortOnBlock, so the two Guids are resolved by different lookups.
                ConnectorPort iOaNach = FindConnectorPortOnBlock(oNach, iOStringPort_Id_From);

                // The symbol also receives the element FindGroupById returns for the source Guid,
                // which is why mediators must already be loaded at this point.
                ApparatusSymbol iOaVerbindung = new ApparatusSymbol(iOaVon, iOaNach, FindGroupById(oVon));

                //Ebene angeben
                System.Windows.Controls.Panel.SetZIndex(iOaVerbindung, int.Parse(xVerbindungExtern.Element(StringTable.sj(1641614914)).Value));                
                //An das Canvas anhängen
                this.Children.Add(iOaVerbindung);

            }//end for      
            
            // Called after every connection has been added, so it sees the complete diagram.
            UpdateCommandVisibility();

            // Markers enter the selection unconditionally, before any other kind.
            foreach (CanvasChild iO1 in iInvieobj_event)
            {
                GetModelManager().AddToSelection(iO1);
            }

            foreach (BlockElement iO2 in iInvieobj_funktionen)
            {
                // Only elements without a parent, meaning ParentID is Guid.Empty, are selected;
                // nested ones are skipped.
                if (iO2.ParentID == Guid.Empty)
                {
                    GetModelManager().AddToSelection(iO2);
                }
            }

            foreach (ColoredElement iO3 in iInvieobj_ext_vermittler)
            {
                // The same top-level filter applies to mediators.
                if (iO3.ParentID == Guid.Empty)
                {
                    GetModelManager().AddToSelection(iO3);
                }
            }

            foreach (LabelElement iO4 in iInvieobj_event_steuerung)
            {
                // The same top-level filter applies to event controls.
                if (iO4.ParentID == Guid.Empty)
                {
                    GetModelManager().AddToSelection(iO4);
                }
            }
            // Forces WPF to run measure and arrange synchronously, so every added child has its
            // final layout before the method returns.
            this.UpdateLayout();
            GC.Collect();

        }//end void
    }//end class
}
