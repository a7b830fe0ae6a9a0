/*
 * Packs the drawing files below the selected tree item, together with the record lists gathered
 * for them, into one zip archive at a place the user chooses. ExportButtonClick asks for the
 * target file, then copies each child's drawing into a fresh GUID-named folder under the system
 * temp path. It builds an XML document with one element for the selected item and one section per
 * record list. The record lists are members of the window: the handler resets them, calls
 * LoadExportData once per child, then reads them. The XML is saved beside the copies, the folder
 * is zipped to the chosen file and then deleted, and exceptions raised after the dialog closes end
 * in an error message box.
 */
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{
        /// <summary>
        /// Only an Ok result from the save dialog starts the export. The final cursor reset runs on
        /// every path, including a cancelled dialog, where the cursor was never changed and
        /// clearing it has no visible effect.
        /// </summary>
        private void ExportButtonClick(object sender, RoutedEventArgs e)
        {
            // The save dialog is configured entirely before ShowDialog. Its FileName is the only
            // value read from it afterwards, first for the delete check and then as the zip
            // target.
            CommonSaveFileDialog saveDialog = new CommonSaveFileDialog();
            saveDialog.Title = StringTable.Get(1641659650);
            // InitialDirectory and DefaultDirectory read the same StringTable entry, so the dialog
            // starts in one folder whichever of the two settings it applies.
            saveDialog.InitialDirectory = StringTable.Get(1641622296);
            // Keeps the chosen export file out of the shell's recent-files list.
            saveDialog.AddToMostRecentlyUsedList = false;
            saveDialog.DefaultDirectory = StringTable.Get(1641622296);
            // EnsureFileExists applies even though this is a save dialog, so it is left off to
            // allow a new file name as the target. An existing file is removed before zipping.
            saveDialog.EnsureFileExists = false;
            // The folder part of the chosen name must already exist. ZipFile.CreateFromDirectory
            // does not create missing folders for its destination, so this check prevents a late
            // failure after all the copying is done.
            saveDialog.EnsurePathExists = true;
            saveDialog.EnsureReadOnly = false;
            // Names with invalid characters are rejected inside the dialog, before any temp folder
            // or file is created.
            saveDialog.EnsureValidNames = true;
            saveDialog.ShowPlacesList = true;
            // The default extension is added to a typed name that has none, so the archive gets
            // the expected extension even when the user omits it.
            saveDialog.DefaultExtension = StringTable.Get(1641649368);
            ((Collection<CommonFileDialogFilter>)saveDialog.Filters).Add(new CommonFileDialogFilter(StringTable.Get(1641659737), StringTable.Get(1641659712)));
            if (saveDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // The wait cursor is set before the try block, so every exit path has to clear it.
                // The early returns below do that themselves, and the end of the method clears it
                // after both success and a caught exception.
                Mouse.OverrideCursor = (Cursors.Wait);
                // From here on, any exception goes to the catch below, which shows it to the user.
                // The handler then falls through to the cursor reset instead of propagating the
                // exception.
                try
                {
                    XElement root;
                    // The `as` cast gives null both when nothing is selected and when the
                    // selection is some other item type. Both cases end the handler without
                    // exporting anything and without a message.
                    DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
                    if (selectedItem == null)
                    {
                        Mouse.OverrideCursor = null;
                        return;
                    }
                    string folderName;
                    string tempPath;
                    // The drawing files live under the parent's folder, keyed by the parent's
                    // GUID, so the selected item must have a DocumentTreeItem parent. A top-level
                    // selection returns here, like a missing selection, before any temp folder is created.
                    DocumentTreeItem parentItem = selectedItem.Parent as DocumentTreeItem;
                    if (parentItem == null)
                    {
                        Mouse.OverrideCursor = null;
                        return;
                    }
                    // The record lists are fresh for each export, so entries from an earlier click
                    // on the same window are never written again. This handler doesn't clear them
                    // between children, so whatever they hold after the child loop is written out
                    // together.
                    cables = new List<ExcelExport_Kabel>();
                    dataPoints = new List<ExcelExport_Datenpunkt>();
                    articles = new List<ExcelExport_Artikel>();
                    ArticleGroupExports = new List<ExcelExport_Artikel>();
                    equipment = new List<ExcelExport_Betriebsmittel>();
                    ConnectorExports = new List<CategoryRecord>();
                    files = new List<DocumentItem>();
                    // A new GUID names the work folder on each run. Copies from this export
                    // therefore can't meet files left by an earlier or parallel export in the
                    // shared temp directory.
                    folderName = Guid.NewGuid().ToString();
                    tempPath = Path.GetTempPath();
                    // CreateDirectory also creates any missing intermediate folders and does
                    // nothing if the folder already exists, although a fresh GUID makes that
                    // unlikely.
                    Directory.CreateDirectory(tempPath + StringTable.Get(1641615171) + folderName);
                    // The root element receives the item element first and the seven record
                    // sections after it, in the order of the Add calls further down.
                    root = new XElement(StringTable.Get(1641614799));
                    XElement itemElement;
                    // XAttribute throws ArgumentNullException for a null value. A null name,
                    // description, GUID or other property on the selected item therefore aborts
                    // the whole export through the catch block.
                    itemElement = new XElement(StringTable.Get(1641657775), new object[]
					{
                        new XAttribute(StringTable.Get(1641623901), (selectedItem.NameItem)),
						new XAttribute(StringTable.Get(1641615134), (selectedItem.BeschreibungItem)),
						new XAttribute(StringTable.Get(1641614921), (selectedItem.GuidItem)),
						new XAttribute(StringTable.Get(1641645563), (selectedItem.BmkItem)),
						new XAttribute(StringTable.Get(1641612579), (selectedItem.AnlageGewerk))
					});
                    // Each child of the selected item contributes one copied drawing, one
                    // LoadExportData call and one child element. A selected item without children
                    // still produces an archive holding only the XML file.
                    foreach (DocumentTreeItem childItem in selectedItem.Items)
                    {
                        // The source path joins the project path, the parent's GUID folder and the
                        // child's GUID plus a suffix entry, using the same StringTable entry
                        // between parts. For a parent GUID P and a child GUID C, the file is C
                        // with that suffix inside folder P of the project.
                        string sourceFile = string.Concat(
                            AppEnvironment2.GetCurrent().GetProjectPath(),
                            StringTable.Get(1641615171),
                            parentItem.GuidItem.ToString(),
                            StringTable.Get(1641615171),
                            childItem.GuidItem.ToString(),
                            StringTable.Get(1641615200));
                        // The target keeps the same file name as the source but sits directly in
                        // the temp work folder. The parent-GUID level is dropped, so all the
                        // children's copies are siblings there.
                        string targetFile = string.Concat(
                            tempPath,
                            StringTable.Get(1641615171),
                            folderName,
                            StringTable.Get(1641615171),
                            childItem.GuidItem.ToString(),
                            StringTable.Get(1641615200));
                        // File.Copy without the overwrite flag throws if the target exists. That
                        // happens when two children share a GUID, and a missing source file also
                        // throws. Either case ends the export in the catch block.
                        File.Copy(sourceFile, targetFile);
                        string childGuid = childItem.GuidItem.ToString();
                        // The second argument is built from the parent's GUID folder with a
                        // different suffix entry, so it is the same for every child. Only the
                        // first argument changes per iteration.
                        this.LoadExportData(childGuid, AppEnvironment2.GetCurrent().GetProjectPath() + StringTable.Get(1641615171) + parentItem.GuidItem.ToString() + StringTable.Get(1641615227));
                        // The first attribute records the drawing's path inside the project, not
                        // the path of the temp copy. The XML therefore points at where the file
                        // came from, while the archive holds the copy under its GUID name.
                        XElement childElement = new XElement(StringTable.Get(1641657820), new object[]
                        {
                            new XAttribute(StringTable.Get(1641657751), string.Concat(
                                AppEnvironment2.GetCurrent().GetProjectPath(),
                                StringTable.Get(1641615171),
                                parentItem.GuidItem.ToString(),
                                StringTable.Get(1641615171),
                                childItem.GuidItem.ToString(),
                                StringTable.Get(1641615200))),
                            new XAttribute(StringTable.Get(1641623901), (childItem.NameItem)),
                            new XAttribute(StringTable.Get(1641615134), (childItem.BeschreibungItem)),
                            new XAttribute(StringTable.Get(1641614921), (childItem.GuidItem))
                        });
                        // Child elements are nested under the item element in the order the tree's
                        // Items collection yields them.
                        itemElement.Add((childElement));
                    }
                    root.Add((itemElement));
                    // The seven section elements are created empty and are always added to the
                    // root. Every archive therefore contains all sections, even those whose list
                    // stayed empty.
                    XElement cablesElement = (new XElement(StringTable.Get(1641627138)));
                    XElement dataPointsElement = (new XElement(StringTable.Get(1641626835)));
                    XElement articlesElement = (new XElement(StringTable.Get(1641627198)));
                    XElement articleGroupsElement = (new XElement(StringTable.Get(1641657800)));
                    XElement equipmentElement = (new XElement(StringTable.Get(1641614848)));
                    XElement connectorsElement = (new XElement(StringTable.Get(1641611374)));
                    XElement filesElement = (new XElement(StringTable.Get(1641626869)));
                    // One element per cable record, with the page and record IDs first. The same
                    // attribute keys for page ID and ID are reused in every section, so readers
                    // can match records across sections by those attributes.
                    foreach (ExcelExport_Kabel cable in this.cables)
                    {
                        // The leading string.Empty gives the element empty text content. LINQ to
                        // XML then writes it with a separate end tag instead of as a self-closing
                        // element.
                        XElement element = (new XElement(StringTable.Get(1641628425), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (cable.SeitenID)),
                            new XAttribute(StringTable.Get(1641614921), (cable.KabelID)),
                            new XAttribute(StringTable.Get(1641613641), (cable.Vorzeichen)),
                            new XAttribute(StringTable.Get(1641614321), (cable.Zähler)),
                            new XAttribute(StringTable.Get(1641613623), (cable.Funktion)),
                            new XAttribute(StringTable.Get(1641624169), (cable.StartPunkt)),
                            new XAttribute(StringTable.Get(1641613690), (cable.Typ)),
                            new XAttribute(StringTable.Get(1641624474), (cable.Querschnitt)),
                            new XAttribute(StringTable.Get(1641624460), (cable.Spannung)),
                            new XAttribute(StringTable.Get(1641624507), (cable.Strom)),
                            new XAttribute(StringTable.Get(1641624503), (cable.Leistung)),
                            new XAttribute(StringTable.Get(1641624486), (cable.Länge)),
                            new XAttribute(StringTable.Get(1641613668), (cable.Bemerkung)),
                            new XAttribute(StringTable.Get(1641613684), (cable.Sonstiges)),
                            new XAttribute(StringTable.Get(1641612688), (cable.Gruppe)),
                            new XAttribute(StringTable.Get(1641624530), (cable.Verbraucher))
                        }));
                        cablesElement.Add((element));
                    }
                    // Equipment records are built here but added to the root after the article
                    // sections, because the Add calls below, not this loop order, decide the order
                    // in the file.
                    foreach (ExcelExport_Betriebsmittel equipmentItem in this.equipment)
                    {
                        XElement element = (new XElement(StringTable.Get(1641628609), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (equipmentItem.SeitenID)),
                            new XAttribute(StringTable.Get(1641614921), (equipmentItem.BetriebsmittelID)),
                            new XAttribute(StringTable.Get(1641613641), (equipmentItem.Vorzeichen)),
                            new XAttribute(StringTable.Get(1641614321), (equipmentItem.Zähler)),
                            new XAttribute(StringTable.Get(1641611374), (equipmentItem.Funktionstext)),
                            new XAttribute(StringTable.Get(1641611666), (equipmentItem.TechnischeAngabe)),
                            new XAttribute(StringTable.Get(1641611388), (equipmentItem.Graviertext)),
                            new XAttribute(StringTable.Get(1641611339), (equipmentItem.Montageort)),
                            new XAttribute(StringTable.Get(1641624086), (equipmentItem.L_Anlage)),
                            new XAttribute(StringTable.Get(1641625967), (equipmentItem.L_Anlagenbeschreibung))
                        }));
                        equipmentElement.Add((element));
                    }
                    // Connector records take their page, own, start and end IDs from getter
                    // methods rather than properties. A null result from any of them throws in
                    // XAttribute just like a null property does.
                    foreach (CategoryRecord connector in this.ConnectorExports)
                    {
                        XElement element = (new XElement(StringTable.Get(1641657799), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (connector.GetPageId())),
                            new XAttribute(StringTable.Get(1641614921), (connector.GetId())),
                            new XAttribute(StringTable.Get(1641615302), (connector.GetStartId())),
                            new XAttribute(StringTable.Get(1641615336), (connector.GetEndId())),
                            new XAttribute(StringTable.Get(1641615134), (connector.Beschreibung)),
                            new XAttribute(StringTable.Get(1641613156), (connector.GetKind()))
                        }));
                        connectorsElement.Add((element));
                    }
                    // Data-point elements are created without the leading empty string and get
                    // their attributes through a separate Add call. They are therefore written as
                    // self-closing elements.
                    foreach (ExcelExport_Datenpunkt dataPoint in this.dataPoints)
                    {
                        XElement element = (new XElement(StringTable.Get(1641651439)));
                        element.Add((new object[]
						{
                            new XAttribute(StringTable.Get(1641614277), (dataPoint.SeitenID)),
                            new XAttribute(StringTable.Get(1641614921), (dataPoint.DatenpunktID)),
                            new XAttribute(StringTable.Get(1641613343), (dataPoint.RelationID)),
                            new XAttribute(StringTable.Get(1641613577), (dataPoint.Art)),
                            new XAttribute(StringTable.Get(1641613571), (dataPoint.Kommunikation)),
                            new XAttribute(StringTable.Get(1641613623), (dataPoint.Funktion)),
                            new XAttribute(StringTable.Get(1641613606), (dataPoint.FunktionKurz)),
                            new XAttribute(StringTable.Get(1641614996), (dataPoint.Signal)),
                            new XAttribute(StringTable.Get(1641613641), (dataPoint.Vorzeichen)),
                            new XAttribute(StringTable.Get(1641614321), (dataPoint.Zähler)),
                            new XAttribute(StringTable.Get(1641613690), (dataPoint.Typ)),
                            new XAttribute(StringTable.Get(1641613684), (dataPoint.Sonstiges)),
                            new XAttribute(StringTable.Get(1641613668), (dataPoint.Bemerkung)),
                            new XAttribute(StringTable.Get(1641657840), (dataPoint.Funktion_Funktionsliste)),
                            new XAttribute(StringTable.Get(1641657629), (dataPoint.Zusatzfeld))
                        }));
                        dataPointsElement.Add((element));
                    }
                    // Articles and group articles share the record type and the exact list of
                    // attribute keys. In the saved XML, only the element name and the enclosing
                    // section tell the two kinds apart.
                    foreach (ExcelExport_Artikel article in this.articles)
                    {
                        XElement element = (new XElement(StringTable.Get(1641624516), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (article.SeitenID)),
                            new XAttribute(StringTable.Get(1641614921), (article.ArtikelID)),
                            new XAttribute(StringTable.Get(1641624565), (article.Bezeichnung)),
                            new XAttribute(StringTable.Get(1641615134), (article.Beschreibung)),
                            new XAttribute(StringTable.Get(1641624551), (article.Produktgruppe)),
                            new XAttribute(StringTable.Get(1641624331), (article.Menge)),
                            new XAttribute(StringTable.Get(1641624327), (article.Hersteller)),
                            new XAttribute(StringTable.Get(1641624360), (article.HerstellerKurz)),
                            new XAttribute(StringTable.Get(1641624413), (article.Lieferant)),
                            new XAttribute(StringTable.Get(1641624397), (article.Bestellnummer)),
                            new XAttribute(StringTable.Get(1641624433), (article.EAN)),
                            new XAttribute(StringTable.Get(1641624427), (article.Datenblatt)),
                            new XAttribute(StringTable.Get(1641623708), (article.Bauseits)),
                            new XAttribute(StringTable.Get(1641623691), (article.LvKurz)),
                            new XAttribute(StringTable.Get(1641623736), (article.LvLang)),
                            new XAttribute(StringTable.Get(1641613668), (article.Bemerkung)),
                            new XAttribute(StringTable.Get(1641613684), (article.Sonstiges)),
                            new XAttribute(StringTable.Get(1641624148), (article.ZF1)),
                            new XAttribute(StringTable.Get(1641624142), (article.ZF2)),
                            new XAttribute(StringTable.Get(1641623733), (article.Schein)),
                            new XAttribute(StringTable.Get(1641623714), (article.Einheit)),
                            new XAttribute(StringTable.Get(1641623760), (article.EP)),
                            new XAttribute(StringTable.Get(1641623753), (article.Bereich)),
                            new XAttribute(StringTable.Get(1641623751), (article.Positionsart)),
                            new XAttribute(StringTable.Get(1641623786), (article.Datei1Funktion)),
                            new XAttribute(StringTable.Get(1641623583), (article.Datei1Pfad)),
                            new XAttribute(StringTable.Get(1641623552), (article.Datei2Funktion)),
                            new XAttribute(StringTable.Get(1641623605), (article.Datei2Pfad)),
                            new XAttribute(StringTable.Get(1641623590), (article.Datei3Funktion)),
                            new XAttribute(StringTable.Get(1641623627), (article.Datei3Pfad)),
                            new XAttribute(StringTable.Get(1641623676), (article.Datei4Funktion)),
                            new XAttribute(StringTable.Get(1641623649), (article.Datei4Pfad)),
                            new XAttribute(StringTable.Get(1641613623), (article.Funktion)),
                            new XAttribute(StringTable.Get(1641624460), (article.Spannung)),
                            new XAttribute(StringTable.Get(1641624507), (article.Strom)),
                            new XAttribute(StringTable.Get(1641624503), (article.Leistung)),
                            new XAttribute(StringTable.Get(1641623954), (article.FX1)),
                            new XAttribute(StringTable.Get(1641623948), (article.FX2)),
                            new XAttribute(StringTable.Get(1641623942), (article.FX3)),
                            new XAttribute(StringTable.Get(1641623984), (article.FX4)),
                            new XAttribute(StringTable.Get(1641623978), (article.FX5)),
                            new XAttribute(StringTable.Get(1641623972), (article.FX6)),
                            new XAttribute(StringTable.Get(1641624030), (article.FX7)),
                            new XAttribute(StringTable.Get(1641624008), (article.FX8)),
                            new XAttribute(StringTable.Get(1641624002), (article.FX9)),
                            new XAttribute(StringTable.Get(1641624060), (article.FX10)),
                            new XAttribute(StringTable.Get(1641624055), (article.FX11)),
                            new XAttribute(StringTable.Get(1641624034), (article.FX12)),
                            new XAttribute(StringTable.Get(1641623837), (article.FX13)),
                            new XAttribute(StringTable.Get(1641623816), (article.FX14)),
                            new XAttribute(StringTable.Get(1641623811), (article.FX15))
                        }));
                        articlesElement.Add((element));
                    }
                    // Group-article records come from their own list. Any attribute added to or
                    // removed from the article element above has to be matched here to keep both
                    // element kinds alike.
                    foreach (ExcelExport_Artikel groupArticle in this.ArticleGroupExports)
                    {
                        XElement element = (new XElement(StringTable.Get(1641623870), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (groupArticle.SeitenID)),
                            new XAttribute(StringTable.Get(1641614921), (groupArticle.ArtikelID)),
                            new XAttribute(StringTable.Get(1641624565), (groupArticle.Bezeichnung)),
                            new XAttribute(StringTable.Get(1641615134), (groupArticle.Beschreibung)),
                            new XAttribute(StringTable.Get(1641624551), (groupArticle.Produktgruppe)),
                            new XAttribute(StringTable.Get(1641624331), (groupArticle.Menge)),
                            new XAttribute(StringTable.Get(1641624327), (groupArticle.Hersteller)),
                            new XAttribute(StringTable.Get(1641624360), (groupArticle.HerstellerKurz)),
                            new XAttribute(StringTable.Get(1641624413), (groupArticle.Lieferant)),
                            new XAttribute(StringTable.Get(1641624397), (groupArticle.Bestellnummer)),
                            new XAttribute(StringTable.Get(1641624433), (groupArticle.EAN)),
                            new XAttribute(StringTable.Get(1641624427), (groupArticle.Datenblatt)),
                            new XAttribute(StringTable.Get(1641623708), (groupArticle.Bauseits)),
                            new XAttribute(StringTable.Get(1641623691), (groupArticle.LvKurz)),
                            new XAttribute(StringTable.Get(1641623736), (groupArticle.LvLang)),
                            new XAttribute(StringTable.Get(1641613668), (groupArticle.Bemerkung)),
                            new XAttribute(StringTable.Get(1641613684), (groupArticle.Sonstiges)),
                            new XAttribute(StringTable.Get(1641624148), (groupArticle.ZF1)),
                            new XAttribute(StringTable.Get(1641624142), (groupArticle.ZF2)),
                            new XAttribute(StringTable.Get(1641623733), (groupArticle.Schein)),
                            new XAttribute(StringTable.Get(1641623714), (groupArticle.Einheit)),
                            new XAttribute(StringTable.Get(1641623760), (groupArticle.EP)),
                            new XAttribute(StringTable.Get(1641623753), (groupArticle.Bereich)),
                            new XAttribute(StringTable.Get(1641623751), (groupArticle.Positionsart)),
                            new XAttribute(StringTable.Get(1641623786), (groupArticle.Datei1Funktion)),
                            new XAttribute(StringTable.Get(1641623583), (groupArticle.Datei1Pfad)),
                            new XAttribute(StringTable.Get(1641623552), (groupArticle.Datei2Funktion)),
                            new XAttribute(StringTable.Get(1641623605), (groupArticle.Datei2Pfad)),
                            new XAttribute(StringTable.Get(1641623590), (groupArticle.Datei3Funktion)),
                            new XAttribute(StringTable.Get(1641623627), (groupArticle.Datei3Pfad)),
                            new XAttribute(StringTable.Get(1641623676), (groupArticle.Datei4Funktion)),
                            new XAttribute(StringTable.Get(1641623649), (groupArticle.Datei4Pfad)),
                            new XAttribute(StringTable.Get(1641613623), (groupArticle.Funktion)),
                            new XAttribute(StringTable.Get(1641624460), (groupArticle.Spannung)),
                            new XAttribute(StringTable.Get(1641624507), (groupArticle.Strom)),
                            new XAttribute(StringTable.Get(1641624503), (groupArticle.Leistung)),
                            new XAttribute(StringTable.Get(1641623954), (groupArticle.FX1)),
                            new XAttribute(StringTable.Get(1641623948), (groupArticle.FX2)),
                            new XAttribute(StringTable.Get(1641623942), (groupArticle.FX3)),
                            new XAttribute(StringTable.Get(1641623984), (groupArticle.FX4)),
                            new XAttribute(StringTable.Get(1641623978), (groupArticle.FX5)),
                            new XAttribute(StringTable.Get(1641623972), (groupArticle.FX6)),
                            new XAttribute(StringTable.Get(1641624030), (groupArticle.FX7)),
                            new XAttribute(StringTable.Get(1641624008), (groupArticle.FX8)),
                            new XAttribute(StringTable.Get(1641624002), (groupArticle.FX9)),
                            new XAttribute(StringTable.Get(1641624060), (groupArticle.FX10)),
                            new XAttribute(StringTable.Get(1641624055), (groupArticle.FX11)),
                            new XAttribute(StringTable.Get(1641624034), (groupArticle.FX12)),
                            new XAttribute(StringTable.Get(1641623837), (groupArticle.FX13)),
                            new XAttribute(StringTable.Get(1641623816), (groupArticle.FX14)),
                            new XAttribute(StringTable.Get(1641623811), (groupArticle.FX15))
                        }));
                        articleGroupsElement.Add((element));
                    }
                    // File records carry both a source path and a target path from getter methods,
                    // next to the stored path and the file-name options.
                    foreach (DocumentItem file in this.files)
                    {
                        XElement element = (new XElement(StringTable.Get(1641657622), new object[]
						{
                            string.Empty,
                            new XAttribute(StringTable.Get(1641614277), (file.GetPageId())),
                            new XAttribute(StringTable.Get(1641614921), (file.GetId())),
                            new XAttribute(StringTable.Get(1641623901), (file.Name)),
                            new XAttribute(StringTable.Get(1641615134), (file.Beschreibung)),
                            new XAttribute(StringTable.Get(1641623880), (file.Pfad)),
                            new XAttribute(StringTable.Get(1641613623), (file.Funktion)),
                            new XAttribute(StringTable.Get(1641623875), (file.DateiNameErsetzen)),
                            new XAttribute(StringTable.Get(1641623915), (file.DateiNameAnfuegen)),
                            new XAttribute(StringTable.Get(1641625235), (file.GetSourcePath())),
                            new XAttribute(StringTable.Get(1641625275), (file.GetTargetPath()))
                        }));
                        filesElement.Add((element));
                    }
                    // These Add calls fix the section order in the saved XML: cables, data points,
                    // articles, group articles, equipment, connectors, files.
                    root.Add((cablesElement));
                    root.Add((dataPointsElement));
                    root.Add((articlesElement));
                    root.Add((articleGroupsElement));
                    root.Add((equipmentElement));
                    root.Add((connectorsElement));
                    root.Add((filesElement));
                    // The XML is saved inside the work folder, so the archive packs it together
                    // with the drawing copies. With three children, for example, the archive gets
                    // four entries, assuming the XML file name differs from every copy's name.
                    root.Save(tempPath + StringTable.Get(1641615171) + folderName + StringTable.Get(1641659762));
                    // ZipFile.CreateFromDirectory throws if the destination file exists. If the
                    // chosen file already exists, it is removed first and the archive replaces it.
                    if (File.Exists(saveDialog.FileName))
                    {
                        File.Delete(saveDialog.FileName);
                    }
                    // Passing false for includeBaseDirectory puts the entries at the archive root,
                    // without a GUID-named folder level. The fastest compression level trades
                    // archive size for speed.
                    ZipFile.CreateFromDirectory(tempPath + StringTable.Get(1641615171) + folderName, saveDialog.FileName, CompressionLevel.Fastest, false);
                    // Cleanup has its own try with an empty catch. A failure to delete the work
                    // folder happens after the archive is complete, and this keeps it from
                    // reaching the outer catch and being reported as an export error.
                    try
                    {
                        // The recursive delete removes the drawing copies and the XML together
                        // with the folder.
                        Directory.Delete(tempPath + StringTable.Get(1641615171) + folderName, true);
                    }
                    catch
                    {
                    }
                }
                catch (Exception ex)
                {
                    // The stack trace is shown as the message body and the exception message as
                    // the caption, with the error icon. Afterwards control falls through to the
                    // cursor reset.
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            // This is the only reset reached on success, on a caught exception and on a cancelled
            // dialog. The two early returns inside the try clear the cursor on their own.
            Mouse.OverrideCursor = (null);
        }
	}
}
