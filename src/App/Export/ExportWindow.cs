/*
 * Loads, edits and saves two trees of pages and IO slots in one window and keeps them as XML.
 * FunctionTree is read with LoadTree from a file under the data path, and it can be reopened or
 * saved through file dialogs. ExportTree is read with LoadDatapointTree from a model file under
 * the project folder, named after CurrentFileName. Each IO slot in that tree is matched against
 * the datapoints passed in, and each matched datapoint fills the slot's fields and a composed key.
 * Matched datapoints are removed from the working list, and a backup restores the list before a
 * reload. Closing writes ExportTree back unless the last load failed.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows;
namespace App.Export
{
    public sealed partial class ExportWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region "Variabeln"
        /// <summary>
        /// Used as a subfolder name below "ExportBmkModell\\Projektvorlage\\" in the project
        /// folder, both for the model file loaded at startup and for the file written on closing.
        /// </summary>
        private string CurrentFileName;
        private DeviceData exportState = new DeviceData();
        /// <summary>
        /// Starts as the caller's own list object, so the RemoveAll in LoadDatapointTree also
        /// shrinks the list the caller holds. This lasts until OnOpenDatapointFileClick swaps in a
        /// fresh copy.
        /// </summary>
        private List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> dataPoints = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
        /// <summary>
        /// Separate list holding the same datapoint objects as the constructor argument, taken
        /// before any load removes entries. It is used to restore dataPoints when another model
        /// file is opened.
        /// </summary>
        private List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> datapointsBackup = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
        /// <summary>
        /// Supplies VorBmkItem and BmkItem, which open the argument list of every RenderTokensFull
        /// call in LoadDatapointTree.
        /// </summary>
        private DocumentTreeItem bmkSource = new DocumentTreeItem();
        private TemplateToken bmkResolver = new TemplateToken();
        private System.Windows.Point StructureDragStart, ComponentDragStart;
        private bool isDragActive = false, isDropPending = false, componentDragging = false, componentDragCompleted = false;
        /// <summary>
        /// Set by LoadDatapointTree when its load throws and cleared at the start of each load.
        /// OnWindowClosing reads it to skip saving.
        /// </summary>
        private bool datapointLoadFailed = false;
        #endregion
        #region "Form"
        /// <summary>
        /// bmkSource and dataPoints must be assigned before LoadDatapointTree runs, because that
        /// load reads both of them to match and label the IO slots.
        /// </summary>
        public ExportWindow(string fileName, List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> datapoints, DocumentTreeItem bmkItem)
        {
            // Shows the wait cursor while both trees load. LoadTree may already reset it on
            // success, so the final reset below covers the failure paths too.
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            InitializeComponent();
            bmkSource = bmkItem;
            CurrentFileName = fileName;
            dataPoints = datapoints;
            // AddRange copies the references into the backup, so removing entries from dataPoints
            // later leaves this snapshot complete.
            datapointsBackup.AddRange(datapoints);
            // Reads the function tree from a fixed file under the data path. If that file cannot
            // be read, LoadXmlDocument shows the error and FunctionTree stays empty.
            LoadTree(ContextHolder.GetCurrent().GetDataPath() + "Ausgabe\\DiagModelle");
            // Loads the export model for this file name. If no model file exists yet, the quiet
            // loader returns null and ExportTree shows only the add placeholder, without any
            // message.
            LoadDatapointTree(AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName + "\\ExportBmkModell_V1.xml");
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion
        #region "Listbox 1"
        // Listbox3 beim Schließen speichern
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // Closing writes the export model to the fixed per-project path, overwriting that
            // file, whether or not anything changed, unless the last model load failed.
            if (!datapointLoadFailed)
                SaveTreeToXml(AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName + "\\ExportBmkModell_V1.xml");
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        // Listbox1 speichern unter
        private void OnNewFileClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Saves FunctionTree to a file the user picks. The file need not exist yet, and
                // ".xml" is appended when no extension is typed.
                CommonSaveFileDialog dialog = new CommonSaveFileDialog();
                dialog.Title = "In Datei speichern.";
                dialog.InitialDirectory = ContextHolder.GetCurrent().GetDataPath();
                dialog.AddToMostRecentlyUsedList = false;
                dialog.DefaultDirectory = ContextHolder.GetCurrent().GetDataPath();
                dialog.EnsureFileExists = false;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.ShowPlacesList = true;
                dialog.DefaultExtension = ".xml";
                dialog.DefaultFileName = "";
                dialog.Filters.Add(new CommonFileDialogFilter("xml", "*.xml"));
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // SaveTree catches its own errors, so a failed write shows a message there and
                    // does not reach the catch below.
                    SaveTree(dialog.FileName);
                }
                // Brings this window back to the front after the modal dialog closes, whether or
                // not the user confirmed.
                Activate();
            }
            catch (Exception ex)
            {
                // The stack trace becomes the message body and the exception message becomes the
                // caption.
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand); return;
            }
        }
        // Listbox1 öffnen
        private void OnOpenFileClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Picks one existing XML file and replaces the whole FunctionTree with its
                // contents through LoadTree.
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = "Von Datei laden.";
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = ContextHolder.GetCurrent().GetDataPath();
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = ContextHolder.GetCurrent().GetDataPath();
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                dialog.Filters.Add(new CommonFileDialogFilter("xml", "*.xml"));
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    LoadTree(dialog.FileName);
                }
                Activate();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand); return;
            }
        }
        // Listbox1 einlesen
        public void LoadTree(string fileName)
        {
            // The tree is cleared first, so any failure below leaves it empty rather than holding
            // the old contents.
            FunctionTree.Items.Clear();
            try
            {
                DeviceTreeItem pageItem;
                DeviceTreeItem rootItem;
                DeviceTreeItem ioItem;

                // Returns null after LoadXmlDocument has already shown the error, so the early
                // return adds nothing more.
                System.Xml.Linq.XElement root = LoadXmlDocument(fileName);
                if (root == null)
                { return; }
                // Only this placeholder item goes into FunctionTree. Pages hang below it, and
                // SaveTree writes only its children, never the placeholder's own text.
                rootItem = new DeviceTreeItem();
                rootItem.Art = "<Doppelklick: Hinzufügen>";
                rootItem.FunktionItem = "<Doppelklick: Hinzufügen>";
                rootItem.ImgItem = "Images/plus.png";
                foreach (System.Xml.Linq.XElement pageElement in root.Elements("Seite"))
                {
                    pageItem = new DeviceTreeItem();
                    // Attribute(...).Value throws when "Art" is missing. The empty catch at the
                    // end swallows that silently, and because rootItem is added only after the
                    // loop, FunctionTree stays empty.
                    pageItem.Art = pageElement.Attribute("Art").Value;
                    pageItem.FunktionItem = "Seite";
                    pageItem.ImgItem = "Images/page_word.png";
                    pageItem.AllowDrop = true;
                    System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> ioElements = pageElement.Elements("IO");
                    if (ioElements == null == false)
                    {
                        foreach (System.Xml.Linq.XElement ioElement in ioElements)
                        {
                            ioItem = new DeviceTreeItem();
                            ioItem.IO = ioElement.Attribute("Art").Value;
                            ioItem.FunktionItem = "IO";
                            ioItem.ImgItem = "Images/pin_arrow.png";
                            // These attributes are written as "true" or "false" by SaveTree, and
                            // bool.Parse ignores letter case, so a saved file reads back without
                            // change.
                            ioItem.Belegung_AA = bool.Parse(ioElement.Attribute("Belegung_AA").Value);
                            ioItem.Belegung_AE = bool.Parse(ioElement.Attribute("Belegung_AE").Value);
                            ioItem.Belegung_BA = bool.Parse(ioElement.Attribute("Belegung_BA").Value);
                            ioItem.Belegung_BE = bool.Parse(ioElement.Attribute("Belegung_BE").Value);
                            ioItem.Belegung_ZE = bool.Parse(ioElement.Attribute("Belegung_ZE").Value);
                            pageItem.Items.Add(ioItem);
                        }
                    }
                    rootItem.Items.Add(pageItem);
                }
                // The root is added only after every page has been read, so a partly read file
                // never shows up in the tree.
                FunctionTree.Items.Add(rootItem);
                FunctionTree.Focus();
                // Expands the placeholder root, which makes its pages visible. The pages' own
                // expansion is left unchanged.
                foreach (object item in FunctionTree.Items)
                {
                    ((DeviceTreeItem)item).IsExpanded = true;
                }
                // Runs only when the load succeeds, so the wait cursor from the constructor ends
                // as soon as this tree is filled.
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            catch
            { }
        }
        // Listbox1 XML laden
        private System.Xml.Linq.XElement LoadXmlDocument(string fileName)
        {
            try
            {
                // Any read or parse error is reported to the user here. Callers only see null and
                // must check for it.
                return System.Xml.Linq.XElement.Load(fileName); //XML Laden
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;
        }
        // Listbox1 speichern
        public void SaveTree(string fileName)
        {
            try
            {
                // Writes a root named "Ausgabe" with "Seite" and "IO" children. LoadTree reads
                // children by those names only, so a saved file can be opened again with it.
                System.Xml.Linq.XElement root = new System.Xml.Linq.XElement("Ausgabe");
                // Each top item is cast to DeviceTreeItem. LoadTree adds a single placeholder
                // root, and only its pages and their IO items are written.
                foreach (DeviceTreeItem rootItem in FunctionTree.Items)
                {
                    foreach (DeviceTreeItem pageItem in rootItem.Items)
                    {
                        System.Xml.Linq.XElement pageElement = new System.Xml.Linq.XElement("Seite", new System.Xml.Linq.XAttribute("Art", pageItem.Art));
                        foreach (DeviceTreeItem ioItem in pageItem.Items)
                        {
                            // The bool values turn into "true" or "false" through the XAttribute
                            // constructor. The Adressat_* attributes are always written empty, and
                            // LoadTree does not read them.
                            System.Xml.Linq.XElement ioElement = new System.Xml.Linq.XElement("IO", new System.Xml.Linq.XAttribute("Art", ioItem.IO),
                                                                                                new System.Xml.Linq.XAttribute("Belegung_AA", ioItem.Belegung_AA),
                                                                                                new System.Xml.Linq.XAttribute("Belegung_AE", ioItem.Belegung_AE),
                                                                                                new System.Xml.Linq.XAttribute("Belegung_BA", ioItem.Belegung_BA),
                                                                                                new System.Xml.Linq.XAttribute("Belegung_BE", ioItem.Belegung_BE),
                                                                                                new System.Xml.Linq.XAttribute("Belegung_ZE", ioItem.Belegung_ZE),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_AA", ""),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_AE", ""),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_BA", ""),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_BE", ""),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_ZU1", ""),
                                                                                                new System.Xml.Linq.XAttribute("Adressat_ZU2", ""));
                            pageElement.Add(ioElement);
                        }
                        root.Add(pageElement);
                    }
                }
                // Overwrites an existing file. Errors are shown here rather than thrown to the
                // caller.
                root.Save(fileName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion
        #region "Listbox 3"
        // Listbox3 Speicherort
        private void OnSaveAsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Writes ExportTree to a chosen file, by default "ExportBmkModell.xml" in the
                // project's folder for this file name. OnWindowClosing still writes to
                // ExportBmkModell_V1.xml.
                CommonSaveFileDialog dialog = new CommonSaveFileDialog();
                dialog.Title = "In Datei speichern.";
                dialog.InitialDirectory = AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName;
                dialog.AddToMostRecentlyUsedList = false;
                dialog.DefaultDirectory = AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName;
                dialog.EnsureFileExists = false;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.ShowPlacesList = true;
                dialog.DefaultExtension = ".xml";
                dialog.DefaultFileName = "ExportBmkModell.xml";
                dialog.Filters.Add(new CommonFileDialogFilter("xml", "*.xml"));
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    SaveTreeToXml(dialog.FileName);
                }
                Activate();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand); return;
            }
        }
        // Listbox3 Speicherort öffnen
        private void OnOpenDatapointFileClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = "Von Datei laden.";
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName + "\\ExportBmkModell_V1.xml";
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = AppSession.Instance().GetProjectFolder() + "ExportBmkModell\\Projektvorlage\\" + CurrentFileName + "\\ExportBmkModell_V1.xml";
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                dialog.Filters.Add(new CommonFileDialogFilter("xml", "*.xml"));
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // Datenpunkte zurücksetzen
                    dataPoints = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(datapointsBackup);
                    // Runs after dataPoints has been replaced with a new list copied from
                    // datapointsBackup. Datapoints consumed by the previous load can match again,
                    // and the caller's list is no longer changed by later loads.
                    LoadDatapointTree(dialog.FileName);
                }
                Activate();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand); return;
            }
        }
        // Listbox3 Einlesen
        public void LoadDatapointTree(string fileName)
        {
            // Clears the tree and the failure flag first, so the flag always describes the most
            // recent load only.
            ExportTree.Items.Clear();
            datapointLoadFailed = false;
            try
            {
                // Returns null for a missing or unreadable file without any message. A project
                // with no model file yet gets the add placeholder below.
                System.Xml.Linq.XElement root = LoadXmlDocumentQuiet(fileName);
                if (root == null)
                {
                    // A lone placeholder item with no children. Double-clicking it is the route
                    // for adding content to an empty model.
                    DeviceTreeItem addItem = new DeviceTreeItem();
                    addItem.Art = "<Doppelklick: Hinzufügen>";
                    addItem.FunktionItem = "<Doppelklick: Hinzufügen>";
                    addItem.ImgItem = "Images/plus.png";
                    ExportTree.Items.Add(addItem);
                    ExportTree.Focus();
                }
                else
                {
                    // Same placeholder role as in the empty case, but here the loaded models hang
                    // below it.
                    DeviceTreeItem rootItem = new DeviceTreeItem();
                    rootItem.Art = "<Doppelklick: Hinzufügen>";
                    rootItem.FunktionItem = "<Doppelklick: Hinzufügen>";
                    rootItem.ImgItem = "Images/plus.png";
                    // Reads model elements whose XML name is literally "ExportBmkModell.xml". The
                    // same string is stored as FunktionItem on each model item.
                    foreach (System.Xml.Linq.XElement modelElement in root.Elements("ExportBmkModell.xml"))
                    {
                        DeviceTreeItem modelItem = new DeviceTreeItem();
                        // Attribute(...).Value throws if the attribute is absent, which aborts the
                        // load through the catch below, which shows the error.
                        modelItem.Art = modelElement.Attribute("Art").Value;
                        modelItem.FunktionItem = "ExportBmkModell.xml";
                        modelItem.ImgItem = "";
                        modelItem.AllowDrop = true;
                        foreach (System.Xml.Linq.XElement pageElement in modelElement.Elements("Seite"))
                        {
                            DeviceTreeItem pageItem = new DeviceTreeItem();
                            pageItem.Art = pageElement.Attribute("Art").Value;
                            pageItem.FunktionItem = "Seite";
                            pageItem.ImgItem = "Images/page_word.png";
                            // Every IO element becomes one IO item. Its fields come from a
                            // matching datapoint when one exists; otherwise it gets only its slot
                            // data.
                            foreach (System.Xml.Linq.XElement ioElement in pageElement.Elements("IO"))
                            {
                                // Holds the current IO element so that its predicate methods can
                                // compare datapoints against it.
                                ElementHolder holder = new ElementHolder();
                                holder.Slot = ioElement;
                                // FindAll is used only as a presence test here. The actual
                                // datapoint is taken by the Find call that follows.
                                if (dataPoints.FindAll(new Predicate<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(holder.MatchesSlot)).Count > 0)
                                {
                                    // Find returns the first datapoint in list order that
                                    // MatchAndAssign accepts.
                                    DiagramDesigner.Klassen.ExcelExport_Datenpunkt dataPoint = dataPoints.Find(new Predicate<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(holder.MatchAndAssign));
                                    DeviceTreeItem ioItem = new DeviceTreeItem();
                                    ioItem.IO = ioElement.Attribute("Art").Value;
                                    ioItem.FunktionItem = "IO";
                                    ioItem.ImgItem = "Images/pin_arrow.png";
                                    // bool.Parse accepts only "True" or "False", in any letter
                                    // case. A missing attribute or any other value throws, and the
                                    // catch below ends the whole load with a message.
                                    ioItem.Belegung_AA = bool.Parse(ioElement.Attribute("Belegung_AA").Value);
                                    ioItem.Belegung_AE = bool.Parse(ioElement.Attribute("Belegung_AE").Value);
                                    ioItem.Belegung_BA = bool.Parse(ioElement.Attribute("Belegung_BA").Value);
                                    ioItem.Belegung_BE = bool.Parse(ioElement.Attribute("Belegung_BE").Value);
                                    ioItem.Belegung_ZE = bool.Parse(ioElement.Attribute("Belegung_ZE").Value);
                                    ioItem.AllowDrop = true;
                                    // Copies the datapoint's IDs and descriptive fields into the
                                    // tree item, so the item keeps them after the datapoint leaves
                                    // dataPoints.
                                    ioItem.SeitenID = dataPoint.SeitenID;
                                    ioItem.DatenpunktID = dataPoint.DatenpunktID;
                                    ioItem.RelationID = dataPoint.RelationID;
                                    ioItem.Anlage = dataPoint.Anlage;
                                    ioItem.AnlageBeschreibung = dataPoint.AnlageBeschreibung;
                                    ioItem.Gewerk = dataPoint.Gewerk;
                                    ioItem.Betriebsmittel_Vorzeichen = dataPoint.Betriebsmittel_Vorzeichen;
                                    ioItem.Betriebsmittel_Zähler = dataPoint.Betriebsmittel_Zähler;
                                    ioItem.Betriebsmittel_TechnischeAngabe = dataPoint.Betriebsmittel_TechnischeAngabe;
                                    ioItem.Betriebsmittel_Funktionstext = dataPoint.Betriebsmittel_Funktionstext;
                                    ioItem.Betriebsmittel_Graviertext = dataPoint.Betriebsmittel_Graviertext;
                                    ioItem.Betriebsmittel_Montageort = dataPoint.Betriebsmittel_Montageort;
                                    ioItem.Art = dataPoint.Art;
                                    ioItem.Kommunikation = dataPoint.Kommunikation;
                                    ioItem.Funktion = dataPoint.Funktion;
                                    ioItem.FunktionKurz = dataPoint.FunktionKurz;
                                    ioItem.Vorzeichen = dataPoint.Vorzeichen;
                                    ioItem.Zähler = dataPoint.Zähler;
                                    ioItem.Typ = dataPoint.Typ;
                                    ioItem.Sonstiges = dataPoint.Sonstiges;
                                    ioItem.Bemerkung = dataPoint.Bemerkung;
                                    ioItem.Signal = dataPoint.Signal;
                                    // ZF_1 and ZF_2 are filled from Funktion_Funktionsliste and
                                    // Zusatzfeld.
                                    ioItem.ZF_1 = dataPoint.Funktion_Funktionsliste;
                                    ioItem.ZF_2 = dataPoint.Zusatzfeld;
                                    // Builds the key from the two bmkSource values followed by the
                                    // datapoint's fields, in this exact order. Reordering the
                                    // arguments changes what RenderTokensFull gets.
                                    ioItem.Kennzeichnungsschlüssel = bmkResolver.RenderTokensFull(bmkSource.VorBmkItem, bmkSource.BmkItem, dataPoint.Anlage, dataPoint.Gewerk, dataPoint.Betriebsmittel_Vorzeichen, dataPoint.Betriebsmittel_Zähler, dataPoint.Betriebsmittel_Funktionstext, dataPoint.Betriebsmittel_TechnischeAngabe, dataPoint.Betriebsmittel_Graviertext, dataPoint.Betriebsmittel_Montageort, dataPoint.Vorzeichen, dataPoint.Zähler, dataPoint.Kommunikation, dataPoint.Art, dataPoint.Typ, dataPoint.Funktion, dataPoint.FunktionKurz, dataPoint.Signal, dataPoint.Bemerkung, dataPoint.Sonstiges, dataPoint.Funktion_Funktionsliste, dataPoint.Zusatzfeld);
                                    pageItem.Items.Add(ioItem);
                                    // Removes from dataPoints every entry that holder.IsAssigned
                                    // accepts, so later IO elements in this load are matched only
                                    // against the remaining datapoints.
                                    dataPoints.RemoveAll(new Predicate<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>(holder.IsAssigned));
                                }
                                else
                                {
                                    // A slot without a matching datapoint keeps its IO type and
                                    // Belegung flags. SeitenID is set to empty and DatenpunktID to
                                    // null.
                                    DeviceTreeItem ioItem = new DeviceTreeItem();
                                    ioItem.IO = ioElement.Attribute("Art").Value;
                                    ioItem.FunktionItem = "IO";
                                    ioItem.ImgItem = "Images/pin_arrow.png";
                                    ioItem.SeitenID = string.Empty;
                                    ioItem.DatenpunktID = null;
                                    ioItem.Belegung_AA = bool.Parse(ioElement.Attribute("Belegung_AA").Value);
                                    ioItem.Belegung_AE = bool.Parse(ioElement.Attribute("Belegung_AE").Value);
                                    ioItem.Belegung_BA = bool.Parse(ioElement.Attribute("Belegung_BA").Value);
                                    ioItem.Belegung_BE = bool.Parse(ioElement.Attribute("Belegung_BE").Value);
                                    ioItem.Belegung_ZE = bool.Parse(ioElement.Attribute("Belegung_ZE").Value);
                                    ioItem.AllowDrop = true;
                                    pageItem.Items.Add(ioItem);
                                }
                            }
                            modelItem.Items.Add(pageItem);
                        }
                        rootItem.Items.Add(modelItem);
                    }
                    ExportTree.Items.Add(rootItem);
                    ExportTree.Focus();
                }
                // Expands the top item and its direct children (the models in the loaded case).
                // Pages keep their own expansion state.
                foreach (DeviceTreeItem topItem in ExportTree.Items)
                {
                    topItem.IsExpanded = true;
                    foreach (object item in topItem.Items)
                    {
                        ((DeviceTreeItem)item).IsExpanded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // ExportTree is still empty here, because rootItem is added only after every
                // element has been read. The flag stops OnWindowClosing from writing the model
                // file from that empty tree. Datapoints already removed in this load stay removed.
                datapointLoadFailed = true;
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Runs after every load attempt, whether it succeeded, failed or fell back to the
            // placeholder.
            RebuildResultTree();
        }
        // Listbox3 XML laden
        private System.Xml.Linq.XElement LoadXmlDocumentQuiet(string fileName)
        {
            try
            {
                // Same load as LoadXmlDocument, but any failure is swallowed so that
                // LoadDatapointTree can treat a missing file as an empty model.
                return System.Xml.Linq.XElement.Load(fileName); //XML Laden
            }
            catch (Exception)
            {
            }
            // Reached only when loading threw. Callers read null as no model file.
            return null;
        }
        #endregion
    }
}
