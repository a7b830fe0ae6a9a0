/*
 * Fills the shared DataRepository catalog from up to two XML files in the application base
 * directory. LoadCatalog first installs a new CatalogContext and gives each list setter it calls
 * an empty list. When the primary file exists, it walks three-level element paths and appends one
 * attribute value per matching element to the list for that section. When the secondary file
 * exists, it fills the version names and the VdiRecord list from a single element sequence. Any
 * exception ends loading and is shown in a message box, and whatever was loaded up to that point
 * stays in the repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace App.Export
{
	public sealed partial class CatalogPage : Page, IComponentConnector
	{
		/// <summary>
		/// Rebuilds the catalog from scratch on every call. A new context is installed before
		/// anything is read, so no entries from an earlier load are carried over. Code that kept a
		/// list from an earlier Get call still holds that old list object, not the one filled here.
		/// </summary>
		public void LoadCatalog()
		{
			// Runs first so that the list setters below, and every later Instance() call in this
			// method, work on the fresh context rather than on the one left by an earlier load.
			DataRepository.SetInstance(new CatalogContext());
			// Each category starts as an empty list before any file is read. A missing file, a
			// missing section or an early return therefore leaves a category empty rather than
			// unset, and the Add calls further down always have a list to append to.
			DataRepository.Instance().SetAllgemein(new List<string>());
			DataRepository.Instance().SetRhFiles(new List<string>());
			DataRepository.Instance().SetRhHealth(new List<string>());
			DataRepository.Instance().SetRhPsole(new List<string>());
			DataRepository.Instance().SetRhLrStatus(new List<string>());
			DataRepository.Instance().SetVdiNis(new List<string>());
			DataRepository.Instance().SetVdi11(new List<string>());
			DataRepository.Instance().SetVdi12(new List<string>());
			DataRepository.Instance().SetVdi13(new List<string>());
			DataRepository.Instance().SetVdi14(new List<string>());
			DataRepository.Instance().SetVersions(new List<string>());
			DataRepository.Instance().SetVdi16(new List<string>());
			DataRepository.Instance().SetVdi17(new List<string>());
			DataRepository.Instance().SetVdi18(new List<string>());
			DataRepository.Instance().SetVdi19(new List<string>());
			DataRepository.Instance().SetVdi20(new List<string>());
			DataRepository.Instance().SetVdi21(new List<string>());
			DataRepository.Instance().SetVdi22(new List<string>());
			DataRepository.Instance().SetVdi23(new List<string>());
			DataRepository.Instance().SetVdi24(new List<string>());
			DataRepository.Instance().SetVdi25(new List<string>());
			DataRepository.Instance().SetFiles(new List<string>());
			DataRepository.Instance().SetVdi26(new List<string>());
			DataRepository.Instance().SetHealth(new List<string>());
			DataRepository.Instance().SetPsole(new List<string>());
			DataRepository.Instance().SetLrStatus(new List<string>());
			DataRepository.Instance().SetNis(new List<string>());
			DataRepository.Instance().SetOffen(new List<string>());
			DataRepository.Instance().SetBdDisk(new List<string>());
			DataRepository.Instance().SetKlassic9(new List<string>());
			DataRepository.Instance().SetRLog(new List<string>());
			DataRepository.Instance().SetRLogX(new List<string>());
			DataRepository.Instance().SetLastZuweisung(new List<string>());
			DataRepository.Instance().SetUnknown(new List<string>());
			DataRepository.Instance().SetRpex(new List<string>());
			DataRepository.Instance().SetKasse(new List<string>());
			DataRepository.Instance().SetMisc(new List<string>());
			DataRepository.Instance().SetRdsAudit(new List<string>());
			DataRepository.Instance().SetSoftware(new List<string>());
			// arn is called here with a list, and later without arguments in the software section,
			// where its result receives Add calls like the other getters.
			DataRepository.Instance().arn(new List<string>());
			// The two record lists are reset the same way. Produktgruppen is filled from the
			// primary file and Funktionsliste from the secondary one.
			DataRepository.Instance().SetProduktgruppen(new List<FeatureRecord>());
			DataRepository.Instance().SetFunktionsliste(new List<VdiRecord>());
			// One try block covers both files, so an exception while reading the primary document
			// also skips the secondary one.
			try
			{
				// The path is the base directory and a StringTable.sj value joined by plain string
				// concatenation, so any separator must already be part of one of the two. When
				// this file is absent, the whole primary block is skipped and control goes
				// straight to the secondary file check.
				if (File.Exists(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641627446)))
				{
					XElement xElement = this.LoadPrimaryDocument();
					if (xElement == null)
					{
						// Returning here ends the whole method, so a null primary document also
						// keeps the secondary file from being read, even when that file exists.
						return;
					}
					// Each loop follows root, section, group and entry. Elements on a sequence
					// yields the children of all its members, so every section or group element
					// with a matching name is searched, and an absent one simply yields nothing.
					// Each entry must carry the attribute read below: Attribute returns null for a
					// missing one, .Value then throws, and control lands in the catch with the
					// lists filled so far kept.
					foreach (XElement element in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624551)).Elements(StringTable.sj(1641627482)))
					{
						// Values are appended in document order, and duplicates are kept as
						// separate entries; nothing here checks for repeats or empty strings.
						DataRepository.Instance().GetFiles().Add(element.Attribute(StringTable.sj(1641627477)).Value);
					}
					// The loops under this first section differ only in group name and target
					// list. Their order does not affect which list a value goes to, but an
					// exception in one loop skips all the loops after it.
					foreach (XElement element2 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624327)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetHealth().Add(element2.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element3 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624360)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetPsole().Add(element3.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element4 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624413)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetLrStatus().Add(element4.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element5 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624148)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetNis().Add(element5.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element6 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624142)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetOffen().Add(element6.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element7 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641627458)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetBdDisk().Add(element7.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element8 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641627516)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetKlassic9().Add(element8.Attribute(StringTable.sj(1641627477)).Value);
					}
					// This group key appears again under two later sections, where it fills Vdi24
					// and Vdi13. The list an entry lands in depends on the section as well as on
					// the group name.
					foreach (XElement element9 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641613668)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRLog().Add(element9.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element10 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641613684)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRLogX().Add(element10.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element11 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641623714)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetUnknown().Add(element11.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element12 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641627510)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRpex().Add(element12.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element13 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641627494)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetKasse().Add(element13.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element14 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641626763)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRdsAudit().Add(element14.Attribute(StringTable.sj(1641627477)).Value);
					}
					// The same group key is read again under a later section, where its entries go
					// to Vdi23 instead of LastZuweisung.
					foreach (XElement element15 in xElement.Elements(StringTable.sj(1641627198)).Elements(StringTable.sj(1641624460)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetLastZuweisung().Add(element15.Attribute(StringTable.sj(1641627477)).Value);
					}
					// Product groups come from a different top-level section. Each entry needs
					// sixteen attributes: Produktgruppe and FX1 through FX15. The object
					// initializer reads all of them before Add runs, so a single missing attribute
					// throws and no half-built FeatureRecord reaches the list.
					foreach (XElement element16 in xElement.Elements(StringTable.sj(1641626809)).Elements(StringTable.sj(1641626793)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetProduktgruppen().Add(new FeatureRecord
						{
							Produktgruppe = element16.Attribute(StringTable.sj(1641624551)).Value,
							FX1 = element16.Attribute(StringTable.sj(1641623954)).Value,
							FX2 = element16.Attribute(StringTable.sj(1641623948)).Value,
							FX3 = element16.Attribute(StringTable.sj(1641623942)).Value,
							FX4 = element16.Attribute(StringTable.sj(1641623984)).Value,
							FX5 = element16.Attribute(StringTable.sj(1641623978)).Value,
							FX6 = element16.Attribute(StringTable.sj(1641623972)).Value,
							FX7 = element16.Attribute(StringTable.sj(1641624030)).Value,
							FX8 = element16.Attribute(StringTable.sj(1641624008)).Value,
							FX9 = element16.Attribute(StringTable.sj(1641624002)).Value,
							FX10 = element16.Attribute(StringTable.sj(1641624060)).Value,
							FX11 = element16.Attribute(StringTable.sj(1641624055)).Value,
							FX12 = element16.Attribute(StringTable.sj(1641624034)).Value,
							FX13 = element16.Attribute(StringTable.sj(1641623837)).Value,
							FX14 = element16.Attribute(StringTable.sj(1641623816)).Value,
							FX15 = element16.Attribute(StringTable.sj(1641623811)).Value
						});
					}
					// A further top-level section starts here. Its first group key is read again
					// under the next section, filling Vdi18, and under the one after that, filling
					// VdiNis.
					foreach (XElement element17 in xElement.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641613641)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetKostenstellen().Add(element17.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element18 in xElement.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641611374)).Elements(StringTable.sj(1641627482)))
					{
						// The remaining groups of this section fill the four Rh lists that were
						// reset to empty at the top of the method.
						DataRepository.Instance().GetRhFiles().Add(element18.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element19 in xElement.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641611666)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRhHealth().Add(element19.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element20 in xElement.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641611388)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRhPsole().Add(element20.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element21 in xElement.Elements(StringTable.sj(1641614848)).Elements(StringTable.sj(1641611339)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetRhLrStatus().Add(element21.Attribute(StringTable.sj(1641627477)).Value);
					}
					// Entries under this section go to Vdi18 through Vdi25, one list per group key
					// in loop order. Several of these group keys are also used under the first
					// section, for Kostenstellen, LastZuweisung, RLog and RLogX.
					foreach (XElement element22 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641613641)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi18().Add(element22.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element23 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641613623)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi19().Add(element23.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element24 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641626786)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi20().Add(element24.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element25 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641613690)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi21().Add(element25.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element26 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641624474)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi22().Add(element26.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element27 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641624460)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi23().Add(element27.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element28 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641613668)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi24().Add(element28.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element29 in xElement.Elements(StringTable.sj(1641627138)).Elements(StringTable.sj(1641613684)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi25().Add(element29.Attribute(StringTable.sj(1641627477)).Value);
					}
					// This section fills VdiNis, Vdi11 to Vdi14, Vdi16 and Vdi17. Vdi15 has no
					// setter or loop in this method.
					foreach (XElement element30 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641613641)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdiNis().Add(element30.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element31 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641613623)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi11().Add(element31.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element32 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641613606)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi12().Add(element32.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element33 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641613668)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi13().Add(element33.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element34 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641613684)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi14().Add(element34.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element35 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641626820)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi16().Add(element35.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element36 in xElement.Elements(StringTable.sj(1641626835)).Elements(StringTable.sj(1641614996)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetVdi17().Add(element36.Attribute(StringTable.sj(1641627477)).Value);
					}
					// The last primary section fills the list returned by arn and the Software
					// list. After this, control falls through to the secondary file check.
					foreach (XElement element37 in xElement.Elements(StringTable.sj(1641626869)).Elements(StringTable.sj(1641626850)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().arn().Add(element37.Attribute(StringTable.sj(1641627477)).Value);
					}
					foreach (XElement element38 in xElement.Elements(StringTable.sj(1641626869)).Elements(StringTable.sj(1641613623)).Elements(StringTable.sj(1641627482)))
					{
						DataRepository.Instance().GetSoftware().Add(element38.Attribute(StringTable.sj(1641627477)).Value);
					}
				}
				// Checked independently of the primary file, so the secondary data still loads
				// when the primary file does not exist. The path is built by the same plain
				// concatenation as above.
				if (File.Exists(AppEnvironment.GetCurrent().GetBaseDirectory() + StringTable.sj(1641626641)))
				{
					XElement xElement2 = this.LoadSecondaryDocument();
					if (xElement2 == null)
					{
						// As with the primary document, a null result ends the method here, and
						// the Versions and Funktionsliste lists stay empty.
						return;
					}
					// This loop and the next one walk the same element sequence in the same order.
					// Entry i of aqk is therefore the name of record i in GetFunktionsliste; for example, the
					// third name belongs to the third record. Both loops must keep the same source
					// path for the indexes to stay aligned.
					foreach (XElement element39 in xElement2.Elements(StringTable.sj(1641626683)).Elements(StringTable.sj(1641611681)).Elements(StringTable.sj(1641627482)))
					{
						// One name is added per entry, with duplicates kept, taken from the same
						// attribute that the next loop stores as Bezeichnung.
						DataRepository.Instance().GetVersions().Add(element39.Attribute(StringTable.sj(1641624565)).Value);
					}
					// Each target record reads its name and remark plus forty value attributes,
					// VDI11 through VDI50, which makes 42 attributes per element. If one is
					// missing, the load stops there. By then aqk may already hold more names than
					// GetFunktionsliste holds records, because the name loop has finished first.
					foreach (XElement element40 in xElement2.Elements(StringTable.sj(1641626683)).Elements(StringTable.sj(1641611681)).Elements(StringTable.sj(1641627482)))
					{
						// The initializer evaluates every attribute before Add is called. An entry
						// missing any attribute therefore throws without adding a partial record,
						// and the records already added stay in the list.
						DataRepository.Instance().GetFunktionsliste().Add(new VdiRecord
						{
							Bezeichnung = element40.Attribute(StringTable.sj(1641624565)).Value,
							Bemerkung = element40.Attribute(StringTable.sj(1641613668)).Value,
							VDI11 = element40.Attribute(StringTable.sj(1641626660)).Value,
							VDI12 = element40.Attribute(StringTable.sj(1641626704)).Value,
							VDI13 = element40.Attribute(StringTable.sj(1641626700)).Value,
							VDI14 = element40.Attribute(StringTable.sj(1641626744)).Value,
							VDI15 = element40.Attribute(StringTable.sj(1641626740)).Value,
							VDI16 = element40.Attribute(StringTable.sj(1641626720)).Value,
							VDI17 = element40.Attribute(StringTable.sj(1641627036)).Value,
							VDI18 = element40.Attribute(StringTable.sj(1641627016)).Value,
							VDI19 = element40.Attribute(StringTable.sj(1641627012)).Value,
							VDI20 = element40.Attribute(StringTable.sj(1641627056)).Value,
							VDI21 = element40.Attribute(StringTable.sj(1641627052)).Value,
							VDI22 = element40.Attribute(StringTable.sj(1641627096)).Value,
							VDI23 = element40.Attribute(StringTable.sj(1641627092)).Value,
							VDI24 = element40.Attribute(StringTable.sj(1641627072)).Value,
							VDI25 = element40.Attribute(StringTable.sj(1641627132)).Value,
							VDI26 = element40.Attribute(StringTable.sj(1641627112)).Value,
							VDI27 = element40.Attribute(StringTable.sj(1641627108)).Value,
							VDI28 = element40.Attribute(StringTable.sj(1641626896)).Value,
							VDI29 = element40.Attribute(StringTable.sj(1641626892)).Value,
							VDI30 = element40.Attribute(StringTable.sj(1641626936)).Value,
							VDI31 = element40.Attribute(StringTable.sj(1641626932)).Value,
							VDI32 = element40.Attribute(StringTable.sj(1641626912)).Value,
							VDI33 = element40.Attribute(StringTable.sj(1641626972)).Value,
							VDI34 = element40.Attribute(StringTable.sj(1641626952)).Value,
							VDI35 = element40.Attribute(StringTable.sj(1641626948)).Value,
							VDI36 = element40.Attribute(StringTable.sj(1641626992)).Value,
							VDI37 = element40.Attribute(StringTable.sj(1641626988)).Value,
							VDI38 = element40.Attribute(StringTable.sj(1641628312)).Value,
							VDI39 = element40.Attribute(StringTable.sj(1641628308)).Value,
							VDI40 = element40.Attribute(StringTable.sj(1641628288)).Value,
							VDI41 = element40.Attribute(StringTable.sj(1641628348)).Value,
							VDI42 = element40.Attribute(StringTable.sj(1641628328)).Value,
							VDI43 = element40.Attribute(StringTable.sj(1641628324)).Value,
							VDI44 = element40.Attribute(StringTable.sj(1641628368)).Value,
							VDI45 = element40.Attribute(StringTable.sj(1641628364)).Value,
							VDI46 = element40.Attribute(StringTable.sj(1641628408)).Value,
							VDI47 = element40.Attribute(StringTable.sj(1641628404)).Value,
							VDI48 = element40.Attribute(StringTable.sj(1641628384)).Value,
							VDI49 = element40.Attribute(StringTable.sj(1641628188)).Value,
							VDI50 = element40.Attribute(StringTable.sj(1641628168)).Value
						});
					}
				}
			}
			catch (Exception ex)
			{
				// The exception is shown and then swallowed. The stack trace becomes the message
				// text and the exception message the caption, with the hand (error) icon. The
				// method then returns normally, so a caller can only tell a failed load from a
				// complete one by what the lists contain.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}
	}
}
