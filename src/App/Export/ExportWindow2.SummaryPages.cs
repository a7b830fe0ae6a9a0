/*
 * Builds summary pages for the selected node from the equipment of every child of its parent. It
 * works in two passes. The first pass reloads the window's bmItems field once per child and
 * updates the VDI columns of each equipment that has a function-list value from DataRepository's
 * VDI records. It then folds that child's equipment into one DeviceItem holding ten counters and
 * forty Vdi sums. The second pass walks those rows with one index that runs across all pages,
 * fills twelve slots per template copy and keeps a running-total DeviceItem that feeds each page's
 * total tokens and the carried row at the top of every later page. The overload taking a node only
 * reloads items and data points for that node from its stored path.
 */
using MahApps.Metro.Controls;
using Rhetos.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow
    {
	  #region Stromlaufplan BE - FE / FE - BE - PGP
	  /// <summary>
	  /// Click handler that ignores its sender and arguments and runs the parameterless
	  /// GenerateDocuments. The run happens inside the handler, so the window stays busy until
	  /// every page file is written or the error box is shown.
	  /// </summary>
	  private void OnStepHClicked(object sender, System.Windows.RoutedEventArgs e)
	  {
	      GenerateDocuments();
	  }

	  /// <summary>
	  /// Builds the summary sheets for the selected document. Each sibling plant under the parent
	  /// of the selected item becomes one summary row. The rows are then spread over numbered page
	  /// files created under the selected item. Any exception is shown in a message box and stops
	  /// the run. Pages already written stay on disk, and RefreshItem is then not reached.
	  /// </summary>
	  public void GenerateDocuments()
	  {
		// The wait cursor is set before the try and cleared after the catch. It is therefore reset
		// after a normal run and also after an exception that the catch has reported.
		System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
		try
		{
		    // SelectedItem is read with an as cast. With no selection, or a selected node of
		    // another type, selectedItem is null and the next line throws NullReferenceException,
		    // which the catch reports.
		    DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
		    // The children of this parent are the source of the rows, one row per child, in the
		    // order of Item.Items. Item is also used later for the header name on each page. A
		    // parent that is not a DocumentTreeItem therefore ends the run with a
		    // NullReferenceException on the loop below.
		    DocumentTreeItem Item = selectedItem.Parent as DocumentTreeItem;
		    // Holds one summary DeviceItem per child of Item. Its order becomes the row order on
		    // the pages and fixes each row's running number.
		    List<DeviceItem> fList1 = new List<DeviceItem>();
		    foreach (DocumentTreeItem child_Item in Item.Items)
		    {
			  // The path joins the project folder, StringTable entry 1641615171, the child's
			  // GuidItem and entry 1641615227. The node overload below builds a path of the same
			  // shape. Both loops after this call read the bmItems field, so each child's row is
			  // built from whatever this call leaves in that field.
			  LoadEquipments(AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + child_Item.GuidItem.ToString() + StringTable.Get(1641615227));
			  // First pass over the child's equipment. It only rewrites Bezeichnung and the Vdi11
			  // to Vdi50 values. The counting pass below reads these rewritten values, so the two
			  // loops must keep this order.
			  foreach (DeviceItem equipment in bmItems)
			  {
				// A new lookup is made per equipment with that equipment in Current. Its
				// HasFunction and MatchesFunction methods are then handed to FindAll and First as
				// predicates, so Current has to be set before either is used.
				ExportWindow2.FunctionLookup lookup = new ExportWindow2.FunctionLookup();
				lookup.Current = equipment;
				// Equipment with a null Funktion_Funktionsliste is left as loaded. Its Bezeichnung
				// and Vdi values are not touched and go into the sums below unchanged.
				if (lookup.Current.Funktion_Funktionsliste != null)
				{
				    // FindAll with HasFunction is used only to test that at least one record
				    // matches. An empty Funktion_Funktionsliste or no match takes the else branch,
				    // which resets all forty Vdi values. GetVdiRecords is called again on the next
				    // line, so the record list is fetched twice for each matching equipment.
				    if (lookup.Current.Funktion_Funktionsliste != string.Empty && DataRepository.Current().GetVdiRecords().FindAll(lookup.HasFunction).Count() > 0)
				    {
					  // First uses MatchesFunction, not the HasFunction predicate tested above. If
					  // no record satisfies it, First throws InvalidOperationException and the
					  // catch ends the whole run. When several records match, the earliest in list
					  // order is used.
					  VdiRecord spm = DataRepository.Current().GetVdiRecords().First(lookup.MatchesFunction);
					  // The equipment takes the record's Bezeichnung. The else branch clears it to
					  // an empty string instead.
					  lookup.Current.SetBezeichnung(spm.Bezeichnung);
					  // A VDI column is copied only if every character is a digit. All returns
					  // true for an empty string, so an empty column is copied as empty. A value
					  // such as "-2" or "1.5" is replaced by StringTable entry 1641621701. A null
					  // column makes All throw ArgumentNullException, which ends the run. The same
					  // test repeats for VDI12 up to VDI50.
					  if ((spm.VDI11.All(char.IsDigit)))
					  {
						// The copied text stays a string. The summing pass later parses it with
						// int.TryParse, so a digit string too long for an int counts as 0 there.
						lookup.Current.Vdi11(spm.VDI11);
					  }
					  else
					  {
						lookup.Current.Vdi11(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI12.All(char.IsDigit)))
					  {
						lookup.Current.Vdi12(spm.VDI12);
					  }
					  else
					  {
						lookup.Current.Vdi12(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI13.All(char.IsDigit)))
					  {
						lookup.Current.Vdi13(spm.VDI13);
					  }
					  else
					  {
						lookup.Current.Vdi13(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI14.All(char.IsDigit)))
					  {
						lookup.Current.Vdi14(spm.VDI14);
					  }
					  else
					  {
						lookup.Current.Vdi14(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI15.All(char.IsDigit)))
					  {
						lookup.Current.Vdi15(spm.VDI15);
					  }
					  else
					  {
						lookup.Current.Vdi15(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI16.All(char.IsDigit)))
					  {
						lookup.Current.Vdi16(spm.VDI16);
					  }
					  else
					  {
						lookup.Current.Vdi16(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI17.All(char.IsDigit)))
					  {
						lookup.Current.Vdi17(spm.VDI17);
					  }
					  else
					  {
						lookup.Current.Vdi17(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI18.All(char.IsDigit)))
					  {
						lookup.Current.Vdi18(spm.VDI18);
					  }
					  else
					  {
						lookup.Current.Vdi18(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI19.All(char.IsDigit)))
					  {
						lookup.Current.Vdi19(spm.VDI19);
					  }
					  else
					  {
						lookup.Current.Vdi19(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI20.All(char.IsDigit)))
					  {
						lookup.Current.Vdi20(spm.VDI20);
					  }
					  else
					  {
						lookup.Current.Vdi20(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI21.All(char.IsDigit)))
					  {
						lookup.Current.Vdi21(spm.VDI21);
					  }
					  else
					  {
						lookup.Current.Vdi21(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI22.All(char.IsDigit)))
					  {
						lookup.Current.Vdi22(spm.VDI22);
					  }
					  else
					  {
						lookup.Current.Vdi22(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI23.All(char.IsDigit)))
					  {
						lookup.Current.Vdi23(spm.VDI23);
					  }
					  else
					  {
						lookup.Current.Vdi23(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI24.All(char.IsDigit)))
					  {
						lookup.Current.Vdi24(spm.VDI24);
					  }
					  else
					  {
						lookup.Current.Vdi24(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI25.All(char.IsDigit)))
					  {
						lookup.Current.Vdi25(spm.VDI25);
					  }
					  else
					  {
						lookup.Current.Vdi25(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI26.All(char.IsDigit)))
					  {
						lookup.Current.Vdi26(spm.VDI26);
					  }
					  else
					  {
						lookup.Current.Vdi26(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI27.All(char.IsDigit)))
					  {
						lookup.Current.Vdi27(spm.VDI27);
					  }
					  else
					  {
						lookup.Current.Vdi27(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI28.All(char.IsDigit)))
					  {
						lookup.Current.Vdi28(spm.VDI28);
					  }
					  else
					  {
						lookup.Current.Vdi28(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI29.All(char.IsDigit)))
					  {
						lookup.Current.Vdi29(spm.VDI29);
					  }
					  else
					  {
						lookup.Current.Vdi29(StringTable.Get(1641621701));
					  }
					  // From VDI11 to VDI50 each column has its own setter on the equipment. A
					  // column added to the record needs matching steps here, in the reset branch,
					  // in the per-child defaults, in the summing pass and in every template
					  // block.
					  if ((spm.VDI30.All(char.IsDigit)))
					  {
						lookup.Current.Vdi30(spm.VDI30);
					  }
					  else
					  {
						lookup.Current.Vdi30(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI31.All(char.IsDigit)))
					  {
						lookup.Current.Vdi31(spm.VDI31);
					  }
					  else
					  {
						lookup.Current.Vdi31(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI32.All(char.IsDigit)))
					  {
						lookup.Current.Vdi32(spm.VDI32);
					  }
					  else
					  {
						lookup.Current.Vdi32(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI33.All(char.IsDigit)))
					  {
						lookup.Current.Vdi33(spm.VDI33);
					  }
					  else
					  {
						lookup.Current.Vdi33(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI34.All(char.IsDigit)))
					  {
						lookup.Current.Vdi34(spm.VDI34);
					  }
					  else
					  {
						lookup.Current.Vdi34(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI35.All(char.IsDigit)))
					  {
						lookup.Current.Vdi35(spm.VDI35);
					  }
					  else
					  {
						lookup.Current.Vdi35(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI36.All(char.IsDigit)))
					  {
						lookup.Current.Vdi36(spm.VDI36);
					  }
					  else
					  {
						lookup.Current.Vdi36(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI37.All(char.IsDigit)))
					  {
						lookup.Current.Vdi37(spm.VDI37);
					  }
					  else
					  {
						lookup.Current.Vdi37(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI38.All(char.IsDigit)))
					  {
						lookup.Current.Vdi38(spm.VDI38);
					  }
					  else
					  {
						lookup.Current.Vdi38(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI39.All(char.IsDigit)))
					  {
						lookup.Current.Vdi39(spm.VDI39);
					  }
					  else
					  {
						lookup.Current.Vdi39(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI40.All(char.IsDigit)))
					  {
						lookup.Current.Vdi40(spm.VDI40);
					  }
					  else
					  {
						lookup.Current.Vdi40(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI41.All(char.IsDigit)))
					  {
						lookup.Current.Vdi41(spm.VDI41);
					  }
					  else
					  {
						lookup.Current.Vdi41(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI42.All(char.IsDigit)))
					  {
						lookup.Current.Vdi42(spm.VDI42);
					  }
					  else
					  {
						lookup.Current.Vdi42(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI43.All(char.IsDigit)))
					  {
						lookup.Current.Vdi43(spm.VDI43);
					  }
					  else
					  {
						lookup.Current.Vdi43(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI44.All(char.IsDigit)))
					  {
						lookup.Current.Vdi44(spm.VDI44);
					  }
					  else
					  {
						lookup.Current.Vdi44(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI45.All(char.IsDigit)))
					  {
						lookup.Current.Vdi45(spm.VDI45);
					  }
					  else
					  {
						lookup.Current.Vdi45(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI46.All(char.IsDigit)))
					  {
						lookup.Current.Vdi46(spm.VDI46);
					  }
					  else
					  {
						lookup.Current.Vdi46(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI47.All(char.IsDigit)))
					  {
						lookup.Current.Vdi47(spm.VDI47);
					  }
					  else
					  {
						lookup.Current.Vdi47(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI48.All(char.IsDigit)))
					  {
						lookup.Current.Vdi48(spm.VDI48);
					  }
					  else
					  {
						lookup.Current.Vdi48(StringTable.Get(1641621701));
					  }
					  if ((spm.VDI49.All(char.IsDigit)))
					  {
						lookup.Current.Vdi49(spm.VDI49);
					  }
					  else
					  {
						lookup.Current.Vdi49(StringTable.Get(1641621701));
					  }
					  // VDI50 is the last of the forty columns checked. After this step every Vdi
					  // value of a matched equipment is either a digit string, an empty string or
					  // entry 1641621701.
					  if ((spm.VDI50.All(char.IsDigit)))
					  {
						lookup.Current.Vdi50(spm.VDI50);
					  }
					  else
					  {
						lookup.Current.Vdi50(StringTable.Get(1641621701));
					  }
				    }
				    else
				    {
					  // Without a usable function or matching record, all forty Vdi values are set
					  // to entry 1641621701. The equipment then adds nothing to the sums below,
					  // because TryParse yields 0 for text that is not an integer.
					  lookup.Current.Vdi11(StringTable.Get(1641621701));
					  lookup.Current.Vdi12(StringTable.Get(1641621701));
					  lookup.Current.Vdi13(StringTable.Get(1641621701));
					  lookup.Current.Vdi14(StringTable.Get(1641621701));
					  lookup.Current.Vdi15(StringTable.Get(1641621701));
					  lookup.Current.Vdi16(StringTable.Get(1641621701));
					  lookup.Current.Vdi17(StringTable.Get(1641621701));
					  lookup.Current.Vdi18(StringTable.Get(1641621701));
					  lookup.Current.Vdi19(StringTable.Get(1641621701));
					  lookup.Current.Vdi20(StringTable.Get(1641621701));
					  lookup.Current.Vdi21(StringTable.Get(1641621701));
					  lookup.Current.Vdi22(StringTable.Get(1641621701));
					  lookup.Current.Vdi23(StringTable.Get(1641621701));
					  lookup.Current.Vdi24(StringTable.Get(1641621701));
					  lookup.Current.Vdi25(StringTable.Get(1641621701));
					  lookup.Current.Vdi26(StringTable.Get(1641621701));
					  lookup.Current.Vdi27(StringTable.Get(1641621701));
					  lookup.Current.Vdi28(StringTable.Get(1641621701));
					  lookup.Current.Vdi29(StringTable.Get(1641621701));
					  lookup.Current.Vdi30(StringTable.Get(1641621701));
					  lookup.Current.Vdi31(StringTable.Get(1641621701));
					  lookup.Current.Vdi32(StringTable.Get(1641621701));
					  lookup.Current.Vdi33(StringTable.Get(1641621701));
					  lookup.Current.Vdi34(StringTable.Get(1641621701));
					  lookup.Current.Vdi35(StringTable.Get(1641621701));
					  lookup.Current.Vdi36(StringTable.Get(1641621701));
					  lookup.Current.Vdi37(StringTable.Get(1641621701));
					  lookup.Current.Vdi38(StringTable.Get(1641621701));
					  lookup.Current.Vdi39(StringTable.Get(1641621701));
					  lookup.Current.Vdi40(StringTable.Get(1641621701));
					  lookup.Current.Vdi41(StringTable.Get(1641621701));
					  lookup.Current.Vdi42(StringTable.Get(1641621701));
					  lookup.Current.Vdi43(StringTable.Get(1641621701));
					  lookup.Current.Vdi44(StringTable.Get(1641621701));
					  lookup.Current.Vdi45(StringTable.Get(1641621701));
					  lookup.Current.Vdi46(StringTable.Get(1641621701));
					  lookup.Current.Vdi47(StringTable.Get(1641621701));
					  lookup.Current.Vdi48(StringTable.Get(1641621701));
					  lookup.Current.Vdi49(StringTable.Get(1641621701));
					  lookup.Current.Vdi50(StringTable.Get(1641621701));
					  // Bezeichnung is cleared so that equipment whose function does not resolve
					  // to a record carries no description from its loaded data.
					  lookup.Current.SetBezeichnung(string.Empty);
				    }
				}
			  }
			  // Starts the child's summary row. Every counter and Vdi field begins as entry
			  // 1641621701, so the first increment or addition parses that text. When it is not an
			  // integer, TryParse gives 0 and the first match stores "1".
			  DeviceItem Stromlaufplan_Kabel = new DeviceItem();
			  // CommCount1 to CommCount5 and LocalCount1 to LocalCount5 are the ten counters the
			  // counting pass increments. Each is written to a cell of its own on the page.
			  Stromlaufplan_Kabel.CommCount1(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.CommCount2(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.CommCount3(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.CommCount4(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.CommCount5(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.LocalCount1(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.LocalCount2(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.LocalCount3(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.LocalCount4(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.LocalCount5(StringTable.Get(1641621701));
			  // The forty Vdi sums start from the same entry as the counters. The summing pass
			  // treats that start as 0 whenever it does not parse.
			  Stromlaufplan_Kabel.Vdi11(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi12(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi13(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi14(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi15(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi16(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi17(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi18(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi19(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi20(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi21(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi22(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi23(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi24(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi25(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi26(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi27(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi28(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi29(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi30(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi31(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi32(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi33(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi34(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi35(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi36(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi37(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi38(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi39(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi40(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi41(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi42(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi43(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi44(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi45(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi46(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi47(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi48(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi49(StringTable.Get(1641621701));
			  Stromlaufplan_Kabel.Vdi50(StringTable.Get(1641621701));
			  // Plant fields are filled only when the child has equipment. For an empty child the
			  // row keeps a null Anlage and AnlageBeschreibung, which the page writer turns into
			  // empty cells. The row is still added and still takes a slot and a running number.
			  if (bmItems.Count > 0)
			  {
				Stromlaufplan_Kabel.Anlage = child_Item.NameItem;
				Stromlaufplan_Kabel.AnlageBeschreibung = child_Item.BeschreibungItem;
				Stromlaufplan_Kabel.SetAnlageGewerk(child_Item.AnlageGewerk);
				// The equipment-level text fields of the row are set empty. The page writer in
				// this method reads none of them.
				Stromlaufplan_Kabel.Betriebsmittel_Vorzeichen = string.Empty;
				Stromlaufplan_Kabel.SetVorzeichenInfo(string.Empty);
				Stromlaufplan_Kabel.Betriebsmittel_Funktionstext = string.Empty;
				Stromlaufplan_Kabel.SetFunktionstextInfo(string.Empty);
				Stromlaufplan_Kabel.Betriebsmittel_Montageort = string.Empty;
				Stromlaufplan_Kabel.SetMontageortInfo(string.Empty);
			  }
			  // Second pass over the same bmItems, now with the Vdi values from the first pass. It
			  // counts equipment by kind and adds the Vdi columns into the child's row.
			  foreach (DeviceItem Stromlaufplan_Kabel_Seite1 in bmItems)
			  {
				// Equipment whose Art equals entry 1641611681 is left out of the ten counters
				// only. Its Vdi values are still added below, because the summing steps sit
				// outside this if.
				if (Stromlaufplan_Kabel_Seite1.Art != StringTable.Get(1641611681))
				{
				    int anzahl;
				    // Kommunikation equal to entry 1641611747 selects the CommCount counters; any
				    // other value, null included, selects the LocalCount counters. Within either
				    // group Art picks one of five counters, and an Art matching none of the five
				    // entries is counted nowhere.
				    if (Stromlaufplan_Kabel_Seite1.Kommunikation == StringTable.Get(1641611747))
				    {
					  if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613072))
					  {
						// Counters are stored as text, so each match parses the counter, adds one
						// and stores it back. For example, CommCount2 holding "4" becomes "5".
						// Text that does not parse counts as 0 and becomes "1".
						int.TryParse(Stromlaufplan_Kabel.CommCount2(), out anzahl);
						Stromlaufplan_Kabel.CommCount2((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613065))
					  {
						int.TryParse(Stromlaufplan_Kabel.CommCount5(), out anzahl);
						Stromlaufplan_Kabel.CommCount5((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613287))
					  {
						int.TryParse(Stromlaufplan_Kabel.CommCount1(), out anzahl);
						Stromlaufplan_Kabel.CommCount1((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613058))
					  {
						int.TryParse(Stromlaufplan_Kabel.CommCount3(), out anzahl);
						Stromlaufplan_Kabel.CommCount3((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613115))
					  {
						int.TryParse(Stromlaufplan_Kabel.CommCount4(), out anzahl);
						Stromlaufplan_Kabel.CommCount4((1 + anzahl).ToString());
					  }
				    }
				    else
				    {
					  // The Local branch maps the five Art entries to the same slot numbers as the
					  // Comm branch: 1641613287 to 1, 1641613072 to 2, 1641613058 to 3, 1641613115
					  // to 4 and 1641613065 to 5. The checks are not in slot order, so a new kind
					  // must go into both branches at the same slot.
					  if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613072))
					  {
						int.TryParse(Stromlaufplan_Kabel.LocalCount2(), out anzahl);
						Stromlaufplan_Kabel.LocalCount2((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613065))
					  {
						int.TryParse(Stromlaufplan_Kabel.LocalCount5(), out anzahl);
						Stromlaufplan_Kabel.LocalCount5((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613287))
					  {
						int.TryParse(Stromlaufplan_Kabel.LocalCount1(), out anzahl);
						Stromlaufplan_Kabel.LocalCount1((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613058))
					  {
						int.TryParse(Stromlaufplan_Kabel.LocalCount3(), out anzahl);
						Stromlaufplan_Kabel.LocalCount3((1 + anzahl).ToString());
					  }
					  else if (Stromlaufplan_Kabel_Seite1.Art == StringTable.Get(1641613115))
					  {
						int.TryParse(Stromlaufplan_Kabel.LocalCount4(), out anzahl);
						Stromlaufplan_Kabel.LocalCount4((1 + anzahl).ToString());
					  }
				    }
				}

				// anzahlSeite takes the equipment's value and anzahlGesamt the row's running
				// value. TryParse leaves 0 for text that is not an integer, so reset or empty
				// values add nothing. For example, a row Vdi11 of "7" plus an equipment Vdi11 of
				// "3" stores "10". In the default unchecked context, a sum past int.MaxValue wraps
				// to a negative number.
				int anzahlSeite;

				int anzahlGesamt;

				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi11(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi11(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi11((anzahlSeite + anzahlGesamt).ToString());
				// Every following column repeats the parse, add and store on its own pair of
				// values. One column's text never affects another.
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi12(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi12(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi12((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi13(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi13(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi13((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi14(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi14(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi14((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi15(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi15(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi15((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi16(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi16(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi16((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi17(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi17(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi17((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi18(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi18(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi18((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi19(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi19(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi19((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi20(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi20(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi20((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi21(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi21(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi21((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi22(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi22(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi22((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi23(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi23(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi23((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi24(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi24(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi24((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi25(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi25(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi25((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi26(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi26(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi26((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi27(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi27(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi27((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi28(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi28(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi28((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi29(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi29(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi29((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi30(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi30(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi30((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi31(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi31(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi31((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi32(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi32(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi32((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi33(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi33(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi33((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi34(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi34(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi34((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi35(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi35(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi35((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi36(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi36(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi36((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi37(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi37(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi37((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi38(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi38(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi38((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi39(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi39(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi39((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi40(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi40(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi40((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi41(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi41(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi41((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi42(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi42(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi42((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi43(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi43(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi43((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi44(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi44(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi44((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi45(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi45(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi45((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi46(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi46(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi46((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi47(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi47(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi47((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi48(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi48(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi48((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi49(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi49(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi49((anzahlSeite + anzahlGesamt).ToString());
				int.TryParse(Stromlaufplan_Kabel_Seite1.Vdi50(), out anzahlSeite);
				int.TryParse(Stromlaufplan_Kabel.Vdi50(), out anzahlGesamt);
				Stromlaufplan_Kabel.Vdi50((anzahlSeite + anzahlGesamt).ToString());
				// Bemerkung is set empty on each pass through the equipment, so it is only set
				// when the child has equipment.
				Stromlaufplan_Kabel.Bemerkung = string.Empty;
			  }
			  // The row is added even for a child without equipment. The row count therefore
			  // always equals the number of children of Item.
			  fList1.Add(Stromlaufplan_Kabel);
		    }
		    // With no children, no page node or file is created, but RefreshItem still runs
		    // afterwards.
		    if (fList1.Count() > 0)
		    {
			  // fList2 is a second list holding the same row objects. The page writer reads it
			  // only by index.
			  List<DeviceItem> fList2 = new List<DeviceItem>();
			  fList2.AddRange(fList1);
			  int fMaxAnzahlSEITE;
			  bool mehrereSeiten;
			  fMaxAnzahlSEITE = 0;
			  mehrereSeiten = false;
			  // More than twelve rows need more than one page. The first page holds twelve data
			  // rows and each later page eleven, because a later page's first slot carries the
			  // totals of the pages before it.
			  if (fList2.Count() > 12)
			  {
				mehrereSeiten = true;
			  }
			  if (mehrereSeiten)
			  {
				// For more than twelve rows the page count is 1 plus the ceiling of (rows − 12) /
				// 11. For example, 30 rows leave 18 over; 18 / 11 is 1 with remainder 7, giving 2
				// extra pages and 3 in all. 23 rows leave exactly 11 over, giving 1 extra page and
				// 2 in all.
				int BerechnungMaxAnzahlSeite = fList2.Count() - (12), fMod;

				fMaxAnzahlSEITE = (BerechnungMaxAnzahlSeite / 11);
				fMod = (BerechnungMaxAnzahlSeite % 11);

				if (fMod > 0)
				{
				    fMaxAnzahlSEITE++;
				}
			  }
			  // Adds the first page to the extra pages, so fMaxAnzahlSEITE is at least 1 whenever
			  // rows exist. Twelve rows give exactly one page.
			  fMaxAnzahlSEITE++;
			  // The pages go under the last child of selectedItem whose FunktionItem equals entry
			  // 1641658981. When no child matches, they are added to this new DocumentTreeItem,
			  // which this method never places in the tree. The files are still written under
			  // selectedItem's folder.
			  DocumentTreeItem SchaltschrankFunktion = new DocumentTreeItem();
			  foreach (DocumentTreeItem child_SchaltschrankFunktion in selectedItem.Items)
			  {
				if (child_SchaltschrankFunktion.FunktionItem == StringTable.Get(1641658981))
				{
				    SchaltschrankFunktion = child_SchaltschrankFunktion;
				}
			  }
			  // fpage is the index of the next unwritten row in fList2. It carries on across pages
			  // and is advanced only by data rows, never by the carried-totals slot or by blank
			  // slots.
			  int fpage = 0;
			  // isFirstPage is false while page 1 is filled and is set true after each page is
			  // written. On every later page, slot 01 therefore shows the carried totals, and the
			  // flag is then cleared for the remaining slots.
			  bool isFirstPage = false;
			  // fBM1_Stromlaufplan accumulates every data row written so far. Its values fill the
			  // carried row at the top of the next page and the total tokens at the bottom of each
			  // page, so both show totals counted from the first row.
			  DeviceItem fBM1_Stromlaufplan = new DeviceItem();
			  // fSEITE runs from 1 up to and including fMaxAnzahlSEITE, creating one tree node and
			  // one file per page.
			  for (int fSEITE = 1; fSEITE < (fMaxAnzahlSEITE + 1); fSEITE++)
			  {
				DocumentTreeItem Stromlaufplan = new DocumentTreeItem();
				// The node name is the page number, so the pages are named 1, 2, 3 in order. The
				// other text fields come from fixed StringTable entries.
				Stromlaufplan.NameItem = fSEITE.ToString();
				Stromlaufplan.BeschreibungItem = StringTable.Get(1641663135);
				Stromlaufplan.HinweisItem = StringTable.Get(1641663135);
				Stromlaufplan.FunktionItem = StringTable.Get(1641657457);
				// The fresh Guid names the page file, so each run creates new files and does not
				// write over pages from an earlier run.
				Stromlaufplan.GuidItem = System.Guid.NewGuid();
				Stromlaufplan.Seite = StringTable.Get(1641621701);
				Stromlaufplan.Zähler = StringTable.Get(1641621701);
				Stromlaufplan.LinkItem = string.Empty;
				Stromlaufplan.ImgItem = StringTable.Get(1641659164);
				// The node is added to the tree before its file exists. If the copy or the write
				// below throws, the node stays in SchaltschrankFunktion.Items without a finished
				// file.
				SchaltschrankFunktion.Items.Add(Stromlaufplan);
				// Copies the template to the page path: project folder, entry 1641615171, the
				// selected item's GuidItem, entry 1641615171 again, the page's GuidItem and entry
				// 1641615200. File.Copy without an overwrite flag throws IOException if the target
				// exists, and DirectoryNotFoundException if the selected item's folder is missing.
				File.Copy(AppEnvironment.Current().GetTemplateFolder() + StringTable.Get(1641663108), AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + Stromlaufplan.GuidItem.ToString() + StringTable.Get(1641615200));
				// The replacer is built from two StringTable entries and a flag. Its first entry,
				// 1641663198, also begins every slot token built in the loop below. template
				// refers to the same object as replacer; it is not a copy.
				FastReplacer replacer = new FastReplacer(StringTable.Get(1641663198), StringTable.Get(1641660596), true);
				FastReplacer template = replacer;
				// The copied template text is read back and appended. All replacements below work
				// on this text in memory until it is written back to the same path.
				template.Append(File.ReadAllText(AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + Stromlaufplan.GuidItem.ToString() + StringTable.Get(1641615200)));
				// isFirstPage is true at the start of every page after the first, so this header
				// block runs on every page. It clears one token, fills another with the parent's
				// NameItem after substitutions, and clears a third. A null NameItem throws here.
				if (isFirstPage || fSEITE == 1)
				{
				    template.Replace(StringTable.Get(1641663190), string.Empty);
				    // The five chained Replace calls each swap one StringTable entry for another
				    // before the text goes into the template. The same chain is applied to each
				    // row's Anlage and AnlageBeschreibung, so all three must change together.
				    template.Replace(StringTable.Get(1641663169), Item.NameItem.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
				    template.Replace(StringTable.Get(1641663031), string.Empty);
				}
				// Twelve slots per page, z from 1 to 12. Every slot has all its tokens replaced,
				// with carried totals, a data row or empty text.
				for (int z = 1; z < (13); z++)
				{
				    // Single-character numbers get entry 1641621701 prepended, so slots 1 to 9 get
				    // a two-character part while 10 to 12 are used as they are. A cell's token is
				    // entry 1641663198, this part and the cell's suffix entry.
				    string sZ = z.ToString();
				    if (sZ.Length < (2))
				    {
					  sZ = StringTable.Get(1641621701) + sZ;
				    }
				    // Slots after the last row take the else branch and are blanked. On the last
				    // page, every unused slot ends up there.
				    if (fpage < fList2.Count())
				    {
					  // Only slot 01 of a page after the first reaches this branch, because the
					  // flag is cleared at its end. The carried row does not advance fpage and
					  // does not change fBM1_Stromlaufplan.
					  if (isFirstPage)
					  {
						// The carried row leaves the number cell and three other text cells empty
						// and puts entry 1641663062 into the plant cell. The count and Vdi cells
						// get the totals so far.
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663010), string.Empty);
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663068), StringTable.Get(1641663062));
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663045), string.Empty);
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663103), string.Empty);
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663081), string.Empty);
						// A total equal to entry 1641621701 is written as an empty cell; any other
						// text is written as it is. The same rule applies to every count and Vdi
						// cell on the page.
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663075), fBM1_Stromlaufplan.CommCount1() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount1());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663389), fBM1_Stromlaufplan.CommCount2() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount2());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663383), fBM1_Stromlaufplan.CommCount3() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount3());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663361), fBM1_Stromlaufplan.CommCount4() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount4());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663419), fBM1_Stromlaufplan.CommCount5() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount5());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663413), fBM1_Stromlaufplan.LocalCount1() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount1());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663407), fBM1_Stromlaufplan.LocalCount2() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount2());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663449), fBM1_Stromlaufplan.LocalCount3() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount3());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663443), fBM1_Stromlaufplan.LocalCount4() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount4());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663437), fBM1_Stromlaufplan.LocalCount5() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount5());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663431), fBM1_Stromlaufplan.Vdi11() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi11());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663473), fBM1_Stromlaufplan.Vdi12() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi12());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663467), fBM1_Stromlaufplan.Vdi13() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi13());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663461), fBM1_Stromlaufplan.Vdi14() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi14());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663263), fBM1_Stromlaufplan.Vdi15() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi15());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663241), fBM1_Stromlaufplan.Vdi16() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi16());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663235), fBM1_Stromlaufplan.Vdi17() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi17());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663293), fBM1_Stromlaufplan.Vdi18() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi18());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663287), fBM1_Stromlaufplan.Vdi19() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi19());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663265), fBM1_Stromlaufplan.Vdi20() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi20());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663323), fBM1_Stromlaufplan.Vdi21() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi21());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663317), fBM1_Stromlaufplan.Vdi22() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi22());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663311), fBM1_Stromlaufplan.Vdi23() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi23());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663353), fBM1_Stromlaufplan.Vdi24() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi24());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663347), fBM1_Stromlaufplan.Vdi25() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi25());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663341), fBM1_Stromlaufplan.Vdi26() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi26());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663335), fBM1_Stromlaufplan.Vdi27() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi27());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662609), fBM1_Stromlaufplan.Vdi28() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi28());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662603), fBM1_Stromlaufplan.Vdi29() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi29());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662597), fBM1_Stromlaufplan.Vdi30() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi30());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662655), fBM1_Stromlaufplan.Vdi31() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi31());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662633), fBM1_Stromlaufplan.Vdi32() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi32());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662627), fBM1_Stromlaufplan.Vdi33() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi33());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662685), fBM1_Stromlaufplan.Vdi34() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi34());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662679), fBM1_Stromlaufplan.Vdi35() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi35());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662657), fBM1_Stromlaufplan.Vdi36() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi36());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662715), fBM1_Stromlaufplan.Vdi37() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi37());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662709), fBM1_Stromlaufplan.Vdi38() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi38());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662703), fBM1_Stromlaufplan.Vdi39() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi39());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662489), fBM1_Stromlaufplan.Vdi40() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi40());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662483), fBM1_Stromlaufplan.Vdi41() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi41());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662477), fBM1_Stromlaufplan.Vdi42() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi42());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662471), fBM1_Stromlaufplan.Vdi43() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi43());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662513), fBM1_Stromlaufplan.Vdi44() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi44());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662507), fBM1_Stromlaufplan.Vdi45() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi45());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662501), fBM1_Stromlaufplan.Vdi46() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi46());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662559), fBM1_Stromlaufplan.Vdi47() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi47());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662537), fBM1_Stromlaufplan.Vdi48() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi48());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662531), fBM1_Stromlaufplan.Vdi49() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi49());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662589), fBM1_Stromlaufplan.Vdi50() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi50());
						// Clearing the flag here keeps slots 02 to 12 of this page on data rows.
						isFirstPage = false;
					  }
					  else
					  {
						// The running number is fpage + 1, so numbering continues across pages.
						// With twelve rows on page 1, the first data row of page 2, in its slot
						// 02, is number 13.
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663010), (fpage + 1).ToString());
						// A row for a child without equipment has a null Anlage. It is written as
						// an empty cell instead of going through the Replace chain, which would
						// throw on null.
						if (fList2[fpage].Anlage != null)
						{
						    template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663068), fList2[fpage].Anlage.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
						}
						else
						{
						    template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663068), string.Empty);
						}
						// AnlageBeschreibung follows the same null rule and the same substitution
						// chain as Anlage.
						if (fList2[fpage].AnlageBeschreibung != null)
						{
						    template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663045), fList2[fpage].AnlageBeschreibung.Replace(StringTable.Get(1641649807), StringTable.Get(1641663228)).Replace(StringTable.Get(1641649844), StringTable.Get(1641663208)).Replace(StringTable.Get(1641649881), StringTable.Get(1641663001)).Replace(StringTable.Get(1641649868), StringTable.Get(1641662984)).Replace(StringTable.Get(1641649919), StringTable.Get(1641662983)));
						}
						else
						{
						    template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663045), string.Empty);
						}
						// These two cells are always empty in data rows, as they are in the
						// carried row.
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663103), string.Empty);
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663081), string.Empty);
						// Row values are written before they are added to the totals. The bottom
						// totals of a page therefore include that page's rows, and the next page's
						// carried row, filled from the same object, shows the same numbers.
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663075), fList2[fpage].CommCount1() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].CommCount1());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663389), fList2[fpage].CommCount2() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].CommCount2());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663383), fList2[fpage].CommCount3() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].CommCount3());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663361), fList2[fpage].CommCount4() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].CommCount4());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663419), fList2[fpage].CommCount5() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].CommCount5());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663413), fList2[fpage].LocalCount1() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].LocalCount1());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663407), fList2[fpage].LocalCount2() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].LocalCount2());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663449), fList2[fpage].LocalCount3() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].LocalCount3());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663443), fList2[fpage].LocalCount4() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].LocalCount4());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663437), fList2[fpage].LocalCount5() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].LocalCount5());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663431), fList2[fpage].Vdi11() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi11());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663473), fList2[fpage].Vdi12() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi12());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663467), fList2[fpage].Vdi13() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi13());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663461), fList2[fpage].Vdi14() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi14());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663263), fList2[fpage].Vdi15() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi15());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663241), fList2[fpage].Vdi16() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi16());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663235), fList2[fpage].Vdi17() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi17());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663293), fList2[fpage].Vdi18() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi18());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663287), fList2[fpage].Vdi19() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi19());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663265), fList2[fpage].Vdi20() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi20());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663323), fList2[fpage].Vdi21() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi21());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663317), fList2[fpage].Vdi22() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi22());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663311), fList2[fpage].Vdi23() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi23());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663353), fList2[fpage].Vdi24() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi24());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663347), fList2[fpage].Vdi25() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi25());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663341), fList2[fpage].Vdi26() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi26());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663335), fList2[fpage].Vdi27() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi27());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662609), fList2[fpage].Vdi28() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi28());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662603), fList2[fpage].Vdi29() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi29());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662597), fList2[fpage].Vdi30() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi30());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662655), fList2[fpage].Vdi31() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi31());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662633), fList2[fpage].Vdi32() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi32());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662627), fList2[fpage].Vdi33() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi33());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662685), fList2[fpage].Vdi34() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi34());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662679), fList2[fpage].Vdi35() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi35());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662657), fList2[fpage].Vdi36() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi36());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662715), fList2[fpage].Vdi37() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi37());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662709), fList2[fpage].Vdi38() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi38());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662703), fList2[fpage].Vdi39() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi39());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662489), fList2[fpage].Vdi40() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi40());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662483), fList2[fpage].Vdi41() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi41());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662477), fList2[fpage].Vdi42() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi42());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662471), fList2[fpage].Vdi43() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi43());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662513), fList2[fpage].Vdi44() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi44());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662507), fList2[fpage].Vdi45() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi45());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662501), fList2[fpage].Vdi46() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi46());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662559), fList2[fpage].Vdi47() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi47());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662537), fList2[fpage].Vdi48() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi48());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662531), fList2[fpage].Vdi49() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi49());
						template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662589), fList2[fpage].Vdi50() == StringTable.Get(1641621701) ? string.Empty : fList2[fpage].Vdi50());

						// Adds each of the row's fifty counter and Vdi values to the running
						// totals; Total1 takes the row's value and Number1 the running total. Text
						// that does not parse counts as 0. For example, a running Vdi20 of "12"
						// plus a row value of "5" stores "17".
						int.TryParse(fList2[fpage].CommCount1(), out int Total1);
						int.TryParse(fBM1_Stromlaufplan.CommCount1(), out int Number1);
						fBM1_Stromlaufplan.CommCount1((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].CommCount2(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.CommCount2(), out Number1);
						fBM1_Stromlaufplan.CommCount2((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].CommCount3(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.CommCount3(), out Number1);
						fBM1_Stromlaufplan.CommCount3((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].CommCount4(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.CommCount4(), out Number1);
						fBM1_Stromlaufplan.CommCount4((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].CommCount5(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.CommCount5(), out Number1);
						fBM1_Stromlaufplan.CommCount5((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].LocalCount1(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.LocalCount1(), out Number1);
						fBM1_Stromlaufplan.LocalCount1((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].LocalCount2(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.LocalCount2(), out Number1);
						fBM1_Stromlaufplan.LocalCount2((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].LocalCount3(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.LocalCount3(), out Number1);
						fBM1_Stromlaufplan.LocalCount3((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].LocalCount4(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.LocalCount4(), out Number1);
						fBM1_Stromlaufplan.LocalCount4((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].LocalCount5(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.LocalCount5(), out Number1);
						fBM1_Stromlaufplan.LocalCount5((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi11(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi11(), out Number1);
						fBM1_Stromlaufplan.Vdi11((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi12(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi12(), out Number1);
						fBM1_Stromlaufplan.Vdi12((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi13(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi13(), out Number1);
						fBM1_Stromlaufplan.Vdi13((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi14(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi14(), out Number1);
						fBM1_Stromlaufplan.Vdi14((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi15(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi15(), out Number1);
						fBM1_Stromlaufplan.Vdi15((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi16(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi16(), out Number1);
						fBM1_Stromlaufplan.Vdi16((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi17(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi17(), out Number1);
						fBM1_Stromlaufplan.Vdi17((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi18(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi18(), out Number1);
						fBM1_Stromlaufplan.Vdi18((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi19(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi19(), out Number1);
						fBM1_Stromlaufplan.Vdi19((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi20(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi20(), out Number1);
						fBM1_Stromlaufplan.Vdi20((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi21(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi21(), out Number1);
						fBM1_Stromlaufplan.Vdi21((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi22(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi22(), out Number1);
						fBM1_Stromlaufplan.Vdi22((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi23(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi23(), out Number1);
						fBM1_Stromlaufplan.Vdi23((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi24(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi24(), out Number1);
						fBM1_Stromlaufplan.Vdi24((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi25(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi25(), out Number1);
						fBM1_Stromlaufplan.Vdi25((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi26(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi26(), out Number1);
						fBM1_Stromlaufplan.Vdi26((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi27(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi27(), out Number1);
						fBM1_Stromlaufplan.Vdi27((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi28(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi28(), out Number1);
						fBM1_Stromlaufplan.Vdi28((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi29(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi29(), out Number1);
						fBM1_Stromlaufplan.Vdi29((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi30(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi30(), out Number1);
						fBM1_Stromlaufplan.Vdi30((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi31(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi31(), out Number1);
						fBM1_Stromlaufplan.Vdi31((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi32(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi32(), out Number1);
						fBM1_Stromlaufplan.Vdi32((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi33(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi33(), out Number1);
						fBM1_Stromlaufplan.Vdi33((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi34(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi34(), out Number1);
						fBM1_Stromlaufplan.Vdi34((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi35(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi35(), out Number1);
						fBM1_Stromlaufplan.Vdi35((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi36(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi36(), out Number1);
						fBM1_Stromlaufplan.Vdi36((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi37(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi37(), out Number1);
						fBM1_Stromlaufplan.Vdi37((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi38(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi38(), out Number1);
						fBM1_Stromlaufplan.Vdi38((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi39(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi39(), out Number1);
						fBM1_Stromlaufplan.Vdi39((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi40(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi40(), out Number1);
						fBM1_Stromlaufplan.Vdi40((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi41(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi41(), out Number1);
						fBM1_Stromlaufplan.Vdi41((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi42(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi42(), out Number1);
						fBM1_Stromlaufplan.Vdi42((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi43(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi43(), out Number1);
						fBM1_Stromlaufplan.Vdi43((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi44(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi44(), out Number1);
						fBM1_Stromlaufplan.Vdi44((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi45(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi45(), out Number1);
						fBM1_Stromlaufplan.Vdi45((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi46(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi46(), out Number1);
						fBM1_Stromlaufplan.Vdi46((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi47(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi47(), out Number1);
						fBM1_Stromlaufplan.Vdi47((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi48(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi48(), out Number1);
						fBM1_Stromlaufplan.Vdi48((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi49(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi49(), out Number1);
						fBM1_Stromlaufplan.Vdi49((Total1 + Number1).ToString());
						int.TryParse(fList2[fpage].Vdi50(), out Total1);
						int.TryParse(fBM1_Stromlaufplan.Vdi50(), out Number1);
						fBM1_Stromlaufplan.Vdi50((Total1 + Number1).ToString());

						// Advancing only here ties fpage to data rows. Moving this step would
						// shift every later running number and row.
						fpage += 1;
					  }
				    }
				    else
				    {
					  // Blank slots get every token replaced with empty text, so no raw token is
					  // left on a page with fewer rows than slots.
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663010), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663068), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663045), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663103), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663081), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663075), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663389), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663383), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663361), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663419), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663413), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663407), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663449), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663443), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663437), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663431), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663473), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663467), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663461), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663263), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663241), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663235), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663293), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663287), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663265), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663323), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663317), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663311), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663353), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663347), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663341), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641663335), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662609), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662603), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662597), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662655), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662633), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662627), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662685), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662679), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662657), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662715), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662709), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662703), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662489), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662483), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662477), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662471), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662513), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662507), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662501), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662559), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662537), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662531), string.Empty);
					  template.Replace(StringTable.Get(1641663198) + sZ + StringTable.Get(1641662589), string.Empty);
				    }
				}
				// The page total tokens are fixed entries rather than slot tokens, and they take
				// fBM1_Stromlaufplan after this page's rows. On page 2 of a 30-row run they hold
				// the sums of rows 1 to 23.
				template.Replace(StringTable.Get(1641662583), fBM1_Stromlaufplan.CommCount1() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount1());
				template.Replace(StringTable.Get(1641662563), fBM1_Stromlaufplan.CommCount2() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount2());
				template.Replace(StringTable.Get(1641662879), fBM1_Stromlaufplan.CommCount3() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount3());
				template.Replace(StringTable.Get(1641662859), fBM1_Stromlaufplan.CommCount4() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount4());
				template.Replace(StringTable.Get(1641662855), fBM1_Stromlaufplan.CommCount5() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.CommCount5());
				template.Replace(StringTable.Get(1641662899), fBM1_Stromlaufplan.LocalCount1() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount1());
				template.Replace(StringTable.Get(1641662895), fBM1_Stromlaufplan.LocalCount2() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount2());
				template.Replace(StringTable.Get(1641662939), fBM1_Stromlaufplan.LocalCount3() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount3());
				template.Replace(StringTable.Get(1641662935), fBM1_Stromlaufplan.LocalCount4() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount4());
				template.Replace(StringTable.Get(1641662915), fBM1_Stromlaufplan.LocalCount5() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.LocalCount5());
				template.Replace(StringTable.Get(1641662975), fBM1_Stromlaufplan.Vdi11() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi11());
				template.Replace(StringTable.Get(1641662955), fBM1_Stromlaufplan.Vdi12() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi12());
				template.Replace(StringTable.Get(1641662951), fBM1_Stromlaufplan.Vdi13() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi13());
				template.Replace(StringTable.Get(1641662739), fBM1_Stromlaufplan.Vdi14() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi14());
				template.Replace(StringTable.Get(1641662735), fBM1_Stromlaufplan.Vdi15() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi15());
				template.Replace(StringTable.Get(1641662779), fBM1_Stromlaufplan.Vdi16() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi16());
				template.Replace(StringTable.Get(1641662775), fBM1_Stromlaufplan.Vdi17() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi17());
				template.Replace(StringTable.Get(1641662755), fBM1_Stromlaufplan.Vdi18() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi18());
				template.Replace(StringTable.Get(1641662815), fBM1_Stromlaufplan.Vdi19() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi19());
				template.Replace(StringTable.Get(1641662795), fBM1_Stromlaufplan.Vdi20() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi20());
				template.Replace(StringTable.Get(1641662791), fBM1_Stromlaufplan.Vdi21() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi21());
				template.Replace(StringTable.Get(1641662835), fBM1_Stromlaufplan.Vdi22() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi22());
				template.Replace(StringTable.Get(1641662831), fBM1_Stromlaufplan.Vdi23() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi23());
				template.Replace(StringTable.Get(1641664155), fBM1_Stromlaufplan.Vdi24() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi24());
				template.Replace(StringTable.Get(1641664151), fBM1_Stromlaufplan.Vdi25() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi25());
				template.Replace(StringTable.Get(1641664131), fBM1_Stromlaufplan.Vdi26() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi26());
				template.Replace(StringTable.Get(1641664191), fBM1_Stromlaufplan.Vdi27() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi27());
				template.Replace(StringTable.Get(1641664171), fBM1_Stromlaufplan.Vdi28() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi28());
				template.Replace(StringTable.Get(1641664167), fBM1_Stromlaufplan.Vdi29() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi29());
				template.Replace(StringTable.Get(1641664211), fBM1_Stromlaufplan.Vdi30() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi30());
				template.Replace(StringTable.Get(1641664207), fBM1_Stromlaufplan.Vdi31() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi31());
				template.Replace(StringTable.Get(1641664251), fBM1_Stromlaufplan.Vdi32() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi32());
				template.Replace(StringTable.Get(1641664247), fBM1_Stromlaufplan.Vdi33() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi33());
				template.Replace(StringTable.Get(1641664227), fBM1_Stromlaufplan.Vdi34() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi34());
				template.Replace(StringTable.Get(1641664031), fBM1_Stromlaufplan.Vdi35() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi35());
				template.Replace(StringTable.Get(1641664011), fBM1_Stromlaufplan.Vdi36() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi36());
				template.Replace(StringTable.Get(1641664007), fBM1_Stromlaufplan.Vdi37() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi37());
				template.Replace(StringTable.Get(1641664051), fBM1_Stromlaufplan.Vdi38() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi38());
				template.Replace(StringTable.Get(1641664047), fBM1_Stromlaufplan.Vdi39() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi39());
				template.Replace(StringTable.Get(1641664091), fBM1_Stromlaufplan.Vdi40() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi40());
				template.Replace(StringTable.Get(1641664087), fBM1_Stromlaufplan.Vdi41() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi41());
				template.Replace(StringTable.Get(1641664067), fBM1_Stromlaufplan.Vdi42() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi42());
				template.Replace(StringTable.Get(1641664127), fBM1_Stromlaufplan.Vdi43() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi43());
				template.Replace(StringTable.Get(1641664107), fBM1_Stromlaufplan.Vdi44() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi44());
				template.Replace(StringTable.Get(1641664103), fBM1_Stromlaufplan.Vdi45() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi45());
				template.Replace(StringTable.Get(1641664403), fBM1_Stromlaufplan.Vdi46() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi46());
				template.Replace(StringTable.Get(1641664399), fBM1_Stromlaufplan.Vdi47() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi47());
				template.Replace(StringTable.Get(1641664443), fBM1_Stromlaufplan.Vdi48() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi48());
				template.Replace(StringTable.Get(1641664439), fBM1_Stromlaufplan.Vdi49() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi49());
				template.Replace(StringTable.Get(1641664419), fBM1_Stromlaufplan.Vdi50() == StringTable.Get(1641621701) ? string.Empty : fBM1_Stromlaufplan.Vdi50());
				// The filled text is written back over the copied template at the same page path.
				File.WriteAllText(AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + selectedItem.GuidItem.ToString() + StringTable.Get(1641615171) + Stromlaufplan.GuidItem.ToString() + StringTable.Get(1641615200), template.ToString());
				// Marks the next page so that its slot 01 becomes the carried-totals row.
				isFirstPage = true;
			  }
		    }
		    // Reached only when no exception was thrown, so a failed run leaves the tree view
		    // unrefreshed.
		    RefreshItem(selectedItem);
		}
		catch (Exception ex)
		{
		    // The stack trace becomes the message text and the exception message the caption. The
		    // exception is not rethrown, so callers such as the click handler never see it.
		    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
		}
		// A full collection is forced after every run, whether it succeeded or failed.
		GC.Collect();
		System.Windows.Input.Mouse.OverrideCursor = null;
	  }

	  /// <summary>
	  /// Loads the equipment and the data points stored for the node into equipmentItems and
	  /// dataPoints2, so the documents built after this call read the node's current page data.
	  /// </summary>
	  public void GenerateDocuments(DocumentTreeItem node)
	  {
		// Builds the same path shape as the per-child load above, from this node's GuidItem.
		// LoadItems runs before LoadDatapoints on that same path. This overload has no try block,
		// so any exception reaches its caller, and it does not change the cursor.
		string databasePath = AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + node.GuidItem.ToString() + StringTable.Get(1641615227);
		LoadItems(databasePath);
		LoadDatapoints(databasePath);
	  }

	  #endregion
    }
}
