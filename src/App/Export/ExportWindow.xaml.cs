/*
 * Code-behind for an export window where device items are dragged from two source trees onto an
 * export tree, and the export button hands a path under the data path to SaveTree. A mouse handler
 * reads two flags, isDropPending and componentDragCompleted, to tell which source tree the drag
 * came from. It hit-tests ExportTree at the cursor to find the target row, then clones the item,
 * copies fields into the target, or spreads the dragged group's children across the target's
 * slots. Each flag is cleared once its drop attempt ends, and both are cleared when an exception
 * is caught. A path helper joins up to four segments, and a nested class pairs an Art value with a
 * quantity string.
 */
namespace App.Export
{
    using DiagramDesigner.Klassen;
    using MahApps.Metro.Controls;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Linq;

    public sealed partial class ExportWindow : MetroWindow
    {
        /// <summary>
        /// Builds the result by appending each non-empty segment with the value of
        /// StringTable.sj(1641629598) in front of it. The first segment is the only one added
        /// without a separator, so an empty first segment gives a leading separator. Example: ("a",
        /// "", "c", "") gives "a" + sep + "c", and ("", "b", "", "") gives sep + "b".
        /// </summary>
        private string JoinPath(string first, string second, string third, string fourth)
        {
            // Starts empty so that when the first segment is skipped, the later appends still have
            // a string to build on.
            string result = string.Empty;

            // If anything in the joining throws, the catch discards the exception and keeps the
            // segments joined so far, then goes on to the trimming step.
            try
            {
                // The first segment is compared by value with string.Empty, so any other value,
                // including whitespace, becomes the start of the result.
                if (first != string.Empty)
                    result = first;

                // Segments with zero length are skipped entirely, so empty middle segments never
                // produce two separators in a row.
                if (second.Length > 0)
                    result = result + StringTable.sj(1641629598) + second;

                if (third.Length > 0)
                    result = result + StringTable.sj(1641629598) + third;

                if (fourth.Length > 0)
                    result = result + StringTable.sj(1641629598) + fourth;
            }
            catch
            {
            }

            // If the result ends with any of the five values, Remove(Length - 1) drops exactly one
            // character, whichever ending matched. A result ending in two separators therefore
            // keeps one of them.
            if (result.EndsWith(StringTable.sj(1641621690)) || result.EndsWith(StringTable.sj(1641629598)) || result.EndsWith(StringTable.sj(1641648276)) || result.EndsWith(StringTable.sj(1641615171)) || result.EndsWith(StringTable.sj(1641615105)))
                result = result.Remove(result.Length - 1);

            return result;
        }

