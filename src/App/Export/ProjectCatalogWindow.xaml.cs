/*
 * Compares a project with the application's catalog in three independent parts and copies the
 * differences the user picks into the catalog. The constructor reads product rows from both SQLite
 * databases, lists the files in both file folders, and reads the named elements of both XML files.
 * It then sorts each part into new, updated and removed entries, shown in nine grids, and each
 * entry carries a work flag that starts false. Products match by id, files by folder plus file
 * name, XML elements by a name attribute. Saving runs ApplyProductChanges, ApplyFileChanges and
 * SaveCatalogXml in that order, each reading only the work flags, and then closes the window.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using MahApps.Metro.Controls;

namespace App.Export
{
  public sealed partial class ProjectCatalogWindow : MetroWindow
  {
    /// <summary>
    /// Project products whose id matched no catalog product. ComputeProductDiff fills this list
    /// with fresh ProductItem copies, and NewItemsGrid binds to it. ApplyProductChanges writes each
    /// entry whose work flag is set into the catalog database, together with that product's child
    /// rows from the project.
    /// </summary>
    private List<ProjectCatalogWindow.ProductItem> newProducts = new List<ProjectCatalogWindow.ProductItem>();
    /// <summary>
    /// Catalog products whose id appears in no project product, copied from the catalog side.
    /// RemovedItemsGrid binds to this list. For each selected entry, ApplyProductChanges runs only
    /// the four id-keyed commands and inserts nothing afterwards.
    /// </summary>
    private List<ProjectCatalogWindow.ProductItem> removedProducts = new List<ProjectCatalogWindow.ProductItem>();
    /// <summary>
    /// Project products whose id also exists in the catalog. The entries hold the project's values,
    /// not the catalog's. No field is compared, so an item lands here even when both sides are
    /// identical. For selected entries, the catalog receives the project's version.
    /// </summary>
    private List<ProjectCatalogWindow.ProductItem> updatedProducts = new List<ProjectCatalogWindow.ProductItem>();
    /// <summary>
    /// Products as read from the catalog database by LoadCatalogProducts. Only the product query
    /// runs on the catalog side, so the catalog has no counterpart to the three project child lists
    /// below.
    /// </summary>
    private List<ProjectCatalogWindow.ProductItem> catalogProducts = new List<ProjectCatalogWindow.ProductItem>();
    /// <summary>
    /// Products as read from the project database. ComputeProductDiff walks this list in its first
    /// outer loop, and the ids here decide which project child rows are written with each product.
    /// </summary>
    private List<ProjectCatalogWindow.ProductItem> projectProducts = new List<ProjectCatalogWindow.ProductItem>();
    /// <summary>
    /// Cable, data point and article rows of the project, loaded by LoadProjectData.
    /// ApplyProductChanges filters each list by product id to pick the rows it writes for a
    /// selected product; these rows are never shown in a grid themselves.
    /// </summary>
    private List<Cable> projectCables = new List<Cable>();
    private List<DataPoint> projectDataPoints = new List<DataPoint>();
    private List<AdditionalArticle> projectArticles = new List<AdditionalArticle>();
    /// <summary>
    /// Project folder as passed to the constructor. It is the base of the project database, file
    /// folder and XML paths. It is also the root that ApplyProductChanges puts into attached-file
    /// paths to find copy sources.
    /// </summary>
    private string projectPath = string.Empty;
    /// <summary>
    /// Catalog data folder from ContextHolder. ApplyProductChanges uses it as the root for
    /// attached-file copy targets, the counterpart of projectPath for sources.
    /// </summary>
    private string catalogPath = string.Empty;
    /// <summary>
    /// Both database paths append the same resource suffix to their folder, so the project and
    /// catalog databases sit at the same relative place under their roots. Every catalog connection
    /// in this class opens this path.
    /// </summary>
    private string catalogDatabasePath = string.Empty;
    private string projectDatabasePath = string.Empty;
    /// <summary>
    /// File folders of both sides, formed from one shared resource suffix. ScanProjectFiles and
    /// ScanCatalogFiles list only their immediate subfolders, and ApplyFileChanges builds every
    /// catalog target path from catalogFilesPath.
    /// </summary>
    private string projectFilesPath = string.Empty;
    private string catalogFilesPath = string.Empty;
    /// <summary>
    /// The five file lists mirror the product lists. catalogFiles and projectFiles are filled by
    /// the scans, and ComputeFileDiff derives the new, removed and updated entries from them, keyed
    /// by folder name and file name.
    /// </summary>
    private List<ProjectCatalogWindow.FileEntry> catalogFiles = new List<ProjectCatalogWindow.FileEntry>();
    private List<ProjectCatalogWindow.FileEntry> newFiles = new List<ProjectCatalogWindow.FileEntry>();
    private List<ProjectCatalogWindow.FileEntry> removedFiles = new List<ProjectCatalogWindow.FileEntry>();
    private List<ProjectCatalogWindow.FileEntry> updatedFiles = new List<ProjectCatalogWindow.FileEntry>();
    private List<ProjectCatalogWindow.FileEntry> projectFiles = new List<ProjectCatalogWindow.FileEntry>();
    /// <summary>
    /// Paths of the project and catalog XML files, again one resource suffix on both roots. A
    /// missing file at either path is not an error; it leaves that side's entry list empty.
    /// </summary>
    private string projectXmlPath = string.Empty;
    private string catalogXmlPath = string.Empty;
    /// <summary>
    /// XML entry lists, keyed by the value of a name attribute. catalogXmlEntries must stay as
    /// loaded until SaveCatalogXml runs, because unselected updated entries are written back from
    /// it by name lookup.
    /// </summary>
    private List<ProjectCatalogWindow.XmlEntry> catalogXmlEntries = new List<ProjectCatalogWindow.XmlEntry>();
    private List<ProjectCatalogWindow.XmlEntry> newXmlEntries = new List<ProjectCatalogWindow.XmlEntry>();
    private List<ProjectCatalogWindow.XmlEntry> removedXmlEntries = new List<ProjectCatalogWindow.XmlEntry>();
    private List<ProjectCatalogWindow.XmlEntry> updatedXmlEntries = new List<ProjectCatalogWindow.XmlEntry>();
    private List<ProjectCatalogWindow.XmlEntry> projectXmlEntries = new List<ProjectCatalogWindow.XmlEntry>();

    /// <summary>
    /// Builds the window and the three comparisons in a fixed order. Product data is loaded and
    /// diffed before the product grids bind. Then the file folders are scanned and diffed, then the
    /// XML files are read and diffed. Every diff method appends to lists that start empty, so
    /// running these steps again on the same window would list each entry twice.
    /// </summary>
    public ProjectCatalogWindow(string path)
    {
      // Shows a wait cursor for the whole load, since every project and catalog row is read before
      // the window appears. The last line of the constructor clears it.
      System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
      this.InitializeComponent();
      // projectDatabasePath must be set before LoadAllData runs, because LoadProjectData opens the
      // database through this field rather than taking a parameter.
      this.projectDatabasePath = path + global::Resources.sj(1641655443);
      this.projectPath = path;
      // The catalog paths come from ContextHolder's data path, not from the argument, so the
      // catalog side does not depend on which project path is passed in.
      this.catalogDatabasePath = ContextHolder.GetCurrent().GetDataPath() + global::Resources.sj(1641655443);
      this.catalogPath = ContextHolder.GetCurrent().GetDataPath();
      // Both product lists have to be full before ComputeProductDiff, which only compares what is
      // already in memory. A load failure shows a message box and leaves a partial or empty list,
      // and the diff treats it as real data. For example, if the catalog read fails, every project
      // product appears as new.
      this.LoadAllData();
      this.ComputeProductDiff();
      // Clearing ItemsSource before assigning it makes the grid drop any earlier binding and read
      // the list afresh. The select and deselect handlers use the same pair of lines, so that
      // changed work flags appear in the grid.
      this.RemovedItemsGrid.ItemsSource = null;
      this.RemovedItemsGrid.ItemsSource = this.removedProducts;
      // The grids only list entries produced by the diff. Users toggle flags on existing rows;
      // they add no rows of their own.
      this.RemovedItemsGrid.CanUserAddRows = false;
      // Columns are not generated from ProductItem's properties, so only the columns defined for
      // the grid itself are shown.
      this.RemovedItemsGrid.AutoGenerateColumns = false;
      this.NewItemsGrid.ItemsSource = null;
      this.NewItemsGrid.ItemsSource = this.newProducts;
      this.NewItemsGrid.CanUserAddRows = false;
      this.NewItemsGrid.AutoGenerateColumns = false;
      this.UpdatedItemsGrid.ItemsSource = null;
      this.UpdatedItemsGrid.ItemsSource = this.updatedProducts;
      this.UpdatedItemsGrid.CanUserAddRows = false;
      this.UpdatedItemsGrid.AutoGenerateColumns = false;
      // The file paths are assigned only after the product part is done. ScanCatalogFiles and
      // ScanProjectFiles read these fields, so the assignment has to come before the scans.
      this.projectFilesPath = path + global::Resources.sj(1641651754);
      this.catalogFilesPath = ContextHolder.GetCurrent().GetDataPath() + global::Resources.sj(1641651754);
      // Catalog folders are scanned before project folders. The order between the two scans does
      // not change the diff, but both must finish before ComputeFileDiff runs.
      this.ScanCatalogFiles();
      this.ScanProjectFiles();
      // A scan that throws, for example on a missing folder, shows a message box and leaves its
      // list empty. The diff then lists every file of the other side as new or removed.
      this.ComputeFileDiff();
      // The file grids are set up like the product grids and bound to the lists ComputeFileDiff
      // has just filled.
      this.RemovedFilesGrid.ItemsSource = null;
      this.RemovedFilesGrid.ItemsSource = this.removedFiles;
      this.RemovedFilesGrid.CanUserAddRows = false;
      this.RemovedFilesGrid.AutoGenerateColumns = false;
      this.NewFilesGrid.ItemsSource = null;
      this.NewFilesGrid.ItemsSource = this.newFiles;
      this.NewFilesGrid.CanUserAddRows = false;
      this.NewFilesGrid.AutoGenerateColumns = false;
      this.UpdatedFilesGrid.ItemsSource = null;
      this.UpdatedFilesGrid.ItemsSource = this.updatedFiles;
      this.UpdatedFilesGrid.CanUserAddRows = false;
      this.UpdatedFilesGrid.AutoGenerateColumns = false;
      // XML part: both files are read into entry lists and diffed the same way as products and
      // files, but keyed only by each element's name attribute.
      this.projectXmlPath = path + global::Resources.sj(1641646829);
      this.catalogXmlPath = ContextHolder.GetCurrent().GetDataPath() + global::Resources.sj(1641646829);
      // Catalog XML is read before project XML. Both must be loaded before ComputeXmlDiff compares
      // them.
      this.LoadCatalogXml();
      this.LoadProjectXml();
      this.ComputeXmlDiff();
      // The XML grids are bound the same way to the three XML diff lists.
      this.RemovedXmlGrid.ItemsSource = null;
      this.RemovedXmlGrid.ItemsSource = this.removedXmlEntries;
      this.RemovedXmlGrid.CanUserAddRows = false;
      this.RemovedXmlGrid.AutoGenerateColumns = false;
      this.NewXmlGrid.ItemsSource = null;
      this.NewXmlGrid.ItemsSource = this.newXmlEntries;
      this.NewXmlGrid.CanUserAddRows = false;
      this.NewXmlGrid.AutoGenerateColumns = false;
      this.UpdatedXmlGrid.ItemsSource = null;
      this.UpdatedXmlGrid.ItemsSource = this.updatedXmlEntries;
      this.UpdatedXmlGrid.CanUserAddRows = false;
      this.UpdatedXmlGrid.AutoGenerateColumns = false;
      // Clears the wait cursor set at the start, so the pointer again follows the elements under
      // it.
      System.Windows.Input.Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Applies the three parts in order: catalog database rows, then catalog files, then the
    /// catalog XML file. Each step catches and shows its own exceptions, so a failure in one part
    /// does not stop the later parts, and the window closes in every case.
    /// </summary>
    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
      this.ApplyProductChanges();
      this.ApplyFileChanges();
      this.SaveCatalogXml();
      this.Close();
    }

    /// <summary>
    /// Reloads the four project lists from the project database, using one connection and one
    /// transaction. Each query's rows are mapped by column position starting at index 1, so column
    /// 0 is never read. The column order of the query results is therefore what ties the database
    /// to these fields.
    /// </summary>
    public void LoadProjectData()
    {
      // The connection string comes from a resource format string with the database path as its
      // only argument. Every connection in this class uses the same format.
      using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.projectDatabasePath)))
      {
        // Tells System.Data.SQLite to parse the connection string with the framework's parser
        // instead of its own built-in one.
        sqLiteConnection1.ParseViaFramework = true;
        // The lists are cleared before the open, so a failed open leaves all four empty rather
        // than holding rows from an earlier load.
        this.projectProducts.Clear();
        this.projectCables.Clear();
        this.projectDataPoints.Clear();
        this.projectArticles.Clear();
        try
        {
          sqLiteConnection1.Open();
          using (SQLiteCommand sqLiteCommand = new SQLiteCommand(sqLiteConnection1))
          {
            // All four queries run inside one transaction, so they see the same state of the
            // database. The transaction is committed after the last reader closes.
            using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
            {
              // Data point rows: the fourteen text columns 1 through 14 are copied into one
              // DataPoint each. Column 1 becomes its id, which links the row to a product.
              sqLiteCommand.CommandText = global::Resources.sj(1641655487);
              SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
              while (sqLiteDataReader.Read())
              {
                // DataPoint's id and related id are set through SetID and SetZugehoerigeId rather
                // than through properties.
                DataPoint group = new DataPoint();
                group.SetID(sqLiteDataReader.GetString(1));
                group.SetZugehoerigeId(sqLiteDataReader.GetString(2));
                group.Art = sqLiteDataReader.GetString(3);
                group.Kommunikation = sqLiteDataReader.GetString(4);
                group.Funktion = sqLiteDataReader.GetString(5);
                group.FunktionKurz = sqLiteDataReader.GetString(6);
                group.Signal = sqLiteDataReader.GetString(7);
                group.Vorzeichen = sqLiteDataReader.GetString(8);
                group.Zähler = sqLiteDataReader.GetString(9);
                group.Typ = sqLiteDataReader.GetString(10);
                group.Sonstiges = sqLiteDataReader.GetString(11);
                group.Bemerkung = sqLiteDataReader.GetString(12);
                group.Funktion_Funktionsliste = sqLiteDataReader.GetString(13);
                group.Zusatzfeld = sqLiteDataReader.GetString(14);
                this.projectDataPoints.Add(group);
              }
              // Each reader is closed before the shared command gets its next query text, so no
              // reader is still open when the next query runs.
              sqLiteDataReader.Close();
              // Cable rows, columns 1 through 15. Column 1 becomes the cable's NR, the value that
              // the product contexts compare with the product id.
              sqLiteCommand.CommandText = global::Resources.sj(1641655504);
              SQLiteDataReader sqLiteDataReader2 = sqLiteCommand.ExecuteReader();
              while (sqLiteDataReader2.Read())
              {
                Cable sensor = new Cable();
                sensor.SetNR(sqLiteDataReader2.GetString(1));
                sensor.Vorzeichen = sqLiteDataReader2.GetString(2);
                sensor.Zähler = sqLiteDataReader2.GetString(3);
                sensor.Funktion = sqLiteDataReader2.GetString(4);
                sensor.StartPunkt = sqLiteDataReader2.GetString(5);
                sensor.Typ = sqLiteDataReader2.GetString(6);
                sensor.Querschnitt = sqLiteDataReader2.GetString(7);
                sensor.Spannung = sqLiteDataReader2.GetString(8);
                sensor.Strom = sqLiteDataReader2.GetString(9);
                sensor.Leistung = sqLiteDataReader2.GetString(10);
                sensor.Länge = sqLiteDataReader2.GetString(11);
                sensor.Bemerkung = sqLiteDataReader2.GetString(12);
                sensor.Sonstiges = sqLiteDataReader2.GetString(13);
                sensor.Gruppe = sqLiteDataReader2.GetString(14);
                // Flag columns are stored as text. Verbraucher is true only when column 15 exactly
                // equals the resource string used as the true value; any other text, empty
                // included, reads as false.
                sensor.Verbraucher = sqLiteDataReader2.GetString(15) == global::Resources.sj(1641618482);
                this.projectCables.Add(sensor);
              }
              sqLiteDataReader2.Close();
              // Product rows come from the same query text that LoadCatalogProducts runs on the
              // catalog. Both lists therefore share one column mapping, so their ids can be
              // compared directly.
              sqLiteCommand.CommandText = global::Resources.sj(1641655548);
              SQLiteDataReader sqLiteDataReader3 = sqLiteCommand.ExecuteReader();
              while (sqLiteDataReader3.Read())
              {
                // Freshly loaded items start unselected. Only the diff copies shown in the grids
                // ever get their work flag set.
                ProjectCatalogWindow.ProductItem item = new ProjectCatalogWindow.ProductItem()
                {
                  work = false
                };
                // Column 1 is the product id. It is the only key ComputeProductDiff matches on,
                // and child rows are filtered by it.
                item.SetId(sqLiteDataReader3.GetString(1));
                item.Produktgruppe = sqLiteDataReader3.GetString(2);
                item.Bezeichnung = sqLiteDataReader3.GetString(3);
                item.Beschreibung = sqLiteDataReader3.GetString(4);
                item.Menge = sqLiteDataReader3.GetString(5);
                item.Hersteller = sqLiteDataReader3.GetString(6);
                item.HerstellerKurz = sqLiteDataReader3.GetString(7);
                item.Lieferant = sqLiteDataReader3.GetString(8);
                item.Bestellnummer = sqLiteDataReader3.GetString(9);
                item.EAN = sqLiteDataReader3.GetString(10);
                // The data sheet, the four Datei Funktion values and the id only have Get and Set
                // methods, so they are set here by method call rather than by property.
                item.SetDatenblatt(sqLiteDataReader3.GetString(11));
                // Bauseits and Schein are read as true only on an exact match with the same
                // resource string used for Verbraucher. Every write in this class stores that
                // string for true and a second resource string for false.
                item.Bauseits = sqLiteDataReader3.GetString(12) == global::Resources.sj(1641618482);
                item.LvKurz = sqLiteDataReader3.GetString(13);
                item.LvLang = sqLiteDataReader3.GetString(14);
                item.ZF1 = sqLiteDataReader3.GetString(15);
                item.ZF2 = sqLiteDataReader3.GetString(16);
                item.Bemerkung = sqLiteDataReader3.GetString(17);
                item.Sonstiges = sqLiteDataReader3.GetString(18);
                item.Schein = sqLiteDataReader3.GetString(19) == global::Resources.sj(1641618482);
                item.Einheit = sqLiteDataReader3.GetString(20);
                item.EP = sqLiteDataReader3.GetString(21);
                item.Bereich = sqLiteDataReader3.GetString(22);
                item.Positionsart = sqLiteDataReader3.GetString(23);
                item.SetDatei1Funktion(sqLiteDataReader3.GetString(24));
                item.Datei1Pfad = sqLiteDataReader3.GetString(25);
                item.SetDatei2Funktion(sqLiteDataReader3.GetString(26));
                item.Datei2Pfad = sqLiteDataReader3.GetString(27);
                item.SetDatei3Funktion(sqLiteDataReader3.GetString(28));
                item.Datei3Pfad = sqLiteDataReader3.GetString(29);
                item.SetDatei4Funktion(sqLiteDataReader3.GetString(30));
                item.Datei4Pfad = sqLiteDataReader3.GetString(31);
                item.Funktion = sqLiteDataReader3.GetString(32);
                item.Spannung = sqLiteDataReader3.GetString(33);
                item.Strom = sqLiteDataReader3.GetString(34);
                item.Leistung = sqLiteDataReader3.GetString(35);
                item.FX1 = sqLiteDataReader3.GetString(36);
                item.FX2 = sqLiteDataReader3.GetString(37);
                item.FX3 = sqLiteDataReader3.GetString(38);
                item.FX4 = sqLiteDataReader3.GetString(39);
                item.FX5 = sqLiteDataReader3.GetString(40);
                item.FX6 = sqLiteDataReader3.GetString(41);
                item.FX7 = sqLiteDataReader3.GetString(42);
                item.FX8 = sqLiteDataReader3.GetString(43);
                item.FX9 = sqLiteDataReader3.GetString(44);
                item.FX10 = sqLiteDataReader3.GetString(45);
                item.FX11 = sqLiteDataReader3.GetString(46);
                item.FX12 = sqLiteDataReader3.GetString(47);
                item.FX13 = sqLiteDataReader3.GetString(48);
                item.FX14 = sqLiteDataReader3.GetString(49);
                item.FX15 = sqLiteDataReader3.GetString(50);
                this.projectProducts.Add(item);
              }
              sqLiteDataReader3.Close();
              // Article rows use the product layout, 50 columns from index 1. Column 1 is the
              // article's GUID, column 11 its Nummer, and columns 24, 26, 28 and 30 its Datei URL
              // values.
              sqLiteCommand.CommandText = global::Resources.sj(1641655322);
              SQLiteDataReader sqLiteDataReader4 = sqLiteCommand.ExecuteReader();
              while (sqLiteDataReader4.Read())
              {
                AdditionalArticle article = new AdditionalArticle();
                article.SetGUID(sqLiteDataReader4.GetString(1));
                article.Produktgruppe = sqLiteDataReader4.GetString(2);
                article.Bezeichnung = sqLiteDataReader4.GetString(3);
                article.Beschreibung = sqLiteDataReader4.GetString(4);
                article.Menge = sqLiteDataReader4.GetString(5);
                article.Hersteller = sqLiteDataReader4.GetString(6);
                article.HerstellerKurz = sqLiteDataReader4.GetString(7);
                article.Lieferant = sqLiteDataReader4.GetString(8);
                article.Bestellnummer = sqLiteDataReader4.GetString(9);
                article.EAN = sqLiteDataReader4.GetString(10);
                article.SetNummer(sqLiteDataReader4.GetString(11));
                article.Bauseits = sqLiteDataReader4.GetString(12) == global::Resources.sj(1641618482);
                article.LvKurz = sqLiteDataReader4.GetString(13);
                article.LvLang = sqLiteDataReader4.GetString(14);
                article.ZF1 = sqLiteDataReader4.GetString(15);
                article.ZF2 = sqLiteDataReader4.GetString(16);
                article.Bemerkung = sqLiteDataReader4.GetString(17);
                article.Sonstiges = sqLiteDataReader4.GetString(18);
                article.Schein = sqLiteDataReader4.GetString(19) == global::Resources.sj(1641618482);
                article.Einheit = sqLiteDataReader4.GetString(20);
                article.EP = sqLiteDataReader4.GetString(21);
                article.Bereich = sqLiteDataReader4.GetString(22);
                article.Positionsart = sqLiteDataReader4.GetString(23);
                article.SetDatei1URL(sqLiteDataReader4.GetString(24));
                article.Datei1Pfad = sqLiteDataReader4.GetString(25);
                article.SetDatei2URL(sqLiteDataReader4.GetString(26));
                article.Datei2Pfad = sqLiteDataReader4.GetString(27);
                article.SetDatei3URL(sqLiteDataReader4.GetString(28));
                article.Datei3Pfad = sqLiteDataReader4.GetString(29);
                article.SetDatei4URL(sqLiteDataReader4.GetString(30));
                article.Datei4Pfad = sqLiteDataReader4.GetString(31);
                article.Funktion = sqLiteDataReader4.GetString(32);
                article.Spannung = sqLiteDataReader4.GetString(33);
                article.Strom = sqLiteDataReader4.GetString(34);
                article.Leistung = sqLiteDataReader4.GetString(35);
                article.FX1 = sqLiteDataReader4.GetString(36);
                article.FX2 = sqLiteDataReader4.GetString(37);
                article.FX3 = sqLiteDataReader4.GetString(38);
                article.FX4 = sqLiteDataReader4.GetString(39);
                article.FX5 = sqLiteDataReader4.GetString(40);
                article.FX6 = sqLiteDataReader4.GetString(41);
                article.FX7 = sqLiteDataReader4.GetString(42);
                article.FX8 = sqLiteDataReader4.GetString(43);
                article.FX9 = sqLiteDataReader4.GetString(44);
                article.FX10 = sqLiteDataReader4.GetString(45);
                article.FX11 = sqLiteDataReader4.GetString(46);
                article.FX12 = sqLiteDataReader4.GetString(47);
                article.FX13 = sqLiteDataReader4.GetString(48);
                article.FX14 = sqLiteDataReader4.GetString(49);
                article.FX15 = sqLiteDataReader4.GetString(50);
                this.projectArticles.Add(article);
              }
              sqLiteDataReader4.Close();
              // Nothing was written, so this commit only ends the read transaction.
              sqLiteTransaction.Commit();
            }
          }
          // Close runs here on success and again after the catch. A second Close on a closed
          // connection is harmless, and any error from it is swallowed because the using block
          // disposes the connection anyway.
          sqLiteConnection1.Close();
        }
        catch (Exception ex)
        {
          // The stack trace is the box text and the exception message its caption. The first
          // failing read ends the whole load, so lists filled before it keep their rows and the
          // later lists stay empty.
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection1.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Reloads catalogProducts from the catalog database with the same product query and column
    /// mapping as LoadProjectData. No catalog child rows are read.
    /// </summary>
    public void LoadCatalogProducts()
    {
      using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
      {
        sqLiteConnection1.ParseViaFramework = true;
        // The list is cleared before the open, so a failed open leaves an empty catalog list.
        // ComputeProductDiff then reports every project product as new.
        this.catalogProducts.Clear();
        try
        {
          sqLiteConnection1.Open();
          using (SQLiteCommand sqLiteCommand = new SQLiteCommand(sqLiteConnection1))
          {
            using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
            {
              sqLiteCommand.CommandText = global::Resources.sj(1641655548);
              SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
              while (sqLiteDataReader.Read())
              {
                ProjectCatalogWindow.ProductItem item = new ProjectCatalogWindow.ProductItem()
                {
                  work = false
                };
                item.SetId(sqLiteDataReader.GetString(1));
                item.Produktgruppe = sqLiteDataReader.GetString(2);
                item.Bezeichnung = sqLiteDataReader.GetString(3);
                item.Beschreibung = sqLiteDataReader.GetString(4);
                item.Menge = sqLiteDataReader.GetString(5);
                item.Hersteller = sqLiteDataReader.GetString(6);
                item.HerstellerKurz = sqLiteDataReader.GetString(7);
                item.Lieferant = sqLiteDataReader.GetString(8);
                item.Bestellnummer = sqLiteDataReader.GetString(9);
                item.EAN = sqLiteDataReader.GetString(10);
                item.SetDatenblatt(sqLiteDataReader.GetString(11));
                item.Bauseits = sqLiteDataReader.GetString(12) == global::Resources.sj(1641618482);
                item.LvKurz = sqLiteDataReader.GetString(13);
                item.LvLang = sqLiteDataReader.GetString(14);
                item.ZF1 = sqLiteDataReader.GetString(15);
                item.ZF2 = sqLiteDataReader.GetString(16);
                item.Bemerkung = sqLiteDataReader.GetString(17);
                item.Sonstiges = sqLiteDataReader.GetString(18);
                item.Schein = sqLiteDataReader.GetString(19) == global::Resources.sj(1641618482);
                item.Einheit = sqLiteDataReader.GetString(20);
                item.EP = sqLiteDataReader.GetString(21);
                item.Bereich = sqLiteDataReader.GetString(22);
                item.Positionsart = sqLiteDataReader.GetString(23);
                item.SetDatei1Funktion(sqLiteDataReader.GetString(24));
                item.Datei1Pfad = sqLiteDataReader.GetString(25);
                item.SetDatei2Funktion(sqLiteDataReader.GetString(26));
                item.Datei2Pfad = sqLiteDataReader.GetString(27);
                item.SetDatei3Funktion(sqLiteDataReader.GetString(28));
                item.Datei3Pfad = sqLiteDataReader.GetString(29);
                item.SetDatei4Funktion(sqLiteDataReader.GetString(30));
                item.Datei4Pfad = sqLiteDataReader.GetString(31);
                item.Funktion = sqLiteDataReader.GetString(32);
                item.Spannung = sqLiteDataReader.GetString(33);
                item.Strom = sqLiteDataReader.GetString(34);
                item.Leistung = sqLiteDataReader.GetString(35);
                item.FX1 = sqLiteDataReader.GetString(36);
                item.FX2 = sqLiteDataReader.GetString(37);
                item.FX3 = sqLiteDataReader.GetString(38);
                item.FX4 = sqLiteDataReader.GetString(39);
                item.FX5 = sqLiteDataReader.GetString(40);
                item.FX6 = sqLiteDataReader.GetString(41);
                item.FX7 = sqLiteDataReader.GetString(42);
                item.FX8 = sqLiteDataReader.GetString(43);
                item.FX9 = sqLiteDataReader.GetString(44);
                item.FX10 = sqLiteDataReader.GetString(45);
                item.FX11 = sqLiteDataReader.GetString(46);
                item.FX12 = sqLiteDataReader.GetString(47);
                item.FX13 = sqLiteDataReader.GetString(48);
                item.FX14 = sqLiteDataReader.GetString(49);
                item.FX15 = sqLiteDataReader.GetString(50);
                this.catalogProducts.Add(item);
              }
              sqLiteDataReader.Close();
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection1.Close();
        }
        catch (Exception ex)
        {
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection1.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Writes one product and the child rows passed in into the catalog database within a single
    /// transaction. The product row goes first, then one row per data point, per article and per
    /// cable, each bound with the product's id. If any statement throws, control skips the commit,
    /// and disposing the transaction discards all of this call's writes.
    /// </summary>
    public void InsertCatalogProduct(ProjectCatalogWindow.ProductItem product, List<Cable> cables, List<DataPoint> dataPoints, List<AdditionalArticle> articles)
    {
      // Opens its own connection to the catalog database. It uses only its arguments, not the
      // window's loaded lists.
      using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
      {
        sqLiteConnection1.ParseViaFramework = true;
        try
        {
          sqLiteConnection1.Open();
          using (SQLiteCommand sqLiteCommand = new SQLiteCommand(sqLiteConnection1))
          {
            using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
            {
              // The product insert is two resource strings joined together. The second part is the
              // same one the article inserts end with, and both bind the same parameter names, so
              // product rows and article rows carry the same set of fields.
              string str = global::Resources.sj(1641617443);
              sqLiteCommand.CommandText = str + global::Resources.sj(1641619144);
              // The product id is bound under two different parameter names. Every child insert
              // below repeats this pair, so each row written by this class carries the owning
              // product's id twice.
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615913), product.GetId());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615961), product.GetId());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619266), product.Produktgruppe);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619319), product.Bezeichnung);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618586), product.Beschreibung);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618574), product.Menge);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618619), product.Hersteller);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618605), product.HerstellerKurz);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618643), product.Lieferant);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618628), product.Bestellnummer);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618665), product.EAN);
              // Fields that only have Get methods are read through them. GetDatenblatt fills the
              // parameter that article rows fill with GetNummer.
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618660), product.GetDatenblatt());
              // Booleans are written as one of two resource strings. The first is the value the
              // load methods compare with, so a true flag written here reads back as true.
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618454), product.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618477), product.LvKurz);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618523), product.LvLang);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618505), product.ZF1);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618500), product.ZF2);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617170), product.Bemerkung);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617155), product.Sonstiges);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618559), product.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618541), product.Einheit);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618844), product.EP);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618838), product.Bereich);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618821), product.Positionsart);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618857), product.GetDatei1Funktion());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618911), product.Datei1Pfad);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618881), product.GetDatei2Funktion());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618935), product.Datei2Pfad);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618713), product.GetDatei3Funktion());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618703), product.Datei3Pfad);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618737), product.GetDatei4Funktion());
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618727), product.Datei4Pfad);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617365), product.Funktion);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618761), product.Spannung);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618809), product.Strom);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618806), product.Leistung);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618790), product.FX1);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620113), product.FX2);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620108), product.FX3);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620103), product.FX4);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620146), product.FX5);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620141), product.FX6);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620184), product.FX7);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620179), product.FX8);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620174), product.FX9);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620217), product.FX10);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620213), product.FX11);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620193), product.FX12);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619997), product.FX13);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619977), product.FX14);
              sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619973), product.FX15);
              // The product row runs before any child rows, on the same transaction.
              sqLiteCommand.ExecuteNonQuery();
              // Data point rows: only the first fifteen parameters, the id pair and thirteen
              // DataPoint fields, take values from the DataPoint. All further parameters are bound
              // to empty strings.
              foreach (DataPoint group in dataPoints)
              {
                // CommandText is reassigned on each pass and Parameters are cleared. Every row
                // therefore binds a fresh, complete set, and no value from the previous row or
                // from the product insert remains.
                sqLiteCommand.CommandText = global::Resources.sj(1641616368) + global::Resources.sj(1641615831);
                sqLiteCommand.Parameters.Clear();
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615913), product.GetId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615961), product.GetId());
                // ZugehoerigeId is written from the data point itself, while the id pair comes
                // from the product. The data point's own column-1 id is not written.
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617283), group.GetZugehoerigeId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617333), group.Art);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617312), group.Kommunikation);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617365), group.Funktion);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617349), group.FunktionKurz);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617385), group.Signal);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615957), group.Vorzeichen);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615943), group.Zähler);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617383), group.Typ);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617170), group.Bemerkung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617155), group.Sonstiges);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617204), group.Funktion_Funktionsliste);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617184), group.Zusatzfeld);
                // From here to the line before ExecuteNonQuery, 80 more parameters are bound, each
                // to string.Empty. Those columns of every data point row written by this class
                // therefore receive empty text.
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617244), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617227), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617274), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617257), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616536), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616535), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616518), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616565), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616548), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616595), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616579), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616627), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616611), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616403), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616387), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616435), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616419), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616467), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616451), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616499), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616483), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616787), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616771), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616819), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616803), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616851), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616835), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616883), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616867), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616659), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616643), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616691), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616675), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616723), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616707), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616755), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641616739), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618067), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618051), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618099), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618083), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618131), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618115), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618163), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618147), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617939), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617923), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617971), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617955), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618003), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617987), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618035), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618019), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618323), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618307), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618355), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618339), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618387), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618371), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618419), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618403), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618195), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618179), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618227), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618211), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618259), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618243), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618291), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618275), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617555), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617539), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617587), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617571), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617619), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617603), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617651), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617635), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617427), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617411), string.Empty);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617459), string.Empty);
                sqLiteCommand.ExecuteNonQuery();
              }
              // Article rows use their own command prefix with the same ending as the product
              // insert. They bind the product's id pair in place of the article's GUID.
              foreach (AdditionalArticle article in articles)
              {
                sqLiteCommand.CommandText = global::Resources.sj(1641620017) + global::Resources.sj(1641619144);
                sqLiteCommand.Parameters.Clear();
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615913), product.GetId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615961), product.GetId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619266), article.Produktgruppe);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619319), article.Bezeichnung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618586), article.Beschreibung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618574), article.Menge);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618619), article.Hersteller);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618605), article.HerstellerKurz);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618643), article.Lieferant);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618628), article.Bestellnummer);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618665), article.EAN);
                // The article's Nummer goes into the parameter that holds the data sheet in
                // product rows. GetDatei1URL to GetDatei4URL fill the parameters that products
                // fill with their Datei Funktion values.
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618660), article.GetNummer());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618454), article.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618477), article.LvKurz);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618523), article.LvLang);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618505), article.ZF1);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618500), article.ZF2);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617170), article.Bemerkung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617155), article.Sonstiges);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618559), article.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618541), article.Einheit);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618844), article.EP);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618838), article.Bereich);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618821), article.Positionsart);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618857), article.GetDatei1URL());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618911), article.Datei1Pfad);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618881), article.GetDatei2URL());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618935), article.Datei2Pfad);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618713), article.GetDatei3URL());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618703), article.Datei3Pfad);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618737), article.GetDatei4URL());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618727), article.Datei4Pfad);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617365), article.Funktion);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618761), article.Spannung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618809), article.Strom);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618806), article.Leistung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618790), article.FX1);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620113), article.FX2);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620108), article.FX3);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620103), article.FX4);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620146), article.FX5);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620141), article.FX6);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620184), article.FX7);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620179), article.FX8);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620174), article.FX9);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620217), article.FX10);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620213), article.FX11);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641620193), article.FX12);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619997), article.FX13);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619977), article.FX14);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619973), article.FX15);
                sqLiteCommand.ExecuteNonQuery();
              }
              // Cable rows: the product's id pair, then thirteen text fields, then Verbraucher
              // written as the true or false resource string. The cable's NR is not written.
              foreach (Cable sensor in cables)
              {
                sqLiteCommand.CommandText = global::Resources.sj(1641619672) + global::Resources.sj(1641619553);
                sqLiteCommand.Parameters.Clear();
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615913), product.GetId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615961), product.GetId());
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615957), sensor.Vorzeichen);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641615943), sensor.Zähler);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617365), sensor.Funktion);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619761), sensor.StartPunkt);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617383), sensor.Typ);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619747), sensor.Querschnitt);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618761), sensor.Spannung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618809), sensor.Strom);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641618806), sensor.Leistung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619798), sensor.Länge);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617170), sensor.Bemerkung);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641617155), sensor.Sonstiges);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619779), sensor.Gruppe);
                sqLiteCommand.Parameters.AddWithValue(global::Resources.sj(1641619825), sensor.Verbraucher ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                sqLiteCommand.ExecuteNonQuery();
              }
              // The only commit of the call. It runs after every child row, so either everything
              // from this call reaches the catalog or, on an exception, nothing does.
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection1.Close();
        }
        catch (Exception ex)
        {
          // The caller gets neither a return value nor an exception, so only the message box shows
          // that the insert did not happen.
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection1.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Runs four commands on the catalog database for one product id, in one transaction. Each
    /// command text is a resource prefix, then the id, then a shared resource suffix.
    /// ApplyProductChanges builds the same four texts inline before it rewrites or removes a
    /// product.
    /// </summary>
    public void DropCatalogTables(string productId)
    {
      using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
      {
        sqLiteConnection1.ParseViaFramework = true;
        try
        {
          sqLiteConnection1.Open();
          using (SQLiteCommand sqLiteCommand = new SQLiteCommand(sqLiteConnection1))
          {
            using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
            {
              // The four commands run in the order shown and share the transaction, so they take
              // effect together at the commit or not at all.
              sqLiteCommand.CommandText = global::Resources.sj(1641620572) + productId + global::Resources.sj(1641620514);
              sqLiteCommand.ExecuteNonQuery();
              sqLiteCommand.CommandText = global::Resources.sj(1641620588) + productId + global::Resources.sj(1641620514);
              sqLiteCommand.ExecuteNonQuery();
              sqLiteCommand.CommandText = global::Resources.sj(1641620921) + productId + global::Resources.sj(1641620514);
              sqLiteCommand.ExecuteNonQuery();
              sqLiteCommand.CommandText = global::Resources.sj(1641620940) + productId + global::Resources.sj(1641620514);
              sqLiteCommand.ExecuteNonQuery();
              sqLiteTransaction.Commit();
            }
          }
          sqLiteConnection1.Close();
        }
        catch (Exception ex)
        {
          Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
        }
        try
        {
          sqLiteConnection1.Close();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Sorts products into new, updated and removed by comparing ids with nested loops over both
    /// lists, so the cost grows with the product of their sizes. Example: project ids A and B with
    /// catalog ids B and C give A as new, B as updated with the project's values, and C as removed.
    /// The method appends to the three lists without clearing them first.
    /// </summary>
    public void ComputeProductDiff()
    {
      try
      {
        foreach (ProjectCatalogWindow.ProductItem projectItem in this.projectProducts)
        {
          // flag records whether any catalog product has this project product's id.
          bool flag = false;
          foreach (ProjectCatalogWindow.ProductItem catalogItem in this.catalogProducts)
          {
            // Uses ordinal string equality, under which two null ids would also match.
            if (projectItem.GetId() == catalogItem.GetId())
            {
              // The copy holds the project's values and starts unselected. The grid shows what
              // would be written, and the user's choices never change the loaded list.
              ProjectCatalogWindow.ProductItem copy = new ProjectCatalogWindow.ProductItem()
              {
                work = false,
                Produktgruppe = projectItem.Produktgruppe,
                Bezeichnung = projectItem.Bezeichnung,
                Beschreibung = projectItem.Beschreibung,
                Menge = projectItem.Menge,
                Hersteller = projectItem.Hersteller,
                HerstellerKurz = projectItem.HerstellerKurz,
                Lieferant = projectItem.Lieferant,
                Bestellnummer = projectItem.Bestellnummer,
                EAN = projectItem.EAN,
                Bauseits = projectItem.Bauseits,
                LvKurz = projectItem.LvKurz,
                LvLang = projectItem.LvLang,
                ZF1 = projectItem.ZF1,
                ZF2 = projectItem.ZF2,
                Bemerkung = projectItem.Bemerkung,
                Sonstiges = projectItem.Sonstiges,
                Schein = projectItem.Schein,
                Einheit = projectItem.Einheit,
                EP = projectItem.EP,
                Bereich = projectItem.Bereich,
                Positionsart = projectItem.Positionsart,
                Datei1Pfad = projectItem.Datei1Pfad,
                Datei2Pfad = projectItem.Datei2Pfad,
                Datei3Pfad = projectItem.Datei3Pfad,
                Datei4Pfad = projectItem.Datei4Pfad,
                Funktion = projectItem.Funktion,
                Spannung = projectItem.Spannung,
                Strom = projectItem.Strom,
                Leistung = projectItem.Leistung,
                FX1 = projectItem.FX1,
                FX2 = projectItem.FX2,
                FX3 = projectItem.FX3,
                FX4 = projectItem.FX4,
                FX5 = projectItem.FX5,
                FX6 = projectItem.FX6,
                FX7 = projectItem.FX7,
                FX8 = projectItem.FX8,
                FX9 = projectItem.FX9,
                FX10 = projectItem.FX10,
                FX11 = projectItem.FX11,
                FX12 = projectItem.FX12,
                FX13 = projectItem.FX13,
                FX14 = projectItem.FX14,
                FX15 = projectItem.FX15
              };
              // Fields behind Get and Set methods cannot be set in the initializer above, so they
              // are copied by call. Leaving one out would leave that field null in the copy that
              // ApplyProductChanges writes.
              copy.SetId(projectItem.GetId());
              copy.SetDatenblatt(projectItem.GetDatenblatt());
              copy.SetDatei1Funktion(projectItem.GetDatei1Funktion());
              copy.SetDatei2Funktion(projectItem.GetDatei2Funktion());
              copy.SetDatei3Funktion(projectItem.GetDatei3Funktion());
              copy.SetDatei4Funktion(projectItem.GetDatei4Funktion());
              // The inner loop does not stop at the first match. If the catalog holds two products
              // with the same id, the project product is listed as updated twice.
              this.updatedProducts.Add(copy);
              flag = true;
            }
          }
          // No catalog product shares this id, so the project product is new to the catalog.
          if (!flag)
          {
            ProjectCatalogWindow.ProductItem copy = new ProjectCatalogWindow.ProductItem()
            {
              work = false,
              Produktgruppe = projectItem.Produktgruppe,
              Bezeichnung = projectItem.Bezeichnung,
              Beschreibung = projectItem.Beschreibung,
              Menge = projectItem.Menge,
              Hersteller = projectItem.Hersteller,
              HerstellerKurz = projectItem.HerstellerKurz,
              Lieferant = projectItem.Lieferant,
              Bestellnummer = projectItem.Bestellnummer,
              EAN = projectItem.EAN,
              Bauseits = projectItem.Bauseits,
              LvKurz = projectItem.LvKurz,
              LvLang = projectItem.LvLang,
              ZF1 = projectItem.ZF1,
              ZF2 = projectItem.ZF2,
              Bemerkung = projectItem.Bemerkung,
              Sonstiges = projectItem.Sonstiges,
              Schein = projectItem.Schein,
              Einheit = projectItem.Einheit,
              EP = projectItem.EP,
              Bereich = projectItem.Bereich,
              Positionsart = projectItem.Positionsart,
              Datei1Pfad = projectItem.Datei1Pfad,
              Datei2Pfad = projectItem.Datei2Pfad,
              Datei3Pfad = projectItem.Datei3Pfad,
              Datei4Pfad = projectItem.Datei4Pfad,
              Funktion = projectItem.Funktion,
              Spannung = projectItem.Spannung,
              Strom = projectItem.Strom,
              Leistung = projectItem.Leistung,
              FX1 = projectItem.FX1,
              FX2 = projectItem.FX2,
              FX3 = projectItem.FX3,
              FX4 = projectItem.FX4,
              FX5 = projectItem.FX5,
              FX6 = projectItem.FX6,
              FX7 = projectItem.FX7,
              FX8 = projectItem.FX8,
              FX9 = projectItem.FX9,
              FX10 = projectItem.FX10,
              FX11 = projectItem.FX11,
              FX12 = projectItem.FX12,
              FX13 = projectItem.FX13,
              FX14 = projectItem.FX14,
              FX15 = projectItem.FX15
            };
            copy.SetId(projectItem.GetId());
            copy.SetDatenblatt(projectItem.GetDatenblatt());
            copy.SetDatei1Funktion(projectItem.GetDatei1Funktion());
            copy.SetDatei2Funktion(projectItem.GetDatei2Funktion());
            copy.SetDatei3Funktion(projectItem.GetDatei3Funktion());
            copy.SetDatei4Funktion(projectItem.GetDatei4Funktion());
            this.newProducts.Add(copy);
          }
        }
        // Second pass, from the catalog side: a catalog product whose id no project product has is
        // a removal candidate.
        foreach (ProjectCatalogWindow.ProductItem catalogItem in this.catalogProducts)
        {
          bool flag = false;
          foreach (ProjectCatalogWindow.ProductItem projectItem in this.projectProducts)
          {
            if (catalogItem.GetId() == projectItem.GetId())
              flag = true;
          }
          if (!flag)
          {
            // Removed entries copy the catalog's values, since the product exists only there. The
            // copy, not the loaded item, is what the grid flags.
            ProjectCatalogWindow.ProductItem copy = new ProjectCatalogWindow.ProductItem()
            {
              work = false,
              Produktgruppe = catalogItem.Produktgruppe,
              Bezeichnung = catalogItem.Bezeichnung,
              Beschreibung = catalogItem.Beschreibung,
              Menge = catalogItem.Menge,
              Hersteller = catalogItem.Hersteller,
              HerstellerKurz = catalogItem.HerstellerKurz,
              Lieferant = catalogItem.Lieferant,
              Bestellnummer = catalogItem.Bestellnummer,
              EAN = catalogItem.EAN,
              Bauseits = catalogItem.Bauseits,
              LvKurz = catalogItem.LvKurz,
              LvLang = catalogItem.LvLang,
              ZF1 = catalogItem.ZF1,
              ZF2 = catalogItem.ZF2,
              Bemerkung = catalogItem.Bemerkung,
              Sonstiges = catalogItem.Sonstiges,
              Schein = catalogItem.Schein,
              Einheit = catalogItem.Einheit,
              EP = catalogItem.EP,
              Bereich = catalogItem.Bereich,
              Positionsart = catalogItem.Positionsart,
              Datei1Pfad = catalogItem.Datei1Pfad,
              Datei2Pfad = catalogItem.Datei2Pfad,
              Datei3Pfad = catalogItem.Datei3Pfad,
              Datei4Pfad = catalogItem.Datei4Pfad,
              Funktion = catalogItem.Funktion,
              Spannung = catalogItem.Spannung,
              Strom = catalogItem.Strom,
              Leistung = catalogItem.Leistung,
              FX1 = catalogItem.FX1,
              FX2 = catalogItem.FX2,
              FX3 = catalogItem.FX3,
              FX4 = catalogItem.FX4,
              FX5 = catalogItem.FX5,
              FX6 = catalogItem.FX6,
              FX7 = catalogItem.FX7,
              FX8 = catalogItem.FX8,
              FX9 = catalogItem.FX9,
              FX10 = catalogItem.FX10,
              FX11 = catalogItem.FX11,
              FX12 = catalogItem.FX12,
              FX13 = catalogItem.FX13,
              FX14 = catalogItem.FX14,
              FX15 = catalogItem.FX15
            };
            copy.SetId(catalogItem.GetId());
            copy.SetDatenblatt(catalogItem.GetDatenblatt());
            copy.SetDatei1Funktion(catalogItem.GetDatei1Funktion());
            copy.SetDatei2Funktion(catalogItem.GetDatei2Funktion());
            copy.SetDatei3Funktion(catalogItem.GetDatei3Funktion());
            copy.SetDatei4Funktion(catalogItem.GetDatei4Funktion());
            this.removedProducts.Add(copy);
          }
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Writes the selected products into the catalog database in three separate batches, each with
    /// its own connection and transaction: new products, then updated products, then removed ones.
    /// Each batch commits on its own, so an exception in a later batch discards only that batch's
    /// writes while earlier batches stay committed. Entries whose work flag is false are skipped
    /// entirely.
    /// </summary>
    public void ApplyProductChanges()
    {
      // The wait cursor stays until the end of the method. It is cleared after the outer catch, so
      // it is cleared even when a batch fails.
      System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
      try
      {
        // First batch, new products. For each selected one, the four id-keyed commands run and its
        // attached files are copied from the project to the catalog. Then the product row and its
        // data point, article and cable rows are inserted.
        using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
        {
          sqLiteConnection1.ParseViaFramework = true;
          try
          {
            sqLiteConnection1.Open();
            using (SQLiteCommand sqLiteCommand1 = new SQLiteCommand(sqLiteConnection1))
            {
              using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
              {
                foreach (ProjectCatalogWindow.ProductItem item in this.newProducts)
                {
                  // A fresh context per product holds that product for the BelongsToProduct
                  // predicates, so the filters below always compare against the current item.
                  ProjectCatalogWindow.NewProductContext context = new ProjectCatalogWindow.NewProductContext();
                  context.product = item;
                  // Only entries the user selected in the grid are written.
                  if (context.product.work)
                  {
                    // These are the same four commands DropCatalogTables runs, here on the batch's
                    // transaction, so they commit or roll back together with the inserts that
                    // follow.
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620572) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620588) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620921) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620940) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    // All four attached-file copies share this try. An exception on one skips the
                    // rest of that product's copies and is written to the console only; the
                    // database inserts below still run.
                    try
                    {
                      // Only paths that contain the marker resource string lead to a copy. Other
                      // paths are written to the catalog unchanged, and no file is copied for
                      // them.
                      if (context.product.Datei1Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        // Source and target both come from the stored path, with the marker
                        // replaced by a root plus one shared resource suffix. Example: stored path
                        // M + x.pdf, with marker M and suffix S, gives projectPath + S + x.pdf as
                        // source and catalogPath + S + x.pdf as target. Replace acts on every
                        // occurrence of the marker.
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei1Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei1Pfad.Replace(global::Resources.sj(1641649891), str2);
                        // The target folder is created when missing, since File.Copy does not
                        // create folders.
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        // File.Copy without an overwrite flag throws when the target exists. An
                        // existing catalog file is therefore deleted first, so the project version
                        // replaces it.
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      // Datei2Pfad to Datei4Pfad are handled exactly like Datei1Pfad, in order,
                      // each only when it contains the marker.
                      if (context.product.Datei2Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei2Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei2Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      if (context.product.Datei3Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei3Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei3Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      if (context.product.Datei4Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei4Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei4Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                    }
                    catch (Exception ex)
                    {
                      // Copy failures are only logged to the console. The user sees no message,
                      // and the product rows are still written.
                      Console.WriteLine(ex);
                    }
                    // The product row uses the same command text and parameter set as the product
                    // insert in InsertCatalogProduct. Its values come from the diff copy, which
                    // for new products holds the project's values.
                    string str = global::Resources.sj(1641617443);
                    sqLiteCommand1.CommandText = str + global::Resources.sj(1641619144);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619266), context.product.Produktgruppe);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619319), context.product.Bezeichnung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618586), context.product.Beschreibung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618574), context.product.Menge);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618619), context.product.Hersteller);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618605), context.product.HerstellerKurz);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618643), context.product.Lieferant);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618628), context.product.Bestellnummer);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618665), context.product.EAN);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618660), context.product.GetDatenblatt());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618454), context.product.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618477), context.product.LvKurz);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618523), context.product.LvLang);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618505), context.product.ZF1);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618500), context.product.ZF2);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), context.product.Bemerkung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), context.product.Sonstiges);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618559), context.product.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618541), context.product.Einheit);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618844), context.product.EP);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618838), context.product.Bereich);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618821), context.product.Positionsart);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618857), context.product.GetDatei1Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618911), context.product.Datei1Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618881), context.product.GetDatei2Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618935), context.product.Datei2Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618713), context.product.GetDatei3Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618703), context.product.Datei3Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618737), context.product.GetDatei4Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618727), context.product.Datei4Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), context.product.Funktion);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), context.product.Spannung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), context.product.Strom);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), context.product.Leistung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618790), context.product.FX1);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620113), context.product.FX2);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620108), context.product.FX3);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620103), context.product.FX4);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620146), context.product.FX5);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620141), context.product.FX6);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620184), context.product.FX7);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620179), context.product.FX8);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620174), context.product.FX9);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620217), context.product.FX10);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620213), context.product.FX11);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620193), context.product.FX12);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619997), context.product.FX13);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619977), context.product.FX14);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619973), context.product.FX15);
                    sqLiteCommand1.ExecuteNonQuery();
                    // The predicate is created on first use and stored on the context. Since the
                    // context is new for each product, every product gets its own filter bound to
                    // its id.
                    Predicate<DataPoint> match = context.signalFilter;
                    if (match == null)
                      context.signalFilter = match = new Predicate<DataPoint>(context.BelongsToProduct);
                    // FindAll returns, in load order, the project data points whose column-1 id
                    // equals the product id. A product with none writes no data point rows.
                    foreach (DataPoint group in this.projectDataPoints.FindAll(match))
                    {
                      // Each row is built as in InsertCatalogProduct: the product's id pair, the
                      // data point fields and 80 empty strings.
                      sqLiteCommand1.CommandText = global::Resources.sj(1641616368) + global::Resources.sj(1641615831);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617283), group.GetZugehoerigeId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617333), group.Art);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617312), group.Kommunikation);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), group.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617349), group.FunktionKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617385), group.Signal);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615957), group.Vorzeichen);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615943), group.Zähler);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617383), group.Typ);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), group.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), group.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617204), group.Funktion_Funktionsliste);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617184), group.Zusatzfeld);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617244), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617227), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617274), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617257), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616536), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616535), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616518), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616565), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616548), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616595), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616579), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616627), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616611), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616403), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616387), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616435), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616419), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616467), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616451), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616499), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616483), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616787), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616771), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616819), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616803), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616851), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616835), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616883), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616867), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616659), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616643), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616691), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616675), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616723), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616707), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616755), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616739), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618067), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618051), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618099), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618083), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618131), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618115), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618163), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618147), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617939), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617923), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617971), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617955), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618003), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617987), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618035), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618019), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618323), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618307), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618355), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618339), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618387), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618371), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618419), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618403), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618195), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618179), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618227), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618211), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618259), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618243), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618291), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618275), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617555), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617539), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617587), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617571), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617619), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617603), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617651), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617635), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617427), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617411), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617459), string.Empty);
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                    // An article belongs to the product when its GUID equals the product id.
                    Predicate<AdditionalArticle> match1 = context.componentFilter;
                    if (match1 == null)
                      context.componentFilter = match1 = new Predicate<AdditionalArticle>(context.BelongsToProduct);
                    // Each matching article becomes one row carrying the product's id pair; the
                    // article's own GUID is not written.
                    foreach (AdditionalArticle article in this.projectArticles.FindAll(match1))
                    {
                      // The article command text is rebuilt for each row from a resource prefix
                      // and the same ending the product insert uses.
                      sqLiteCommand1.CommandText = global::Resources.sj(1641655358) + global::Resources.sj(1641619144);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619266), article.Produktgruppe);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619319), article.Bezeichnung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618586), article.Beschreibung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618574), article.Menge);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618619), article.Hersteller);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618605), article.HerstellerKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618643), article.Lieferant);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618628), article.Bestellnummer);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618665), article.EAN);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618660), article.GetNummer());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618454), article.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618477), article.LvKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618523), article.LvLang);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618505), article.ZF1);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618500), article.ZF2);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), article.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), article.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618559), article.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618541), article.Einheit);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618844), article.EP);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618838), article.Bereich);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618821), article.Positionsart);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618857), article.GetDatei1URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618911), article.Datei1Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618881), article.GetDatei2URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618935), article.Datei2Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618713), article.GetDatei3URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618703), article.Datei3Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618737), article.GetDatei4URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618727), article.Datei4Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), article.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), article.Spannung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), article.Strom);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), article.Leistung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618790), article.FX1);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620113), article.FX2);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620108), article.FX3);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620103), article.FX4);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620146), article.FX5);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620141), article.FX6);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620184), article.FX7);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620179), article.FX8);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620174), article.FX9);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620217), article.FX10);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620213), article.FX11);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620193), article.FX12);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619997), article.FX13);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619977), article.FX14);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619973), article.FX15);
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                    // A cable belongs to the product when its NR equals the product id.
                    Predicate<Cable> match2 = context.circuitFilter;
                    if (match2 == null)
                      context.circuitFilter = match2 = new Predicate<Cable>(context.BelongsToProduct);
                    // Each matching cable becomes one row with the product's id pair, bound as in
                    // InsertCatalogProduct.
                    foreach (Cable sensor in this.projectCables.FindAll(match2))
                    {
                      sqLiteCommand1.CommandText = global::Resources.sj(1641619672) + global::Resources.sj(1641619553);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615957), sensor.Vorzeichen);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615943), sensor.Zähler);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), sensor.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619761), sensor.StartPunkt);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617383), sensor.Typ);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619747), sensor.Querschnitt);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), sensor.Spannung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), sensor.Strom);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), sensor.Leistung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619798), sensor.Länge);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), sensor.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), sensor.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619779), sensor.Gruppe);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619825), sensor.Verbraucher ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                  }
                }
                // Commits the new-product batch. From here on these writes remain even if the
                // updated or removed batch fails.
                sqLiteTransaction.Commit();
              }
            }
            sqLiteConnection1.Close();
          }
          catch (Exception ex)
          {
            // A failure anywhere in the batch lands here before Commit. Disposing the transaction
            // then discards the whole new-product batch, including the four commands already run,
            // but files already copied stay copied.
            Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          try
          {
            sqLiteConnection1.Close();
          }
          catch
          {
          }
        }
        // Second batch, updated products. They are handled like new ones, with the four commands,
        // the file copies and the inserts, so the catalog receives the project's version with the
        // project's child rows.
        using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
        {
          sqLiteConnection1.ParseViaFramework = true;
          try
          {
            sqLiteConnection1.Open();
            using (SQLiteCommand sqLiteCommand1 = new SQLiteCommand(sqLiteConnection1))
            {
              using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
              {
                foreach (ProjectCatalogWindow.ProductItem item in this.updatedProducts)
                {
                  // A separate context type with the same fields and predicates as
                  // NewProductContext.
                  ProjectCatalogWindow.UpdatedProductContext context = new ProjectCatalogWindow.UpdatedProductContext();
                  context.product = item;
                  // Unselected updated products keep their current catalog rows; nothing runs for
                  // them.
                  if (context.product.work)
                  {
                    // The four id-keyed commands run before the inserts, in the same order and
                    // within the same transaction as in the first batch.
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620572) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620588) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620921) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620940) + context.product.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    // The same attached-file copy as in the first batch, with the same marker
                    // replacement and the same single try around all four paths.
                    try
                    {
                      if (context.product.Datei1Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei1Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei1Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      if (context.product.Datei2Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei2Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei2Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      if (context.product.Datei3Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei3Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei3Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                      if (context.product.Datei4Pfad.Contains(global::Resources.sj(1641649891)))
                      {
                        string str1 = this.projectPath + global::Resources.sj(1641650556);
                        string sourceFileName = context.product.Datei4Pfad.Replace(global::Resources.sj(1641649891), str1);
                        string str2 = this.catalogPath + global::Resources.sj(1641650556);
                        string destFileName = context.product.Datei4Pfad.Replace(global::Resources.sj(1641649891), str2);
                        if (!Directory.Exists(Path.GetDirectoryName(destFileName)))
                          Directory.CreateDirectory(Path.GetDirectoryName(destFileName));
                        if (File.Exists(destFileName))
                          File.Delete(destFileName);
                        File.Copy(sourceFileName, destFileName);
                      }
                    }
                    catch (Exception ex)
                    {
                      Console.WriteLine(ex);
                    }
                    // The product row comes from the diff copy. For an updated product it carries
                    // the project's values, because ComputeProductDiff copied the project side.
                    string str = global::Resources.sj(1641617443);
                    sqLiteCommand1.CommandText = str + global::Resources.sj(1641619144);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619266), context.product.Produktgruppe);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619319), context.product.Bezeichnung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618586), context.product.Beschreibung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618574), context.product.Menge);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618619), context.product.Hersteller);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618605), context.product.HerstellerKurz);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618643), context.product.Lieferant);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618628), context.product.Bestellnummer);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618665), context.product.EAN);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618660), context.product.GetDatenblatt());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618454), context.product.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618477), context.product.LvKurz);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618523), context.product.LvLang);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618505), context.product.ZF1);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618500), context.product.ZF2);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), context.product.Bemerkung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), context.product.Sonstiges);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618559), context.product.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618541), context.product.Einheit);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618844), context.product.EP);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618838), context.product.Bereich);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618821), context.product.Positionsart);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618857), context.product.GetDatei1Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618911), context.product.Datei1Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618881), context.product.GetDatei2Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618935), context.product.Datei2Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618713), context.product.GetDatei3Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618703), context.product.Datei3Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618737), context.product.GetDatei4Funktion());
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618727), context.product.Datei4Pfad);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), context.product.Funktion);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), context.product.Spannung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), context.product.Strom);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), context.product.Leistung);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618790), context.product.FX1);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620113), context.product.FX2);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620108), context.product.FX3);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620103), context.product.FX4);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620146), context.product.FX5);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620141), context.product.FX6);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620184), context.product.FX7);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620179), context.product.FX8);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620174), context.product.FX9);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620217), context.product.FX10);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620213), context.product.FX11);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620193), context.product.FX12);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619997), context.product.FX13);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619977), context.product.FX14);
                    sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619973), context.product.FX15);
                    sqLiteCommand1.ExecuteNonQuery();
                    // Filtering is the same as in the first batch: data points, then articles,
                    // then cables whose column-1 value equals this product's id.
                    Predicate<DataPoint> match = context.signalFilter;
                    if (match == null)
                      context.signalFilter = match = new Predicate<DataPoint>(context.BelongsToProduct);
                    foreach (DataPoint group in this.projectDataPoints.FindAll(match))
                    {
                      sqLiteCommand1.CommandText = global::Resources.sj(1641616368) + global::Resources.sj(1641615831);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617283), group.GetZugehoerigeId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617333), group.Art);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617312), group.Kommunikation);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), group.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617349), group.FunktionKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617385), group.Signal);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615957), group.Vorzeichen);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615943), group.Zähler);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617383), group.Typ);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), group.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), group.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617204), group.Funktion_Funktionsliste);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617184), group.Zusatzfeld);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617244), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617227), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617274), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617257), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616536), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616535), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616518), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616565), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616548), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616595), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616579), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616627), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616611), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616403), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616387), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616435), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616419), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616467), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616451), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616499), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616483), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616787), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616771), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616819), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616803), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616851), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616835), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616883), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616867), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616659), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616643), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616691), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616675), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616723), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616707), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616755), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641616739), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618067), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618051), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618099), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618083), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618131), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618115), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618163), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618147), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617939), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617923), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617971), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617955), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618003), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617987), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618035), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618019), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618323), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618307), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618355), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618339), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618387), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618371), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618419), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618403), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618195), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618179), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618227), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618211), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618259), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618243), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618291), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618275), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617555), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617539), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617587), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617571), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617619), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617603), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617651), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617635), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617427), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617411), string.Empty);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617459), string.Empty);
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                    Predicate<AdditionalArticle> match1 = context.componentFilter;
                    if (match1 == null)
                      context.componentFilter = match1 = new Predicate<AdditionalArticle>(context.BelongsToProduct);
                    // Each article row binds the product's id pair and the article's fields under
                    // the same names the product row uses.
                    foreach (AdditionalArticle article in this.projectArticles.FindAll(match1))
                    {
                      sqLiteCommand1.CommandText = global::Resources.sj(1641620017) + global::Resources.sj(1641619144);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619266), article.Produktgruppe);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619319), article.Bezeichnung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618586), article.Beschreibung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618574), article.Menge);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618619), article.Hersteller);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618605), article.HerstellerKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618643), article.Lieferant);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618628), article.Bestellnummer);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618665), article.EAN);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618660), article.GetNummer());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618454), article.Bauseits ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618477), article.LvKurz);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618523), article.LvLang);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618505), article.ZF1);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618500), article.ZF2);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), article.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), article.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618559), article.Schein ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618541), article.Einheit);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618844), article.EP);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618838), article.Bereich);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618821), article.Positionsart);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618857), article.GetDatei1URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618911), article.Datei1Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618881), article.GetDatei2URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618935), article.Datei2Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618713), article.GetDatei3URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618703), article.Datei3Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618737), article.GetDatei4URL());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618727), article.Datei4Pfad);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), article.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), article.Spannung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), article.Strom);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), article.Leistung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618790), article.FX1);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620113), article.FX2);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620108), article.FX3);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620103), article.FX4);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620146), article.FX5);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620141), article.FX6);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620184), article.FX7);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620179), article.FX8);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620174), article.FX9);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620217), article.FX10);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620213), article.FX11);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641620193), article.FX12);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619997), article.FX13);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619977), article.FX14);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619973), article.FX15);
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                    Predicate<Cable> match2 = context.circuitFilter;
                    if (match2 == null)
                      context.circuitFilter = match2 = new Predicate<Cable>(context.BelongsToProduct);
                    foreach (Cable sensor in this.projectCables.FindAll(match2))
                    {
                      sqLiteCommand1.CommandText = global::Resources.sj(1641619672) + global::Resources.sj(1641619553);
                      sqLiteCommand1.Parameters.Clear();
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615913), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615961), context.product.GetId());
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615957), sensor.Vorzeichen);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641615943), sensor.Zähler);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617365), sensor.Funktion);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619761), sensor.StartPunkt);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617383), sensor.Typ);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619747), sensor.Querschnitt);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618761), sensor.Spannung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618809), sensor.Strom);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641618806), sensor.Leistung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619798), sensor.Länge);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617170), sensor.Bemerkung);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641617155), sensor.Sonstiges);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619779), sensor.Gruppe);
                      sqLiteCommand1.Parameters.AddWithValue(global::Resources.sj(1641619825), sensor.Verbraucher ? global::Resources.sj(1641618482) : global::Resources.sj(1641618438));
                      sqLiteCommand1.ExecuteNonQuery();
                    }
                  }
                }
                // Commits the updated-product batch independently of the other two.
                sqLiteTransaction.Commit();
              }
            }
            sqLiteConnection1.Close();
          }
          catch (Exception ex)
          {
            Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          try
          {
            sqLiteConnection1.Close();
          }
          catch
          {
          }
        }
        // Third batch, removed products. For each selected entry only the four id-keyed commands
        // run; no rows are inserted and no files are touched.
        using (SQLiteConnection sqLiteConnection1 = new SQLiteConnection(string.Format(global::Resources.sj(1641614835), this.catalogDatabasePath)))
        {
          sqLiteConnection1.ParseViaFramework = true;
          try
          {
            sqLiteConnection1.Open();
            using (SQLiteCommand sqLiteCommand1 = new SQLiteCommand(sqLiteConnection1))
            {
              using (SQLiteTransaction sqLiteTransaction = sqLiteConnection1.BeginTransaction())
              {
                foreach (ProjectCatalogWindow.ProductItem item in this.removedProducts)
                {
                  // Unselected removed products are left in the catalog.
                  if (item.work)
                  {
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620572) + item.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620588) + item.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620921) + item.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                    sqLiteCommand1.CommandText = global::Resources.sj(1641620940) + item.GetId() + global::Resources.sj(1641620514);
                    sqLiteCommand1.ExecuteNonQuery();
                  }
                }
                // Commits the removal batch. An exception before this point discards every removal
                // of this call.
                sqLiteTransaction.Commit();
              }
            }
            sqLiteConnection1.Close();
          }
          catch (Exception ex)
          {
            Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
          }
          try
          {
            sqLiteConnection1.Close();
          }
          catch
          {
          }
        }
      }
      catch (Exception ex)
      {
        // Catches anything thrown outside the batches' own handlers, such as while building a
        // connection. The cursor reset below still runs.
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      System.Windows.Input.Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Loads catalog products, then project data. Each load has its own handler, so this catch only
    /// sees what those handlers miss, and a failure that the first load catches does not stop the
    /// second.
    /// </summary>
    public void LoadAllData()
    {
      try
      {
        this.LoadCatalogProducts();
        this.LoadProjectData();
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Marks every new product for insertion, so the next save writes all of them and their child
    /// rows to the catalog.
    /// </summary>
    private void SelectAllNewButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.newProducts)
      {
        item.work = true;
      }
      // Resetting ItemsSource makes the grid read every item again, so the changed work flags are
      // shown.
      this.NewItemsGrid.ItemsSource = null;
      this.NewItemsGrid.ItemsSource = this.newProducts;
    }

    /// <summary>
    /// Clears every new product's flag, so a save inserts none of them.
    /// </summary>
    private void DeselectAllNewButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.newProducts)
      {
        item.work = false;
      }
      this.NewItemsGrid.ItemsSource = null;
      this.NewItemsGrid.ItemsSource = this.newProducts;
    }

    /// <summary>
    /// Selecting all updated products makes the save run the four id-keyed commands and the inserts
    /// for each of them.
    /// </summary>
    private void SelectAllUpdatedButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.updatedProducts)
      {
        item.work = true;
      }
      this.UpdatedItemsGrid.ItemsSource = null;
      this.UpdatedItemsGrid.ItemsSource = this.updatedProducts;
    }

    /// <summary>
    /// With all updated products deselected, the save leaves their catalog rows as they are.
    /// </summary>
    private void DeselectAllUpdatedButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.updatedProducts)
      {
        item.work = false;
      }
      this.UpdatedItemsGrid.ItemsSource = null;
      this.UpdatedItemsGrid.ItemsSource = this.updatedProducts;
    }

    /// <summary>
    /// Selecting all removed products makes the save run the four id-keyed commands for each of
    /// them and insert nothing.
    /// </summary>
    private void SelectAllRemovedButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.removedProducts)
      {
        item.work = true;
      }
      this.RemovedItemsGrid.ItemsSource = null;
      this.RemovedItemsGrid.ItemsSource = this.removedProducts;
    }

    /// <summary>
    /// Deselected removed products stay in the catalog untouched.
    /// </summary>
    private void DeselectAllRemovedButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.ProductItem item in this.removedProducts)
      {
        item.work = false;
      }
      this.RemovedItemsGrid.ItemsSource = null;
      this.RemovedItemsGrid.ItemsSource = this.removedProducts;
    }

    /// <summary>
    /// Sorts files into new, updated and removed by the pair of folder name and file name, using
    /// nested loops like ComputeProductDiff. File contents, sizes and dates are not compared, so
    /// any file present on both sides counts as updated. Example: project a/x.pdf and b/y.pdf
    /// against catalog a/x.pdf and a/z.pdf gives b/y.pdf as new, a/x.pdf as updated and a/z.pdf as
    /// removed.
    /// </summary>
    public void ComputeFileDiff()
    {
      try
      {
        foreach (ProjectCatalogWindow.FileEntry projectFile in this.projectFiles)
        {
          bool flag = false;
          foreach (ProjectCatalogWindow.FileEntry catalogFile in this.catalogFiles)
          {
            // Name and folder must both match. The single & evaluates both comparisons and gives
            // the same result as &&. Matching is ordinal, so names that differ only in case do not
            // match.
            if (projectFile.name == catalogFile.name & projectFile.folder == catalogFile.folder)
            {
              ProjectCatalogWindow.FileEntry entry = new ProjectCatalogWindow.FileEntry()
              {
                work = false,
                name = projectFile.name,
                folder = projectFile.folder
              };
              // Entries built from project files keep the project file's full path, which
              // ApplyFileChanges uses as the copy source.
              entry.SetPath(projectFile.GetPath());
              this.updatedFiles.Add(entry);
              flag = true;
            }
          }
          if (!flag)
          {
            ProjectCatalogWindow.FileEntry entry = new ProjectCatalogWindow.FileEntry()
            {
              work = false,
              name = projectFile.name,
              folder = projectFile.folder
            };
            entry.SetPath(projectFile.GetPath());
            this.newFiles.Add(entry);
          }
        }
        // Catalog files with no project file of the same folder and name are removal candidates.
        // Their entries keep the catalog file's path.
        foreach (ProjectCatalogWindow.FileEntry catalogFile in this.catalogFiles)
        {
          bool flag = false;
          foreach (ProjectCatalogWindow.FileEntry projectFile in this.projectFiles)
          {
            if (catalogFile.name == projectFile.name && catalogFile.folder == projectFile.folder)
              flag = true;
          }
          if (!flag)
          {
            ProjectCatalogWindow.FileEntry entry = new ProjectCatalogWindow.FileEntry()
            {
              work = false,
              name = catalogFile.name,
              folder = catalogFile.folder
            };
            entry.SetPath(catalogFile.GetPath());
            this.removedFiles.Add(entry);
          }
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Applies the selected file entries to the catalog file folder. New and updated files are
    /// copied in with overwrite, removed ones are deleted, and then empty subfolders are deleted.
    /// All steps share one try, so the first failing file operation stops every later one, and
    /// files already copied or deleted stay that way.
    /// </summary>
    public void ApplyFileChanges()
    {
      System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
      try
      {
        foreach (ProjectCatalogWindow.FileEntry entry in this.newFiles)
        {
          if (entry.work)
          {
            // The target is catalogFilesPath, the entry's folder name and a resource string
            // joined, with the file name appended. The folder part is created when it is missing.
            if (!Directory.Exists(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171)))
              Directory.CreateDirectory(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171));
            // Overwrite is true, so a file already present under that name in the target folder is
            // replaced.
            File.Copy(entry.GetPath(), this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171) + entry.name, true);
          }
        }
        // Updated files take the same target path as new ones, and the overwriting copy replaces
        // the catalog file with the project's version.
        foreach (ProjectCatalogWindow.FileEntry entry in this.updatedFiles)
        {
          if (entry.work)
          {
            if (!Directory.Exists(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171)))
              Directory.CreateDirectory(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171));
            File.Copy(entry.GetPath(), this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171) + entry.name, true);
          }
        }
        // The removal path is rebuilt from the catalog root, folder and name, not taken from the
        // entry's stored path. The file is deleted only if it still exists.
        foreach (ProjectCatalogWindow.FileEntry entry in this.removedFiles)
        {
          if (entry.work && File.Exists(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171) + entry.name))
            File.Delete(this.catalogFilesPath + entry.folder + global::Resources.sj(1641615171) + entry.name);
        }
        // After the copies and deletions, each direct subfolder of the catalog file folder that
        // now holds no files and no subfolders is deleted. Deeper levels are not visited.
        foreach (string path in Directory.GetDirectories(this.catalogFilesPath))
        {
          // Directory.Delete with recursive set to false only removes an empty folder, and the two
          // checks ensure this one is empty.
          if (Directory.GetFiles(path).Length == 0 && Directory.GetDirectories(path).Length == 0)
            Directory.Delete(path, false);
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      System.Windows.Input.Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Lists the project's files one level deep: every file directly inside each immediate
    /// subfolder of projectFilesPath. Files lying directly in projectFilesPath, or in deeper
    /// subfolders, are not listed, so they never take part in the diff or the copy.
    /// </summary>
    public void ScanProjectFiles()
    {
      try
      {
        // A missing projectFilesPath makes GetDirectories throw. The catch shows the error and
        // projectFiles stays empty, so every catalog file would then be listed as removed.
        foreach (string path in Directory.GetDirectories(this.projectFilesPath))
        {
          DirectoryInfo directoryInfo = new DirectoryInfo(path);
          foreach (FileInfo fileInfo in directoryInfo.GetFiles())
          {
            // folder is set to the subfolder's own name only, not its full path. This is what lets
            // a project entry and a catalog entry match across the two roots.
            ProjectCatalogWindow.FileEntry entry = new ProjectCatalogWindow.FileEntry()
            {
              work = false,
              name = Path.GetFileName(fileInfo.Name),
              folder = new DirectoryInfo(directoryInfo.Name).Name
            };
            entry.SetPath(fileInfo.FullName);
            this.projectFiles.Add(entry);
          }
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Catalog counterpart of ScanProjectFiles, with the same one-level layout and naming. The
    /// entries' paths point into the catalog folder.
    /// </summary>
    public void ScanCatalogFiles()
    {
      try
      {
        // A missing catalog file folder ends the scan with a message and leaves catalogFiles
        // empty, so every project file shows as new.
        foreach (string path in Directory.GetDirectories(this.catalogFilesPath))
        {
          DirectoryInfo directoryInfo = new DirectoryInfo(path);
          foreach (FileInfo fileInfo in directoryInfo.GetFiles())
          {
            ProjectCatalogWindow.FileEntry entry = new ProjectCatalogWindow.FileEntry()
            {
              work = false,
              name = Path.GetFileName(fileInfo.Name),
              folder = new DirectoryInfo(directoryInfo.Name).Name
            };
            entry.SetPath(fileInfo.FullName);
            this.catalogFiles.Add(entry);
          }
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Marks every new file for copying on save.
    /// </summary>
    private void SelectAllNewFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.newFiles)
      {
        entry.work = true;
      }
      this.NewFilesGrid.ItemsSource = null;
      this.NewFilesGrid.ItemsSource = this.newFiles;
    }

    private void DeselectAllNewFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.newFiles)
      {
        entry.work = false;
      }
      this.NewFilesGrid.ItemsSource = null;
      this.NewFilesGrid.ItemsSource = this.newFiles;
    }

    /// <summary>
    /// Selecting all updated files makes the save overwrite each matching catalog file with the
    /// project's copy.
    /// </summary>
    private void SelectAllUpdatedFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.updatedFiles)
      {
        entry.work = true;
      }
      this.UpdatedFilesGrid.ItemsSource = null;
      this.UpdatedFilesGrid.ItemsSource = this.updatedFiles;
    }

    private void DeselectAllUpdatedFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.updatedFiles)
      {
        entry.work = false;
      }
      this.UpdatedFilesGrid.ItemsSource = null;
      this.UpdatedFilesGrid.ItemsSource = this.updatedFiles;
    }

    /// <summary>
    /// Selecting all removed files makes the save delete each of them from the catalog file folder.
    /// </summary>
    private void SelectAllRemovedFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.removedFiles)
      {
        entry.work = true;
      }
      this.RemovedFilesGrid.ItemsSource = null;
      this.RemovedFilesGrid.ItemsSource = this.removedFiles;
    }

    private void DeselectAllRemovedFilesButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.FileEntry entry in this.removedFiles)
      {
        entry.work = false;
      }
      this.RemovedFilesGrid.ItemsSource = null;
      this.RemovedFilesGrid.ItemsSource = this.removedFiles;
    }

    /// <summary>
    /// Loads a whole XML file into an XElement. On any failure it shows a message box and returns
    /// null; both callers check for null and then stop quietly.
    /// </summary>
    private XElement LoadXml(string path)
    {
      try
      {
        return XElement.Load(path);
      }
      catch (Exception ex)
      {
        // This box is the WPF MessageBox, unlike the Xceed box used elsewhere in the window.
        MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      return null;
    }

    /// <summary>
    /// Sorts XML elements into new, updated and removed by the name read from their attribute,
    /// using nested loops. Element content is not compared. The entry objects are new and start
    /// with work false, but they reference the loaded elements rather than copies. Example: project
    /// names P and Q against catalog Q and R give P as new, Q as updated holding the project's
    /// element, and R as removed holding the catalog's.
    /// </summary>
    public void ComputeXmlDiff()
    {
      try
      {
        foreach (ProjectCatalogWindow.XmlEntry projectEntry in this.projectXmlEntries)
        {
          bool flag = false;
          foreach (ProjectCatalogWindow.XmlEntry catalogEntry in this.catalogXmlEntries)
          {
            // Names are compared with ordinal equality. A duplicate name in the catalog would list
            // the project element as updated once per match.
            if (projectEntry.name == catalogEntry.name)
            {
              ProjectCatalogWindow.XmlEntry entry = new ProjectCatalogWindow.XmlEntry()
              {
                work = false,
                name = projectEntry.name
              };
              // SetElement stores the project element itself, which SaveCatalogXml later adds to
              // the new root.
              entry.SetElement(projectEntry.GetElement());
              this.updatedXmlEntries.Add(entry);
              flag = true;
            }
          }
          if (!flag)
          {
            ProjectCatalogWindow.XmlEntry entry = new ProjectCatalogWindow.XmlEntry()
            {
              work = false,
              name = projectEntry.name
            };
            entry.SetElement(projectEntry.GetElement());
            this.newXmlEntries.Add(entry);
          }
        }
        // Second pass: catalog elements whose name no project element has become removal
        // candidates.
        foreach (ProjectCatalogWindow.XmlEntry catalogEntry in this.catalogXmlEntries)
        {
          bool flag = false;
          foreach (ProjectCatalogWindow.XmlEntry projectEntry in this.projectXmlEntries)
          {
            if (catalogEntry.name == projectEntry.name)
              flag = true;
          }
          if (!flag)
          {
            ProjectCatalogWindow.XmlEntry entry = new ProjectCatalogWindow.XmlEntry()
            {
              work = false,
              name = catalogEntry.name
            };
            entry.SetElement(catalogEntry.GetElement());
            this.removedXmlEntries.Add(entry);
          }
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Rebuilds the catalog XML file from scratch out of the three entry lists. Every loaded
    /// catalog element falls into either the updated or the removed list, so each is kept, replaced
    /// or dropped. New entries are added when selected. Updated entries add the project's element
    /// when selected and the catalog's otherwise. Removed entries are kept only when not selected.
    /// </summary>
    public void SaveCatalogXml()
    {
      System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
      try
      {
        // A new root whose name comes from a resource string. Only elements gathered as entries go
        // into it, so anything else in the old catalog file, such as other child elements or root
        // attributes, is not carried over.
        XElement xelement = new XElement((XName) global::Resources.sj(1641614799));
        // New elements appear in the file only when selected. XElement.Add copies an element that
        // already has a parent, so the loaded trees stay as they were.
        foreach (ProjectCatalogWindow.XmlEntry entry in this.newXmlEntries)
        {
          if (entry.work)
            xelement.Add(entry.GetElement());
        }
        foreach (ProjectCatalogWindow.XmlEntry entry in this.updatedXmlEntries)
        {
          // The context carries the entry to HasSameName, which finds the catalog element with the
          // same name.
          ProjectCatalogWindow.UpdatedXmlEntryContext context = new ProjectCatalogWindow.UpdatedXmlEntryContext();
          context.xmlEntry = entry;
          // If selected, the project's element replaces the catalog's; if not, the catalog's own
          // element is found by name and kept. ComputeXmlDiff makes an updated entry only when a
          // catalog entry of that name exists, so the lookup finds one as long as
          // catalogXmlEntries is unchanged.
          if (context.xmlEntry.work)
            xelement.Add(context.xmlEntry.GetElement());
          else
            xelement.Add(this.catalogXmlEntries.FirstOrDefault<ProjectCatalogWindow.XmlEntry>(new Func<ProjectCatalogWindow.XmlEntry, bool>(context.HasSameName)).GetElement());
        }
        // For removed entries the flag works the other way round: a selected entry is dropped from
        // the file, and an unselected one is written back unchanged.
        foreach (ProjectCatalogWindow.XmlEntry entry in this.removedXmlEntries)
        {
          if (!entry.work)
            xelement.Add(entry.GetElement());
        }
        // Overwrites the catalog XML file. If any earlier step throws, Save is not reached and the
        // file keeps its previous content.
        xelement.Save(this.catalogXmlPath);
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      System.Windows.Input.Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Fills projectXmlEntries from the project XML file, one entry per root child element with the
    /// resource-named tag, keyed by that element's name attribute. A missing file or a failed load
    /// returns with the list empty.
    /// </summary>
    public void LoadProjectXml()
    {
      try
      {
        // A missing project XML file is not an error. The method returns quietly, and every
        // catalog element will then be listed as removed.
        if (!File.Exists(this.projectXmlPath))
          return;
        XElement xelement = this.LoadXml(this.projectXmlPath);
        if (xelement == null)
          return;
        // Only direct children of the root with the given name are read; nested elements and
        // children with other names are ignored.
        foreach (XElement xelement1 in xelement.Elements((XName) global::Resources.sj(1641646657)))
        {
          // An element without the name attribute makes Attribute return null, so reading Value
          // throws. The catch shows the error, entries read before that element are kept, and the
          // rest are not read.
          ProjectCatalogWindow.XmlEntry entry = new ProjectCatalogWindow.XmlEntry()
          {
            work = false,
            name = xelement1.Attribute((XName) global::Resources.sj(1641624565)).Value
          };
          entry.SetElement(xelement1);
          this.projectXmlEntries.Add(entry);
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Catalog counterpart of LoadProjectXml, with the same element name, attribute name and
    /// failure handling. It must run before ComputeXmlDiff, and its list must stay intact until
    /// SaveCatalogXml.
    /// </summary>
    public void LoadCatalogXml()
    {
      try
      {
        // Without a catalog XML file every project element is listed as new, and the save writes
        // the file from the selected new entries alone.
        if (!File.Exists(this.catalogXmlPath))
          return;
        XElement xelement = this.LoadXml(this.catalogXmlPath);
        if (xelement == null)
          return;
        foreach (XElement xelement1 in xelement.Elements((XName) global::Resources.sj(1641646657)))
        {
          ProjectCatalogWindow.XmlEntry entry = new ProjectCatalogWindow.XmlEntry()
          {
            work = false,
            name = xelement1.Attribute((XName) global::Resources.sj(1641624565)).Value
          };
          entry.SetElement(xelement1);
          this.catalogXmlEntries.Add(entry);
        }
      }
      catch (Exception ex)
      {
        Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    /// <summary>
    /// Deselecting all removed XML entries keeps every one of them in the saved catalog file.
    /// </summary>
    private void DeselectAllRemovedXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.removedXmlEntries)
      {
        entry.work = false;
      }
      this.RemovedXmlGrid.ItemsSource = null;
      this.RemovedXmlGrid.ItemsSource = this.removedXmlEntries;
    }

    /// <summary>
    /// Selecting all removed XML entries drops all of them from the saved catalog file, the reverse
    /// of what selection means in the other two XML lists.
    /// </summary>
    private void SelectAllRemovedXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.removedXmlEntries)
      {
        entry.work = true;
      }
      this.RemovedXmlGrid.ItemsSource = null;
      this.RemovedXmlGrid.ItemsSource = this.removedXmlEntries;
    }

    /// <summary>
    /// Deselected updated entries keep the catalog's element on save.
    /// </summary>
    private void DeselectAllUpdatedXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.updatedXmlEntries)
      {
        entry.work = false;
      }
      this.UpdatedXmlGrid.ItemsSource = null;
      this.UpdatedXmlGrid.ItemsSource = this.updatedXmlEntries;
    }

    /// <summary>
    /// Selected updated entries make the save write the project's element in place of the
    /// catalog's.
    /// </summary>
    private void SelectAllUpdatedXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.updatedXmlEntries)
      {
        entry.work = true;
      }
      this.UpdatedXmlGrid.ItemsSource = null;
      this.UpdatedXmlGrid.ItemsSource = this.updatedXmlEntries;
    }

    /// <summary>
    /// Deselected new entries are left out of the saved file.
    /// </summary>
    private void DeselectAllNewXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.newXmlEntries)
      {
        entry.work = false;
      }
      this.NewXmlGrid.ItemsSource = null;
      this.NewXmlGrid.ItemsSource = this.newXmlEntries;
    }

    /// <summary>
    /// Selected new entries are added to the saved catalog file.
    /// </summary>
    private void SelectAllNewXmlButton_Click(object sender, RoutedEventArgs e)
    {
      foreach (ProjectCatalogWindow.XmlEntry entry in this.newXmlEntries)
      {
        entry.work = true;
      }
      this.NewXmlGrid.ItemsSource = null;
      this.NewXmlGrid.ItemsSource = this.newXmlEntries;
    }

    private sealed partial class NewProductContext
    {
      /// <summary>
      /// The product whose child rows are being collected. It is set before any predicate is
      /// created, since the predicates read it on every call.
      /// </summary>
      public ProjectCatalogWindow.ProductItem product;
      /// <summary>
      /// Cached predicates, one per child row type. ApplyProductChanges creates each on first use
      /// and keeps it for the rest of that product's pass.
      /// </summary>
      public Predicate<DataPoint> signalFilter;
      public Predicate<AdditionalArticle> componentFilter;
      public Predicate<Cable> circuitFilter;

      // A row belongs to the product when its first column holds the product's ID.
      public bool BelongsToProduct(DataPoint dataPoint)
      {
        return dataPoint.GetID() == this.product.GetId();
      }

      /// <summary>
      /// Articles match on the GUID read from their column 1.
      /// </summary>
      public bool BelongsToProduct(AdditionalArticle article)
      {
        return article.GetGUID() == this.product.GetId();
      }

      /// <summary>
      /// Cables match on the NR read from their column 1.
      /// </summary>
      public bool BelongsToProduct(Cable cable)
      {
        return cable.GetNR() == this.product.GetId();
      }
    }

    private sealed partial class UpdatedProductContext
    {
      /// <summary>
      /// Same role as in NewProductContext, used by the updated-product batch.
      /// </summary>
      public ProjectCatalogWindow.ProductItem product;
      public Predicate<DataPoint> signalFilter;
      public Predicate<AdditionalArticle> componentFilter;
      public Predicate<Cable> circuitFilter;

      // A row belongs to the product when its first column holds the product's ID.
      public bool BelongsToProduct(DataPoint dataPoint)
      {
        return dataPoint.GetID() == this.product.GetId();
      }

      public bool BelongsToProduct(AdditionalArticle article)
      {
        return article.GetGUID() == this.product.GetId();
      }

      public bool BelongsToProduct(Cable cable)
      {
        return cable.GetNR() == this.product.GetId();
      }
    }

    private sealed partial class UpdatedXmlEntryContext
    {
      /// <summary>
      /// The updated entry whose catalog counterpart is being looked up.
      /// </summary>
      public ProjectCatalogWindow.XmlEntry xmlEntry;

      // The catalog entry of the same name.
      public bool HasSameName(ProjectCatalogWindow.XmlEntry entry)
      {
        // Ordinal comparison of the two names. FirstOrDefault takes the first catalog entry for
        // which this holds.
        return entry.name == this.xmlEntry.name;
      }
    }

    public sealed partial class ProductItem
    {
      /// <summary>
      /// Backing field of work, the selection flag the grids show and the apply methods read.
      /// </summary>
      private bool selected;
      /// <summary>
      /// The product id, the only key used to match products with each other and with their child
      /// rows.
      /// </summary>
      private string id;
      private string bezeichnung;
      private string beschreibung;
      private string produktgruppe;
      private string menge;
      private string hersteller;
      private string herstellerKurz;
      private string lieferant;
      private string bestellnummer;
      private string ean;
      private string datenblatt;
      private string spannung;
      private string strom;
      private string leistung;
      private bool bauseits;
      private string lvKurz;
      private string lvLang;
      private string zf1;
      private string zf2;
      private string bemerkung;
      private string sonstiges;
      private bool schein;
      private string einheit;
      private string ep;
      private string bereich;
      private string positionsart;
      private string datei1Funktion;
      private string datei1Pfad;
      private string datei2Funktion;
      private string datei2Pfad;
      private string datei3Funktion;
      private string datei3Pfad;
      private string datei4Funktion;
      private string datei4Pfad;
      private string funktion;
      private string fx1;
      private string fx2;
      private string fx3;
      private string fx4;
      private string fx5;
      private string fx6;
      private string fx7;
      private string fx8;
      private string fx9;
      private string fx10;
      private string fx11;
      private string fx12;
      private string fx13;
      private string fx14;
      private string fx15;

      /// <summary>
      /// The per-row choice. For new and updated products, true means the product is written to the
      /// catalog; for removed products it means only the four id-keyed commands run.
      /// </summary>
      public bool work
      {
        get
        {
          return this.selected;
        }
        set
        {
          this.selected = value;
        }
      }

      /// <summary>
      /// The id is reached through methods rather than a property, so ComputeProductDiff has to
      /// copy it with an explicit call.
      /// </summary>
      public string GetId()
      {
        return this.id;
      }

      public void SetId(string value)
      {
        this.id = value;
      }

      /// <summary>
      /// The data sheet and the four Datei Funktion values are also method-only and are copied by
      /// call in the same way.
      /// </summary>
      public string GetDatenblatt()
      {
        return this.datenblatt;
      }

      public void SetDatenblatt(string value)
      {
        this.datenblatt = value;
      }

      public string GetDatei1Funktion()
      {
        return this.datei1Funktion;
      }

      public void SetDatei1Funktion(string value)
      {
        this.datei1Funktion = value;
      }

      public string GetDatei2Funktion()
      {
        return this.datei2Funktion;
      }

      public void SetDatei2Funktion(string value)
      {
        this.datei2Funktion = value;
      }

      public string GetDatei3Funktion()
      {
        return this.datei3Funktion;
      }

      public void SetDatei3Funktion(string value)
      {
        this.datei3Funktion = value;
      }

      public string GetDatei4Funktion()
      {
        return this.datei4Funktion;
      }

      public void SetDatei4Funktion(string value)
      {
        this.datei4Funktion = value;
      }

      public string Bezeichnung
      {
        get
        {
          return this.bezeichnung;
        }
        set
        {
          this.bezeichnung = value;
        }
      }

      public string Beschreibung
      {
        get
        {
          return this.beschreibung;
        }
        set
        {
          this.beschreibung = value;
        }
      }

      public string Produktgruppe
      {
        get
        {
          return this.produktgruppe;
        }
        set
        {
          this.produktgruppe = value;
        }
      }

      public string Menge
      {
        get
        {
          return this.menge;
        }
        set
        {
          this.menge = value;
        }
      }

      public string Hersteller
      {
        get
        {
          return this.hersteller;
        }
        set
        {
          this.hersteller = value;
        }
      }

      public string HerstellerKurz
      {
        get
        {
          return this.herstellerKurz;
        }
        set
        {
          this.herstellerKurz = value;
        }
      }

      public string Lieferant
      {
        get
        {
          return this.lieferant;
        }
        set
        {
          this.lieferant = value;
        }
      }

      public string Bestellnummer
      {
        get
        {
          return this.bestellnummer;
        }
        set
        {
          this.bestellnummer = value;
        }
      }

      public string EAN
      {
        get
        {
          return this.ean;
        }
        set
        {
          this.ean = value;
        }
      }

      public string Spannung
      {
        get
        {
          return this.spannung;
        }
        set
        {
          this.spannung = value;
        }
      }

      public string Strom
      {
        get
        {
          return this.strom;
        }
        set
        {
          this.strom = value;
        }
      }

      public string Leistung
      {
        get
        {
          return this.leistung;
        }
        set
        {
          this.leistung = value;
        }
      }

      public bool Bauseits
      {
        get
        {
          return this.bauseits;
        }
        set
        {
          this.bauseits = value;
        }
      }

      public string LvKurz
      {
        get
        {
          return this.lvKurz;
        }
        set
        {
          this.lvKurz = value;
        }
      }

      public string LvLang
      {
        get
        {
          return this.lvLang;
        }
        set
        {
          this.lvLang = value;
        }
      }

      public string ZF1
      {
        get
        {
          return this.zf1;
        }
        set
        {
          this.zf1 = value;
        }
      }

      public string ZF2
      {
        get
        {
          return this.zf2;
        }
        set
        {
          this.zf2 = value;
        }
      }

      public string Bemerkung
      {
        get
        {
          return this.bemerkung;
        }
        set
        {
          this.bemerkung = value;
        }
      }

      public string Sonstiges
      {
        get
        {
          return this.sonstiges;
        }
        set
        {
          this.sonstiges = value;
        }
      }

      public bool Schein
      {
        get
        {
          return this.schein;
        }
        set
        {
          this.schein = value;
        }
      }

      public string Einheit
      {
        get
        {
          return this.einheit;
        }
        set
        {
          this.einheit = value;
        }
      }

      public string EP
      {
        get
        {
          return this.ep;
        }
        set
        {
          this.ep = value;
        }
      }

      public string Bereich
      {
        get
        {
          return this.bereich;
        }
        set
        {
          this.bereich = value;
        }
      }

      public string Positionsart
      {
        get
        {
          return this.positionsart;
        }
        set
        {
          this.positionsart = value;
        }
      }

      /// <summary>
      /// A stored file path that ApplyProductChanges copies only when it contains the marker
      /// resource string; Datei2Pfad to Datei4Pfad are treated the same way.
      /// </summary>
      public string Datei1Pfad
      {
        get
        {
          return this.datei1Pfad;
        }
        set
        {
          this.datei1Pfad = value;
        }
      }

      public string Datei2Pfad
      {
        get
        {
          return this.datei2Pfad;
        }
        set
        {
          this.datei2Pfad = value;
        }
      }

      public string Datei3Pfad
      {
        get
        {
          return this.datei3Pfad;
        }
        set
        {
          this.datei3Pfad = value;
        }
      }

      public string Datei4Pfad
      {
        get
        {
          return this.datei4Pfad;
        }
        set
        {
          this.datei4Pfad = value;
        }
      }

      public string Funktion
      {
        get
        {
          return this.funktion;
        }
        set
        {
          this.funktion = value;
        }
      }

      public string FX1
      {
        get
        {
          return this.fx1;
        }
        set
        {
          this.fx1 = value;
        }
      }

      public string FX2
      {
        get
        {
          return this.fx2;
        }
        set
        {
          this.fx2 = value;
        }
      }

      public string FX3
      {
        get
        {
          return this.fx3;
        }
        set
        {
          this.fx3 = value;
        }
      }

      public string FX4
      {
        get
        {
          return this.fx4;
        }
        set
        {
          this.fx4 = value;
        }
      }

      public string FX5
      {
        get
        {
          return this.fx5;
        }
        set
        {
          this.fx5 = value;
        }
      }

      public string FX6
      {
        get
        {
          return this.fx6;
        }
        set
        {
          this.fx6 = value;
        }
      }

      public string FX7
      {
        get
        {
          return this.fx7;
        }
        set
        {
          this.fx7 = value;
        }
      }

      public string FX8
      {
        get
        {
          return this.fx8;
        }
        set
        {
          this.fx8 = value;
        }
      }

      public string FX9
      {
        get
        {
          return this.fx9;
        }
        set
        {
          this.fx9 = value;
        }
      }

      public string FX10
      {
        get
        {
          return this.fx10;
        }
        set
        {
          this.fx10 = value;
        }
      }

      public string FX11
      {
        get
        {
          return this.fx11;
        }
        set
        {
          this.fx11 = value;
        }
      }

      public string FX12
      {
        get
        {
          return this.fx12;
        }
        set
        {
          this.fx12 = value;
        }
      }

      public string FX13
      {
        get
        {
          return this.fx13;
        }
        set
        {
          this.fx13 = value;
        }
      }

      public string FX14
      {
        get
        {
          return this.fx14;
        }
        set
        {
          this.fx14 = value;
        }
      }

      public string FX15
      {
        get
        {
          return this.fx15;
        }
        set
        {
          this.fx15 = value;
        }
      }
    }

    public sealed partial class XmlEntry
    {
      /// <summary>
      /// Backing field of work. What it means on save depends on which diff list holds the entry.
      /// </summary>
      private bool selected;
      /// <summary>
      /// The element's name attribute value, the only key ComputeXmlDiff matches on.
      /// </summary>
      private string entryName;
      /// <summary>
      /// The loaded XElement itself, shared by the loaded entry and its diff entry.
      /// </summary>
      private XElement element;

      /// <summary>
      /// True means: add for new entries, replace with the project element for updated entries, and
      /// drop for removed entries.
      /// </summary>
      public bool work
      {
        get
        {
          return this.selected;
        }
        set
        {
          this.selected = value;
        }
      }

      public string name
      {
        get
        {
          return this.entryName;
        }
        set
        {
          this.entryName = value;
        }
      }

      /// <summary>
      /// Returns the shared element, which SaveCatalogXml adds to the new root.
      /// </summary>
      public XElement GetElement()
      {
        return this.element;
      }

      public void SetElement(XElement value)
      {
        this.element = value;
      }
    }

    public sealed partial class FileEntry
    {
      /// <summary>
      /// Backing field of work. For removed files true means delete on save; for new and updated
      /// files it means copy on save.
      /// </summary>
      private bool selected;
      private string folderName;
      private string fileName;
      /// <summary>
      /// Full path of the file on its own side. For project entries it is the copy source; removals
      /// rebuild the catalog path instead of using it.
      /// </summary>
      private string filePath;

      public bool work
      {
        get
        {
          return this.selected;
        }
        set
        {
          this.selected = value;
        }
      }

      /// <summary>
      /// File name without folder. Together with folder it forms the key ComputeFileDiff compares.
      /// </summary>
      public string name
      {
        get
        {
          return this.fileName;
        }
        set
        {
          this.fileName = value;
        }
      }

      // The folder the file lies in.
      public string folder
      {
        get
        {
          return this.folderName;
        }
        set
        {
          this.folderName = value;
        }
      }

      // The full path of the file.
      public string GetPath()
      {
        return this.filePath;
      }

      /// <summary>
      /// Set once per entry by the scans and carried over unchanged by ComputeFileDiff.
      /// </summary>
      public void SetPath(string value)
      {
        this.filePath = value;
      }
    }
  }
}
