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

        private void OnStepGClicked(object sender, RoutedEventArgs e)
        {
            ExportLabelSheets();
        }

        /// <summary>
        /// Builds one label sheet per page for every plant under the selected tree item and adds
        /// the pages to the tree. Each sheet holds 25 lines. When a plant's rows don't fit on one
        /// page, the next page starts with a carry-over line holding the running totals. Any
        /// exception is caught and shown in a message box, so the wait cursor is still reset at the
        /// end.
        /// </summary>
        public void ExportLabelSheets()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                // The data file path is built from the selected item's GUID. This load supplies
                // the rows searched in the loop below.
                LoadItems(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                List<ExcelExport_Betriebsmittel> exportRows = new List<ExcelExport_Betriebsmittel>();
                List<DeviceItem> assignedItems = new List<DeviceItem>();
                List<string> anlagen = new List<string>();
                foreach (DocumentTreeItem functionItem in selectedItem.Items)
                {
                    if (functionItem.FunktionItem == StringTable.sj(1641613312))
                    {
                        List<ExcelExport_Betriebsmittel> functionRows = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem childItem in functionItem.Items)
                        {
                            // Rows are matched to a function item by plant number through its
                            // child items. A row whose plant belongs to no child item never
                            // reaches the export.
                            functionRows.AddRange(equipmentItems.FindAll(candidate => candidate.L_Anlage == childItem.Anlagennummer));
                        }
                        foreach (ExcelExport_Betriebsmittel functionRow in functionRows)
                        {

                            // An empty result from the resolver means the plant has no code of its
                            // own. The label then uses only the description of the function item.
                            if (anlageResolver.rm(functionItem.BmkItem, functionRow.L_Anlage) == string.Empty)
                            {
                                functionRow.Anlage = string.Empty;
                                functionRow.AnlageBeschreibung = functionItem.BeschreibungItem;
                            }
                            else
                            {
                                functionRow.Anlage = anlageResolver.rm(functionItem.BmkItem, functionRow.L_Anlage);
                                functionRow.AnlageBeschreibung = anlageResolver.rm(functionItem.BmkItem, functionRow.L_Anlage, functionItem.BeschreibungItem, functionRow.L_Anlagenbeschreibung);
                            }
                            // The trade always comes from the function item, whichever branch
                            // resolved the plant.
                            functionRow.Gewerk = functionItem.AnlageGewerk;
                        }
                        exportRows.AddRange(functionRows);
                    }
                }
                // The sort sets the order in which summaries are built, and so the row order and
                // running numbers on the sheets.
                exportRows = SortItemsMultiKey(exportRows);
                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    if (!anlagen.Contains(exportRow.Anlage))
                    {
                        anlagen.Add(exportRow.Anlage);
                    }

                }

                // The same path is loaded again, this time for the device list that is changed and
                // grouped below.
                LoadEquipments(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615227));
                //Hier werden alle Betriebsmittel bestimmt, die zu den jeweiligen Anlagenkenungen zugeordnet werden sollen.

                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    List<DeviceItem> matches = new List<DeviceItem>();
                    // Devices are matched by plant alone, so every device of that plant takes the
                    // label fields of this row. When several rows share a plant, the last row
                    // processed wins.
                    matches.AddRange(bmItems.FindAll(item => item.Anlage == exportRow.Anlage));
                    foreach (DeviceItem match in matches)
                    {
                        match.Anlage = exportRow.Anlage;
                        match.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                        match.aep(exportRow.Gewerk);
                        match.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                        match.aeq(exportRow.Zähler);
                        match.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                        match.aes(exportRow.Graviertext);
                        match.Betriebsmittel_Montageort = exportRow.Montageort;
                        match.aer(exportRow.TechnischeAngabe);

                    }
                    assignedItems.AddRange(matches);
                }

                //Zu Beginn gehen wir in den revisionsfesten Zustand über. Hierzu müssen wir unbekannte bzw nicht eindeutige Funktionsschlüssel beschreiben. Auch die Verantwortlichkeit muss gesetzt werden.
                foreach (DeviceItem equipment in bmItems)
                {
                    // The flag is cleared for every device first, so a value from an earlier
                    // export doesn't survive when the function key is null.
                    equipment.ahu(string.Empty);
                    if (equipment.Funktion_Funktionsliste != null)
                    {
                        // Only an exact key match in the catalog fills the count columns.
                        // Otherwise the else branch below resets every column.
                        if (equipment.Funktion_Funktionsliste != string.Empty && DataRepository.Instance().gay().FindAll(entry => entry.Schlüssel == equipment.Funktion_Funktionsliste).Count() > 0)
                        {

                            VdiRecord catalogEntry = DataRepository.Instance().gay().First(entry => entry.Schlüssel == equipment.Funktion_Funktionsliste);
                            equipment.agr(catalogEntry.Bezeichnung);
                            equipment.ahu(string.Empty);
                            // A catalog field that isn't all digits is stored as the fill value,
                            // so later summing treats it as 0 and the sheet prints it empty. An
                            // empty field passes this check, because All returns true for an empty
                            // sequence.
                            if (catalogEntry.VDI11.All(char.IsDigit))
                            {
                                equipment.afd(catalogEntry.VDI11);
                            }
                            else { equipment.afd(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI12.All(char.IsDigit))
                            {
                                equipment.afe(catalogEntry.VDI12);
                            }
                            else { equipment.afe(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI13.All(char.IsDigit))
                            {
                                equipment.aff(catalogEntry.VDI13);
                            }
                            else { equipment.aff(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI14.All(char.IsDigit))
                            {
                                equipment.afg(catalogEntry.VDI14);
                            }
                            else { equipment.afg(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI15.All(char.IsDigit))
                            {
                                equipment.afh(catalogEntry.VDI15);
                            }
                            else { equipment.afh(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI16.All(char.IsDigit))
                            {
                                equipment.afi(catalogEntry.VDI16);
                            }
                            else { equipment.afi(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI17.All(char.IsDigit))
                            {
                                equipment.afj(catalogEntry.VDI17);
                            }
                            else { equipment.afj(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI18.All(char.IsDigit))
                            {
                                equipment.afk(catalogEntry.VDI18);
                            }
                            else { equipment.afk(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI19.All(char.IsDigit))
                            {
                                equipment.afl(catalogEntry.VDI19);
                            }
                            else { equipment.afl(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI20.All(char.IsDigit))
                            {
                                equipment.afm(catalogEntry.VDI20);
                            }
                            else { equipment.afm(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI21.All(char.IsDigit))
                            {
                                equipment.afn(catalogEntry.VDI21);
                            }
                            else { equipment.afn(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI22.All(char.IsDigit))
                            {
                                equipment.afo(catalogEntry.VDI22);
                            }
                            else { equipment.afo(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI23.All(char.IsDigit))
                            {
                                equipment.afp(catalogEntry.VDI23);
                            }
                            else { equipment.afp(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI24.All(char.IsDigit))
                            {
                                equipment.afq(catalogEntry.VDI24);
                            }
                            else { equipment.afq(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI25.All(char.IsDigit))
                            {
                                equipment.afr(catalogEntry.VDI25);
                            }
                            else { equipment.afr(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI26.All(char.IsDigit))
                            {
                                equipment.afs(catalogEntry.VDI26);
                            }
                            else { equipment.afs(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI27.All(char.IsDigit))
                            {
                                equipment.aft(catalogEntry.VDI27);
                            }
                            else { equipment.aft(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI28.All(char.IsDigit))
                            {
                                equipment.afu(catalogEntry.VDI28);
                            }
                            else { equipment.afu(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI29.All(char.IsDigit))
                            {
                                equipment.afv(catalogEntry.VDI29);
                            }
                            else { equipment.afv(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI30.All(char.IsDigit))
                            {
                                equipment.afw(catalogEntry.VDI30);
                            }
                            else { equipment.afw(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI31.All(char.IsDigit))
                            {
                                equipment.afx(catalogEntry.VDI31);
                            }
                            else { equipment.afx(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI32.All(char.IsDigit))
                            {
                                equipment.afy(catalogEntry.VDI32);
                            }
                            else { equipment.afy(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI33.All(char.IsDigit))
                            {
                                equipment.afz(catalogEntry.VDI33);
                            }
                            else { equipment.afz(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI34.All(char.IsDigit))
                            {
                                equipment.aga(catalogEntry.VDI34);
                            }
                            else { equipment.aga(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI35.All(char.IsDigit))
                            {
                                equipment.agb(catalogEntry.VDI35);
                            }
                            else { equipment.agb(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI36.All(char.IsDigit))
                            {
                                equipment.agc(catalogEntry.VDI36);
                            }
                            else { equipment.agc(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI37.All(char.IsDigit))
                            {
                                equipment.agd(catalogEntry.VDI37);
                            }
                            else { equipment.agd(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI38.All(char.IsDigit))
                            {
                                equipment.age(catalogEntry.VDI38);
                            }
                            else { equipment.age(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI39.All(char.IsDigit))
                            {
                                equipment.agf(catalogEntry.VDI39);
                            }
                            else { equipment.agf(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI40.All(char.IsDigit))
                            {
                                equipment.agg(catalogEntry.VDI40);
                            }
                            else { equipment.agg(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI41.All(char.IsDigit))
                            {
                                equipment.agh(catalogEntry.VDI41);
                            }
                            else { equipment.agh(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI42.All(char.IsDigit))
                            {
                                equipment.agi(catalogEntry.VDI42);
                            }
                            else { equipment.agi(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI43.All(char.IsDigit))
                            {
                                equipment.agj(catalogEntry.VDI43);
                            }
                            else { equipment.agj(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI44.All(char.IsDigit))
                            {
                                equipment.agk(catalogEntry.VDI44);
                            }
                            else { equipment.agk(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI45.All(char.IsDigit))
                            {
                                equipment.agl(catalogEntry.VDI45);
                            }
                            else { equipment.agl(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI46.All(char.IsDigit))
                            {
                                equipment.agm(catalogEntry.VDI46);
                            }
                            else { equipment.agm(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI47.All(char.IsDigit))
                            {
                                equipment.agn(catalogEntry.VDI47);
                            }
                            else { equipment.agn(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI48.All(char.IsDigit))
                            {
                                equipment.ago(catalogEntry.VDI48);
                            }
                            else { equipment.ago(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI49.All(char.IsDigit))
                            {
                                equipment.agp(catalogEntry.VDI49);
                            }
                            else { equipment.agp(StringTable.sj(1641621701)); }
                            if (catalogEntry.VDI50.All(char.IsDigit))
                            {
                                equipment.agq(catalogEntry.VDI50);
                            }
                            else { equipment.agq(StringTable.sj(1641621701)); }
                        }
                        else
                        {
                            // The flag is set only when the text matches neither a catalog key nor
                            // a catalog description and is longer than 3 characters. Shorter
                            // entries get no flag.
                            if (DataRepository.Instance().gay().FindAll(entry => entry.Bezeichnung == equipment.Funktion_Funktionsliste).Count == 0 && equipment.Funktion_Funktionsliste.Length > 3)
                            {
                                equipment.ahu(StringTable.sj(1641664481));
                            }
                            else
                            {
                                equipment.ahu(string.Empty);
                            }
                            // An unknown key resets all count columns to the fill value, so counts
                            // from an earlier key don't stay on the device.
                            equipment.afd(StringTable.sj(1641621701));
                            equipment.afe(StringTable.sj(1641621701));
                            equipment.aff(StringTable.sj(1641621701));
                            equipment.afg(StringTable.sj(1641621701));
                            equipment.afh(StringTable.sj(1641621701));
                            equipment.afi(StringTable.sj(1641621701));
                            equipment.afj(StringTable.sj(1641621701));
                            equipment.afk(StringTable.sj(1641621701));
                            equipment.afl(StringTable.sj(1641621701));
                            equipment.afm(StringTable.sj(1641621701));
                            equipment.afn(StringTable.sj(1641621701));
                            equipment.afo(StringTable.sj(1641621701));
                            equipment.afp(StringTable.sj(1641621701));
                            equipment.afq(StringTable.sj(1641621701));
                            equipment.afr(StringTable.sj(1641621701));
                            equipment.afs(StringTable.sj(1641621701));
                            equipment.aft(StringTable.sj(1641621701));
                            equipment.afu(StringTable.sj(1641621701));
                            equipment.afv(StringTable.sj(1641621701));
                            equipment.afw(StringTable.sj(1641621701));
                            equipment.afx(StringTable.sj(1641621701));
                            equipment.afy(StringTable.sj(1641621701));
                            equipment.afz(StringTable.sj(1641621701));
                            equipment.aga(StringTable.sj(1641621701));
                            equipment.agb(StringTable.sj(1641621701));
                            equipment.agc(StringTable.sj(1641621701));
                            equipment.agd(StringTable.sj(1641621701));
                            equipment.age(StringTable.sj(1641621701));
                            equipment.agf(StringTable.sj(1641621701));
                            equipment.agg(StringTable.sj(1641621701));
                            equipment.agh(StringTable.sj(1641621701));
                            equipment.agi(StringTable.sj(1641621701));
                            equipment.agj(StringTable.sj(1641621701));
                            equipment.agk(StringTable.sj(1641621701));
                            equipment.agl(StringTable.sj(1641621701));
                            equipment.agm(StringTable.sj(1641621701));
                            equipment.agn(StringTable.sj(1641621701));
                            equipment.ago(StringTable.sj(1641621701));
                            equipment.agp(StringTable.sj(1641621701));
                            equipment.agq(StringTable.sj(1641621701));
                            // The catalog description is cleared together with the counts, to
                            // match the unknown key.
                            equipment.agr(string.Empty);
                        }

                    }
                }


                //Nun kümmern wir und um die Zusammenfassung von Kontakten/Kernen. Die Fabrikts-Art soll hier beispielsweise nicht zusammengezogen werden.

                List<DeviceItem> groupedItems = new List<DeviceItem>();
                foreach (ExcelExport_Betriebsmittel exportRow in exportRows)
                {
                    List<DeviceItem> groupMembers = new List<DeviceItem> { };
                    // A device joins a summary only when all eight label fields match the export
                    // row, including plant, function text, counter and trade. Devices that differ
                    // in any of them stay separate lines.
                    groupMembers.AddRange(bmItems.FindAll(item =>
 item.Anlage == exportRow.Anlage
&& item.Betriebsmittel_Funktionstext == exportRow.Funktionstext

&& item.Betriebsmittel_Vorzeichen == exportRow.Vorzeichen

&& item.aeq() == exportRow.Zähler

&& item.Betriebsmittel_Montageort == exportRow.Montageort
&& item.aer() == exportRow.TechnischeAngabe
&& item.aes() == exportRow.Graviertext

&& item.aep() == exportRow.Gewerk
));
                    // Every count column starts at the fill value, which is shown as empty on the
                    // sheet. The first increment or sum replaces it with a number.
                    DeviceItem summary = new DeviceItem();
                    summary.aet(StringTable.sj(1641621701));
                    summary.aeu(StringTable.sj(1641621701));
                    summary.aev(StringTable.sj(1641621701));
                    summary.aew(StringTable.sj(1641621701));
                    summary.aex(StringTable.sj(1641621701));
                    summary.aey(StringTable.sj(1641621701));
                    summary.aez(StringTable.sj(1641621701));
                    summary.afa(StringTable.sj(1641621701));
                    summary.afb(StringTable.sj(1641621701));
                    summary.afc(StringTable.sj(1641621701));
                    summary.ahu(string.Empty);
                    // With no matching devices, the summary keeps the fill values and has no plant
                    // set. It is still added, but the per-plant filter below never selects it.
                    if (groupMembers.Count > 0)
                    {
                        summary.Anlage = exportRow.Anlage;
                        summary.AnlageBeschreibung = exportRow.AnlageBeschreibung;
                        summary.aep(exportRow.Gewerk);
                        summary.aem(exportRow.SeitenID);
                        summary.Betriebsmittel_Vorzeichen = exportRow.Vorzeichen;
                        summary.aeq(exportRow.Zähler);
                        summary.Betriebsmittel_Funktionstext = exportRow.Funktionstext;
                        summary.aes(exportRow.Graviertext);
                        summary.Betriebsmittel_Montageort = exportRow.Montageort;
                        summary.aer(exportRow.TechnischeAngabe);


                    }
                    //Technische Daten zusammenfassen
                    foreach (DeviceItem member in groupMembers)
                    {
                        int total;
                        int value;
                        // Items of this kind count in no type column, but their catalog counts are
                        // still added below.
                        if (member.Art != StringTable.sj(1641611681))
                        {
                            // The communication value decides between two parallel sets of five
                            // type columns. The same kind is counted in a different column
                            // depending on that value.
                            if (member.Kommunikation == StringTable.sj(1641611747))
                            {
                                if (member.Art == StringTable.sj(1641613072))
                                {
                                    // Each matching member adds 1 to its kind's column. A kind
                                    // matching none of the five branches adds nothing.
                                    int.TryParse(summary.aeu(), out total); total++; summary.aeu(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613065))
                                {
                                    int.TryParse(summary.aex(), out total); total++; summary.aex(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613287))
                                {
                                    int.TryParse(summary.aet(), out total); total++; summary.aet(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613058))
                                {
                                    int.TryParse(summary.aev(), out total); total++; summary.aev(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613115))
                                {
                                    int.TryParse(summary.aew(), out total); total++; summary.aew(total.ToString());
                                }
                            }
                            else
                            {
                                if (member.Art == StringTable.sj(1641613072))
                                {
                                    int.TryParse(summary.aez(), out total); total++; summary.aez(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613065))
                                {
                                    int.TryParse(summary.afc(), out total); total++; summary.afc(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613287))
                                {
                                    int.TryParse(summary.aey(), out total); total++; summary.aey(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613058))
                                {
                                    int.TryParse(summary.afa(), out total); total++; summary.afa(total.ToString());
                                }
                                else if (member.Art == StringTable.sj(1641613115))
                                {
                                    int.TryParse(summary.afb(), out total); total++; summary.afb(total.ToString());
                                }
                            }
                        }
                        // The catalog count columns are summed over all members of the group. A
                        // field that fails to parse counts as 0, because int.TryParse sets its out
                        // value to 0 on failure.
                        int.TryParse(member.afd(), out value); int.TryParse(summary.afd(), out total); total = value + total; summary.afd(total.ToString());
                        int.TryParse(member.afe(), out value); int.TryParse(summary.afe(), out total); total = value + total; summary.afe(total.ToString());
                        int.TryParse(member.aff(), out value); int.TryParse(summary.aff(), out total); total = value + total; summary.aff(total.ToString());
                        int.TryParse(member.afg(), out value); int.TryParse(summary.afg(), out total); total = value + total; summary.afg(total.ToString());
                        int.TryParse(member.afh(), out value); int.TryParse(summary.afh(), out total); total = value + total; summary.afh(total.ToString());
                        int.TryParse(member.afi(), out value); int.TryParse(summary.afi(), out total); total = value + total; summary.afi(total.ToString());
                        int.TryParse(member.afj(), out value); int.TryParse(summary.afj(), out total); total = value + total; summary.afj(total.ToString());
                        int.TryParse(member.afk(), out value); int.TryParse(summary.afk(), out total); total = value + total; summary.afk(total.ToString());
                        int.TryParse(member.afl(), out value); int.TryParse(summary.afl(), out total); total = value + total; summary.afl(total.ToString());
                        int.TryParse(member.afm(), out value); int.TryParse(summary.afm(), out total); total = value + total; summary.afm(total.ToString());
                        int.TryParse(member.afn(), out value); int.TryParse(summary.afn(), out total); total = value + total; summary.afn(total.ToString());
                        int.TryParse(member.afo(), out value); int.TryParse(summary.afo(), out total); total = value + total; summary.afo(total.ToString());
                        int.TryParse(member.afp(), out value); int.TryParse(summary.afp(), out total); total = value + total; summary.afp(total.ToString());
                        int.TryParse(member.afq(), out value); int.TryParse(summary.afq(), out total); total = value + total; summary.afq(total.ToString());
                        int.TryParse(member.afr(), out value); int.TryParse(summary.afr(), out total); total = value + total; summary.afr(total.ToString());
                        int.TryParse(member.afs(), out value); int.TryParse(summary.afs(), out total); total = value + total; summary.afs(total.ToString());
                        int.TryParse(member.aft(), out value); int.TryParse(summary.aft(), out total); total = value + total; summary.aft(total.ToString());
                        int.TryParse(member.afu(), out value); int.TryParse(summary.afu(), out total); total = value + total; summary.afu(total.ToString());
                        int.TryParse(member.afv(), out value); int.TryParse(summary.afv(), out total); total = value + total; summary.afv(total.ToString());
                        int.TryParse(member.afw(), out value); int.TryParse(summary.afw(), out total); total = value + total; summary.afw(total.ToString());
                        int.TryParse(member.afx(), out value); int.TryParse(summary.afx(), out total); total = value + total; summary.afx(total.ToString());
                        int.TryParse(member.afy(), out value); int.TryParse(summary.afy(), out total); total = value + total; summary.afy(total.ToString());
                        int.TryParse(member.afz(), out value); int.TryParse(summary.afz(), out total); total = value + total; summary.afz(total.ToString());
                        int.TryParse(member.aga(), out value); int.TryParse(summary.aga(), out total); total = value + total; summary.aga(total.ToString());
                        int.TryParse(member.agb(), out value); int.TryParse(summary.agb(), out total); total = value + total; summary.agb(total.ToString());
                        int.TryParse(member.agc(), out value); int.TryParse(summary.agc(), out total); total = value + total; summary.agc(total.ToString());
                        int.TryParse(member.agd(), out value); int.TryParse(summary.agd(), out total); total = value + total; summary.agd(total.ToString());
                        int.TryParse(member.age(), out value); int.TryParse(summary.age(), out total); total = value + total; summary.age(total.ToString());
                        int.TryParse(member.agf(), out value); int.TryParse(summary.agf(), out total); total = value + total; summary.agf(total.ToString());
                        int.TryParse(member.agg(), out value); int.TryParse(summary.agg(), out total); total = value + total; summary.agg(total.ToString());
                        int.TryParse(member.agh(), out value); int.TryParse(summary.agh(), out total); total = value + total; summary.agh(total.ToString());
                        int.TryParse(member.agi(), out value); int.TryParse(summary.agi(), out total); total = value + total; summary.agi(total.ToString());
                        int.TryParse(member.agj(), out value); int.TryParse(summary.agj(), out total); total = value + total; summary.agj(total.ToString());
                        int.TryParse(member.agk(), out value); int.TryParse(summary.agk(), out total); total = value + total; summary.agk(total.ToString());
                        int.TryParse(member.agl(), out value); int.TryParse(summary.agl(), out total); total = value + total; summary.agl(total.ToString());
                        int.TryParse(member.agm(), out value); int.TryParse(summary.agm(), out total); total = value + total; summary.agm(total.ToString());
                        int.TryParse(member.agn(), out value); int.TryParse(summary.agn(), out total); total = value + total; summary.agn(total.ToString());
                        int.TryParse(member.ago(), out value); int.TryParse(summary.ago(), out total); total = value + total; summary.ago(total.ToString());
                        int.TryParse(member.agp(), out value); int.TryParse(summary.agp(), out total); total = value + total; summary.agp(total.ToString());
                        int.TryParse(member.agq(), out value); int.TryParse(summary.agq(), out total); total = value + total; summary.agq(total.ToString());
                        // Remarks and the flag text from the members are joined with no separator,
                        // in the order of the item list.
                        summary.Bemerkung = summary.Bemerkung + member.Bemerkung;
                        summary.ahu(summary.ahu() + member.ahu());
                    }
                    groupedItems.Add(summary);
                }

                // Only function items with the same function marker used when collecting the rows
                // get pages. Other child items are left unchanged.
                if (groupedItems.Count() > 0)
                {
                    foreach (DocumentTreeItem functionItem in selectedItem.Items)
                    {
                        if (functionItem.FunktionItem == StringTable.sj(1641613312))
                        {
                            List<DeviceItem> functionItems = new List<DeviceItem>();
                            foreach (DocumentTreeItem childItem in functionItem.Items)
                            {
                                // Rows are gathered in the order of the child items, so plants
                                // appear in the page sequence in tree order.
                                functionItems.AddRange(groupedItems.FindAll(item => item.Anlage == childItem.Anlagennummer));
                            }
                            if (functionItems.Count() > 0)
                            {
                                // This holds each distinct plant in order of first appearance. It
                                // sets the order of the pages and makes sure each plant gets its
                                // own block of pages.
                                List<string> anlageKeys = new List<string>();
                                foreach (DeviceItem functionEntry in functionItems)
                                {
                                    if (!anlageKeys.Contains(functionEntry.Anlage))
                                    {
                                        anlageKeys.Add(functionEntry.Anlage);
                                    }
                                }
                                // Page numbers keep counting across all plants of one function
                                // item, so the page names under that item are consecutive. The
                                // count starts again at 1 for the next function item.
                                int pageNumber = 1;
                                foreach (string anlage in anlageKeys)
                                {
                                    List<DeviceItem> anlageItems = new List<DeviceItem>();
                                    anlageItems.AddRange(functionItems.FindAll(entry => entry.Anlage == anlage));
                                    if (anlageItems.Count() > 0)
                                    {
                                        bool multiPage = false;
                                        // The first page shows 25 item rows. Each later page uses
                                        // its first line for the carry-over totals, so it shows
                                        // only 24 items. That is why the remainder below is
                                        // divided by 24 and not by 25.
                                        if (anlageItems.Count() > 25)
                                        {
                                            multiPage = true;
                                        }
                                        int pageCount = 0;
                                        if (multiPage)
                                        {
                                            int remaining = anlageItems.Count() - 25;
                                            pageCount = remaining / 24;
                                            if (remaining % 24 > 0)
                                            {
                                                pageCount += 1;
                                            }
                                        }
                                        // This counts the first page, so a plant with 1 to 25 rows
                                        // gets exactly one page.
                                        pageCount += 1;

                                        int page;


                                        // rowIndex runs across all pages of the plant. The
                                        // carry-over line doesn't advance it, so no item is
                                        // skipped when a new page starts with the totals.
                                        int rowIndex = 0; bool carryOver = false;
                                        // The totals are created once per plant and never reset
                                        // between its pages. The carry-over line and the footer
                                        // therefore show cumulative sums from the plant's first
                                        // row up to the current page, not a per-page sum.
                                        DeviceItem pageTotals = new DeviceItem();
                                        // Example for the page count: 60 rows gives 60 - 25 = 35
                                        // remaining, 35 / 24 = 1 with 11 left over, so 2 extra
                                        // pages plus the first page makes 3. The capacity is 25 +
                                        // 24 + 24 = 73 rows, which covers 60.
                                        for (page = 1; page < pageCount + 1; page++)
                                        {


                                            DocumentTreeItem pageItem = new DocumentTreeItem();
                                            pageItem.NameItem = pageNumber.ToString();
                                            // The description and the hint are built from the same
                                            // row that will open this page, read before any rows
                                            // are consumed. So each page is named after the plant
                                            // of its first item.
                                            pageItem.BeschreibungItem = anlageResolver.rn(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                            pageItem.FunktionItem = StringTable.sj(1641657457);
                                            pageItem.HinweisItem = anlageResolver.rn(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983));
                                            pageItem.GuidItem = Guid.NewGuid();
                                            pageItem.Seite = StringTable.sj(1641621701);
                                            pageItem.Zähler = StringTable.sj(1641621701);
                                            pageItem.LinkItem = string.Empty;
                                            pageItem.ImgItem = StringTable.sj(1641659164);
                                            // The page is added to the tree before its file
                                            // exists. If the copy or the write fails, the tree
                                            // already holds the node and the exception ends the
                                            // whole export.
                                            functionItem.Items.Add(pageItem);

                                            // Each page is a copy of the template under the
                                            // selected item's folder, named by the page's new
                                            // GUID. Because every GUID is new, the copy never
                                            // meets an existing file. The copy is then read back,
                                            // filled in and overwritten.
                                            File.Copy(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641664479), AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200));
                                            // All placeholders are replaced in memory. The file is
                                            // written once, after every line and the footer are
                                            // done.
                                            FastReplacer replacer = new FastReplacer(StringTable.sj(1641663198), StringTable.sj(1641660596), true);
                                            replacer.Append(File.ReadAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200)));
                                            // The header placeholders are filled on the first
                                            // page. They are also filled on every later page,
                                            // because carryOver is already true when a follow-up
                                            // page starts.
                                            if (carryOver || page == 1)
                                            {
                                                replacer.Replace(StringTable.sj(1641663190), string.Empty);
                                                replacer.Replace(StringTable.sj(1641663169), anlageResolver.rn(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageItems[rowIndex].Anlage, anlageItems[rowIndex].aep()).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                replacer.Replace(StringTable.sj(1641663031), anlageItems[rowIndex].AnlageBeschreibung.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                            }

                                            for (int line = 1; line < 26; line++)
                                            {
                                                var lineKey = line.ToString();
                                                // Line numbers below 10 get a prefix, so every line
                                                // key has the same form as the template's row
                                                // placeholders for lines 10 to 25.
                                                if (lineKey.Length < 2) { lineKey = StringTable.sj(1641621701) + lineKey; }
                                                // Once the plant's rows run out, the remaining lines
                                                // of the last page are blanked. Leftover
                                                // placeholders would otherwise stay visible in the
                                                // output.
                                                if (rowIndex < anlageItems.Count())
                                                {
                                                    // This is only true on the first template line of a
                                                    // page after the first one. It is cleared right
                                                    // after use, so lines 2 to 25 of that page take item
                                                    // rows again.
                                                    if (carryOver)
                                                    {
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663010), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663068), StringTable.sj(1641663062));
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663045), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663103), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663081), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663075), (pageTotals.aet() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aet());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663389), (pageTotals.aeu() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aeu());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663383), (pageTotals.aev() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aev());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663361), (pageTotals.aew() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aew());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663419), (pageTotals.aex() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aex());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663413), (pageTotals.aey() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aey());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663407), (pageTotals.aez() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aez());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663449), (pageTotals.afa() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afa());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663443), (pageTotals.afb() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afb());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663437), (pageTotals.afc() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afc());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663431), (pageTotals.afd() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afd());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663473), (pageTotals.afe() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afe());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663467), (pageTotals.aff() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aff());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663461), (pageTotals.afg() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afg());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663263), (pageTotals.afh() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afh());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663241), (pageTotals.afi() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afi());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663235), (pageTotals.afj() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afj());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663293), (pageTotals.afk() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afk());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663287), (pageTotals.afl() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afl());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663265), (pageTotals.afm() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afm());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663323), (pageTotals.afn() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afn());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663317), (pageTotals.afo() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afo());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663311), (pageTotals.afp() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afp());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663353), (pageTotals.afq() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afq());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663347), (pageTotals.afr() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afr());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663341), (pageTotals.afs() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afs());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663335), (pageTotals.aft() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aft());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662609), (pageTotals.afu() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afu());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662603), (pageTotals.afv() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afv());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662597), (pageTotals.afw() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afw());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662655), (pageTotals.afx() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afx());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662633), (pageTotals.afy() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afy());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662627), (pageTotals.afz() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afz());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662685), (pageTotals.aga() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aga());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662679), (pageTotals.agb() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agb());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662657), (pageTotals.agc() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agc());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662715), (pageTotals.agd() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agd());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662709), (pageTotals.age() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.age());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662703), (pageTotals.agf() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agf());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662489), (pageTotals.agg() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agg());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662483), (pageTotals.agh() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agh());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662477), (pageTotals.agi() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agi());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662471), (pageTotals.agj() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agj());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662513), (pageTotals.agk() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agk());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662507), (pageTotals.agl() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agl());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662501), (pageTotals.agm() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agm());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662559), (pageTotals.agn() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agn());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662537), (pageTotals.ago() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.ago());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662531), (pageTotals.agp() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agp());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662589), (pageTotals.agq() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agq());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), string.Empty);
                                                        // Clearing the flag here keeps the carry-over to
                                                        // exactly one line per page.
                                                        carryOver = false;
                                                    }
                                                    else
                                                    {
                                                        // The running number is rowIndex + 1. It continues
                                                        // across pages, so the first item on page 2 is
                                                        // numbered 26 and not 1.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663010), (rowIndex + 1).ToString());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663068), anlageResolver.rm(selectedItem.VorBmkItem, selectedItem.BmkItem, anlageResolver.rm(anlageItems[rowIndex].Anlage, anlageItems[rowIndex].aep()), anlageItems[rowIndex].aep(), anlageItems[rowIndex].Betriebsmittel_Vorzeichen, anlageItems[rowIndex].aeq(), anlageItems[rowIndex].Betriebsmittel_Funktionstext, anlageItems[rowIndex].aer(), anlageItems[rowIndex].aes(), anlageItems[rowIndex].Betriebsmittel_Montageort).Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663045), anlageItems[rowIndex].Betriebsmittel_Funktionstext.Replace(StringTable.sj(1641649807), StringTable.sj(1641663228)).Replace(StringTable.sj(1641649844), StringTable.sj(1641663208)).Replace(StringTable.sj(1641649881), StringTable.sj(1641663001)).Replace(StringTable.sj(1641649868), StringTable.sj(1641662984)).Replace(StringTable.sj(1641649919), StringTable.sj(1641662983)));
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663103), string.Empty);
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663081), string.Empty);
                                                        // Counts equal to the fill value are printed as
                                                        // empty cells, so columns without entries stay blank
                                                        // on the sheet.
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663075), (anlageItems[rowIndex].aet() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aet());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663389), (anlageItems[rowIndex].aeu() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aeu());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663383), (anlageItems[rowIndex].aev() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aev());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663361), (anlageItems[rowIndex].aew() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aew());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663419), (anlageItems[rowIndex].aex() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aex());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663413), (anlageItems[rowIndex].aey() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aey());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663407), (anlageItems[rowIndex].aez() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aez());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663449), (anlageItems[rowIndex].afa() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afa());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663443), (anlageItems[rowIndex].afb() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afb());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663437), (anlageItems[rowIndex].afc() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afc());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663431), (anlageItems[rowIndex].afd() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afd());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663473), (anlageItems[rowIndex].afe() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afe());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663467), (anlageItems[rowIndex].aff() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aff());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663461), (anlageItems[rowIndex].afg() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afg());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663263), (anlageItems[rowIndex].afh() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afh());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663241), (anlageItems[rowIndex].afi() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afi());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663235), (anlageItems[rowIndex].afj() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afj());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663293), (anlageItems[rowIndex].afk() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afk());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663287), (anlageItems[rowIndex].afl() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afl());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663265), (anlageItems[rowIndex].afm() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afm());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663323), (anlageItems[rowIndex].afn() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afn());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663317), (anlageItems[rowIndex].afo() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afo());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663311), (anlageItems[rowIndex].afp() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afp());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663353), (anlageItems[rowIndex].afq() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afq());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663347), (anlageItems[rowIndex].afr() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afr());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663341), (anlageItems[rowIndex].afs() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afs());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641663335), (anlageItems[rowIndex].aft() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aft());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662609), (anlageItems[rowIndex].afu() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afu());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662603), (anlageItems[rowIndex].afv() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afv());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662597), (anlageItems[rowIndex].afw() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afw());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662655), (anlageItems[rowIndex].afx() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afx());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662633), (anlageItems[rowIndex].afy() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afy());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662627), (anlageItems[rowIndex].afz() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].afz());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662685), (anlageItems[rowIndex].aga() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].aga());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662679), (anlageItems[rowIndex].agb() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agb());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662657), (anlageItems[rowIndex].agc() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agc());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662715), (anlageItems[rowIndex].agd() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agd());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662709), (anlageItems[rowIndex].age() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].age());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662703), (anlageItems[rowIndex].agf() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agf());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662489), (anlageItems[rowIndex].agg() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agg());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662483), (anlageItems[rowIndex].agh() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agh());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662477), (anlageItems[rowIndex].agi() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agi());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662471), (anlageItems[rowIndex].agj() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agj());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662513), (anlageItems[rowIndex].agk() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agk());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662507), (anlageItems[rowIndex].agl() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agl());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662501), (anlageItems[rowIndex].agm() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agm());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662559), (anlageItems[rowIndex].agn() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agn());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662537), (anlageItems[rowIndex].ago() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].ago());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662531), (anlageItems[rowIndex].agp() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agp());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641662589), (anlageItems[rowIndex].agq() == StringTable.sj(1641621701)) ? string.Empty : anlageItems[rowIndex].agq());
                                                        replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), anlageItems[rowIndex].ahu());

                                                        // A value that fails to parse counts as 0 here,
                                                        // because int.TryParse sets its out value to 0 on
                                                        // failure. A non-numeric count therefore adds
                                                        // nothing to the totals.
                                                        int.TryParse(anlageItems[rowIndex].aet(), out int value); int.TryParse(pageTotals.aet(), out int total); pageTotals.aet((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aeu(), out value); int.TryParse(pageTotals.aeu(), out total); pageTotals.aeu((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aev(), out value); int.TryParse(pageTotals.aev(), out total); pageTotals.aev((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aew(), out value); int.TryParse(pageTotals.aew(), out total); pageTotals.aew((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aex(), out value); int.TryParse(pageTotals.aex(), out total); pageTotals.aex((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aey(), out value); int.TryParse(pageTotals.aey(), out total); pageTotals.aey((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aez(), out value); int.TryParse(pageTotals.aez(), out total); pageTotals.aez((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afa(), out value); int.TryParse(pageTotals.afa(), out total); pageTotals.afa((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afb(), out value); int.TryParse(pageTotals.afb(), out total); pageTotals.afb((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afc(), out value); int.TryParse(pageTotals.afc(), out total); pageTotals.afc((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afd(), out value); int.TryParse(pageTotals.afd(), out total); pageTotals.afd((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afe(), out value); int.TryParse(pageTotals.afe(), out total); pageTotals.afe((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aff(), out value); int.TryParse(pageTotals.aff(), out total); pageTotals.aff((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afg(), out value); int.TryParse(pageTotals.afg(), out total); pageTotals.afg((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afh(), out value); int.TryParse(pageTotals.afh(), out total); pageTotals.afh((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afi(), out value); int.TryParse(pageTotals.afi(), out total); pageTotals.afi((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afj(), out value); int.TryParse(pageTotals.afj(), out total); pageTotals.afj((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afk(), out value); int.TryParse(pageTotals.afk(), out total); pageTotals.afk((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afl(), out value); int.TryParse(pageTotals.afl(), out total); pageTotals.afl((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afm(), out value); int.TryParse(pageTotals.afm(), out total); pageTotals.afm((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afn(), out value); int.TryParse(pageTotals.afn(), out total); pageTotals.afn((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afo(), out value); int.TryParse(pageTotals.afo(), out total); pageTotals.afo((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afp(), out value); int.TryParse(pageTotals.afp(), out total); pageTotals.afp((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afq(), out value); int.TryParse(pageTotals.afq(), out total); pageTotals.afq((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afr(), out value); int.TryParse(pageTotals.afr(), out total); pageTotals.afr((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afs(), out value); int.TryParse(pageTotals.afs(), out total); pageTotals.afs((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aft(), out value); int.TryParse(pageTotals.aft(), out total); pageTotals.aft((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afu(), out value); int.TryParse(pageTotals.afu(), out total); pageTotals.afu((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afv(), out value); int.TryParse(pageTotals.afv(), out total); pageTotals.afv((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afw(), out value); int.TryParse(pageTotals.afw(), out total); pageTotals.afw((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afx(), out value); int.TryParse(pageTotals.afx(), out total); pageTotals.afx((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afy(), out value); int.TryParse(pageTotals.afy(), out total); pageTotals.afy((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].afz(), out value); int.TryParse(pageTotals.afz(), out total); pageTotals.afz((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].aga(), out value); int.TryParse(pageTotals.aga(), out total); pageTotals.aga((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agb(), out value); int.TryParse(pageTotals.agb(), out total); pageTotals.agb((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agc(), out value); int.TryParse(pageTotals.agc(), out total); pageTotals.agc((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agd(), out value); int.TryParse(pageTotals.agd(), out total); pageTotals.agd((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].age(), out value); int.TryParse(pageTotals.age(), out total); pageTotals.age((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agf(), out value); int.TryParse(pageTotals.agf(), out total); pageTotals.agf((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agg(), out value); int.TryParse(pageTotals.agg(), out total); pageTotals.agg((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agh(), out value); int.TryParse(pageTotals.agh(), out total); pageTotals.agh((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agi(), out value); int.TryParse(pageTotals.agi(), out total); pageTotals.agi((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agj(), out value); int.TryParse(pageTotals.agj(), out total); pageTotals.agj((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agk(), out value); int.TryParse(pageTotals.agk(), out total); pageTotals.agk((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agl(), out value); int.TryParse(pageTotals.agl(), out total); pageTotals.agl((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agm(), out value); int.TryParse(pageTotals.agm(), out total); pageTotals.agm((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agn(), out value); int.TryParse(pageTotals.agn(), out total); pageTotals.agn((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].ago(), out value); int.TryParse(pageTotals.ago(), out total); pageTotals.ago((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agp(), out value); int.TryParse(pageTotals.agp(), out total); pageTotals.agp((value + total).ToString());
                                                        int.TryParse(anlageItems[rowIndex].agq(), out value); int.TryParse(pageTotals.agq(), out total); pageTotals.agq((value + total).ToString());
                                                        // rowIndex only advances on item lines. This is what
                                                        // lets the outer loop compute pages ahead of time
                                                        // while the carry-over line takes no item.
                                                        rowIndex++;
                                                    }
                                                }
                                                else
                                                {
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
                                                    replacer.Replace((StringTable.sj(1641663198) + lineKey) + StringTable.sj(1641664503), string.Empty);
                                                }
                                            }


                                            // The footer shows the running totals including this
                                            // page. On the last page it holds the plant's grand
                                            // totals.
                                            replacer.Replace(StringTable.sj(1641662583), (pageTotals.aet() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aet());
                                            replacer.Replace(StringTable.sj(1641662563), (pageTotals.aeu() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aeu());
                                            replacer.Replace(StringTable.sj(1641662879), (pageTotals.aev() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aev());
                                            replacer.Replace(StringTable.sj(1641662859), (pageTotals.aew() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aew());
                                            replacer.Replace(StringTable.sj(1641662855), (pageTotals.aex() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aex());
                                            replacer.Replace(StringTable.sj(1641662899), (pageTotals.aey() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aey());
                                            replacer.Replace(StringTable.sj(1641662895), (pageTotals.aez() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aez());
                                            replacer.Replace(StringTable.sj(1641662939), (pageTotals.afa() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afa());
                                            replacer.Replace(StringTable.sj(1641662935), (pageTotals.afb() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afb());
                                            replacer.Replace(StringTable.sj(1641662915), (pageTotals.afc() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afc());
                                            replacer.Replace(StringTable.sj(1641662975), (pageTotals.afd() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afd());
                                            replacer.Replace(StringTable.sj(1641662955), (pageTotals.afe() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afe());
                                            replacer.Replace(StringTable.sj(1641662951), (pageTotals.aff() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aff());
                                            replacer.Replace(StringTable.sj(1641662739), (pageTotals.afg() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afg());
                                            replacer.Replace(StringTable.sj(1641662735), (pageTotals.afh() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afh());
                                            replacer.Replace(StringTable.sj(1641662779), (pageTotals.afi() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afi());
                                            replacer.Replace(StringTable.sj(1641662775), (pageTotals.afj() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afj());
                                            replacer.Replace(StringTable.sj(1641662755), (pageTotals.afk() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afk());
                                            replacer.Replace(StringTable.sj(1641662815), (pageTotals.afl() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afl());
                                            replacer.Replace(StringTable.sj(1641662795), (pageTotals.afm() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afm());
                                            replacer.Replace(StringTable.sj(1641662791), (pageTotals.afn() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afn());
                                            replacer.Replace(StringTable.sj(1641662835), (pageTotals.afo() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afo());
                                            replacer.Replace(StringTable.sj(1641662831), (pageTotals.afp() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afp());
                                            replacer.Replace(StringTable.sj(1641664155), (pageTotals.afq() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afq());
                                            replacer.Replace(StringTable.sj(1641664151), (pageTotals.afr() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afr());
                                            replacer.Replace(StringTable.sj(1641664131), (pageTotals.afs() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afs());
                                            replacer.Replace(StringTable.sj(1641664191), (pageTotals.aft() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aft());
                                            replacer.Replace(StringTable.sj(1641664171), (pageTotals.afu() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afu());
                                            replacer.Replace(StringTable.sj(1641664167), (pageTotals.afv() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afv());
                                            replacer.Replace(StringTable.sj(1641664211), (pageTotals.afw() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afw());
                                            replacer.Replace(StringTable.sj(1641664207), (pageTotals.afx() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afx());
                                            replacer.Replace(StringTable.sj(1641664251), (pageTotals.afy() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afy());
                                            replacer.Replace(StringTable.sj(1641664247), (pageTotals.afz() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.afz());
                                            replacer.Replace(StringTable.sj(1641664227), (pageTotals.aga() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.aga());
                                            replacer.Replace(StringTable.sj(1641664031), (pageTotals.agb() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agb());
                                            replacer.Replace(StringTable.sj(1641664011), (pageTotals.agc() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agc());
                                            replacer.Replace(StringTable.sj(1641664007), (pageTotals.agd() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agd());
                                            replacer.Replace(StringTable.sj(1641664051), (pageTotals.age() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.age());
                                            replacer.Replace(StringTable.sj(1641664047), (pageTotals.agf() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agf());
                                            replacer.Replace(StringTable.sj(1641664091), (pageTotals.agg() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agg());
                                            replacer.Replace(StringTable.sj(1641664087), (pageTotals.agh() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agh());
                                            replacer.Replace(StringTable.sj(1641664067), (pageTotals.agi() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agi());
                                            replacer.Replace(StringTable.sj(1641664127), (pageTotals.agj() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agj());
                                            replacer.Replace(StringTable.sj(1641664107), (pageTotals.agk() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agk());
                                            replacer.Replace(StringTable.sj(1641664103), (pageTotals.agl() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agl());
                                            replacer.Replace(StringTable.sj(1641664403), (pageTotals.agm() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agm());
                                            replacer.Replace(StringTable.sj(1641664399), (pageTotals.agn() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agn());
                                            replacer.Replace(StringTable.sj(1641664443), (pageTotals.ago() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.ago());
                                            replacer.Replace(StringTable.sj(1641664439), (pageTotals.agp() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agp());
                                            replacer.Replace(StringTable.sj(1641664419), (pageTotals.agq() == StringTable.sj(1641621701)) ? string.Empty : pageTotals.agq());
                                            File.WriteAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.sj(1641615171) + selectedItem.GuidItem.ToString() + StringTable.sj(1641615171) + pageItem.GuidItem.ToString() + StringTable.sj(1641615200), replacer.ToString());
                                            // This is set after every page, so the next page of
                                            // the same plant opens with the carry-over line. For a
                                            // new plant the flag gets a fresh value at the start
                                            // of that plant's loop.
                                            carryOver = true;
                                            pageNumber++;


                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                // Runs after all pages have been added, so the refreshed tree includes the new
                // sheets.
                RefreshItem(selectedItem);
            }
            catch (Exception ex) { MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand); }
            // This is reached after success and after a caught exception alike, so the cursor is
            // always reset.
            GC.Collect();
            Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
