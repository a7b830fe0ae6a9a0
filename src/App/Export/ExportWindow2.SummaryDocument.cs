/*
 * Builds one combined RTF document from the tree item selected in the export window and shows it
 * in a modal viewer. It first collects equipment and data points for the SCHEMA roots. Then each
 * sheet of every SYMBOL, DECKBLATT and SCHEMA root is loaded onto the shared Canvas and rendered
 * to PNG, and its export groups are collected. Groups are merged by Funktionsgruppe and their
 * template text gets its @-placeholders filled with project fields, hex image data and RTF tables
 * from SortItems, BuildSummaryDocument and EscapeRtf. The filled groups are pasted one after
 * another into a RichTextBox through the clipboard and saved back out as RTF. Canvas, the
 * AppSession singleton, SearchText and the mouse cursor are shared with the rest of the window,
 * and the handler resets them at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using DiagramDesigner.Klassen;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {

        /// <summary>
        /// Runs the whole export synchronously on the UI thread. The dispatcher calls inside it let
        /// queued work run at Background priority, so the UI has a chance to catch up between steps
        /// while the handler keeps control.
        /// </summary>
        private void OnGenerateClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // If nothing is selected, or the selection is not a DocumentTreeItem, objekt is
                // null and objekt.Items throws at the latest, which the catch below reports.
                DocumentTreeItem objekt = ItemTree.SelectedItem as DocumentTreeItem;

                GenerateDocuments(objekt);
                GC.Collect();
                // Invoking an empty action at Background priority returns only after all queued
                // work of higher priority, such as layout and rendering, has run.
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                // The wait cursor stays until it is cleared after the viewer is prepared, or at
                // the end of the handler after an error.
                Mouse.OverrideCursor = Cursors.Wait;

                #region Excel-Daten

                // Only SCHEMA roots contribute equipment. The roots are handled in tree order, and
                // each root's block is sorted on its own before it is appended.
                List<ExcelExport_Betriebsmittel> Betriebsmittel_Gesamt = new List<ExcelExport_Betriebsmittel>();

                foreach (DocumentTreeItem Wurzel in objekt.Items)
                {
                    if (Wurzel.FunktionItem == "SCHEMA")
                    {
                        List<ExcelExport_Betriebsmittel> Betriebsmittel_Anlage = new List<ExcelExport_Betriebsmittel>();

                        foreach (DocumentTreeItem Eintrag in Wurzel.Items)
                        {
                            // Equipment is matched on the Kurzbezeichnung of each entry's
                            // AnlagenItem. Two entries with the same Kurzbezeichnung add the same
                            // equipment twice.
                            Betriebsmittel_Anlage.AddRange(equipmentItems.FindAll(a => a.Anlage == Eintrag.AnlagenItem.Kurzbezeichnung));
                        }

                        // Assigning properties on the foreach variable compiles only for reference
                        // types, so these are the objects held in equipmentItems, and they keep
                        // the root's values afterwards.
                        foreach (ExcelExport_Betriebsmittel BM in Betriebsmittel_Anlage)
                        {
                            BM.Anlage = Wurzel.BmkItem;
                            BM.AnlageBeschreibung = Wurzel.BeschreibungItem;
                            // Gewerk must be overwritten before the data point loop below, because
                            // that loop matches data points on this Gewerk.
                            BM.Gewerk = Wurzel.AnlageGewerk;
                        }

                        // SortItemsMultiKey orders the equipment within this root only. Across
                        // roots, the tree order is kept.
                        Betriebsmittel_Anlage = SortItemsMultiKey(Betriebsmittel_Anlage);
                        Betriebsmittel_Gesamt.AddRange(Betriebsmittel_Anlage);
                    }
                }

                List<ExcelExport_Datenpunkt> Datenpunkt_Gesamt = new List<ExcelExport_Datenpunkt>();

                foreach (ExcelExport_Betriebsmittel Betriebsmittel in Betriebsmittel_Gesamt)
                {
                    List<ExcelExport_Datenpunkt> Datenpunkt_Betriebsmittel = new List<ExcelExport_Datenpunkt>();
                    // A data point belongs to the equipment when both its
                    // Betriebsmittelkennzeichen and its Gewerk match. The Gewerk was just taken
                    // from the root.
                    Datenpunkt_Betriebsmittel.AddRange(dataPoints2.FindAll(a => a.Betriebsmittelkennzeichen == Betriebsmittel.Betriebsmittelkennzeichen && a.Gewerk == Betriebsmittel.Gewerk));
                    foreach (ExcelExport_Datenpunkt DP in Datenpunkt_Betriebsmittel)
                    {
                        // The resolver gets both Anlage and L_Anlage and its result replaces the
                        // data point's Anlage. The next line does the same for the description and
                        // also passes in both descriptions.
                        DP.Anlage = anlageResolver.SelectValue(Betriebsmittel.Anlage, Betriebsmittel.L_Anlage);
                        DP.AnlageBeschreibung = anlageResolver.SelectAlternate(Betriebsmittel.Anlage, Betriebsmittel.L_Anlage, Betriebsmittel.AnlageBeschreibung, Betriebsmittel.L_Anlagenbeschreibung);
                        DP.Gewerk = Betriebsmittel.Gewerk;
                        DP.Betriebsmittel_Vorzeichen = Betriebsmittel.Vorzeichen;
                        DP.Betriebsmittel_Zähler = Betriebsmittel.Zähler;
                        DP.Betriebsmittel_Funktionstext = Betriebsmittel.Funktionstext;
                        DP.Betriebsmittel_Graviertext = Betriebsmittel.Graviertext;
                        DP.Betriebsmittel_Montageort = Betriebsmittel.Montageort;
                        DP.Betriebsmittel_TechnischeAngabe = Betriebsmittel.TechnischeAngabe;
                    }
                    // Data points are sorted per piece of equipment, so the overall list keeps the
                    // equipment order and is ordered within each block.
                    Datenpunkt_Betriebsmittel = SortDatapoints(Datenpunkt_Betriebsmittel);
                    Datenpunkt_Gesamt.AddRange(Datenpunkt_Betriebsmittel);
                }

                #endregion

                #region PDF

                // The canvas and search text are cleared once before the first sheet is loaded.
                Canvas.ResetDiagram();
                SearchText = string.Empty;

                #region Blätter

                // Dokument stays empty until the combined document is saved into it near the end.
                string Dokument = string.Empty;
                // Streamer is reassigned for each sheet. The initial empty stream is only a
                // starting value.
                MemoryStream Streamer = new MemoryStream();
                // Filled groups from every root are collected here in tree order. Their order is
                // the page order of the output.
                List<ExportGroup> Rahmenliste_Filtered_Gesamt = new List<ExportGroup>();

                foreach (DocumentTreeItem Wurzel in objekt.Items)
                {
                    // The SYMBOL, DECKBLATT and SCHEMA blocks run the same pipeline. Only the
                    // SCHEMA block also clears SearchText after each load.
                    if (Wurzel.FunktionItem == "SYMBOL")
                    {
                        List<ExportGroup> Rahmenliste = new List<ExportGroup>();
                        List<MemoryStream> MS_Bilder = new List<MemoryStream>();

                        #region Blatt, Platzhalter

                        foreach (DocumentTreeItem Blatt in Wurzel.Items)
                        {
                            // The four session values depend only on objekt and this root, so
                            // every sheet of the root writes the same values. The
                            // @LONGBESCHREIBUNG replacement reads them back later.
                            AppSession.Instance().SetVorBmk(objekt.VorBmkItem);
                            AppSession.Instance().SetBmk(objekt.BmkItem);
                            AppSession.Instance().SetAnlageGewerk(Wurzel.AnlageGewerk);
                            AppSession.Instance().SetAnlageBmk(Wurzel.BmkItem);
                            Canvas.ResetDiagram();
                            // The sheet is identified by its GuidItem as a string, and the sheet,
                            // its root and the selected item are passed along with it.
                            Canvas.LoadDiagram(Blatt.GuidItem.ToString(), Blatt, Wurzel, objekt);
                            // This lets the freshly loaded diagram be laid out before it is
                            // rendered, so the PNG shows the loaded sheet.
                            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                            // The PNG streams are kept in sheet order. All of them end up in the
                            // @BILD replacement of every group of this root.
                            Streamer = Canvas.RenderPng(300);
                            MS_Bilder.Add(Streamer);
                            // Every group the canvas builds for this sheet is appended, duplicates
                            // included. Merging happens after all sheets are done.
                            Rahmenliste.AddRange(Canvas.BuildExportGroups());
                        }

                        #endregion

                        // This ends up with one group per distinct Funktionsgruppe, in first-seen
                        // order.
                        List<ExportGroup> Rahmenliste_Filtered = new List<ExportGroup>();
                        foreach (ExportGroup Rahmen in Rahmenliste)
                        {
                            // Groups are merged by their Funktionsgruppe key. The first group with a key stays
                            // in the list and keeps its position. Later groups with the same key
                            // only append their GetBetriebsmittel and GetDatenpunkte entries to it, so their own text is
                            // dropped.
                            if (Rahmenliste_Filtered.Any(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe))
                            {
                                // FirstOrDefault cannot return null here, because Any just found a
                                // group with the same key.
                                if (Rahmen.GetBetriebsmittel() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetBetriebsmittel().AddRange(Rahmen.GetBetriebsmittel());
                                if (Rahmen.GetDatenpunkte() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetDatenpunkte().AddRange(Rahmen.GetDatenpunkte());
                            }
                            else
                            {
                                Rahmenliste_Filtered.Add(Rahmen);
                            }
                        }

                        // The merged groups are reordered by the SortItems overload for export
                        // groups before their text is filled.
                        Rahmenliste_Filtered = SortItems(Rahmenliste_Filtered);

                        string Elemente = string.Empty;

                        // With no sheets, Elemente stays empty and @BILD is replaced by nothing.
                        for (int i = 0; i < MS_Bilder.Count(); i++)
                        {
                            // BitConverter writes each byte as two hex digits joined by hyphens,
                            // and removing the hyphens leaves plain hex. For example, bytes 1A and
                            // 2B give 1A-2B and then 1A2B. Each image is wrapped in line breaks,
                            // and all images of the root are concatenated.
                            Elemente += System.Environment.NewLine + BitConverter.ToString(MS_Bilder[i].ToArray()).Replace("-", string.Empty) + System.Environment.NewLine;
                        }

                        #region Strings ersetzen / ergänzen (Infos aus Binary-Datenbank mit Platzhaltern in PDF vorlage ersetzen)

                        // Each replacement reads the current text through GetText() and writes the
                        // result back, so every step sees the output of the ones before it. A
                        // placeholder missing from the template is left as it is.
                        for (int i = 0; i < Rahmenliste_Filtered.Count(); i++)
                        {
                            // Order matters for placeholders that are prefixes of others.
                            // @ERSTELLERFIRMA must go before @ERSTELLER, or the latter would leave
                            // FIRMA behind the creator's name.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLERFIRMA", objekt.IspErstellerFirma));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KUNDE", objekt.IspKunde));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PROJEKT", objekt.IspProjekt));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KOMMISSION", objekt.IspKommission));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ZEICHNUNGSNUMMER", objekt.IspZeichnungsnummer));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLER", objekt.IspErsteller));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLTAM", objekt.IspErstellerDatum));
                            // @GEPRÜFTAM is replaced before @GEPRÜFT for the same prefix reason.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFTAM", objekt.IspGeprüftDatum));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFT", objekt.IspGeprüft));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PRUEFHINWEISE", objekt.IspHinweis));
                            // The date and name placeholders of each change go before @AENDERUNG1,
                            // @AENDERUNG2 and @AENDERUNG3, which are their prefixes.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM1", objekt.IspÄnderungDatum1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON1", objekt.IspÄnderungName1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG1", objekt.IspÄnderung1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM2", objekt.IspÄnderungDatum2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON2", objekt.IspÄnderungName2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG2", objekt.IspÄnderung2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM3", objekt.IspÄnderungDatum3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON3", objekt.IspÄnderungName3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG3", objekt.IspÄnderung3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENNAME", objekt.NameItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENBESCHREIBUNG", objekt.BeschreibungItem));
                            // The long description is built from the session values written in the
                            // sheet loop. If this root has no sheets, they are still the values
                            // left by an earlier root.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@LONGBESCHREIBUNG", anlageResolver.RenderSecondary(AppSession.Instance().GetVorBmk(), AppSession.Instance().GetBmk(), AppSession.Instance().GetAnlageBmk(), AppSession.Instance().GetAnlageGewerk())));
                            // The sheet placeholders take the root's description and name, not
                            // those of a single sheet.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTBESCHREIBUNG", Wurzel.BeschreibungItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTNAME", Wurzel.NameItem));
                            // For a merged group, Beschreibung and Funktionsgruppe are those of
                            // the first group kept.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDBESCHREIBUNG", Rahmenliste_Filtered[i].Beschreibung));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDUEBERSCHRIFT", Rahmenliste_Filtered[i].GetFunktionsgruppe()));
                            // The GetBetriebsmittel and GetDatenpunkte lists are rendered as rich-text tables, after
                            // merging has collected the entries from every duplicate group.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEBILD", SortItems(Rahmenliste_Filtered[i].GetBetriebsmittel())));
                            // The data point table has six columns, while the equipment table
                            // above has four.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEDATENPUNKT", SortItems(Rahmenliste_Filtered[i].GetDatenpunkte())));
                            // @BILD goes last because it is a prefix of @BILDBESCHREIBUNG,
                            // @BILDUEBERSCHRIFT and both table placeholders, which must already be
                            // gone by now.
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILD", Elemente));
                        }

                        #endregion

                        // This root's filled groups are appended after the groups of earlier
                        // roots.
                        Rahmenliste_Filtered_Gesamt.AddRange(Rahmenliste_Filtered);
                    }

                    #region Deckblatt

                    // The cover sheet roots use the same pipeline as the SYMBOL block above. That
                    // includes rendering, merging by Funktionsgruppe, sorting and the same
                    // replacement order.
                    if (Wurzel.FunktionItem == "DECKBLATT")
                    {
                        List<ExportGroup> Rahmenliste = new List<ExportGroup>();
                        List<MemoryStream> MS_Bilder = new List<MemoryStream>();

                        #region Blatt, Platzhalter

                        foreach (DocumentTreeItem Blatt in Wurzel.Items)
                        {
                            AppSession.Instance().SetVorBmk(objekt.VorBmkItem);
                            AppSession.Instance().SetBmk(objekt.BmkItem);
                            AppSession.Instance().SetAnlageGewerk(Wurzel.AnlageGewerk);
                            AppSession.Instance().SetAnlageBmk(Wurzel.BmkItem);
                            Canvas.ResetDiagram();
                            Canvas.LoadDiagram(Blatt.GuidItem.ToString(), Blatt, Wurzel, objekt);
                            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                            Streamer = Canvas.RenderPng(300);
                            MS_Bilder.Add(Streamer);
                            Rahmenliste.AddRange(Canvas.BuildExportGroups());
                        }

                        #endregion

                        List<ExportGroup> Rahmenliste_Filtered = new List<ExportGroup>();
                        foreach (ExportGroup Rahmen in Rahmenliste)
                        {
                            // Same merge rule as above: the first group per Funktionsgruppe is
                            // kept and later ones only add their equipment and data point lists.
                            if (Rahmenliste_Filtered.Any(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe))
                            {
                                if (Rahmen.GetBetriebsmittel() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetBetriebsmittel().AddRange(Rahmen.GetBetriebsmittel());
                                if (Rahmen.GetDatenpunkte() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetDatenpunkte().AddRange(Rahmen.GetDatenpunkte());
                            }
                            else
                            {
                                Rahmenliste_Filtered.Add(Rahmen);
                            }
                        }

                        Rahmenliste_Filtered = SortItems(Rahmenliste_Filtered);

                        string Elemente = string.Empty;

                        for (int i = 0; i < MS_Bilder.Count(); i++)
                        {
                            Elemente += System.Environment.NewLine + BitConverter.ToString(MS_Bilder[i].ToArray()).Replace("-", string.Empty) + System.Environment.NewLine;
                        }

                        #region Strings ersetzen / ergänzen (Infos aus Binary-Datenbank mit Platzhaltern in PDF vorlage ersetzen)

                        // Same replacements in the same order. The prefix placeholders still have
                        // to come after their longer forms.
                        for (int i = 0; i < Rahmenliste_Filtered.Count(); i++)
                        {
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLERFIRMA", objekt.IspErstellerFirma));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KUNDE", objekt.IspKunde));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PROJEKT", objekt.IspProjekt));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KOMMISSION", objekt.IspKommission));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ZEICHNUNGSNUMMER", objekt.IspZeichnungsnummer));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLER", objekt.IspErsteller));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLTAM", objekt.IspErstellerDatum));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFTAM", objekt.IspGeprüftDatum));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFT", objekt.IspGeprüft));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PRUEFHINWEISE", objekt.IspHinweis));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM1", objekt.IspÄnderungDatum1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON1", objekt.IspÄnderungName1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG1", objekt.IspÄnderung1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM2", objekt.IspÄnderungDatum2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON2", objekt.IspÄnderungName2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG2", objekt.IspÄnderung2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM3", objekt.IspÄnderungDatum3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON3", objekt.IspÄnderungName3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG3", objekt.IspÄnderung3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENNAME", objekt.NameItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENBESCHREIBUNG", objekt.BeschreibungItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@LONGBESCHREIBUNG", anlageResolver.RenderSecondary(AppSession.Instance().GetVorBmk(), AppSession.Instance().GetBmk(), AppSession.Instance().GetAnlageBmk(), AppSession.Instance().GetAnlageGewerk())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTBESCHREIBUNG", Wurzel.BeschreibungItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTNAME", Wurzel.NameItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDBESCHREIBUNG", Rahmenliste_Filtered[i].Beschreibung));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDUEBERSCHRIFT", Rahmenliste_Filtered[i].GetFunktionsgruppe()));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEBILD", SortItems(Rahmenliste_Filtered[i].GetBetriebsmittel())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEDATENPUNKT", SortItems(Rahmenliste_Filtered[i].GetDatenpunkte())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILD", Elemente));
                        }

                        #endregion

                        Rahmenliste_Filtered_Gesamt.AddRange(Rahmenliste_Filtered);
                    }

                    #endregion

                    #region Schema

                    // SCHEMA roots are used twice: for the equipment lists above and for their own
                    // pages here.
                    if (Wurzel.FunktionItem == "SCHEMA")
                    {
                        List<ExportGroup> Rahmenliste = new List<ExportGroup>();
                        List<MemoryStream> MS_Bilder = new List<MemoryStream>();

                        #region Blatt, Platzhalter

                        foreach (DocumentTreeItem Blatt in Wurzel.Items)
                        {
                            AppSession.Instance().SetVorBmk(objekt.VorBmkItem);
                            AppSession.Instance().SetBmk(objekt.BmkItem);
                            AppSession.Instance().SetAnlageGewerk(Wurzel.AnlageGewerk);
                            AppSession.Instance().SetAnlageBmk(Wurzel.BmkItem);
                            Canvas.ResetDiagram();
                            Canvas.LoadDiagram(Blatt.GuidItem.ToString(), Blatt, Wurzel, objekt);
                            // Only in this block is SearchText cleared after the sheet is loaded,
                            // before it is rendered.
                            SearchText = string.Empty;
                            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
                            Streamer = Canvas.RenderPng(300);
                            MS_Bilder.Add(Streamer);
                            Rahmenliste.AddRange(Canvas.BuildExportGroups());
                        }

                        #endregion

                        List<ExportGroup> Rahmenliste_Filtered = new List<ExportGroup>();
                        foreach (ExportGroup Rahmen in Rahmenliste)
                        {
                            if (Rahmenliste_Filtered.Any(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe))
                            {
                                if (Rahmen.GetBetriebsmittel() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetBetriebsmittel().AddRange(Rahmen.GetBetriebsmittel());
                                if (Rahmen.GetDatenpunkte() != null)
                                    Rahmenliste_Filtered.FirstOrDefault(a => a.Funktionsgruppe == Rahmen.Funktionsgruppe).GetDatenpunkte().AddRange(Rahmen.GetDatenpunkte());
                            }
                            else
                            {
                                Rahmenliste_Filtered.Add(Rahmen);
                            }
                        }

                        Rahmenliste_Filtered = SortItems(Rahmenliste_Filtered);

                        string Elemente = string.Empty;

                        for (int i = 0; i < MS_Bilder.Count(); i++)
                        {
                            Elemente += System.Environment.NewLine + BitConverter.ToString(MS_Bilder[i].ToArray()).Replace("-", string.Empty) + System.Environment.NewLine;
                        }

                        #region Strings ersetzen / ergänzen (Infos aus Binary-Datenbank mit Platzhaltern in PDF vorlage ersetzen)

                        // Same replacement sequence as in the other two blocks.
                        for (int i = 0; i < Rahmenliste_Filtered.Count(); i++)
                        {
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLERFIRMA", objekt.IspErstellerFirma));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KUNDE", objekt.IspKunde));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PROJEKT", objekt.IspProjekt));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@KOMMISSION", objekt.IspKommission));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ZEICHNUNGSNUMMER", objekt.IspZeichnungsnummer));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLER", objekt.IspErsteller));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ERSTELLTAM", objekt.IspErstellerDatum));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFTAM", objekt.IspGeprüftDatum));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@GEPRÜFT", objekt.IspGeprüft));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@PRUEFHINWEISE", objekt.IspHinweis));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM1", objekt.IspÄnderungDatum1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON1", objekt.IspÄnderungName1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG1", objekt.IspÄnderung1));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM2", objekt.IspÄnderungDatum2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON2", objekt.IspÄnderungName2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG2", objekt.IspÄnderung2));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGAM3", objekt.IspÄnderungDatum3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNGVON3", objekt.IspÄnderungName3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@AENDERUNG3", objekt.IspÄnderung3));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENNAME", objekt.NameItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@ANLAGENBESCHREIBUNG", objekt.BeschreibungItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@LONGBESCHREIBUNG", anlageResolver.RenderSecondary(AppSession.Instance().GetVorBmk(), AppSession.Instance().GetBmk(), AppSession.Instance().GetAnlageBmk(), AppSession.Instance().GetAnlageGewerk())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTBESCHREIBUNG", Wurzel.BeschreibungItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BLATTNAME", Wurzel.NameItem));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDBESCHREIBUNG", Rahmenliste_Filtered[i].Beschreibung));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDUEBERSCHRIFT", Rahmenliste_Filtered[i].GetFunktionsgruppe()));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEBILD", SortItems(Rahmenliste_Filtered[i].GetBetriebsmittel())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILDTABELLEDATENPUNKT", SortItems(Rahmenliste_Filtered[i].GetDatenpunkte())));
                            Rahmenliste_Filtered[i].SetText(Rahmenliste_Filtered[i].GetText().Replace("@BILD", Elemente));
                        }

                        #endregion

                        // Schema pages follow in tree order among the pages of the other root
                        // kinds.
                        Rahmenliste_Filtered_Gesamt.AddRange(Rahmenliste_Filtered);
                    }

                    #endregion

                }

                #endregion

                #region Ausgabe

                // This control is never shown. It only serves as a buffer to assemble and
                // re-serialize the combined document.
                RichTextBox Gesamtdokument = new RichTextBox();

                // Dokument is still empty here, so this load only initializes the buffer's content
                // from an empty RTF stream.
                using (MemoryStream Ausgabe = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Dokument)))
                {
                    TextRange TR_output = new TextRange(Gesamtdokument.Document.ContentStart, Gesamtdokument.Document.ContentEnd);
                    TR_output.Load(Ausgabe, DataFormats.Rtf);
                }

                // The RTF reader takes bytes above 127 in the ANSI code page 1252, so the filled
                // text, with umlauts from the project fields, is written in that code page.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                // Each filled group becomes one section of the output, in the order collected.
                for (int i = 0; i < Rahmenliste_Filtered_Gesamt.Count(); i++)
                {
                    RichTextBox Blatt = new RichTextBox();

                    // GetEncoding(1252) needs the code pages provider registered just above on
                    // .NET Core and later. Characters outside code page 1252 become question
                    // marks.
                    using (MemoryStream Ausgabe_2 = new MemoryStream(System.Text.Encoding.GetEncoding(1252).GetBytes(Rahmenliste_Filtered_Gesamt[i].GetText())))
                    {
                        TextRange TR_output_2 = new TextRange(Blatt.Document.ContentStart, Blatt.Document.ContentEnd);
                        // Each group's text must be a complete RTF document for this load to
                        // succeed. A failure here aborts the export through the catch.
                        TR_output_2.Load(Ausgabe_2, DataFormats.Rtf);
                    }

                    // Moving the content goes through the system clipboard, so whatever the user
                    // had copied before is replaced.
                    Blatt.SelectAll();
                    Blatt.Cut();
                    // The content is inserted at the caret of the combined document.
                    Gesamtdokument.Paste();

                    // A line break separates consecutive groups in the combined document.
                    Gesamtdokument.AppendText(System.Environment.NewLine);
                }

                TextRange TR_input = new TextRange(Gesamtdokument.Document.ContentStart, Gesamtdokument.Document.ContentEnd);

                using (var Eingabe = new MemoryStream())
                {
                    TR_input.Save(Eingabe, DataFormats.Rtf);
                    // The saved RTF bytes are decoded as UTF-8 into the string handed to the
                    // viewer.
                    Dokument = System.Text.Encoding.UTF8.GetString(Eingabe.ToArray());
                }

                GC.Collect();
                // The cursor is cleared before the modal viewer opens, so the viewer is not shown
                // with a wait cursor.
                Mouse.OverrideCursor = null;

                // ShowDialog blocks until the viewer is closed. Only then does the cleanup after
                // the catch run.
                RtfViewerWindow PS_VP = new RtfViewerWindow(Dokument);
                PS_VP.ShowDialog();

                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // The stack trace is shown as the message body and the exception message as the
                // caption. The error is not rethrown.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // This is reached after success and after a caught exception, so the canvas, search
            // text and cursor are reset in both cases.
            Canvas.ResetDiagram();
            SearchText = string.Empty;

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Despite its name, this overload does not sort. It turns the data points into a
        /// six-column table in list order and renders it as RTF rows. An empty list gives only the
        /// header row.
        /// </summary>
        private string SortItems(List<ExcelExport_Datenpunkt> datenpunkte)
        {
            DataTable sammlung = new DataTable();

            sammlung.Columns.Add("Funktionalität", typeof(string));
            sammlung.Columns.Add("Funktion", typeof(string));
            sammlung.Columns.Add("Zusatz", typeof(string));
            sammlung.Columns.Add("Art", typeof(string));
            sammlung.Columns.Add("Kommunikation", typeof(string));
            sammlung.Columns.Add("Bemerkung", typeof(string));

            for (int i = 0; i < datenpunkte.Count(); i++)
            {
                // The first cell takes the equipment's function text copied onto the data point.
                // Null values are stored as DBNull and come out as empty cells.
                sammlung.Rows.Add(datenpunkte[i].Betriebsmittel_Funktionstext, datenpunkte[i].Funktion, datenpunkte[i].Zusatzfeld, datenpunkte[i].Art, datenpunkte[i].Kommunikation, datenpunkte[i].Bemerkung);
            }

            // BuildSummaryDocument returns bare RTF table rows, not a full document, so the result
            // only works when placed inside an RTF text.
            string mach_Rtf = BuildSummaryDocument(sammlung);
            return mach_Rtf;
        }

        /// <summary>
        /// The same table for the equipment of a picture: one row per item, in list order.
        /// </summary>
        private string SortItems(List<ExcelExport_Betriebsmittel> betriebsmittel)
        {
            DataTable sammlung = new DataTable();

            sammlung.Columns.Add("Betriebsmittel", typeof(string));
            sammlung.Columns.Add("Funktionstext", typeof(string));
            sammlung.Columns.Add("Montageort", typeof(string));
            sammlung.Columns.Add("Technische Angabe", typeof(string));

            for (int i = 0; i < betriebsmittel.Count(); i++)
            {
                // The first cell joins Vorzeichen and Zähler with +. When Vorzeichen is a string
                // such as M and Zähler is 3, the cell reads M3.
                sammlung.Rows.Add(betriebsmittel[i].Vorzeichen + betriebsmittel[i].Zähler, betriebsmittel[i].Funktionstext, betriebsmittel[i].Montageort, betriebsmittel[i].TechnischeAngabe);
            }

            return BuildSummaryDocument(sammlung);
        }

        /// <summary>
        /// Writes the table as RTF table rows (header row first), to be put in place of a marker
        /// inside an RTF text. Every column gets the same width.
        /// </summary>
        private string BuildSummaryDocument(DataTable table)
        {
            System.Text.StringBuilder rtf = new System.Text.StringBuilder();
            // The table spans 9600 twips split evenly. Six columns give 1600 each, four columns
            // give 2400. With seven columns, integer division gives 1371 and the last edge is
            // 9597. Math.Max keeps a table with no columns from dividing by zero.
            int width = 9600 / Math.Max(1, table.Columns.Count);
            List<string[]> rows = new List<string[]>();
            // Row zero holds the column names, so the header is escaped and written by the same
            // loop as the data.
            rows.Add(table.Columns.Cast<DataColumn>().Select(column => column.ColumnName).ToArray());
            foreach (DataRow row in table.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so missing values become
                // empty cells.
                rows.Add(row.ItemArray.Select(value => Convert.ToString(value)).ToArray());
            }
            for (int r = 0; r < rows.Count; r++)
            {
                // Each row restates its full definition. The \trgaph70 keyword sets a 70-twip half
                // gap between cell text and border.
                rtf.Append(@"\trowd\trgaph70");
                for (int c = 1; c <= table.Columns.Count; c++)
                {
                    // Every cell gets single borders on all four sides. The \cellx value is its
                    // right edge, so with 1600-twip columns the edges are 1600, 3200 and onward up
                    // to 9600.
                    rtf.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx").Append(width * c);
                }
                foreach (string cell in rows[r])
                {
                    // Header cells are bolded with \b and reset with \b0 before \cell, so the bold
                    // does not carry into the next cell. The space after the control word ends it
                    // and is not printed.
                    rtf.Append(r == 0 ? @"\pard\intbl\b " : @"\pard\intbl ").Append(EscapeRtf(cell)).Append(r == 0 ? @"\b0\cell" : @"\cell");
                }
                // One \cell is written for each value, which matches the \cellx count because
                // every row array has one entry per column.
                rtf.Append(@"\row");
            }
            // The final \pard clears the table paragraph properties, so text following the marker
            // is not treated as part of the table.
            rtf.Append(@"\pard");
            return rtf.ToString();
        }

        /// <summary>
        /// Makes text safe to place inside RTF. Backslash and braces are escaped, and any character
        /// above 127 becomes a Unicode control word. A null input gives an empty string.
        /// </summary>
        private static string EscapeRtf(string text)
        {
            System.Text.StringBuilder escaped = new System.Text.StringBuilder();
            foreach (char ch in text ?? string.Empty)
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                {
                    // A backslash, { or } would otherwise start a control word or a group, so each
                    // gets a backslash in front.
                    escaped.Append('\\').Append(ch);
                }
                else if (ch > 127)
                {
                    escaped.Append(@"\u").Append((int)ch).Append('?');
                }
                else
                {
                    // Other ASCII characters, including control characters, are copied unchanged.
                    escaped.Append(ch);
                }
            }
            return escaped.ToString();
        }
    }
}
