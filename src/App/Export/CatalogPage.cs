/*
 * Fills the page's row collections from up to two XML data files under the current context's data
 * path. LoadSheets reads the root returned by LoadPrimaryDocument and walks section, group and
 * entry elements: each entry becomes a GridRow named from one attribute, and one section instead
 * yields multi-attribute ProductGroupRecord items. It then reads the root from
 * LoadSecondaryDocument into DescriptionRow items. Every step runs under one try block, so any
 * exception stops loading at that point, keeps the rows already added and shows the error in a
 * message box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace App.Export
{
	public sealed partial class CatalogPage : Page, IComponentConnector
	{
		/// <summary>
		/// Appends rows to collections that must already exist when this runs. Nothing here clears
		/// them first, so a second call adds the same entries again after the first set.
		/// Collections are filled in the order of the blocks below, not in the order of their
		/// numbering.
		/// </summary>
		public void LoadSheets()
		{
			// One try covers both documents. A failure in the primary part therefore also prevents
			// the secondary part from loading.
			try
			{
				// Only the file's presence is checked here; the parsing is done by
				// LoadPrimaryDocument. If the file is absent, this whole block is skipped and
				// control goes straight to the secondary file check further down.
				if (File.Exists(ContextHolder.GetCurrent().GetDataPath() + StringTable.Get(1641627446)))
				{
					XElement xElement = LoadPrimaryDocument();
					// A null root returns from the whole method, not just this block. The
					// secondary document is then never read, even if its file exists.
					if (xElement == null)
					{
						return;
					}
					// The query expression is an identity select; the work is done by the Elements
					// extension on sequences, which gathers matching children of every element in
					// the sequence, in document order. For example, a root with one section
					// holding a group with two entry elements gives two GridRows here, in the
					// order the entries appear. If the section or group is missing, the sequence
					// is empty and no row is added. If an entry lacks the attribute, Attribute
					// returns null and reading Value throws, which ends loading.
					foreach (XElement item in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624551))
						select co).Elements(StringTable.Get(1641627482)))
					{
						// This block fills Rows23 through Rows37, one group each, and all of these
						// groups sit under the same section element.
						Rows23.Add(new GridRow
						{
							Name = item.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item2 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624327))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows24.Add(new GridRow
						{
							Name = item2.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item3 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624360))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows25.Add(new GridRow
						{
							Name = item3.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item4 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624413))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows26.Add(new GridRow
						{
							Name = item4.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item5 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624148))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows27.Add(new GridRow
						{
							Name = item5.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item6 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624142))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows28.Add(new GridRow
						{
							Name = item6.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item7 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641627458))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows29.Add(new GridRow
						{
							Name = item7.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item8 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641627516))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows30.Add(new GridRow
						{
							Name = item8.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// This group key appears again under other sections further down, filling
					// Rows19 and Rows09. The enclosing section element is the only thing that
					// keeps those groups apart.
					foreach (XElement item9 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641613668))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows31.Add(new GridRow
						{
							Name = item9.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item10 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641613684))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows32.Add(new GridRow
						{
							Name = item10.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item11 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641623714))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows33.Add(new GridRow
						{
							Name = item11.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item12 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641627510))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows34.Add(new GridRow
						{
							Name = item12.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item13 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641627494))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows35.Add(new GridRow
						{
							Name = item13.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item14 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641626763))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows36.Add(new GridRow
						{
							Name = item14.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// The same group key is read again under a different section to fill Rows18.
					foreach (XElement item15 in (from co in xElement.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624460))
						select co).Elements(StringTable.Get(1641627482)))
					{
						Rows37.Add(new GridRow
						{
							Name = item15.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// Entries in this section become ProductGroupRecord items rather than
					// GridRows. Each entry must carry all sixteen attributes read below.
					foreach (XElement item16 in (from co in xElement.Elements(StringTable.Get(1641626809)).Elements(StringTable.Get(1641626793))
						select co).Elements(StringTable.Get(1641627482)))
					{
						// All sixteen values are read inside the object initializer before Add
						// runs. If any attribute is missing, that record is never added, and every
						// later entry and collection is skipped as well.
						ProductGroupRows.Add(new ProductGroupRecord
						{
							Produktgruppe = item16.Attribute(StringTable.Get(1641624551)).Value,
							ExtraField1 = item16.Attribute(StringTable.Get(1641623954)).Value,
							ExtraField2 = item16.Attribute(StringTable.Get(1641623948)).Value,
							ExtraField3 = item16.Attribute(StringTable.Get(1641623942)).Value,
							ExtraField4 = item16.Attribute(StringTable.Get(1641623984)).Value,
							ExtraField5 = item16.Attribute(StringTable.Get(1641623978)).Value,
							ExtraField6 = item16.Attribute(StringTable.Get(1641623972)).Value,
							ExtraField7 = item16.Attribute(StringTable.Get(1641624030)).Value,
							ExtraField8 = item16.Attribute(StringTable.Get(1641624008)).Value,
							ExtraField9 = item16.Attribute(StringTable.Get(1641624002)).Value,
							ExtraField10 = item16.Attribute(StringTable.Get(1641624060)).Value,
							ExtraField11 = item16.Attribute(StringTable.Get(1641624055)).Value,
							ExtraField12 = item16.Attribute(StringTable.Get(1641624034)).Value,
							ExtraField13 = item16.Attribute(StringTable.Get(1641623837)).Value,
							ExtraField14 = item16.Attribute(StringTable.Get(1641623816)).Value,
							ExtraField15 = item16.Attribute(StringTable.Get(1641623811)).Value
						});
					}
					// This block starts a new section and fills Rows01 through Rows05 from five
					// groups under it.
					foreach (XElement item17 in (from pq in xElement.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641613641))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows01.Add(new GridRow
						{
							Name = item17.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item18 in (from pq in xElement.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641611374))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows02.Add(new GridRow
						{
							Name = item18.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item19 in (from pq in xElement.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641611666))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows03.Add(new GridRow
						{
							Name = item19.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item20 in (from pq in xElement.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641611388))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows04.Add(new GridRow
						{
							Name = item20.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item21 in (from pq in xElement.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641611339))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows05.Add(new GridRow
						{
							Name = item21.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// This group key is the same one used at the start of the previous section.
					// Because the section element differs, it selects a separate set of entries
					// for Rows13.
					foreach (XElement item22 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641613641))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows13.Add(new GridRow
						{
							Name = item22.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item23 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641613623))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows14.Add(new GridRow
						{
							Name = item23.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// Rows13 through Rows20 are filled before Rows06 through Rows12. None of these
					// loops reads another collection, so the fill order only affects how far
					// loading gets before an exception.
					foreach (XElement item24 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641626786))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows15.Add(new GridRow
						{
							Name = item24.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item25 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641613690))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows16.Add(new GridRow
						{
							Name = item25.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item26 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641624474))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows17.Add(new GridRow
						{
							Name = item26.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item27 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641624460))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows18.Add(new GridRow
						{
							Name = item27.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item28 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641613668))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows19.Add(new GridRow
						{
							Name = item28.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item29 in (from pq in xElement.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641613684))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows20.Add(new GridRow
						{
							Name = item29.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// This block fills Rows06 through Rows12 from another section. Several of its
					// group keys also occur under the two sections above.
					foreach (XElement item30 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641613641))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows06.Add(new GridRow
						{
							Name = item30.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item31 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641613623))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows07.Add(new GridRow
						{
							Name = item31.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item32 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641613606))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows08.Add(new GridRow
						{
							Name = item32.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item33 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641613668))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows09.Add(new GridRow
						{
							Name = item33.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item34 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641613684))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows10.Add(new GridRow
						{
							Name = item34.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item35 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641626820))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows11.Add(new GridRow
						{
							Name = item35.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item36 in (from pq in xElement.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641614996))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows12.Add(new GridRow
						{
							Name = item36.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					// This is the last section of the primary document, and it fills only Rows21
					// and Rows22.
					foreach (XElement item37 in (from pq in xElement.Elements(StringTable.Get(1641626869)).Elements(StringTable.Get(1641626850))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows21.Add(new GridRow
						{
							Name = item37.Attribute(StringTable.Get(1641627477)).Value
						});
					}
					foreach (XElement item38 in (from pq in xElement.Elements(StringTable.Get(1641626869)).Elements(StringTable.Get(1641613623))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						Rows22.Add(new GridRow
						{
							Name = item38.Attribute(StringTable.Get(1641627477)).Value
						});
					}
				}
				// This check is reached either after the primary block finishes or when the
				// primary file was absent. Returning here skips only the secondary document. Rows
				// already loaded from the primary file remain in place.
				if (!File.Exists(ContextHolder.GetCurrent().GetDataPath() + StringTable.Get(1641626641)))
				{
					return;
				}
				{
					// The extra braces scope a second local named xElement, so it does not clash
					// with the primary document's variable.
					XElement xElement = LoadSecondaryDocument();
					// As with the primary loader, a null root ends the method without adding any
					// detail rows.
					if (xElement == null)
					{
						return;
					}
					// DetailRows is filled from a single section and group path in the secondary
					// document. It uses the same kind of entry element as the primary loops.
					foreach (XElement item39 in (from pq in xElement.Elements(StringTable.Get(1641626683)).Elements(StringTable.Get(1641611681))
						select pq).Elements(StringTable.Get(1641627482)))
					{
						// Every DescriptionRow requires forty-two attributes: the two text fields
						// plus VdiValue11 through VdiValue50. If any one of them is absent, that
						// row and all following entries are dropped, because the null attribute
						// throws before Add is reached.
						DetailRows.Add(new DescriptionRow
						{
							Bezeichnung = item39.Attribute(StringTable.Get(1641624565)).Value,
							Bemerkung = item39.Attribute(StringTable.Get(1641613668)).Value,
							VdiValue11 = item39.Attribute(StringTable.Get(1641626660)).Value,
							VdiValue12 = item39.Attribute(StringTable.Get(1641626704)).Value,
							VdiValue13 = item39.Attribute(StringTable.Get(1641626700)).Value,
							VdiValue14 = item39.Attribute(StringTable.Get(1641626744)).Value,
							VdiValue15 = item39.Attribute(StringTable.Get(1641626740)).Value,
							VdiValue16 = item39.Attribute(StringTable.Get(1641626720)).Value,
							VdiValue17 = item39.Attribute(StringTable.Get(1641627036)).Value,
							VdiValue18 = item39.Attribute(StringTable.Get(1641627016)).Value,
							VdiValue19 = item39.Attribute(StringTable.Get(1641627012)).Value,
							VdiValue20 = item39.Attribute(StringTable.Get(1641627056)).Value,
							VdiValue21 = item39.Attribute(StringTable.Get(1641627052)).Value,
							VdiValue22 = item39.Attribute(StringTable.Get(1641627096)).Value,
							VdiValue23 = item39.Attribute(StringTable.Get(1641627092)).Value,
							VdiValue24 = item39.Attribute(StringTable.Get(1641627072)).Value,
							VdiValue25 = item39.Attribute(StringTable.Get(1641627132)).Value,
							VdiValue26 = item39.Attribute(StringTable.Get(1641627112)).Value,
							VdiValue27 = item39.Attribute(StringTable.Get(1641627108)).Value,
							VdiValue28 = item39.Attribute(StringTable.Get(1641626896)).Value,
							VdiValue29 = item39.Attribute(StringTable.Get(1641626892)).Value,
							VdiValue30 = item39.Attribute(StringTable.Get(1641626936)).Value,
							VdiValue31 = item39.Attribute(StringTable.Get(1641626932)).Value,
							VdiValue32 = item39.Attribute(StringTable.Get(1641626912)).Value,
							VdiValue33 = item39.Attribute(StringTable.Get(1641626972)).Value,
							VdiValue34 = item39.Attribute(StringTable.Get(1641626952)).Value,
							VdiValue35 = item39.Attribute(StringTable.Get(1641626948)).Value,
							VdiValue36 = item39.Attribute(StringTable.Get(1641626992)).Value,
							VdiValue37 = item39.Attribute(StringTable.Get(1641626988)).Value,
							VdiValue38 = item39.Attribute(StringTable.Get(1641628312)).Value,
							VdiValue39 = item39.Attribute(StringTable.Get(1641628308)).Value,
							VdiValue40 = item39.Attribute(StringTable.Get(1641628288)).Value,
							VdiValue41 = item39.Attribute(StringTable.Get(1641628348)).Value,
							VdiValue42 = item39.Attribute(StringTable.Get(1641628328)).Value,
							VdiValue43 = item39.Attribute(StringTable.Get(1641628324)).Value,
							VdiValue44 = item39.Attribute(StringTable.Get(1641628368)).Value,
							VdiValue45 = item39.Attribute(StringTable.Get(1641628364)).Value,
							VdiValue46 = item39.Attribute(StringTable.Get(1641628408)).Value,
							VdiValue47 = item39.Attribute(StringTable.Get(1641628404)).Value,
							VdiValue48 = item39.Attribute(StringTable.Get(1641628384)).Value,
							VdiValue49 = item39.Attribute(StringTable.Get(1641628188)).Value,
							VdiValue50 = item39.Attribute(StringTable.Get(1641628168)).Value
						});
					}
				}
			}
			catch (Exception exception)
			{
				// Any exception thrown inside the try ends up here, whether it comes from a
				// loader, a path lookup or a missing attribute. The stack trace is shown as the
				// message text and the exception message as the window title, with the error icon.
				// The method then returns normally, and the collections keep whatever partial data
				// was already added.
				System.Windows.MessageBox.Show(exception.StackTrace, exception.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}
	}
}
