/*
 * Moves data points between three trees and exports the target tree. FunctionTree is the source of
 * channels, ExportTree is the target (modules holding channels holding data-point slots), and
 * ComponentTree is the result tree, where data points are grouped by Anlage under one root.
 * RebuildResultTree fills ComponentTree from dataPoints; channels are cloned from FunctionTree
 * into a selected ExportTree module; field values are then assigned from a result item into an
 * empty slot, or moved back out of a slot into the result tree. CollectTargetGroup and
 * MoveTargetToResult read ComponentTree.Items[0], so RebuildResultTree has to run before them;
 * SaveTreeToXml and the clipboard handlers only read ExportTree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using DiagramDesigner.Klassen;

namespace App.Export
{
	public sealed partial class ExportWindow : MahApps.Metro.Controls.MetroWindow
	{
		public void SaveTreeToXml(string path)
		{
			XElement configElement = new XElement("Config");
			foreach (object topItem in ExportTree.Items)
			{
				// Each top-level item and every descendant is cast to DeviceTreeItem, so the tree
				// may hold only that type at these three levels.
				foreach (DeviceTreeItem moduleItem in ((DeviceTreeItem)topItem).Items)
				{
					XElement moduleElement = new XElement("Modul", new XAttribute("Art", moduleItem.Art));
					foreach (DeviceTreeItem channelItem in moduleItem.Items)
					{
						XElement channelElement = new XElement("Kanal", new XAttribute("Art", channelItem.Art));
						foreach (DeviceTreeItem pointItem in channelItem.Items)
						{
							// The IO value goes out under the attribute name "Art". The five
							// Belegung flags are written as XML booleans ("true"/"false"). Null
							// IDs are replaced with empty strings, because the XAttribute
							// constructor rejects a null value.
							XElement pointElement = new XElement("Datenpunkt",
								new XAttribute("Art", pointItem.IO),
								new XAttribute("AA", pointItem.Belegung_AA),
								new XAttribute("AE", pointItem.Belegung_AE),
								new XAttribute("BA", pointItem.Belegung_BA),
								new XAttribute("BE", pointItem.Belegung_BE),
								new XAttribute("ZE", pointItem.Belegung_ZE),
								new XAttribute("SeitenID", (pointItem.SeitenID != null) ? pointItem.SeitenID : string.Empty),
								new XAttribute("DatenpunktID", (pointItem.DatenpunktID != null) ? pointItem.DatenpunktID : string.Empty),
								new XAttribute("RelationID", (pointItem.RelationID != null) ? pointItem.RelationID : string.Empty));
							channelElement.Add(pointElement);
						}
						moduleElement.Add(channelElement);
					}
					configElement.Add(moduleElement);
				}
			}
			// Only the save is guarded. Building the tree runs outside the try, and on a save
			// error the stack trace is shown as the message text, with the exception message as
			// the caption.
			try
			{
				configElement.Save(path);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Flattens module and channel names into one clipboard string. Each module name is
		/// followed by a comma, and each of its channels by a tab, the name and a comma. For
		/// example, module "M1" with channels "K1" and "K2" gives "M1,\tK1,\tK2,". Data points are
		/// not included.
		/// </summary>
		private void CopyTreeText(object sender, RoutedEventArgs e)
		{
			string text = string.Empty;
			foreach (object topItem in ExportTree.Items)
			{
				foreach (DeviceTreeItem moduleItem in ((DeviceTreeItem)topItem).Items)
				{
					text = text + moduleItem.Art + ",";
					foreach (DeviceTreeItem channelItem in moduleItem.Items)
					{
						text = text + "\t" + channelItem.Art + ",";
					}
				}
			}
			Clipboard.SetText(text);
		}

		/// <summary>
		/// Counts how many channels share each Art across all modules and copies "Art\tcount,"
		/// pairs, in order of first appearance. For example, channels A, B, A in that order give
		/// "A\t2,B\t1,".
		/// </summary>
		private void CopyQuantitySummary(object sender, RoutedEventArgs e)
		{
			List<ArtQuantityPair> list = new List<ArtQuantityPair>();
			foreach (object topItem in ExportTree.Items)
			{
				foreach (DeviceTreeItem moduleItem in ((DeviceTreeItem)topItem).Items)
				{
					foreach (DeviceTreeItem channelItem in moduleItem.Items)
					{
						// Matching uses ordinal string equality on Art, so names that differ only
						// in case are counted separately.
						if (list.Exists(pair => pair.Art == channelItem.Art))
						{
							// Menge is held as a string. Each repeat parses the current count,
							// adds the parsed "1" and writes back the sum's ToString; counts stay
							// whole numbers, so no decimal separator appears.
							string text = list.First(pair => pair.Art == channelItem.Art).Menge;
							string text2 = "1";
							double.TryParse(text, out double result);
							if (double.TryParse(text2, out double result2))
							{
								list.First(pair => pair.Art == channelItem.Art).Menge = (result + result2).ToString();
							}
						}
						else
						{
							list.Add(new ArtQuantityPair
							{
								Art = channelItem.Art,
								Menge = "1"
							});
						}
					}
				}
			}
			string text3 = string.Empty;
			foreach (ArtQuantityPair item in list)
			{
				text3 = text3 + item.Art + "\t" + item.Menge + ",";
			}
			Clipboard.SetText(text3);
		}

		/// <summary>
		/// Rebuilds ComponentTree from scratch. It creates one "AnlageList" root, one "Anlage"
		/// group per distinct Anlage value in dataPoints (in order of first appearance), and one
		/// "Datenpunkt" item per data point under its group. Points whose Anlage is null share a
		/// single group, because both the Contains test and the FindAll predicate compare with ==.
		/// </summary>
		public void RebuildResultTree()
		{
			ComponentTree.Items.Clear();
			try
			{
				DeviceTreeItem rootItem = new DeviceTreeItem();
				rootItem.Art = "AnlageList";
				rootItem.FunktionItem = "AnlageList";
				rootItem.ImgItem = "";
				List<string> list = new List<string>();
				// Collects the distinct Anlage names first, so the group order follows the first
				// appearance in dataPoints rather than a sort.
				foreach (ExcelExport_Datenpunkt item in dataPoints)
				{
					if (!list.Contains(item.Anlage))
					{
						list.Add(item.Anlage);
					}
				}
				foreach (string anlageName in list)
				{
					DeviceTreeItem groupItem = new DeviceTreeItem();
					groupItem.Art = anlageName;
					groupItem.FunktionItem = "Anlage";
					groupItem.ImgItem = "";
					foreach (ExcelExport_Datenpunkt dataPoint in dataPoints.FindAll(point => point.Anlage == anlageName))
					{
						DeviceTreeItem resultItem = new DeviceTreeItem();
						resultItem.FunktionItem = "Datenpunkt";
						resultItem.ImgItem = "";
						resultItem.SeitenID = dataPoint.SeitenID;
						resultItem.DatenpunktID = dataPoint.DatenpunktID;
						resultItem.RelationID = dataPoint.RelationID;
						resultItem.Anlage = dataPoint.Anlage;
						resultItem.AnlageBeschreibung = dataPoint.AnlageBeschreibung;
						resultItem.Gewerk = dataPoint.Gewerk;
						resultItem.Betriebsmittel_Vorzeichen = dataPoint.Betriebsmittel_Vorzeichen;
						resultItem.Betriebsmittel_Zähler = dataPoint.Betriebsmittel_Zähler;
						resultItem.Betriebsmittel_TechnischeAngabe = dataPoint.Betriebsmittel_TechnischeAngabe;
						resultItem.Betriebsmittel_Funktionstext = dataPoint.Betriebsmittel_Funktionstext;
						resultItem.Betriebsmittel_Graviertext = dataPoint.Betriebsmittel_Graviertext;
						resultItem.Betriebsmittel_Montageort = dataPoint.Betriebsmittel_Montageort;
						resultItem.Art = dataPoint.Art;
						resultItem.Kommunikation = dataPoint.Kommunikation;
						resultItem.Funktion = dataPoint.Funktion;
						resultItem.FunktionKurz = dataPoint.FunktionKurz;
						resultItem.Vorzeichen = dataPoint.Vorzeichen;
						resultItem.Zähler = dataPoint.Zähler;
						resultItem.Typ = dataPoint.Typ;
						resultItem.Sonstiges = dataPoint.Sonstiges;
						resultItem.Bemerkung = dataPoint.Bemerkung;
						resultItem.Signal = dataPoint.Signal;
						// ZF_1 and ZF_2 take their values from Funktion_Funktionsliste and
						// Zusatzfeld. Every later copy between the trees carries ZF_1 and ZF_2 as
						// they are.
						resultItem.ZF_1 = dataPoint.Funktion_Funktionsliste;
						resultItem.ZF_2 = dataPoint.Zusatzfeld;
						// The key is rendered only here, from the bmkSource templates and the
						// point's fields. CollectTargetGroup, AssignResultToTarget and
						// MoveTargetToResult copy the finished Kennzeichnungsschlüssel instead of
						// rendering it again.
						resultItem.Kennzeichnungsschlüssel = bmkResolver.RenderTokensFull(bmkSource.VorBmkItem, bmkSource.BmkItem, dataPoint.Anlage, dataPoint.Gewerk, dataPoint.Betriebsmittel_Vorzeichen, dataPoint.Betriebsmittel_Zähler, dataPoint.Betriebsmittel_Funktionstext, dataPoint.Betriebsmittel_TechnischeAngabe, dataPoint.Betriebsmittel_Graviertext, dataPoint.Betriebsmittel_Montageort, dataPoint.Vorzeichen, dataPoint.Zähler, dataPoint.Kommunikation, dataPoint.Art, dataPoint.Typ, dataPoint.Funktion, dataPoint.FunktionKurz, dataPoint.Signal, dataPoint.Bemerkung, dataPoint.Sonstiges, dataPoint.Funktion_Funktionsliste, dataPoint.Zusatzfeld);
						// AssignResultToTarget copies neither IO nor the Belegung flags into a
						// slot, so a slot keeps its own values for these.
						resultItem.IO = string.Empty;
						// Art picks the icon and sets exactly one matching Belegung flag. For
						// example, "BE" gives "AI16" with Belegung_BE set. Any other Art,
						// including null or empty, gets "nI16" and sets no flag. The same mapping
						// is repeated in CollectTargetGroup and MoveTargetToResult.
						switch (dataPoint.Art)
						{
							case "AA":
								resultItem.ImgItem = "DO16";
								resultItem.Belegung_AA = true;
								break;
							case "AE":
								resultItem.ImgItem = "DI16";
								resultItem.Belegung_AE = true;
								break;
							case "BA":
								resultItem.ImgItem = "AO16";
								resultItem.Belegung_BA = true;
								break;
							case "BE":
								resultItem.ImgItem = "AI16";
								resultItem.Belegung_BE = true;
								break;
							case "ZE":
								resultItem.ImgItem = "AF16";
								resultItem.Belegung_ZE = true;
								break;
							default:
								resultItem.ImgItem = "nI16";
								break;
						}
						groupItem.Items.Add(resultItem);
					}
					rootItem.Items.Add(groupItem);
				}
				ComponentTree.Items.Add(rootItem);
				ComponentTree.Focus();
				// ComponentTree holds only the root at this point, so this expands the root and
				// leaves the groups under it collapsed.
				foreach (DeviceTreeItem item in ComponentTree.Items)
				{
					item.IsExpanded = true;
				}
			}
			catch (Exception ex)
			{
				// Any exception while building the tree is shown as a dialog. ComponentTree then
				// stays cleared, or holds nothing beyond the Clear above.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		/// <summary>
		/// Copies a selected source channel into the selected target module. The action runs only
		/// when the source item is a "Kanal" and the target item is a "Modul"; any other selection
		/// returns silently.
		/// </summary>
		private void CopySourceItemToTarget(object sender, RoutedEventArgs e)
		{
			if (!(FunctionTree.SelectedItem is DeviceTreeItem sourceItem))
			{
				return;
			}
			if (sourceItem.FunktionItem != "Kanal")
			{
				return;
			}
			if (!(ExportTree.SelectedItem is DeviceTreeItem targetItem))
			{
				return;
			}
			if (targetItem.FunktionItem != "Modul")
			{
				return;
			}
			// Serializes the channel to XAML and loads it back, which gives a new object graph.
			// The item in FunctionTree stays where it is and can be copied again into other
			// modules.
			string text = XamlWriter.Save(sourceItem);
			StringReader stringReader = new StringReader(text);
			XmlReader reader = new XmlTextReader(stringReader);
			targetItem.Items.Add(XamlReader.Load(reader));
			// The target is selected first and the source second; each tree keeps its own
			// selection, so both remain highlighted.
			targetItem.IsSelected = true;
			sourceItem.IsSelected = true;
		}

		/// <summary>
		/// Sends every filled slot of the selected target channel back to the result tree, then
		/// removes the channel from its module. A slot counts as filled when its SeitenID is
		/// non-empty; empty slots are simply dropped along with the channel.
		/// </summary>
		private void CollectTargetGroup(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem channelItem = ExportTree.SelectedItem as DeviceTreeItem;
			// The parent is read through ?. before the null check, so an empty selection leaves it
			// null without throwing.
			DeviceTreeItem parentItem = channelItem?.Parent as DeviceTreeItem;
			if (channelItem == null)
			{
				return;
			}
			if (channelItem.FunktionItem != "Kanal")
			{
				return;
			}
			// The result root is taken as the first ComponentTree item, so RebuildResultTree must
			// already have built it.
			DeviceTreeItem rootItem = ComponentTree.Items[0] as DeviceTreeItem;
			foreach (DeviceTreeItem item in channelItem.Items)
			{
				if (item.SeitenID != null && item.SeitenID.Length > 0)
				{
					DeviceTreeItem resultItem = new DeviceTreeItem();
					resultItem.FunktionItem = "Datenpunkt";
					resultItem.ImgItem = "";
					resultItem.SeitenID = item.SeitenID;
					resultItem.DatenpunktID = item.DatenpunktID;
					resultItem.RelationID = item.RelationID;
					resultItem.Anlage = item.Anlage;
					resultItem.AnlageBeschreibung = item.AnlageBeschreibung;
					resultItem.Gewerk = item.Gewerk;
					resultItem.Betriebsmittel_Vorzeichen = item.Betriebsmittel_Vorzeichen;
					resultItem.Betriebsmittel_Zähler = item.Betriebsmittel_Zähler;
					resultItem.Betriebsmittel_TechnischeAngabe = item.Betriebsmittel_TechnischeAngabe;
					resultItem.Betriebsmittel_Funktionstext = item.Betriebsmittel_Funktionstext;
					resultItem.Betriebsmittel_Graviertext = item.Betriebsmittel_Graviertext;
					resultItem.Betriebsmittel_Montageort = item.Betriebsmittel_Montageort;
					resultItem.Art = item.Art;
					resultItem.Kommunikation = item.Kommunikation;
					resultItem.Funktion = item.Funktion;
					resultItem.FunktionKurz = item.FunktionKurz;
					resultItem.Vorzeichen = item.Vorzeichen;
					resultItem.Zähler = item.Zähler;
					resultItem.Typ = item.Typ;
					resultItem.Sonstiges = item.Sonstiges;
					resultItem.Bemerkung = item.Bemerkung;
					resultItem.Signal = item.Signal;
					resultItem.ZF_1 = item.ZF_1;
					resultItem.ZF_2 = item.ZF_2;
					resultItem.Kennzeichnungsschlüssel = item.Kennzeichnungsschlüssel;
					// Items made here allow drops. Items built in RebuildResultTree and
					// MoveTargetToResult leave AllowDrop at its default.
					resultItem.AllowDrop = true;
					switch (resultItem.Art)
					{
						case "AA":
							resultItem.ImgItem = "DO16";
							resultItem.Belegung_AA = true;
							break;
						case "AE":
							resultItem.ImgItem = "DI16";
							resultItem.Belegung_AE = true;
							break;
						case "BA":
							resultItem.ImgItem = "AO16";
							resultItem.Belegung_BA = true;
							break;
						case "BE":
							resultItem.ImgItem = "AI16";
							resultItem.Belegung_BE = true;
							break;
						case "ZE":
							resultItem.ImgItem = "AF16";
							resultItem.Belegung_ZE = true;
							break;
						default:
							resultItem.ImgItem = "nI16";
							break;
					}
					bool flag = false;
					// The item goes into every group whose Art equals its Anlage. If no group
					// matches, a new "Anlage" group is appended at the end of the root.
					foreach (DeviceTreeItem groupItem in rootItem.Items)
					{
						if (groupItem.Art == resultItem.Anlage)
						{
							flag = true;
							groupItem.Items.Add(resultItem);
						}
					}
					if (!flag)
					{
						DeviceTreeItem newGroupItem = new DeviceTreeItem();
						newGroupItem.Art = resultItem.Anlage;
						newGroupItem.FunktionItem = "Anlage";
						newGroupItem.ImgItem = "";
						newGroupItem.Items.Add(resultItem);
						rootItem.Items.Add(newGroupItem);
					}
					// The slot is wiped to empty strings, not null, so the SeitenID test sees it
					// as free. IO, ImgItem and the Belegung flags keep their values.
					item.SeitenID = string.Empty;
					item.DatenpunktID = string.Empty;
					item.RelationID = string.Empty;
					item.Anlage = string.Empty;
					item.AnlageBeschreibung = string.Empty;
					item.Gewerk = string.Empty;
					item.Betriebsmittel_Vorzeichen = string.Empty;
					item.Betriebsmittel_Zähler = string.Empty;
					item.Betriebsmittel_TechnischeAngabe = string.Empty;
					item.Betriebsmittel_Funktionstext = string.Empty;
					item.Betriebsmittel_Graviertext = string.Empty;
					item.Betriebsmittel_Montageort = string.Empty;
					item.Art = string.Empty;
					item.Kommunikation = string.Empty;
					item.Funktion = string.Empty;
					item.FunktionKurz = string.Empty;
					item.Vorzeichen = string.Empty;
					item.Zähler = string.Empty;
					item.Typ = string.Empty;
					item.Sonstiges = string.Empty;
					item.Bemerkung = string.Empty;
					item.Signal = string.Empty;
					item.ZF_1 = string.Empty;
					item.ZF_2 = string.Empty;
					item.Kennzeichnungsschlüssel = string.Empty;
				}
			}
			parentItem.Items.Remove(channelItem);
			ExportTree.Focus();
		}

		/// <summary>
		/// Fills an empty target slot from the selected result item and removes that item from its
		/// Anlage group. The group itself stays, even if this leaves it empty.
		/// </summary>
		private void AssignResultToTarget(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem resultItem = ComponentTree.SelectedItem as DeviceTreeItem;
			DeviceTreeItem groupItem = resultItem?.Parent as DeviceTreeItem;
			if (resultItem == null)
			{
				return;
			}
			if (resultItem.FunktionItem != "Datenpunkt")
			{
				return;
			}
			if (!(ExportTree.SelectedItem is DeviceTreeItem targetItem))
			{
				return;
			}
			if (targetItem.FunktionItem != "Datenpunkt")
			{
				return;
			}
			// A slot with a non-empty SeitenID is taken, so an assignment never overwrites an
			// occupied slot. To replace it, it first has to be emptied with MoveTargetToResult.
			if (targetItem.SeitenID != null && targetItem.SeitenID.Length > 0)
			{
				return;
			}
			targetItem.SeitenID = resultItem.SeitenID;
			targetItem.DatenpunktID = resultItem.DatenpunktID;
			targetItem.RelationID = resultItem.RelationID;
			targetItem.Anlage = resultItem.Anlage;
			targetItem.AnlageBeschreibung = resultItem.AnlageBeschreibung;
			targetItem.Gewerk = resultItem.Gewerk;
			targetItem.Betriebsmittel_Vorzeichen = resultItem.Betriebsmittel_Vorzeichen;
			targetItem.Betriebsmittel_Zähler = resultItem.Betriebsmittel_Zähler;
			targetItem.Betriebsmittel_TechnischeAngabe = resultItem.Betriebsmittel_TechnischeAngabe;
			targetItem.Betriebsmittel_Funktionstext = resultItem.Betriebsmittel_Funktionstext;
			targetItem.Betriebsmittel_Graviertext = resultItem.Betriebsmittel_Graviertext;
			targetItem.Betriebsmittel_Montageort = resultItem.Betriebsmittel_Montageort;
			// The slot's Art is overwritten with the result's Art, but its icon, IO and Belegung
			// flags are left unchanged.
			targetItem.Art = resultItem.Art;
			targetItem.Kommunikation = resultItem.Kommunikation;
			targetItem.Funktion = resultItem.Funktion;
			targetItem.FunktionKurz = resultItem.FunktionKurz;
			targetItem.Vorzeichen = resultItem.Vorzeichen;
			targetItem.Zähler = resultItem.Zähler;
			targetItem.Typ = resultItem.Typ;
			targetItem.Sonstiges = resultItem.Sonstiges;
			targetItem.Bemerkung = resultItem.Bemerkung;
			targetItem.Signal = resultItem.Signal;
			targetItem.ZF_1 = resultItem.ZF_1;
			targetItem.ZF_2 = resultItem.ZF_2;
			targetItem.Kennzeichnungsschlüssel = resultItem.Kennzeichnungsschlüssel;
			groupItem.Items.Remove(resultItem);
			targetItem.IsSelected = true;
		}

		/// <summary>
		/// Reverses AssignResultToTarget for one slot. It copies the slot's data into a new result
		/// item under the matching Anlage group (creating the group if missing) and then empties
		/// the slot. Slots with no SeitenID are ignored.
		/// </summary>
		private void MoveTargetToResult(object sender, RoutedEventArgs e)
		{
			DeviceTreeItem rootItem = ComponentTree.Items[0] as DeviceTreeItem;
			DeviceTreeItem targetItem = ExportTree.SelectedItem as DeviceTreeItem;
			if (targetItem == null)
			{
				return;
			}
			if (targetItem.FunktionItem != "Datenpunkt")
			{
				return;
			}
			if (string.IsNullOrEmpty(targetItem.SeitenID))
			{
				return;
			}
			DeviceTreeItem resultItem = new DeviceTreeItem();
			resultItem.FunktionItem = "Datenpunkt";
			resultItem.ImgItem = "";
			resultItem.SeitenID = targetItem.SeitenID;
			resultItem.DatenpunktID = targetItem.DatenpunktID;
			resultItem.RelationID = targetItem.RelationID;
			resultItem.Anlage = targetItem.Anlage;
			resultItem.AnlageBeschreibung = targetItem.AnlageBeschreibung;
			resultItem.Gewerk = targetItem.Gewerk;
			resultItem.Betriebsmittel_Vorzeichen = targetItem.Betriebsmittel_Vorzeichen;
			resultItem.Betriebsmittel_Zähler = targetItem.Betriebsmittel_Zähler;
			resultItem.Betriebsmittel_TechnischeAngabe = targetItem.Betriebsmittel_TechnischeAngabe;
			resultItem.Betriebsmittel_Funktionstext = targetItem.Betriebsmittel_Funktionstext;
			resultItem.Betriebsmittel_Graviertext = targetItem.Betriebsmittel_Graviertext;
			resultItem.Betriebsmittel_Montageort = targetItem.Betriebsmittel_Montageort;
			resultItem.Art = targetItem.Art;
			resultItem.Kommunikation = targetItem.Kommunikation;
			resultItem.Funktion = targetItem.Funktion;
			resultItem.FunktionKurz = targetItem.FunktionKurz;
			resultItem.Vorzeichen = targetItem.Vorzeichen;
			resultItem.Zähler = targetItem.Zähler;
			resultItem.Typ = targetItem.Typ;
			resultItem.Sonstiges = targetItem.Sonstiges;
			resultItem.Bemerkung = targetItem.Bemerkung;
			resultItem.Signal = targetItem.Signal;
			resultItem.ZF_1 = targetItem.ZF_1;
			resultItem.ZF_2 = targetItem.ZF_2;
			resultItem.Kennzeichnungsschlüssel = targetItem.Kennzeichnungsschlüssel;
			switch (resultItem.Art)
			{
				case "AA":
					resultItem.ImgItem = "DO16";
					resultItem.Belegung_AA = true;
					break;
				case "AE":
					resultItem.ImgItem = "DI16";
					resultItem.Belegung_AE = true;
					break;
				case "BA":
					resultItem.ImgItem = "AO16";
					resultItem.Belegung_BA = true;
					break;
				case "BE":
					resultItem.ImgItem = "AI16";
					resultItem.Belegung_BE = true;
					break;
				case "ZE":
					resultItem.ImgItem = "AF16";
					resultItem.Belegung_ZE = true;
					break;
				default:
					resultItem.ImgItem = "nI16";
					break;
			}
			bool flag = false;
			// Same placement rule as CollectTargetGroup: the item is added to each group whose Art
			// equals its Anlage, or to a new group appended to the root.
			foreach (DeviceTreeItem groupItem in rootItem.Items)
			{
				if (groupItem.Art == resultItem.Anlage)
				{
					groupItem.Items.Add(resultItem);
					flag = true;
				}
			}
			if (!flag)
			{
				DeviceTreeItem newGroupItem = new DeviceTreeItem();
				newGroupItem.Art = resultItem.Anlage;
				newGroupItem.FunktionItem = "Anlage";
				newGroupItem.ImgItem = "";
				newGroupItem.Items.Add(resultItem);
				rootItem.Items.Add(newGroupItem);
			}
			// The slot is cleared field by field to empty strings, so AssignResultToTarget accepts
			// it again afterwards.
			targetItem.SeitenID = string.Empty;
			targetItem.DatenpunktID = string.Empty;
			targetItem.RelationID = string.Empty;
			targetItem.Anlage = string.Empty;
			targetItem.AnlageBeschreibung = string.Empty;
			targetItem.Gewerk = string.Empty;
			targetItem.Betriebsmittel_Vorzeichen = string.Empty;
			targetItem.Betriebsmittel_Zähler = string.Empty;
			targetItem.Betriebsmittel_TechnischeAngabe = string.Empty;
			targetItem.Betriebsmittel_Funktionstext = string.Empty;
			targetItem.Betriebsmittel_Graviertext = string.Empty;
			targetItem.Betriebsmittel_Montageort = string.Empty;
			targetItem.Art = string.Empty;
			targetItem.Kommunikation = string.Empty;
			targetItem.Funktion = string.Empty;
			targetItem.FunktionKurz = string.Empty;
			targetItem.Vorzeichen = string.Empty;
			targetItem.Zähler = string.Empty;
			targetItem.Typ = string.Empty;
			targetItem.Sonstiges = string.Empty;
			targetItem.Bemerkung = string.Empty;
			targetItem.Signal = string.Empty;
			targetItem.ZF_2 = string.Empty;
			targetItem.ZF_1 = string.Empty;
			targetItem.Kennzeichnungsschlüssel = string.Empty;
			resultItem.IsSelected = true;
		}

		private void HandleEmptyClick(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Returns the TreeViewItem under the mouse by walking visual parents up from the event's
		/// OriginalSource, or null if the click is outside any item. The sender parameter is not
		/// used. VisualTreeHelper.GetParent throws on objects that are not Visual or Visual3D (for
		/// example a text Run), and the catch turns that case into null.
		/// </summary>
		private TreeViewItem FindTreeViewItemAt(TreeView sender, MouseButtonEventArgs e)
		{
			try
			{
				DependencyObject parent = e.OriginalSource as DependencyObject;
				for (; parent != null && !(parent is TreeViewItem); parent = VisualTreeHelper.GetParent(parent))
				{
				}
				return parent as TreeViewItem;
			}
			catch
			{
				return null;
			}
		}

		private void OnResultScrollWheel(object sender, MouseWheelEventArgs e)
		{
			// A wheel notch usually reports Delta 120, and integer division gives 40 units.
			// Subtracting the value makes a forward turn scroll up; for example, offset 200 with
			// Delta 120 becomes 160. The two handlers below use the same formula.
			ResultScroller.ScrollToVerticalOffset(ResultScroller.VerticalOffset - e.Delta / 3);
		}

		private void OnTargetScrollWheel(object sender, MouseWheelEventArgs e)
		{
			MiddleScrollViewer.ScrollToVerticalOffset(MiddleScrollViewer.VerticalOffset - e.Delta / 3);
		}

		private void OnSourceScrollWheel(object sender, MouseWheelEventArgs e)
		{
			LeftScrollViewer.ScrollToVerticalOffset(LeftScrollViewer.VerticalOffset - e.Delta / 3);
		}

		/// <summary>
		/// Swaps FunctionTree's context menu to the resource keyed by the selected item's
		/// FunktionItem. Any other FunktionItem leaves the previous menu in place, and a missing
		/// resource yields null through the as-cast.
		/// </summary>
		private void OnSourceSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (!(FunctionTree.SelectedItem is DeviceTreeItem selectedItem))
			{
				return;
			}
			string text = selectedItem.FunktionItem.ToString();
			switch (text)
			{
				case "AnlageList":
					FunctionTree.ContextMenu = FunctionTree.Resources["AnlageList"] as ContextMenu;
					break;
				case "Kanal":
					FunctionTree.ContextMenu = FunctionTree.Resources["Kanal"] as ContextMenu;
					break;
				case "Datenpunkt":
					FunctionTree.ContextMenu = FunctionTree.Resources["Datenpunkt"] as ContextMenu;
					break;
			}
		}

		/// <summary>
		/// In ExportTree only "AnlageList" and "Modul" items get a menu; "Kanal" and "Datenpunkt"
		/// items clear it. Other values keep whatever menu was set before.
		/// </summary>
		private void OnTargetSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			if (!(ExportTree.SelectedItem is DeviceTreeItem selectedItem))
			{
				return;
			}
			string text = selectedItem.FunktionItem.ToString();
			switch (text)
			{
				case "AnlageList":
					ExportTree.ContextMenu = ExportTree.Resources["AnlageList"] as ContextMenu;
					break;
				case "Modul":
					ExportTree.ContextMenu = ExportTree.Resources["Modul"] as ContextMenu;
					break;
				case "Kanal":
					ExportTree.ContextMenu = null;
					break;
				case "Datenpunkt":
					ExportTree.ContextMenu = null;
					break;
			}
		}

		/// <summary>
		/// Mouse version of CopySourceItemToTarget, with the same Kanal-to-Modul rule and the same
		/// XAML clone.
		/// </summary>
		private void OnSourceMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (FindTreeViewItemAt(FunctionTree, e) == null)
			{
				return;
			}
			// Once the click lands on an item, the event is marked handled even if the copy
			// conditions that follow fail, so it stops routing further.
			e.Handled = true;
			if (!(FunctionTree.SelectedItem is DeviceTreeItem sourceItem))
			{
				return;
			}
			if (sourceItem.FunktionItem != "Kanal")
			{
				return;
			}
			if (!(ExportTree.SelectedItem is DeviceTreeItem targetItem))
			{
				return;
			}
			if (targetItem.FunktionItem != "Modul")
			{
				return;
			}
			string text = XamlWriter.Save(sourceItem);
			StringReader stringReader = new StringReader(text);
			XmlReader reader = new XmlTextReader(stringReader);
			targetItem.Items.Add(XamlReader.Load(reader));
			targetItem.IsSelected = true;
			sourceItem.IsSelected = true;
		}

		/// <summary>
		/// Adds a new "Kanal" child, with the "Plus" image, under the selected source item. Its
		/// name is read back from dialogData after the modal dialog closes. The dialog's ShowDialog
		/// result is not checked, so the child is added with whatever Bezeichnung holds at that
		/// point, starting from empty.
		/// </summary>
		private void AddSourceGroup(object sender, RoutedEventArgs e)
		{
			if (!(FunctionTree.SelectedItem is DeviceTreeItem selectedItem))
			{
				return;
			}
			NameDialogData dialogData = new NameDialogData();
			dialogData.Bezeichnung = string.Empty;
			new LabelEditDialog(ref dialogData).ShowDialog();
			DeviceTreeItem newItem = new DeviceTreeItem();
			newItem.Art = dialogData.Bezeichnung;
			newItem.FunktionItem = "Kanal";
			newItem.ImgItem = "Plus";
			selectedItem.Items.Add(newItem);
			FunctionTree.Focus();
		}

		/// <summary>
		/// Prefills the dialog with the current Art and writes Bezeichnung back to Art after the
		/// dialog closes. As in AddSourceGroup, the dialog's result is not checked.
		/// </summary>
		private void RenameSourceItem(object sender, RoutedEventArgs e)
		{
			if (!(FunctionTree.SelectedItem is DeviceTreeItem selectedItem))
			{
				return;
			}
			NameDialogData dialogData = new NameDialogData();
			dialogData.Bezeichnung = selectedItem.Art;
			new LabelEditDialog(ref dialogData).ShowDialog();
			selectedItem.Art = dialogData.Bezeichnung;
			FunctionTree.Focus();
		}
	}
}
