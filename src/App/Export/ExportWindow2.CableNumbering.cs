/*
 * Renumbers the cable rows of the document selected in ItemTree and writes them back. Both click
 * handlers follow the same path. They confirm with a styled message box, read a counter format
 * from NumericInputWindow and load equipment and cable rows from one path built from the data
 * folder and the selected GuidItem. They then copy plant and equipment fields onto the cables
 * matched to each equipment item, number those cables in two passes and pass the full list to
 * ResetDatabase and InsertItems with the same path. OnExportCablesClick assigns fresh counters.
 * OnExportEquipmentClick fills only cables still holding a marker value, continuing after the
 * highest existing number.
 */
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit.Primitives;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
        /// <summary>
        /// Uses one running counter across plants in the first pass, with a gap before each later
        /// plant, and in the second pass a counter that restarts at 1 for each plant and prefix.
        /// </summary>
        private void OnExportCablesClick(object sender, RoutedEventArgs e)
        {
            // The style sets the Xceed message box's button captions, caption colour, font and a
            // background brush converted from a StringTable colour string; choosing Cancel returns
            // before the diagram is reset or anything is loaded.
            var messageStyle = new Style();
            messageStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, StringTable.Get(1641623064)));
            messageStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, StringTable.Get(1641623057)));
            messageStyle.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
            messageStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.Get(1641623041))));
            messageStyle.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.Get(1641623088))));
            if (Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.Get(1641664769), StringTable.Get(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, messageStyle) == MessageBoxResult.Cancel)
            {
                return;
            }

            Canvas.ResetDiagram();
            SearchText = string.Empty;

            var counterData = new EditItemData();
            counterData.Name = StringTable.Get(1641621515);
            counterData.Beschreibung = string.Empty;
            counterData.BMK = string.Empty;
            counterData.SetValue(string.Empty);
            // counterData is passed by ref, and after the modal dialog closes, its Name is read as
            // the counter format and its Beschreibung as the gap between plants; any value the
            // dialog leaves alone keeps the default set above.
            var inputWindow = new NumericInputWindow(ref counterData);
            inputWindow.ShowDialog();

            string counterFormat = counterData.Name;
            // anlageSpacing is parsed with Convert.ToInt32 only when a later plant starts; text
            // that is not an integer, including the empty default, throws FormatException there,
            // which the catch below reports.
            string anlageSpacing = counterData.Beschreibung;
            try
            {
                // The wait cursor is cleared after the try/catch, so it is reset both on success
                // and after a caught exception.
                Mouse.OverrideCursor = Cursors.Wait;
                var selected = ItemTree.SelectedItem as DocumentTreeItem;
                // LoadItems runs before equipmentItems is filtered, and LoadCables before
                // cableRows is filtered. Every storage call in this method uses the same path.
                // selected comes from an as cast, so a selection that is not a DocumentTreeItem
                // yields null and the GuidItem access throws into the catch below.
                LoadItems(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));

                var equipment = new List<ExcelExport_Betriebsmittel>();
                var cables = new List<ExcelExport_Kabel>();
                var signs = new List<string>();
                // Only direct children of the selected node whose FunktionItem equals a fixed
                // StringTable value count as plants; their own children supply the equipment.
                foreach (DocumentTreeItem anlageNode in selected.Items)
                {
                    if (anlageNode.FunktionItem == StringTable.Get(1641613312))
                    {
                        var nodeEquipment = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem child in anlageNode.Items)
                        {
                            // A new scope per child holds that child as Source for the predicate
                            // handed to FindAll.
                            var scope = new ItemFilterScope();
                            scope.Source = child;
                            nodeEquipment.AddRange(equipmentItems.FindAll(scope.MatchesSeitenId));
                        }
                        foreach (ExcelExport_Betriebsmittel item in nodeEquipment)
                        {
                            // Plant key, description and trade are written onto each equipment
                            // object in place, so they later reach the cables matched to it.
                            item.Anlage = anlageNode.BmkItem;
                            item.AnlageBeschreibung = anlageNode.BeschreibungItem;
                            item.Gewerk = anlageNode.AnlageGewerk;
                        }
                        // Sorting happens per plant, and plants are appended in tree order;
                        // because cables are gathered and numbered in equipment order, this order
                        // decides which cable gets which number.
                        nodeEquipment = SortItemsMultiKey(nodeEquipment);
                        equipment.AddRange(nodeEquipment);
                    }
                }

                LoadCables(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));
                foreach (ExcelExport_Betriebsmittel item in equipment)
                {
                    var matcher = new CableIdMatcher();
                    matcher.Item = item;
                    var matched = new List<ExcelExport_Kabel>();
                    // FindAll returns the cable objects held in cableRows, so the assignments
                    // below change those rows themselves.
                    matched.AddRange(cableRows.FindAll(matcher.MatchesCableIds));
                    foreach (ExcelExport_Kabel cable in matched)
                    {
                        // Plant fields come from anlageResolver, combining the equipment's Anlage
                        // with its L_Anlage; the other equipment fields are copied under
                        // Betriebsmittel_ names.
                        cable.Anlage = anlageResolver.Resolve(matcher.Item.Anlage, matcher.Item.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.ResolveDescription(matcher.Item.Anlage, matcher.Item.L_Anlage, matcher.Item.AnlageBeschreibung, matcher.Item.L_Anlagenbeschreibung);
                        cable.Gewerk = matcher.Item.Gewerk;
                        cable.Betriebsmittel_Vorzeichen = matcher.Item.Vorzeichen;
                        cable.Betriebsmittel_Zähler = matcher.Item.Zähler;
                        cable.Betriebsmittel_Funktionstext = matcher.Item.Funktionstext;
                        cable.Betriebsmittel_Graviertext = matcher.Item.Graviertext;
                        cable.Betriebsmittel_Montageort = matcher.Item.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = matcher.Item.TechnischeAngabe;
                    }
                    // A cable matched by several equipment items is added once per match, and its
                    // copied fields are those of the last match.
                    cables.AddRange(matched);
                }

                // Distinct plant keys in order of first appearance, which is the order in which
                // plants receive their counter ranges.
                var anlagen = new List<string>();
                foreach (ExcelExport_Kabel cable in cables)
                {
                    if (!anlagen.Contains(cable.Anlage))
                    {
                        anlagen.Add(cable.Anlage);
                    }
                }

                // counter runs on across all plants in this pass and is never reset per plant.
                int counter = 0;
                string currentAnlage = string.Empty;
                foreach (string anlage in anlagen)
                {
                    var anlageMatcher = new AnlageCableMatcher();
                    anlageMatcher.Anlage = anlage;
                    // currentAnlage starts empty and counter at 0, so the first plant gets no gap;
                    // since plant keys are distinct, every later plant that follows numbered
                    // cables gets one.
                    if (currentAnlage != anlageMatcher.Anlage & counter > 0)
                    {
                        // For example, if the previous plant ended at counter 5 and anlageSpacing
                        // is 10, counter becomes 5 + 10 - 1 = 14 and the next cable gets 15.
                        counter = counter + Convert.ToInt32(anlageSpacing) - 1;
                        currentAnlage = anlageMatcher.Anlage;
                    }
                    // signs was created before the plant loop and is not cleared in this pass, so
                    // for later plants it also still holds the prefixes of earlier plants.
                    foreach (ExcelExport_Kabel cable in cables.FindAll(anlageMatcher.MatchesAnlage))
                    {
                        if (!signs.Contains(cable.Vorzeichen))
                        {
                            signs.Add(cable.Vorzeichen);
                        }
                    }
                    // Each VorzeichenScope gets the plant matcher as Parent; the cables it matches
                    // receive consecutive numbers in list order.
                    foreach (string sign in signs)
                    {
                        var signScope = new VorzeichenScope();
                        signScope.Parent = anlageMatcher;
                        signScope.Sign = sign;
                        foreach (ExcelExport_Kabel cable in cables.FindAll(signScope.Matches))
                        {
                            // The counter is raised before formatting, so numbering starts at 1;
                            // three cables in the first plant get 1, 2 and 3.
                            counter++;
                            cable.Zähler = FormatCounter(counter, counterFormat);
                        }
                    }
                }

                // Second pass: cables found by MatchesCableGroup receive the same equipment fields
                // but are collected in groupCables and numbered separately.
                var groupCables = new List<ExcelExport_Kabel>();
                var groupAnlagen = new List<string>();
                foreach (ExcelExport_Betriebsmittel item in equipment)
                {
                    var groupFilter = new CableGroupFilter();
                    groupFilter.Item = item;
                    var matched = new List<ExcelExport_Kabel>();
                    matched.AddRange(cableRows.FindAll(groupFilter.MatchesCableGroup));
                    foreach (ExcelExport_Kabel cable in matched)
                    {
                        cable.Anlage = anlageResolver.Resolve(groupFilter.Item.Anlage, groupFilter.Item.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.ResolveDescription(groupFilter.Item.Anlage, groupFilter.Item.L_Anlage, groupFilter.Item.AnlageBeschreibung, groupFilter.Item.L_Anlagenbeschreibung);
                        cable.Gewerk = groupFilter.Item.Gewerk;
                        cable.Betriebsmittel_Vorzeichen = groupFilter.Item.Vorzeichen;
                        cable.Betriebsmittel_Zähler = groupFilter.Item.Zähler;
                        cable.Betriebsmittel_Funktionstext = groupFilter.Item.Funktionstext;
                        cable.Betriebsmittel_Graviertext = groupFilter.Item.Graviertext;
                        cable.Betriebsmittel_Montageort = groupFilter.Item.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = groupFilter.Item.TechnischeAngabe;
                    }
                    groupCables.AddRange(matched);
                }
                foreach (ExcelExport_Kabel cable in groupCables)
                {
                    if (!groupAnlagen.Contains(cable.Anlage))
                    {
                        groupAnlagen.Add(cable.Anlage);
                    }
                }

                foreach (string anlage in groupAnlagen)
                {
                    var anlageScope = new AnlageKeyScope();
                    anlageScope.Anlage = anlage;
                    var anlageCables = new List<ExcelExport_Kabel>();
                    anlageCables.AddRange(groupCables.FindAll(anlageScope.Matches));
                    if (anlageCables.Count > 0)
                    {
                        // Unlike the first pass, signs is rebuilt for each plant here.
                        signs = new List<string>();
                        foreach (ExcelExport_Kabel cable in anlageCables)
                        {
                            if (!signs.Contains(cable.Vorzeichen))
                            {
                                signs.Add(cable.Vorzeichen);
                            }
                        }
                        foreach (string sign in signs)
                        {
                            var signCounter = new VorzeichenCounterScope();
                            signCounter.Sign = sign;
                            // signCount restarts for each prefix within each plant, independent of
                            // the first-pass counter; two cables with prefix A and one with B in a
                            // plant are numbered 1, 2 and 1.
                            int signCount = 0;
                            foreach (ExcelExport_Kabel cable in anlageCables.FindAll(signCounter.Matches))
                            {
                                signCount++;
                                cable.Zähler = FormatCounter(signCount, counterFormat);
                            }
                        }
                    }
                    // These go after the first-pass cables. A row matched in both passes therefore
                    // appears twice in the list given to InsertItems. Both entries are the same
                    // object, so both carry the second-pass counter.
                    cables.AddRange(anlageCables);
                }

                // Loaded cables not matched to equipment on a plant page are added unchanged, so
                // the insert below writes them back.
                cables.AddRange(cableRows.FindAll(row => !cables.Contains(row)));
                // Writing starts only after all numbering is done, so an exception during
                // numbering leaves nothing written; the path is the one used for loading.
                ResetDatabase(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));
                InsertItems(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227), cables);
            }
            catch (Exception ex)
            {
                // The exception message becomes the caption and its stack trace the body.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Only cables whose Zähler equals a fixed StringTable marker get a number, continuing
        /// after the highest numeric counter for the same prefix. There is no gap between plants,
        /// and the first pass spans all plants at once.
        /// </summary>
        private void OnExportEquipmentClick(object sender, RoutedEventArgs e)
        {
            var messageStyle = new Style();
            messageStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, StringTable.Get(1641623064)));
            messageStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.CancelButtonContentProperty, StringTable.Get(1641623057)));
            messageStyle.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
            messageStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(StringTable.Get(1641623041))));
            messageStyle.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.Get(1641623088))));
            if (Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.Get(1641664769), StringTable.Get(1641664851), MessageBoxButton.OKCancel, MessageBoxImage.None, messageStyle) == MessageBoxResult.Cancel)
            {
                return;
            }

            Canvas.ResetDiagram();
            SearchText = string.Empty;

            var counterData = new EditItemData();
            counterData.Name = StringTable.Get(1641621515);
            counterData.Beschreibung = string.Empty;
            counterData.BMK = string.Empty;
            counterData.SetValue(string.Empty);
            var editDialog = new NumericInputWindow(ref counterData);
            editDialog.ShowDialog();

            // Only the format is read back; this handler does not use Beschreibung.
            string counterFormat = counterData.Name;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                var selected = ItemTree.SelectedItem as DocumentTreeItem;
                LoadItems(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));

                var equipment = new List<ExcelExport_Betriebsmittel>();
                var cables = new List<ExcelExport_Kabel>();
                var signs = new List<string>();
                foreach (DocumentTreeItem anlageNode in selected.Items)
                {
                    if (anlageNode.FunktionItem == StringTable.Get(1641613312))
                    {
                        var nodeEquipment = new List<ExcelExport_Betriebsmittel>();
                        foreach (DocumentTreeItem child in anlageNode.Items)
                        {
                            // Same plant selection as in OnExportCablesClick, with ItemCountScope
                            // holding the child for the predicate.
                            var scope = new ItemCountScope();
                            scope.Source = child;
                            nodeEquipment.AddRange(equipmentItems.FindAll(scope.MatchesSeitenId));
                        }
                        foreach (ExcelExport_Betriebsmittel item in nodeEquipment)
                        {
                            item.Anlage = anlageNode.BmkItem;
                            item.AnlageBeschreibung = anlageNode.BeschreibungItem;
                            item.Gewerk = anlageNode.AnlageGewerk;
                        }
                        nodeEquipment = SortItemsMultiKey(nodeEquipment);
                        equipment.AddRange(nodeEquipment);
                    }
                }

                LoadCables(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));
                foreach (ExcelExport_Betriebsmittel item in equipment)
                {
                    // CableIdFilter takes the place of CableIdMatcher; the matched cables are
                    // stamped with the same equipment fields.
                    var filter = new CableIdFilter();
                    filter.Item = item;
                    var matched = new List<ExcelExport_Kabel>();
                    matched.AddRange(cableRows.FindAll(filter.MatchesCableIds));
                    foreach (ExcelExport_Kabel cable in matched)
                    {
                        cable.Anlage = anlageResolver.Resolve(filter.Item.Anlage, filter.Item.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.ResolveDescription(filter.Item.Anlage, filter.Item.L_Anlage, filter.Item.AnlageBeschreibung, filter.Item.L_Anlagenbeschreibung);
                        cable.Gewerk = filter.Item.Gewerk;
                        cable.Betriebsmittel_Vorzeichen = filter.Item.Vorzeichen;
                        cable.Betriebsmittel_Zähler = filter.Item.Zähler;
                        cable.Betriebsmittel_Funktionstext = filter.Item.Funktionstext;
                        cable.Betriebsmittel_Graviertext = filter.Item.Graviertext;
                        cable.Betriebsmittel_Montageort = filter.Item.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = filter.Item.TechnischeAngabe;
                    }
                    cables.AddRange(matched);
                }

                // Prefixes are gathered over the cables of all plants together.
                foreach (ExcelExport_Kabel cable in cables)
                {
                    if (!signs.Contains(cable.Vorzeichen))
                    {
                        signs.Add(cable.Vorzeichen);
                    }
                }

                foreach (string sign in signs)
                {
                    // The scope receives only a Sign, with no plant, so in this pass counters
                    // continue across plant boundaries.
                    var signScope = new AnlageGroupScope();
                    signScope.Sign = sign;
                    int numbered = 0;
                    int highest = 0;
                    foreach (ExcelExport_Kabel cable in cables.FindAll(signScope.HasSign))
                    {
                        int value;
                        // int.TryParse yields 0 for counters that are not plain integers, so such
                        // values never raise highest.
                        int.TryParse(cable.Zähler, out value);
                        highest = Math.Max(highest, value);
                    }
                    // For example, existing counters 3 and 7 with two marked cables of that prefix
                    // give the marked cables 8 and 9; cables not holding the marker keep their
                    // counters.
                    foreach (ExcelExport_Kabel cable in cables.FindAll(signScope.HasSignAlt))
                    {
                        if (cable.Zähler == StringTable.Get(1641615105))
                        {
                            numbered++;
                            cable.Zähler = FormatCounter(numbered + highest, counterFormat);
                        }
                    }
                }

                var groupCables = new List<ExcelExport_Kabel>();
                var groupAnlagen = new List<string>();
                // Second pass: cables found by ItemWireFilterScope.Matches receive the same fields
                // and are numbered per plant.
                foreach (ExcelExport_Betriebsmittel item in equipment)
                {
                    var wireFilter = new ItemWireFilterScope();
                    wireFilter.Item = item;
                    var matched = new List<ExcelExport_Kabel>();
                    matched.AddRange(cableRows.FindAll(wireFilter.Matches));
                    foreach (ExcelExport_Kabel cable in matched)
                    {
                        cable.Anlage = anlageResolver.Resolve(wireFilter.Item.Anlage, wireFilter.Item.L_Anlage);
                        cable.AnlageBeschreibung = anlageResolver.ResolveDescription(wireFilter.Item.Anlage, wireFilter.Item.L_Anlage, wireFilter.Item.AnlageBeschreibung, wireFilter.Item.L_Anlagenbeschreibung);
                        cable.Gewerk = wireFilter.Item.Gewerk;
                        cable.Betriebsmittel_Vorzeichen = wireFilter.Item.Vorzeichen;
                        cable.Betriebsmittel_Zähler = wireFilter.Item.Zähler;
                        cable.Betriebsmittel_Funktionstext = wireFilter.Item.Funktionstext;
                        cable.Betriebsmittel_Graviertext = wireFilter.Item.Graviertext;
                        cable.Betriebsmittel_Montageort = wireFilter.Item.Montageort;
                        cable.Betriebsmittel_TechnischeAngabe = wireFilter.Item.TechnischeAngabe;
                    }
                    groupCables.AddRange(matched);
                }
                foreach (ExcelExport_Kabel cable in groupCables)
                {
                    if (!groupAnlagen.Contains(cable.Anlage))
                    {
                        groupAnlagen.Add(cable.Anlage);
                    }
                }

                foreach (string anlage in groupAnlagen)
                {
                    var anlageScope = new AnlageKeyGroupScope();
                    anlageScope.Anlage = anlage;
                    var anlageCables = new List<ExcelExport_Kabel>();
                    anlageCables.AddRange(groupCables.FindAll(anlageScope.Matches));
                    if (anlageCables.Count > 0)
                    {
                        // signs is rebuilt for each plant, so prefixes are counted only within
                        // that plant.
                        signs = new List<string>();
                        foreach (ExcelExport_Kabel cable in anlageCables)
                        {
                            if (!signs.Contains(cable.Vorzeichen))
                            {
                                signs.Add(cable.Vorzeichen);
                            }
                        }
                        foreach (string sign in signs)
                        {
                            var signGroup = new AnlageGroupScope();
                            signGroup.Sign = sign;
                            // Here highest and numbered cover only this plant's cables; a plant
                            // whose A cables hold 2 and the marker gives the marked one 3,
                            // whatever other plants hold.
                            int numbered = 0;
                            int highest = 0;
                            foreach (ExcelExport_Kabel cable in anlageCables.FindAll(signGroup.HasSign))
                            {
                                int value;
                                int.TryParse(cable.Zähler, out value);
                                highest = Math.Max(highest, value);
                            }
                            foreach (ExcelExport_Kabel cable in anlageCables.FindAll(signGroup.HasSignAlt))
                            {
                                if (cable.Zähler == StringTable.Get(1641615105))
                                {
                                    numbered++;
                                    cable.Zähler = FormatCounter(numbered + highest, counterFormat);
                                }
                            }
                        }
                    }
                    // As in the other handler, a row matched in both passes appears twice in the
                    // list and carries the counter set last.
                    cables.AddRange(anlageCables);
                }

                // Rows matched by neither pass are appended unchanged, so they stay in the list
                // that InsertItems writes.
                cables.AddRange(cableRows.FindAll(row => !cables.Contains(row)));
                ResetDatabase(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227));
                InsertItems(AppEnvironment2.Current().GetDataPath() + StringTable.Get(1641615171) + selected.GuidItem.ToString() + StringTable.Get(1641615227), cables);
            }
            catch (Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // The cursor is cleared after the try/catch for both outcomes.
            Mouse.OverrideCursor = null;
        }
    }
}
