/*
 * Converts diagram canvas items to and from XML and collects item records. ReadItem rebuilds a
 * LabelElement from an element's child values, shifting its saved position by the given offsets.
 * ToGroupedXml and the BlockElement overload of ConnectionsToXml sort items by top position, pair
 * each with its saved content and map the pairs to XML through ToXmlGraphic. The ApparatusSymbol
 * overload updates every connection's layout, then writes endpoint data for those with both ends
 * set. AddItemRecord copies an item's fields into a CategoryRecord added to the notes list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;

namespace App.Export {
	public sealed partial class DiagramCanvas : Canvas
	{
		/// <summary>
		/// Converts a XElement to a DesignerItem*
		/// </summary>
		private static LabelElement ReadItem(XElement element, Guid id, double iAddX, double iAddY)
		{
			// Width and height are parsed with the invariant culture, so a period is read as the
			// decimal point in any locale; a missing child element leaves Element returning null,
			// and reading its Value throws.
			LabelElement item = new LabelElement(id)
			{
				Width = Double.Parse(element.Element(StringTable.sj(1641612388)).Value, CultureInfo.InvariantCulture),
				Height = Double.Parse(element.Element(StringTable.sj(1641612410)).Value, CultureInfo.InvariantCulture),
			};
			// The offsets shift the stored position: a stored left of 40 with iAddX of 10 places
			// the item at 50, while zero offsets keep the saved position.
			Canvas.SetLeft(item, Double.Parse(element.Element(StringTable.sj(1641612003)).Value, CultureInfo.InvariantCulture) + iAddX);
			Canvas.SetTop(item, Double.Parse(element.Element(StringTable.sj(1641614943)).Value, CultureInfo.InvariantCulture) + iAddY);
			// The z-index here and the ordering value below are parsed with Int32.Parse using the
			// current culture, not the invariant one.
			Canvas.SetZIndex(item, Int32.Parse(element.Element(StringTable.sj(1641614914)).Value));
			object content = LoadCheckedContent(element.Element(StringTable.sj(1641614975)).Value);
			item.Content = content;
			item.Reihenfolge = Int32.Parse(element.Element(StringTable.sj(1641615302)).Value);
			item.Funktionsgruppe = element.Element(StringTable.sj(1641615336)).Value.ToString();

			item.Beschreibung = element.Element(StringTable.sj(1641615134)).Value.ToString();
			item.Text = element.Element(StringTable.sj(1641613156)).Value.ToString();
			return item;
		}

		/// <summary>
		/// Serializes DesignerItems
		/// </summary>
		XElement ToGroupedXml(IEnumerable<LabelElement> items)
		{
			// Sorting by top coordinate lists items from top to bottom; each one is paired with
			// its saved content string before ToXmlGraphic builds its element.
			return new XElement(
				StringTable.sj(1641614433),
				items
					.OrderBy<LabelElement, double>(DelegateCache.FilterPredicates.GetTop)
					.Select<LabelElement, Pair<LabelElement, string>>(DelegateCache.FilterPredicates.WithSavedContent)
					.Select<Pair<LabelElement, string>, XElement>(ToXmlGraphic)
			);
		}

		/// <summary>
		/// Serializes Connections
		/// </summary>
		XElement ConnectionsToXml(IEnumerable<ApparatusSymbol> items)
		{
			var root = new XElement(StringTable.sj(1641614745));
			// Copying into a list means the input is enumerated only once, even though it is
			// walked twice.
			List<ApparatusSymbol> connections = items.ToList();
			// Every connection's layout is updated in a first pass, before any connection is
			// written.
			foreach (ApparatusSymbol connection in connections)
			{
				connection.UpdateLayout();
			}
			foreach (ApparatusSymbol connection in connections)
			{
				// A connection missing its source or its sink is left out of the output.
				if (connection.Source == null || connection.Sink == null) continue;
				XElement element = new XElement(StringTable.sj(1641614338));
				// The source ID comes from ParentFunkItem, while the sink ID below comes from
				// ParentDesignerItem.
				element.Add(new XElement(StringTable.sj(1641614387), connection.Source.ParentFunkItem.ID));
				element.Add(new XElement(StringTable.sj(1641614370), connection.Sink.ParentDesignerItem.ID));
				element.Add(new XElement(StringTable.sj(1641614431), connection.Source.Name));
				element.Add(new XElement(StringTable.sj(1641614457), connection.Sink.Name));
				element.Add(new XElement(StringTable.sj(1641614914), Canvas.GetZIndex (connection)));
				root.Add(element);
			}
			return root;
		}

		public XElement AddItemRecord(LabelElement item)
		{
			// The record is added to the canvas's notes list, not to a copy.
			List<CategoryRecord> records = notes;
			CategoryRecord col = new CategoryRecord();
			col.SetID(item.ID.ToString());
			col.SetStart(item.Reihenfolge.ToString());
			col.SetEnde(item.Funktionsgruppe);
			col.Beschreibung = item.Beschreibung;
			col.SetArt(item.Text);

			records.Add(col);

			return null;
		}

		/// <summary>
		/// Serializes Functions
		/// </summary>
		XElement ConnectionsToXml(IEnumerable<BlockElement> items)
		{
			// Uses the same sort, pair and convert pipeline as ToGroupedXml, applied to
			// BlockElement items under its own root element.
			return new XElement(
				StringTable.sj(1641614540),
				items
					.OrderBy<BlockElement, double>(DelegateCache.FilterPredicates.GetTop)
					.Select<BlockElement, Pair<BlockElement, string>>(DelegateCache.FilterPredicates.WithSavedContent)
					.Select<Pair<BlockElement, string>, XElement>(ToXmlGraphic)
			);
		}
	}
}