        /// <summary>
        /// Finishes a drag onto ExportTree in two independent blocks, one per source tree, guarded
        /// by isDropPending and componentDragCompleted. Both blocks take the drop point from
        /// Mouse.GetPosition relative to ExportTree, not from e. Both read the dragged item from
        /// the source tree's current selection, so the selection must still be the dragged item
        /// when this runs.
        /// </summary>
        private void HandleTreeDrop(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                // Handles a drop from FunctionTree.
                if (isDropPending)
                {
                    Point position = System.Windows.Input.Mouse.GetPosition(ExportTree);
                    DeviceTreeItem _Model = this.FunctionTree.SelectedItem as DeviceTreeItem;

                    // With nothing selected, the handler clears the flag and returns at once, so
                    // the component block below does not run on this call even if its flag is set.
                    if (_Model == null)
                    {
                        isDropPending = false;
                        return;
                    }

                    // Only SVF items are dropped from FunctionTree. Any other kind falls through
                    // to the flag reset with no change to the trees.
                    if (_Model.FunktionItem == clsConstants.SVF)
                    {
                        // HitTest returns the topmost visual under the point, or null when the
                        // point is not over ExportTree's content. In that case nothing is added.
                        HitTestResult result = VisualTreeHelper.HitTest(ExportTree, position);
                        if (result != null)
                        {
                            // From the hit visual, the code takes the logical parent and then
                            // three steps of TreeHelper.GetParentObject. The object reached is
                            // used only if its runtime type is exactly DeviceTreeItem, so a
                            // derived type would not match.
                            DependencyObject hitParent = LogicalTreeHelper.GetParent(result.VisualHit);
                            if (hitParent != null)
                                if (TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))).GetType() == typeof(DeviceTreeItem))
                                {
                                    DeviceTreeItem targetItem = TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))) as DeviceTreeItem;
                                    // An SVF item is accepted only by a target whose FunktionItem
                                    // is VF.
                                    if (targetItem.FunktionItem == clsConstants.VF)
                                    {
                                        // Round-tripping through XamlWriter.Save and
                                        // XamlReader.Load builds a new object from the serialized
                                        // XAML. The original stays in FunctionTree and the copy
                                        // goes under the target, and only what the XAML writer
                                        // serializes carries over.
                                        XmlTextReader r = new XmlTextReader(new StringReader(XamlWriter.Save(_Model)));
                                        targetItem.Items.Add(XamlReader.Load(r));
                                        // Both the new parent and the source are marked selected
                                        // after the drop.
                                        targetItem.IsSelected = true;
                                        _Model.IsSelected = true;
                                    }
                                }
                        }
                    }

                    // Cleared whatever the outcome, so a later mouse event does not repeat this
                    // drop.
                    isDropPending = false;
                }

                // Handles a drop from ComponentTree. _ModelRechts is the dragged item in these
                // checks.
                if (componentDragCompleted)
                {
                    Point position = System.Windows.Input.Mouse.GetPosition(ExportTree);
                    DeviceTreeItem _ModelRechts = this.ComponentTree.SelectedItem as DeviceTreeItem;

                    if (_ModelRechts == null)
                    {
                        componentDragCompleted = false;
                        return;
                    }

                    // A DaTe_AB item is a single entry whose fields move into an empty VF target.
                    // After that, the source is taken out of ComponentTree.
                    if (_ModelRechts.FunktionItem == clsConstants.DaTe_AB)
                    {
                        HitTestResult result = VisualTreeHelper.HitTest(ExportTree, position);
                        if (result != null)
                        {
                            DependencyObject hitParent = LogicalTreeHelper.GetParent(result.VisualHit);
                            if (hitParent != null)
                                if (TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))).GetType() == typeof(DeviceTreeItem))
                                {
                                    DeviceTreeItem targetItem = TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))) as DeviceTreeItem;
                                    if (targetItem.FunktionItem == clsConstants.VF)
                                    {
                                        if (targetItem == null)
                                        {
                                            componentDragCompleted = false;
                                            return;
                                        }

                                        if (targetItem.FunktionItem != clsConstants.VF)
                                        {
                                            componentDragCompleted = false;
                                            return;
                                        }

                                        // A target that already has a non-empty SeitenID counts as
                                        // occupied. The drop is refused and neither tree changes.
                                        if (targetItem.SeitenID != null && targetItem.SeitenID.Length > 0)
                                        {
                                            componentDragCompleted = false;
                                            return;
                                        }

                                        // Copies the identifiers and every descriptive field one
                                        // by one. A field not listed here, or in the five matching
                                        // blocks of the SVF case, is not carried over to the
                                        // target.
                                        targetItem.SeitenID = _ModelRechts.SeitenID;
                                        targetItem.DatenpunktID = _ModelRechts.DatenpunktID;
                                        targetItem.RelationID = _ModelRechts.RelationID;

                                        targetItem.Anlage = _ModelRechts.Anlage;
                                        targetItem.AnlageBeschreibung = _ModelRechts.AnlageBeschreibung;
                                        targetItem.Gewerk = _ModelRechts.Gewerk;
                                        targetItem.Betriebsmittel_Vorzeichen = _ModelRechts.Betriebsmittel_Vorzeichen;
                                        targetItem.Betriebsmittel_Zähler = _ModelRechts.Betriebsmittel_Zähler;
                                        targetItem.Betriebsmittel_TechnischeAngabe = _ModelRechts.Betriebsmittel_TechnischeAngabe;
                                        targetItem.Betriebsmittel_Funktionstext = _ModelRechts.Betriebsmittel_Funktionstext;
                                        targetItem.Betriebsmittel_Graviertext = _ModelRechts.Betriebsmittel_Graviertext;
                                        targetItem.Betriebsmittel_Montageort = _ModelRechts.Betriebsmittel_Montageort;

                                        targetItem.Art = _ModelRechts.Art;
                                        targetItem.Kommunikation = _ModelRechts.Kommunikation;
                                        targetItem.Funktion = _ModelRechts.Funktion;
                                        targetItem.FunktionKurz = _ModelRechts.FunktionKurz;
                                        targetItem.Vorzeichen = _ModelRechts.Vorzeichen;
                                        targetItem.Zähler = _ModelRechts.Zähler;
                                        targetItem.Typ = _ModelRechts.Typ;
                                        targetItem.Sonstiges = _ModelRechts.Sonstiges;
                                        targetItem.Bemerkung = _ModelRechts.Bemerkung;
                                        targetItem.Signal = _ModelRechts.Signal;
                                        targetItem.ZF_1 = _ModelRechts.ZF_1;
                                        targetItem.ZF_2 = _ModelRechts.ZF_2;
                                        targetItem.Kennzeichnungsschlüssel = _ModelRechts.Kennzeichnungsschlüssel;

                                        // After the copy, the target is selected and the source is
                                        // removed from its parent's Items. The data then lives
                                        // only on the target.
                                        targetItem.IsSelected = true;

                                        (_ModelRechts.Parent as DeviceTreeItem).Items.Remove(_ModelRechts);
                                    }
                                }
                        }
                    }

                    // An SVF item is a group. Each of its children is placed into the first free
                    // slot that accepts its signal kind, searched among the grandchildren of a VF
                    // target.
                    if (_ModelRechts.FunktionItem == clsConstants.SVF)
                    {
                        HitTestResult result = VisualTreeHelper.HitTest(ExportTree, position);

                        // Each failed step from here on ends the drop with the flag cleared and no
                        // change.
                        if (result == null)
                        {
                            componentDragCompleted = false;
                            return;
                        }

                        DependencyObject hitParent = LogicalTreeHelper.GetParent(result.VisualHit);
                        if (hitParent == null)
                        {
                            componentDragCompleted = false;
                            return;
                        }

                        // Uses the same logical-parent-plus-three-steps walk as the other drops to
                        // reach the target row.
                        if (TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))).GetType() != typeof(DeviceTreeItem))
                        {
                            componentDragCompleted = false;
                            return;
                        }

                        DeviceTreeItem targetItem = TreeHelper.GetParentObject(TreeHelper.GetParentObject(TreeHelper.GetParentObject(hitParent))) as DeviceTreeItem;
                        if (targetItem.FunktionItem != clsConstants.VF)
                        {
                            componentDragCompleted = false;
                            return;
                        }

                        // Example: source children [AA x, AE y, AA z], and a target child whose
                        // slots are s1 (Belegung_AA) and s2 (Belegung_AE), both with empty
                        // SeitenID. Here x fills s1 and y fills s2. For z, s1 now holds x's
                        // SeitenID; if that is longer than five characters s1 is passed over, so z
                        // stays in the source.
                        for (int g = 0; g < _ModelRechts.Items.Count; g++)
                        {
                            foreach (DeviceTreeItem item in targetItem.Items)
                            {
                                // istFertig carries the inner break out to the middle loop. As a
                                // result, each source child fills at most one slot before the
                                // outer loop moves to the next child.
                                bool istFertig = false;

                                foreach (DeviceTreeItem item2 in item.Items)
                                {
                                    DeviceTreeItem _vergleich = _ModelRechts.Items[g] as DeviceTreeItem;

                                    // istZeichenBelegt is true when the slot's SeitenID is null or
                                    // has at most five characters. A slot that got a longer
                                    // SeitenID, from this drop or an earlier one, is not filled
                                    // again.
                                    bool istZeichenBelegt = true;
                                    if (item2.SeitenID != null && item2.SeitenID.Length > 5)
                                        istZeichenBelegt = false;

                                    // There are five blocks, one for each of AA, AE, BA, BE and
                                    // ZE. A block fires only when three things hold: the slot's
                                    // Belegung flag for that kind is set, the child's Art equals
                                    // that kind, and its Kommunikation equals SVF.
                                    if (istZeichenBelegt)
                                        if (item2.Belegung_AA && _vergleich.Art == clsConstants.AA && _vergleich.Kommunikation == clsConstants.SVF)
                                        {
                                            item2.SeitenID = _vergleich.SeitenID;
                                            item2.DatenpunktID = _vergleich.DatenpunktID;
                                            item2.RelationID = _vergleich.RelationID;

                                            item2.Anlage = _vergleich.Anlage;
                                            item2.AnlageBeschreibung = _vergleich.AnlageBeschreibung;
                                            item2.Gewerk = _vergleich.Gewerk;
                                            item2.Betriebsmittel_Vorzeichen = _vergleich.Betriebsmittel_Vorzeichen;
                                            item2.Betriebsmittel_Zähler = _vergleich.Betriebsmittel_Zähler;
                                            item2.Betriebsmittel_TechnischeAngabe = _vergleich.Betriebsmittel_TechnischeAngabe;
                                            item2.Betriebsmittel_Funktionstext = _vergleich.Betriebsmittel_Funktionstext;
                                            item2.Betriebsmittel_Graviertext = _vergleich.Betriebsmittel_Graviertext;
                                            item2.Betriebsmittel_Montageort = _vergleich.Betriebsmittel_Montageort;

                                            item2.Art = _vergleich.Art;
                                            item2.Kommunikation = _vergleich.Kommunikation;
                                            item2.Funktion = _vergleich.Funktion;
                                            item2.FunktionKurz = _vergleich.FunktionKurz;
                                            item2.Vorzeichen = _vergleich.Vorzeichen;
                                            item2.Zähler = _vergleich.Zähler;
                                            item2.Typ = _vergleich.Typ;
                                            item2.Sonstiges = _vergleich.Sonstiges;
                                            item2.Bemerkung = _vergleich.Bemerkung;
                                            item2.Signal = _vergleich.Signal;
                                            item2.ZF_1 = _vergleich.ZF_1;
                                            item2.ZF_2 = _vergleich.ZF_2;
                                            item2.Kennzeichnungsschlüssel = _vergleich.Kennzeichnungsschlüssel;

                                            item2.IsSelected = true;
                                            // Tags the source child with clsConstants.gelöscht
                                            // instead of removing it now. Removal is left to the
                                            // pass after matching, so the index g keeps walking
                                            // the unchanged list.
                                            _vergleich.SeitenID = clsConstants.gelöscht;
                                            istFertig = true;
                                            break;
                                        }

                                    // Same field copy and tagging as the AA block, for slots that
                                    // accept AE children.
                                    if (istZeichenBelegt)
                                        if (item2.Belegung_AE && _vergleich.Art == clsConstants.AE && _vergleich.Kommunikation == clsConstants.SVF)
                                        {
                                            item2.SeitenID = _vergleich.SeitenID;
                                            item2.DatenpunktID = _vergleich.DatenpunktID;
                                            item2.RelationID = _vergleich.RelationID;

                                            item2.Anlage = _vergleich.Anlage;
                                            item2.AnlageBeschreibung = _vergleich.AnlageBeschreibung;
                                            item2.Gewerk = _vergleich.Gewerk;
                                            item2.Betriebsmittel_Vorzeichen = _vergleich.Betriebsmittel_Vorzeichen;
                                            item2.Betriebsmittel_Zähler = _vergleich.Betriebsmittel_Zähler;
                                            item2.Betriebsmittel_TechnischeAngabe = _vergleich.Betriebsmittel_TechnischeAngabe;
                                            item2.Betriebsmittel_Funktionstext = _vergleich.Betriebsmittel_Funktionstext;
                                            item2.Betriebsmittel_Graviertext = _vergleich.Betriebsmittel_Graviertext;
                                            item2.Betriebsmittel_Montageort = _vergleich.Betriebsmittel_Montageort;

                                            item2.Art = _vergleich.Art;
                                            item2.Kommunikation = _vergleich.Kommunikation;
                                            item2.Funktion = _vergleich.Funktion;
                                            item2.FunktionKurz = _vergleich.FunktionKurz;
                                            item2.Vorzeichen = _vergleich.Vorzeichen;
                                            item2.Zähler = _vergleich.Zähler;
                                            item2.Typ = _vergleich.Typ;
                                            item2.Sonstiges = _vergleich.Sonstiges;
                                            item2.Bemerkung = _vergleich.Bemerkung;
                                            item2.Signal = _vergleich.Signal;
                                            item2.ZF_1 = _vergleich.ZF_1;
                                            item2.ZF_2 = _vergleich.ZF_2;
                                            item2.Kennzeichnungsschlüssel = _vergleich.Kennzeichnungsschlüssel;

                                            item2.IsSelected = true;
                                            _vergleich.SeitenID = clsConstants.gelöscht;
                                            istFertig = true;
                                            break;
                                        }

                                    // Same field copy and tagging, for slots that accept BA
                                    // children.
                                    if (istZeichenBelegt)
                                        if (item2.Belegung_BA && _vergleich.Art == clsConstants.BA && _vergleich.Kommunikation == clsConstants.SVF)
                                        {
                                            item2.SeitenID = _vergleich.SeitenID;
                                            item2.DatenpunktID = _vergleich.DatenpunktID;
                                            item2.RelationID = _vergleich.RelationID;

                                            item2.Anlage = _vergleich.Anlage;
                                            item2.AnlageBeschreibung = _vergleich.AnlageBeschreibung;
                                            item2.Gewerk = _vergleich.Gewerk;
                                            item2.Betriebsmittel_Vorzeichen = _vergleich.Betriebsmittel_Vorzeichen;
                                            item2.Betriebsmittel_Zähler = _vergleich.Betriebsmittel_Zähler;
                                            item2.Betriebsmittel_TechnischeAngabe = _vergleich.Betriebsmittel_TechnischeAngabe;
                                            item2.Betriebsmittel_Funktionstext = _vergleich.Betriebsmittel_Funktionstext;
                                            item2.Betriebsmittel_Graviertext = _vergleich.Betriebsmittel_Graviertext;
                                            item2.Betriebsmittel_Montageort = _vergleich.Betriebsmittel_Montageort;

                                            item2.Art = _vergleich.Art;
                                            item2.Kommunikation = _vergleich.Kommunikation;
                                            item2.Funktion = _vergleich.Funktion;
                                            item2.FunktionKurz = _vergleich.FunktionKurz;
                                            item2.Vorzeichen = _vergleich.Vorzeichen;
                                            item2.Zähler = _vergleich.Zähler;
                                            item2.Typ = _vergleich.Typ;
                                            item2.Sonstiges = _vergleich.Sonstiges;
                                            item2.Bemerkung = _vergleich.Bemerkung;
                                            item2.Signal = _vergleich.Signal;
                                            item2.ZF_1 = _vergleich.ZF_1;
                                            item2.ZF_2 = _vergleich.ZF_2;
                                            item2.Kennzeichnungsschlüssel = _vergleich.Kennzeichnungsschlüssel;

                                            item2.IsSelected = true;
                                            _vergleich.SeitenID = clsConstants.gelöscht;
                                            istFertig = true;
                                            break;
                                        }

                                    // Same field copy and tagging, for slots that accept BE
                                    // children.
                                    if (istZeichenBelegt)
                                        if (item2.Belegung_BE && _vergleich.Art == clsConstants.BE && _vergleich.Kommunikation == clsConstants.SVF)
                                        {
                                            item2.SeitenID = _vergleich.SeitenID;
                                            item2.DatenpunktID = _vergleich.DatenpunktID;
                                            item2.RelationID = _vergleich.RelationID;

                                            item2.Anlage = _vergleich.Anlage;
                                            item2.AnlageBeschreibung = _vergleich.AnlageBeschreibung;
                                            item2.Gewerk = _vergleich.Gewerk;
                                            item2.Betriebsmittel_Vorzeichen = _vergleich.Betriebsmittel_Vorzeichen;
                                            item2.Betriebsmittel_Zähler = _vergleich.Betriebsmittel_Zähler;
                                            item2.Betriebsmittel_TechnischeAngabe = _vergleich.Betriebsmittel_TechnischeAngabe;
                                            item2.Betriebsmittel_Funktionstext = _vergleich.Betriebsmittel_Funktionstext;
                                            item2.Betriebsmittel_Graviertext = _vergleich.Betriebsmittel_Graviertext;
                                            item2.Betriebsmittel_Montageort = _vergleich.Betriebsmittel_Montageort;

                                            item2.Art = _vergleich.Art;
                                            item2.Kommunikation = _vergleich.Kommunikation;
                                            item2.Funktion = _vergleich.Funktion;
                                            item2.FunktionKurz = _vergleich.FunktionKurz;
                                            item2.Vorzeichen = _vergleich.Vorzeichen;
                                            item2.Zähler = _vergleich.Zähler;
                                            item2.Typ = _vergleich.Typ;
                                            item2.Sonstiges = _vergleich.Sonstiges;
                                            item2.Bemerkung = _vergleich.Bemerkung;
                                            item2.Signal = _vergleich.Signal;
                                            item2.ZF_1 = _vergleich.ZF_1;
                                            item2.ZF_2 = _vergleich.ZF_2;
                                            item2.Kennzeichnungsschlüssel = _vergleich.Kennzeichnungsschlüssel;

                                            item2.IsSelected = true;
                                            _vergleich.SeitenID = clsConstants.gelöscht;
                                            istFertig = true;
                                            break;
                                        }

                                    // Same field copy and tagging, for slots that accept ZE
                                    // children. Children of any other Art never match a slot.
                                    if (istZeichenBelegt)
                                        if (item2.Belegung_ZE && _vergleich.Art == clsConstants.ZE && _vergleich.Kommunikation == clsConstants.SVF)
                                        {
                                            item2.SeitenID = _vergleich.SeitenID;
                                            item2.DatenpunktID = _vergleich.DatenpunktID;
                                            item2.RelationID = _vergleich.RelationID;

                                            item2.Anlage = _vergleich.Anlage;
                                            item2.AnlageBeschreibung = _vergleich.AnlageBeschreibung;
                                            item2.Gewerk = _vergleich.Gewerk;
                                            item2.Betriebsmittel_Vorzeichen = _vergleich.Betriebsmittel_Vorzeichen;
                                            item2.Betriebsmittel_Zähler = _vergleich.Betriebsmittel_Zähler;
                                            item2.Betriebsmittel_TechnischeAngabe = _vergleich.Betriebsmittel_TechnischeAngabe;
                                            item2.Betriebsmittel_Funktionstext = _vergleich.Betriebsmittel_Funktionstext;
                                            item2.Betriebsmittel_Graviertext = _vergleich.Betriebsmittel_Graviertext;
                                            item2.Betriebsmittel_Montageort = _vergleich.Betriebsmittel_Montageort;

                                            item2.Art = _vergleich.Art;
                                            item2.Kommunikation = _vergleich.Kommunikation;
                                            item2.Funktion = _vergleich.Funktion;
                                            item2.FunktionKurz = _vergleich.FunktionKurz;
                                            item2.Vorzeichen = _vergleich.Vorzeichen;
                                            item2.Zähler = _vergleich.Zähler;
                                            item2.Typ = _vergleich.Typ;
                                            item2.Sonstiges = _vergleich.Sonstiges;
                                            item2.Bemerkung = _vergleich.Bemerkung;
                                            item2.Signal = _vergleich.Signal;
                                            item2.ZF_1 = _vergleich.ZF_1;
                                            item2.ZF_2 = _vergleich.ZF_2;
                                            item2.Kennzeichnungsschlüssel = _vergleich.Kennzeichnungsschlüssel;

                                            item2.IsSelected = true;
                                            _vergleich.SeitenID = clsConstants.gelöscht;
                                            istFertig = true;
                                            break;
                                        }

                                }

                                // Stops scanning the target's children once the current source
                                // child has been placed.
                                if (istFertig)
                                {
                                    break;
                                }
                            }
                        }

                        // Walks from the last index down, so removing a tagged child does not
                        // shift the indices still to be visited. Children that found no slot keep
                        // their SeitenID and remain in ComponentTree.
                        for (int g = _ModelRechts.Items.Count - 1; g > -1; g--)
                        {
                            DeviceTreeItem _vergleich = _ModelRechts.Items[g] as DeviceTreeItem;
                            // Each child is removed through its own Parent rather than through
                            // _ModelRechts directly.
                            DeviceTreeItem parentItem = _vergleich.Parent as DeviceTreeItem;

                            if (_vergleich.SeitenID == clsConstants.gelöscht)
                            {
                                parentItem.Items.Remove(_vergleich);
                            }
                        }
                    }

                    // Cleared once the component drop has been handled, whichever branch ran.
                    componentDragCompleted = false;
                }
            }
            catch (Exception ex)
            {
                // On any exception, both flags are cleared so the next mouse event starts fresh.
                // The message box shows the stack trace as text and the exception message as
                // caption.
                isDropPending = false;
                componentDragCompleted = false;
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs the export and shows the wait cursor for as long as SaveTree runs on the UI thread.
        /// </summary>
        private void OnExportClick(object sender, RoutedEventArgs e)
        {
            // Setting Mouse.OverrideCursor applies the wait cursor across the whole application,
            // not just this window.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // The path is formed by plain string concatenation of GetDataPath's result and the
            // StringTable value, with no separator handling from JoinPath or Path.Combine.
            SaveTree(ContextHolder.GetCurrent().GetDataPath() + StringTable.sj(1641646829));

            // Setting the override back to null returns to each element's own cursor.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// A plain holder pairing an Art string with a quantity string exposed as Menge. Both are
        /// read and written through properties over private fields, and neither value is checked.
        /// </summary>
        public sealed class ArtQuantityPair
        {
            private String artValue;
            private String quantityValue;
            public string Art { get => artValue; set => artValue = value; }
            public string Menge { get => quantityValue; set => quantityValue = value; }
        }
    }
}
