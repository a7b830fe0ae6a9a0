/*
 * Builds XML from the diagram canvas and switches the visibility of canvas children according to
 * global mode flags. The per-block builders turn one BlockElement's articles, data points, cables
 * or export settings into an element, and each returns null unless the block's Funktion equals a
 * fixed StringTable value. ExportDiagramXml and CopyDiagramToClipboard share one path: they read
 * blocks, colored elements and labels from the model manager and keep only the line and symbol
 * children whose endpoints belong to those sets. They then serialize each group under one root
 * element. ParseShapeElement works the other way and rebuilds a positioned graphic from stored
 * values.
 */
namespace App.Export
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Shapes;
	using System.Xml;
	using System.Xml.Linq;

	public sealed partial class DiagramCanvas:
		Canvas
	{
		/// <summary>
		/// Returns a container with one child per AdditionalArticle, or null when the block's
		/// Funktion differs from the fixed value. A null ZusatzArtikel yields an empty container
		/// rather than null, so callers can add the result without checking.
		/// </summary>
		public XElement ToArticleElement(BlockElement element)
		{
			if (element.Funktion == StringTable.GetString(1641614848))
			{
				XElement deskriptor = new XElement(StringTable.GetString(1641623870));
				if (element.ZusatzArtikel != null)
				{
					foreach (AdditionalArticle item in element.ZusatzArtikel)
					{
						// Passing string.Empty as content gives the element an empty text node, so
						// it serializes with an explicit end tag instead of self-closing.
						// XAttribute throws ArgumentNullException on a null value, so every
						// property read here must be non-null, or the whole call fails.
						XElement element2 = new XElement(StringTable.GetString(1641623863), string.Empty, new XAttribute(StringTable.GetString(1641622978), item.GetId()), new XAttribute(StringTable.GetString(1641624565), item.Bezeichnung), new XAttribute(StringTable.GetString(1641615134), item.Beschreibung), new XAttribute(StringTable.GetString(1641624551), item.Produktgruppe), new XAttribute(StringTable.GetString(1641624331), item.Menge), new XAttribute(StringTable.GetString(1641624327), item.Hersteller), new XAttribute(StringTable.GetString(1641624360), item.HerstellerKurz), new XAttribute(StringTable.GetString(1641624413), item.Lieferant), new XAttribute(StringTable.GetString(1641624397), item.Bestellnummer), new XAttribute(StringTable.GetString(1641624433), item.EAN), new XAttribute(StringTable.GetString(1641624427), item.GetDetail()), new XAttribute(StringTable.GetString(1641623708), item.Bauseits), new XAttribute(StringTable.GetString(1641623691), item.LvKurz), new XAttribute(StringTable.GetString(1641623736), item.LvLang), new XAttribute(StringTable.GetString(1641613668), item.Bemerkung), new XAttribute(StringTable.GetString(1641613684), item.Sonstiges), new XAttribute(StringTable.GetString(1641624148), item.ZF1), new XAttribute(StringTable.GetString(1641624142), item.ZF2), new XAttribute(StringTable.GetString(1641623733), item.Schein), new XAttribute(StringTable.GetString(1641623714), item.Einheit), new XAttribute(StringTable.GetString(1641623760), item.EP), new XAttribute(StringTable.GetString(1641623753), item.Bereich), new XAttribute(StringTable.GetString(1641623751), item.Positionsart), new XAttribute(StringTable.GetString(1641623786), item.GetDatei1()), new XAttribute(StringTable.GetString(1641623583), item.Datei1Pfad), new XAttribute(StringTable.GetString(1641623552), item.GetDatei2()), new XAttribute(StringTable.GetString(1641623605), item.Datei2Pfad), new XAttribute(StringTable.GetString(1641623590), item.GetDatei3()), new XAttribute(StringTable.GetString(1641623627), item.Datei3Pfad), new XAttribute(StringTable.GetString(1641623676), item.GetDatei4()), new XAttribute(StringTable.GetString(1641623649), item.Datei4Pfad), new XAttribute(StringTable.GetString(1641613623), item.Funktion), new XAttribute(StringTable.GetString(1641624460), item.Spannung), new XAttribute(StringTable.GetString(1641624507), item.Strom), new XAttribute(StringTable.GetString(1641624503), item.Leistung), new XAttribute(StringTable.GetString(1641623954), item.FX1), new XAttribute(StringTable.GetString(1641623948), item.FX2), new XAttribute(StringTable.GetString(1641623942), item.FX3), new XAttribute(StringTable.GetString(1641623984), item.FX4), new XAttribute(StringTable.GetString(1641623978), item.FX5), new XAttribute(StringTable.GetString(1641623972), item.FX6), new XAttribute(StringTable.GetString(1641624030), item.FX7), new XAttribute(StringTable.GetString(1641624008), item.FX8), new XAttribute(StringTable.GetString(1641624002), item.FX9), new XAttribute(StringTable.GetString(1641624060), item.FX10), new XAttribute(StringTable.GetString(1641624055), item.FX11), new XAttribute(StringTable.GetString(1641624034), item.FX12), new XAttribute(StringTable.GetString(1641623837), item.FX13), new XAttribute(StringTable.GetString(1641623816), item.FX14), new XAttribute(StringTable.GetString(1641623811), item.FX15));
						deskriptor.Add(element2);
					}
				}
				return deskriptor;
			}
			return null;
		}

		/// <summary>
		/// Emits a single child holding the block's F_ properties under a root whose name is the
		/// same StringTable value that Funktion is compared against. Blocks with any other Funktion
		/// return null.
		/// </summary>
		public XElement ToExportElement(BlockElement element)
		{
			if (element.Funktion == StringTable.GetString(1641623341))
			{
				XElement deskriptor = new XElement(StringTable.GetString(1641623341));
				// The id attribute takes ExportID here, whereas the other builders use an item's
				// GetId(). The name key 1641622978 is shared, so every builder writes its id under
				// the same attribute name.
				XElement element2 = new XElement(StringTable.GetString(1641623841), string.Empty, new XAttribute(StringTable.GetString(1641622978), element.ExportID), new XAttribute(StringTable.GetString(1641623901), element.F_Name), new XAttribute(StringTable.GetString(1641615134), element.F_Beschreibung), new XAttribute(StringTable.GetString(1641623880), element.F_Pfad), new XAttribute(StringTable.GetString(1641613623), element.F_Funktion), new XAttribute(StringTable.GetString(1641623875), element.F_DateiNameErsetzen), new XAttribute(StringTable.GetString(1641623915), element.F_DateiNameAnfuegen), new XAttribute(StringTable.GetString(1641625235), element.F_ElementeEinsetzen), new XAttribute(StringTable.GetString(1641625275), element.F_DateiTyp));
				deskriptor.Add(element2);
				return deskriptor;
			}
			return null;
		}

		/// <summary>
		/// Pairs each block with the XAML text of its Content from XamlWriter.Save, then hands each
		/// pair to ToXmlShapeAlternate and wraps the results in one element. The query is lazy, so
		/// the saving happens when the returned element's content is enumerated or added.
		/// </summary>
		private XElement BuildGroups(IEnumerable<BlockElement> elemente)
		{
			return new XElement(StringTable.GetString(1641614540), from elem in
				from element in elemente
				select new Pair<BlockElement, string>(element, XamlWriter.Save(element.Content))
				select ToXmlShapeAlternate(elem)
			);
		}

		/// <summary>
		/// Gives blocks with the fixed Funktion value a placeholder element with constant text
		/// content. Any other block gets null.
		/// </summary>
		public XElement BuildPlaceholderElement(BlockElement element)
		{
			if (element.Funktion == StringTable.GetString(1641614848))
			{
				return new XElement(StringTable.GetString(1641611319), StringTable.GetString(1641615105));
			}
			return null;
		}

		/// <summary>
		/// Same gate and null-list handling as ToArticleElement, with one child per DataPoint.
		/// </summary>
		public XElement ToDataPointsElement(BlockElement element)
		{
			if (element.Funktion == StringTable.GetString(1641614848))
			{
				XElement deskriptor = new XElement(StringTable.GetString(1641624097));
				if (element.Datenpunkte != null)
				{
					foreach (DataPoint item in element.Datenpunkte)
					{
						XElement deskriptor2 = new XElement(StringTable.GetString(1641624154));
						// Guid.NewGuid is called per data point on every call, so that attribute
						// differs between two exports of an unchanged diagram. Another attribute
						// always receives the same constant StringTable value, and the data
						// point's Funktion is written under the key also used by the other
						// builders.
						deskriptor2.Add(new XAttribute(StringTable.GetString(1641622978), item.GetId()), new XAttribute(StringTable.GetString(1641613343), Guid.NewGuid().ToString()), new XAttribute(StringTable.GetString(1641613577), item.Art), new XAttribute(StringTable.GetString(1641613571), item.Kommunikation), new XAttribute(StringTable.GetString(1641613623), item.Funktion), new XAttribute(StringTable.GetString(1641613606), item.FunktionKurz), new XAttribute(StringTable.GetString(1641614996), item.Signal), new XAttribute(StringTable.GetString(1641613641), item.Vorzeichen), new XAttribute(StringTable.GetString(1641614321), StringTable.GetString(1641615105)), new XAttribute(StringTable.GetString(1641613690), item.Typ), new XAttribute(StringTable.GetString(1641613684), item.Sonstiges), new XAttribute(StringTable.GetString(1641613668), item.Bemerkung), new XAttribute(StringTable.GetString(1641624148), item.Funktion_Funktionsliste), new XAttribute(StringTable.GetString(1641624142), item.Zusatzfeld));
						deskriptor.Add(deskriptor2);
					}
				}
				return deskriptor;
			}
			return null;
		}

		/// <summary>
		/// Same gate and null-list handling as the other block builders, with one child per Cable.
		/// </summary>
		public XElement ToCablesElement(BlockElement element)
		{
			if (element.Funktion == StringTable.GetString(1641614848))
			{
				XElement deskriptor = new XElement(StringTable.GetString(1641624184));
				if (element.Kabel != null)
				{
					foreach (Cable item in element.Kabel)
					{
						// Writes the same constant-valued attribute as the data-point builder, and
						// Spannung, Strom and Leistung under the same name keys that the article
						// builder uses.
						XElement deskriptor2 = new XElement(StringTable.GetString(1641624176), string.Empty, new XAttribute(StringTable.GetString(1641622978), item.GetId()), new XAttribute(StringTable.GetString(1641613641), item.Vorzeichen), new XAttribute(StringTable.GetString(1641614321), StringTable.GetString(1641615105)), new XAttribute(StringTable.GetString(1641613623), item.Funktion), new XAttribute(StringTable.GetString(1641624169), item.StartPunkt), new XAttribute(StringTable.GetString(1641613690), item.Typ), new XAttribute(StringTable.GetString(1641624474), item.Querschnitt), new XAttribute(StringTable.GetString(1641624460), item.Spannung), new XAttribute(StringTable.GetString(1641624507), item.Strom), new XAttribute(StringTable.GetString(1641624503), item.Leistung), new XAttribute(StringTable.GetString(1641624486), item.Länge), new XAttribute(StringTable.GetString(1641613668), item.Bemerkung), new XAttribute(StringTable.GetString(1641613684), item.Sonstiges), new XAttribute(StringTable.GetString(1641612688), item.Gruppe), new XAttribute(StringTable.GetString(1641624530), item.Verbraucher));
						deskriptor.Add(deskriptor2);
					}
				}
				return deskriptor;
			}
			return null;
		}

		/// <summary>
		/// Creates a 10 by 10 marker at (x, y) with an empty Guid and a z-index of 20. The ellipse
		/// content draws only an outline, because no Fill is set.
		/// </summary>
		public static CanvasChild CreateMarker(double x, double y, BlockElement element)
		{
			CanvasChild marker = new CanvasChild(default(Guid), element)
			{
				Height = 10.0,
				Width = 10.0
			};
			SetLeft(marker, x);
			SetTop(marker, y);
			SetZIndex(marker, 20);
			Ellipse content = new Ellipse
			{
				StrokeThickness = 1.0,
				Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString(StringTable.GetString(1641625288)))
			};
			marker.Content = content;
			return marker;
		}

		/// <summary>
		/// Every CanvasChild first takes the current text size. Markers and connectors are then
		/// shown if any one of the cable, connect, data-point or route modes is active, and hidden
		/// otherwise.
		/// </summary>
		public void UpdateMarkerVisibility()
		{
			try
			{
				// OfType is lazy, so each foreach over enumerable walks Children again.
				IEnumerable<CanvasChild> enumerable = Children.OfType<CanvasChild>();
				foreach (CanvasChild item in enumerable)
				{
					item.TextSize = AppEnvironment2.Instance().GetTextSize();
				}
				if (!AppEnvironment2.Instance().IsCableMode() && !AppEnvironment2.Instance().IsConnectMode() && !AppEnvironment2.Instance().IsDataPointMode() && !AppEnvironment2.Instance().IsRouteMode())
				{
					foreach (CanvasChild item2 in enumerable)
					{
						item2.Visibility = Visibility.Hidden;
						item2.Refresh();
					}
					{
						foreach (ConnectorPath item3 in Children.OfType<ConnectorPath>())
						{
							// Connections are redrawn before hiding as well as before showing, so
							// their geometry is current whenever they become visible again.
							item3.RedrawConnection();
							item3.Visibility = Visibility.Hidden;
						}
						return;
					}
				}
				foreach (CanvasChild item4 in enumerable)
				{
					item4.Visibility = Visibility.Visible;
					item4.Refresh();
				}
				foreach (ConnectorPath item5 in Children.OfType<ConnectorPath>())
				{
					item5.RedrawConnection();
					item5.Visibility = Visibility.Visible;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows labels and apparatus symbols when ShowLabels is true; otherwise collapses them, so
		/// they also take up no layout space. Only the collapse branch calls UpdateLayout on the
		/// symbols.
		/// </summary>
		public void UpdateCommandVisibility()
		{
			try
			{
				if (AppEnvironment2.Instance().ShowLabels())
				{
					foreach (LabelElement item in Children.OfType<LabelElement>())
					{
						item.Visibility = Visibility.Visible;
					}
					{
						foreach (ApparatusSymbol item2 in Children.OfType<ApparatusSymbol>())
						{
							item2.Visibility = Visibility.Visible;
						}
						return;
					}
				}
				foreach (LabelElement item3 in Children.OfType<LabelElement>())
				{
					item3.Visibility = Visibility.Collapsed;
				}
				foreach (ApparatusSymbol item4 in Children.OfType<ApparatusSymbol>())
				{
					item4.Visibility = Visibility.Collapsed;
					item4.UpdateLayout();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads width, height, left, top, z-index, content and path geometry from child elements.
		/// A missing child makes Element return null, so .Value throws.
		/// </summary>
		private static GraphicItem ParseShapeElement(XElement element, Guid id, double difX, double difY)
		{
			GraphicItem graphicItem = new GraphicItem(id)
			{
				Width = double.Parse(element.Element(StringTable.GetString(1641612388)).Value, CultureInfo.InvariantCulture),
				Height = double.Parse(element.Element(StringTable.GetString(1641612410)).Value, CultureInfo.InvariantCulture)
			};
			// difX and difY shift the stored position. For example, a stored left of 100 with difX
			// 50 places the item at 150.
			SetLeft(graphicItem, double.Parse(element.Element(StringTable.GetString(1641612003)).Value, CultureInfo.InvariantCulture) + difX);
			SetTop(graphicItem, double.Parse(element.Element(StringTable.GetString(1641614943)).Value, CultureInfo.InvariantCulture) + difY);
			// int.Parse here uses the current culture, unlike the double parses above.
			SetZIndex(graphicItem, int.Parse(element.Element(StringTable.GetString(1641614914)).Value));
			object content = LoadCheckedContent(element.Element(StringTable.GetString(1641614975)).Value);
			graphicItem.Content = content;
			// Geometry.Parse reads WPF path markup and throws a FormatException on malformed data.
			Geometry geometry = Geometry.Parse(element.Element(StringTable.GetString(1641615061)).Value);
			graphicItem.PathData = new System.Windows.Shapes.Path();
			graphicItem.PathData.Data = geometry;
			graphicItem.PathData.StrokeThickness = 20.0;
			graphicItem.PathData.Stroke = Brushes.Black;
			return graphicItem;
		}

		/// <summary>
		/// Clipboard.Clear runs before the try block, so if building fails the clipboard stays
		/// empty. The exception is written only to the console.
		/// </summary>
		private void CopyDiagramToClipboard()
		{
			Clipboard.Clear();
			try
			{
				// These are lazy queries over the model items. Each Any call below walks
				// GetItems() again, so the cost grows with lines times model items.
				IEnumerable<BlockElement> elemente = GetModelManager().GetItems().OfType<BlockElement>();
				IEnumerable<ColoredElement> linien = GetModelManager().GetItems().OfType<ColoredElement>();
				IEnumerable<LabelElement> ovale = GetModelManager().GetItems().OfType<LabelElement>();
				List<ColoredLine> list = new List<ColoredLine>();
				using (IEnumerator<ColoredLine> enumerator = Children.OfType<ColoredLine>().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ColoredLine currentLinie = enumerator.Current;
						// A line is kept only when the parents of both its Source and Sink are
						// colored elements in the model.
						if (linien.Any((ColoredElement linie) => linie.ID == currentLinie.Source.ParentDesignerItem.ID) && linien.Any((ColoredElement linie) => linie.ID == currentLinie.Sink.ParentDesignerItem.ID))
						{
							list.Add(currentLinie);
						}
					}
				}
				List<ApparatusSymbol> list2 = new List<ApparatusSymbol>();
				using (IEnumerator<ApparatusSymbol> enumerator2 = Children.OfType<ApparatusSymbol>().GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						var currentLinie = enumerator2.Current;
						// A symbol is kept only when its Source's ParentFunkItem is a model label
						// and its Sink's parent is a model block.
						if (ovale.Any((LabelElement oval) => oval.ID == currentLinie.Source.ParentFunkItem.ID) && elemente.Any((BlockElement element) => element.ID == currentLinie.Sink.ParentDesignerItem.ID))
						{
							list2.Add(currentLinie);
						}
					}
				}
				// linien holds the colored model elements themselves, while list holds the
				// filtered line children. Both go through ConnectionsToXml.
				var xAttributes = ConnectionsToXml(linien);
				var xElements = BuildGroups(elemente);
				var xAttributes2 = ConnectionsToXml(list);
				var xAttributes3 = ToGroupedXml(ovale);
				var xAttributes4 = ConnectionsToXml(list2);
				// Children go under the root in this order: block groups, filtered lines, colored
				// elements, grouped labels, then filtered symbols.
				XElement n = new XElement(StringTable.GetString(1641614799));
				n.Add(xElements);
				n.Add(xAttributes2);
				n.Add(xAttributes);
				n.Add(xAttributes3);
				n.Add(xAttributes4);
				// The clipboard copy writes 50 for these two attributes, where ExportDiagramXml
				// writes 0. This is the only difference in the XML the two methods build.
				n.Add(new XAttribute(StringTable.GetString(1641621721), 50));
				n.Add(new XAttribute(StringTable.GetString(1641621719), 50));
				// The XML is stored as a string under the XAML data format rather than as an
				// object.
				Clipboard.SetData(DataFormats.Xaml, n.ToString());
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// Follows the same steps as CopyDiagramToClipboard but returns the XML text. Any exception
		/// gives an empty string, which callers cannot tell apart from other causes.
		/// </summary>
		public string ExportDiagramXml()
		{
			try
			{
				// Forces a full garbage collection before the export starts on every call.
				GC.Collect();
				IEnumerable<BlockElement> elemente = GetModelManager().GetItems().OfType<BlockElement>();
				IEnumerable<ColoredElement> linien = GetModelManager().GetItems().OfType<ColoredElement>();
				IEnumerable<LabelElement> ovale = GetModelManager().GetItems().OfType<LabelElement>();
				List<ColoredLine> list = new List<ColoredLine>();
				using (IEnumerator<ColoredLine> enumerator = Children.OfType<ColoredLine>().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ColoredLine currentLinie = enumerator.Current;
						if (linien.Any((ColoredElement linie) => linie.ID == currentLinie.Source.ParentDesignerItem.ID) && linien.Any((ColoredElement linie) => linie.ID == currentLinie.Sink.ParentDesignerItem.ID))
						{
							list.Add(currentLinie);
						}
					}
				}
				List<ApparatusSymbol> list2 = new List<ApparatusSymbol>();
				using (IEnumerator<ApparatusSymbol> enumerator2 = Children.OfType<ApparatusSymbol>().GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						var currentLinie = enumerator2.Current;
						if (ovale.Any((LabelElement oval) => oval.ID == currentLinie.Source.ParentFunkItem.ID) && elemente.Any((BlockElement element) => element.ID == currentLinie.Sink.ParentDesignerItem.ID))
						{
							list2.Add(currentLinie);
						}
					}
				}
				var xAttributes = ConnectionsToXml(linien);
				var xElements = BuildGroups(elemente);
				var xAttributes2 = ConnectionsToXml(list);
				var xAttributes3 = ToGroupedXml(ovale);
				var xAttributes4 = ConnectionsToXml(list2);
				XElement n = new XElement(StringTable.GetString(1641614799));
				n.Add(xElements);
				n.Add(xAttributes2);
				n.Add(xAttributes);
				n.Add(xAttributes3);
				n.Add(xAttributes4);
				n.Add(new XAttribute(StringTable.GetString(1641621721), 0));
				n.Add(new XAttribute(StringTable.GetString(1641621719), 0));
				return n.ToString();
			}
			catch (Exception)
			{
				// The exception is dropped without logging, unlike the clipboard path, which
				// writes it to the console.
				return string.Empty;
			}
		}
	}
}
