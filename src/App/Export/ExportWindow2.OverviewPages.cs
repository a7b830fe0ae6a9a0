/*
 * Builds a paged overview of installation totals for the node selected in ItemTree. It first
 * gathers the equipment rows of the node's function groups and assigns each row an installation
 * through anlageResolver. It then copies that row data onto every device record whose Kennzeichen
 * contains the row's key. Each device takes its VDI11 to VDI50 values from the repository's
 * function list; devices are summed per export row, those sums again per distinct installation,
 * and device kinds are counted into ten Bmg and Bmm columns. The installation sums fill copies of
 * a text template, 25 rows on the first page and a carry-forward line plus 24 rows on each later
 * page, with one tree node per page attached under a child of the selected node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using DiagramDesigner;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.XPath;
using Rhetos.Utilities;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using System.Windows.Documents;
using Xceed.Wpf.Toolkit;
using DiagramDesigner.Klassen;
using System.Windows.Controls.Primitives;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Spire.Pdf;
using System.Diagnostics;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
    {
        /// <summary>
        /// Click handler for this step. It ignores the sender and event data and runs the whole
        /// page build synchronously on the UI thread, so input is not processed until ExportLabels
        /// returns. Failures are caught and reported inside ExportLabels, so nothing is thrown back
        /// into the WPF event routing from here.
        /// </summary>
        private void OnStepFClicked(object sender, RoutedEventArgs e)
        {
            ExportLabels();
        }

        /// <summary>
        /// Runs the pipeline in one pass: gather rows, enrich devices, sum per row, sum per
        /// installation, write pages. Each stage reads the list built by the stage before it, so
        /// the stages cannot be reordered. There is no return value; the effects are edits to
        /// shared objects (the export rows, the device records in bmItems, the selected node's
        /// children) and new files in the project folder.
        /// </summary>
        public void ExportLabels()
        {
            // The wait cursor is set before the try block and cleared only after the catch block,
            // so it is restored on both the normal path and the error path.
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // The selected tree node drives everything. Its GUID names the project subfolder,
                // its children hold the function groups and the page container, and its name and
                // description go into each page header. If nothing is selected or the selection is
                // not a DocumentTreeItem, the cast yields null and the next line throws, which the
                // catch below turns into a message box.
                DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                // The path is the project folder, a separator entry, the node GUID and a suffix
                // entry. The row search below reads the class field equipmentItems, which this
                // method does not fill itself, so this load has to come before that search.
                string itemsPath = AppEnvironment2.Instance().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                LoadItems(itemsPath);
                // exportRows collects the equipment rows of every qualifying function group. The
                // row objects are those held in equipmentItems, so the installation fields set
                // below are written straight into those shared records rather than into copies.
                List<ExcelExport_Betriebsmittel> exportRows = new List<ExcelExport_Betriebsmittel>();
                // Only the direct children of the selected node are examined as function groups;
                // their own children are reached one level further down, and nothing deeper is
                // visited.
                foreach (DocumentTreeItem functionItem in selectedItem.Items)
                {
                    // A child counts as a function group only when its FunktionItem equals this
                    // entry; any other child, including the one later chosen as the page
                    // container, is skipped here.
                    if (functionItem.FunktionItem == StringTable.Get(1641613312))
                    {
                        // groupRows is kept per group so that the installation fields below are
                        // filled from this group's BmkItem, description and Gewerk and from no
                        // other group.
                        List<ExcelExport_Betriebsmittel> groupRows = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem childItem in functionItem.Items)
                        {
                            // A fresh context per child carries the child node into the
                            // MatchesSeitenId predicate, since FindAll accepts only a one-argument
                            // predicate. FindAll scans all of equipmentItems once per child. A row
                            // accepted for two children is added to groupRows twice and is then
                            // processed twice below with the same result.
                            FunctionNodeContext nodeContext = new FunctionNodeContext();
                            nodeContext.Source = childItem;
                            groupRows.AddRange(equipmentItems.FindAll(nodeContext.MatchesSeitenId));
                        }
                        // Rows are changed in place. Because they are shared with equipmentItems,
                        // a row that is picked up by two function groups ends up with the values
                        // of the group processed last.
                        foreach (ExcelExport_Betriebsmittel row in groupRows)
                        {
                            // Resolve gets the group's BmkItem and the row's own installation
                            // value. An empty result clears Anlage and uses the group description.
                            // Any other result becomes Anlage, and the four-argument overload
                            // chooses the description from the group and row descriptions. The
                            // first two Resolve calls use the same arguments.
                            if (anlageResolver.Resolve(functionItem.BmkItem, row.L_Anlage) == string.Empty)
                            {
                                row.Anlage = string.Empty;
                                row.AnlageBeschreibung = functionItem.BeschreibungItem;
                            }
                            else
                            {
                                row.Anlage = anlageResolver.Resolve(functionItem.BmkItem, row.L_Anlage);
                                row.AnlageBeschreibung = anlageResolver.Resolve(functionItem.BmkItem, row.L_Anlage, functionItem.BeschreibungItem, row.L_Anlagenbeschreibung);
                            }
                            // Gewerk always comes from the function group, whichever branch ran,
                            // so all rows of one group share it.
                            row.Gewerk = functionItem.AnlageGewerk;
                        }
                        // Rows are appended group by group, in child order, and this order carries
                        // through to deviceSums and the installation key list.
                        exportRows.AddRange(groupRows);
                    }
                }
                // Distinct installation keys in first-seen order, compared by string equality. All
                // rows whose Anlage was cleared above collapse into a single empty key. This list
                // fixes the order of the installation summaries and therefore the order of the
                // printed lines.
                List<string> anlagen = new List<string>();
                foreach (ExcelExport_Betriebsmittel row in exportRows)
                {
                    if (!anlagen.Contains(row.Anlage))
                        anlagen.Add(row.Anlage);
                }
                // Same path as the first load. The device matching below reads the class field
                // bmItems, which this method also does not fill, so this load must precede that
                // matching.
                string equipmentPath = AppEnvironment2.Instance().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615227);
                LoadEquipments(equipmentPath);
                List<DeviceItem> matchedDevices = new List<DeviceItem>();
                // Each export row is copied onto every device whose Kennzeichen contains the row's
                // DMT_Kennzeichen as a substring. One device can match several rows; the
                // assignments then run once per row and the last matching row in exportRows order
                // wins. A row whose DMT_Kennzeichen is empty matches every device, because
                // Contains with an empty string returns true.
                foreach (ExcelExport_Betriebsmittel row in exportRows)
                {
                    // FindAll scans the whole of bmItems once for every export row.
                    List<DeviceItem> rowDevices = new List<DeviceItem>();
                    rowDevices.AddRange(bmItems.FindAll(device => device.Kennzeichen.Contains(row.DMT_Kennzeichen)));
                    foreach (DeviceItem device in rowDevices)
                    {
                        // These nine fields mirror the row onto the device. The per-row summaries
                        // built later copy the same nine fields again, from the row rather than
                        // from the device.
                        device.Anlage = row.Anlage;
                        device.AnlageBeschreibung = row.AnlageBeschreibung;
                        device.Gewerk = row.Gewerk;
                        device.Betriebsmittel_Vorzeichen = row.Vorzeichen;
                        device.Zaehler = row.Zähler;
                        device.Betriebsmittel_Funktionstext = row.Funktionstext;
                        device.Graviertext = row.Graviertext;
                        device.Betriebsmittel_Montageort = row.Montageort;
                        device.TechnischeAngabe = row.TechnischeAngabe;
                    }
                    // A device that matched several rows is added to matchedDevices once per
                    // match, so the list can hold duplicates.
                    matchedDevices.AddRange(rowDevices);
                }
                // Second pass over all devices, matched or not. It sets each device's VDI11 to
                // VDI50 fields from the shared function list so that they can be summed per row
                // afterwards.
                foreach (DeviceItem device in bmItems)
                {
                    // A null Funktion_Funktionsliste leaves the device untouched, keeping whatever
                    // VDI values it already had. An empty string falls through to the else branch
                    // and resets them.
                    if (device.Funktion_Funktionsliste != null)
                    {
                        // An entry matches when its Adr contains the device's value as a
                        // substring. The list is fetched from the repository singleton here and
                        // again on the next line. First returns the earliest matching entry, so
                        // when several Adr values contain the key, list order decides which one is
                        // used.
                        if ((device.Funktion_Funktionsliste != string.Empty) && (DataRepository.Instance().GetFunctionList().FindAll(listEntry => listEntry.Adr.Contains(device.Funktion_Funktionsliste)).Count() > 0))
                        {
                            VdiRecord entry = DataRepository.Instance().GetFunctionList().First(listEntry => listEntry.Adr.Contains(device.Funktion_Funktionsliste));
                            // On a hit the device takes the entry's Bezeichnung as its function
                            // text, and its Funktion_VDI field is cleared.
                            device.Funktion_Funktionstext = entry.Bezeichnung;
                            device.Funktion_VDI = string.Empty;
                            // Each VDI value is copied only if every character is a digit;
                            // otherwise the default-value entry is stored, so that only digit
                            // strings or the default reach the summing stages. An empty entry
                            // value passes this check, because All returns true on an empty
                            // sequence, and is copied as empty; int.TryParse later reads it as 0.
                            if (entry.VDI11.All(char.IsDigit))
                                device.VDI11 = entry.VDI11;
                            else
                                device.VDI11 = StringTable.Get(1641621701);
                            // Example: an entry whose VDI12 is 12 is copied unchanged, while a
                            // value such as 1a fails the digit check and becomes the default-value
                            // entry.
                            if (entry.VDI12.All(char.IsDigit))
                                device.VDI12 = entry.VDI12;
                            else
                                device.VDI12 = StringTable.Get(1641621701);
                            if (entry.VDI13.All(char.IsDigit))
                                device.VDI13 = entry.VDI13;
                            else
                                device.VDI13 = StringTable.Get(1641621701);
                            if (entry.VDI14.All(char.IsDigit))
                                device.VDI14 = entry.VDI14;
                            else
                                device.VDI14 = StringTable.Get(1641621701);
                            if (entry.VDI15.All(char.IsDigit))
                                device.VDI15 = entry.VDI15;
                            else
                                device.VDI15 = StringTable.Get(1641621701);
                            // The same digit rule repeats field by field up to VDI50, forty blocks
                            // in all. A change to the rule has to be made in every block and kept
                            // in step with the reset list in the else branch.
                            if (entry.VDI16.All(char.IsDigit))
                                device.VDI16 = entry.VDI16;
                            else
                                device.VDI16 = StringTable.Get(1641621701);
                            if (entry.VDI17.All(char.IsDigit))
                                device.VDI17 = entry.VDI17;
                            else
                                device.VDI17 = StringTable.Get(1641621701);
                            if (entry.VDI18.All(char.IsDigit))
                                device.VDI18 = entry.VDI18;
                            else
                                device.VDI18 = StringTable.Get(1641621701);
                            if (entry.VDI19.All(char.IsDigit))
                                device.VDI19 = entry.VDI19;
                            else
                                device.VDI19 = StringTable.Get(1641621701);
                            if (entry.VDI20.All(char.IsDigit))
                                device.VDI20 = entry.VDI20;
                            else
                                device.VDI20 = StringTable.Get(1641621701);
                            if (entry.VDI21.All(char.IsDigit))
                                device.VDI21 = entry.VDI21;
                            else
                                device.VDI21 = StringTable.Get(1641621701);
                            if (entry.VDI22.All(char.IsDigit))
                                device.VDI22 = entry.VDI22;
                            else
                                device.VDI22 = StringTable.Get(1641621701);
                            if (entry.VDI23.All(char.IsDigit))
                                device.VDI23 = entry.VDI23;
                            else
                                device.VDI23 = StringTable.Get(1641621701);
                            if (entry.VDI24.All(char.IsDigit))
                                device.VDI24 = entry.VDI24;
                            else
                                device.VDI24 = StringTable.Get(1641621701);
                            if (entry.VDI25.All(char.IsDigit))
                                device.VDI25 = entry.VDI25;
                            else
                                device.VDI25 = StringTable.Get(1641621701);
                            if (entry.VDI26.All(char.IsDigit))
                                device.VDI26 = entry.VDI26;
                            else
                                device.VDI26 = StringTable.Get(1641621701);
                            if (entry.VDI27.All(char.IsDigit))
                                device.VDI27 = entry.VDI27;
                            else
                                device.VDI27 = StringTable.Get(1641621701);
                            if (entry.VDI28.All(char.IsDigit))
                                device.VDI28 = entry.VDI28;
                            else
                                device.VDI28 = StringTable.Get(1641621701);
                            if (entry.VDI29.All(char.IsDigit))
                                device.VDI29 = entry.VDI29;
                            else
                                device.VDI29 = StringTable.Get(1641621701);
                            if (entry.VDI30.All(char.IsDigit))
                                device.VDI30 = entry.VDI30;
                            else
                                device.VDI30 = StringTable.Get(1641621701);
                            if (entry.VDI31.All(char.IsDigit))
                                device.VDI31 = entry.VDI31;
                            else
                                device.VDI31 = StringTable.Get(1641621701);
                            if (entry.VDI32.All(char.IsDigit))
                                device.VDI32 = entry.VDI32;
                            else
                                device.VDI32 = StringTable.Get(1641621701);
                            if (entry.VDI33.All(char.IsDigit))
                                device.VDI33 = entry.VDI33;
                            else
                                device.VDI33 = StringTable.Get(1641621701);
                            // The VDI blocks are independent of each other: a non-digit value in
                            // one field does not affect the others, so a single entry can mix
                            // copied values and defaults.
                            if (entry.VDI34.All(char.IsDigit))
                                device.VDI34 = entry.VDI34;
                            else
                                device.VDI34 = StringTable.Get(1641621701);
                            if (entry.VDI35.All(char.IsDigit))
                                device.VDI35 = entry.VDI35;
                            else
                                device.VDI35 = StringTable.Get(1641621701);
                            if (entry.VDI36.All(char.IsDigit))
                                device.VDI36 = entry.VDI36;
                            else
                                device.VDI36 = StringTable.Get(1641621701);
                            if (entry.VDI37.All(char.IsDigit))
                                device.VDI37 = entry.VDI37;
                            else
                                device.VDI37 = StringTable.Get(1641621701);
                            if (entry.VDI38.All(char.IsDigit))
                                device.VDI38 = entry.VDI38;
                            else
                                device.VDI38 = StringTable.Get(1641621701);
                            if (entry.VDI39.All(char.IsDigit))
                                device.VDI39 = entry.VDI39;
                            else
                                device.VDI39 = StringTable.Get(1641621701);
                            if (entry.VDI40.All(char.IsDigit))
                                device.VDI40 = entry.VDI40;
                            else
                                device.VDI40 = StringTable.Get(1641621701);
                            if (entry.VDI41.All(char.IsDigit))
                                device.VDI41 = entry.VDI41;
                            else
                                device.VDI41 = StringTable.Get(1641621701);
                            if (entry.VDI42.All(char.IsDigit))
                                device.VDI42 = entry.VDI42;
                            else
                                device.VDI42 = StringTable.Get(1641621701);
                            if (entry.VDI43.All(char.IsDigit))
                                device.VDI43 = entry.VDI43;
                            else
                                device.VDI43 = StringTable.Get(1641621701);
                            if (entry.VDI44.All(char.IsDigit))
                                device.VDI44 = entry.VDI44;
                            else
                                device.VDI44 = StringTable.Get(1641621701);
                            if (entry.VDI45.All(char.IsDigit))
                                device.VDI45 = entry.VDI45;
                            else
                                device.VDI45 = StringTable.Get(1641621701);
                            if (entry.VDI46.All(char.IsDigit))
                                device.VDI46 = entry.VDI46;
                            else
                                device.VDI46 = StringTable.Get(1641621701);
                            if (entry.VDI47.All(char.IsDigit))
                                device.VDI47 = entry.VDI47;
                            else
                                device.VDI47 = StringTable.Get(1641621701);
                            if (entry.VDI48.All(char.IsDigit))
                                device.VDI48 = entry.VDI48;
                            else
                                device.VDI48 = StringTable.Get(1641621701);
                            if (entry.VDI49.All(char.IsDigit))
                                device.VDI49 = entry.VDI49;
                            else
                                device.VDI49 = StringTable.Get(1641621701);
                            // VDI50 closes the range; VDI fields outside 11 to 50 are not read or
                            // written anywhere in this method.
                            if (entry.VDI50.All(char.IsDigit))
                                device.VDI50 = entry.VDI50;
                            else
                                device.VDI50 = StringTable.Get(1641621701);
                        }
                        else
                        {
                            // Reached when the key is empty or no list entry contains it. All
                            // forty VDI fields get the default-value entry and the function text
                            // is emptied, so earlier VDI values of this device are replaced before
                            // the per-row sums read them.
                            device.VDI11 = StringTable.Get(1641621701);
                            device.VDI12 = StringTable.Get(1641621701);
                            device.VDI13 = StringTable.Get(1641621701);
                            device.VDI14 = StringTable.Get(1641621701);
                            device.VDI15 = StringTable.Get(1641621701);
                            device.VDI16 = StringTable.Get(1641621701);
                            device.VDI17 = StringTable.Get(1641621701);
                            device.VDI18 = StringTable.Get(1641621701);
                            device.VDI19 = StringTable.Get(1641621701);
                            device.VDI20 = StringTable.Get(1641621701);
                            device.VDI21 = StringTable.Get(1641621701);
                            device.VDI22 = StringTable.Get(1641621701);
                            device.VDI23 = StringTable.Get(1641621701);
                            device.VDI24 = StringTable.Get(1641621701);
                            device.VDI25 = StringTable.Get(1641621701);
                            device.VDI26 = StringTable.Get(1641621701);
                            device.VDI27 = StringTable.Get(1641621701);
                            device.VDI28 = StringTable.Get(1641621701);
                            device.VDI29 = StringTable.Get(1641621701);
                            // The reset list covers the same forty fields as the copy branch
                            // above; a field missing here would keep its earlier value for devices
                            // without a list match.
                            device.VDI30 = StringTable.Get(1641621701);
                            device.VDI31 = StringTable.Get(1641621701);
                            device.VDI32 = StringTable.Get(1641621701);
                            device.VDI33 = StringTable.Get(1641621701);
                            device.VDI34 = StringTable.Get(1641621701);
                            device.VDI35 = StringTable.Get(1641621701);
                            device.VDI36 = StringTable.Get(1641621701);
                            device.VDI37 = StringTable.Get(1641621701);
                            device.VDI38 = StringTable.Get(1641621701);
                            device.VDI39 = StringTable.Get(1641621701);
                            device.VDI40 = StringTable.Get(1641621701);
                            device.VDI41 = StringTable.Get(1641621701);
                            device.VDI42 = StringTable.Get(1641621701);
                            device.VDI43 = StringTable.Get(1641621701);
                            device.VDI44 = StringTable.Get(1641621701);
                            device.VDI45 = StringTable.Get(1641621701);
                            device.VDI46 = StringTable.Get(1641621701);
                            device.VDI47 = StringTable.Get(1641621701);
                            device.VDI48 = StringTable.Get(1641621701);
                            device.VDI49 = StringTable.Get(1641621701);
                            device.VDI50 = StringTable.Get(1641621701);
                            // Only Funktion_Funktionstext is cleared in this branch; Funktion_VDI,
                            // which the other branch empties, keeps its earlier value.
                            device.Funktion_Funktionstext = string.Empty;
                        }
                    }
                }
                // deviceSums gets exactly one entry per export row, in exportRows order, including
                // rows that matched no device.
                List<DeviceItem> deviceSums = new List<DeviceItem>();
                foreach (ExcelExport_Betriebsmittel row in exportRows)
                {
                    // The context object carries the row into MatchesItemIds so that FindAll can
                    // pick this row's devices; which fields are compared is defined in that class,
                    // not here.
                    AnlageRowContext rowContext = new AnlageRowContext();
                    rowContext.Item = row;
                    List<DeviceItem> rowDevices = new List<DeviceItem>();
                    rowDevices.AddRange(bmItems.FindAll(rowContext.MatchesItemIds));
                    // A new DeviceItem serves as the accumulator. The ten Bmg and Bmm counters are
                    // seeded with the default-value entry; the VDI fields are not seeded here.
                    // int.TryParse treats any text it cannot parse as 0, so in both cases the
                    // first addition starts from a defined number.
                    DeviceItem sum = new DeviceItem();
                    sum.BmgDosEs = StringTable.Get(1641621701);
                    sum.BmgDosUs = StringTable.Get(1641621701);
                    sum.BmgDroEs = StringTable.Get(1641621701);
                    sum.BmgDroUs = StringTable.Get(1641621701);
                    sum.BmgEu = StringTable.Get(1641621701);
                    sum.BmmDosEs = StringTable.Get(1641621701);
                    sum.BmmDosUs = StringTable.Get(1641621701);
                    sum.BmmDroEs = StringTable.Get(1641621701);
                    sum.BmmDroUs = StringTable.Get(1641621701);
                    sum.BmmEu = StringTable.Get(1641621701);
                    // Descriptive fields are copied only when at least one device matched. A sum
                    // for a row without devices keeps its seeded counters and whatever Anlage a
                    // new DeviceItem holds, so in the grouping step it may fall under no
                    // installation key.
                    if (rowDevices.Count > 0)
                    {
                        sum.Anlage = row.Anlage;
                        sum.AnlageBeschreibung = row.AnlageBeschreibung;
                        sum.Gewerk = row.Gewerk;
                        sum.Betriebsmittel_Vorzeichen = row.Vorzeichen;
                        sum.Zaehler = row.Zähler;
                        sum.Betriebsmittel_Funktionstext = row.Funktionstext;
                        sum.Graviertext = row.Graviertext;
                        sum.Betriebsmittel_Montageort = row.Montageort;
                        sum.TechnischeAngabe = row.TechnischeAngabe;
                    }
                    // Devices are visited in bmItems order; since this loop only adds, the order
                    // does not change the resulting sums.
                    foreach (DeviceItem device in rowDevices)
                    {
                        // Devices whose Art equals this entry are left out of the ten counters but
                        // still add their VDI values below. For all others, Kommunikation selects
                        // the Bmg counters when it equals the given entry and the Bmm counters
                        // otherwise, and Art selects one of five columns; an Art equal to none of
                        // the five is counted nowhere.
                        if (device.Art != StringTable.Get(1641611681))
                        {
                            if (device.Kommunikation == StringTable.Get(1641611747))
                            {
                                // Counting works on strings: parse the current text, add one,
                                // write it back. TryParse leaves count at 0 when the text cannot
                                // be parsed, so the first increment then gives 1. Example: three
                                // such devices with Art equal to the first entry raise BmgDosUs by
                                // 3 over its parsed start.
                                int count = 0;
                                string art = device.Art;
                                if (art == StringTable.Get(1641613072))
                                {
                                    int.TryParse(sum.BmgDosUs, out count);
                                    sum.BmgDosUs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613065))
                                {
                                    int.TryParse(sum.BmgEu, out count);
                                    sum.BmgEu = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613287))
                                {
                                    int.TryParse(sum.BmgDosEs, out count);
                                    sum.BmgDosEs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613058))
                                {
                                    int.TryParse(sum.BmgDroEs, out count);
                                    sum.BmgDroEs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613115))
                                {
                                    int.TryParse(sum.BmgDroUs, out count);
                                    sum.BmgDroUs = (1 + count).ToString();
                                }
                            }
                            else
                            {
                                // Mirror of the branch above for devices whose Kommunikation
                                // differs from that entry. The same five Art values select the
                                // matching Bmm columns, so one device always raises at most one of
                                // the ten counters.
                                int count = 0;
                                string art = device.Art;
                                if (art == StringTable.Get(1641613072))
                                {
                                    int.TryParse(sum.BmmDosUs, out count);
                                    sum.BmmDosUs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613065))
                                {
                                    int.TryParse(sum.BmmEu, out count);
                                    sum.BmmEu = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613287))
                                {
                                    int.TryParse(sum.BmmDosEs, out count);
                                    sum.BmmDosEs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613058))
                                {
                                    int.TryParse(sum.BmmDroEs, out count);
                                    sum.BmmDroEs = (1 + count).ToString();
                                }
                                else if (art == StringTable.Get(1641613115))
                                {
                                    int.TryParse(sum.BmmDroUs, out count);
                                    sum.BmmDroUs = (1 + count).ToString();
                                }
                            }
                        }
                        // Every matched device, including the Art excluded from counting, adds its
                        // forty VDI values into the sum. The device values were reduced in the
                        // pass above to digit strings or the default entry, and anything TryParse
                        // rejects counts as 0. Example: a device VDI11 of 2 added to a sum of 5
                        // gives 7.
                        int deviceValue = 0;
                        int sumValue = 0;
                        int.TryParse(device.VDI11, out deviceValue);
                        int.TryParse(sum.VDI11, out sumValue);
                        sum.VDI11 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI12, out deviceValue);
                        int.TryParse(sum.VDI12, out sumValue);
                        sum.VDI12 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI13, out deviceValue);
                        int.TryParse(sum.VDI13, out sumValue);
                        sum.VDI13 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI14, out deviceValue);
                        int.TryParse(sum.VDI14, out sumValue);
                        sum.VDI14 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI15, out deviceValue);
                        int.TryParse(sum.VDI15, out sumValue);
                        sum.VDI15 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI16, out deviceValue);
                        int.TryParse(sum.VDI16, out sumValue);
                        sum.VDI16 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI17, out deviceValue);
                        int.TryParse(sum.VDI17, out sumValue);
                        sum.VDI17 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI18, out deviceValue);
                        int.TryParse(sum.VDI18, out sumValue);
                        sum.VDI18 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI19, out deviceValue);
                        int.TryParse(sum.VDI19, out sumValue);
                        sum.VDI19 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI20, out deviceValue);
                        int.TryParse(sum.VDI20, out sumValue);
                        sum.VDI20 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI21, out deviceValue);
                        int.TryParse(sum.VDI21, out sumValue);
                        sum.VDI21 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI22, out deviceValue);
                        int.TryParse(sum.VDI22, out sumValue);
                        sum.VDI22 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI23, out deviceValue);
                        int.TryParse(sum.VDI23, out sumValue);
                        sum.VDI23 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI24, out deviceValue);
                        int.TryParse(sum.VDI24, out sumValue);
                        sum.VDI24 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI25, out deviceValue);
                        int.TryParse(sum.VDI25, out sumValue);
                        sum.VDI25 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI26, out deviceValue);
                        int.TryParse(sum.VDI26, out sumValue);
                        sum.VDI26 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI27, out deviceValue);
                        int.TryParse(sum.VDI27, out sumValue);
                        sum.VDI27 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI28, out deviceValue);
                        int.TryParse(sum.VDI28, out sumValue);
                        sum.VDI28 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI29, out deviceValue);
                        int.TryParse(sum.VDI29, out sumValue);
                        sum.VDI29 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI30, out deviceValue);
                        // The same three-line pattern runs through VDI50. A new VDI column would
                        // need a line here and matching lines in the installation sum, the running
                        // total, the placeholder filling and the blanking blocks.
                        int.TryParse(sum.VDI30, out sumValue);
                        sum.VDI30 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI31, out deviceValue);
                        int.TryParse(sum.VDI31, out sumValue);
                        sum.VDI31 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI32, out deviceValue);
                        int.TryParse(sum.VDI32, out sumValue);
                        sum.VDI32 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI33, out deviceValue);
                        int.TryParse(sum.VDI33, out sumValue);
                        sum.VDI33 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI34, out deviceValue);
                        int.TryParse(sum.VDI34, out sumValue);
                        sum.VDI34 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI35, out deviceValue);
                        int.TryParse(sum.VDI35, out sumValue);
                        sum.VDI35 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI36, out deviceValue);
                        int.TryParse(sum.VDI36, out sumValue);
                        sum.VDI36 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI37, out deviceValue);
                        int.TryParse(sum.VDI37, out sumValue);
                        sum.VDI37 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI38, out deviceValue);
                        int.TryParse(sum.VDI38, out sumValue);
                        sum.VDI38 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI39, out deviceValue);
                        int.TryParse(sum.VDI39, out sumValue);
                        sum.VDI39 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI40, out deviceValue);
                        int.TryParse(sum.VDI40, out sumValue);
                        sum.VDI40 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI41, out deviceValue);
                        int.TryParse(sum.VDI41, out sumValue);
                        sum.VDI41 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI42, out deviceValue);
                        int.TryParse(sum.VDI42, out sumValue);
                        sum.VDI42 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI43, out deviceValue);
                        int.TryParse(sum.VDI43, out sumValue);
                        sum.VDI43 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI44, out deviceValue);
                        int.TryParse(sum.VDI44, out sumValue);
                        sum.VDI44 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI45, out deviceValue);
                        int.TryParse(sum.VDI45, out sumValue);
                        sum.VDI45 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI46, out deviceValue);
                        int.TryParse(sum.VDI46, out sumValue);
                        sum.VDI46 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI47, out deviceValue);
                        int.TryParse(sum.VDI47, out sumValue);
                        sum.VDI47 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI48, out deviceValue);
                        int.TryParse(sum.VDI48, out sumValue);
                        sum.VDI48 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI49, out deviceValue);
                        int.TryParse(sum.VDI49, out sumValue);
                        sum.VDI49 = (deviceValue + sumValue).ToString();
                        int.TryParse(device.VDI50, out deviceValue);
                        int.TryParse(sum.VDI50, out sumValue);
                        sum.VDI50 = (deviceValue + sumValue).ToString();
                        // Bemerkung is cleared once per matched device; a sum with no matched
                        // devices never reaches this line.
                        sum.Bemerkung = string.Empty;
                    }
                    // The sum is added even when no device matched, which keeps deviceSums
                    // index-aligned with exportRows.
                    deviceSums.Add(sum);
                }
                // Second aggregation level: one summary per distinct installation key, built by
                // adding up the per-row sums that belong to that key.
                List<DeviceItem> anlageSums = new List<DeviceItem>();
                foreach (string anlage in anlagen)
                {
                    // As with the other context objects, the key reaches the MatchesAnlage
                    // predicate through a field; the comparison rule lives in that class.
                    AnlageMatcher anlageMatcher = new AnlageMatcher();
                    anlageMatcher.Anlage = anlage;
                    List<DeviceItem> anlageDevices = new List<DeviceItem>();
                    anlageDevices.AddRange(deviceSums.FindAll(anlageMatcher.MatchesAnlage));
                    // This accumulator is not seeded, so every counter and VDI value starts from
                    // whatever TryParse makes of the new object's field, which is 0 when it does
                    // not parse.
                    DeviceItem anlageSum = new DeviceItem();
                    // Keys with no matching per-row sum produce no summary at all, so anlageSums
                    // can be shorter than anlagen, and when it ends up empty no page is created.
                    if (anlageDevices.Count > 0)
                    {
                        // Anlage, description and Gewerk are taken from the first matching per-row
                        // sum; if rows of one installation carry different descriptions or Gewerk
                        // values, the first in exportRows order wins.
                        anlageSum.Anlage = anlageDevices.First().Anlage;
                        anlageSum.AnlageBeschreibung = anlageDevices.First().AnlageBeschreibung;
                        anlageSum.Gewerk = anlageDevices.First().Gewerk;
                        foreach (DeviceItem device in anlageDevices)
                        {
                            // Unlike the per-row stage, this stage adds all ten counters as well
                            // as the forty VDI values. Here device is a per-row sum, not a device
                            // record. Example: two row sums with BmgEu 1 and 2 give an
                            // installation BmgEu of 3.
                            int deviceValue = 0;
                            int anlageValue = 0;
                            int.TryParse(device.BmgDosEs, out deviceValue);
                            int.TryParse(anlageSum.BmgDosEs, out anlageValue);
                            anlageSum.BmgDosEs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmgDosUs, out deviceValue);
                            int.TryParse(anlageSum.BmgDosUs, out anlageValue);
                            anlageSum.BmgDosUs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmgDroEs, out deviceValue);
                            int.TryParse(anlageSum.BmgDroEs, out anlageValue);
                            anlageSum.BmgDroEs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmgDroUs, out deviceValue);
                            int.TryParse(anlageSum.BmgDroUs, out anlageValue);
                            anlageSum.BmgDroUs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmgEu, out deviceValue);
                            int.TryParse(anlageSum.BmgEu, out anlageValue);
                            anlageSum.BmgEu = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmmDosEs, out deviceValue);
                            int.TryParse(anlageSum.BmmDosEs, out anlageValue);
                            anlageSum.BmmDosEs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmmDosUs, out deviceValue);
                            int.TryParse(anlageSum.BmmDosUs, out anlageValue);
                            anlageSum.BmmDosUs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmmDroEs, out deviceValue);
                            int.TryParse(anlageSum.BmmDroEs, out anlageValue);
                            anlageSum.BmmDroEs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmmDroUs, out deviceValue);
                            int.TryParse(anlageSum.BmmDroUs, out anlageValue);
                            anlageSum.BmmDroUs = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.BmmEu, out deviceValue);
                            int.TryParse(anlageSum.BmmEu, out anlageValue);
                            anlageSum.BmmEu = (deviceValue + anlageValue).ToString();
                            // Installation VDI totals add up the per-row VDI sums. If
                            // MatchesItemIds accepts one device for two export rows, that device's
                            // values are therefore counted once in each of those rows and twice in
                            // the installation total.
                            int.TryParse(device.VDI11, out deviceValue);
                            int.TryParse(anlageSum.VDI11, out anlageValue);
                            anlageSum.VDI11 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI12, out deviceValue);
                            int.TryParse(anlageSum.VDI12, out anlageValue);
                            anlageSum.VDI12 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI13, out deviceValue);
                            int.TryParse(anlageSum.VDI13, out anlageValue);
                            anlageSum.VDI13 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI14, out deviceValue);
                            int.TryParse(anlageSum.VDI14, out anlageValue);
                            anlageSum.VDI14 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI15, out deviceValue);
                            int.TryParse(anlageSum.VDI15, out anlageValue);
                            anlageSum.VDI15 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI16, out deviceValue);
                            int.TryParse(anlageSum.VDI16, out anlageValue);
                            anlageSum.VDI16 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI17, out deviceValue);
                            int.TryParse(anlageSum.VDI17, out anlageValue);
                            anlageSum.VDI17 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI18, out deviceValue);
                            int.TryParse(anlageSum.VDI18, out anlageValue);
                            anlageSum.VDI18 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI19, out deviceValue);
                            int.TryParse(anlageSum.VDI19, out anlageValue);
                            anlageSum.VDI19 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI20, out deviceValue);
                            int.TryParse(anlageSum.VDI20, out anlageValue);
                            anlageSum.VDI20 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI21, out deviceValue);
                            int.TryParse(anlageSum.VDI21, out anlageValue);
                            anlageSum.VDI21 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI22, out deviceValue);
                            int.TryParse(anlageSum.VDI22, out anlageValue);
                            anlageSum.VDI22 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI23, out deviceValue);
                            int.TryParse(anlageSum.VDI23, out anlageValue);
                            anlageSum.VDI23 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI24, out deviceValue);
                            int.TryParse(anlageSum.VDI24, out anlageValue);
                            anlageSum.VDI24 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI25, out deviceValue);
                            int.TryParse(anlageSum.VDI25, out anlageValue);
                            anlageSum.VDI25 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI26, out deviceValue);
                            int.TryParse(anlageSum.VDI26, out anlageValue);
                            anlageSum.VDI26 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI27, out deviceValue);
                            int.TryParse(anlageSum.VDI27, out anlageValue);
                            anlageSum.VDI27 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI28, out deviceValue);
                            int.TryParse(anlageSum.VDI28, out anlageValue);
                            anlageSum.VDI28 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI29, out deviceValue);
                            int.TryParse(anlageSum.VDI29, out anlageValue);
                            anlageSum.VDI29 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI30, out deviceValue);
                            int.TryParse(anlageSum.VDI30, out anlageValue);
                            anlageSum.VDI30 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI31, out deviceValue);
                            int.TryParse(anlageSum.VDI31, out anlageValue);
                            anlageSum.VDI31 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI32, out deviceValue);
                            int.TryParse(anlageSum.VDI32, out anlageValue);
                            anlageSum.VDI32 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI33, out deviceValue);
                            int.TryParse(anlageSum.VDI33, out anlageValue);
                            anlageSum.VDI33 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI34, out deviceValue);
                            int.TryParse(anlageSum.VDI34, out anlageValue);
                            anlageSum.VDI34 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI35, out deviceValue);
                            int.TryParse(anlageSum.VDI35, out anlageValue);
                            anlageSum.VDI35 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI36, out deviceValue);
                            int.TryParse(anlageSum.VDI36, out anlageValue);
                            anlageSum.VDI36 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI37, out deviceValue);
                            int.TryParse(anlageSum.VDI37, out anlageValue);
                            anlageSum.VDI37 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI38, out deviceValue);
                            int.TryParse(anlageSum.VDI38, out anlageValue);
                            anlageSum.VDI38 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI39, out deviceValue);
                            int.TryParse(anlageSum.VDI39, out anlageValue);
                            anlageSum.VDI39 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI40, out deviceValue);
                            int.TryParse(anlageSum.VDI40, out anlageValue);
                            anlageSum.VDI40 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI41, out deviceValue);
                            int.TryParse(anlageSum.VDI41, out anlageValue);
                            anlageSum.VDI41 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI42, out deviceValue);
                            int.TryParse(anlageSum.VDI42, out anlageValue);
                            anlageSum.VDI42 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI43, out deviceValue);
                            int.TryParse(anlageSum.VDI43, out anlageValue);
                            anlageSum.VDI43 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI44, out deviceValue);
                            int.TryParse(anlageSum.VDI44, out anlageValue);
                            anlageSum.VDI44 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI45, out deviceValue);
                            int.TryParse(anlageSum.VDI45, out anlageValue);
                            anlageSum.VDI45 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI46, out deviceValue);
                            int.TryParse(anlageSum.VDI46, out anlageValue);
                            anlageSum.VDI46 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI47, out deviceValue);
                            int.TryParse(anlageSum.VDI47, out anlageValue);
                            anlageSum.VDI47 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI48, out deviceValue);
                            int.TryParse(anlageSum.VDI48, out anlageValue);
                            anlageSum.VDI48 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI49, out deviceValue);
                            int.TryParse(anlageSum.VDI49, out anlageValue);
                            anlageSum.VDI49 = (deviceValue + anlageValue).ToString();
                            int.TryParse(device.VDI50, out deviceValue);
                            int.TryParse(anlageSum.VDI50, out anlageValue);
                            // This block lists the same fields as the per-row summing and the
                            // printing blocks; a field left out here would print as empty for
                            // every installation.
                            anlageSum.VDI50 = (deviceValue + anlageValue).ToString();
                        }
                        // Summaries are appended in the order of the anlagen list, which is the
                        // order in which installation keys first appeared among the export rows.
                        anlageSums.Add(anlageSum);
                    }
                }
                // With no installation sums, no page is created. RefreshItem still runs.
                if (anlageSums.Count() > 0)
                {
                    // rows is a separate list over the same DeviceItem objects and is read by
                    // index during paging.
                    List<DeviceItem> rows = new List<DeviceItem>();
                    rows.AddRange(anlageSums);
                    int pageCount = 0;
                    bool hasOverflow = false;
                    // Paging rule: the first page holds 25 data rows; each later page gives its
                    // first slot to a carry-forward line and so holds 24. Example: 60 rows leave
                    // 35 after page one; 35 / 24 is 1 with remainder 11, so two follow-up pages
                    // and 3 pages in all. With 25 rows or fewer, pageCount ends at 1.
                    if (rows.Count() > 25)
                    {
                        hasOverflow = true;
                    }
                    if (hasOverflow)
                    {
                        // Integer division counts full follow-up pages and the remainder test adds
                        // one partial page. Example: 49 rows leave 24, which is exactly one
                        // follow-up page with no remainder, so 2 pages in all.
                        int remainingRows = (rows.Count() - 25);
                        pageCount = remainingRows / 24;
                        if (remainingRows % 24 > 0)
                        {
                            pageCount++;
                        }
                    }
                    // This increment accounts for the first page, so pageCount is at least 1 from
                    // here on.
                    pageCount++;
                    // The page nodes go under the child whose FunktionItem equals this entry; if
                    // several match, the last one wins. If none matches, the pages are added to
                    // this fresh node, which is not among the selected node's children, while
                    // their files are still written to disk.
                    DocumentTreeItem templateParent = new DocumentTreeItem();
                    foreach (DocumentTreeItem child in selectedItem.Items)
                    {
                        if (child.FunktionItem == StringTable.Get(1641658981))
                        {
                            templateParent = child;
                        }
                    }
                    // State shared across pages: rowIndex is the next summary row to print,
                    // continuation says the next page opens with a carry-forward line, and totals
                    // holds the running total over every row printed so far. None of the three is
                    // reset between pages.
                    int rowIndex = 0;
                    bool continuation = false;
                    DeviceItem totals = new DeviceItem();
                    // Pages are numbered from 1 to pageCount inclusive.
                    for (int page = 1; page < (pageCount + 1); page++)
                    {
                        // Each page becomes a tree node named by its 1-based page number, with a
                        // new GUID. The GUID also names the page file, so pages from repeated runs
                        // do not share a file name.
                        DocumentTreeItem pageItem = new DocumentTreeItem
                        {
                            NameItem = page.ToString(),
                            BeschreibungItem = StringTable.Get(1641663135),
                            HinweisItem = StringTable.Get(1641663135),
                            FunktionItem = StringTable.Get(1641657457),
                            GuidItem = Guid.NewGuid(),
                            Seite = StringTable.Get(1641621701),
                            Zähler = StringTable.Get(1641621701),
                            LinkItem = string.Empty,
                            ImgItem = StringTable.Get(1641659164)
                        };
                        // The node is attached before its file exists; if copying or writing fails
                        // below, the catch reports the error but the node stays in the tree.
                        templateParent.Items.Add(pageItem);
                        // The template is copied into the selected node's subfolder under the page
                        // GUID and a suffix entry. File.Copy without the overwrite flag throws if
                        // the target already exists, which the new GUID avoids. The file on disk
                        // holds the filled text only after the write at the end of this loop.
                        string templatePath = AppEnvironment.GetCurrent().GetTemplateFolder() + StringTable.Get(1641664479);
                        System.IO.File.Copy(templatePath, AppEnvironment2.Instance().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + pageItem.GuidItem.ToString() + StringTable.Get(1641615200));
                        // The replacer is constructed from two string-table entries and a flag and
                        // then fed the whole template text; every placeholder substitution below
                        // works on that in-memory text.
                        FastReplacer replacer = new FastReplacer(StringTable.Get(1641663198), StringTable.Get(1641660596), true);
                        replacer.Append(System.IO.File.ReadAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + pageItem.GuidItem.ToString() + StringTable.Get(1641615200)));
                        // continuation is set at the end of each loop pass, so it is true on every
                        // page after the first and the header fields are filled on every page.
                        if (continuation || page == 1)
                        {
                            // The selected node's name and description pass through the same chain
                            // of five Replace calls that is applied to every free text on a page,
                            // each call swapping one string-table entry for another before
                            // insertion.
                            replacer.Replace(StringTable.Get(1641663190), string.Empty);
                            replacer.Replace(StringTable.Get(1641663169), selectedItem.NameItem.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
                            replacer.Replace(StringTable.Get(1641663031), selectedItem.BeschreibungItem.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
                        }
                        // The template has 25 line slots per page. A slot's placeholder key is the
                        // common prefix entry, the padded line number and a column suffix entry,
                        // so each column suffix is used with every line number.
                        for (int line = 1; line < 26; line++)
                        {
                            string lineKey = line.ToString();
                            // Line numbers 1 to 9 get the default-value entry in front, so that
                            // their keys take the padded form the template uses for those lines.
                            if (lineKey.Length < 2)
                            {
                                lineKey = StringTable.Get(1641621701) + lineKey;
                            }
                            // A slot is filled only while summary rows remain; once the last row
                            // is printed, every later slot on the page is blanked.
                            if (rowIndex < rows.Count)
                            {
                                // Carry-forward line: only the first slot of a follow-up page
                                // takes this branch. It shows no row number, a fixed label entry,
                                // blank text columns and the running totals of all earlier pages.
                                // It consumes no summary row, which is why follow-up pages hold 24
                                // rows.
                                if (continuation)
                                {
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663010), string.Empty);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663068), StringTable.Get(1641663062));
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663045), string.Empty);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663103), string.Empty);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663081), string.Empty);
                                    // A total equal to the default-value entry is printed blank,
                                    // so a column that never received a count stays empty.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663075), totals.BmgDosEs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDosEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663389), totals.BmgDosUs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDosUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663383), totals.BmgDroEs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDroEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663361), totals.BmgDroUs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDroUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663419), totals.BmgEu == StringTable.Get(1641621701) ? string.Empty : totals.BmgEu);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663413), totals.BmmDosEs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDosEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663407), totals.BmmDosUs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDosUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663449), totals.BmmDroEs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDroEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663443), totals.BmmDroUs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDroUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663437), totals.BmmEu == StringTable.Get(1641621701) ? string.Empty : totals.BmmEu);
                                    // The VDI totals use the same suffix entries in the same
                                    // column order as the data branch below; both lists must match
                                    // the placeholders in the template.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663431), totals.VDI11 == StringTable.Get(1641621701) ? string.Empty : totals.VDI11);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663473), totals.VDI12 == StringTable.Get(1641621701) ? string.Empty : totals.VDI12);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663467), totals.VDI13 == StringTable.Get(1641621701) ? string.Empty : totals.VDI13);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663461), totals.VDI14 == StringTable.Get(1641621701) ? string.Empty : totals.VDI14);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663263), totals.VDI15 == StringTable.Get(1641621701) ? string.Empty : totals.VDI15);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663241), totals.VDI16 == StringTable.Get(1641621701) ? string.Empty : totals.VDI16);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663235), totals.VDI17 == StringTable.Get(1641621701) ? string.Empty : totals.VDI17);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663293), totals.VDI18 == StringTable.Get(1641621701) ? string.Empty : totals.VDI18);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663287), totals.VDI19 == StringTable.Get(1641621701) ? string.Empty : totals.VDI19);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663265), totals.VDI20 == StringTable.Get(1641621701) ? string.Empty : totals.VDI20);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663323), totals.VDI21 == StringTable.Get(1641621701) ? string.Empty : totals.VDI21);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663317), totals.VDI22 == StringTable.Get(1641621701) ? string.Empty : totals.VDI22);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663311), totals.VDI23 == StringTable.Get(1641621701) ? string.Empty : totals.VDI23);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663353), totals.VDI24 == StringTable.Get(1641621701) ? string.Empty : totals.VDI24);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663347), totals.VDI25 == StringTable.Get(1641621701) ? string.Empty : totals.VDI25);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663341), totals.VDI26 == StringTable.Get(1641621701) ? string.Empty : totals.VDI26);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663335), totals.VDI27 == StringTable.Get(1641621701) ? string.Empty : totals.VDI27);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662609), totals.VDI28 == StringTable.Get(1641621701) ? string.Empty : totals.VDI28);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662603), totals.VDI29 == StringTable.Get(1641621701) ? string.Empty : totals.VDI29);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662597), totals.VDI30 == StringTable.Get(1641621701) ? string.Empty : totals.VDI30);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662655), totals.VDI31 == StringTable.Get(1641621701) ? string.Empty : totals.VDI31);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662633), totals.VDI32 == StringTable.Get(1641621701) ? string.Empty : totals.VDI32);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662627), totals.VDI33 == StringTable.Get(1641621701) ? string.Empty : totals.VDI33);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662685), totals.VDI34 == StringTable.Get(1641621701) ? string.Empty : totals.VDI34);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662679), totals.VDI35 == StringTable.Get(1641621701) ? string.Empty : totals.VDI35);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662657), totals.VDI36 == StringTable.Get(1641621701) ? string.Empty : totals.VDI36);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662715), totals.VDI37 == StringTable.Get(1641621701) ? string.Empty : totals.VDI37);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662709), totals.VDI38 == StringTable.Get(1641621701) ? string.Empty : totals.VDI38);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662703), totals.VDI39 == StringTable.Get(1641621701) ? string.Empty : totals.VDI39);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662489), totals.VDI40 == StringTable.Get(1641621701) ? string.Empty : totals.VDI40);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662483), totals.VDI41 == StringTable.Get(1641621701) ? string.Empty : totals.VDI41);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662477), totals.VDI42 == StringTable.Get(1641621701) ? string.Empty : totals.VDI42);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662471), totals.VDI43 == StringTable.Get(1641621701) ? string.Empty : totals.VDI43);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662513), totals.VDI44 == StringTable.Get(1641621701) ? string.Empty : totals.VDI44);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662507), totals.VDI45 == StringTable.Get(1641621701) ? string.Empty : totals.VDI45);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662501), totals.VDI46 == StringTable.Get(1641621701) ? string.Empty : totals.VDI46);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662559), totals.VDI47 == StringTable.Get(1641621701) ? string.Empty : totals.VDI47);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662537), totals.VDI48 == StringTable.Get(1641621701) ? string.Empty : totals.VDI48);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662531), totals.VDI49 == StringTable.Get(1641621701) ? string.Empty : totals.VDI49);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662589), totals.VDI50 == StringTable.Get(1641621701) ? string.Empty : totals.VDI50);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641664503), string.Empty);
                                    // Clearing the flag here makes the remaining 24 slots of this
                                    // page take the data-row branch.
                                    continuation = false;
                                }
                                else
                                {
                                    // The first column is the 1-based position in the whole list,
                                    // not on the page. Example: on page 2, after the carry-forward
                                    // line, the first data row shows 26.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663010), (rowIndex + 1).ToString());
                                    // The label is built by anlageResolver.BuildLabel from the
                                    // selected node's VorBmkItem and BmkItem and the row's Anlage
                                    // and Gewerk, then run through the same five-step substitution
                                    // as the header.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663068), anlageResolver.BuildLabel(selectedItem.VorBmkItem, selectedItem.BmkItem, rows[rowIndex].Anlage, rows[rowIndex].Gewerk).Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663045), rows[rowIndex].AnlageBeschreibung.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
                                    // Two text columns are written blank for every summary row;
                                    // the last placeholder of the line is blanked too, after the
                                    // VDI columns.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663103), string.Empty);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663081), string.Empty);
                                    // Counters and VDI values equal to the default-value entry are
                                    // printed blank; any other text is inserted unchanged.
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663075), rows[rowIndex].BmgDosEs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmgDosEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663389), rows[rowIndex].BmgDosUs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmgDosUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663383), rows[rowIndex].BmgDroEs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmgDroEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663361), rows[rowIndex].BmgDroUs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmgDroUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663419), rows[rowIndex].BmgEu == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmgEu);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663413), rows[rowIndex].BmmDosEs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmmDosEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663407), rows[rowIndex].BmmDosUs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmmDosUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663449), rows[rowIndex].BmmDroEs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmmDroEs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663443), rows[rowIndex].BmmDroUs == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmmDroUs);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663437), rows[rowIndex].BmmEu == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].BmmEu);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663431), rows[rowIndex].VDI11 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI11);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663473), rows[rowIndex].VDI12 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI12);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663467), rows[rowIndex].VDI13 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI13);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663461), rows[rowIndex].VDI14 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI14);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663263), rows[rowIndex].VDI15 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI15);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663241), rows[rowIndex].VDI16 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI16);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663235), rows[rowIndex].VDI17 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI17);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663293), rows[rowIndex].VDI18 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI18);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663287), rows[rowIndex].VDI19 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI19);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663265), rows[rowIndex].VDI20 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI20);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663323), rows[rowIndex].VDI21 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI21);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663317), rows[rowIndex].VDI22 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI22);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663311), rows[rowIndex].VDI23 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI23);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663353), rows[rowIndex].VDI24 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI24);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663347), rows[rowIndex].VDI25 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI25);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663341), rows[rowIndex].VDI26 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI26);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663335), rows[rowIndex].VDI27 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI27);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662609), rows[rowIndex].VDI28 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI28);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662603), rows[rowIndex].VDI29 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI29);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662597), rows[rowIndex].VDI30 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI30);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662655), rows[rowIndex].VDI31 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI31);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662633), rows[rowIndex].VDI32 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI32);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662627), rows[rowIndex].VDI33 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI33);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662685), rows[rowIndex].VDI34 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI34);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662679), rows[rowIndex].VDI35 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI35);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662657), rows[rowIndex].VDI36 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI36);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662715), rows[rowIndex].VDI37 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI37);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662709), rows[rowIndex].VDI38 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI38);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662703), rows[rowIndex].VDI39 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI39);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662489), rows[rowIndex].VDI40 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI40);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662483), rows[rowIndex].VDI41 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI41);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662477), rows[rowIndex].VDI42 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI42);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662471), rows[rowIndex].VDI43 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI43);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662513), rows[rowIndex].VDI44 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI44);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662507), rows[rowIndex].VDI45 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI45);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662501), rows[rowIndex].VDI46 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI46);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662559), rows[rowIndex].VDI47 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI47);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662537), rows[rowIndex].VDI48 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI48);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662531), rows[rowIndex].VDI49 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI49);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662589), rows[rowIndex].VDI50 == StringTable.Get(1641621701) ? string.Empty : rows[rowIndex].VDI50);
                                    replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641664503), string.Empty);
                                    // The row is added to the running totals only after it has
                                    // been written. The carry-forward line and the footer of a
                                    // page therefore cover every row printed up to and including
                                    // that page. totals is not seeded and TryParse yields 0 for
                                    // text it cannot parse, so the first row's values become the
                                    // first totals.
                                    int rowValue = 0;
                                    int totalValue = 0;
                                    int.TryParse(rows[rowIndex].BmgDosEs, out rowValue);
                                    int.TryParse(totals.BmgDosEs, out totalValue);
                                    totals.BmgDosEs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmgDosUs, out rowValue);
                                    int.TryParse(totals.BmgDosUs, out totalValue);
                                    totals.BmgDosUs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmgDroEs, out rowValue);
                                    int.TryParse(totals.BmgDroEs, out totalValue);
                                    totals.BmgDroEs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmgDroUs, out rowValue);
                                    int.TryParse(totals.BmgDroUs, out totalValue);
                                    totals.BmgDroUs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmgEu, out rowValue);
                                    int.TryParse(totals.BmgEu, out totalValue);
                                    totals.BmgEu = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmmDosEs, out rowValue);
                                    int.TryParse(totals.BmmDosEs, out totalValue);
                                    totals.BmmDosEs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmmDosUs, out rowValue);
                                    int.TryParse(totals.BmmDosUs, out totalValue);
                                    totals.BmmDosUs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmmDroEs, out rowValue);
                                    int.TryParse(totals.BmmDroEs, out totalValue);
                                    totals.BmmDroEs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmmDroUs, out rowValue);
                                    int.TryParse(totals.BmmDroUs, out totalValue);
                                    totals.BmmDroUs = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].BmmEu, out rowValue);
                                    int.TryParse(totals.BmmEu, out totalValue);
                                    totals.BmmEu = (rowValue + totalValue).ToString();
                                    // The VDI totals are accumulated with the same parse-add-store
                                    // steps as the counters above, one field at a time through
                                    // VDI50.
                                    int.TryParse(rows[rowIndex].VDI11, out rowValue);
                                    int.TryParse(totals.VDI11, out totalValue);
                                    totals.VDI11 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI12, out rowValue);
                                    int.TryParse(totals.VDI12, out totalValue);
                                    totals.VDI12 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI13, out rowValue);
                                    int.TryParse(totals.VDI13, out totalValue);
                                    totals.VDI13 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI14, out rowValue);
                                    int.TryParse(totals.VDI14, out totalValue);
                                    totals.VDI14 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI15, out rowValue);
                                    int.TryParse(totals.VDI15, out totalValue);
                                    totals.VDI15 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI16, out rowValue);
                                    int.TryParse(totals.VDI16, out totalValue);
                                    totals.VDI16 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI17, out rowValue);
                                    int.TryParse(totals.VDI17, out totalValue);
                                    totals.VDI17 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI18, out rowValue);
                                    int.TryParse(totals.VDI18, out totalValue);
                                    totals.VDI18 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI19, out rowValue);
                                    int.TryParse(totals.VDI19, out totalValue);
                                    totals.VDI19 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI20, out rowValue);
                                    int.TryParse(totals.VDI20, out totalValue);
                                    totals.VDI20 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI21, out rowValue);
                                    int.TryParse(totals.VDI21, out totalValue);
                                    totals.VDI21 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI22, out rowValue);
                                    int.TryParse(totals.VDI22, out totalValue);
                                    totals.VDI22 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI23, out rowValue);
                                    int.TryParse(totals.VDI23, out totalValue);
                                    totals.VDI23 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI24, out rowValue);
                                    int.TryParse(totals.VDI24, out totalValue);
                                    totals.VDI24 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI25, out rowValue);
                                    int.TryParse(totals.VDI25, out totalValue);
                                    totals.VDI25 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI26, out rowValue);
                                    int.TryParse(totals.VDI26, out totalValue);
                                    totals.VDI26 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI27, out rowValue);
                                    int.TryParse(totals.VDI27, out totalValue);
                                    totals.VDI27 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI28, out rowValue);
                                    int.TryParse(totals.VDI28, out totalValue);
                                    totals.VDI28 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI29, out rowValue);
                                    int.TryParse(totals.VDI29, out totalValue);
                                    totals.VDI29 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI30, out rowValue);
                                    int.TryParse(totals.VDI30, out totalValue);
                                    totals.VDI30 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI31, out rowValue);
                                    int.TryParse(totals.VDI31, out totalValue);
                                    totals.VDI31 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI32, out rowValue);
                                    int.TryParse(totals.VDI32, out totalValue);
                                    totals.VDI32 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI33, out rowValue);
                                    int.TryParse(totals.VDI33, out totalValue);
                                    totals.VDI33 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI34, out rowValue);
                                    int.TryParse(totals.VDI34, out totalValue);
                                    totals.VDI34 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI35, out rowValue);
                                    int.TryParse(totals.VDI35, out totalValue);
                                    totals.VDI35 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI36, out rowValue);
                                    int.TryParse(totals.VDI36, out totalValue);
                                    totals.VDI36 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI37, out rowValue);
                                    int.TryParse(totals.VDI37, out totalValue);
                                    totals.VDI37 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI38, out rowValue);
                                    int.TryParse(totals.VDI38, out totalValue);
                                    totals.VDI38 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI39, out rowValue);
                                    int.TryParse(totals.VDI39, out totalValue);
                                    totals.VDI39 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI40, out rowValue);
                                    int.TryParse(totals.VDI40, out totalValue);
                                    totals.VDI40 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI41, out rowValue);
                                    int.TryParse(totals.VDI41, out totalValue);
                                    totals.VDI41 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI42, out rowValue);
                                    int.TryParse(totals.VDI42, out totalValue);
                                    totals.VDI42 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI43, out rowValue);
                                    int.TryParse(totals.VDI43, out totalValue);
                                    totals.VDI43 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI44, out rowValue);
                                    int.TryParse(totals.VDI44, out totalValue);
                                    totals.VDI44 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI45, out rowValue);
                                    int.TryParse(totals.VDI45, out totalValue);
                                    totals.VDI45 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI46, out rowValue);
                                    int.TryParse(totals.VDI46, out totalValue);
                                    totals.VDI46 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI47, out rowValue);
                                    int.TryParse(totals.VDI47, out totalValue);
                                    totals.VDI47 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI48, out rowValue);
                                    int.TryParse(totals.VDI48, out totalValue);
                                    totals.VDI48 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI49, out rowValue);
                                    int.TryParse(totals.VDI49, out totalValue);
                                    totals.VDI49 = (rowValue + totalValue).ToString();
                                    int.TryParse(rows[rowIndex].VDI50, out rowValue);
                                    int.TryParse(totals.VDI50, out totalValue);
                                    totals.VDI50 = (rowValue + totalValue).ToString();
                                    // rowIndex advances only in this branch, which lets the
                                    // carry-forward line take a slot without skipping a summary
                                    // row.
                                    rowIndex++;
                                }
                            }
                            else
                            {
                                // Slots after the last row have all 56 of their placeholders
                                // replaced with empty text, so no raw key is left in the written
                                // page.
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663010), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663068), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663045), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663103), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663081), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663075), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663389), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663383), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663361), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663419), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663413), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663407), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663449), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663443), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663437), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663431), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663473), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663467), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663461), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663263), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663241), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663235), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663293), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663287), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663265), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663323), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663317), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663311), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663353), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663347), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663341), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641663335), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662609), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662603), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662597), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662655), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662633), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662627), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662685), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662679), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662657), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662715), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662709), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662703), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662489), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662483), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662477), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662471), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662513), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662507), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662501), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662559), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662537), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662531), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641662589), string.Empty);
                                replacer.Replace(StringTable.Get(1641663198) + lineKey + StringTable.Get(1641664503), string.Empty);
                            }
                        }
                        // The footer takes the running totals, which include all earlier pages.
                        // Example: with 30 rows, page one's footer sums rows 1 to 25 and page
                        // two's sums rows 1 to 30, so the last footer is the grand total. Footer
                        // keys carry no line number.
                        replacer.Replace(StringTable.Get(1641662583), totals.BmgDosEs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDosEs);
                        replacer.Replace(StringTable.Get(1641662563), totals.BmgDosUs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDosUs);
                        replacer.Replace(StringTable.Get(1641662879), totals.BmgDroEs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDroEs);
                        replacer.Replace(StringTable.Get(1641662859), totals.BmgDroUs == StringTable.Get(1641621701) ? string.Empty : totals.BmgDroUs);
                        replacer.Replace(StringTable.Get(1641662855), totals.BmgEu == StringTable.Get(1641621701) ? string.Empty : totals.BmgEu);
                        replacer.Replace(StringTable.Get(1641662899), totals.BmmDosEs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDosEs);
                        replacer.Replace(StringTable.Get(1641662895), totals.BmmDosUs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDosUs);
                        replacer.Replace(StringTable.Get(1641662939), totals.BmmDroEs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDroEs);
                        replacer.Replace(StringTable.Get(1641662935), totals.BmmDroUs == StringTable.Get(1641621701) ? string.Empty : totals.BmmDroUs);
                        replacer.Replace(StringTable.Get(1641662915), totals.BmmEu == StringTable.Get(1641621701) ? string.Empty : totals.BmmEu);
                        replacer.Replace(StringTable.Get(1641662975), totals.VDI11 == StringTable.Get(1641621701) ? string.Empty : totals.VDI11);
                        replacer.Replace(StringTable.Get(1641662955), totals.VDI12 == StringTable.Get(1641621701) ? string.Empty : totals.VDI12);
                        replacer.Replace(StringTable.Get(1641662951), totals.VDI13 == StringTable.Get(1641621701) ? string.Empty : totals.VDI13);
                        replacer.Replace(StringTable.Get(1641662739), totals.VDI14 == StringTable.Get(1641621701) ? string.Empty : totals.VDI14);
                        replacer.Replace(StringTable.Get(1641662735), totals.VDI15 == StringTable.Get(1641621701) ? string.Empty : totals.VDI15);
                        replacer.Replace(StringTable.Get(1641662779), totals.VDI16 == StringTable.Get(1641621701) ? string.Empty : totals.VDI16);
                        replacer.Replace(StringTable.Get(1641662775), totals.VDI17 == StringTable.Get(1641621701) ? string.Empty : totals.VDI17);
                        replacer.Replace(StringTable.Get(1641662755), totals.VDI18 == StringTable.Get(1641621701) ? string.Empty : totals.VDI18);
                        replacer.Replace(StringTable.Get(1641662815), totals.VDI19 == StringTable.Get(1641621701) ? string.Empty : totals.VDI19);
                        replacer.Replace(StringTable.Get(1641662795), totals.VDI20 == StringTable.Get(1641621701) ? string.Empty : totals.VDI20);
                        replacer.Replace(StringTable.Get(1641662791), totals.VDI21 == StringTable.Get(1641621701) ? string.Empty : totals.VDI21);
                        replacer.Replace(StringTable.Get(1641662835), totals.VDI22 == StringTable.Get(1641621701) ? string.Empty : totals.VDI22);
                        replacer.Replace(StringTable.Get(1641662831), totals.VDI23 == StringTable.Get(1641621701) ? string.Empty : totals.VDI23);
                        // The footer suffix entries differ from the per-line ones, so a template
                        // column change has to be reflected in both sets.
                        replacer.Replace(StringTable.Get(1641664155), totals.VDI24 == StringTable.Get(1641621701) ? string.Empty : totals.VDI24);
                        replacer.Replace(StringTable.Get(1641664151), totals.VDI25 == StringTable.Get(1641621701) ? string.Empty : totals.VDI25);
                        replacer.Replace(StringTable.Get(1641664131), totals.VDI26 == StringTable.Get(1641621701) ? string.Empty : totals.VDI26);
                        replacer.Replace(StringTable.Get(1641664191), totals.VDI27 == StringTable.Get(1641621701) ? string.Empty : totals.VDI27);
                        replacer.Replace(StringTable.Get(1641664171), totals.VDI28 == StringTable.Get(1641621701) ? string.Empty : totals.VDI28);
                        replacer.Replace(StringTable.Get(1641664167), totals.VDI29 == StringTable.Get(1641621701) ? string.Empty : totals.VDI29);
                        replacer.Replace(StringTable.Get(1641664211), totals.VDI30 == StringTable.Get(1641621701) ? string.Empty : totals.VDI30);
                        replacer.Replace(StringTable.Get(1641664207), totals.VDI31 == StringTable.Get(1641621701) ? string.Empty : totals.VDI31);
                        replacer.Replace(StringTable.Get(1641664251), totals.VDI32 == StringTable.Get(1641621701) ? string.Empty : totals.VDI32);
                        replacer.Replace(StringTable.Get(1641664247), totals.VDI33 == StringTable.Get(1641621701) ? string.Empty : totals.VDI33);
                        replacer.Replace(StringTable.Get(1641664227), totals.VDI34 == StringTable.Get(1641621701) ? string.Empty : totals.VDI34);
                        replacer.Replace(StringTable.Get(1641664031), totals.VDI35 == StringTable.Get(1641621701) ? string.Empty : totals.VDI35);
                        replacer.Replace(StringTable.Get(1641664011), totals.VDI36 == StringTable.Get(1641621701) ? string.Empty : totals.VDI36);
                        replacer.Replace(StringTable.Get(1641664007), totals.VDI37 == StringTable.Get(1641621701) ? string.Empty : totals.VDI37);
                        replacer.Replace(StringTable.Get(1641664051), totals.VDI38 == StringTable.Get(1641621701) ? string.Empty : totals.VDI38);
                        replacer.Replace(StringTable.Get(1641664047), totals.VDI39 == StringTable.Get(1641621701) ? string.Empty : totals.VDI39);
                        replacer.Replace(StringTable.Get(1641664091), totals.VDI40 == StringTable.Get(1641621701) ? string.Empty : totals.VDI40);
                        replacer.Replace(StringTable.Get(1641664087), totals.VDI41 == StringTable.Get(1641621701) ? string.Empty : totals.VDI41);
                        replacer.Replace(StringTable.Get(1641664067), totals.VDI42 == StringTable.Get(1641621701) ? string.Empty : totals.VDI42);
                        replacer.Replace(StringTable.Get(1641664127), totals.VDI43 == StringTable.Get(1641621701) ? string.Empty : totals.VDI43);
                        replacer.Replace(StringTable.Get(1641664107), totals.VDI44 == StringTable.Get(1641621701) ? string.Empty : totals.VDI44);
                        replacer.Replace(StringTable.Get(1641664103), totals.VDI45 == StringTable.Get(1641621701) ? string.Empty : totals.VDI45);
                        replacer.Replace(StringTable.Get(1641664403), totals.VDI46 == StringTable.Get(1641621701) ? string.Empty : totals.VDI46);
                        replacer.Replace(StringTable.Get(1641664399), totals.VDI47 == StringTable.Get(1641621701) ? string.Empty : totals.VDI47);
                        replacer.Replace(StringTable.Get(1641664443), totals.VDI48 == StringTable.Get(1641621701) ? string.Empty : totals.VDI48);
                        replacer.Replace(StringTable.Get(1641664439), totals.VDI49 == StringTable.Get(1641621701) ? string.Empty : totals.VDI49);
                        replacer.Replace(StringTable.Get(1641664419), totals.VDI50 == StringTable.Get(1641621701) ? string.Empty : totals.VDI50);
                        // The filled text overwrites the template copy at the same path that was
                        // built for the copy.
                        System.IO.File.WriteAllText(AppEnvironment2.Instance().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + pageItem.GuidItem.ToString() + StringTable.Get(1641615200), replacer.ToString());
                        // Setting the flag after the write makes the next page open with the
                        // carry-forward line.
                        continuation = true;
                    }
                }
                // Receives the selected node, the parent of the page container, and is reached
                // only when no exception was thrown before it.
                RefreshItem(selectedItem);
            }
            catch (Exception exception)
            {
                // Any exception from the whole build lands here. The box shows the stack trace as
                // its text and the exception message as its caption. Work done before the failure,
                // such as copied files, attached page nodes and edited device records, is not
                // undone.
                Xceed.Wpf.Toolkit.MessageBox.Show(exception.StackTrace, exception.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // A forced full collection runs after both the normal path and the error path, before
            // the cursor is restored.
            GC.Collect();
            // Setting the override back to null returns cursor control to the individual controls.
            Mouse.OverrideCursor = null;
        }
    }
}
