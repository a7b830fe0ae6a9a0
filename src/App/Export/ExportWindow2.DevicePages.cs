using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using MahApps.Metro.Controls;
using ioFile = System.IO.File;
using ioPath = System.IO.Path;
using System.IO;
using System.Printing;
using System.Drawing.Imaging;
using System.Windows.Markup;
using System.Diagnostics;
using System.Windows.Shapes;
using System.Windows.Documents.DocumentStructures;
using System.Data.SQLite;
using Xceed.Wpf.Toolkit;
using DiagramDesigner.Klassen;
using System.Security.Cryptography;
using System.Runtime;
using System.Linq;
using Rhetos.Utilities;
using System.Windows.Threading;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        private void OnStepIClicked(object sender, RoutedEventArgs e)
        {
            GenerateExport();
        }

        public void GenerateExport()
        {
            // The wait cursor covers the whole run and is cleared at the end, whether or not an
            // error occurs.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // This assumes a tree item is selected. A null selection throws here and is
                // reported by the catch below.
                DocumentTreeItem selected = ItemTree.SelectedItem as DocumentTreeItem;
                LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615227));
                {
                    List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> exportRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                    List<DeviceItem> devices = new List<DeviceItem>();

                    foreach (DocumentTreeItem node in selected.Items)
                    {
                        if(node.FunktionItem == StringTable.sj(1641613312))
                        {
                            List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> nodeRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();

                            foreach (DocumentTreeItem item in node.Items)
                            {
                                // A row counts for a child item only when all 13 identification
                                // fields are equal. A row matching several child items is added
                                // once for each.
                                nodeRows.AddRange(equipmentItems.FindAll(delegate (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel candidate) { return candidate.Projektkennzeichen == item.Projektkennzeichen && candidate.Bestimmungsmerkmal_Kennbuchstabe_Selvinex == item.BestimmungsmerkmalKennbuchstabeSelvinex && candidate.Bestimmungsmerkmal_Ganzeszahl_Selvinex == item.BestimmungsmerkmalGanzeszahlSelvinex && candidate.Bestimmungsmerkmal_Laufende_Nummer == item.BestimmungsmerkmalLaufendeNummer && candidate.Bestimmungsmerkmal_Generationskennziffer == item.BestimmungsmerkmalGenerationskennziffer && candidate.Bestimmungsmerkmal_Schild_Kennung == item.BestimmungsmerkmalSchildKennung1 && candidate.Bestimmungsmerkmal_Geraete_Kennung == item.BestimmungsmerkmalGeraeteKennung1 && candidate.Bestimmungsmerkmal_Kennbuchstabe_Produktion == item.BestimmungsmerkmalKennbuchstabeProduktion && candidate.Bestimmungsmerkmal_Ganzeszahl_Produktion == item.BestimmungsmerkmalGanzeszahlProduktion && candidate.Bestimmungsmerkmal_Firmenident == item.BestimmungsmerkmalFirmenident && candidate.Bestimmungsmerkmal_Bestehend == item.BestimmungsmerkmalBestehend && candidate.Bestimmungsmerkmal_Andere_Kennung == item.BestimmungsmerkmalAndereKennung && candidate.Bestimmungsmerkmal_Bestehend_Vari == item.BestimmungsmerkmalBestehendVari; }));
                            }

                            foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportRow in nodeRows)
                            {
                                // An empty result means the row has no installation of its own.
                                // The installation is then left blank and the node's description
                                // is used. Otherwise both are derived from the node together with
                                // the row's own values.
                                if (anlageResolver.rm(node.BmkItem, exportRow.L_Anlage) == string.Empty)
                                {
                                    exportRow.Anlage = string.Empty;
                                    exportRow.AnlageBeschreibung = node.BeschreibungItem;
                                }
                                else
                                {
                                    exportRow.Anlage = anlageResolver.rm(node.BmkItem, exportRow.L_Anlage);
                                    exportRow.AnlageBeschreibung = anlageResolver.rm(node.BmkItem, exportRow.L_Anlage, node.BeschreibungItem, exportRow.L_Anlagenbeschreibung);
                                }
                                // The trade always comes from the node, whatever the row holds.
                                exportRow.Gewerk = node.AnlageGewerk;
                            }

                            exportRows.AddRange(nodeRows);
                        }
                    }

                    // The sort must run before devices are collected. The device order, and with
                    // it the installation order and page sequence, follows exportRows.
                    exportRows = SortItemsMultiKey(exportRows);

                    // This uses the same path as LoadItems. It fills bmItems, which the next loop
                    // searches.
                    LoadEquipments(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615227));
                    {
                        foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportRow in exportRows)
                        {
                            List<DeviceItem> found = new List<DeviceItem>();
                            // Several fields are compared after passing through anlageResolver.rm
                            // with the row's extra value. The comparison is against the resolved
                            // text, not the raw device field.
                            found.AddRange(bmItems.FindAll(delegate (DeviceItem candidate) { return candidate.Anlage == exportRow.Anlage && candidate.aep() == exportRow.Kassette_Typ_Siemens && candidate.aer() == exportRow.KassetteTechnischeAngabe && anlageResolver.rm(candidate.Kommunikation, exportRow.Kommunikation_Rhetos) == exportRow.Kommunikation && candidate.Kommunikation_Ebene == exportRow.KommunikationEbene && candidate.Kommunikation_Geraet == exportRow.KommunikationGeraet && anlageResolver.rm(candidate.Art, exportRow.Art_Rhetos) == exportRow.Art && anlageResolver.rm(candidate.Typ, exportRow.Typ_Rhetos) == exportRow.Typ && anlageResolver.rm(candidate.Funktion, exportRow.Funktion_Rhetos) == exportRow.Funktion && anlageResolver.rm(candidate.FunktionKurz, exportRow.FunktionKurz_Rhetos) == exportRow.FunktionKurz && candidate.Signal == exportRow.Signal && anlageResolver.rm(candidate.Bemerkung, exportRow.Bemerkung_Rhetos, candidate.Betriebsmittel_Funktionstext, exportRow.Betriebsmittel_Funktionstext) == exportRow.BemerkungFunktionstextBellaliaAchtungFET && anlageResolver.rm(candidate.Sonstiges, exportRow.Sonstiges_Rhetos) == exportRow.Sonstiges; }));

                            // Values from the export row are pushed onto every matched device. A
                            // device found for two rows keeps the values of the later one.
                            foreach (DeviceItem device in found)
                            {
                                device.Anlage = exportRow.Anlage;
                                device.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                                device.aep(exportRow.Gewerk);
                                device.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                                device.aeq(exportRow.Zähler);
                                device.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                                device.aes(exportRow.Graviertext);
                                device.Betriebsmittel_Montageort = exportRow.Montageort;
                                device.aer(exportRow.TechnischeAngabe);
                            }

                            // A device can enter this list more than once if it matches several
                            // rows. It is then counted and printed once for each time it appears.
                            devices.AddRange(found);
                        }

                        foreach (DeviceItem device in devices)
                        {
                            EquipmentRow row = new EquipmentRow();
                            row.ehy = device;
                            // This flag is cleared first, so a device without a list function
                            // never keeps an older value.
                            device.ahu(string.Empty);

                            // Devices with a null list function skip this block entirely. Their
                            // signal fields keep whatever they held before.
                            if (device.Funktion_Funktionsliste != null)
                            {
                                // An empty list function is treated like "no catalog entry" and
                                // takes the else branch.
                                if (device.Funktion_Funktionsliste != string.Empty && DataRepository.Instance().gay().FindAll(row.ehz).Count() > 0)
                                {
                                    VdiRecord entry = DataRepository.Instance().gay().First(row.eia);
                                    device.agr(entry.Bemerkung);
                                    device.ahu(string.Empty);

                                    // Only digit-only catalog values are copied. Anything else
                                    // becomes the empty marker. All() is true for an empty string,
                                    // so an empty catalog value is copied as empty. A null value
                                    // would throw.
                                    device.afd(entry.VDI11.All(char.IsDigit) ? entry.VDI11 : StringTable.sj(1641621701));
                                    device.afe(entry.VDI12.All(char.IsDigit) ? entry.VDI12 : StringTable.sj(1641621701));
                                    device.aff(entry.VDI13.All(char.IsDigit) ? entry.VDI13 : StringTable.sj(1641621701));
                                    device.afg(entry.VDI14.All(char.IsDigit) ? entry.VDI14 : StringTable.sj(1641621701));
                                    device.afh(entry.VDI15.All(char.IsDigit) ? entry.VDI15 : StringTable.sj(1641621701));
                                    device.afi(entry.VDI16.All(char.IsDigit) ? entry.VDI16 : StringTable.sj(1641621701));
                                    device.afj(entry.VDI17.All(char.IsDigit) ? entry.VDI17 : StringTable.sj(1641621701));
                                    device.afk(entry.VDI18.All(char.IsDigit) ? entry.VDI18 : StringTable.sj(1641621701));
                                    device.afl(entry.VDI19.All(char.IsDigit) ? entry.VDI19 : StringTable.sj(1641621701));
                                    device.afm(entry.VDI20.All(char.IsDigit) ? entry.VDI20 : StringTable.sj(1641621701));
                                    device.afn(entry.VDI21.All(char.IsDigit) ? entry.VDI21 : StringTable.sj(1641621701));
                                    device.afo(entry.VDI22.All(char.IsDigit) ? entry.VDI22 : StringTable.sj(1641621701));
                                    device.afp(entry.VDI23.All(char.IsDigit) ? entry.VDI23 : StringTable.sj(1641621701));
                                    device.afq(entry.VDI24.All(char.IsDigit) ? entry.VDI24 : StringTable.sj(1641621701));
                                    device.afr(entry.VDI25.All(char.IsDigit) ? entry.VDI25 : StringTable.sj(1641621701));
                                    device.afs(entry.VDI26.All(char.IsDigit) ? entry.VDI26 : StringTable.sj(1641621701));
                                    device.aft(entry.VDI27.All(char.IsDigit) ? entry.VDI27 : StringTable.sj(1641621701));
                                    device.afu(entry.VDI28.All(char.IsDigit) ? entry.VDI28 : StringTable.sj(1641621701));
                                    device.afv(entry.VDI29.All(char.IsDigit) ? entry.VDI29 : StringTable.sj(1641621701));
                                    device.afw(entry.VDI30.All(char.IsDigit) ? entry.VDI30 : StringTable.sj(1641621701));
                                    device.afx(entry.VDI31.All(char.IsDigit) ? entry.VDI31 : StringTable.sj(1641621701));
                                    device.afy(entry.VDI32.All(char.IsDigit) ? entry.VDI32 : StringTable.sj(1641621701));
                                    device.afz(entry.VDI33.All(char.IsDigit) ? entry.VDI33 : StringTable.sj(1641621701));
                                    device.aga(entry.VDI34.All(char.IsDigit) ? entry.VDI34 : StringTable.sj(1641621701));
                                    device.agb(entry.VDI35.All(char.IsDigit) ? entry.VDI35 : StringTable.sj(1641621701));
                                    device.agc(entry.VDI36.All(char.IsDigit) ? entry.VDI36 : StringTable.sj(1641621701));
                                    device.agd(entry.VDI37.All(char.IsDigit) ? entry.VDI37 : StringTable.sj(1641621701));
                                    device.age(entry.VDI38.All(char.IsDigit) ? entry.VDI38 : StringTable.sj(1641621701));
                                    device.agf(entry.VDI39.All(char.IsDigit) ? entry.VDI39 : StringTable.sj(1641621701));
                                    device.agg(entry.VDI40.All(char.IsDigit) ? entry.VDI40 : StringTable.sj(1641621701));
                                    device.agh(entry.VDI41.All(char.IsDigit) ? entry.VDI41 : StringTable.sj(1641621701));
                                    device.agi(entry.VDI42.All(char.IsDigit) ? entry.VDI42 : StringTable.sj(1641621701));
                                    device.agj(entry.VDI43.All(char.IsDigit) ? entry.VDI43 : StringTable.sj(1641621701));
                                    device.agk(entry.VDI44.All(char.IsDigit) ? entry.VDI44 : StringTable.sj(1641621701));
                                    device.agl(entry.VDI45.All(char.IsDigit) ? entry.VDI45 : StringTable.sj(1641621701));
                                    device.agm(entry.VDI46.All(char.IsDigit) ? entry.VDI46 : StringTable.sj(1641621701));
                                    device.agn(entry.VDI47.All(char.IsDigit) ? entry.VDI47 : StringTable.sj(1641621701));
                                    device.ago(entry.VDI48.All(char.IsDigit) ? entry.VDI48 : StringTable.sj(1641621701));
                                    device.agp(entry.VDI49.All(char.IsDigit) ? entry.VDI49 : StringTable.sj(1641621701));
                                    device.agq(entry.VDI50.All(char.IsDigit) ? entry.VDI50 : StringTable.sj(1641621701));
                                }
                                else
                                {
                                    // The flag is set only when no entry matches row.eib and the
                                    // function text is longer than 3 characters. Shorter or
                                    // matching texts leave it empty.
                                    if (DataRepository.Instance().gay().FindAll(row.eib).Count() == 0 && device.Funktion_Funktionsliste.Length > 3)
                                    {
                                        device.ahu(StringTable.sj(1641664481));
                                    }
                                    else
                                    {
                                        device.ahu(string.Empty);
                                    }

                                    // Without a catalog entry, all signal columns are set to the
                                    // empty marker so they show blank in the sheet.
                                    device.afd(StringTable.sj(1641621701));
                                    device.afe(StringTable.sj(1641621701));
                                    device.aff(StringTable.sj(1641621701));
                                    device.afg(StringTable.sj(1641621701));
                                    device.afh(StringTable.sj(1641621701));
                                    device.afi(StringTable.sj(1641621701));
                                    device.afj(StringTable.sj(1641621701));
                                    device.afk(StringTable.sj(1641621701));
                                    device.afl(StringTable.sj(1641621701));
                                    device.afm(StringTable.sj(1641621701));
                                    device.afn(StringTable.sj(1641621701));
                                    device.afo(StringTable.sj(1641621701));
                                    device.afp(StringTable.sj(1641621701));
                                    device.afq(StringTable.sj(1641621701));
                                    device.afr(StringTable.sj(1641621701));
                                    device.afs(StringTable.sj(1641621701));
                                    device.aft(StringTable.sj(1641621701));
                                    device.afu(StringTable.sj(1641621701));
                                    device.afv(StringTable.sj(1641621701));
                                    device.afw(StringTable.sj(1641621701));
                                    device.afx(StringTable.sj(1641621701));
                                    device.afy(StringTable.sj(1641621701));
                                    device.afz(StringTable.sj(1641621701));
                                    device.aga(StringTable.sj(1641621701));
                                    device.agb(StringTable.sj(1641621701));
                                    device.agc(StringTable.sj(1641621701));
                                    device.agd(StringTable.sj(1641621701));
                                    device.age(StringTable.sj(1641621701));
                                    device.agf(StringTable.sj(1641621701));
                                    device.agg(StringTable.sj(1641621701));
                                    device.agh(StringTable.sj(1641621701));
                                    device.agi(StringTable.sj(1641621701));
                                    device.agj(StringTable.sj(1641621701));
                                    device.agk(StringTable.sj(1641621701));
                                    device.agl(StringTable.sj(1641621701));
                                    device.agm(StringTable.sj(1641621701));
                                    device.agn(StringTable.sj(1641621701));
                                    device.ago(StringTable.sj(1641621701));
                                    device.agp(StringTable.sj(1641621701));
                                    device.agq(StringTable.sj(1641621701));
                                    device.agr(string.Empty);
                                }
                            }
                        }

                        // The ten type counters are reset to the marker for each device. Below, at
                        // most one of them becomes 1, so a device contributes to exactly one type
                        // column or none.
                        foreach (DeviceItem device in devices)
                        {
                            device.aet(StringTable.sj(1641621701));
                            device.aeu(StringTable.sj(1641621701));
                            device.aev(StringTable.sj(1641621701));
                            device.aew(StringTable.sj(1641621701));
                            device.aex(StringTable.sj(1641621701));
                            device.aey(StringTable.sj(1641621701));
                            device.aez(StringTable.sj(1641621701));
                            device.afa(StringTable.sj(1641621701));
                            device.afb(StringTable.sj(1641621701));
                            device.afc(StringTable.sj(1641621701));

                            // Devices of this kind are never counted.
                            if (device.Art != StringTable.sj(1641611681))
                            {
                                // One Kommunikation value selects the first five counters. Every
                                // other value selects the second five. An Art not among the five
                                // listed leaves all counters at the marker.
                                if (device.Kommunikation == StringTable.sj(1641611747))
                                {
                                    // TryParse fails on the marker and yields 0, so the counter
                                    // becomes "1".
                                    if (device.Art == StringTable.sj(1641613072)) { int.TryParse(device.aeu(), out int value); device.aeu((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613065)) { int.TryParse(device.aex(), out int value); device.aex((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613287)) { int.TryParse(device.aet(), out int value); device.aet((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613058)) { int.TryParse(device.aev(), out int value); device.aev((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613115)) { int.TryParse(device.aew(), out int value); device.aew((1 + value).ToString()); }
                                }
                                else
                                {
                                    if (device.Art == StringTable.sj(1641613072)) { int.TryParse(device.aez(), out int value); device.aez((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613065)) { int.TryParse(device.afc(), out int value); device.afc((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613287)) { int.TryParse(device.aey(), out int value); device.aey((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613058)) { int.TryParse(device.afa(), out int value); device.afa((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613115)) { int.TryParse(device.afb(), out int value); device.afb((1 + value).ToString()); }
                                }
                            }
                        }

                        // Pages are only built when at least one device was matched. Otherwise the
                        // method goes straight to the follow-up export.
                        if (devices.Count() > 0)
                        {
                            foreach (DocumentTreeItem node in selected.Items)
                            {
                                if (node.FunktionItem == StringTable.sj(1641613312))
                                {
                                    List<DeviceItem> nodeDevices = new List<DeviceItem>();

                                    foreach (DocumentTreeItem item in node.Items)
                                    {
                                        // This uses the same 13-field identity match as when rows
                                        // were gathered. A device matching several child items is
                                        // added once per match.
                                        nodeDevices.AddRange(devices.FindAll(delegate (DeviceItem candidate) { return candidate.Projektkennzeichen == item.Projektkennzeichen && candidate.Bestimmungsmerkmal_Kennbuchstabe_Selvinex == item.BestimmungsmerkmalKennbuchstabeSelvinex && candidate.Bestimmungsmerkmal_Ganzeszahl_Selvinex == item.BestimmungsmerkmalGanzeszahlSelvinex && candidate.Bestimmungsmerkmal_Laufende_Nummer == item.BestimmungsmerkmalLaufendeNummer && candidate.Bestimmungsmerkmal_Generationskennziffer == item.BestimmungsmerkmalGenerationskennziffer && candidate.Bestimmungsmerkmal_Schild_Kennung == item.BestimmungsmerkmalSchildKennung1 && candidate.Bestimmungsmerkmal_Geraete_Kennung == item.BestimmungsmerkmalGeraeteKennung1 && candidate.Bestimmungsmerkmal_Kennbuchstabe_Produktion == item.BestimmungsmerkmalKennbuchstabeProduktion && candidate.Bestimmungsmerkmal_Ganzeszahl_Produktion == item.BestimmungsmerkmalGanzeszahlProduktion && candidate.Bestimmungsmerkmal_Firmenident == item.BestimmungsmerkmalFirmenident && candidate.Bestimmungsmerkmal_Bestehend == item.BestimmungsmerkmalBestehend && candidate.Bestimmungsmerkmal_Andere_Kennung == item.BestimmungsmerkmalAndereKennung && candidate.Bestimmungsmerkmal_Bestehend_Vari == item.BestimmungsmerkmalBestehendVari; }));
                                    }

                                    // Nodes with no matched devices get no pages.
                                    if (nodeDevices.Count() > 0)
                                    {
                                        // This list holds distinct installation values in order of
                                        // first appearance. An empty installation value counts as
                                        // one group of its own.
                                        List<string> anlagen = new List<string>();

                                        foreach (DeviceItem device in nodeDevices)
                                        {
                                            if (!anlagen.Contains(device.Anlage))
                                            {
                                                anlagen.Add(device.Anlage);
                                            }
                                        }
                                        
                                        DeviceItem totals;
                                        DocumentTreeItem page;
                                        int pageNumber = 1;

                                        // Installations are processed in first-seen order. Since
                                        // exportRows was sorted before the devices were collected,
                                        // this order follows that sort.
                                        foreach (string anlage in anlagen)
                                        {
                                            List<DeviceItem> rows = new List<DeviceItem>();
                                            rows.AddRange(nodeDevices.FindAll(delegate (DeviceItem candidate) { return candidate.Anlage == anlage; }));

                                            // Every value in anlagen came from nodeDevices, so
                                            // this check never fails. It only guards the
                                            // rows[index] reads below.
                                            if (rows.Count() > 0)
                                            {
                                                // Totals are reset for each installation, so sums
                                                // never mix installations.
                                                totals = new DeviceItem();
                                                int pageCount = 0;

                                                // Exactly 25 rows still fit on one page. A 26th row
                                                // is what starts a second page.
                                                if (rows.Count() <= 25)
                                                {
                                                    pageCount = 1;
                                                }
                                                else
                                                {
                                                    // Past the first 25 rows, each further page holds 24
                                                    // because slot 1 of every later page carries the
                                                    // previous totals. For 60 rows: 60 - 25 = 35, 35 /
                                                    // 24 = 1 with 11 left over, so 2 more pages, plus
                                                    // the first page gives 3 pages (25 + 24 + 11).
                                                    int i = rows.Count() - 25;
                                                    pageCount = i / 24;
                                                    if (i % 24 > 0)
                                                    {
                                                        pageCount += 1;
                                                    }
                                                    pageCount += 1;
                                                }

                                                int index = 0;
                                                // This is false on the first page and set true after
                                                // each page is written. On every later page, slot 1
                                                // therefore shows the totals carried from before,
                                                // not a data row.
                                                bool carryOver = false;

                                                // Each pass fills one sheet. Page x uses slots 1 to
                                                // 25. The index advances only when a data row is
                                                // written, so it carries across pages within one
                                                // installation.
                                                for (int x = 1; x < pageCount + 1; x++)
                                                {
                                                    // pageNumber runs on across all installations of one
                                                    // node and restarts at 1 for the next node. The page
                                                    // name is therefore a per-node sequence, not a
                                                    // per-installation one.
                                                    page = new DocumentTreeItem();
                                                    page.NameItem = pageNumber.ToString();
                                                    // The same chain of five substitutions is applied to
                                                    // every free-text value placed into the template. A
                                                    // new text field should get the same chain so the
                                                    // page content stays consistent.
                                                    page.BeschreibungItem = anlageResolver.rn(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                                    page.FunktionItem = StringTable.sj(1641657457);
                                                    page.HinweisItem = anlageResolver.rn(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                                    page.GuidItem = Guid.NewGuid();
                                                    page.Seite = StringTable.sj(1641621701);
                                                    page.Zähler = StringTable.sj(1641621701);
                                                    page.LinkItem = string.Empty;
                                                    page.ImgItem = StringTable.sj(1641659164);

                                                    node.Items.Add(page);
                                                    
                                                    // The template is copied to the page's own file
                                                    // under the selected node's folder, named by the
                                                    // page's new Guid. It is then read back, filled in
                                                    // and overwritten below. Copy throws if the target
                                                    // file already exists, but the fresh Guid makes the
                                                    // name new.
                                                    File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641664479), AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200));

                                                    FastReplacer replacer = new FastReplacer(StringTable.sj(1641663198), StringTable.sj(1641660596), true);

                                                    replacer.Append(File.ReadAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200)));

                                                    // carryOver is true on every page after the first,
                                                    // so this header block runs for every page. The
                                                    // header always describes rows[index], the first row
                                                    // still to be placed on the page.
                                                    if (carryOver || x == 1)
                                                    {
                                                        replacer.Replace(StringTable.sj(1641663190), string.Empty);
                                                        replacer.Replace(StringTable.sj(1641663169), anlageResolver.rn(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        replacer.Replace(StringTable.sj(1641663031), rows[index].AnlageBeschreibung.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                    }

                                                    // There are 25 slots in the template. Every slot
                                                    // gets replaced: either with data, with the carried
                                                    // totals, or with empty text. This keeps unused
                                                    // placeholders from showing on short last pages.
                                                    for (int i = 1; i < 26; i++)
                                                    {
                                                        string key = i.ToString();

                                                        // Single-digit slot numbers are prefixed, so every
                                                        // slot key has at least two characters and matches
                                                        // the template's placeholder names.
                                                        if (key.Length < 2)
                                                        {
                                                            key = StringTable.sj(1641621701) + key;
                                                        }

                                                        // When the rows run out, the remaining slots on the
                                                        // last page are blanked by the else branch.
                                                        if (index < rows.Count())
                                                        {
                                                            // The carry-over row takes one slot and is cleared
                                                            // straight away, so only slot 1 of a page is used
                                                            // this way. The running number, text and remark
                                                            // placeholders are blanked, and every count column
                                                            // shows the totals so far.
                                                            if (carryOver)
                                                            {
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663010), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663068), StringTable.sj(1641663062));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663045), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663103), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663081), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663075), totals.aet() == StringTable.sj(1641621701) ? string.Empty : totals.aet());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663389), totals.aeu() == StringTable.sj(1641621701) ? string.Empty : totals.aeu());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663383), totals.aev() == StringTable.sj(1641621701) ? string.Empty : totals.aev());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663361), totals.aew() == StringTable.sj(1641621701) ? string.Empty : totals.aew());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663419), totals.aex() == StringTable.sj(1641621701) ? string.Empty : totals.aex());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663413), totals.aey() == StringTable.sj(1641621701) ? string.Empty : totals.aey());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663407), totals.aez() == StringTable.sj(1641621701) ? string.Empty : totals.aez());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663449), totals.afa() == StringTable.sj(1641621701) ? string.Empty : totals.afa());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663443), totals.afb() == StringTable.sj(1641621701) ? string.Empty : totals.afb());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663437), totals.afc() == StringTable.sj(1641621701) ? string.Empty : totals.afc());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663431), totals.afd() == StringTable.sj(1641621701) ? string.Empty : totals.afd());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663473), totals.afe() == StringTable.sj(1641621701) ? string.Empty : totals.afe());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663467), totals.aff() == StringTable.sj(1641621701) ? string.Empty : totals.aff());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663461), totals.afg() == StringTable.sj(1641621701) ? string.Empty : totals.afg());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663263), totals.afh() == StringTable.sj(1641621701) ? string.Empty : totals.afh());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663241), totals.afi() == StringTable.sj(1641621701) ? string.Empty : totals.afi());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663235), totals.afj() == StringTable.sj(1641621701) ? string.Empty : totals.afj());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663293), totals.afk() == StringTable.sj(1641621701) ? string.Empty : totals.afk());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663287), totals.afl() == StringTable.sj(1641621701) ? string.Empty : totals.afl());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663265), totals.afm() == StringTable.sj(1641621701) ? string.Empty : totals.afm());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663323), totals.afn() == StringTable.sj(1641621701) ? string.Empty : totals.afn());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663317), totals.afo() == StringTable.sj(1641621701) ? string.Empty : totals.afo());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663311), totals.afp() == StringTable.sj(1641621701) ? string.Empty : totals.afp());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663353), totals.afq() == StringTable.sj(1641621701) ? string.Empty : totals.afq());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663347), totals.afr() == StringTable.sj(1641621701) ? string.Empty : totals.afr());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663341), totals.afs() == StringTable.sj(1641621701) ? string.Empty : totals.afs());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663335), totals.aft() == StringTable.sj(1641621701) ? string.Empty : totals.aft());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662609), totals.afu() == StringTable.sj(1641621701) ? string.Empty : totals.afu());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662603), totals.afv() == StringTable.sj(1641621701) ? string.Empty : totals.afv());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662597), totals.afw() == StringTable.sj(1641621701) ? string.Empty : totals.afw());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662655), totals.afx() == StringTable.sj(1641621701) ? string.Empty : totals.afx());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662633), totals.afy() == StringTable.sj(1641621701) ? string.Empty : totals.afy());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662627), totals.afz() == StringTable.sj(1641621701) ? string.Empty : totals.afz());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662685), totals.aga() == StringTable.sj(1641621701) ? string.Empty : totals.aga());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662679), totals.agb() == StringTable.sj(1641621701) ? string.Empty : totals.agb());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662657), totals.agc() == StringTable.sj(1641621701) ? string.Empty : totals.agc());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662715), totals.agd() == StringTable.sj(1641621701) ? string.Empty : totals.agd());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662709), totals.age() == StringTable.sj(1641621701) ? string.Empty : totals.age());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662703), totals.agf() == StringTable.sj(1641621701) ? string.Empty : totals.agf());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662489), totals.agg() == StringTable.sj(1641621701) ? string.Empty : totals.agg());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662483), totals.agh() == StringTable.sj(1641621701) ? string.Empty : totals.agh());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662477), totals.agi() == StringTable.sj(1641621701) ? string.Empty : totals.agi());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662471), totals.agj() == StringTable.sj(1641621701) ? string.Empty : totals.agj());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662513), totals.agk() == StringTable.sj(1641621701) ? string.Empty : totals.agk());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662507), totals.agl() == StringTable.sj(1641621701) ? string.Empty : totals.agl());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662501), totals.agm() == StringTable.sj(1641621701) ? string.Empty : totals.agm());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662559), totals.agn() == StringTable.sj(1641621701) ? string.Empty : totals.agn());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662537), totals.ago() == StringTable.sj(1641621701) ? string.Empty : totals.ago());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662531), totals.agp() == StringTable.sj(1641621701) ? string.Empty : totals.agp());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662589), totals.agq() == StringTable.sj(1641621701) ? string.Empty : totals.agq());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641664503), string.Empty);

                                                                // Resetting here means slots 2 to 25 of this page
                                                                // take data rows again.
                                                                carryOver = false;
                                                            }
                                                            else
                                                            {
                                                                // The running number is index + 1, counted within
                                                                // one installation across all its pages. It does not
                                                                // restart per page.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663010), (index + 1).ToString());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663068), anlageResolver.rm(selected.VorBmkItem, selected.BmkItem, anlageResolver.rm(rows[index].Anlage, rows[index].aep()), rows[index].aep(), rows[index].Betriebsmittel_Vorzeichen, rows[index].aeq(), rows[index].Betriebsmittel_Funktionstext, rows[index].aer(), rows[index].aes(), rows[index].Betriebsmittel_Montageort, rows[index].Vorzeichen, rows[index].Zähler, rows[index].Kommunikation, rows[index].Art, rows[index].Typ, rows[index].Funktion, rows[index].FunktionKurz, rows[index].Signal, rows[index].Bemerkung, rows[index].Sonstiges, rows[index].Funktion_Funktionsliste, rows[index].Zusatzfeld).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663045), (rows[index].Betriebsmittel_Funktionstext + StringTable.sj(1641629284) + rows[index].Funktion).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663103), rows[index].agr().Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663081), rows[index].Sonstiges.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                // A count column equal to the empty marker is shown
                                                                // as blank. Real counts are written as decimal text.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663075), rows[index].aet() == StringTable.sj(1641621701) ? string.Empty : rows[index].aet());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663389), rows[index].aeu() == StringTable.sj(1641621701) ? string.Empty : rows[index].aeu());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663383), rows[index].aev() == StringTable.sj(1641621701) ? string.Empty : rows[index].aev());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663361), rows[index].aew() == StringTable.sj(1641621701) ? string.Empty : rows[index].aew());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663419), rows[index].aex() == StringTable.sj(1641621701) ? string.Empty : rows[index].aex());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663413), rows[index].aey() == StringTable.sj(1641621701) ? string.Empty : rows[index].aey());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663407), rows[index].aez() == StringTable.sj(1641621701) ? string.Empty : rows[index].aez());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663449), rows[index].afa() == StringTable.sj(1641621701) ? string.Empty : rows[index].afa());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663443), rows[index].afb() == StringTable.sj(1641621701) ? string.Empty : rows[index].afb());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663437), rows[index].afc() == StringTable.sj(1641621701) ? string.Empty : rows[index].afc());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663431), rows[index].afd() == StringTable.sj(1641621701) ? string.Empty : rows[index].afd());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663473), rows[index].afe() == StringTable.sj(1641621701) ? string.Empty : rows[index].afe());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663467), rows[index].aff() == StringTable.sj(1641621701) ? string.Empty : rows[index].aff());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663461), rows[index].afg() == StringTable.sj(1641621701) ? string.Empty : rows[index].afg());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663263), rows[index].afh() == StringTable.sj(1641621701) ? string.Empty : rows[index].afh());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663241), rows[index].afi() == StringTable.sj(1641621701) ? string.Empty : rows[index].afi());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663235), rows[index].afj() == StringTable.sj(1641621701) ? string.Empty : rows[index].afj());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663293), rows[index].afk() == StringTable.sj(1641621701) ? string.Empty : rows[index].afk());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663287), rows[index].afl() == StringTable.sj(1641621701) ? string.Empty : rows[index].afl());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663265), rows[index].afm() == StringTable.sj(1641621701) ? string.Empty : rows[index].afm());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663323), rows[index].afn() == StringTable.sj(1641621701) ? string.Empty : rows[index].afn());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663317), rows[index].afo() == StringTable.sj(1641621701) ? string.Empty : rows[index].afo());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663311), rows[index].afp() == StringTable.sj(1641621701) ? string.Empty : rows[index].afp());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663353), rows[index].afq() == StringTable.sj(1641621701) ? string.Empty : rows[index].afq());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663347), rows[index].afr() == StringTable.sj(1641621701) ? string.Empty : rows[index].afr());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663341), rows[index].afs() == StringTable.sj(1641621701) ? string.Empty : rows[index].afs());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663335), rows[index].aft() == StringTable.sj(1641621701) ? string.Empty : rows[index].aft());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662609), rows[index].afu() == StringTable.sj(1641621701) ? string.Empty : rows[index].afu());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662603), rows[index].afv() == StringTable.sj(1641621701) ? string.Empty : rows[index].afv());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662597), rows[index].afw() == StringTable.sj(1641621701) ? string.Empty : rows[index].afw());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662655), rows[index].afx() == StringTable.sj(1641621701) ? string.Empty : rows[index].afx());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662633), rows[index].afy() == StringTable.sj(1641621701) ? string.Empty : rows[index].afy());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662627), rows[index].afz() == StringTable.sj(1641621701) ? string.Empty : rows[index].afz());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662685), rows[index].aga() == StringTable.sj(1641621701) ? string.Empty : rows[index].aga());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662679), rows[index].agb() == StringTable.sj(1641621701) ? string.Empty : rows[index].agb());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662657), rows[index].agc() == StringTable.sj(1641621701) ? string.Empty : rows[index].agc());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662715), rows[index].agd() == StringTable.sj(1641621701) ? string.Empty : rows[index].agd());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662709), rows[index].age() == StringTable.sj(1641621701) ? string.Empty : rows[index].age());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662703), rows[index].agf() == StringTable.sj(1641621701) ? string.Empty : rows[index].agf());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662489), rows[index].agg() == StringTable.sj(1641621701) ? string.Empty : rows[index].agg());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662483), rows[index].agh() == StringTable.sj(1641621701) ? string.Empty : rows[index].agh());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662477), rows[index].agi() == StringTable.sj(1641621701) ? string.Empty : rows[index].agi());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662471), rows[index].agj() == StringTable.sj(1641621701) ? string.Empty : rows[index].agj());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662513), rows[index].agk() == StringTable.sj(1641621701) ? string.Empty : rows[index].agk());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662507), rows[index].agl() == StringTable.sj(1641621701) ? string.Empty : rows[index].agl());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662501), rows[index].agm() == StringTable.sj(1641621701) ? string.Empty : rows[index].agm());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662559), rows[index].agn() == StringTable.sj(1641621701) ? string.Empty : rows[index].agn());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662537), rows[index].ago() == StringTable.sj(1641621701) ? string.Empty : rows[index].ago());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662531), rows[index].agp() == StringTable.sj(1641621701) ? string.Empty : rows[index].agp());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662589), rows[index].agq() == StringTable.sj(1641621701) ? string.Empty : rows[index].agq());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641664503), rows[index].ahu());

                                                                // Totals are built up row by row after the row is
                                                                // written. When the page ends, totals holds the sum
                                                                // over all rows of this installation placed so far.
                                                                // int.TryParse yields 0 for the marker or for
                                                                // unparsable text, so those add nothing. Example:
                                                                // rows with 1, marker, 1 give a total of 2.
                                                                int.TryParse(rows[index].aet(), out int add);
                                                                // totals starts as a new DeviceItem for each
                                                                // installation. Its fields parse to 0 until the
                                                                // first sum is stored.
                                                                int.TryParse(totals.aet(), out int and);
                                                                totals.aet((add + and).ToString());
                                                                int.TryParse(rows[index].aeu(), out add);
                                                                int.TryParse(totals.aeu(), out and);
                                                                totals.aeu((add + and).ToString());
                                                                int.TryParse(rows[index].aev(), out add);
                                                                int.TryParse(totals.aev(), out and);
                                                                totals.aev((add + and).ToString());
                                                                int.TryParse(rows[index].aew(), out add);
                                                                int.TryParse(totals.aew(), out and);
                                                                totals.aew((add + and).ToString());
                                                                int.TryParse(rows[index].aex(), out add);
                                                                int.TryParse(totals.aex(), out and);
                                                                totals.aex((add + and).ToString());
                                                                int.TryParse(rows[index].aey(), out add);
                                                                int.TryParse(totals.aey(), out and);
                                                                totals.aey((add + and).ToString());
                                                                int.TryParse(rows[index].aez(), out add);
                                                                int.TryParse(totals.aez(), out and);
                                                                totals.aez((add + and).ToString());
                                                                int.TryParse(rows[index].afa(), out add);
                                                                int.TryParse(totals.afa(), out and);
                                                                totals.afa((add + and).ToString());
                                                                int.TryParse(rows[index].afb(), out add);
                                                                int.TryParse(totals.afb(), out and);
                                                                totals.afb((add + and).ToString());
                                                                int.TryParse(rows[index].afc(), out add);
                                                                int.TryParse(totals.afc(), out and);
                                                                totals.afc((add + and).ToString());
                                                                int.TryParse(rows[index].afd(), out add);
                                                                int.TryParse(totals.afd(), out and);
                                                                totals.afd((add + and).ToString());
                                                                int.TryParse(rows[index].afe(), out add);
                                                                int.TryParse(totals.afe(), out and);
                                                                totals.afe((add + and).ToString());
                                                                int.TryParse(rows[index].aff(), out add);
                                                                int.TryParse(totals.aff(), out and);
                                                                totals.aff((add + and).ToString());
                                                                int.TryParse(rows[index].afg(), out add);
                                                                int.TryParse(totals.afg(), out and);
                                                                totals.afg((add + and).ToString());
                                                                int.TryParse(rows[index].afh(), out add);
                                                                int.TryParse(totals.afh(), out and);
                                                                totals.afh((add + and).ToString());
                                                                int.TryParse(rows[index].afi(), out add);
                                                                int.TryParse(totals.afi(), out and);
                                                                totals.afi((add + and).ToString());
                                                                int.TryParse(rows[index].afj(), out add);
                                                                int.TryParse(totals.afj(), out and);
                                                                totals.afj((add + and).ToString());
                                                                int.TryParse(rows[index].afk(), out add);
                                                                int.TryParse(totals.afk(), out and);
                                                                totals.afk((add + and).ToString());
                                                                int.TryParse(rows[index].afl(), out add);
                                                                int.TryParse(totals.afl(), out and);
                                                                totals.afl((add + and).ToString());
                                                                int.TryParse(rows[index].afm(), out add);
                                                                int.TryParse(totals.afm(), out and);
                                                                totals.afm((add + and).ToString());
                                                                int.TryParse(rows[index].afn(), out add);
                                                                int.TryParse(totals.afn(), out and);
                                                                totals.afn((add + and).ToString());
                                                                int.TryParse(rows[index].afo(), out add);
                                                                int.TryParse(totals.afo(), out and);
                                                                totals.afo((add + and).ToString());
                                                                int.TryParse(rows[index].afp(), out add);
                                                                int.TryParse(totals.afp(), out and);
                                                                totals.afp((add + and).ToString());
                                                                int.TryParse(rows[index].afq(), out add);
                                                                int.TryParse(totals.afq(), out and);
                                                                totals.afq((add + and).ToString());
                                                                int.TryParse(rows[index].afr(), out add);
                                                                int.TryParse(totals.afr(), out and);
                                                                totals.afr((add + and).ToString());
                                                                int.TryParse(rows[index].afs(), out add);
                                                                int.TryParse(totals.afs(), out and);
                                                                totals.afs((add + and).ToString());
                                                                int.TryParse(rows[index].aft(), out add);
                                                                int.TryParse(totals.aft(), out and);
                                                                totals.aft((add + and).ToString());
                                                                int.TryParse(rows[index].afu(), out add);
                                                                int.TryParse(totals.afu(), out and);
                                                                totals.afu((add + and).ToString());
                                                                int.TryParse(rows[index].afv(), out add);
                                                                int.TryParse(totals.afv(), out and);
                                                                totals.afv((add + and).ToString());
                                                                int.TryParse(rows[index].afw(), out add);
                                                                int.TryParse(totals.afw(), out and);
                                                                totals.afw((add + and).ToString());
                                                                int.TryParse(rows[index].afx(), out add);
                                                                int.TryParse(totals.afx(), out and);
                                                                totals.afx((add + and).ToString());
                                                                int.TryParse(rows[index].afy(), out add);
                                                                int.TryParse(totals.afy(), out and);
                                                                totals.afy((add + and).ToString());
                                                                int.TryParse(rows[index].afz(), out add);
                                                                int.TryParse(totals.afz(), out and);
                                                                totals.afz((add + and).ToString());
                                                                int.TryParse(rows[index].aga(), out add);
                                                                int.TryParse(totals.aga(), out and);
                                                                totals.aga((add + and).ToString());
                                                                int.TryParse(rows[index].agb(), out add);
                                                                int.TryParse(totals.agb(), out and);
                                                                totals.agb((add + and).ToString());
                                                                int.TryParse(rows[index].agc(), out add);
                                                                int.TryParse(totals.agc(), out and);
                                                                totals.agc((add + and).ToString());
                                                                int.TryParse(rows[index].agd(), out add);
                                                                int.TryParse(totals.agd(), out and);
                                                                totals.agd((add + and).ToString());
                                                                int.TryParse(rows[index].age(), out add);
                                                                int.TryParse(totals.age(), out and);
                                                                totals.age((add + and).ToString());
                                                                int.TryParse(rows[index].agf(), out add);
                                                                int.TryParse(totals.agf(), out and);
                                                                totals.agf((add + and).ToString());
                                                                int.TryParse(rows[index].agg(), out add);
                                                                int.TryParse(totals.agg(), out and);
                                                                totals.agg((add + and).ToString());
                                                                int.TryParse(rows[index].agh(), out add);
                                                                int.TryParse(totals.agh(), out and);
                                                                totals.agh((add + and).ToString());
                                                                int.TryParse(rows[index].agi(), out add);
                                                                int.TryParse(totals.agi(), out and);
                                                                totals.agi((add + and).ToString());
                                                                int.TryParse(rows[index].agj(), out add);
                                                                int.TryParse(totals.agj(), out and);
                                                                totals.agj((add + and).ToString());
                                                                int.TryParse(rows[index].agk(), out add);
                                                                int.TryParse(totals.agk(), out and);
                                                                totals.agk((add + and).ToString());
                                                                int.TryParse(rows[index].agl(), out add);
                                                                int.TryParse(totals.agl(), out and);
                                                                totals.agl((add + and).ToString());
                                                                int.TryParse(rows[index].agm(), out add);
                                                                int.TryParse(totals.agm(), out and);
                                                                totals.agm((add + and).ToString());
                                                                int.TryParse(rows[index].agn(), out add);
                                                                int.TryParse(totals.agn(), out and);
                                                                totals.agn((add + and).ToString());
                                                                int.TryParse(rows[index].ago(), out add);
                                                                int.TryParse(totals.ago(), out and);
                                                                totals.ago((add + and).ToString());
                                                                int.TryParse(rows[index].agp(), out add);
                                                                int.TryParse(totals.agp(), out and);
                                                                totals.agp((add + and).ToString());
                                                                int.TryParse(rows[index].agq(), out add);
                                                                int.TryParse(totals.agq(), out and);
                                                                totals.agq((add + and).ToString());
                                                                // The index advances only here, after a data row, so
                                                                // carry-over slots never use up a row.
                                                                index++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663010), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663068), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663045), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663103), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663081), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663075), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663389), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663383), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663361), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663419), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663413), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663407), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663449), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663443), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663437), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663431), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663473), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663467), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663461), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663263), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663241), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663235), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663293), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663287), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663265), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663323), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663317), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663311), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663353), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663347), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663341), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663335), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662609), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662603), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662597), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662655), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662633), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662627), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662685), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662679), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662657), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662715), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662709), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662703), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662489), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662483), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662477), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662471), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662513), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662507), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662501), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662559), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662537), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662531), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662589), string.Empty);
                                                            replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641664503), string.Empty);
                                                        }
                                                    }

                                                    // The footer shows the running totals up to and
                                                    // including this page, not the totals for this page
                                                    // alone. A page total would be the difference from
                                                    // the carried values in slot 1.
                                                    replacer.Replace(StringTable.sj(1641662583), totals.aet() == StringTable.sj(1641621701) ? string.Empty : totals.aet());
                                                    replacer.Replace(StringTable.sj(1641662563), totals.aeu() == StringTable.sj(1641621701) ? string.Empty : totals.aeu());
                                                    replacer.Replace(StringTable.sj(1641662879), totals.aev() == StringTable.sj(1641621701) ? string.Empty : totals.aev());
                                                    replacer.Replace(StringTable.sj(1641662859), totals.aew() == StringTable.sj(1641621701) ? string.Empty : totals.aew());
                                                    replacer.Replace(StringTable.sj(1641662855), totals.aex() == StringTable.sj(1641621701) ? string.Empty : totals.aex());
                                                    replacer.Replace(StringTable.sj(1641662899), totals.aey() == StringTable.sj(1641621701) ? string.Empty : totals.aey());
                                                    replacer.Replace(StringTable.sj(1641662895), totals.aez() == StringTable.sj(1641621701) ? string.Empty : totals.aez());
                                                    replacer.Replace(StringTable.sj(1641662939), totals.afa() == StringTable.sj(1641621701) ? string.Empty : totals.afa());
                                                    replacer.Replace(StringTable.sj(1641662935), totals.afb() == StringTable.sj(1641621701) ? string.Empty : totals.afb());
                                                    replacer.Replace(StringTable.sj(1641662915), totals.afc() == StringTable.sj(1641621701) ? string.Empty : totals.afc());
                                                    replacer.Replace(StringTable.sj(1641662975), totals.afd() == StringTable.sj(1641621701) ? string.Empty : totals.afd());
                                                    replacer.Replace(StringTable.sj(1641662955), totals.afe() == StringTable.sj(1641621701) ? string.Empty : totals.afe());
                                                    replacer.Replace(StringTable.sj(1641662951), totals.aff() == StringTable.sj(1641621701) ? string.Empty : totals.aff());
                                                    replacer.Replace(StringTable.sj(1641662739), totals.afg() == StringTable.sj(1641621701) ? string.Empty : totals.afg());
                                                    replacer.Replace(StringTable.sj(1641662735), totals.afh() == StringTable.sj(1641621701) ? string.Empty : totals.afh());
                                                    replacer.Replace(StringTable.sj(1641662779), totals.afi() == StringTable.sj(1641621701) ? string.Empty : totals.afi());
                                                    replacer.Replace(StringTable.sj(1641662775), totals.afj() == StringTable.sj(1641621701) ? string.Empty : totals.afj());
                                                    replacer.Replace(StringTable.sj(1641662755), totals.afk() == StringTable.sj(1641621701) ? string.Empty : totals.afk());
                                                    replacer.Replace(StringTable.sj(1641662815), totals.afl() == StringTable.sj(1641621701) ? string.Empty : totals.afl());
                                                    replacer.Replace(StringTable.sj(1641662795), totals.afm() == StringTable.sj(1641621701) ? string.Empty : totals.afm());
                                                    replacer.Replace(StringTable.sj(1641662791), totals.afn() == StringTable.sj(1641621701) ? string.Empty : totals.afn());
                                                    replacer.Replace(StringTable.sj(1641662835), totals.afo() == StringTable.sj(1641621701) ? string.Empty : totals.afo());
                                                    replacer.Replace(StringTable.sj(1641662831), totals.afp() == StringTable.sj(1641621701) ? string.Empty : totals.afp());
                                                    replacer.Replace(StringTable.sj(1641664155), totals.afq() == StringTable.sj(1641621701) ? string.Empty : totals.afq());
                                                    replacer.Replace(StringTable.sj(1641664151), totals.afr() == StringTable.sj(1641621701) ? string.Empty : totals.afr());
                                                    replacer.Replace(StringTable.sj(1641664131), totals.afs() == StringTable.sj(1641621701) ? string.Empty : totals.afs());
                                                    replacer.Replace(StringTable.sj(1641664191), totals.aft() == StringTable.sj(1641621701) ? string.Empty : totals.aft());
                                                    replacer.Replace(StringTable.sj(1641664171), totals.afu() == StringTable.sj(1641621701) ? string.Empty : totals.afu());
                                                    replacer.Replace(StringTable.sj(1641664167), totals.afv() == StringTable.sj(1641621701) ? string.Empty : totals.afv());
                                                    replacer.Replace(StringTable.sj(1641664211), totals.afw() == StringTable.sj(1641621701) ? string.Empty : totals.afw());
                                                    replacer.Replace(StringTable.sj(1641664207), totals.afx() == StringTable.sj(1641621701) ? string.Empty : totals.afx());
                                                    replacer.Replace(StringTable.sj(1641664251), totals.afy() == StringTable.sj(1641621701) ? string.Empty : totals.afy());
                                                    replacer.Replace(StringTable.sj(1641664247), totals.afz() == StringTable.sj(1641621701) ? string.Empty : totals.afz());
                                                    replacer.Replace(StringTable.sj(1641664227), totals.aga() == StringTable.sj(1641621701) ? string.Empty : totals.aga());
                                                    replacer.Replace(StringTable.sj(1641664031), totals.agb() == StringTable.sj(1641621701) ? string.Empty : totals.agb());
                                                    replacer.Replace(StringTable.sj(1641664011), totals.agc() == StringTable.sj(1641621701) ? string.Empty : totals.agc());
                                                    replacer.Replace(StringTable.sj(1641664007), totals.agd() == StringTable.sj(1641621701) ? string.Empty : totals.agd());
                                                    replacer.Replace(StringTable.sj(1641664051), totals.age() == StringTable.sj(1641621701) ? string.Empty : totals.age());
                                                    replacer.Replace(StringTable.sj(1641664047), totals.agf() == StringTable.sj(1641621701) ? string.Empty : totals.agf());
                                                    replacer.Replace(StringTable.sj(1641664091), totals.agg() == StringTable.sj(1641621701) ? string.Empty : totals.agg());
                                                    replacer.Replace(StringTable.sj(1641664087), totals.agh() == StringTable.sj(1641621701) ? string.Empty : totals.agh());
                                                    replacer.Replace(StringTable.sj(1641664067), totals.agi() == StringTable.sj(1641621701) ? string.Empty : totals.agi());
                                                    replacer.Replace(StringTable.sj(1641664127), totals.agj() == StringTable.sj(1641621701) ? string.Empty : totals.agj());
                                                    replacer.Replace(StringTable.sj(1641664107), totals.agk() == StringTable.sj(1641621701) ? string.Empty : totals.agk());
                                                    replacer.Replace(StringTable.sj(1641664103), totals.agl() == StringTable.sj(1641621701) ? string.Empty : totals.agl());
                                                    replacer.Replace(StringTable.sj(1641664403), totals.agm() == StringTable.sj(1641621701) ? string.Empty : totals.agm());
                                                    replacer.Replace(StringTable.sj(1641664399), totals.agn() == StringTable.sj(1641621701) ? string.Empty : totals.agn());
                                                    replacer.Replace(StringTable.sj(1641664443), totals.ago() == StringTable.sj(1641621701) ? string.Empty : totals.ago());
                                                    replacer.Replace(StringTable.sj(1641664439), totals.agp() == StringTable.sj(1641621701) ? string.Empty : totals.agp());
                                                    replacer.Replace(StringTable.sj(1641664419), totals.agq() == StringTable.sj(1641621701) ? string.Empty : totals.agq());
                                                    // This overwrites the copied template with the
                                                    // filled text.
                                                    File.WriteAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200), replacer.ToString());

                                                    // Setting this makes the next page open with the
                                                    // carried totals row.
                                                    carryOver = true;

                                                    pageNumber++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The follow-up export runs once, after all pages of all nodes have been
                        // written.
                        RefreshItem(selected);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the rest of the export. Pages written before the failure stay
                // on disk and in the tree.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // These run after the catch as well, so the wait cursor is always cleared.
            GC.Collect();
            Mouse.OverrideCursor = null;
        }
    }
}
