/*
 * Rebuilds a copied page from XML text on the clipboard. It checks the XML, copies the page's
 * backing file into the project folder under a fresh page GUID, and adds a new tree node for the
 * page. It then turns the child elements of several container elements into rows for the window's
 * shared list fields (equipment, dataPoints, cables, articles, ArticleGroupExports, files,
 * ConnectorExports), each stamped with the new page GUID. Those fields are reset at the start of
 * every call, so afterwards they hold only the rows of the latest paste. Export and tree refresh
 * run only once every list is filled, and any exception along the way ends the paste with a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using DiagramDesigner;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using Rhetos.Utilities;
using SharpVectors.Converters;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow
	{





		/// <summary>
		/// Expects item to be a tree node whose Parent is a DocumentTreeItem. The new page node is
		/// added to item.Items, while the file copy and the export path use the parent's GuidItem
		/// as a folder name. Returns with nothing created when the clipboard holds no text, the
		/// text is empty, there is no page element under the root, or any page element names a file
		/// that does not exist.
		/// </summary>
		public void PasteFromClipboard2(DocumentTreeItem item)
		{
			// The as-cast gives null when Parent is missing or of another type. That null is first
			// used when the copy path is built, where the NullReferenceException is caught below
			// and shown as a message.
			var parentItem = item.Parent as DocumentTreeItem;

			// The lists are replaced before any check. A paste that returns early therefore still
			// leaves all seven lists empty rather than holding rows from an earlier paste.
			cables = new List<ExcelExport_Kabel>();
			dataPoints = new List<ExcelExport_Datenpunkt>();
			articles = new List<ExcelExport_Artikel>();
			ArticleGroupExports = new List<ExcelExport_Artikel>();
			equipment = new List<ExcelExport_Betriebsmittel>();
			ConnectorExports = new List<CategoryRecord>();
			files = new List<DocumentItem>();

			// Only text clipboard content is considered. Any other format ends the call with
			// nothing changed except the list reset above.
			if (!Clipboard.ContainsData(DataFormats.Text)) return;

			try
			{
				// GetData returns object, and the as-cast turns non-string data into null, which
				// the next check treats the same as empty text.
				var clipboardText = Clipboard.GetData(DataFormats.Text) as string;
				if (string.IsNullOrEmpty(clipboardText)) return;
				// XElement.Load throws an XmlException on text that is not well-formed XML. That
				// exception lands in the catch and is reported to the user.
				var root = System.Xml.Linq.XElement.Load(new StringReader(clipboardText));
				if (root == null) return;
				// At least one page element must sit directly under the root. Only direct children
				// are searched, not deeper descendants.
				if (!root.Elements(StringTable.Get(1641657820)).Any()) return;
				// Every page element must point to an existing file before anything is created, so
				// one missing file aborts the whole paste. Attribute returns null when the
				// attribute is absent, and reading .Value then throws into the catch. Below, only
				// the first page element is used for the name, the description and the file copy.
				foreach (var pageElement in root.Elements(StringTable.Get(1641657820))) if (!File.Exists(pageElement.Attribute(StringTable.Get(1641657751)).Value)) return;
				// A fresh GUID per paste keeps each pasted page distinct from its source and from
				// earlier pastes. It names the copied file and is written into the page id of
				// every row built below.
				var pageGuid = Guid.NewGuid();
				var newItem = new DocumentTreeItem();
				// The name is the first page element's attribute, then a fixed table string, then
				// the current pasteCounter. For example, with pasteCounter at 3 the name ends in
				// "3". The counter rises only after a paste completes, so a failed paste leaves
				// the next paste with the same number.
				newItem.NameItem = root.Element(StringTable.Get(1641657820)).Attribute(StringTable.Get(1641623901)).Value + StringTable.Get(1641657776) + pasteCounter;
				newItem.BeschreibungItem = root.Element(StringTable.Get(1641657820)).Attribute(StringTable.Get(1641615134)).Value;
				newItem.HinweisItem = root.Element(StringTable.Get(1641657820)).Attribute(StringTable.Get(1641615134)).Value;
				newItem.FunktionItem = StringTable.Get(1641657412);
				newItem.GuidItem = pageGuid;
				newItem.Seite = StringTable.Get(1641621701);
				newItem.Zähler = StringTable.Get(1641621701);
				newItem.LinkItem = string.Empty;
				newItem.ImgItem = StringTable.Get(1641657615);
				// The source path is read again from the first page element; the existence check
				// above has already covered it.
				var sourcePath = root.Element(StringTable.Get(1641657820)).Attribute(StringTable.Get(1641657751)).Value;
				// File.Copy without the overwrite flag throws if the target already exists;
				// because the name contains the new page GUID, it is fresh unless that file is
				// already present. The copy runs before the node is added and before the element
				// loops, so a later exception leaves the copied file and the new node in place.
				File.Copy(sourcePath, AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + parentItem.GuidItem + StringTable.Get(1641615171) + pageGuid + StringTable.Get(1641615200));
				// Because the node is added only after the copy, a failed copy adds no node.
				item.Items.Add(newItem);
				// Each loop walks the children of one named container element under the root.
				// Elements nested anywhere else are ignored, and a missing container simply yields
				// no rows. Every attribute read uses .Value directly, so a row element lacking any
				// listed attribute throws and ends the paste there, while rows from earlier loops
				// stay in their lists.
				foreach (var equipmentElement in root.Elements(StringTable.Get(1641614848)).Elements(StringTable.Get(1641628609)))
				{
					var equipmentList = equipment;
					var equipmentRow = new ExcelExport_Betriebsmittel { SeitenID = pageGuid.ToString() };
					// new Guid(...).ToString() parses the id and rewrites it in the standard
					// lowercase hyphenated form, so braces or uppercase in the XML are normalized.
					// A malformed id throws a FormatException.
					equipmentRow.BetriebsmittelID = new Guid(equipmentElement.Attribute(StringTable.Get(1641614921)).Value).ToString();
					equipmentRow.Vorzeichen = equipmentElement.Attribute(StringTable.Get(1641613641)).Value;
					equipmentRow.Zähler = equipmentElement.Attribute(StringTable.Get(1641614321)).Value;
					equipmentRow.Funktionstext = equipmentElement.Attribute(StringTable.Get(1641611374)).Value;
					equipmentRow.Graviertext = equipmentElement.Attribute(StringTable.Get(1641611388)).Value;
					equipmentRow.Montageort = equipmentElement.Attribute(StringTable.Get(1641611339)).Value;
					equipmentRow.TechnischeAngabe = equipmentElement.Attribute(StringTable.Get(1641611666)).Value;
					equipmentRow.L_Anlage = equipmentElement.Attribute(StringTable.Get(1641624086)).Value;
					equipmentRow.L_Anlagenbeschreibung = equipmentElement.Attribute(StringTable.Get(1641625967)).Value;
					// Anlage, AnlageBeschreibung and Gewerk are not read from the XML and start as
					// empty strings.
					equipmentRow.Anlage = string.Empty;
					equipmentRow.AnlageBeschreibung = string.Empty;
					equipmentRow.Gewerk = string.Empty;
					equipmentList.Add(equipmentRow);
				}
				foreach (var dataPointElement in root.Elements(StringTable.Get(1641626835)).Elements(StringTable.Get(1641651439)))
				{
					var dataPointList = dataPoints;
					var dataPointRow = new ExcelExport_Datenpunkt { SeitenID = pageGuid.ToString() };
					// The id follows the same parse-and-normalize rule as the equipment ids.
					dataPointRow.DatenpunktID = new Guid(dataPointElement.Attribute(StringTable.Get(1641614921)).Value).ToString();
					// RelationID is not read from the XML. Each pasted data point gets a new
					// random value, so pasting the same clipboard twice yields different
					// RelationID values.
					dataPointRow.RelationID = Guid.NewGuid().ToString();
					dataPointRow.Anlage = string.Empty;
					dataPointRow.AnlageBeschreibung = string.Empty;
					dataPointRow.Gewerk = string.Empty;
					// The Betriebsmittel_ columns stay empty here; they are not looked up from the
					// equipment rows built above.
					dataPointRow.Betriebsmittel_Vorzeichen = string.Empty;
					dataPointRow.Betriebsmittel_Zähler = string.Empty;
					dataPointRow.Betriebsmittel_Funktionstext = string.Empty;
					dataPointRow.Betriebsmittel_Graviertext = string.Empty;
					dataPointRow.Betriebsmittel_Montageort = string.Empty;
					dataPointRow.Betriebsmittel_TechnischeAngabe = string.Empty;
					dataPointRow.Art = dataPointElement.Attribute(StringTable.Get(1641613577)).Value;
					dataPointRow.Kommunikation = dataPointElement.Attribute(StringTable.Get(1641613571)).Value;
					dataPointRow.Funktion = dataPointElement.Attribute(StringTable.Get(1641613623)).Value;
					dataPointRow.FunktionKurz = dataPointElement.Attribute(StringTable.Get(1641613606)).Value;
					dataPointRow.Vorzeichen = dataPointElement.Attribute(StringTable.Get(1641613641)).Value;
					dataPointRow.Zähler = dataPointElement.Attribute(StringTable.Get(1641614321)).Value;
					dataPointRow.Typ = dataPointElement.Attribute(StringTable.Get(1641613690)).Value;
					dataPointRow.Sonstiges = dataPointElement.Attribute(StringTable.Get(1641613684)).Value;
					dataPointRow.Bemerkung = dataPointElement.Attribute(StringTable.Get(1641613668)).Value;
					dataPointRow.Funktion_Funktionsliste = dataPointElement.Attribute(StringTable.Get(1641657840)).Value;
					dataPointRow.Zusatzfeld = dataPointElement.Attribute(StringTable.Get(1641657629)).Value;
					dataPointRow.Signal = dataPointElement.Attribute(StringTable.Get(1641614996)).Value;
					dataPointList.Add(dataPointRow);
				}
				foreach (var cableElement in root.Elements(StringTable.Get(1641627138)).Elements(StringTable.Get(1641628425)))
				{
					var cableList = cables;
					var cableRow = new ExcelExport_Kabel { SeitenID = pageGuid.ToString() };
					cableRow.KabelID = new Guid(cableElement.Attribute(StringTable.Get(1641614921)).Value).ToString();
					cableRow.Vorzeichen = cableElement.Attribute(StringTable.Get(1641613641)).Value;
					cableRow.Zähler = cableElement.Attribute(StringTable.Get(1641614321)).Value;
					cableRow.Gruppe = cableElement.Attribute(StringTable.Get(1641612688)).Value;
					cableRow.Funktion = cableElement.Attribute(StringTable.Get(1641613623)).Value;
					cableRow.StartPunkt = cableElement.Attribute(StringTable.Get(1641624169)).Value;
					cableRow.Typ = cableElement.Attribute(StringTable.Get(1641613690)).Value;
					cableRow.Querschnitt = cableElement.Attribute(StringTable.Get(1641624474)).Value;
					cableRow.Spannung = cableElement.Attribute(StringTable.Get(1641624460)).Value;
					cableRow.Strom = cableElement.Attribute(StringTable.Get(1641624507)).Value;
					cableRow.Leistung = cableElement.Attribute(StringTable.Get(1641624503)).Value;
					cableRow.Länge = cableElement.Attribute(StringTable.Get(1641624486)).Value;
					cableRow.Bemerkung = cableElement.Attribute(StringTable.Get(1641613668)).Value;
					cableRow.Sonstiges = cableElement.Attribute(StringTable.Get(1641613684)).Value;
					// The flag is true only when the attribute equals the fixed table string
					// exactly. String == is ordinal and case-sensitive, so any other value,
					// including one that differs only in case, gives false.
					cableRow.Verbraucher = cableElement.Attribute(StringTable.Get(1641624530)).Value == StringTable.Get(1641657639);
					cableRow.Anlage = string.Empty;
					cableRow.AnlageBeschreibung = string.Empty;
					cableRow.Gewerk = string.Empty;
					cableRow.Betriebsmittel_Vorzeichen = string.Empty;
					cableRow.Betriebsmittel_Zähler = string.Empty;
					cableRow.Betriebsmittel_Funktionstext = string.Empty;
					cableRow.Betriebsmittel_Graviertext = string.Empty;
					cableRow.Betriebsmittel_Montageort = string.Empty;
					cableRow.Betriebsmittel_TechnischeAngabe = string.Empty;
					cableList.Add(cableRow);
				}
				// Article rows read the same attribute set as the group loop below. Both build
				// ExcelExport_Artikel objects and differ only in their container and child element
				// names and in the list that receives them.
				foreach (var articleElement in root.Elements(StringTable.Get(1641627198)).Elements(StringTable.Get(1641624516)))
				{
					var articleList = articles;
					var articleRow = new ExcelExport_Artikel { SeitenID = pageGuid.ToString() };
					articleRow.ArtikelID = new Guid(articleElement.Attribute(StringTable.Get(1641614921)).Value).ToString();
					articleRow.Produktgruppe = articleElement.Attribute(StringTable.Get(1641624551)).Value;
					articleRow.Bezeichnung = articleElement.Attribute(StringTable.Get(1641624565)).Value;
					articleRow.Beschreibung = articleElement.Attribute(StringTable.Get(1641615134)).Value;
					articleRow.Menge = articleElement.Attribute(StringTable.Get(1641624331)).Value;
					articleRow.Einheit = articleElement.Attribute(StringTable.Get(1641623714)).Value;
					articleRow.EP = articleElement.Attribute(StringTable.Get(1641623760)).Value;
					articleRow.Hersteller = articleElement.Attribute(StringTable.Get(1641624327)).Value;
					articleRow.HerstellerKurz = articleElement.Attribute(StringTable.Get(1641624360)).Value;
					articleRow.Lieferant = articleElement.Attribute(StringTable.Get(1641624413)).Value;
					articleRow.Bestellnummer = articleElement.Attribute(StringTable.Get(1641624397)).Value;
					articleRow.EAN = articleElement.Attribute(StringTable.Get(1641624433)).Value;
					// Datenblatt is always empty for pasted articles, while the Datei1Pfad to
					// Datei4Pfad paths are copied as plain text.
					articleRow.Datenblatt = string.Empty;
					// Bauseits and, further down, Schein use the same exact-match comparison as
					// the cable flag.
					articleRow.Bauseits = articleElement.Attribute(StringTable.Get(1641623708)).Value == StringTable.Get(1641657639);
					articleRow.Spannung = articleElement.Attribute(StringTable.Get(1641624460)).Value;
					articleRow.Strom = articleElement.Attribute(StringTable.Get(1641624507)).Value;
					articleRow.Leistung = articleElement.Attribute(StringTable.Get(1641624503)).Value;
					articleRow.Bemerkung = articleElement.Attribute(StringTable.Get(1641613668)).Value;
					articleRow.Sonstiges = articleElement.Attribute(StringTable.Get(1641613684)).Value;
					articleRow.Bereich = articleElement.Attribute(StringTable.Get(1641623753)).Value;
					articleRow.Positionsart = articleElement.Attribute(StringTable.Get(1641623751)).Value;
					articleRow.LvKurz = articleElement.Attribute(StringTable.Get(1641623691)).Value;
					articleRow.LvLang = articleElement.Attribute(StringTable.Get(1641623736)).Value;
					articleRow.Datei1Funktion = articleElement.Attribute(StringTable.Get(1641623786)).Value;
					articleRow.Datei1Pfad = articleElement.Attribute(StringTable.Get(1641623583)).Value;
					articleRow.Datei2Funktion = articleElement.Attribute(StringTable.Get(1641623552)).Value;
					articleRow.Datei2Pfad = articleElement.Attribute(StringTable.Get(1641623605)).Value;
					articleRow.Datei3Funktion = articleElement.Attribute(StringTable.Get(1641623590)).Value;
					articleRow.Datei3Pfad = articleElement.Attribute(StringTable.Get(1641623627)).Value;
					articleRow.Datei4Funktion = articleElement.Attribute(StringTable.Get(1641623676)).Value;
					articleRow.Datei4Pfad = articleElement.Attribute(StringTable.Get(1641623649)).Value;
					articleRow.Funktion = articleElement.Attribute(StringTable.Get(1641613623)).Value;
					articleRow.Schein = articleElement.Attribute(StringTable.Get(1641623733)).Value == StringTable.Get(1641657639);
					articleRow.ZF1 = articleElement.Attribute(StringTable.Get(1641624148)).Value;
					articleRow.ZF2 = articleElement.Attribute(StringTable.Get(1641624142)).Value;
					articleRow.FX1 = articleElement.Attribute(StringTable.Get(1641623954)).Value;
					articleRow.FX2 = articleElement.Attribute(StringTable.Get(1641623948)).Value;
					articleRow.FX3 = articleElement.Attribute(StringTable.Get(1641623942)).Value;
					articleRow.FX4 = articleElement.Attribute(StringTable.Get(1641623984)).Value;
					articleRow.FX5 = articleElement.Attribute(StringTable.Get(1641623978)).Value;
					articleRow.FX6 = articleElement.Attribute(StringTable.Get(1641623972)).Value;
					articleRow.FX7 = articleElement.Attribute(StringTable.Get(1641624030)).Value;
					articleRow.FX8 = articleElement.Attribute(StringTable.Get(1641624008)).Value;
					articleRow.FX9 = articleElement.Attribute(StringTable.Get(1641624002)).Value;
					articleRow.FX10 = articleElement.Attribute(StringTable.Get(1641624060)).Value;
					articleRow.FX11 = articleElement.Attribute(StringTable.Get(1641624055)).Value;
					articleRow.FX12 = articleElement.Attribute(StringTable.Get(1641624034)).Value;
					articleRow.FX13 = articleElement.Attribute(StringTable.Get(1641623837)).Value;
					articleRow.FX14 = articleElement.Attribute(StringTable.Get(1641623816)).Value;
					articleRow.FX15 = articleElement.Attribute(StringTable.Get(1641623811)).Value;
					articleRow.Anlage = string.Empty;
					articleRow.AnlageBeschreibung = string.Empty;
					articleRow.Gewerk = string.Empty;
					articleRow.Betriebsmittel_Vorzeichen = string.Empty;
					articleRow.Betriebsmittel_Zähler = string.Empty;
					articleRow.Betriebsmittel_Funktionstext = string.Empty;
					articleRow.Betriebsmittel_Graviertext = string.Empty;
					articleRow.Betriebsmittel_Montageort = string.Empty;
					articleRow.Betriebsmittel_TechnischeAngabe = string.Empty;
					articleList.Add(articleRow);
				}
				foreach (var groupElement in root.Elements(StringTable.Get(1641657800)).Elements(StringTable.Get(1641623870)))
				{
					// Group rows go to ArticleGroupExports, which keeps them apart from the plain
					// rows in articles.
					var groupList = ArticleGroupExports;
					var groupRow = new ExcelExport_Artikel { SeitenID = pageGuid.ToString() };
					groupRow.ArtikelID = new Guid(groupElement.Attribute(StringTable.Get(1641614921)).Value).ToString();
					groupRow.Produktgruppe = groupElement.Attribute(StringTable.Get(1641624551)).Value;
					groupRow.Bezeichnung = groupElement.Attribute(StringTable.Get(1641624565)).Value;
					groupRow.Beschreibung = groupElement.Attribute(StringTable.Get(1641615134)).Value;
					groupRow.Menge = groupElement.Attribute(StringTable.Get(1641624331)).Value;
					groupRow.Einheit = groupElement.Attribute(StringTable.Get(1641623714)).Value;
					groupRow.EP = groupElement.Attribute(StringTable.Get(1641623760)).Value;
					groupRow.Hersteller = groupElement.Attribute(StringTable.Get(1641624327)).Value;
					groupRow.HerstellerKurz = groupElement.Attribute(StringTable.Get(1641624360)).Value;
					groupRow.Lieferant = groupElement.Attribute(StringTable.Get(1641624413)).Value;
					groupRow.Bestellnummer = groupElement.Attribute(StringTable.Get(1641624397)).Value;
					groupRow.EAN = groupElement.Attribute(StringTable.Get(1641624433)).Value;
					groupRow.Datenblatt = string.Empty;
					groupRow.Bauseits = groupElement.Attribute(StringTable.Get(1641623708)).Value == StringTable.Get(1641657639);
					groupRow.Spannung = groupElement.Attribute(StringTable.Get(1641624460)).Value;
					groupRow.Strom = groupElement.Attribute(StringTable.Get(1641624507)).Value;
					groupRow.Leistung = groupElement.Attribute(StringTable.Get(1641624503)).Value;
					groupRow.Bemerkung = groupElement.Attribute(StringTable.Get(1641613668)).Value;
					groupRow.Sonstiges = groupElement.Attribute(StringTable.Get(1641613684)).Value;
					groupRow.Bereich = groupElement.Attribute(StringTable.Get(1641623753)).Value;
					groupRow.Positionsart = groupElement.Attribute(StringTable.Get(1641623751)).Value;
					groupRow.LvKurz = groupElement.Attribute(StringTable.Get(1641623691)).Value;
					groupRow.LvLang = groupElement.Attribute(StringTable.Get(1641623736)).Value;
					groupRow.Datei1Funktion = groupElement.Attribute(StringTable.Get(1641623786)).Value;
					groupRow.Datei1Pfad = groupElement.Attribute(StringTable.Get(1641623583)).Value;
					groupRow.Datei2Funktion = groupElement.Attribute(StringTable.Get(1641623552)).Value;
					groupRow.Datei2Pfad = groupElement.Attribute(StringTable.Get(1641623605)).Value;
					groupRow.Datei3Funktion = groupElement.Attribute(StringTable.Get(1641623590)).Value;
					groupRow.Datei3Pfad = groupElement.Attribute(StringTable.Get(1641623627)).Value;
					groupRow.Datei4Funktion = groupElement.Attribute(StringTable.Get(1641623676)).Value;
					groupRow.Datei4Pfad = groupElement.Attribute(StringTable.Get(1641623649)).Value;
					groupRow.Funktion = groupElement.Attribute(StringTable.Get(1641613623)).Value;
					groupRow.Schein = groupElement.Attribute(StringTable.Get(1641623733)).Value == StringTable.Get(1641657639);
					groupRow.ZF1 = groupElement.Attribute(StringTable.Get(1641624148)).Value;
					groupRow.ZF2 = groupElement.Attribute(StringTable.Get(1641624142)).Value;
					groupRow.FX1 = groupElement.Attribute(StringTable.Get(1641623954)).Value;
					groupRow.FX2 = groupElement.Attribute(StringTable.Get(1641623948)).Value;
					groupRow.FX3 = groupElement.Attribute(StringTable.Get(1641623942)).Value;
					groupRow.FX4 = groupElement.Attribute(StringTable.Get(1641623984)).Value;
					groupRow.FX5 = groupElement.Attribute(StringTable.Get(1641623978)).Value;
					groupRow.FX6 = groupElement.Attribute(StringTable.Get(1641623972)).Value;
					groupRow.FX7 = groupElement.Attribute(StringTable.Get(1641624030)).Value;
					groupRow.FX8 = groupElement.Attribute(StringTable.Get(1641624008)).Value;
					groupRow.FX9 = groupElement.Attribute(StringTable.Get(1641624002)).Value;
					groupRow.FX10 = groupElement.Attribute(StringTable.Get(1641624060)).Value;
					groupRow.FX11 = groupElement.Attribute(StringTable.Get(1641624055)).Value;
					groupRow.FX12 = groupElement.Attribute(StringTable.Get(1641624034)).Value;
					groupRow.FX13 = groupElement.Attribute(StringTable.Get(1641623837)).Value;
					groupRow.FX14 = groupElement.Attribute(StringTable.Get(1641623816)).Value;
					groupRow.FX15 = groupElement.Attribute(StringTable.Get(1641623811)).Value;
					groupRow.Anlage = string.Empty;
					groupRow.AnlageBeschreibung = string.Empty;
					groupRow.Gewerk = string.Empty;
					groupRow.Betriebsmittel_Vorzeichen = string.Empty;
					groupRow.Betriebsmittel_Zähler = string.Empty;
					groupRow.Betriebsmittel_Funktionstext = string.Empty;
					groupRow.Betriebsmittel_Graviertext = string.Empty;
					groupRow.Betriebsmittel_Montageort = string.Empty;
					groupRow.Betriebsmittel_TechnischeAngabe = string.Empty;
					groupList.Add(groupRow);
				}
				foreach (var fileElement in root.Elements(StringTable.Get(1641626869)).Elements(StringTable.Get(1641657622)))
				{
					var fileList = files;
					// File rows are DocumentItem objects, filled partly through setter methods.
					// SetPageId ties each one to the new page GUID, just as the id field does on
					// the other rows.
					var fileRow = new DocumentItem();
					fileRow.SetPageId(pageGuid.ToString());
					fileRow.SetFileId(new Guid(fileElement.Attribute(StringTable.Get(1641614921)).Value).ToString());
					fileRow.Anlage = string.Empty;
					fileRow.AnlageBeschreibung = string.Empty;
					fileRow.SetTrade(string.Empty);
					fileRow.Name = fileElement.Attribute(StringTable.Get(1641623901)).Value;
					fileRow.Beschreibung = fileElement.Attribute(StringTable.Get(1641615134)).Value;
					// Pfad is copied as the text from the XML. Unlike the page file, these paths
					// are neither checked for existence nor copied.
					fileRow.Pfad = fileElement.Attribute(StringTable.Get(1641623880)).Value;
					fileRow.Funktion = fileElement.Attribute(StringTable.Get(1641613623)).Value;
					// DateiNameErsetzen, DateiNameAnfuegen and the active flag use the same exact
					// string comparison, so each is false unless its attribute matches precisely.
					fileRow.DateiNameErsetzen = fileElement.Attribute(StringTable.Get(1641623875)).Value == StringTable.Get(1641657639);
					fileRow.DateiNameAnfuegen = fileElement.Attribute(StringTable.Get(1641623915)).Value == StringTable.Get(1641657639);
					fileRow.SetActive(fileElement.Attribute(StringTable.Get(1641625235)).Value == StringTable.Get(1641657639));
					fileRow.SetCategory(fileElement.Attribute(StringTable.Get(1641625275)).Value);
					fileList.Add(fileRow);
				}
				foreach (var connectorElement in root.Elements(StringTable.Get(1641611374)).Elements(StringTable.Get(1641657799)))
				{
					var connectorList = ConnectorExports;
					var connectorRow = new CategoryRecord();
					connectorRow.SetPageId(pageGuid.ToString());
					// Connector ids are normalized like the others. Source and target are stored
					// as raw attribute text; they are not parsed or remapped to the new page.
					connectorRow.SetConnectionId(new Guid(connectorElement.Attribute(StringTable.Get(1641614921)).Value).ToString());
					connectorRow.SetSource(connectorElement.Attribute(StringTable.Get(1641615302)).Value);
					connectorRow.SetTarget(connectorElement.Attribute(StringTable.Get(1641615336)).Value);
					connectorRow.Beschreibung = connectorElement.Attribute(StringTable.Get(1641615134)).Value;
					connectorRow.SetType(connectorElement.Attribute(StringTable.Get(1641613156)).Value);
					connectorList.Add(connectorRow);
				}
				// The export is reached only after every loop has finished, so all seven lists are
				// filled when it runs. Its path is built from the project folder, the parent's
				// GuidItem and a fixed table string.
				this.ExportDatabase(AppEnvironment2.Current().GetProjectFolder() + StringTable.Get(1641615171) + parentItem.GuidItem + StringTable.Get(1641615227));
				// RefreshItem is given the parent node, not item, even though the new node was
				// added under item.
				RefreshItem(parentItem);
				// This is the last step, so only a paste that gets this far advances the number
				// used in the next pasted page's name.
				pasteCounter++;
			}
			catch (Exception ex)
			{
				// Every failure above ends up here as a plain message owned by this window: XML
				// parse errors, missing attributes, malformed GUIDs, file copy errors and a null
				// parent. Work done before the failure, such as the copied file, the added node
				// and rows already in the lists, is not undone.
				MessageBox.Show(this, ex.Message);
			}
		}
	}
}
