/*
 * Builds label sheets for the function items under the node selected in ItemTree. It resolves
 * Anlage values on the equipment rows, copies those rows' fields onto the loaded devices, fills or
 * defaults each device's VDI11–VDI50 values from the Funktionsliste, and sums matching devices
 * into one summary per export row. The summaries are then split by Anlage into pages of 25 line
 * slots. Each page is a template file copied into the project folder, filled by token replacement
 * through FastReplacer, and added as a child tree item. Totals run across all pages of one Anlage
 * and reappear as a carry line at the top of each following page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Diagnostics;
using DiagramDesigner;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Rhetos.Utilities;
using Newtonsoft.Json;
using DiagramDesigner.Klassen;
using System.Printing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using System.Diagnostics.CodeAnalysis;
using Spire.Pdf;
using Spire.Pdf.Widget;
using Spire.Pdf.Fields;
using System.Windows.Markup;
using OfficeOpenXml;





using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {

        #region "ExcelExportFunktionen"

        /// <summary>
        /// Click handler for this step. It passes straight through to ExportLabelSheets, so the
        /// wait cursor, error reporting and tree refresh all happen there, and ExportLabelSheets
        /// can also be called without a UI event.
        /// </summary>
        private void OnStepGClicked(object sender, RoutedEventArgs e)
        {
            ExportLabelSheets();
        }

        /// <summary>
        /// Runs the whole export in five stages that must stay in this order: resolve Anlage values
        /// on the equipment rows, copy row fields onto devices, set function data and VDI values on
        /// each device, build one summary per row, and render pages. Each stage reads what the
        /// previous one wrote onto shared objects, so reordering them would render stale or default
        /// values. An exception stops the remaining stages; pages, tree items and files written
        /// before it stay in place.
        /// </summary>
        public void ExportLabelSheets()
        {
            // The wait cursor is set outside the try and cleared after the catch, so it is reset
            // both after success and after a caught exception.
            Mouse.OverrideCursor = Cursors.Wait;
            // Everything from reading the selection to refreshing the tree sits in one try. The
            // catch swallows every Exception, showing the stack trace as the message text and the
            // exception message as the caption.
            try
            {
                // The selection is read once and then used for both load paths, both tree walks
                // and every page header. The as-cast yields null when the selected item is not a
                // DocumentTreeItem, and the dereference on the next line then lands in the catch
                // block.
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                // The path is made of the project folder, the sj(1641615171) value, the selected
                // item's GUID and the sj(1641615227) value. LoadEquipments receives the identical
                // path further down, and equipmentItems is queried right after this call.
                LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                // exportRows gathers the equipment rows of every qualifying function item. After
                // sorting, it drives the device updates, the grouping and, through the grouped
                // list, the order of lines on the sheets.
                List<ExcelExport_Betriebsmittel> exportRows = new List<ExcelExport_Betriebsmittel>();
                List<DeviceItem> assignedItems = new List<DeviceItem>();
                List<string> anlagen = new List<string>();
                // Only the direct children of the selection are examined, and of those only the
                // ones whose FunktionItem equals the sj(1641613312) value. The rendering pass
                // repeats the same test, so both passes see the same function items in the same
                // order.
                foreach (DocumentTreeItem functionItem in selectedItem.Items)
                {
                    if (functionItem.FunktionItem == StringTable.sj(1641613312))
                    {
                        // functionRows is rebuilt for each function item, so the Anlage resolution
                        // and Gewerk below use that function item's BmkItem, BeschreibungItem and
                        // AnlageGewerk. A row reached from two function items is the same object:
                        // the later function item's values overwrite the earlier ones, and the row
                        // is added to exportRows twice.
                        List<ExcelExport_Betriebsmittel> functionRows = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem childItem in functionItem.Items)
                        {
                            // Rows are matched by comparing their L_Anlage with each grandchild's
                            // Anlagennummer. Two grandchildren with the same Anlagennummer add the
                            // same rows twice. FindAll keeps the equipmentItems order within each
                            // grandchild.
                            functionRows.AddRange(equipmentItems.FindAll(candidate => candidate.L_Anlage == childItem.Anlagennummer));
                        }
                        // The rows are objects shared with equipmentItems, because assigning their
                        // properties inside foreach only compiles for reference types. The writes
                        // in this loop therefore change those list entries as well.
                        foreach (ExcelExport_Betriebsmittel functionRow in functionRows)
                        {

                            // An empty result from SelectValue for the function item's BmkItem and
                            // the row's L_Anlage means there is no resolved Anlage. The row then
                            // gets an empty Anlage and uses the function item's own
                            // BeschreibungItem as its description.
                            if (anlageResolver.SelectValue(functionItem.BmkItem, functionRow.L_Anlage) == string.Empty)
                            {
                                // Rows left with an empty Anlage all share the same key, so in the
                                // next stages they match devices whose Anlage equals the empty
                                // string.
                                functionRow.Anlage = string.Empty;
                                functionRow.AnlageBeschreibung = functionItem.BeschreibungItem;
                            }
                            else
                            {
                                // SelectValue is called again here with the same arguments.
                                // SelectAlternate receives both candidate descriptions, the
                                // function item's BeschreibungItem and the row's
                                // L_Anlagenbeschreibung, plus the same two keys, and its result
                                // becomes AnlageBeschreibung.
                                functionRow.Anlage = anlageResolver.SelectValue(functionItem.BmkItem, functionRow.L_Anlage);
                                functionRow.AnlageBeschreibung = anlageResolver.SelectAlternate(functionItem.BmkItem, functionRow.L_Anlage, functionItem.BeschreibungItem, functionRow.L_Anlagenbeschreibung);
                            }
                            // Gewerk is taken from the function item in both branches. It is one
                            // of the eight keys compared during grouping, so a device only joins
                            // the summary of a row with the same Gewerk.
                            functionRow.Gewerk = functionItem.AnlageGewerk;
                        }
                        // exportRows holds references to the equipmentItems entries, in function
                        // item order and then grandchild order until the sort below.
                        exportRows.AddRange(functionRows);
                    }
                }
                // SortItemsMultiKey returns the list that replaces exportRows. The resulting order
                // decides which row's fields stay on a device when several rows share an Anlage.
                // It also sets the order of the summaries, and so the order of lines within each
                // Anlage on the sheets.
                exportRows = SortItemsMultiKey(exportRows);
                // anlagen collects each resolved Anlage once. The Contains check keeps duplicates
                // out, and the list keeps the sorted order in which the values first appear.
                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    if (!anlagen.Contains(exportRow.Anlage))
                    {
                        anlagen.Add(exportRow.Anlage);
                    }

                }

                // Called after the Anlage resolution and the sort, with the same path as
                // LoadItems. bmItems is read from the next loop on, and the device updates below
                // write into its entries.
                LoadEquipments(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                //Hier werden alle Betriebsmittel bestimmt, die zu den jeweiligen Anlagenkenungen zugeordnet werden sollen.

                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    // A fresh list is built for each sorted row. It holds the devices whose
                    // current Anlage equals the row's resolved Anlage, so a device is only touched
                    // if its stored Anlage already has that exact form.
                    List<DeviceItem> matches = new List<DeviceItem>();
                    // Matching uses exact, case-sensitive string equality on Anlage; a null Anlage
                    // never equals an empty one.
                    matches.AddRange(bmItems.FindAll(item => item.Anlage == exportRow.Anlage));
                    foreach (DeviceItem match in matches)
                    {
                        // Every field is overwritten for each matching row. When several sorted
                        // rows share one Anlage, each device ends with the values of the last of
                        // them. Example: rows R1 and R2, both with Anlage A and with Funktionstext
                        // F1 and F2, leave every device of A with F2. Anlage itself is reassigned
                        // to the value it was matched on.
                        match.Anlage = exportRow.Anlage;
                        match.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                        match.SetGewerk(exportRow.Gewerk);
                        match.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                        match.SetBetriebsmittel_Zähler(exportRow.Zähler);
                        match.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                        match.SetGraviertext(exportRow.Graviertext);
                        match.Betriebsmittel_Montageort = exportRow.Montageort;
                        match.SetTechnischeAngabe(exportRow.TechnischeAngabe);

                    }
                    // assignedItems receives every match of every row, so a device matched by two
                    // rows appears in it twice.
                    assignedItems.AddRange(matches);
                }

                //Zu Beginn gehen wir in den revisionsfesten Zustand über. Hierzu müssen wir unbekannte bzw nicht eindeutige Funktionsschlüssel beschreiben. Auch die Verantwortlichkeit muss gesetzt werden.
                foreach (DeviceItem equipment in bmItems)
                {
                    // Zusatzfmf is cleared on every device before the function lookup. A device
                    // whose Funktion_Funktionsliste is null therefore ends with an empty
                    // Zusatzfmf, and its FunktionBemerkung and loaded VDI values are left as they
                    // were.
                    equipment.SetZusatzfmf(string.Empty);
                    // A null value skips all function handling. An empty string passes this test
                    // but fails the non-empty check below, so it goes to the else branch.
                    if (equipment.Funktion_Funktionsliste != null)
                    {
                        // A match on Schlüssel takes priority over any match on Bezeichnung.
                        // GetFunktionsliste is called here and again for First with the same
                        // predicate, so First finds the entry this count found as long as both
                        // calls see the same list.
                        if (equipment.Funktion_Funktionsliste != string.Empty && DataRepository.Instance().GetFunktionsliste().FindAll(entry => entry.Schlüssel == equipment.Funktion_Funktionsliste).Count() > 0)
                        {

                            // Only the first entry with this Schlüssel is used; any later entries
                            // with the same Schlüssel are ignored.
                            VdiRecord catalogEntry = DataRepository.Instance().GetFunktionsliste().First(entry => entry.Schlüssel == equipment.Funktion_Funktionsliste);
                            // FunktionBemerkung takes the entry's Bezeichnung and the else branch
                            // clears it. Every device with a non-null Funktion_Funktionsliste
                            // therefore ends with either the catalog text or an empty one.
                            equipment.SetFunktionBemerkung(catalogEntry.Bezeichnung);
                            equipment.SetZusatzfmf(string.Empty);
                            // Each of VDI11–VDI50 is copied only when every character is a digit;
                            // otherwise the sj(1641621701) value is stored. All returns true for
                            // an empty string, so an empty catalog value is copied as empty.
                            // Example: "12" is copied, while "1,5" or "x" becomes the
                            // sj(1641621701) value. Later, the summing treats any text that
                            // int.TryParse rejects as 0.
                            if (catalogEntry.VDI11.All(char.IsDigit))
                            {
                                equipment.SetVDI11(catalogEntry.VDI11);
                            }
                            else { equipment.SetVDI11(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI12.All(char.IsDigit))
                            {
                                equipment.SetVDI12(catalogEntry.VDI12);
                            }
                            else { equipment.SetVDI12(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI13.All(char.IsDigit))
                            {
                                equipment.SetVDI13(catalogEntry.VDI13);
                            }
                            else { equipment.SetVDI13(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI14.All(char.IsDigit))
                            {
                                equipment.SetVDI14(catalogEntry.VDI14);
                            }
                            else { equipment.SetVDI14(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI15.All(char.IsDigit))
                            {
                                equipment.SetVDI15(catalogEntry.VDI15);
                            }
                            else { equipment.SetVDI15(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI16.All(char.IsDigit))
                            {
                                equipment.SetVDI16(catalogEntry.VDI16);
                            }
                            else { equipment.SetVDI16(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI17.All(char.IsDigit))
                            {
                                equipment.SetVDI17(catalogEntry.VDI17);
                            }
                            else { equipment.SetVDI17(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI18.All(char.IsDigit))
                            {
                                equipment.SetVDI18(catalogEntry.VDI18);
                            }
                            else { equipment.SetVDI18(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI19.All(char.IsDigit))
                            {
                                equipment.SetVDI19(catalogEntry.VDI19);
                            }
                            else { equipment.SetVDI19(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI20.All(char.IsDigit))
                            {
                                equipment.SetVDI20(catalogEntry.VDI20);
                            }
                            else { equipment.SetVDI20(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI21.All(char.IsDigit))
                            {
                                equipment.SetVDI21(catalogEntry.VDI21);
                            }
                            else { equipment.SetVDI21(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI22.All(char.IsDigit))
                            {
                                equipment.SetVDI22(catalogEntry.VDI22);
                            }
                            else { equipment.SetVDI22(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI23.All(char.IsDigit))
                            {
                                equipment.SetVDI23(catalogEntry.VDI23);
                            }
                            else { equipment.SetVDI23(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI24.All(char.IsDigit))
                            {
                                equipment.SetVDI24(catalogEntry.VDI24);
                            }
                            else { equipment.SetVDI24(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI25.All(char.IsDigit))
                            {
                                equipment.SetVDI25(catalogEntry.VDI25);
                            }
                            else { equipment.SetVDI25(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI26.All(char.IsDigit))
                            {
                                equipment.SetVDI26(catalogEntry.VDI26);
                            }
                            else { equipment.SetVDI26(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI27.All(char.IsDigit))
                            {
                                equipment.SetVDI27(catalogEntry.VDI27);
                            }
                            else { equipment.SetVDI27(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI28.All(char.IsDigit))
                            {
                                equipment.SetVDI28(catalogEntry.VDI28);
                            }
                            else { equipment.SetVDI28(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI29.All(char.IsDigit))
                            {
                                equipment.SetVDI29(catalogEntry.VDI29);
                            }
                            else { equipment.SetVDI29(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI30.All(char.IsDigit))
                            {
                                equipment.SetVDI30(catalogEntry.VDI30);
                            }
                            else { equipment.SetVDI30(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI31.All(char.IsDigit))
                            {
                                equipment.SetVDI31(catalogEntry.VDI31);
                            }
                            else { equipment.SetVDI31(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI32.All(char.IsDigit))
                            {
                                equipment.SetVDI32(catalogEntry.VDI32);
                            }
                            else { equipment.SetVDI32(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI33.All(char.IsDigit))
                            {
                                equipment.SetVDI33(catalogEntry.VDI33);
                            }
                            else { equipment.SetVDI33(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI34.All(char.IsDigit))
                            {
                                equipment.SetVDI34(catalogEntry.VDI34);
                            }
                            else { equipment.SetVDI34(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI35.All(char.IsDigit))
                            {
                                equipment.SetVDI35(catalogEntry.VDI35);
                            }
                            else { equipment.SetVDI35(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI36.All(char.IsDigit))
                            {
                                equipment.SetVDI36(catalogEntry.VDI36);
                            }
                            else { equipment.SetVDI36(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI37.All(char.IsDigit))
                            {
                                equipment.SetVDI37(catalogEntry.VDI37);
                            }
                            else { equipment.SetVDI37(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI38.All(char.IsDigit))
                            {
                                equipment.SetVDI38(catalogEntry.VDI38);
                            }
                            else { equipment.SetVDI38(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI39.All(char.IsDigit))
                            {
                                equipment.SetVDI39(catalogEntry.VDI39);
                            }
                            else { equipment.SetVDI39(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI40.All(char.IsDigit))
                            {
                                equipment.SetVDI40(catalogEntry.VDI40);
                            }
                            else { equipment.SetVDI40(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI41.All(char.IsDigit))
                            {
                                equipment.SetVDI41(catalogEntry.VDI41);
                            }
                            else { equipment.SetVDI41(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI42.All(char.IsDigit))
                            {
                                equipment.SetVDI42(catalogEntry.VDI42);
                            }
                            else { equipment.SetVDI42(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI43.All(char.IsDigit))
                            {
                                equipment.SetVDI43(catalogEntry.VDI43);
                            }
                            else { equipment.SetVDI43(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI44.All(char.IsDigit))
                            {
                                equipment.SetVDI44(catalogEntry.VDI44);
                            }
                            else { equipment.SetVDI44(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI45.All(char.IsDigit))
                            {
                                equipment.SetVDI45(catalogEntry.VDI45);
                            }
                            else { equipment.SetVDI45(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI46.All(char.IsDigit))
                            {
                                equipment.SetVDI46(catalogEntry.VDI46);
                            }
                            else { equipment.SetVDI46(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI47.All(char.IsDigit))
                            {
                                equipment.SetVDI47(catalogEntry.VDI47);
                            }
                            else { equipment.SetVDI47(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI48.All(char.IsDigit))
                            {
                                equipment.SetVDI48(catalogEntry.VDI48);
                            }
                            else { equipment.SetVDI48(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI49.All(char.IsDigit))
                            {
                                equipment.SetVDI49(catalogEntry.VDI49);
                            }
                            else { equipment.SetVDI49(StringTable.sj(1641621701)); }
                            // The digit test is the same for every field through VDI50. A new VDI
                            // field needs its own block here, a default in the else branch, a line
                            // in the summary sum, in the pageTotals sum, and in all three token
                            // lists.
                            if (catalogEntry.VDI50.All(char.IsDigit))
                            {
                                equipment.SetVDI50(catalogEntry.VDI50);
                            }
                            else { equipment.SetVDI50(StringTable.sj(1641621701)); }
                        }
                        else
                        {
                            // This branch is reached for an empty value or for a value that is not
                            // a Schlüssel. A value longer than three characters that also matches
                            // no Bezeichnung gets the sj(1641664481) value as Zusatzfmf. Example:
                            // a five-character text that matches neither gets it; a
                            // three-character text, or one equal to some Bezeichnung, gets an
                            // empty Zusatzfmf.
                            if (DataRepository.Instance().GetFunktionsliste().FindAll(entry => entry.Bezeichnung == equipment.Funktion_Funktionsliste).Count == 0 && equipment.Funktion_Funktionsliste.Length > 3)
                            {
                                equipment.SetZusatzfmf(StringTable.sj(1641664481));
                            }
                            else
                            {
                                // Short values, empty values and values that match a Bezeichnung
                                // but no Schlüssel end here with an empty Zusatzfmf.
                                equipment.SetZusatzfmf(string.Empty);
                            }
                            // Without a Schlüssel match, all forty VDI fields get the
                            // sj(1641621701) value. This is the same value the digit test stores
                            // for non-numeric catalog entries, so the summing and rendering treat
                            // both cases alike.
                            equipment.SetVDI11(StringTable.sj(1641621701));
                            equipment.SetVDI12(StringTable.sj(1641621701));
                            equipment.SetVDI13(StringTable.sj(1641621701));
                            equipment.SetVDI14(StringTable.sj(1641621701));
                            equipment.SetVDI15(StringTable.sj(1641621701));
                            equipment.SetVDI16(StringTable.sj(1641621701));
                            equipment.SetVDI17(StringTable.sj(1641621701));
                            equipment.SetVDI18(StringTable.sj(1641621701));
                            equipment.SetVDI19(StringTable.sj(1641621701));
                            equipment.SetVDI20(StringTable.sj(1641621701));
                            equipment.SetVDI21(StringTable.sj(1641621701));
                            equipment.SetVDI22(StringTable.sj(1641621701));
                            equipment.SetVDI23(StringTable.sj(1641621701));
                            equipment.SetVDI24(StringTable.sj(1641621701));
                            equipment.SetVDI25(StringTable.sj(1641621701));
                            equipment.SetVDI26(StringTable.sj(1641621701));
                            equipment.SetVDI27(StringTable.sj(1641621701));
                            equipment.SetVDI28(StringTable.sj(1641621701));
                            equipment.SetVDI29(StringTable.sj(1641621701));
                            equipment.SetVDI30(StringTable.sj(1641621701));
                            equipment.SetVDI31(StringTable.sj(1641621701));
                            equipment.SetVDI32(StringTable.sj(1641621701));
                            equipment.SetVDI33(StringTable.sj(1641621701));
                            equipment.SetVDI34(StringTable.sj(1641621701));
                            equipment.SetVDI35(StringTable.sj(1641621701));
                            equipment.SetVDI36(StringTable.sj(1641621701));
                            equipment.SetVDI37(StringTable.sj(1641621701));
                            equipment.SetVDI38(StringTable.sj(1641621701));
                            equipment.SetVDI39(StringTable.sj(1641621701));
                            equipment.SetVDI40(StringTable.sj(1641621701));
                            equipment.SetVDI41(StringTable.sj(1641621701));
                            equipment.SetVDI42(StringTable.sj(1641621701));
                            equipment.SetVDI43(StringTable.sj(1641621701));
                            equipment.SetVDI44(StringTable.sj(1641621701));
                            equipment.SetVDI45(StringTable.sj(1641621701));
                            equipment.SetVDI46(StringTable.sj(1641621701));
                            equipment.SetVDI47(StringTable.sj(1641621701));
                            equipment.SetVDI48(StringTable.sj(1641621701));
                            equipment.SetVDI49(StringTable.sj(1641621701));
                            equipment.SetVDI50(StringTable.sj(1641621701));
                            // FunktionBemerkung is cleared here as well. A Bezeichnung match does
                            // not fill it; only a Schlüssel match does.
                            equipment.SetFunktionBemerkung(string.Empty);
                        }

                    }
                }


                //Nun kümmern wir und um die Zusammenfassung von Kontakten/Kernen. Die Fabrikts-Art soll hier beispielsweise nicht zusammengezogen werden.

                List<DeviceItem> groupedItems = new List<DeviceItem>();
                // One summary is created for each sorted export row, even when rows repeat the
                // same key or find no devices. groupedItems therefore ends with exactly as many
                // entries as exportRows.
                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    List<DeviceItem> groupMembers = new List<DeviceItem> { };
                    // A device joins the group only if all eight fields equal the row's. The copy
                    // step gave every device the values of the last row with its Anlage. Earlier
                    // rows with the same Anlage but different fields find no members, and rows
                    // identical to that last row each collect the same devices again.
                    groupMembers.AddRange(bmItems.FindAll(item =>
 item.Anlage == exportRow.Anlage
&& item.Betriebsmittel_Funktionstext == exportRow.Funktionstext

&& item.Betriebsmittel_Vorzeichen == exportRow.Vorzeichen

&& item.GetBetriebsmittel_Zähler() == exportRow.Zähler

&& item.Betriebsmittel_Montageort == exportRow.Montageort
&& item.GetTechnischeAngabe() == exportRow.TechnischeAngabe
&& item.GetGraviertext() == exportRow.Graviertext

&& item.GetGewerk() == exportRow.Gewerk
));
                    // The summary is a new DeviceItem, not one of the members, so building it
                    // changes no device in bmItems.
                    DeviceItem summary = new DeviceItem();
                    // All ten counters start at the sj(1641621701) value. The increments below
                    // parse this start value, and rendering shows a counter still equal to it as a
                    // blank cell.
                    summary.SetAnzahl1(StringTable.sj(1641621701));
                    summary.SetAnzahl2(StringTable.sj(1641621701));
                    summary.SetAnzahl3(StringTable.sj(1641621701));
                    summary.SetAnzahl4(StringTable.sj(1641621701));
                    summary.SetAnzahl5(StringTable.sj(1641621701));
                    summary.SetAnzahl6(StringTable.sj(1641621701));
                    summary.SetAnzahl7(StringTable.sj(1641621701));
                    summary.SetAnzahl8(StringTable.sj(1641621701));
                    summary.SetAnzahl9(StringTable.sj(1641621701));
                    summary.SetAnzahl10(StringTable.sj(1641621701));
                    // Zusatzfmf starts empty because each member's Zusatzfmf text is appended to
                    // it below.
                    summary.SetZusatzfmf(string.Empty);
                    // Descriptive fields are copied only when at least one device matched. An
                    // empty group leaves them as a new DeviceItem holds them, so its summary
                    // reaches a sheet only if that Anlage equals a child's Anlagennummer.
                    if (groupMembers.Count > 0)
                    {
                        summary.Anlage = exportRow.Anlage;
                        summary.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                        summary.SetGewerk(exportRow.Gewerk);
                        // SeitenID is copied from the row to the summary only; the earlier device
                        // update does not set it on devices.
                        summary.SetSeitenID(exportRow.SeitenID);
                        summary.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                        summary.SetBetriebsmittel_Zähler(exportRow.Zähler);
                        summary.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                        summary.SetGraviertext(exportRow.Graviertext);
                        summary.Betriebsmittel_Montageort = exportRow.Montageort;
                        summary.SetTechnischeAngabe(exportRow.TechnischeAngabe);


                    }
                    //Technische Daten zusammenfassen
                    foreach (DeviceItem member in groupMembers)
                    {
                        // total and value are reused for every counter and VDI field. int.TryParse
                        // sets its out argument to 0 when the text does not parse, so null, empty
                        // or non-numeric fields count as zero.
                        int total;
                        int value;
                        // A member whose Art equals the sj(1641611681) value adds to no counter,
                        // but its VDI values are still summed below.
                        if (member.Art != StringTable.sj(1641611681))
                        {
                            // Kommunikation selects one of two counter banks. A match on the
                            // sj(1641611747) value uses Anzahl1–Anzahl5; any other value uses
                            // Anzahl6–Anzahl10. Within each bank the same five Art values map to
                            // matching positions offset by five, and an Art matching none of the
                            // five adds nothing.
                            if (member.Kommunikation == StringTable.sj(1641611747))
                            {
                                if (member.Art == StringTable.sj(1641613072))
                                {
                                    // Each counter is parsed, incremented and written back as text
                                    // once per member. Example: three matching members with this
                                    // Art raise Anzahl2 by three above its parsed start value.
                                    int.TryParse(summary.GetAnzahl2(), out total); total++; summary.SetAnzahl2(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613065))
                                {
                                    int.TryParse(summary.GetAnzahl5(), out total); total++; summary.SetAnzahl5(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613287))
                                {
                                    int.TryParse(summary.GetAnzahl1(), out total); total++; summary.SetAnzahl1(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613058))
                                {
                                    int.TryParse(summary.GetAnzahl3(), out total); total++; summary.SetAnzahl3(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613115))
                                {
                                    int.TryParse(summary.GetAnzahl4(), out total); total++; summary.SetAnzahl4(total.ToString());
                                }
                            }
                            else
                            {
                                // This bank mirrors the one above: sj(1641613072) goes to Anzahl7,
                                // sj(1641613065) to Anzahl10, sj(1641613287) to Anzahl6,
                                // sj(1641613058) to Anzahl8 and sj(1641613115) to Anzahl9. These
                                // correspond to Anzahl2, 5, 1, 3 and 4 in the first bank.
                                if (member.Art == StringTable.sj(1641613072))
                                {
                                    int.TryParse(summary.GetAnzahl7(), out total); total++; summary.SetAnzahl7(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613065))
                                {
                                    int.TryParse(summary.GetAnzahl10(), out total); total++; summary.SetAnzahl10(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613287))
                                {
                                    int.TryParse(summary.GetAnzahl6(), out total); total++; summary.SetAnzahl6(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613058))
                                {
                                    int.TryParse(summary.GetAnzahl8(), out total); total++; summary.SetAnzahl8(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613115))
                                {
                                    int.TryParse(summary.GetAnzahl9(), out total); total++; summary.SetAnzahl9(total.ToString());
                                }
                            }
                        }
                        // Every VDI field is summed over the members, starting from what the new
                        // summary holds, or 0 if that does not parse. Example: two members with
                        // VDI11 "2" and "3" add 5 to that start. A member field holding the
                        // sj(1641621701) value adds whatever int.TryParse makes of it. Each result
                        // is stored back as text through ToString.
                        int.TryParse(member.GetVDI11(), out value); int.TryParse(summary.GetVDI11(), out total); total = value + total; summary.SetVDI11(total.ToString());
                        int.TryParse(member.GetVDI12(), out value); int.TryParse(summary.GetVDI12(), out total); total = value + total; summary.SetVDI12(total.ToString());
                        int.TryParse(member.GetVDI13(), out value); int.TryParse(summary.GetVDI13(), out total); total = value + total; summary.SetVDI13(total.ToString());
                        int.TryParse(member.GetVDI14(), out value); int.TryParse(summary.GetVDI14(), out total); total = value + total; summary.SetVDI14(total.ToString());
                        int.TryParse(member.GetVDI15(), out value); int.TryParse(summary.GetVDI15(), out total); total = value + total; summary.SetVDI15(total.ToString());
                        int.TryParse(member.GetVDI16(), out value); int.TryParse(summary.GetVDI16(), out total); total = value + total; summary.SetVDI16(total.ToString());
                        int.TryParse(member.GetVDI17(), out value); int.TryParse(summary.GetVDI17(), out total); total = value + total; summary.SetVDI17(total.ToString());
                        int.TryParse(member.GetVDI18(), out value); int.TryParse(summary.GetVDI18(), out total); total = value + total; summary.SetVDI18(total.ToString());
                        int.TryParse(member.GetVDI19(), out value); int.TryParse(summary.GetVDI19(), out total); total = value + total; summary.SetVDI19(total.ToString());
                        int.TryParse(member.GetVDI20(), out value); int.TryParse(summary.GetVDI20(), out total); total = value + total; summary.SetVDI20(total.ToString());
                        int.TryParse(member.GetVDI21(), out value); int.TryParse(summary.GetVDI21(), out total); total = value + total; summary.SetVDI21(total.ToString());
                        int.TryParse(member.GetVDI22(), out value); int.TryParse(summary.GetVDI22(), out total); total = value + total; summary.SetVDI22(total.ToString());
                        int.TryParse(member.GetVDI23(), out value); int.TryParse(summary.GetVDI23(), out total); total = value + total; summary.SetVDI23(total.ToString());
                        int.TryParse(member.GetVDI24(), out value); int.TryParse(summary.GetVDI24(), out total); total = value + total; summary.SetVDI24(total.ToString());
                        int.TryParse(member.GetVDI25(), out value); int.TryParse(summary.GetVDI25(), out total); total = value + total; summary.SetVDI25(total.ToString());
                        int.TryParse(member.GetVDI26(), out value); int.TryParse(summary.GetVDI26(), out total); total = value + total; summary.SetVDI26(total.ToString());
                        int.TryParse(member.GetVDI27(), out value); int.TryParse(summary.GetVDI27(), out total); total = value + total; summary.SetVDI27(total.ToString());
                        int.TryParse(member.GetVDI28(), out value); int.TryParse(summary.GetVDI28(), out total); total = value + total; summary.SetVDI28(total.ToString());
                        int.TryParse(member.GetVDI29(), out value); int.TryParse(summary.GetVDI29(), out total); total = value + total; summary.SetVDI29(total.ToString());
                        int.TryParse(member.GetVDI30(), out value); int.TryParse(summary.GetVDI30(), out total); total = value + total; summary.SetVDI30(total.ToString());
                        int.TryParse(member.GetVDI31(), out value); int.TryParse(summary.GetVDI31(), out total); total = value + total; summary.SetVDI31(total.ToString());
                        int.TryParse(member.GetVDI32(), out value); int.TryParse(summary.GetVDI32(), out total); total = value + total; summary.SetVDI32(total.ToString());
                        int.TryParse(member.GetVDI33(), out value); int.TryParse(summary.GetVDI33(), out total); total = value + total; summary.SetVDI33(total.ToString());
                        int.TryParse(member.GetVDI34(), out value); int.TryParse(summary.GetVDI34(), out total); total = value + total; summary.SetVDI34(total.ToString());
                        int.TryParse(member.GetVDI35(), out value); int.TryParse(summary.GetVDI35(), out total); total = value + total; summary.SetVDI35(total.ToString());
                        int.TryParse(member.GetVDI36(), out value); int.TryParse(summary.GetVDI36(), out total); total = value + total; summary.SetVDI36(total.ToString());
                        int.TryParse(member.GetVDI37(), out value); int.TryParse(summary.GetVDI37(), out total); total = value + total; summary.SetVDI37(total.ToString());
                        int.TryParse(member.GetVDI38(), out value); int.TryParse(summary.GetVDI38(), out total); total = value + total; summary.SetVDI38(total.ToString());
                        int.TryParse(member.GetVDI39(), out value); int.TryParse(summary.GetVDI39(), out total); total = value + total; summary.SetVDI39(total.ToString());
                        int.TryParse(member.GetVDI40(), out value); int.TryParse(summary.GetVDI40(), out total); total = value + total; summary.SetVDI40(total.ToString());
                        int.TryParse(member.GetVDI41(), out value); int.TryParse(summary.GetVDI41(), out total); total = value + total; summary.SetVDI41(total.ToString());
                        int.TryParse(member.GetVDI42(), out value); int.TryParse(summary.GetVDI42(), out total); total = value + total; summary.SetVDI42(total.ToString());
                        int.TryParse(member.GetVDI43(), out value); int.TryParse(summary.GetVDI43(), out total); total = value + total; summary.SetVDI43(total.ToString());
                        int.TryParse(member.GetVDI44(), out value); int.TryParse(summary.GetVDI44(), out total); total = value + total; summary.SetVDI44(total.ToString());
                        int.TryParse(member.GetVDI45(), out value); int.TryParse(summary.GetVDI45(), out total); total = value + total; summary.SetVDI45(total.ToString());
                        int.TryParse(member.GetVDI46(), out value); int.TryParse(summary.GetVDI46(), out total); total = value + total; summary.SetVDI46(total.ToString());
                        int.TryParse(member.GetVDI47(), out value); int.TryParse(summary.GetVDI47(), out total); total = value + total; summary.SetVDI47(total.ToString());
                        int.TryParse(member.GetVDI48(), out value); int.TryParse(summary.GetVDI48(), out total); total = value + total; summary.SetVDI48(total.ToString());
                        int.TryParse(member.GetVDI49(), out value); int.TryParse(summary.GetVDI49(), out total); total = value + total; summary.SetVDI49(total.ToString());
                        int.TryParse(member.GetVDI50(), out value); int.TryParse(summary.GetVDI50(), out total); total = value + total; summary.SetVDI50(total.ToString());
                        // Bemerkung texts are joined in member order with no separator, starting
                        // from the value a new DeviceItem holds.
                        summary.Bemerkung = summary.Bemerkung + member.Bemerkung;
                        // Zusatzfmf texts are joined the same way, so a group with two members
                        // flagged by the sj(1641664481) value shows that text twice in a row.
                        summary.SetZusatzfmf(summary.GetZusatzfmf() + member.GetZusatzfmf());
                    }
                    // The summary is added whether or not any device matched.
                    groupedItems.Add(summary);
                }

                // Rendering runs only when at least one summary exists. Since one summary is made
                // per export row, this test fails only when exportRows is empty.
                if (groupedItems.Count() > 0)
                {
                    // The tree is walked again in the same order as the first pass, and pages are
                    // attached to the function items found here.
                    foreach (DocumentTreeItem functionItem in selectedItem.Items)
                    {
                        // The same FunktionItem test as in the first pass selects the function
                        // items that receive pages.
                        if (functionItem.FunktionItem == StringTable.sj(1641613312))
                        {
                            // functionItems collects this function item's summaries by matching
                            // each summary's resolved Anlage against each child's Anlagennummer. A
                            // summary whose Anlage was resolved to a different form, or left
                            // empty, is picked up only if some child carries that exact value.
                            List<DeviceItem> functionItems = new List<DeviceItem>();
                            foreach (DocumentTreeItem childItem in functionItem.Items)
                            {
                                // Summaries are added once per matching child, in child order and
                                // then in sorted order. This sets the line order on the sheets,
                                // and a summary matched by two children prints twice.
                                functionItems.AddRange(groupedItems.FindAll(item => item.Anlage == childItem.Anlagennummer));
                            }
                            // A function item with no matching summaries gets no pages.
                            if (functionItems.Count() > 0)
                            {
                                // anlageKeys lists each Anlage once in first-seen order, and each
                                // Anlage gets its own run of pages.
                                List<string> anlageKeys = new List<string>();
                                foreach (DeviceItem functionEntry in functionItems)
                                {
                                    if (!anlageKeys.Contains(functionEntry.Anlage))
                                    {
                                        anlageKeys.Add(functionEntry.Anlage);
                                    }
                                }
                                // pageNumber restarts at 1 for each function item and keeps
                                // counting across all of its Anlage values. The first page of the
                                // second Anlage therefore follows the last page of the first.
                                int pageNumber = 1;
                                foreach (string anlage in anlageKeys)
                                {
                                    List<DeviceItem> anlageItems = new List<DeviceItem>();
                                    // anlageItems holds all summaries for one Anlage in
                                    // functionItems order. rowIndex walks through it across all of
                                    // that Anlage's pages.
                                    anlageItems.AddRange(functionItems.FindAll(entry => entry.Anlage == anlage));
                                    // Every key was taken from functionItems, so this count is at
                                    // least one for each key.
                                    if (anlageItems.Count() > 0)
                                    {
                                        bool multiPage = false;
                                        // The first page holds 25 data lines. Every later page
                                        // spends its first slot on the carry line, leaving 24 data
                                        // lines.
                                        if (anlageItems.Count() > 25)
                                        {
                                            multiPage = true;
                                        }
                                        int pageCount = 0;
                                        if (multiPage)
                                        {
                                            // For more than 25 rows, pageCount = 1 + ceil((count −
                                            // 25) / 24); otherwise it is 1. Examples: 25 rows give
                                            // 1 page, 26 give 2, 49 give 2 (25 + 24), and 50 give
                                            // 3 with one row on the last page. This matches the
                                            // slot loop exactly, so every page starts with at
                                            // least one unprinted row.
                                            int remaining = anlageItems.Count() - 25;
                                            pageCount = remaining / 24;
                                            if (remaining % 24 > 0)
                                            {
                                                pageCount += 1;
                                            }
                                        }
                                        // The +1 counts the first page, which the division above
                                        // leaves out.
                                        pageCount += 1;

                                        int page;


                                        // rowIndex and carryOver persist across the pages of one
                                        // Anlage and are recreated for the next one. rowIndex is
                                        // the next summary to print; carryOver tells the next page
                                        // to open with the carry line.
                                        int rowIndex = 0; bool carryOver = false;
                                        // pageTotals is created once per Anlage and never reset
                                        // between pages. Its values are running totals from the
                                        // first row of this Anlage through the last row printed so
                                        // far.
                                        DeviceItem pageTotals = new DeviceItem();
                                        // Pages run from 1 to pageCount inclusive.
                                        for (page = 1; page < pageCount + 1; page++)
                                        {


                                            // Each page becomes a new child tree item of the
                                            // function item, with a fresh GUID that also names its
                                            // file.
                                            DocumentTreeItem pageItem = new DocumentTreeItem();
                                            // NameItem holds the running page number within the
                                            // function item.
                                            pageItem.NameItem = pageNumber.ToString();
                                            // RenderSecondary builds the heading from the
                                            // selection's VorBmkItem and BmkItem plus the Anlage
                                            // and Gewerk of the first row this page will print.
                                            // The five chained Replace pairs are applied to item
                                            // text written into the file and the tree. rowIndex is
                                            // in range because pageCount leaves an unprinted row
                                            // for every page.
                                            pageItem.BeschreibungItem = anlageResolver.RenderSecondary(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                            pageItem.FunktionItem = StringTable.sj(1641657457);
                                            // HinweisItem gets exactly the same rendered and
                                            // replaced text as BeschreibungItem.
                                            pageItem.HinweisItem = anlageResolver.RenderSecondary(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                            pageItem.GuidItem = Guid.NewGuid();
                                            // Seite and Zähler get the sj(1641621701) value,
                                            // LinkItem stays empty, and FunktionItem and ImgItem
                                            // take fixed sj values. Generated pages therefore
                                            // differ only in name, heading texts and GUID.
                                            pageItem.Seite = StringTable.sj(1641621701);
                                            pageItem.Zähler = StringTable.sj(1641621701);
                                            pageItem.LinkItem = string.Empty;
                                            pageItem.ImgItem = StringTable.sj(1641659164);
                                            // The page is added to functionItem.Items while the
                                            // outer loop iterates selectedItem.Items, which is a
                                            // different collection. The inner loop over
                                            // functionItem.Items has already finished at this
                                            // point.
                                            functionItem.Items.Add(pageItem);

                                            // The template from the application's base directory
                                            // is copied to the project folder under the
                                            // selection's GUID and the page's GUID. File.Copy
                                            // without an overwrite flag throws if the target
                                            // exists; the fresh GUID gives each page a new name.
                                            File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641664479), AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200));
                                            // The first constructor argument, the sj(1641663198)
                                            // value, is also the prefix of every per-slot token
                                            // key built below. The constructor also receives the
                                            // sj(1641660596) value and true.
                                            FastReplacer replacer = new FastReplacer(StringTable.sj(1641663198), StringTable.sj(1641660596), true);
                                            // The text is read back from the copy just made, so
                                            // the template itself is never edited. The filled text
                                            // replaces the copy's content when the page is
                                            // written.
                                            replacer.Append(File.ReadAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200)));
                                            // On page 1 the test passes through page == 1. On
                                            // every later page, carryOver is still true from the
                                            // end of the previous page, so the header tokens are
                                            // filled on every page.
                                            if (carryOver || page == 1)
                                            {
                                                replacer.Replace(StringTable.sj(1641663190), string.Empty);
                                                // The header repeats the heading computed for the
                                                // tree item, and the token just before it gets an
                                                // empty string.
                                                replacer.Replace(StringTable.sj(1641663169), anlageResolver.RenderSecondary(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].GetGewerk()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                // AnlageBeschreibung comes from the first row on
                                                // this page. All rows on the page share one Anlage,
                                                // and the text gets the same five replacements.
                                                replacer.Replace(StringTable.sj(1641663031), anlageItems[rowIndex].AnlageBeschreibung.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                            }

                                            // The template has 25 line slots per page, numbered 1
                                            // to 25. Every slot's tokens are replaced with data,
                                            // totals or empty text.
                                            for (int line = 1; line < 26; line++)
                                            {
                                                var lineKey = line.ToString();
                                                // Line numbers 1–9 get the sj(1641621701) value
                                                // prepended; 10–25 are used as they are. A cell's
                                                // key is the sj(1641663198) value, then the line
                                                // key, then a column suffix. The suffixes are the
                                                // same in the carry, data and blank branches.
                                                if (lineKey.Length < 2) { lineKey = StringTable.sj(1641621701) + lineKey; }
                                                // Slots past the last summary go to the blank
                                                // branch, which is how the final page of an Anlage
                                                // is padded out.
                                                if (rowIndex < anlageItems.Count())
                                                {
                                                    // The carry line only lands in slot 1, because
                                                    // carryOver is set at the end of a page and cleared
                                                    // on the next page's first slot. It does not advance
                                                    // rowIndex.
                                                    if (carryOver)
                                                    {
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663010), string.Empty);
                                                        // The second column of the carry line gets the fixed
                                                        // sj(1641663062) value. The other columns, apart
                                                        // from the totals, are blank.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663068), StringTable.sj(1641663062));
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663045), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663103), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663081), string.Empty);
                                                        // Carry cells show pageTotals as it stood after the
                                                        // previous page, which is the sum of all rows of
                                                        // this Anlage printed so far. Example: if page 1's
                                                        // rows sum Anzahl1 to 10, the carry line on page 2
                                                        // shows 10. A total whose text equals the
                                                        // sj(1641621701) value is shown blank, the same rule
                                                        // the data cells use.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663075), (pageTotals.GetAnzahl1() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl1());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663389), (pageTotals.GetAnzahl2() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl2());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663383), (pageTotals.GetAnzahl3() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl3());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663361), (pageTotals.GetAnzahl4() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl4());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663419), (pageTotals.GetAnzahl5() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl5());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663413), (pageTotals.GetAnzahl6() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl6());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663407), (pageTotals.GetAnzahl7() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl7());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663449), (pageTotals.GetAnzahl8() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl8());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663443), (pageTotals.GetAnzahl9() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl9());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663437), (pageTotals.GetAnzahl10() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl10());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663431), (pageTotals.GetVDI11() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI11());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663473), (pageTotals.GetVDI12() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI12());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663467), (pageTotals.GetVDI13() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI13());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663461), (pageTotals.GetVDI14() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI14());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663263), (pageTotals.GetVDI15() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI15());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663241), (pageTotals.GetVDI16() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI16());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663235), (pageTotals.GetVDI17() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI17());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663293), (pageTotals.GetVDI18() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI18());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663287), (pageTotals.GetVDI19() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI19());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663265), (pageTotals.GetVDI20() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI20());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663323), (pageTotals.GetVDI21() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI21());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663317), (pageTotals.GetVDI22() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI22());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663311), (pageTotals.GetVDI23() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI23());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663353), (pageTotals.GetVDI24() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI24());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663347), (pageTotals.GetVDI25() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI25());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663341), (pageTotals.GetVDI26() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI26());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663335), (pageTotals.GetVDI27() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI27());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662609), (pageTotals.GetVDI28() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI28());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662603), (pageTotals.GetVDI29() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI29());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662597), (pageTotals.GetVDI30() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI30());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662655), (pageTotals.GetVDI31() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI31());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662633), (pageTotals.GetVDI32() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI32());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662627), (pageTotals.GetVDI33() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI33());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662685), (pageTotals.GetVDI34() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI34());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662679), (pageTotals.GetVDI35() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI35());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662657), (pageTotals.GetVDI36() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI36());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662715), (pageTotals.GetVDI37() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI37());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662709), (pageTotals.GetVDI38() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI38());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662703), (pageTotals.GetVDI39() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI39());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662489), (pageTotals.GetVDI40() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI40());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662483), (pageTotals.GetVDI41() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI41());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662477), (pageTotals.GetVDI42() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI42());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662471), (pageTotals.GetVDI43() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI43());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662513), (pageTotals.GetVDI44() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI44());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662507), (pageTotals.GetVDI45() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI45());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662501), (pageTotals.GetVDI46() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI46());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662559), (pageTotals.GetVDI47() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI47());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662537), (pageTotals.GetVDI48() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI48());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662531), (pageTotals.GetVDI49() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI49());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662589), (pageTotals.GetVDI50() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI50());
                                                        // The last column, which data lines fill with
                                                        // Zusatzfmf, stays blank on the carry line.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), string.Empty);
                                                        // Cleared here so that only this one slot becomes
                                                        // the carry line and the remaining slots of the page
                                                        // take data.
                                                        carryOver = false;
                                                    }
                                                    else
                                                    {
                                                        // The running number is rowIndex + 1 and keeps
                                                        // counting across the pages of one Anlage. The first
                                                        // data row on page 2 is number 26, and numbering
                                                        // restarts at 1 for each Anlage.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663010), (rowIndex + 1).ToString());
                                                        // The line's label text comes from RenderTokens,
                                                        // which receives the selection's VorBmkItem and
                                                        // BmkItem, a SelectValue of the row's Anlage and
                                                        // Gewerk, and the row's Vorzeichen, Zähler,
                                                        // Funktionstext, TechnischeAngabe, Graviertext and
                                                        // Montageort. The five Replace pairs follow.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663068), anlageResolver.RenderTokens(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageResolver.SelectValue(anlageItems[rowIndex].Anlage, anlageItems[rowIndex].GetGewerk()), anlageItems[rowIndex].GetGewerk(), anlageItems[rowIndex].Betriebsmittel_Vorzeichen, anlageItems[rowIndex].GetBetriebsmittel_Zähler(), anlageItems[rowIndex].Betriebsmittel_Funktionstext, anlageItems[rowIndex].GetTechnischeAngabe(), anlageItems[rowIndex].GetGraviertext(), anlageItems[rowIndex].Betriebsmittel_Montageort).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        // Funktionstext gets the same five replacements as
                                                        // the label.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663045), anlageItems[rowIndex].Betriebsmittel_Funktionstext.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        // These two columns are blank on data lines as well
                                                        // as on carry and blank lines.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663103), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663081), string.Empty);
                                                        // Counts and VDI values are shown as stored on the
                                                        // summary, with the sj(1641621701) value rendered as
                                                        // an empty cell. Counters no member incremented kept
                                                        // that initial value, so they print blank.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663075), (anlageItems[rowIndex].GetAnzahl1() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl1());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663389), (anlageItems[rowIndex].GetAnzahl2() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl2());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663383), (anlageItems[rowIndex].GetAnzahl3() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl3());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663361), (anlageItems[rowIndex].GetAnzahl4() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl4());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663419), (anlageItems[rowIndex].GetAnzahl5() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl5());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663413), (anlageItems[rowIndex].GetAnzahl6() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl6());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663407), (anlageItems[rowIndex].GetAnzahl7() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl7());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663449), (anlageItems[rowIndex].GetAnzahl8() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl8());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663443), (anlageItems[rowIndex].GetAnzahl9() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl9());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663437), (anlageItems[rowIndex].GetAnzahl10() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetAnzahl10());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663431), (anlageItems[rowIndex].GetVDI11() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI11());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663473), (anlageItems[rowIndex].GetVDI12() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI12());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663467), (anlageItems[rowIndex].GetVDI13() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI13());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663461), (anlageItems[rowIndex].GetVDI14() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI14());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663263), (anlageItems[rowIndex].GetVDI15() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI15());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663241), (anlageItems[rowIndex].GetVDI16() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI16());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663235), (anlageItems[rowIndex].GetVDI17() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI17());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663293), (anlageItems[rowIndex].GetVDI18() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI18());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663287), (anlageItems[rowIndex].GetVDI19() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI19());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663265), (anlageItems[rowIndex].GetVDI20() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI20());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663323), (anlageItems[rowIndex].GetVDI21() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI21());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663317), (anlageItems[rowIndex].GetVDI22() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI22());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663311), (anlageItems[rowIndex].GetVDI23() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI23());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663353), (anlageItems[rowIndex].GetVDI24() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI24());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663347), (anlageItems[rowIndex].GetVDI25() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI25());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663341), (anlageItems[rowIndex].GetVDI26() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI26());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663335), (anlageItems[rowIndex].GetVDI27() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI27());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662609), (anlageItems[rowIndex].GetVDI28() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI28());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662603), (anlageItems[rowIndex].GetVDI29() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI29());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662597), (anlageItems[rowIndex].GetVDI30() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI30());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662655), (anlageItems[rowIndex].GetVDI31() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI31());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662633), (anlageItems[rowIndex].GetVDI32() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI32());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662627), (anlageItems[rowIndex].GetVDI33() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI33());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662685), (anlageItems[rowIndex].GetVDI34() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI34());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662679), (anlageItems[rowIndex].GetVDI35() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI35());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662657), (anlageItems[rowIndex].GetVDI36() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI36());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662715), (anlageItems[rowIndex].GetVDI37() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI37());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662709), (anlageItems[rowIndex].GetVDI38() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI38());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662703), (anlageItems[rowIndex].GetVDI39() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI39());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662489), (anlageItems[rowIndex].GetVDI40() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI40());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662483), (anlageItems[rowIndex].GetVDI41() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI41());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662477), (anlageItems[rowIndex].GetVDI42() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI42());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662471), (anlageItems[rowIndex].GetVDI43() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI43());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662513), (anlageItems[rowIndex].GetVDI44() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI44());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662507), (anlageItems[rowIndex].GetVDI45() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI45());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662501), (anlageItems[rowIndex].GetVDI46() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI46());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662559), (anlageItems[rowIndex].GetVDI47() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI47());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662537), (anlageItems[rowIndex].GetVDI48() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI48());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662531), (anlageItems[rowIndex].GetVDI49() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI49());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662589), (anlageItems[rowIndex].GetVDI50() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].GetVDI50());
                                                        // Zusatzfmf goes into the last column as stored on
                                                        // the summary, without the five Replace pairs
                                                        // applied to the text columns.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), anlageItems[rowIndex].GetZusatzfmf());

                                                        // After printing, the row's fifty numeric fields are
                                                        // added into pageTotals, with both sides parsed by
                                                        // int.TryParse (0 on failure). Example: rows with
                                                        // Anzahl1 "3" and "4", on a pageTotals whose field
                                                        // does not parse at first, leave "7".
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl1(), out int value); int.TryParse(pageTotals.GetAnzahl1(), out int total); pageTotals.SetAnzahl1((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl2(), out value); int.TryParse(pageTotals.GetAnzahl2(), out total); pageTotals.SetAnzahl2((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl3(), out value); int.TryParse(pageTotals.GetAnzahl3(), out total); pageTotals.SetAnzahl3((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl4(), out value); int.TryParse(pageTotals.GetAnzahl4(), out total); pageTotals.SetAnzahl4((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl5(), out value); int.TryParse(pageTotals.GetAnzahl5(), out total); pageTotals.SetAnzahl5((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl6(), out value); int.TryParse(pageTotals.GetAnzahl6(), out total); pageTotals.SetAnzahl6((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl7(), out value); int.TryParse(pageTotals.GetAnzahl7(), out total); pageTotals.SetAnzahl7((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl8(), out value); int.TryParse(pageTotals.GetAnzahl8(), out total); pageTotals.SetAnzahl8((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl9(), out value); int.TryParse(pageTotals.GetAnzahl9(), out total); pageTotals.SetAnzahl9((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetAnzahl10(), out value); int.TryParse(pageTotals.GetAnzahl10(), out total); pageTotals.SetAnzahl10((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI11(), out value); int.TryParse(pageTotals.GetVDI11(), out total); pageTotals.SetVDI11((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI12(), out value); int.TryParse(pageTotals.GetVDI12(), out total); pageTotals.SetVDI12((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI13(), out value); int.TryParse(pageTotals.GetVDI13(), out total); pageTotals.SetVDI13((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI14(), out value); int.TryParse(pageTotals.GetVDI14(), out total); pageTotals.SetVDI14((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI15(), out value); int.TryParse(pageTotals.GetVDI15(), out total); pageTotals.SetVDI15((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI16(), out value); int.TryParse(pageTotals.GetVDI16(), out total); pageTotals.SetVDI16((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI17(), out value); int.TryParse(pageTotals.GetVDI17(), out total); pageTotals.SetVDI17((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI18(), out value); int.TryParse(pageTotals.GetVDI18(), out total); pageTotals.SetVDI18((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI19(), out value); int.TryParse(pageTotals.GetVDI19(), out total); pageTotals.SetVDI19((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI20(), out value); int.TryParse(pageTotals.GetVDI20(), out total); pageTotals.SetVDI20((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI21(), out value); int.TryParse(pageTotals.GetVDI21(), out total); pageTotals.SetVDI21((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI22(), out value); int.TryParse(pageTotals.GetVDI22(), out total); pageTotals.SetVDI22((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI23(), out value); int.TryParse(pageTotals.GetVDI23(), out total); pageTotals.SetVDI23((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI24(), out value); int.TryParse(pageTotals.GetVDI24(), out total); pageTotals.SetVDI24((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI25(), out value); int.TryParse(pageTotals.GetVDI25(), out total); pageTotals.SetVDI25((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI26(), out value); int.TryParse(pageTotals.GetVDI26(), out total); pageTotals.SetVDI26((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI27(), out value); int.TryParse(pageTotals.GetVDI27(), out total); pageTotals.SetVDI27((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI28(), out value); int.TryParse(pageTotals.GetVDI28(), out total); pageTotals.SetVDI28((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI29(), out value); int.TryParse(pageTotals.GetVDI29(), out total); pageTotals.SetVDI29((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI30(), out value); int.TryParse(pageTotals.GetVDI30(), out total); pageTotals.SetVDI30((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI31(), out value); int.TryParse(pageTotals.GetVDI31(), out total); pageTotals.SetVDI31((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI32(), out value); int.TryParse(pageTotals.GetVDI32(), out total); pageTotals.SetVDI32((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI33(), out value); int.TryParse(pageTotals.GetVDI33(), out total); pageTotals.SetVDI33((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI34(), out value); int.TryParse(pageTotals.GetVDI34(), out total); pageTotals.SetVDI34((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI35(), out value); int.TryParse(pageTotals.GetVDI35(), out total); pageTotals.SetVDI35((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI36(), out value); int.TryParse(pageTotals.GetVDI36(), out total); pageTotals.SetVDI36((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI37(), out value); int.TryParse(pageTotals.GetVDI37(), out total); pageTotals.SetVDI37((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI38(), out value); int.TryParse(pageTotals.GetVDI38(), out total); pageTotals.SetVDI38((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI39(), out value); int.TryParse(pageTotals.GetVDI39(), out total); pageTotals.SetVDI39((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI40(), out value); int.TryParse(pageTotals.GetVDI40(), out total); pageTotals.SetVDI40((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI41(), out value); int.TryParse(pageTotals.GetVDI41(), out total); pageTotals.SetVDI41((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI42(), out value); int.TryParse(pageTotals.GetVDI42(), out total); pageTotals.SetVDI42((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI43(), out value); int.TryParse(pageTotals.GetVDI43(), out total); pageTotals.SetVDI43((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI44(), out value); int.TryParse(pageTotals.GetVDI44(), out total); pageTotals.SetVDI44((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI45(), out value); int.TryParse(pageTotals.GetVDI45(), out total); pageTotals.SetVDI45((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI46(), out value); int.TryParse(pageTotals.GetVDI46(), out total); pageTotals.SetVDI46((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI47(), out value); int.TryParse(pageTotals.GetVDI47(), out total); pageTotals.SetVDI47((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI48(), out value); int.TryParse(pageTotals.GetVDI48(), out total); pageTotals.SetVDI48((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI49(), out value); int.TryParse(pageTotals.GetVDI49(), out total); pageTotals.SetVDI49((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].GetVDI50(), out value); int.TryParse(pageTotals.GetVDI50(), out total); pageTotals.SetVDI50((value + total).ToString());
                                                        // rowIndex advances only on data lines, so the carry
                                                        // line takes a slot without consuming a row.
                                                        rowIndex++;
                                                    }
                                                }
                                                else
                                                {
                                                    // Every token of an unused slot is replaced with an
                                                    // empty string, so no placeholder text remains in
                                                    // the written page. The column suffixes are the same
                                                    // as in the two branches above.
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663010), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663068), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663045), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663103), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663081), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663075), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663389), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663383), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663361), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663419), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663413), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663407), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663449), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663443), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663437), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663431), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663473), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663467), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663461), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663263), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663241), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663235), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663293), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663287), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663265), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663323), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663317), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663311), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663353), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663347), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663341), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663335), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662609), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662603), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662597), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662655), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662633), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662627), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662685), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662679), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662657), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662715), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662709), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662703), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662489), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662483), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662477), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662471), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662513), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662507), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662501), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662559), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662537), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662531), string.Empty);
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662589), string.Empty);
                                                    // The last column is blanked too, matching the
                                                    // Zusatzfmf slot of data lines.
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), string.Empty);
                                                }
                                            }


                                            // The footer tokens are page-level keys without a slot
                                            // prefix. They receive pageTotals after this page's
                                            // rows, which is cumulative over the Anlage, and the
                                            // next page's carry line repeats the same figures.
                                            // Example: a page 1 footer of 10 gives a carry line of
                                            // 10 on page 2, and rows adding 4 there give a footer
                                            // of 14.
                                            replacer.Replace(StringTable.sj(1641662583), (pageTotals.GetAnzahl1() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl1());
                                            replacer.Replace(StringTable.sj(1641662563), (pageTotals.GetAnzahl2() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl2());
                                            replacer.Replace(StringTable.sj(1641662879), (pageTotals.GetAnzahl3() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl3());
                                            replacer.Replace(StringTable.sj(1641662859), (pageTotals.GetAnzahl4() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl4());
                                            replacer.Replace(StringTable.sj(1641662855), (pageTotals.GetAnzahl5() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl5());
                                            replacer.Replace(StringTable.sj(1641662899), (pageTotals.GetAnzahl6() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl6());
                                            replacer.Replace(StringTable.sj(1641662895), (pageTotals.GetAnzahl7() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl7());
                                            replacer.Replace(StringTable.sj(1641662939), (pageTotals.GetAnzahl8() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl8());
                                            replacer.Replace(StringTable.sj(1641662935), (pageTotals.GetAnzahl9() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl9());
                                            replacer.Replace(StringTable.sj(1641662915), (pageTotals.GetAnzahl10() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetAnzahl10());
                                            replacer.Replace(StringTable.sj(1641662975), (pageTotals.GetVDI11() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI11());
                                            replacer.Replace(StringTable.sj(1641662955), (pageTotals.GetVDI12() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI12());
                                            replacer.Replace(StringTable.sj(1641662951), (pageTotals.GetVDI13() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI13());
                                            replacer.Replace(StringTable.sj(1641662739), (pageTotals.GetVDI14() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI14());
                                            replacer.Replace(StringTable.sj(1641662735), (pageTotals.GetVDI15() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI15());
                                            replacer.Replace(StringTable.sj(1641662779), (pageTotals.GetVDI16() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI16());
                                            replacer.Replace(StringTable.sj(1641662775), (pageTotals.GetVDI17() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI17());
                                            replacer.Replace(StringTable.sj(1641662755), (pageTotals.GetVDI18() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI18());
                                            replacer.Replace(StringTable.sj(1641662815), (pageTotals.GetVDI19() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI19());
                                            replacer.Replace(StringTable.sj(1641662795), (pageTotals.GetVDI20() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI20());
                                            replacer.Replace(StringTable.sj(1641662791), (pageTotals.GetVDI21() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI21());
                                            replacer.Replace(StringTable.sj(1641662835), (pageTotals.GetVDI22() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI22());
                                            replacer.Replace(StringTable.sj(1641662831), (pageTotals.GetVDI23() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI23());
                                            replacer.Replace(StringTable.sj(1641664155), (pageTotals.GetVDI24() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI24());
                                            replacer.Replace(StringTable.sj(1641664151), (pageTotals.GetVDI25() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI25());
                                            replacer.Replace(StringTable.sj(1641664131), (pageTotals.GetVDI26() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI26());
                                            replacer.Replace(StringTable.sj(1641664191), (pageTotals.GetVDI27() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI27());
                                            replacer.Replace(StringTable.sj(1641664171), (pageTotals.GetVDI28() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI28());
                                            replacer.Replace(StringTable.sj(1641664167), (pageTotals.GetVDI29() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI29());
                                            replacer.Replace(StringTable.sj(1641664211), (pageTotals.GetVDI30() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI30());
                                            replacer.Replace(StringTable.sj(1641664207), (pageTotals.GetVDI31() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI31());
                                            replacer.Replace(StringTable.sj(1641664251), (pageTotals.GetVDI32() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI32());
                                            replacer.Replace(StringTable.sj(1641664247), (pageTotals.GetVDI33() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI33());
                                            replacer.Replace(StringTable.sj(1641664227), (pageTotals.GetVDI34() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI34());
                                            replacer.Replace(StringTable.sj(1641664031), (pageTotals.GetVDI35() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI35());
                                            replacer.Replace(StringTable.sj(1641664011), (pageTotals.GetVDI36() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI36());
                                            replacer.Replace(StringTable.sj(1641664007), (pageTotals.GetVDI37() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI37());
                                            replacer.Replace(StringTable.sj(1641664051), (pageTotals.GetVDI38() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI38());
                                            replacer.Replace(StringTable.sj(1641664047), (pageTotals.GetVDI39() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI39());
                                            replacer.Replace(StringTable.sj(1641664091), (pageTotals.GetVDI40() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI40());
                                            replacer.Replace(StringTable.sj(1641664087), (pageTotals.GetVDI41() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI41());
                                            replacer.Replace(StringTable.sj(1641664067), (pageTotals.GetVDI42() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI42());
                                            replacer.Replace(StringTable.sj(1641664127), (pageTotals.GetVDI43() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI43());
                                            replacer.Replace(StringTable.sj(1641664107), (pageTotals.GetVDI44() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI44());
                                            replacer.Replace(StringTable.sj(1641664103), (pageTotals.GetVDI45() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI45());
                                            replacer.Replace(StringTable.sj(1641664403), (pageTotals.GetVDI46() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI46());
                                            replacer.Replace(StringTable.sj(1641664399), (pageTotals.GetVDI47() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI47());
                                            replacer.Replace(StringTable.sj(1641664443), (pageTotals.GetVDI48() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI48());
                                            replacer.Replace(StringTable.sj(1641664439), (pageTotals.GetVDI49() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI49());
                                            replacer.Replace(StringTable.sj(1641664419), (pageTotals.GetVDI50() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.GetVDI50());
                                            // The filled text overwrites the copied template at
                                            // the same path, completing the page file named by the
                                            // new tree item's GUID.
                                            File.WriteAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200), replacer.ToString());
                                            // Set after every page so the next page's first slot
                                            // becomes the carry line and its header block runs. It
                                            // stays true after the last page, but carryOver and
                                            // rowIndex are recreated for the next Anlage.
                                            carryOver = true;
                                            // Counts pages across all Anlage values of the current
                                            // function item.
                                            pageNumber++;


                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // The tree is refreshed once, after all pages have been added. The refresh is
                // skipped when an exception reaches the catch.
                RefreshItem(selectedItem);
            }
            catch (Exception ex) { MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand); }
            // Runs after both success and a caught exception, because the catch does not rethrow;
            // the same holds for the cursor reset below.
            GC.Collect();
            // Setting OverrideCursor to null gives control of the cursor back to the elements
            // under the mouse.
            Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
