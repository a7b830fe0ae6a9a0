/*
 * Builds device-list pages for the tree node selected in this window. GenerateExport loads that
 * node's export rows and devices from the project folder, matches rows to tree children by their
 * identifier fields, and copies the rows' values onto the matching devices. It then looks up
 * function-list entries to fill the VDI columns and counts each device into one of ten count
 * columns. Devices are grouped per child node and Anlage, then split into pages of 25 slots. Each
 * page is a filled copy of a template file added to the tree, with running totals carried between
 * pages.
 */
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
        /// <summary>
        /// Routed click handler. It ignores sender and event data and runs the whole export on the
        /// UI thread, so the window stays busy until GenerateExport returns.
        /// </summary>
        private void OnStepIClicked(object sender, RoutedEventArgs e)
        {
            GenerateExport();
        }

        /// <summary>
        /// Runs the export in four passes. The first resolves export rows per matching child node
        /// and sorts them. The second copies row values onto matching devices. The third fills
        /// function-list and count columns. The last writes pages grouped by node and Anlage. It
        /// returns nothing; its results are changed device objects, new page nodes under the
        /// selected tree node, and one written file per page. It is public, so it can also be
        /// called directly instead of through the click handler.
        /// </summary>
        public void GenerateExport()
        {
            // The wait cursor is set before the try block. The reset at the end of the method then
            // runs after both a normal finish and a caught exception.
            Mouse.OverrideCursor = Cursors.Wait;

            // Every pass runs inside this one try block. An exception stops the export where it
            // happens and is shown to the user, not rethrown. Pages added to the tree and files
            // written before that point are not removed.
            try
            {
                // The "as" cast yields null when nothing is selected or the selection is another
                // type. The first member access on the next line then throws, and the catch block
                // below reports it.
                DocumentTreeItem selected = ItemTree.SelectedItem as DocumentTreeItem;
                // The data path is the project folder, a table string, the selected node's GUID
                // and a second table string. LoadEquipments below receives the identical path. The
                // loops after each call read the fields equipmentItems and bmItems, not locals, so
                // each load must run before the loop that searches that field.
                LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615227));
                {
                    // exportRows collects the resolved rows of every matching child node, in node
                    // order, before the single sort that follows.
                    List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> exportRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                    // devices gathers every device matched by any export row, in the order of the
                    // sorted rows. It is read by the function-list, count and page passes, so each
                    // of them sees the same sequence.
                    List<DeviceItem> devices = new List<DeviceItem>();

                    // Only direct children of the selected node whose FunktionItem equals this
                    // table string take part. The page pass applies the same test, so both passes
                    // work on the same set of nodes.
                    foreach (DocumentTreeItem node in selected.Items)
                    {
                        // A child whose FunktionItem differs is skipped here and again in the page
                        // pass. It receives no rows and no pages.
                        if(node.FunktionItem == StringTable.sj(1641613312))
                        {
                            // The rows are collected per node so that Anlage resolution below can
                            // use this node's BmkItem and BeschreibungItem before the rows join
                            // the shared list.
                            List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> nodeRows = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();

                            // Each grandchild of the node is one item whose identifier fields
                            // select export rows. The node itself contributes no identifiers.
                            foreach (DocumentTreeItem item in node.Items)
                            {
                                // A row is taken only when all thirteen identifier fields equal
                                // the grandchild's fields. FindAll keeps the list order of
                                // equipmentItems. A row matched by two grandchildren is added
                                // twice as the same object, so later writes to it show in both
                                // entries.
                                nodeRows.AddRange(equipmentItems.FindAll(delegate (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel candidate) { return candidate.Projektkennzeichen == item.Projektkennzeichen && candidate.Bestimmungsmerkmal_Kennbuchstabe_Selvinex == item.BestimmungsmerkmalKennbuchstabeSelvinex && candidate.Bestimmungsmerkmal_Ganzeszahl_Selvinex == item.BestimmungsmerkmalGanzeszahlSelvinex && candidate.Bestimmungsmerkmal_Laufende_Nummer == item.BestimmungsmerkmalLaufendeNummer && candidate.Bestimmungsmerkmal_Generationskennziffer == item.BestimmungsmerkmalGenerationskennziffer && candidate.Bestimmungsmerkmal_Schild_Kennung == item.BestimmungsmerkmalSchildKennung1 && candidate.Bestimmungsmerkmal_Geraete_Kennung == item.BestimmungsmerkmalGeraeteKennung1 && candidate.Bestimmungsmerkmal_Kennbuchstabe_Produktion == item.BestimmungsmerkmalKennbuchstabeProduktion && candidate.Bestimmungsmerkmal_Ganzeszahl_Produktion == item.BestimmungsmerkmalGanzeszahlProduktion && candidate.Bestimmungsmerkmal_Firmenident == item.BestimmungsmerkmalFirmenident && candidate.Bestimmungsmerkmal_Bestehend == item.BestimmungsmerkmalBestehend && candidate.Bestimmungsmerkmal_Andere_Kennung == item.BestimmungsmerkmalAndereKennung && candidate.Bestimmungsmerkmal_Bestehend_Vari == item.BestimmungsmerkmalBestehendVari; }));
                            }

                            // Every collected row of this node is given its Anlage, its Anlage
                            // description and its Gewerk from the node. Because the rows are
                            // shared objects, these writes also change the entries in
                            // equipmentItems.
                            foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportRow in nodeRows)
                            {
                                // SelectValue receives the node's BmkItem and the row's L_Anlage.
                                // An empty result selects the first branch. The same call runs
                                // again in the else branch to get the stored value.
                                if (anlageResolver.SelectValue(node.BmkItem, exportRow.L_Anlage) == string.Empty)
                                {
                                    // With an empty resolved value, the Anlage is cleared and the
                                    // description falls back to the node's own text. Rows of this
                                    // kind all share the empty Anlage and are later grouped onto
                                    // the same pages.
                                    exportRow.Anlage = string.Empty;
                                    exportRow.AnlageBeschreibung = node.BeschreibungItem;
                                }
                                else
                                {
                                    // Otherwise the resolved Anlage is stored. SelectAlternate
                                    // receives both the node's and the row's value and
                                    // description, and its result becomes the row's description.
                                    exportRow.Anlage = anlageResolver.SelectValue(node.BmkItem, exportRow.L_Anlage);
                                    exportRow.AnlageBeschreibung = anlageResolver.SelectAlternate(node.BmkItem, exportRow.L_Anlage, node.BeschreibungItem, exportRow.L_Anlagenbeschreibung);
                                }
                                // Gewerk is taken from the node in both branches and replaces
                                // whatever the row held. Device matching further down compares
                                // against other row fields, not this one.
                                exportRow.Gewerk = node.AnlageGewerk;
                            }

                            // The node's rows are appended after the Anlage values are set, so
                            // exportRows holds only resolved rows.
                            exportRows.AddRange(nodeRows);
                        }
                    }

                    // The sorted order decides the order of devices, and through that the order of
                    // rows within each Anlage page, the slot numbering and which row's data fills
                    // the page headers.
                    exportRows = SortItemsMultiKey(exportRows);

                    // The path is built the same way as for LoadItems. bmItems, searched in the
                    // loop below, is a field of this window.
                    LoadEquipments(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615227));
                    {
                        // Each sorted export row is matched against all devices. One device can
                        // match several rows, and it is then written once for each of them.
                        foreach (DiagramDesigner.Klassen.ExcelExport_Betriebsmittel exportRow in exportRows)
                        {
                            // found is rebuilt for each row, so the values copied below come only
                            // from the current row.
                            List<DeviceItem> found = new List<DeviceItem>();
                            // Several fields are compared after passing through anlageResolver.SelectValue
                            // with the row's extra value. The comparison is against the resolved
                            // text, not the raw device field.
                            found.AddRange(bmItems.FindAll(delegate (DeviceItem candidate) { return candidate.Anlage == exportRow.Anlage && candidate.GetGewerk() == exportRow.Kassette_Typ_Siemens && candidate.GetTechnischeAngabe() == exportRow.KassetteTechnischeAngabe && anlageResolver.SelectValue(candidate.Kommunikation, exportRow.Kommunikation_Rhetos) == exportRow.Kommunikation && candidate.Kommunikation_Ebene == exportRow.KommunikationEbene && candidate.Kommunikation_Geraet == exportRow.KommunikationGeraet && anlageResolver.SelectValue(candidate.Art, exportRow.Art_Rhetos) == exportRow.Art && anlageResolver.SelectValue(candidate.Typ, exportRow.Typ_Rhetos) == exportRow.Typ && anlageResolver.SelectValue(candidate.Funktion, exportRow.Funktion_Rhetos) == exportRow.Funktion && anlageResolver.SelectValue(candidate.FunktionKurz, exportRow.FunktionKurz_Rhetos) == exportRow.FunktionKurz && candidate.Signal == exportRow.Signal && anlageResolver.SelectAlternate(candidate.Bemerkung, exportRow.Bemerkung_Rhetos, candidate.Betriebsmittel_Funktionstext, exportRow.Betriebsmittel_Funktionstext) == exportRow.BemerkungFunktionstextBellaliaAchtungFET && anlageResolver.SelectValue(candidate.Sonstiges, exportRow.Sonstiges_Rhetos) == exportRow.Sonstiges; }));

                            // The row's values are copied onto each matched device. If a later row
                            // also matches the same device, its values overwrite these, so the
                            // last matching row in sorted order wins.
                            foreach (DeviceItem device in found)
                            {
                                // Anlage and its description are those set in the first pass, so
                                // devices take the node-level resolution. The page pass groups
                                // devices by this Anlage value.
                                device.Anlage = exportRow.Anlage;
                                device.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                                // Gewerk, counter, graving text and technical data go through
                                // setter methods; the other fields are assigned directly. The page
                                // text later reads both kinds back through the matching getters or
                                // properties.
                                device.SetGewerk(exportRow.Gewerk);
                                device.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                                device.SetBetriebsmittel_Zähler(exportRow.Zähler);
                                device.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                                device.SetGraviertext(exportRow.Graviertext);
                                device.Betriebsmittel_Montageort = exportRow.Montageort;
                                device.SetTechnischeAngabe(exportRow.TechnischeAngabe);
                            }

                            // Devices are appended even when already present from an earlier row,
                            // so the list can hold the same object more than once. Each extra
                            // entry also fills one more slot on the pages.
                            devices.AddRange(found);
                        }

                        // The function-list pass fills the VDI columns, the function remark and
                        // the Zusatzfmf flag of each collected device.
                        foreach (DeviceItem device in devices)
                        {
                            // EquipmentRow wraps the device so that its MatchesFunctionKey method
                            // can serve as the predicate for the function-list searches below.
                            EquipmentRow row = new EquipmentRow();
                            row.Device = device;
                            // The flag is cleared first. A device skipped by the null test below
                            // therefore ends with an empty flag, even though its VDI columns and
                            // remark keep their earlier values.
                            device.SetZusatzfmf(string.Empty);

                            // When Funktion_Funktionsliste is null, neither branch runs. The VDI
                            // columns and FunktionBemerkung keep whatever the device already held.
                            if (device.Funktion_Funktionsliste != null)
                            {
                                // Both conditions must hold: a non-empty function text and at
                                // least one matching list entry. An empty text goes to the else
                                // branch. The list is searched once here and again by First, and a
                                // third time in the else branch.
                                if (device.Funktion_Funktionsliste != string.Empty && DataRepository.Instance().GetFunktionsliste().FindAll(row.MatchesFunctionKey).Count() > 0)
                                {
                                    // First takes the earliest matching entry. Later entries that
                                    // match the same key are ignored.
                                    VdiRecord entry = DataRepository.Instance().GetFunktionsliste().First(row.MatchesFunctionKey);
                                    // The remark is copied as it is, and the flag is cleared once
                                    // more because a matching entry never sets it.
                                    device.SetFunktionBemerkung(entry.Bemerkung);
                                    device.SetZusatzfmf(string.Empty);

                                    // A VDI value is copied only if every character is a digit;
                                    // otherwise the table string stored as the default is used.
                                    // For example, 12 is copied and 1a is replaced. An empty entry
                                    // also passes, because All over no characters is true.
                                    device.SetVDI11(entry.VDI11.All(char.IsDigit) ? entry.VDI11 : StringTable.sj(1641621701));
                                    // The same digit test repeats for each column. Every VDI
                                    // column from 11 to 50 is copied or defaulted independently,
                                    // so one bad column does not affect the others.
                                    device.SetVDI12(entry.VDI12.All(char.IsDigit) ? entry.VDI12 : StringTable.sj(1641621701));
                                    device.SetVDI13(entry.VDI13.All(char.IsDigit) ? entry.VDI13 : StringTable.sj(1641621701));
                                    device.SetVDI14(entry.VDI14.All(char.IsDigit) ? entry.VDI14 : StringTable.sj(1641621701));
                                    device.SetVDI15(entry.VDI15.All(char.IsDigit) ? entry.VDI15 : StringTable.sj(1641621701));
                                    device.SetVDI16(entry.VDI16.All(char.IsDigit) ? entry.VDI16 : StringTable.sj(1641621701));
                                    device.SetVDI17(entry.VDI17.All(char.IsDigit) ? entry.VDI17 : StringTable.sj(1641621701));
                                    device.SetVDI18(entry.VDI18.All(char.IsDigit) ? entry.VDI18 : StringTable.sj(1641621701));
                                    device.SetVDI19(entry.VDI19.All(char.IsDigit) ? entry.VDI19 : StringTable.sj(1641621701));
                                    device.SetVDI20(entry.VDI20.All(char.IsDigit) ? entry.VDI20 : StringTable.sj(1641621701));
                                    device.SetVDI21(entry.VDI21.All(char.IsDigit) ? entry.VDI21 : StringTable.sj(1641621701));
                                    device.SetVDI22(entry.VDI22.All(char.IsDigit) ? entry.VDI22 : StringTable.sj(1641621701));
                                    device.SetVDI23(entry.VDI23.All(char.IsDigit) ? entry.VDI23 : StringTable.sj(1641621701));
                                    device.SetVDI24(entry.VDI24.All(char.IsDigit) ? entry.VDI24 : StringTable.sj(1641621701));
                                    device.SetVDI25(entry.VDI25.All(char.IsDigit) ? entry.VDI25 : StringTable.sj(1641621701));
                                    device.SetVDI26(entry.VDI26.All(char.IsDigit) ? entry.VDI26 : StringTable.sj(1641621701));
                                    device.SetVDI27(entry.VDI27.All(char.IsDigit) ? entry.VDI27 : StringTable.sj(1641621701));
                                    device.SetVDI28(entry.VDI28.All(char.IsDigit) ? entry.VDI28 : StringTable.sj(1641621701));
                                    device.SetVDI29(entry.VDI29.All(char.IsDigit) ? entry.VDI29 : StringTable.sj(1641621701));
                                    device.SetVDI30(entry.VDI30.All(char.IsDigit) ? entry.VDI30 : StringTable.sj(1641621701));
                                    device.SetVDI31(entry.VDI31.All(char.IsDigit) ? entry.VDI31 : StringTable.sj(1641621701));
                                    device.SetVDI32(entry.VDI32.All(char.IsDigit) ? entry.VDI32 : StringTable.sj(1641621701));
                                    device.SetVDI33(entry.VDI33.All(char.IsDigit) ? entry.VDI33 : StringTable.sj(1641621701));
                                    device.SetVDI34(entry.VDI34.All(char.IsDigit) ? entry.VDI34 : StringTable.sj(1641621701));
                                    device.SetVDI35(entry.VDI35.All(char.IsDigit) ? entry.VDI35 : StringTable.sj(1641621701));
                                    device.SetVDI36(entry.VDI36.All(char.IsDigit) ? entry.VDI36 : StringTable.sj(1641621701));
                                    device.SetVDI37(entry.VDI37.All(char.IsDigit) ? entry.VDI37 : StringTable.sj(1641621701));
                                    device.SetVDI38(entry.VDI38.All(char.IsDigit) ? entry.VDI38 : StringTable.sj(1641621701));
                                    device.SetVDI39(entry.VDI39.All(char.IsDigit) ? entry.VDI39 : StringTable.sj(1641621701));
                                    device.SetVDI40(entry.VDI40.All(char.IsDigit) ? entry.VDI40 : StringTable.sj(1641621701));
                                    device.SetVDI41(entry.VDI41.All(char.IsDigit) ? entry.VDI41 : StringTable.sj(1641621701));
                                    device.SetVDI42(entry.VDI42.All(char.IsDigit) ? entry.VDI42 : StringTable.sj(1641621701));
                                    device.SetVDI43(entry.VDI43.All(char.IsDigit) ? entry.VDI43 : StringTable.sj(1641621701));
                                    device.SetVDI44(entry.VDI44.All(char.IsDigit) ? entry.VDI44 : StringTable.sj(1641621701));
                                    device.SetVDI45(entry.VDI45.All(char.IsDigit) ? entry.VDI45 : StringTable.sj(1641621701));
                                    device.SetVDI46(entry.VDI46.All(char.IsDigit) ? entry.VDI46 : StringTable.sj(1641621701));
                                    device.SetVDI47(entry.VDI47.All(char.IsDigit) ? entry.VDI47 : StringTable.sj(1641621701));
                                    device.SetVDI48(entry.VDI48.All(char.IsDigit) ? entry.VDI48 : StringTable.sj(1641621701));
                                    device.SetVDI49(entry.VDI49.All(char.IsDigit) ? entry.VDI49 : StringTable.sj(1641621701));
                                    // After this line, all forty VDI columns of a matched device
                                    // hold either digits or the default string. The page pass
                                    // depends on this: it compares each value against the default
                                    // to blank it, and parses the rest into the totals.
                                    device.SetVDI50(entry.VDI50.All(char.IsDigit) ? entry.VDI50 : StringTable.sj(1641621701));
                                }
                                else
                                {
                                    // The flag is set only when no entry matches row.MatchesFunctionKey and the
                                    // function text is longer than 3 characters. Shorter or
                                    // matching texts leave it empty.
                                    if (DataRepository.Instance().GetFunktionsliste().FindAll(row.MatchesFunctionKey).Count() == 0 && device.Funktion_Funktionsliste.Length > 3)
                                    {
                                        // This flag value is what the page writes into each row's
                                        // Zusatzfmf slot. It goes in unchanged, without the
                                        // replace chain used for the other texts.
                                        device.SetZusatzfmf(StringTable.sj(1641664481));
                                    }
                                    else
                                    {
                                        device.SetZusatzfmf(string.Empty);
                                    }

                                    // Without a usable entry, all forty VDI columns are set to the
                                    // default string. The page then shows them blank, and they add
                                    // nothing to the totals unless the default itself parses as a
                                    // number.
                                    device.SetVDI11(StringTable.sj(1641621701));
                                    device.SetVDI12(StringTable.sj(1641621701));
                                    device.SetVDI13(StringTable.sj(1641621701));
                                    device.SetVDI14(StringTable.sj(1641621701));
                                    device.SetVDI15(StringTable.sj(1641621701));
                                    device.SetVDI16(StringTable.sj(1641621701));
                                    device.SetVDI17(StringTable.sj(1641621701));
                                    device.SetVDI18(StringTable.sj(1641621701));
                                    device.SetVDI19(StringTable.sj(1641621701));
                                    device.SetVDI20(StringTable.sj(1641621701));
                                    device.SetVDI21(StringTable.sj(1641621701));
                                    device.SetVDI22(StringTable.sj(1641621701));
                                    device.SetVDI23(StringTable.sj(1641621701));
                                    device.SetVDI24(StringTable.sj(1641621701));
                                    device.SetVDI25(StringTable.sj(1641621701));
                                    device.SetVDI26(StringTable.sj(1641621701));
                                    device.SetVDI27(StringTable.sj(1641621701));
                                    device.SetVDI28(StringTable.sj(1641621701));
                                    device.SetVDI29(StringTable.sj(1641621701));
                                    device.SetVDI30(StringTable.sj(1641621701));
                                    device.SetVDI31(StringTable.sj(1641621701));
                                    device.SetVDI32(StringTable.sj(1641621701));
                                    device.SetVDI33(StringTable.sj(1641621701));
                                    device.SetVDI34(StringTable.sj(1641621701));
                                    device.SetVDI35(StringTable.sj(1641621701));
                                    device.SetVDI36(StringTable.sj(1641621701));
                                    device.SetVDI37(StringTable.sj(1641621701));
                                    device.SetVDI38(StringTable.sj(1641621701));
                                    device.SetVDI39(StringTable.sj(1641621701));
                                    device.SetVDI40(StringTable.sj(1641621701));
                                    device.SetVDI41(StringTable.sj(1641621701));
                                    device.SetVDI42(StringTable.sj(1641621701));
                                    device.SetVDI43(StringTable.sj(1641621701));
                                    device.SetVDI44(StringTable.sj(1641621701));
                                    device.SetVDI45(StringTable.sj(1641621701));
                                    device.SetVDI46(StringTable.sj(1641621701));
                                    device.SetVDI47(StringTable.sj(1641621701));
                                    device.SetVDI48(StringTable.sj(1641621701));
                                    device.SetVDI49(StringTable.sj(1641621701));
                                    device.SetVDI50(StringTable.sj(1641621701));
                                    // The remark is cleared so the page does not show text left
                                    // over from an earlier export run on the same device object.
                                    device.SetFunktionBemerkung(string.Empty);
                                }
                            }
                        }

                        // The count pass gives each device a single count. A device listed twice
                        // is reset and counted again on its second visit, so it still ends with
                        // one count.
                        foreach (DeviceItem device in devices)
                        {
                            // All ten count columns are reset to the default string. This keeps a
                            // device from carrying counts from an earlier run, so it ends with at
                            // most one set column.
                            device.SetAnzahl1(StringTable.sj(1641621701));
                            device.SetAnzahl2(StringTable.sj(1641621701));
                            device.SetAnzahl3(StringTable.sj(1641621701));
                            device.SetAnzahl4(StringTable.sj(1641621701));
                            device.SetAnzahl5(StringTable.sj(1641621701));
                            device.SetAnzahl6(StringTable.sj(1641621701));
                            device.SetAnzahl7(StringTable.sj(1641621701));
                            device.SetAnzahl8(StringTable.sj(1641621701));
                            device.SetAnzahl9(StringTable.sj(1641621701));
                            device.SetAnzahl10(StringTable.sj(1641621701));

                            // Devices whose Art equals this table string get no count at all.
                            // Their count columns stay at the default and show blank on the pages.
                            if (device.Art != StringTable.sj(1641611681))
                            {
                                // The Kommunikation test chooses between two groups of five
                                // columns. A match uses columns 1 to 5; anything else uses columns
                                // 6 to 10, so each Art value maps to the same position in both
                                // groups.
                                if (device.Kommunikation == StringTable.sj(1641611747))
                                {
                                    // Each Art value raises one column by one. TryParse reads the
                                    // default just set and yields 0 if it does not parse, so the
                                    // column becomes 1. An Art that matches none of the five
                                    // values gets no count.
                                    if (device.Art == StringTable.sj(1641613072)) { int.TryParse(device.GetAnzahl2(), out int value); device.SetAnzahl2((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613065)) { int.TryParse(device.GetAnzahl5(), out int value); device.SetAnzahl5((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613287)) { int.TryParse(device.GetAnzahl1(), out int value); device.SetAnzahl1((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613058)) { int.TryParse(device.GetAnzahl3(), out int value); device.SetAnzahl3((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613115)) { int.TryParse(device.GetAnzahl4(), out int value); device.SetAnzahl4((1 + value).ToString()); }
                                }
                                else
                                {
                                    // This is the other group, with the same Art mapping shifted
                                    // by five. For example, the Art that uses column 2 above uses
                                    // column 7 here, and the Art that uses column 1 uses column 6.
                                    if (device.Art == StringTable.sj(1641613072)) { int.TryParse(device.GetAnzahl7(), out int value); device.SetAnzahl7((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613065)) { int.TryParse(device.GetAnzahl10(), out int value); device.SetAnzahl10((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613287)) { int.TryParse(device.GetAnzahl6(), out int value); device.SetAnzahl6((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613058)) { int.TryParse(device.GetAnzahl8(), out int value); device.SetAnzahl8((1 + value).ToString()); }
                                    else if (device.Art == StringTable.sj(1641613115)) { int.TryParse(device.GetAnzahl9(), out int value); device.SetAnzahl9((1 + value).ToString()); }
                                }
                            }
                        }

                        // Pages are built only when at least one device was matched. With none,
                        // the tree is refreshed without new pages.
                        if (devices.Count() > 0)
                        {
                            // The page pass walks the same matching child nodes as the first pass.
                            // New pages are added under each node as it is processed.
                            foreach (DocumentTreeItem node in selected.Items)
                            {
                                if (node.FunktionItem == StringTable.sj(1641613312))
                                {
                                    // The node's devices are taken from the collected, sorted
                                    // list. Their order on the pages follows the export row sort.
                                    List<DeviceItem> nodeDevices = new List<DeviceItem>();

                                    foreach (DocumentTreeItem item in node.Items)
                                    {
                                        // The thirteen-field test repeats here, applied to devices
                                        // instead of export rows. A device listed twice in devices
                                        // is taken twice, so it fills two slots.
                                        nodeDevices.AddRange(devices.FindAll(delegate (DeviceItem candidate) { return candidate.Projektkennzeichen == item.Projektkennzeichen && candidate.Bestimmungsmerkmal_Kennbuchstabe_Selvinex == item.BestimmungsmerkmalKennbuchstabeSelvinex && candidate.Bestimmungsmerkmal_Ganzeszahl_Selvinex == item.BestimmungsmerkmalGanzeszahlSelvinex && candidate.Bestimmungsmerkmal_Laufende_Nummer == item.BestimmungsmerkmalLaufendeNummer && candidate.Bestimmungsmerkmal_Generationskennziffer == item.BestimmungsmerkmalGenerationskennziffer && candidate.Bestimmungsmerkmal_Schild_Kennung == item.BestimmungsmerkmalSchildKennung1 && candidate.Bestimmungsmerkmal_Geraete_Kennung == item.BestimmungsmerkmalGeraeteKennung1 && candidate.Bestimmungsmerkmal_Kennbuchstabe_Produktion == item.BestimmungsmerkmalKennbuchstabeProduktion && candidate.Bestimmungsmerkmal_Ganzeszahl_Produktion == item.BestimmungsmerkmalGanzeszahlProduktion && candidate.Bestimmungsmerkmal_Firmenident == item.BestimmungsmerkmalFirmenident && candidate.Bestimmungsmerkmal_Bestehend == item.BestimmungsmerkmalBestehend && candidate.Bestimmungsmerkmal_Andere_Kennung == item.BestimmungsmerkmalAndereKennung && candidate.Bestimmungsmerkmal_Bestehend_Vari == item.BestimmungsmerkmalBestehendVari; }));
                                    }

                                    // A node whose grandchildren match no device gets no pages and
                                    // keeps its current children.
                                    if (nodeDevices.Count() > 0)
                                    {
                                        // The distinct Anlage values are kept in order of first
                                        // appearance. Pages are written in this order, so the sort
                                        // decides which Anlage comes first.
                                        List<string> anlagen = new List<string>();

                                        foreach (DeviceItem device in nodeDevices)
                                        {
                                            if (!anlagen.Contains(device.Anlage))
                                            {
                                                anlagen.Add(device.Anlage);
                                            }
                                        }
                                        
                                        // totals is declared outside the Anlage loop but created
                                        // anew for each Anlage, so sums never mix Anlage groups.
                                        DeviceItem totals;
                                        DocumentTreeItem page;
                                        // Page numbers start at 1 for each node and continue
                                        // across all Anlage groups of that node. For example, two
                                        // groups of one page each are numbered 1 and 2.
                                        int pageNumber = 1;

                                        foreach (string anlage in anlagen)
                                        {
                                            List<DeviceItem> rows = new List<DeviceItem>();
                                            // The exact string comparison groups devices by
                                            // Anlage, including the devices whose Anlage was
                                            // cleared in the first pass.
                                            rows.AddRange(nodeDevices.FindAll(delegate (DeviceItem candidate) { return candidate.Anlage == anlage; }));

                                            if (rows.Count() > 0)
                                            {
                                                // A fresh totals object starts each Anlage. Its
                                                // count and VDI values count as 0 in the sums unless
                                                // their initial text parses as a number.
                                                totals = new DeviceItem();
                                                // The first page holds 25 rows; each later page
                                                // gives one slot to the carried totals and holds 24
                                                // rows. For 60 rows: 60 - 25 = 35, 35 / 24 = 1 with
                                                // remainder 11, so 2 plus the first page gives 3
                                                // pages. These hold 25, 24 and 11 rows.
                                                int pageCount = 0;

                                                // Up to 25 rows fit on one page, so no page needs a
                                                // carry slot.
                                                if (rows.Count() <= 25)
                                                {
                                                    pageCount = 1;
                                                }
                                                else
                                                {
                                                    // For 49 rows, i is 24, which gives exactly one
                                                    // extra page with no remainder, so 2 pages in total
                                                    // holding 25 and 24 rows.
                                                    int i = rows.Count() - 25;
                                                    pageCount = i / 24;
                                                    if (i % 24 > 0)
                                                    {
                                                        pageCount += 1;
                                                    }
                                                    pageCount += 1;
                                                }

                                                // index points at the next device to place. It
                                                // continues across the pages of this Anlage and
                                                // equals the row count once every row is placed.
                                                int index = 0;
                                                // carryOver is false on the first page so that slot
                                                // 1 gets a device. It is set after each page is
                                                // written, so every later page opens with a totals
                                                // slot.
                                                bool carryOver = false;

                                                // x counts the pages from 1 to pageCount and is only
                                                // compared with 1 for the header test. Page
                                                // numbering uses pageNumber instead.
                                                for (int x = 1; x < pageCount + 1; x++)
                                                {
                                                    // Each page becomes a new tree node with a fresh
                                                    // GUID. That GUID also names its file, so pages
                                                    // never share a file.
                                                    page = new DocumentTreeItem();
                                                    page.NameItem = pageNumber.ToString();
                                                    // Description and hint get the same RenderSecondary
                                                    // text, built from the selected node and the Anlage
                                                    // and Gewerk of the device at the current index,
                                                    // then passed through the five-step Replace chain
                                                    // used for every text on the page.
                                                    page.BeschreibungItem = anlageResolver.RenderSecondary(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                                    page.FunktionItem = StringTable.sj(1641657457);
                                                    page.HinweisItem = anlageResolver.RenderSecondary(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                                    page.GuidItem = Guid.NewGuid();
                                                    // Seite and Zähler get the default table string, and
                                                    // LinkItem is emptied. The image field gets its own
                                                    // table string.
                                                    page.Seite = StringTable.sj(1641621701);
                                                    page.Zähler = StringTable.sj(1641621701);
                                                    page.LinkItem = string.Empty;
                                                    page.ImgItem = StringTable.sj(1641659164);

                                                    // The page is added to the tree before its file
                                                    // exists. If copying or writing fails, the node
                                                    // stays in the tree.
                                                    node.Items.Add(page);
                                                    
                                                    // The template in the application's base directory
                                                    // is copied into the selected node's folder under
                                                    // the page GUID. File.Copy without an overwrite flag
                                                    // throws if the target exists, and the new GUID
                                                    // keeps the name unused.
                                                    File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641664479), AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200));

                                                    // The replacer receives two table strings and true.
                                                    // The first of them also opens every slot
                                                    // placeholder built below, so the template's
                                                    // placeholders must use the same string.
                                                    FastReplacer replacer = new FastReplacer(StringTable.sj(1641663198), StringTable.sj(1641660596), true);

                                                    // The copied template text is loaded into the
                                                    // replacer. All replacements below work on this
                                                    // text, and the result is written back to the same
                                                    // file at the end of the page.
                                                    replacer.Append(File.ReadAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200)));

                                                    // carryOver is set after every page, and x is 1 on
                                                    // the first, so the header is filled on every page.
                                                    // It uses the device at the current index, which is
                                                    // the first device placed on this page.
                                                    if (carryOver || x == 1)
                                                    {
                                                        // The first header placeholder is emptied, and the
                                                        // next two receive the rendered Anlage text and the
                                                        // device's Anlage description, both passed through
                                                        // the same Replace chain as the page node texts.
                                                        replacer.Replace(StringTable.sj(1641663190), string.Empty);
                                                        replacer.Replace(StringTable.sj(1641663169), anlageResolver.RenderSecondary(selected.VorBmkItem, selected.BmkItem, rows[index].Anlage, rows[index].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        replacer.Replace(StringTable.sj(1641663031), rows[index].AnlageBeschreibung.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                    }

                                                    // Every template has 25 slots, numbered 1 to 25. A
                                                    // slot takes a device, the carried totals or blanks,
                                                    // so no slot placeholder is left in the file.
                                                    for (int i = 1; i < 26; i++)
                                                    {
                                                        string key = i.ToString();

                                                        // Single-digit slot numbers get the default table
                                                        // string put in front. Two-digit numbers from 10 to
                                                        // 25 are used as they are, so placeholder names
                                                        // differ only by their suffix.
                                                        if (key.Length < 2)
                                                        {
                                                            key = StringTable.sj(1641621701) + key;
                                                        }

                                                        // Slots are filled while devices remain. When the
                                                        // count is not a multiple of the page size, the last
                                                        // page ends with blank slots.
                                                        if (index < rows.Count())
                                                        {
                                                            // The carry slot shows the running totals of earlier
                                                            // pages. It does not consume a device, so index
                                                            // stays where it is, and this page places at most 24
                                                            // devices.
                                                            if (carryOver)
                                                            {
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663010), string.Empty);
                                                                // The number, text and remark columns of the carry
                                                                // slot are emptied. The column that holds the device
                                                                // text in normal slots receives a fixed table string
                                                                // instead.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663068), StringTable.sj(1641663062));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663045), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663103), string.Empty);
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663081), string.Empty);
                                                                // In the carry slot, each count and VDI column shows
                                                                // the totals so far. A total equal to the default
                                                                // string is shown blank, as in normal slots.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663075), totals.GetAnzahl1() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl1());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663389), totals.GetAnzahl2() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl2());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663383), totals.GetAnzahl3() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl3());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663361), totals.GetAnzahl4() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl4());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663419), totals.GetAnzahl5() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl5());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663413), totals.GetAnzahl6() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl6());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663407), totals.GetAnzahl7() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl7());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663449), totals.GetAnzahl8() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl8());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663443), totals.GetAnzahl9() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl9());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663437), totals.GetAnzahl10() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl10());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663431), totals.GetVDI11() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI11());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663473), totals.GetVDI12() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI12());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663467), totals.GetVDI13() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI13());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663461), totals.GetVDI14() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI14());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663263), totals.GetVDI15() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI15());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663241), totals.GetVDI16() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI16());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663235), totals.GetVDI17() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI17());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663293), totals.GetVDI18() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI18());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663287), totals.GetVDI19() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI19());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663265), totals.GetVDI20() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI20());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663323), totals.GetVDI21() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI21());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663317), totals.GetVDI22() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI22());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663311), totals.GetVDI23() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI23());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663353), totals.GetVDI24() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI24());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663347), totals.GetVDI25() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI25());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663341), totals.GetVDI26() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI26());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663335), totals.GetVDI27() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI27());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662609), totals.GetVDI28() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI28());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662603), totals.GetVDI29() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI29());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662597), totals.GetVDI30() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI30());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662655), totals.GetVDI31() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI31());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662633), totals.GetVDI32() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI32());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662627), totals.GetVDI33() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI33());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662685), totals.GetVDI34() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI34());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662679), totals.GetVDI35() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI35());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662657), totals.GetVDI36() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI36());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662715), totals.GetVDI37() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI37());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662709), totals.GetVDI38() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI38());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662703), totals.GetVDI39() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI39());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662489), totals.GetVDI40() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI40());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662483), totals.GetVDI41() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI41());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662477), totals.GetVDI42() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI42());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662471), totals.GetVDI43() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI43());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662513), totals.GetVDI44() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI44());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662507), totals.GetVDI45() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI45());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662501), totals.GetVDI46() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI46());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662559), totals.GetVDI47() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI47());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662537), totals.GetVDI48() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI48());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662531), totals.GetVDI49() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI49());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662589), totals.GetVDI50() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI50());
                                                                // The Zusatzfmf column of the carry slot is left
                                                                // empty, since totals keep no flag.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641664503), string.Empty);

                                                                // Only the first slot of a page can be a carry slot.
                                                                // Later slots on the same page fall into the device
                                                                // branch.
                                                                carryOver = false;
                                                            }
                                                            else
                                                            {
                                                                // The running number is index + 1. It continues
                                                                // across the pages of one Anlage and restarts at 1
                                                                // for the next, because index is reset per Anlage.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663010), (index + 1).ToString());
                                                                // The main slot text comes from RenderTokensFull. It
                                                                // receives the selected node's fields and about
                                                                // twenty of the device's fields, including the
                                                                // Anlage resolved again through SelectValue with the
                                                                // device's Gewerk.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663068), anlageResolver.RenderTokensFull(selected.VorBmkItem, selected.BmkItem, anlageResolver.SelectValue(rows[index].Anlage, rows[index].GetGewerk()), rows[index].GetGewerk(), rows[index].Betriebsmittel_Vorzeichen, rows[index].GetBetriebsmittel_Zähler(), rows[index].Betriebsmittel_Funktionstext, rows[index].GetTechnischeAngabe(), rows[index].GetGraviertext(), rows[index].Betriebsmittel_Montageort, rows[index].Vorzeichen, rows[index].Zähler, rows[index].Kommunikation, rows[index].Art, rows[index].Typ, rows[index].Funktion, rows[index].FunktionKurz, rows[index].Signal, rows[index].Bemerkung, rows[index].Sonstiges, rows[index].Funktion_Funktionsliste, rows[index].Zusatzfeld).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                // Function text and Funktion are joined by a table
                                                                // string, then passed through the same Replace chain
                                                                // as the other texts.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663045), (rows[index].Betriebsmittel_Funktionstext + StringTable.sj(1641629284) + rows[index].Funktion).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                // Remark and Sonstiges each go through the Replace
                                                                // chain. Both values were set by the earlier passes
                                                                // or read from the loaded devices.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663103), rows[index].GetFunktionBemerkung().Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663081), rows[index].Sonstiges.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                                // Each count and VDI column shows the device's
                                                                // value, or blank when the value equals the default
                                                                // string, so unset columns stay empty in the page.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663075), rows[index].GetAnzahl1() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl1());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663389), rows[index].GetAnzahl2() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl2());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663383), rows[index].GetAnzahl3() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl3());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663361), rows[index].GetAnzahl4() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl4());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663419), rows[index].GetAnzahl5() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl5());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663413), rows[index].GetAnzahl6() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl6());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663407), rows[index].GetAnzahl7() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl7());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663449), rows[index].GetAnzahl8() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl8());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663443), rows[index].GetAnzahl9() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl9());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663437), rows[index].GetAnzahl10() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetAnzahl10());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663431), rows[index].GetVDI11() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI11());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663473), rows[index].GetVDI12() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI12());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663467), rows[index].GetVDI13() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI13());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663461), rows[index].GetVDI14() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI14());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663263), rows[index].GetVDI15() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI15());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663241), rows[index].GetVDI16() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI16());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663235), rows[index].GetVDI17() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI17());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663293), rows[index].GetVDI18() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI18());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663287), rows[index].GetVDI19() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI19());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663265), rows[index].GetVDI20() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI20());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663323), rows[index].GetVDI21() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI21());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663317), rows[index].GetVDI22() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI22());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663311), rows[index].GetVDI23() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI23());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663353), rows[index].GetVDI24() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI24());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663347), rows[index].GetVDI25() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI25());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663341), rows[index].GetVDI26() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI26());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641663335), rows[index].GetVDI27() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI27());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662609), rows[index].GetVDI28() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI28());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662603), rows[index].GetVDI29() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI29());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662597), rows[index].GetVDI30() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI30());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662655), rows[index].GetVDI31() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI31());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662633), rows[index].GetVDI32() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI32());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662627), rows[index].GetVDI33() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI33());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662685), rows[index].GetVDI34() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI34());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662679), rows[index].GetVDI35() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI35());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662657), rows[index].GetVDI36() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI36());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662715), rows[index].GetVDI37() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI37());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662709), rows[index].GetVDI38() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI38());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662703), rows[index].GetVDI39() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI39());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662489), rows[index].GetVDI40() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI40());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662483), rows[index].GetVDI41() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI41());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662477), rows[index].GetVDI42() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI42());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662471), rows[index].GetVDI43() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI43());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662513), rows[index].GetVDI44() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI44());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662507), rows[index].GetVDI45() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI45());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662501), rows[index].GetVDI46() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI46());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662559), rows[index].GetVDI47() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI47());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662537), rows[index].GetVDI48() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI48());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662531), rows[index].GetVDI49() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI49());
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641662589), rows[index].GetVDI50() == StringTable.sj(1641621701) ? string.Empty : rows[index].GetVDI50());
                                                                // Zusatzfmf goes into the page as it is, without the
                                                                // Replace chain used for the text columns.
                                                                replacer.Replace(StringTable.sj(1641663198) + key + StringTable.sj(1641664503), rows[index].GetZusatzfmf());

                                                                // Each count and VDI value of the device is added
                                                                // into totals. TryParse yields 0 for text that does
                                                                // not parse, so defaults add nothing. For example, a
                                                                // total of 3 and a row value of 1 give 4.
                                                                int.TryParse(rows[index].GetAnzahl1(), out int add);
                                                                int.TryParse(totals.GetAnzahl1(), out int and);
                                                                totals.SetAnzahl1((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl2(), out add);
                                                                int.TryParse(totals.GetAnzahl2(), out and);
                                                                totals.SetAnzahl2((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl3(), out add);
                                                                int.TryParse(totals.GetAnzahl3(), out and);
                                                                totals.SetAnzahl3((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl4(), out add);
                                                                int.TryParse(totals.GetAnzahl4(), out and);
                                                                totals.SetAnzahl4((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl5(), out add);
                                                                int.TryParse(totals.GetAnzahl5(), out and);
                                                                totals.SetAnzahl5((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl6(), out add);
                                                                int.TryParse(totals.GetAnzahl6(), out and);
                                                                totals.SetAnzahl6((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl7(), out add);
                                                                int.TryParse(totals.GetAnzahl7(), out and);
                                                                totals.SetAnzahl7((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl8(), out add);
                                                                int.TryParse(totals.GetAnzahl8(), out and);
                                                                totals.SetAnzahl8((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl9(), out add);
                                                                int.TryParse(totals.GetAnzahl9(), out and);
                                                                totals.SetAnzahl9((add + and).ToString());
                                                                int.TryParse(rows[index].GetAnzahl10(), out add);
                                                                int.TryParse(totals.GetAnzahl10(), out and);
                                                                totals.SetAnzahl10((add + and).ToString());
                                                                // The VDI columns are summed the same way as the
                                                                // counts, since the function-list pass left only
                                                                // digits or the default in them. The variables add
                                                                // and and are reused for every column.
                                                                int.TryParse(rows[index].GetVDI11(), out add);
                                                                int.TryParse(totals.GetVDI11(), out and);
                                                                totals.SetVDI11((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI12(), out add);
                                                                int.TryParse(totals.GetVDI12(), out and);
                                                                totals.SetVDI12((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI13(), out add);
                                                                int.TryParse(totals.GetVDI13(), out and);
                                                                totals.SetVDI13((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI14(), out add);
                                                                int.TryParse(totals.GetVDI14(), out and);
                                                                totals.SetVDI14((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI15(), out add);
                                                                int.TryParse(totals.GetVDI15(), out and);
                                                                totals.SetVDI15((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI16(), out add);
                                                                int.TryParse(totals.GetVDI16(), out and);
                                                                totals.SetVDI16((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI17(), out add);
                                                                int.TryParse(totals.GetVDI17(), out and);
                                                                totals.SetVDI17((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI18(), out add);
                                                                int.TryParse(totals.GetVDI18(), out and);
                                                                totals.SetVDI18((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI19(), out add);
                                                                int.TryParse(totals.GetVDI19(), out and);
                                                                totals.SetVDI19((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI20(), out add);
                                                                int.TryParse(totals.GetVDI20(), out and);
                                                                totals.SetVDI20((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI21(), out add);
                                                                int.TryParse(totals.GetVDI21(), out and);
                                                                totals.SetVDI21((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI22(), out add);
                                                                int.TryParse(totals.GetVDI22(), out and);
                                                                totals.SetVDI22((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI23(), out add);
                                                                int.TryParse(totals.GetVDI23(), out and);
                                                                totals.SetVDI23((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI24(), out add);
                                                                int.TryParse(totals.GetVDI24(), out and);
                                                                totals.SetVDI24((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI25(), out add);
                                                                int.TryParse(totals.GetVDI25(), out and);
                                                                totals.SetVDI25((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI26(), out add);
                                                                int.TryParse(totals.GetVDI26(), out and);
                                                                totals.SetVDI26((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI27(), out add);
                                                                int.TryParse(totals.GetVDI27(), out and);
                                                                totals.SetVDI27((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI28(), out add);
                                                                int.TryParse(totals.GetVDI28(), out and);
                                                                totals.SetVDI28((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI29(), out add);
                                                                int.TryParse(totals.GetVDI29(), out and);
                                                                totals.SetVDI29((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI30(), out add);
                                                                int.TryParse(totals.GetVDI30(), out and);
                                                                totals.SetVDI30((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI31(), out add);
                                                                int.TryParse(totals.GetVDI31(), out and);
                                                                totals.SetVDI31((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI32(), out add);
                                                                int.TryParse(totals.GetVDI32(), out and);
                                                                totals.SetVDI32((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI33(), out add);
                                                                int.TryParse(totals.GetVDI33(), out and);
                                                                totals.SetVDI33((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI34(), out add);
                                                                int.TryParse(totals.GetVDI34(), out and);
                                                                totals.SetVDI34((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI35(), out add);
                                                                int.TryParse(totals.GetVDI35(), out and);
                                                                totals.SetVDI35((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI36(), out add);
                                                                int.TryParse(totals.GetVDI36(), out and);
                                                                totals.SetVDI36((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI37(), out add);
                                                                int.TryParse(totals.GetVDI37(), out and);
                                                                totals.SetVDI37((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI38(), out add);
                                                                int.TryParse(totals.GetVDI38(), out and);
                                                                totals.SetVDI38((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI39(), out add);
                                                                int.TryParse(totals.GetVDI39(), out and);
                                                                totals.SetVDI39((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI40(), out add);
                                                                int.TryParse(totals.GetVDI40(), out and);
                                                                totals.SetVDI40((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI41(), out add);
                                                                int.TryParse(totals.GetVDI41(), out and);
                                                                totals.SetVDI41((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI42(), out add);
                                                                int.TryParse(totals.GetVDI42(), out and);
                                                                totals.SetVDI42((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI43(), out add);
                                                                int.TryParse(totals.GetVDI43(), out and);
                                                                totals.SetVDI43((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI44(), out add);
                                                                int.TryParse(totals.GetVDI44(), out and);
                                                                totals.SetVDI44((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI45(), out add);
                                                                int.TryParse(totals.GetVDI45(), out and);
                                                                totals.SetVDI45((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI46(), out add);
                                                                int.TryParse(totals.GetVDI46(), out and);
                                                                totals.SetVDI46((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI47(), out add);
                                                                int.TryParse(totals.GetVDI47(), out and);
                                                                totals.SetVDI47((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI48(), out add);
                                                                int.TryParse(totals.GetVDI48(), out and);
                                                                totals.SetVDI48((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI49(), out add);
                                                                int.TryParse(totals.GetVDI49(), out and);
                                                                totals.SetVDI49((add + and).ToString());
                                                                int.TryParse(rows[index].GetVDI50(), out add);
                                                                int.TryParse(totals.GetVDI50(), out and);
                                                                totals.SetVDI50((add + and).ToString());
                                                                // index advances only here, after a device has been
                                                                // written and summed. Carry slots and blank slots
                                                                // leave it unchanged.
                                                                index++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Once the devices are used up, all placeholders of
                                                            // the remaining slots are emptied, so no placeholder
                                                            // text is left in the written page.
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

                                                    // The page footer shows totals that include every
                                                    // device placed so far in this Anlage. The last page
                                                    // of a group therefore shows the sum for the whole
                                                    // group.
                                                    replacer.Replace(StringTable.sj(1641662583), totals.GetAnzahl1() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl1());
                                                    replacer.Replace(StringTable.sj(1641662563), totals.GetAnzahl2() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl2());
                                                    replacer.Replace(StringTable.sj(1641662879), totals.GetAnzahl3() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl3());
                                                    replacer.Replace(StringTable.sj(1641662859), totals.GetAnzahl4() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl4());
                                                    replacer.Replace(StringTable.sj(1641662855), totals.GetAnzahl5() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl5());
                                                    replacer.Replace(StringTable.sj(1641662899), totals.GetAnzahl6() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl6());
                                                    replacer.Replace(StringTable.sj(1641662895), totals.GetAnzahl7() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl7());
                                                    replacer.Replace(StringTable.sj(1641662939), totals.GetAnzahl8() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl8());
                                                    replacer.Replace(StringTable.sj(1641662935), totals.GetAnzahl9() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl9());
                                                    replacer.Replace(StringTable.sj(1641662915), totals.GetAnzahl10() == StringTable.sj(1641621701) ? string.Empty : totals.GetAnzahl10());
                                                    replacer.Replace(StringTable.sj(1641662975), totals.GetVDI11() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI11());
                                                    replacer.Replace(StringTable.sj(1641662955), totals.GetVDI12() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI12());
                                                    replacer.Replace(StringTable.sj(1641662951), totals.GetVDI13() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI13());
                                                    replacer.Replace(StringTable.sj(1641662739), totals.GetVDI14() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI14());
                                                    replacer.Replace(StringTable.sj(1641662735), totals.GetVDI15() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI15());
                                                    replacer.Replace(StringTable.sj(1641662779), totals.GetVDI16() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI16());
                                                    replacer.Replace(StringTable.sj(1641662775), totals.GetVDI17() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI17());
                                                    replacer.Replace(StringTable.sj(1641662755), totals.GetVDI18() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI18());
                                                    replacer.Replace(StringTable.sj(1641662815), totals.GetVDI19() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI19());
                                                    replacer.Replace(StringTable.sj(1641662795), totals.GetVDI20() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI20());
                                                    replacer.Replace(StringTable.sj(1641662791), totals.GetVDI21() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI21());
                                                    replacer.Replace(StringTable.sj(1641662835), totals.GetVDI22() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI22());
                                                    replacer.Replace(StringTable.sj(1641662831), totals.GetVDI23() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI23());
                                                    // The footer placeholders are single table strings
                                                    // with no slot number, so each appears once per
                                                    // template. The default string is again shown blank.
                                                    replacer.Replace(StringTable.sj(1641664155), totals.GetVDI24() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI24());
                                                    replacer.Replace(StringTable.sj(1641664151), totals.GetVDI25() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI25());
                                                    replacer.Replace(StringTable.sj(1641664131), totals.GetVDI26() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI26());
                                                    replacer.Replace(StringTable.sj(1641664191), totals.GetVDI27() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI27());
                                                    replacer.Replace(StringTable.sj(1641664171), totals.GetVDI28() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI28());
                                                    replacer.Replace(StringTable.sj(1641664167), totals.GetVDI29() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI29());
                                                    replacer.Replace(StringTable.sj(1641664211), totals.GetVDI30() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI30());
                                                    replacer.Replace(StringTable.sj(1641664207), totals.GetVDI31() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI31());
                                                    replacer.Replace(StringTable.sj(1641664251), totals.GetVDI32() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI32());
                                                    replacer.Replace(StringTable.sj(1641664247), totals.GetVDI33() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI33());
                                                    replacer.Replace(StringTable.sj(1641664227), totals.GetVDI34() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI34());
                                                    replacer.Replace(StringTable.sj(1641664031), totals.GetVDI35() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI35());
                                                    replacer.Replace(StringTable.sj(1641664011), totals.GetVDI36() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI36());
                                                    replacer.Replace(StringTable.sj(1641664007), totals.GetVDI37() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI37());
                                                    replacer.Replace(StringTable.sj(1641664051), totals.GetVDI38() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI38());
                                                    replacer.Replace(StringTable.sj(1641664047), totals.GetVDI39() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI39());
                                                    replacer.Replace(StringTable.sj(1641664091), totals.GetVDI40() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI40());
                                                    replacer.Replace(StringTable.sj(1641664087), totals.GetVDI41() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI41());
                                                    replacer.Replace(StringTable.sj(1641664067), totals.GetVDI42() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI42());
                                                    replacer.Replace(StringTable.sj(1641664127), totals.GetVDI43() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI43());
                                                    replacer.Replace(StringTable.sj(1641664107), totals.GetVDI44() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI44());
                                                    replacer.Replace(StringTable.sj(1641664103), totals.GetVDI45() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI45());
                                                    replacer.Replace(StringTable.sj(1641664403), totals.GetVDI46() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI46());
                                                    replacer.Replace(StringTable.sj(1641664399), totals.GetVDI47() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI47());
                                                    replacer.Replace(StringTable.sj(1641664443), totals.GetVDI48() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI48());
                                                    replacer.Replace(StringTable.sj(1641664439), totals.GetVDI49() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI49());
                                                    replacer.Replace(StringTable.sj(1641664419), totals.GetVDI50() == StringTable.sj(1641621701) ? string.Empty : totals.GetVDI50());
                                                    // The replaced text overwrites the copied template
                                                    // under the page GUID. Each page file is finished
                                                    // here, before the next page starts.
                                                    File.WriteAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selected.GuidItem.ToString() + StringTable.sj(1641615171) + page.GuidItem.ToString() + StringTable.sj(1641615200), replacer.ToString());

                                                    // Setting carryOver here makes the first slot of the
                                                    // next page a carry slot. It is also what makes the
                                                    // header test true for every later page.
                                                    carryOver = true;

                                                    // The page number is raised for every page written,
                                                    // across all Anlage groups of the node.
                                                    pageNumber++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The tree is refreshed once, after all pages have been added. It is not
                        // reached when an exception occurs.
                        RefreshItem(selected);
                    }
                }
            }
            catch (Exception ex)
            {
                // The stack trace is shown as the message text and the exception message as the
                // caption. The export stops without undoing earlier work.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // GC.Collect with no arguments forces a blocking collection of all generations. It
            // runs after both success and a caught failure.
            GC.Collect();
            // Setting the override to null restores each element's own cursor.
            Mouse.OverrideCursor = null;
        }
    }
}
