/*
 * Builds an XML snapshot of one document tree item's export data and puts its text on the Windows
 * clipboard. ExportToClipboard2 resets the window's export lists and calls LoadExportData with a
 * path derived from the item's grandparent. It then turns every entry of each list into one child
 * element of a matching group element. The lists and pasteCounter are instance fields shared with
 * the rest of ExportWindow2, so after the call returns they still hold what this call left in
 * them. Under a single root, the item's own descriptor element comes first, followed by the group
 * elements in a fixed order.
 */
using MahApps.Metro.Controls;
using Microsoft.Win32;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Printing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MetroWindow, System.Windows.Markup.IComponentConnector
    {
		/// <summary>
		/// Expects treeItem to sit two levels below another DocumentTreeItem, because the
		/// grandparent's GUID picks the folder that both the load path and the descriptor path are
		/// built from. Any exception is swallowed, including one from a missing or wrongly typed
		/// parent, so callers get no signal of whether the copy happened.
		/// </summary>
		public void ExportToClipboard2(DocumentTreeItem treeItem)
		{
			try
			{
				XElement xelement;
				// If treeItem.Parent is not a DocumentTreeItem, the as-cast yields null and
				// reading its Parent throws here, before the clipboard is touched. If only the
				// grandparent is of another type, parentItem is null and the throw comes at the
				// GuidItem read below, after the clipboard has already been cleared.
				DocumentTreeItem parentItem = (treeItem.Parent as DocumentTreeItem).Parent as DocumentTreeItem;
				// Fresh lists replace any left from an earlier export, so the loops below see only
				// what LoadExportData adds during this call. A list it leaves empty still yields
				// its group element, just with no children.
				this.cables = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();
				this.dataPoints = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
				this.articles = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
				this.ArticleGroupExports = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
				this.equipment = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
				this.ConnectorExports = new List<CategoryRecord>();
				this.files = new List<DocumentItem>();
				// Clearing comes before loading and building. A failure at any later point
				// therefore leaves the clipboard empty rather than holding its previous content.
				Clipboard.Clear();
				// Reset to 1 on every call. None of the loops in this method read it.
				this.pasteCounter = 1;
				xelement = new XElement(StringTable.sj(1641614799));
				// The item's GUID string becomes the first argument of LoadExportData.
				Guid guidItem = treeItem.GuidItem;
				string text = guidItem.ToString();
				string bf = AppEnvironment2.Instance().GetProjectFolder();
				// Despite its name, empty holds a string-table value. The descriptor path below
				// places this same value between the project folder, the parent GUID and the item
				// GUID.
				string empty = StringTable.sj(1641615171);
				guidItem = parentItem.GuidItem;
				// The load path is the project folder, then that value, then the grandparent GUID,
				// then a different closing string-table value. The descriptor path instead goes on
				// with the item GUID and its own closing value. Everything the loops emit depends
				// on this call having filled the fields that were reset above.
				this.LoadExportData(text, bf + empty + guidItem.ToString() + StringTable.sj(1641615227));
				// Records where the item lives, plus its name, description and GUID. XAttribute
				// rejects a null value with ArgumentNullException, so a null NameItem or
				// BeschreibungItem ends the method in the catch with nothing copied.
				XElement xelement2 = new XElement(StringTable.sj(1641657820),
					new object[] {
						new XAttribute(StringTable.sj(1641657751),
						AppEnvironment2.Instance().GetProjectFolder()
						+ StringTable.sj(1641615171)
						+ parentItem.GuidItem.ToString()
						+ StringTable.sj(1641615171)
						+ treeItem.GuidItem.ToString()
						+ StringTable.sj(1641615200)),
						new XAttribute(StringTable.sj(1641623901), treeItem.NameItem),
						new XAttribute(StringTable.sj(1641615134), treeItem.BeschreibungItem),
						new XAttribute(StringTable.sj(1641614921), treeItem.GuidItem)
					});
				xelement.Add(xelement2);
				// There is one container per record kind. The variable numbering matches the order
				// in which the containers are appended to the root at the end, not the order in
				// which the loops below fill them.
				XElement xelement3 = new XElement(StringTable.sj(1641627138));
				XElement xelement4 = new XElement(StringTable.sj(1641626835));
				XElement xelement5 = new XElement(StringTable.sj(1641627198));
				XElement xelement6 = new XElement(StringTable.sj(1641657800));
				XElement xelement7 = new XElement(StringTable.sj(1641614848));
				// This container collects connector records. Its element name is the same
				// string-table value used further down as the attribute key for the equipment
				// Funktionstext.
				XElement xelement8 = new XElement(StringTable.sj(1641611374));
				XElement xelement9 = new XElement(StringTable.sj(1641626869));
				// Each cable becomes one element. Its keys for page ID and ID reuse the
				// string-table values that every other record kind uses, so those two fields are
				// named the same across the whole snapshot.
				using (List<DiagramDesigner.Klassen.ExcelExport_Kabel>.Enumerator enumerator = this.cables.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DiagramDesigner.Klassen.ExcelExport_Kabel item = enumerator.Current;
						// The leading string.Empty gives the element an empty text node, so
						// ToString writes an explicit start and end tag instead of a self-closing
						// tag. Every attribute value here must be non-null, or XAttribute throws
						// and the whole copy is abandoned.
						XElement xelement10 = new XElement(StringTable.sj(1641628425), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item.SeitenID),
							new XAttribute(StringTable.sj(1641614921), item.KabelID),
							new XAttribute(StringTable.sj(1641613641), item.Vorzeichen),
							new XAttribute(StringTable.sj(1641614321), item.Zähler),
							new XAttribute(StringTable.sj(1641613623), item.Funktion),
							new XAttribute(StringTable.sj(1641624169), item.StartPunkt),
							new XAttribute(StringTable.sj(1641613690), item.Typ),
							new XAttribute(StringTable.sj(1641624474), item.Querschnitt),
							new XAttribute(StringTable.sj(1641624460), item.Spannung),
							new XAttribute(StringTable.sj(1641624507), item.Strom),
							new XAttribute(StringTable.sj(1641624503), item.Leistung),
							new XAttribute(StringTable.sj(1641624486), item.Länge),
							new XAttribute(StringTable.sj(1641613668), item.Bemerkung),
							new XAttribute(StringTable.sj(1641613684), item.Sonstiges),
							new XAttribute(StringTable.sj(1641612688), item.Gruppe),
							new XAttribute(StringTable.sj(1641624530), item.Verbraucher)
						});
						xelement3.Add(xelement10);
					}
				}
				// Equipment records follow the same pattern as cables. The ID comes from
				// BetriebsmittelID, and the two L_ values close the attribute list.
				using (List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>.Enumerator enumerator2 = this.equipment.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						DiagramDesigner.Klassen.ExcelExport_Betriebsmittel item2 = enumerator2.Current;
						XElement xelement11 = new XElement(StringTable.sj(1641628609), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item2.SeitenID),
							new XAttribute(StringTable.sj(1641614921), item2.BetriebsmittelID),
							new XAttribute(StringTable.sj(1641613641), item2.Vorzeichen),
							new XAttribute(StringTable.sj(1641614321), item2.Zähler),
							new XAttribute(StringTable.sj(1641611374), item2.Funktionstext),
							new XAttribute(StringTable.sj(1641611666), item2.TechnischeAngabe),
							new XAttribute(StringTable.sj(1641611388), item2.Graviertext),
							new XAttribute(StringTable.sj(1641611339), item2.Montageort),
							new XAttribute(StringTable.sj(1641624086), item2.L_Anlage),
							new XAttribute(StringTable.sj(1641625967), item2.L_Anlagenbeschreibung)
						});
						xelement7.Add(xelement11);
					}
				}
				// Connector records read page ID, ID, start, end and kind through getter methods,
				// while Beschreibung is read directly as a property.
				using (List<CategoryRecord>.Enumerator enumerator3 = this.ConnectorExports.GetEnumerator())
				{
					while (enumerator3.MoveNext())
					{
						CategoryRecord item3 = enumerator3.Current;
						XElement xelement12 = new XElement(StringTable.sj(1641657799), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item3.GetSeitenID()),
							new XAttribute(StringTable.sj(1641614921), item3.GetID()),
							new XAttribute(StringTable.sj(1641615302), item3.GetStart()),
							new XAttribute(StringTable.sj(1641615336), item3.GetEnde()),
							new XAttribute(StringTable.sj(1641615134), item3.Beschreibung),
							new XAttribute(StringTable.sj(1641613156), item3.GetArt())
						});
						xelement8.Add(xelement12);
					}
				}
				using (List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>.Enumerator enumerator4 = this.dataPoints.GetEnumerator())
				{
					while (enumerator4.MoveNext())
					{
						DiagramDesigner.Klassen.ExcelExport_Datenpunkt item4 = enumerator4.Current;
						// This element is created empty and filled with Add afterwards. Since it
						// gets no string.Empty content, a data point element serializes as a
						// self-closing tag, unlike the other record kinds.
						XElement xelement13 = new XElement(StringTable.sj(1641651439));
						xelement13.Add(new object[]
						{
							new XAttribute(StringTable.sj(1641614277), item4.SeitenID),
							new XAttribute(StringTable.sj(1641614921), item4.DatenpunktID),
							new XAttribute(StringTable.sj(1641613343), item4.RelationID),
							new XAttribute(StringTable.sj(1641613577), item4.Art),
							new XAttribute(StringTable.sj(1641613571), item4.Kommunikation),
							new XAttribute(StringTable.sj(1641613623), item4.Funktion),
							new XAttribute(StringTable.sj(1641613606), item4.FunktionKurz),
							new XAttribute(StringTable.sj(1641614996), item4.Signal),
							new XAttribute(StringTable.sj(1641613641), item4.Vorzeichen),
							new XAttribute(StringTable.sj(1641614321), item4.Zähler),
							new XAttribute(StringTable.sj(1641613690), item4.Typ),
							new XAttribute(StringTable.sj(1641613684), item4.Sonstiges),
							new XAttribute(StringTable.sj(1641613668), item4.Bemerkung),
							new XAttribute(StringTable.sj(1641657840), item4.Funktion_Funktionsliste),
							new XAttribute(StringTable.sj(1641657629), item4.Zusatzfeld)
						});
						xelement4.Add(xelement13);
					}
				}
				// Articles and the article group list use the same record type and an identical
				// attribute list; only the element name differs. A change to one attribute set has
				// to be mirrored in the other to keep the two record kinds alike.
				using (List<DiagramDesigner.Klassen.ExcelExport_Artikel>.Enumerator enumerator5 = this.articles.GetEnumerator())
				{
					while (enumerator5.MoveNext())
					{
						DiagramDesigner.Klassen.ExcelExport_Artikel item5 = enumerator5.Current;
						XElement xelement14 = new XElement(StringTable.sj(1641624516), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item5.SeitenID),
							new XAttribute(StringTable.sj(1641614921), item5.ArtikelID),
							new XAttribute(StringTable.sj(1641624565), item5.Bezeichnung),
							new XAttribute(StringTable.sj(1641615134), item5.Beschreibung),
							new XAttribute(StringTable.sj(1641624551), item5.Produktgruppe),
							new XAttribute(StringTable.sj(1641624331), item5.Menge),
							new XAttribute(StringTable.sj(1641624327), item5.Hersteller),
							new XAttribute(StringTable.sj(1641624360), item5.HerstellerKurz),
							new XAttribute(StringTable.sj(1641624413), item5.Lieferant),
							new XAttribute(StringTable.sj(1641624397), item5.Bestellnummer),
							new XAttribute(StringTable.sj(1641624433), item5.EAN),
							new XAttribute(StringTable.sj(1641624427), item5.Datenblatt),
							new XAttribute(StringTable.sj(1641623708), item5.Bauseits),
							new XAttribute(StringTable.sj(1641623691), item5.LvKurz),
							new XAttribute(StringTable.sj(1641623736), item5.LvLang),
							new XAttribute(StringTable.sj(1641613668), item5.Bemerkung),
							new XAttribute(StringTable.sj(1641613684), item5.Sonstiges),
							new XAttribute(StringTable.sj(1641624148), item5.ZF1),
							new XAttribute(StringTable.sj(1641624142), item5.ZF2),
							new XAttribute(StringTable.sj(1641623733), item5.Schein),
							new XAttribute(StringTable.sj(1641623714), item5.Einheit),
							new XAttribute(StringTable.sj(1641623760), item5.EP),
							new XAttribute(StringTable.sj(1641623753), item5.Bereich),
							new XAttribute(StringTable.sj(1641623751), item5.Positionsart),
							new XAttribute(StringTable.sj(1641623786), item5.Datei1Funktion),
							new XAttribute(StringTable.sj(1641623583), item5.Datei1Pfad),
							new XAttribute(StringTable.sj(1641623552), item5.Datei2Funktion),
							new XAttribute(StringTable.sj(1641623605), item5.Datei2Pfad),
							new XAttribute(StringTable.sj(1641623590), item5.Datei3Funktion),
							new XAttribute(StringTable.sj(1641623627), item5.Datei3Pfad),
							new XAttribute(StringTable.sj(1641623676), item5.Datei4Funktion),
							new XAttribute(StringTable.sj(1641623649), item5.Datei4Pfad),
							new XAttribute(StringTable.sj(1641613623), item5.Funktion),
							new XAttribute(StringTable.sj(1641624460), item5.Spannung),
							new XAttribute(StringTable.sj(1641624507), item5.Strom),
							new XAttribute(StringTable.sj(1641624503), item5.Leistung),
							new XAttribute(StringTable.sj(1641623954), item5.FX1),
							new XAttribute(StringTable.sj(1641623948), item5.FX2),
							new XAttribute(StringTable.sj(1641623942), item5.FX3),
							new XAttribute(StringTable.sj(1641623984), item5.FX4),
							new XAttribute(StringTable.sj(1641623978), item5.FX5),
							new XAttribute(StringTable.sj(1641623972), item5.FX6),
							new XAttribute(StringTable.sj(1641624030), item5.FX7),
							new XAttribute(StringTable.sj(1641624008), item5.FX8),
							new XAttribute(StringTable.sj(1641624002), item5.FX9),
							new XAttribute(StringTable.sj(1641624060), item5.FX10),
							new XAttribute(StringTable.sj(1641624055), item5.FX11),
							new XAttribute(StringTable.sj(1641624034), item5.FX12),
							new XAttribute(StringTable.sj(1641623837), item5.FX13),
							new XAttribute(StringTable.sj(1641623816), item5.FX14),
							new XAttribute(StringTable.sj(1641623811), item5.FX15)
						});
						xelement5.Add(xelement14);
					}
				}
				// Same attribute layout as the article loop above, but written under the article
				// group element name into its own container.
				using (List<DiagramDesigner.Klassen.ExcelExport_Artikel>.Enumerator enumerator6 = this.ArticleGroupExports.GetEnumerator())
				{
					while (enumerator6.MoveNext())
					{
						DiagramDesigner.Klassen.ExcelExport_Artikel item6 = enumerator6.Current;
						XElement xelement15 = new XElement(StringTable.sj(1641623870), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item6.SeitenID),
							new XAttribute(StringTable.sj(1641614921), item6.ArtikelID),
							new XAttribute(StringTable.sj(1641624565), item6.Bezeichnung),
							new XAttribute(StringTable.sj(1641615134), item6.Beschreibung),
							new XAttribute(StringTable.sj(1641624551), item6.Produktgruppe),
							new XAttribute(StringTable.sj(1641624331), item6.Menge),
							new XAttribute(StringTable.sj(1641624327), item6.Hersteller),
							new XAttribute(StringTable.sj(1641624360), item6.HerstellerKurz),
							new XAttribute(StringTable.sj(1641624413), item6.Lieferant),
							new XAttribute(StringTable.sj(1641624397), item6.Bestellnummer),
							new XAttribute(StringTable.sj(1641624433), item6.EAN),
							new XAttribute(StringTable.sj(1641624427), item6.Datenblatt),
							new XAttribute(StringTable.sj(1641623708), item6.Bauseits),
							new XAttribute(StringTable.sj(1641623691), item6.LvKurz),
							new XAttribute(StringTable.sj(1641623736), item6.LvLang),
							new XAttribute(StringTable.sj(1641613668), item6.Bemerkung),
							new XAttribute(StringTable.sj(1641613684), item6.Sonstiges),
							new XAttribute(StringTable.sj(1641624148), item6.ZF1),
							new XAttribute(StringTable.sj(1641624142), item6.ZF2),
							new XAttribute(StringTable.sj(1641623733), item6.Schein),
							new XAttribute(StringTable.sj(1641623714), item6.Einheit),
							new XAttribute(StringTable.sj(1641623760), item6.EP),
							new XAttribute(StringTable.sj(1641623753), item6.Bereich),
							new XAttribute(StringTable.sj(1641623751), item6.Positionsart),
							new XAttribute(StringTable.sj(1641623786), item6.Datei1Funktion),
							new XAttribute(StringTable.sj(1641623583), item6.Datei1Pfad),
							new XAttribute(StringTable.sj(1641623552), item6.Datei2Funktion),
							new XAttribute(StringTable.sj(1641623605), item6.Datei2Pfad),
							new XAttribute(StringTable.sj(1641623590), item6.Datei3Funktion),
							new XAttribute(StringTable.sj(1641623627), item6.Datei3Pfad),
							new XAttribute(StringTable.sj(1641623676), item6.Datei4Funktion),
							new XAttribute(StringTable.sj(1641623649), item6.Datei4Pfad),
							new XAttribute(StringTable.sj(1641613623), item6.Funktion),
							new XAttribute(StringTable.sj(1641624460), item6.Spannung),
							new XAttribute(StringTable.sj(1641624507), item6.Strom),
							new XAttribute(StringTable.sj(1641624503), item6.Leistung),
							new XAttribute(StringTable.sj(1641623954), item6.FX1),
							new XAttribute(StringTable.sj(1641623948), item6.FX2),
							new XAttribute(StringTable.sj(1641623942), item6.FX3),
							new XAttribute(StringTable.sj(1641623984), item6.FX4),
							new XAttribute(StringTable.sj(1641623978), item6.FX5),
							new XAttribute(StringTable.sj(1641623972), item6.FX6),
							new XAttribute(StringTable.sj(1641624030), item6.FX7),
							new XAttribute(StringTable.sj(1641624008), item6.FX8),
							new XAttribute(StringTable.sj(1641624002), item6.FX9),
							new XAttribute(StringTable.sj(1641624060), item6.FX10),
							new XAttribute(StringTable.sj(1641624055), item6.FX11),
							new XAttribute(StringTable.sj(1641624034), item6.FX12),
							new XAttribute(StringTable.sj(1641623837), item6.FX13),
							new XAttribute(StringTable.sj(1641623816), item6.FX14),
							new XAttribute(StringTable.sj(1641623811), item6.FX15)
						});
						xelement6.Add(xelement15);
					}
				}
				// Each DocumentItem contributes page ID, ID, name, description, path and function.
				// It also adds its DateiNameErsetzen and DateiNameAnfuegen values and the results
				// of IsActive and GetLink.
				using (List<DocumentItem>.Enumerator enumerator7 = this.files.GetEnumerator())
				{
					while (enumerator7.MoveNext())
					{
						DocumentItem item7 = enumerator7.Current;
						XElement xelement16 = new XElement(StringTable.sj(1641657622), new object[]
						{
							string.Empty,
							new XAttribute(StringTable.sj(1641614277), item7.GetPageId()),
							new XAttribute(StringTable.sj(1641614921), item7.GetID()),
							new XAttribute(StringTable.sj(1641623901), item7.Name),
							new XAttribute(StringTable.sj(1641615134), item7.Beschreibung),
							new XAttribute(StringTable.sj(1641623880), item7.Pfad),
							new XAttribute(StringTable.sj(1641613623), item7.Funktion),
							new XAttribute(StringTable.sj(1641623875), item7.DateiNameErsetzen),
							new XAttribute(StringTable.sj(1641623915), item7.DateiNameAnfuegen),
							new XAttribute(StringTable.sj(1641625235), item7.IsActive()),
							new XAttribute(StringTable.sj(1641625275), item7.GetLink())
						});
						xelement9.Add(xelement16);
					}
				}
				// Append order fixes the output: after the descriptor come cables, then data
				// points, articles, article groups, equipment, connectors and files. For example,
				// with two cables and no data points, the root holds the descriptor, a cable group
				// with two children, an empty data point group, and so on. Containers are attached
				// only after they are filled, so each is added once, complete.
				xelement.Add(xelement3);
				xelement.Add(xelement4);
				xelement.Add(xelement5);
				xelement.Add(xelement6);
				xelement.Add(xelement7);
				xelement.Add(xelement8);
				// The file group is added last. Only after this step does the serialized root go
				// to the clipboard.
				xelement.Add(xelement9);
				// The XElement's text is handed over under the text format. Nothing is placed on
				// the clipboard unless every step above succeeded.
				Clipboard.SetData(DataFormats.Text, xelement.ToString());
			}
			catch (Exception)
			{
			}
		}
	}
}
