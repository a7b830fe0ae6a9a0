/*
 * Event handlers for the export window that edit two tree views of DeviceTreeItem nodes.
 * FunctionTree handlers add, edit, remove and reorder function nodes, whose name and five Belegung
 * flags round-trip through a NameDialogData shown in NodeEditDialog. ExportTree handlers add,
 * rename and reorder label nodes through LabelEditDialog. The distribute handler moves data point
 * fields from under a selected ExportTree node into copies grouped by Anlage under the first
 * ComponentTree root, clears the sources and then detaches the selected node. Each handler acts on
 * the current SelectedItem and does nothing when that is not a DeviceTreeItem.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Interaction logic for ExportWindow.xaml
    /// </summary>
    public sealed partial class ExportWindow : MetroWindow
    {
        /// <summary>
        /// Adds a new function node as a child of the selected FunctionTree node; a null or
        /// non-DeviceTreeItem selection ends the handler before any dialog opens.
        /// </summary>
        private void OnAddFunctionClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = this.FunctionTree.SelectedItem as DeviceTreeItem) == null)
			{
				return;
			}
			// The dialog starts with an empty name and all five flags cleared, so the new node
			// carries whatever the user sets and false for the rest.
			NameDialogData treeViewItemValuePropertiesClass = new NameDialogData();
			treeViewItemValuePropertiesClass.Bezeichnung = string.Empty;
			treeViewItemValuePropertiesClass.AnalogOutput(false);
			treeViewItemValuePropertiesClass.AnalogInput(false);
			treeViewItemValuePropertiesClass.BinaryOutput(false);
			treeViewItemValuePropertiesClass.BinaryInput(false);
			treeViewItemValuePropertiesClass.CounterInput(false);
			// The data object is passed by ref and ShowDialog blocks until the dialog closes, so
			// the reads below see the values as the dialog left them.
			new NodeEditDialog(ref treeViewItemValuePropertiesClass).ShowDialog();
			DeviceTreeItem newItem = new DeviceTreeItem();
			newItem.IO = treeViewItemValuePropertiesClass.Bezeichnung;
			// FunktionItem gets a marker string from StringTable; the move handlers and the
			// distribute handler compare FunktionItem against table strings to decide how a node
			// is treated.
			newItem.FunktionItem = StringTable.Get(1641611747);
			newItem.ImgItem = StringTable.Get(1641647094);
			newItem.Belegung_AA = treeViewItemValuePropertiesClass.AnalogOutput();
			newItem.Belegung_AE = treeViewItemValuePropertiesClass.AnalogInput();
			newItem.Belegung_BA = treeViewItemValuePropertiesClass.BinaryOutput();
			newItem.Belegung_BE = treeViewItemValuePropertiesClass.BinaryInput();
			newItem.Belegung_ZE = treeViewItemValuePropertiesClass.CounterInput();
			treeViewItemValueList.Items.Add(newItem);
			treeViewItemValueList.Focus();
		}

		/// <summary>
		/// Detaches the selected FunctionTree node from its parent DeviceTreeItem; a node whose
		/// Parent is not a DeviceTreeItem, such as a root, stays in place.
		/// </summary>
		private void OnDeleteFunctionClick(object sender, RoutedEventArgs e)
		{
			// The wait cursor is set before the lookup and cleared after, so it is reset on both
			// the removed and the not-removed paths.
			Mouse.OverrideCursor = Cursors.Wait;
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = this.FunctionTree.SelectedItem as DeviceTreeItem) != null)
			{
				DeviceTreeItem treeViewItemValueList2;
				if ((treeViewItemValueList2 = (treeViewItemValueList.Parent as DeviceTreeItem)) != null)
				{
					treeViewItemValueList2.Items.Remove(treeViewItemValueList);
					this.FunctionTree.Focus();
				}
			}
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Loads the selected node's name and five Belegung flags into a NameDialogData, shows
		/// NodeEditDialog, then writes all six values back onto the same node.
		/// </summary>
		private void OnEditFunctionClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.FunctionTree.SelectedItem as DeviceTreeItem)) != null)
			{
				NameDialogData treeViewItemValuePropertiesClass = new NameDialogData();
				treeViewItemValuePropertiesClass.Bezeichnung = treeViewItemValueList.IO;
				treeViewItemValuePropertiesClass.AnalogOutput(treeViewItemValueList.Belegung_AA);
				treeViewItemValuePropertiesClass.AnalogInput(treeViewItemValueList.Belegung_AE);
				treeViewItemValuePropertiesClass.BinaryOutput(treeViewItemValueList.Belegung_BA);
				treeViewItemValuePropertiesClass.BinaryInput(treeViewItemValueList.Belegung_BE);
				treeViewItemValuePropertiesClass.CounterInput(treeViewItemValueList.Belegung_ZE);
				new NodeEditDialog(ref treeViewItemValuePropertiesClass).ShowDialog();
				// Every value is copied back after the dialog closes, so the node ends up with
				// whatever the data object holds at that point.
				treeViewItemValueList.IO = treeViewItemValuePropertiesClass.Bezeichnung;
				treeViewItemValueList.Belegung_AA = treeViewItemValuePropertiesClass.AnalogOutput();
				treeViewItemValueList.Belegung_AE = treeViewItemValuePropertiesClass.AnalogInput();
				treeViewItemValueList.Belegung_BA = treeViewItemValuePropertiesClass.BinaryOutput();
				treeViewItemValueList.Belegung_BE = treeViewItemValuePropertiesClass.BinaryInput();
				treeViewItemValueList.Belegung_ZE = treeViewItemValuePropertiesClass.CounterInput();
				this.FunctionTree.Focus();
			}
		}

		/// <summary>
		/// Same detach logic as the delete handler: the selected node is removed from its parent
		/// DeviceTreeItem, and a root is left untouched.
		/// </summary>
		private void OnRemoveFunctionClick(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = this.FunctionTree.SelectedItem as DeviceTreeItem) != null)
			{
				DeviceTreeItem treeViewItemValueList2;
				if ((treeViewItemValueList2 = (treeViewItemValueList.Parent as DeviceTreeItem)) != null)
				{
					treeViewItemValueList2.Items.Remove(treeViewItemValueList);
					this.FunctionTree.Focus();
				}
			}
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Swaps the selected FunctionTree node with its previous sibling by removing it and
		/// inserting it one index lower.
		/// </summary>
		private void OnMoveFunctionUpClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.FunctionTree.SelectedItem as DeviceTreeItem)) == null)
			{
				return;
			}
			// Nodes whose FunktionItem equals this table string are never moved.
			if (treeViewItemValueList.FunktionItem == StringTable.Get(1641646978))
			{
				return;
			}
			DeviceTreeItem treeViewItemValueList2 = treeViewItemValueList.Parent as DeviceTreeItem;
			if (treeViewItemValueList2 != null)
			{
				int num = treeViewItemValueList2.Items.IndexOf(treeViewItemValueList);
				// Index 0 is already first, so nothing moves; for example index 2 is removed and
				// reinserted at 1.
				if (num > 0)
				{
					treeViewItemValueList2.Items.RemoveAt(num);
					treeViewItemValueList2.Items.Insert(num - 1, treeViewItemValueList);
				}
			}
			// Removing and reinserting the node can change the tree's selection, so it is selected
			// again, including when nothing moved.
			treeViewItemValueList.IsSelected = true;
		}

		/// <summary>
		/// Mirror of the move-up handler: the node is reinserted one index higher among its
		/// siblings.
		/// </summary>
		private void OnMoveFunctionDownClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.FunctionTree.SelectedItem as DeviceTreeItem)) == null)
			{
				return;
			}
			if (treeViewItemValueList.FunktionItem == StringTable.Get(1641646978))
			{
				return;
			}
			DeviceTreeItem treeViewItemValueList2 = treeViewItemValueList.Parent as DeviceTreeItem;
			if (treeViewItemValueList2 != null)
			{
				int num = treeViewItemValueList2.Items.IndexOf(treeViewItemValueList);
				// The last sibling, at Count - 1, cannot move down; with three siblings, index 1
				// is reinserted at 2 and index 2 stays.
				if (num < treeViewItemValueList2.Items.Count - 1)
				{
					treeViewItemValueList2.Items.RemoveAt(num);
					treeViewItemValueList2.Items.Insert(num + 1, treeViewItemValueList);
				}
			}
			treeViewItemValueList.IsSelected = true;
		}

		/// <summary>
		/// Moves the selected ExportTree node one position down among its siblings, with the same
		/// marker guard and bound as the function tree.
		/// </summary>
		private void OnMoveLabelDownClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.ExportTree.SelectedItem as DeviceTreeItem)) == null)
			{
				return;
			}
			if (treeViewItemValueList.FunktionItem == StringTable.Get(1641646978))
			{
				return;
			}
			DeviceTreeItem treeViewItemValueList2 = treeViewItemValueList.Parent as DeviceTreeItem;
			if (treeViewItemValueList2 != null)
			{
				int num = treeViewItemValueList2.Items.IndexOf(treeViewItemValueList);
				if (num < treeViewItemValueList2.Items.Count - 1)
				{
					treeViewItemValueList2.Items.RemoveAt(num);
					treeViewItemValueList2.Items.Insert(num + 1, treeViewItemValueList);
				}
			}
			treeViewItemValueList.IsSelected = true;
		}

		/// <summary>
		/// Moves the selected ExportTree node one position up; index 0 stays put and the node is
		/// selected again afterwards.
		/// </summary>
		private void OnMoveLabelUpClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.ExportTree.SelectedItem as DeviceTreeItem)) == null)
			{
				return;
			}
			if (treeViewItemValueList.FunktionItem == StringTable.Get(1641646978))
			{
				return;
			}
			DeviceTreeItem treeViewItemValueList2 = treeViewItemValueList.Parent as DeviceTreeItem;
			if (treeViewItemValueList2 != null)
			{
				int num = treeViewItemValueList2.Items.IndexOf(treeViewItemValueList);
				if (num > 0)
				{
					treeViewItemValueList2.Items.RemoveAt(num);
					treeViewItemValueList2.Items.Insert(num - 1, treeViewItemValueList);
				}
			}
			treeViewItemValueList.IsSelected = true;
		}

		/// <summary>
		/// Adds a label node under the selected ExportTree node; the label text entered in
		/// LabelEditDialog is stored in Art, not in IO.
		/// </summary>
		private void OnAddLabelClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.ExportTree.SelectedItem as DeviceTreeItem)) != null)
			{
				NameDialogData treeViewItemValuePropertiesClass = new NameDialogData();
				treeViewItemValuePropertiesClass.Bezeichnung = string.Empty;
				new LabelEditDialog(ref treeViewItemValuePropertiesClass).ShowDialog();
				DeviceTreeItem newItem = new DeviceTreeItem();
				newItem.Art = treeViewItemValuePropertiesClass.Bezeichnung;
				newItem.FunktionItem = StringTable.Get(1641646858);
				newItem.ImgItem = StringTable.Get(1641646905);
				// AllowDrop is set so the new label can take drag-and-drop input.
				newItem.AllowDrop = true;
				treeViewItemValueList.Items.Add(newItem);
				this.ExportTree.Focus();
			}
		}

		/// <summary>
		/// Round-trips the selected node's Art through LabelEditDialog and stores the returned name
		/// back on the node.
		/// </summary>
		private void OnEditLabelClick(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem treeViewItemValueList;
			if ((treeViewItemValueList = (this.ExportTree.SelectedItem as DeviceTreeItem)) != null)
			{
				NameDialogData treeViewItemValuePropertiesClass = new NameDialogData();
				treeViewItemValuePropertiesClass.Bezeichnung = treeViewItemValueList.Art;
				new LabelEditDialog(ref treeViewItemValuePropertiesClass).ShowDialog();
				treeViewItemValueList.Art = treeViewItemValuePropertiesClass.Bezeichnung;
				this.ExportTree.Focus();
			}
		}

		/// <summary>
		/// Moves data point content from the grandchildren of the selected ExportTree node into new
		/// nodes under the first ComponentTree item, then removes the selected node from its
		/// parent.
		/// </summary>
		private void OnDistributeLabelsToPlantClick(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			DeviceTreeItem treeViewItemValueList;
			DeviceTreeItem parentItem;
			// Both the selection and its parent must be DeviceTreeItems; otherwise only the cursor
			// is set and reset.
			if ((treeViewItemValueList = (this.ExportTree.SelectedItem as DeviceTreeItem)) != null && (parentItem = treeViewItemValueList.Parent as DeviceTreeItem) != null)
			{
				// The target is ComponentTree.Items[0], so the component tree must hold at least
				// one root item.
				DeviceTreeItem treeViewItemValueList2 = this.ComponentTree.Items[0] as DeviceTreeItem;
				foreach (object obj in treeViewItemValueList.Items)
				{
					// Walks two levels: each child of the selection and each child of that child;
					// both levels are cast to DeviceTreeItem.
					foreach (DeviceTreeItem sourceItem in ((DeviceTreeItem)obj).Items)
					{
						// Only grandchildren with a non-empty SeitenID are moved; since the
						// source's SeitenID is cleared below, a node already handled is skipped on
						// any later run.
						if (sourceItem.SeitenID != null && sourceItem.SeitenID.Length > 0)
						{
							DeviceTreeItem treeViewItemValueList3 = new DeviceTreeItem();
							treeViewItemValueList3.FunktionItem = StringTable.Get(1641626835);
							treeViewItemValueList3.ImgItem = StringTable.Get(1641647094);
							treeViewItemValueList3.SeitenID = sourceItem.SeitenID;
							treeViewItemValueList3.DatenpunktID = sourceItem.DatenpunktID;
							treeViewItemValueList3.RelationID = sourceItem.RelationID;
							treeViewItemValueList3.Anlage = sourceItem.Anlage;
							treeViewItemValueList3.AnlageBeschreibung = sourceItem.AnlageBeschreibung;
							treeViewItemValueList3.Gewerk = sourceItem.Gewerk;
							treeViewItemValueList3.Betriebsmittel_Vorzeichen = sourceItem.Betriebsmittel_Vorzeichen;
							treeViewItemValueList3.Betriebsmittel_Zähler = sourceItem.Betriebsmittel_Zähler;
							treeViewItemValueList3.Betriebsmittel_TechnischeAngabe = sourceItem.Betriebsmittel_TechnischeAngabe;
							treeViewItemValueList3.Betriebsmittel_Funktionstext = sourceItem.Betriebsmittel_Funktionstext;
							treeViewItemValueList3.Betriebsmittel_Graviertext = sourceItem.Betriebsmittel_Graviertext;
							treeViewItemValueList3.Betriebsmittel_Montageort = sourceItem.Betriebsmittel_Montageort;
							treeViewItemValueList3.Art = sourceItem.Art;
							treeViewItemValueList3.Kommunikation = sourceItem.Kommunikation;
							treeViewItemValueList3.Funktion = sourceItem.Funktion;
							treeViewItemValueList3.FunktionKurz = sourceItem.FunktionKurz;
							treeViewItemValueList3.Vorzeichen = sourceItem.Vorzeichen;
							treeViewItemValueList3.Zähler = sourceItem.Zähler;
							treeViewItemValueList3.Typ = sourceItem.Typ;
							treeViewItemValueList3.Sonstiges = sourceItem.Sonstiges;
							treeViewItemValueList3.Bemerkung = sourceItem.Bemerkung;
							treeViewItemValueList3.Signal = sourceItem.Signal;
							treeViewItemValueList3.ZF_1 = sourceItem.ZF_1;
							treeViewItemValueList3.ZF_2 = sourceItem.ZF_2;
							treeViewItemValueList3.Kennzeichnungsschlüssel = sourceItem.Kennzeichnungsschlüssel;
							treeViewItemValueList3.AllowDrop = true;
							// Art is compared with five table strings in turn; the first match
							// sets a type-specific image and exactly one Belegung flag, and no
							// match gets a default image with all flags left false.
							string art = treeViewItemValueList3.Art;
							if (!(art == StringTable.Get(1641613072)))
							{
								if (!(art == StringTable.Get(1641613065)))
								{
									if (!(art == StringTable.Get(1641613287)))
									{
										if (!(art == StringTable.Get(1641613058)))
										{
											if (art == StringTable.Get(1641613115))
											{
												treeViewItemValueList3.ImgItem = StringTable.Get(1641646315);
												treeViewItemValueList3.Belegung_ZE = true;
											}
											else
											{
												treeViewItemValueList3.ImgItem = StringTable.Get(1641646090);
											}
										}
										else
										{
											treeViewItemValueList3.ImgItem = StringTable.Get(1641646284);
											treeViewItemValueList3.Belegung_BE = true;
										}
									}
									else
									{
										treeViewItemValueList3.ImgItem = StringTable.Get(1641646253);
										treeViewItemValueList3.Belegung_BA = true;
									}
								}
								else
								{
									treeViewItemValueList3.ImgItem = StringTable.Get(1641646222);
									treeViewItemValueList3.Belegung_AE = true;
								}
							}
							else
							{
								treeViewItemValueList3.ImgItem = StringTable.Get(1641646959);
								treeViewItemValueList3.Belegung_AA = true;
							}
							// The copy is added to a group under the root whose Art equals its
							// Anlage; flag records whether any such group was found.
							bool flag = false;
							foreach (DeviceTreeItem treeViewItemValueList4 in treeViewItemValueList2.Items)
							{
								if (treeViewItemValueList4.Art == treeViewItemValueList3.Anlage)
								{
									flag = true;
									treeViewItemValueList4.Items.Add(treeViewItemValueList3);
								}
							}
							// When no group matches, a new group node is created with Art set to
							// the Anlage, and it receives the copy.
							if (!flag)
							{
								DeviceTreeItem anlageGroup = new DeviceTreeItem();
								anlageGroup.Art = treeViewItemValueList3.Anlage;
								anlageGroup.FunktionItem = StringTable.Get(1641613312);
								anlageGroup.ImgItem = StringTable.Get(1641646924);
								anlageGroup.Items.Add(treeViewItemValueList3);
								treeViewItemValueList2.Items.Add(anlageGroup);
							}
							// The source node stays in the tree but loses every field copied
							// above, so its data now exists only in the component tree.
							sourceItem.SeitenID = string.Empty;
							sourceItem.DatenpunktID = string.Empty;
							sourceItem.RelationID = string.Empty;
							sourceItem.Anlage = string.Empty;
							sourceItem.AnlageBeschreibung = string.Empty;
							sourceItem.Gewerk = string.Empty;
							sourceItem.Betriebsmittel_Vorzeichen = string.Empty;
							sourceItem.Betriebsmittel_Zähler = string.Empty;
							sourceItem.Betriebsmittel_TechnischeAngabe = string.Empty;
							sourceItem.Betriebsmittel_Funktionstext = string.Empty;
							sourceItem.Betriebsmittel_Graviertext = string.Empty;
							sourceItem.Betriebsmittel_Montageort = string.Empty;
							sourceItem.Art = string.Empty;
							sourceItem.Kommunikation = string.Empty;
							sourceItem.Funktion = string.Empty;
							sourceItem.FunktionKurz = string.Empty;
							sourceItem.Vorzeichen = string.Empty;
							sourceItem.Zähler = string.Empty;
							sourceItem.Typ = string.Empty;
							sourceItem.Sonstiges = string.Empty;
							sourceItem.Bemerkung = string.Empty;
							sourceItem.Signal = string.Empty;
							sourceItem.ZF_2 = string.Empty;
							sourceItem.ZF_1 = string.Empty;
							sourceItem.Kennzeichnungsschlüssel = string.Empty;
						}
					}
				}
				// The selected node is removed only after the loops, so the collections being
				// enumerated do not change during iteration.
				parentItem.Items.Remove(treeViewItemValueList);
				this.ExportTree.Focus();
			}
			Mouse.OverrideCursor = null;
		}
    }
}
