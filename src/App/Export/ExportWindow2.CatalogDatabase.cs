/*
 * Loads rows from the SQLite database at databasePath into the window's list fields, and deletes
 * rows for a given key. ReloadCatalog runs four queries keyed by ProjectKey and one unkeyed query
 * in a single transaction, filling Functions, cables2, products, OptionalProducts and Accessories.
 * LoadProducts runs only that unkeyed query and puts its rows into products. DeleteProjectRecords
 * runs four statements for a caller-supplied key in one transaction. Each method opens and
 * disposes its own connection, so the methods share only databasePath, ProjectKey and the lists.
 * Database failures are shown in a message box and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Path = System.IO.Path;
using DataTable = System.Data.DataTable;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;
using MenuItem = System.Windows.Controls.MenuItem;
using ListBox = System.Windows.Controls.ListBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using Panel = System.Windows.Controls.Panel;
using ProgressBar = System.Windows.Controls.ProgressBar;
using UserControl = System.Windows.Controls.UserControl;
using ToolBar = System.Windows.Controls.ToolBar;
using Clipboard = System.Windows.Clipboard;
using ToolTip = System.Windows.Controls.ToolTip;
using CornerRadius = System.Windows.CornerRadius;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using PointCollection = System.Windows.Media.PointCollection;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
	{

		/// <summary>
		/// Replaces the contents of the six lists with the rows for the current ProjectKey plus the
		/// unkeyed accessory rows. The readers run one after another on a single command inside one
		/// transaction. An exception stops the remaining reads, so earlier lists stay filled and
		/// later ones empty. The exception is reported in the message box instead of reaching the
		/// caller.
		/// </summary>
		public void ReloadCatalog()
		{
			// The connection string comes from a format string with databasePath as its only
			// argument. The connection is disposed in the outer finally whether or not the reads
			// succeed.
			SQLiteConnection sqliteconnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), this.databasePath));
			try
			{
				// This is set before Open so that the framework-provided parser, not the
				// provider's own, reads the connection string when the connection opens.
				sqliteconnection.ParseViaFramework = true;
				// The lists are cleared before the connection opens. If Open or any query fails,
				// they stay empty or partly filled instead of keeping their previous rows.
				// ProjectGroups is cleared here, but nothing in this method adds to it.
				this.cables2.Clear();
				this.Functions.Clear();
				this.products.Clear();
				this.OptionalProducts.Clear();
				this.ProjectGroups.Clear();
				this.Accessories.Clear();
				// This try covers Open, every query and the commit. Its catch turns any database
				// failure into a message box, so such a failure does not reach the caller.
				try
				{
					sqliteconnection.Open();
					SQLiteCommand sqlitecommand = new SQLiteCommand(sqliteconnection);
					try
					{
						// All five reads share one transaction, so they see one state of the
						// database. If anything throws before Commit, the transaction is disposed
						// uncommitted, which discards it.
						SQLiteTransaction sqlitetransaction = sqliteconnection.BeginTransaction();
						try
						{
							// The query text is a fixed prefix, then ProjectKey, then a fixed
							// suffix. The same suffix ends all four keyed queries here and the
							// four statements in DeleteProjectRecords.
							sqlitecommand.CommandText = StringTable.Get(1641622205) + this.ProjectKey + StringTable.Get(1641620514);
							SQLiteDataReader sqlitedataReader = sqlitecommand.ExecuteReader();
							// Column 0 is never read; fields start at column 1. Each field is
							// fetched with GetString, so a column that cannot be read as text
							// throws, and the catch below ends the whole reload.
							while (sqlitedataReader.Read())
							{
								List<DataPoint> list = this.Functions;
								DataPoint dataPoint = new DataPoint();
								// Fields are read by position, so the order here must match the
								// order of the query's result columns. If a column is inserted or
								// moved, every later field shifts without any error, as long as
								// the values are still text.
								dataPoint.SetId(sqlitedataReader.GetString(1));
								dataPoint.SetAnlage(sqlitedataReader.GetString(2));
								dataPoint.Art = sqlitedataReader.GetString(3);
								dataPoint.Kommunikation = sqlitedataReader.GetString(4);
								dataPoint.Funktion = sqlitedataReader.GetString(5);
								dataPoint.FunktionKurz = sqlitedataReader.GetString(6);
								dataPoint.Signal = sqlitedataReader.GetString(7);
								dataPoint.Vorzeichen = sqlitedataReader.GetString(8);
								dataPoint.Zähler = sqlitedataReader.GetString(9);
								dataPoint.Typ = sqlitedataReader.GetString(10);
								dataPoint.Sonstiges = sqlitedataReader.GetString(11);
								dataPoint.Bemerkung = sqlitedataReader.GetString(12);
								dataPoint.Funktion_Funktionsliste = sqlitedataReader.GetString(13);
								dataPoint.Zusatzfeld = sqlitedataReader.GetString(14);
								list.Add(dataPoint);
							}
							// Each reader is closed before the command gets its next CommandText,
							// so only one reader is open on the command at a time.
							sqlitedataReader.Close();
							// This follows the same prefix, key and suffix pattern with a
							// different prefix. Each row becomes a Cable in cables2, read from
							// columns 1 to 15.
							sqlitecommand.CommandText = StringTable.Get(1641622223) + this.ProjectKey + StringTable.Get(1641620514);
							SQLiteDataReader sqlitedataReader2 = sqlitecommand.ExecuteReader();
							while (sqlitedataReader2.Read())
							{
								List<Cable> list2 = this.cables2;
								Cable cable = new Cable();
								cable.SetId(sqlitedataReader2.GetString(1));
								cable.Vorzeichen = sqlitedataReader2.GetString(2);
								cable.Zähler = sqlitedataReader2.GetString(3);
								cable.Funktion = sqlitedataReader2.GetString(4);
								cable.StartPunkt = sqlitedataReader2.GetString(5);
								cable.Typ = sqlitedataReader2.GetString(6);
								cable.Querschnitt = sqlitedataReader2.GetString(7);
								cable.Spannung = sqlitedataReader2.GetString(8);
								cable.Strom = sqlitedataReader2.GetString(9);
								cable.Leistung = sqlitedataReader2.GetString(10);
								cable.Länge = sqlitedataReader2.GetString(11);
								cable.Bemerkung = sqlitedataReader2.GetString(12);
								cable.Sonstiges = sqlitedataReader2.GetString(13);
								cable.Gruppe = sqlitedataReader2.GetString(14);
								// A flag is true only when the column text equals the string from
								// the table exactly. Any other text, including an empty one, gives
								// false. Bauseits and Schein use the same comparison.
								cable.Verbraucher = (sqlitedataReader2.GetString(15) == StringTable.Get(1641618482));
								list2.Add(cable);
							}
							sqlitedataReader2.Close();
							// Articles for the key go into products. Columns 1 to 50 map the same
							// way here, in OptionalProducts, in Accessories and in LoadProducts. A
							// change to that layout must therefore be repeated in all four loops.
							sqlitecommand.CommandText = StringTable.Get(1641622044) + this.ProjectKey + StringTable.Get(1641620514);
							SQLiteDataReader sqlitedataReader3 = sqlitecommand.ExecuteReader();
							while (sqlitedataReader3.Read())
							{
								List<Article> list3 = this.products;
								Article article = new Article();
								article.SetId(sqlitedataReader3.GetString(1));
								article.Produktgruppe = sqlitedataReader3.GetString(2);
								article.Bezeichnung = sqlitedataReader3.GetString(3);
								article.Beschreibung = sqlitedataReader3.GetString(4);
								article.Menge = sqlitedataReader3.GetString(5);
								article.Hersteller = sqlitedataReader3.GetString(6);
								article.HerstellerKurz = sqlitedataReader3.GetString(7);
								article.Lieferant = sqlitedataReader3.GetString(8);
								article.Bestellnummer = sqlitedataReader3.GetString(9);
								article.EAN = sqlitedataReader3.GetString(10);
								// The price, the id and the four file names go through setter
								// methods rather than plain property assignments. What those
								// setters store is decided there, once per row.
								article.SetPreis(sqlitedataReader3.GetString(11));
								article.Bauseits = (sqlitedataReader3.GetString(12) == StringTable.Get(1641618482));
								article.LvKurz = sqlitedataReader3.GetString(13);
								article.LvLang = sqlitedataReader3.GetString(14);
								article.ZF1 = sqlitedataReader3.GetString(15);
								article.ZF2 = sqlitedataReader3.GetString(16);
								article.Bemerkung = sqlitedataReader3.GetString(17);
								article.Sonstiges = sqlitedataReader3.GetString(18);
								article.Schein = (sqlitedataReader3.GetString(19) == StringTable.Get(1641618482));
								article.Einheit = sqlitedataReader3.GetString(20);
								article.EP = sqlitedataReader3.GetString(21);
								article.Bereich = sqlitedataReader3.GetString(22);
								article.Positionsart = sqlitedataReader3.GetString(23);
								article.SetDatei1Name(sqlitedataReader3.GetString(24));
								article.Datei1Pfad = sqlitedataReader3.GetString(25);
								article.SetDatei2Name(sqlitedataReader3.GetString(26));
								article.Datei2Pfad = sqlitedataReader3.GetString(27);
								article.SetDatei3Name(sqlitedataReader3.GetString(28));
								article.Datei3Pfad = sqlitedataReader3.GetString(29);
								article.SetDatei4Name(sqlitedataReader3.GetString(30));
								article.Datei4Pfad = sqlitedataReader3.GetString(31);
								article.Funktion = sqlitedataReader3.GetString(32);
								article.Spannung = sqlitedataReader3.GetString(33);
								article.Strom = sqlitedataReader3.GetString(34);
								article.Leistung = sqlitedataReader3.GetString(35);
								article.FX1 = sqlitedataReader3.GetString(36);
								article.FX2 = sqlitedataReader3.GetString(37);
								article.FX3 = sqlitedataReader3.GetString(38);
								article.FX4 = sqlitedataReader3.GetString(39);
								article.FX5 = sqlitedataReader3.GetString(40);
								article.FX6 = sqlitedataReader3.GetString(41);
								article.FX7 = sqlitedataReader3.GetString(42);
								article.FX8 = sqlitedataReader3.GetString(43);
								article.FX9 = sqlitedataReader3.GetString(44);
								article.FX10 = sqlitedataReader3.GetString(45);
								article.FX11 = sqlitedataReader3.GetString(46);
								article.FX12 = sqlitedataReader3.GetString(47);
								article.FX13 = sqlitedataReader3.GetString(48);
								article.FX14 = sqlitedataReader3.GetString(49);
								article.FX15 = sqlitedataReader3.GetString(50);
								list3.Add(article);
							}
							sqlitedataReader3.Close();
							// Optional articles use the same 50-column layout as the articles
							// above, but each row is built as an AdditionalArticle and added to
							// OptionalProducts.
							sqlitecommand.CommandText = StringTable.Get(1641622059) + this.ProjectKey + StringTable.Get(1641620514);
							SQLiteDataReader sqlitedataReader4 = sqlitecommand.ExecuteReader();
							while (sqlitedataReader4.Read())
							{
								List<AdditionalArticle> list4 = this.OptionalProducts;
								AdditionalArticle additionalArticle = new AdditionalArticle();
								additionalArticle.SetId(sqlitedataReader4.GetString(1));
								additionalArticle.Produktgruppe = sqlitedataReader4.GetString(2);
								additionalArticle.Bezeichnung = sqlitedataReader4.GetString(3);
								additionalArticle.Beschreibung = sqlitedataReader4.GetString(4);
								additionalArticle.Menge = sqlitedataReader4.GetString(5);
								additionalArticle.Hersteller = sqlitedataReader4.GetString(6);
								additionalArticle.HerstellerKurz = sqlitedataReader4.GetString(7);
								additionalArticle.Lieferant = sqlitedataReader4.GetString(8);
								additionalArticle.Bestellnummer = sqlitedataReader4.GetString(9);
								additionalArticle.EAN = sqlitedataReader4.GetString(10);
								additionalArticle.SetPreis(sqlitedataReader4.GetString(11));
								additionalArticle.Bauseits = (sqlitedataReader4.GetString(12) == StringTable.Get(1641618482));
								additionalArticle.LvKurz = sqlitedataReader4.GetString(13);
								additionalArticle.LvLang = sqlitedataReader4.GetString(14);
								additionalArticle.ZF1 = sqlitedataReader4.GetString(15);
								additionalArticle.ZF2 = sqlitedataReader4.GetString(16);
								additionalArticle.Bemerkung = sqlitedataReader4.GetString(17);
								additionalArticle.Sonstiges = sqlitedataReader4.GetString(18);
								additionalArticle.Schein = (sqlitedataReader4.GetString(19) == StringTable.Get(1641618482));
								additionalArticle.Einheit = sqlitedataReader4.GetString(20);
								additionalArticle.EP = sqlitedataReader4.GetString(21);
								additionalArticle.Bereich = sqlitedataReader4.GetString(22);
								additionalArticle.Positionsart = sqlitedataReader4.GetString(23);
								additionalArticle.SetDatei1Name(sqlitedataReader4.GetString(24));
								additionalArticle.Datei1Pfad = sqlitedataReader4.GetString(25);
								additionalArticle.SetDatei2Name(sqlitedataReader4.GetString(26));
								additionalArticle.Datei2Pfad = sqlitedataReader4.GetString(27);
								additionalArticle.SetDatei3Name(sqlitedataReader4.GetString(28));
								additionalArticle.Datei3Pfad = sqlitedataReader4.GetString(29);
								additionalArticle.SetDatei4Name(sqlitedataReader4.GetString(30));
								additionalArticle.Datei4Pfad = sqlitedataReader4.GetString(31);
								additionalArticle.Funktion = sqlitedataReader4.GetString(32);
								additionalArticle.Spannung = sqlitedataReader4.GetString(33);
								additionalArticle.Strom = sqlitedataReader4.GetString(34);
								additionalArticle.Leistung = sqlitedataReader4.GetString(35);
								additionalArticle.FX1 = sqlitedataReader4.GetString(36);
								additionalArticle.FX2 = sqlitedataReader4.GetString(37);
								additionalArticle.FX3 = sqlitedataReader4.GetString(38);
								additionalArticle.FX4 = sqlitedataReader4.GetString(39);
								additionalArticle.FX5 = sqlitedataReader4.GetString(40);
								additionalArticle.FX6 = sqlitedataReader4.GetString(41);
								additionalArticle.FX7 = sqlitedataReader4.GetString(42);
								additionalArticle.FX8 = sqlitedataReader4.GetString(43);
								additionalArticle.FX9 = sqlitedataReader4.GetString(44);
								additionalArticle.FX10 = sqlitedataReader4.GetString(45);
								additionalArticle.FX11 = sqlitedataReader4.GetString(46);
								additionalArticle.FX12 = sqlitedataReader4.GetString(47);
								additionalArticle.FX13 = sqlitedataReader4.GetString(48);
								additionalArticle.FX14 = sqlitedataReader4.GetString(49);
								additionalArticle.FX15 = sqlitedataReader4.GetString(50);
								list4.Add(additionalArticle);
							}
							sqlitedataReader4.Close();
							// This query contains no ProjectKey, so these rows do not depend on
							// the current key. LoadProducts runs the same query text but stores
							// the rows in products instead of Accessories.
							sqlitecommand.CommandText = StringTable.Get(1641627974);
							SQLiteDataReader sqlitedataReader5 = sqlitecommand.ExecuteReader();
							while (sqlitedataReader5.Read())
							{
								List<Article> list5 = this.Accessories;
								Article catalogArticle = new Article();
								catalogArticle.SetId(sqlitedataReader5.GetString(1));
								catalogArticle.Produktgruppe = sqlitedataReader5.GetString(2);
								catalogArticle.Bezeichnung = sqlitedataReader5.GetString(3);
								catalogArticle.Beschreibung = sqlitedataReader5.GetString(4);
								catalogArticle.Menge = sqlitedataReader5.GetString(5);
								catalogArticle.Hersteller = sqlitedataReader5.GetString(6);
								catalogArticle.HerstellerKurz = sqlitedataReader5.GetString(7);
								catalogArticle.Lieferant = sqlitedataReader5.GetString(8);
								catalogArticle.Bestellnummer = sqlitedataReader5.GetString(9);
								catalogArticle.EAN = sqlitedataReader5.GetString(10);
								catalogArticle.SetPreis(sqlitedataReader5.GetString(11));
								catalogArticle.Bauseits = (sqlitedataReader5.GetString(12) == StringTable.Get(1641618482));
								catalogArticle.LvKurz = sqlitedataReader5.GetString(13);
								catalogArticle.LvLang = sqlitedataReader5.GetString(14);
								catalogArticle.ZF1 = sqlitedataReader5.GetString(15);
								catalogArticle.ZF2 = sqlitedataReader5.GetString(16);
								catalogArticle.Bemerkung = sqlitedataReader5.GetString(17);
								catalogArticle.Sonstiges = sqlitedataReader5.GetString(18);
								catalogArticle.Schein = (sqlitedataReader5.GetString(19) == StringTable.Get(1641618482));
								catalogArticle.Einheit = sqlitedataReader5.GetString(20);
								catalogArticle.EP = sqlitedataReader5.GetString(21);
								catalogArticle.Bereich = sqlitedataReader5.GetString(22);
								catalogArticle.Positionsart = sqlitedataReader5.GetString(23);
								catalogArticle.SetDatei1Name(sqlitedataReader5.GetString(24));
								catalogArticle.Datei1Pfad = sqlitedataReader5.GetString(25);
								catalogArticle.SetDatei2Name(sqlitedataReader5.GetString(26));
								catalogArticle.Datei2Pfad = sqlitedataReader5.GetString(27);
								catalogArticle.SetDatei3Name(sqlitedataReader5.GetString(28));
								catalogArticle.Datei3Pfad = sqlitedataReader5.GetString(29);
								catalogArticle.SetDatei4Name(sqlitedataReader5.GetString(30));
								catalogArticle.Datei4Pfad = sqlitedataReader5.GetString(31);
								catalogArticle.Funktion = sqlitedataReader5.GetString(32);
								catalogArticle.Spannung = sqlitedataReader5.GetString(33);
								catalogArticle.Strom = sqlitedataReader5.GetString(34);
								catalogArticle.Leistung = sqlitedataReader5.GetString(35);
								catalogArticle.FX1 = sqlitedataReader5.GetString(36);
								catalogArticle.FX2 = sqlitedataReader5.GetString(37);
								catalogArticle.FX3 = sqlitedataReader5.GetString(38);
								catalogArticle.FX4 = sqlitedataReader5.GetString(39);
								catalogArticle.FX5 = sqlitedataReader5.GetString(40);
								catalogArticle.FX6 = sqlitedataReader5.GetString(41);
								catalogArticle.FX7 = sqlitedataReader5.GetString(42);
								catalogArticle.FX8 = sqlitedataReader5.GetString(43);
								catalogArticle.FX9 = sqlitedataReader5.GetString(44);
								catalogArticle.FX10 = sqlitedataReader5.GetString(45);
								catalogArticle.FX11 = sqlitedataReader5.GetString(46);
								catalogArticle.FX12 = sqlitedataReader5.GetString(47);
								catalogArticle.FX13 = sqlitedataReader5.GetString(48);
								catalogArticle.FX14 = sqlitedataReader5.GetString(49);
								catalogArticle.FX15 = sqlitedataReader5.GetString(50);
								list5.Add(catalogArticle);
							}
							sqlitedataReader5.Close();
							// Commit is reached only after all five readers have been read to the
							// end and closed.
							sqlitetransaction.Commit();
						}
						finally
						{
							if (sqlitetransaction != null)
							{
								((IDisposable)sqlitetransaction).Dispose();
							}
						}
					}
					finally
					{
						((IDisposable)sqlitecommand).Dispose();
					}
					// This Close runs only on the success path. The Close after the catch runs on
					// both paths, and any exception from it is swallowed.
					sqliteconnection.Close();
				}
				catch (Exception ex)
				{
					// The stack trace becomes the box's text and the exception message its
					// caption; Hand selects the error icon. Once the box is dismissed, the method
					// goes on to close and dispose the connection.
					MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				// This runs after both success and failure. An exception from Close is swallowed
				// so that the finally can still dispose the connection.
				try
				{
					sqliteconnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				((IDisposable)sqliteconnection).Dispose();
			}
		}

		/// <summary>
		/// Puts the unkeyed accessory rows into products. cables2, Functions, OptionalProducts,
		/// ProjectGroups and Accessories are left empty. Connection lifetime, transaction use and
		/// error reporting follow the same pattern as ReloadCatalog.
		/// </summary>
		public void LoadProducts()
		{
			SQLiteConnection sqliteconnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), this.databasePath));
			try
			{
				sqliteconnection.ParseViaFramework = true;
				// The opened item is stored first; the lists hold the whole catalogue from here on.
				this.ApplyPendingChanges();
				// ApplyPendingChanges runs while the lists still hold their earlier rows, because
				// the clears come after it. It sits outside the try that has the catch. An
				// exception from it therefore reaches the caller without a message box; the
				// connection is disposed, and the lists are not cleared.
				this.cables2.Clear();
				this.Functions.Clear();
				this.products.Clear();
				this.OptionalProducts.Clear();
				this.ProjectGroups.Clear();
				this.Accessories.Clear();
				try
				{
					sqliteconnection.Open();
					SQLiteCommand sqlitecommand = new SQLiteCommand(sqliteconnection);
					try
					{
						// The using block disposes the transaction and discards it uncommitted if
						// a read throws. This has the same effect as the explicit try and finally
						// around the transaction in ReloadCatalog.
						using (SQLiteTransaction sqlitetransaction = sqliteconnection.BeginTransaction())
						{
							// This is the same query text as the accessory read in ReloadCatalog,
							// so products here receives the rows that Accessories receives there.
							sqlitecommand.CommandText = StringTable.Get(1641627974);
							SQLiteDataReader sqlitedataReader = sqlitecommand.ExecuteReader();
							// Column 0 is skipped and columns 1 to 50 map exactly as in the other
							// article loops. A text-read failure in any column ends the load
							// through the catch below, leaving products with only the rows already
							// added.
							while (sqlitedataReader.Read())
							{
								List<Article> list = this.products;
								Article article = new Article();
								article.SetId(sqlitedataReader.GetString(1));
								article.Produktgruppe = sqlitedataReader.GetString(2);
								article.Bezeichnung = sqlitedataReader.GetString(3);
								article.Beschreibung = sqlitedataReader.GetString(4);
								article.Menge = sqlitedataReader.GetString(5);
								article.Hersteller = sqlitedataReader.GetString(6);
								article.HerstellerKurz = sqlitedataReader.GetString(7);
								article.Lieferant = sqlitedataReader.GetString(8);
								article.Bestellnummer = sqlitedataReader.GetString(9);
								article.EAN = sqlitedataReader.GetString(10);
								article.SetPreis(sqlitedataReader.GetString(11));
								article.Bauseits = (sqlitedataReader.GetString(12) == StringTable.Get(1641618482));
								article.LvKurz = sqlitedataReader.GetString(13);
								article.LvLang = sqlitedataReader.GetString(14);
								article.ZF1 = sqlitedataReader.GetString(15);
								article.ZF2 = sqlitedataReader.GetString(16);
								article.Bemerkung = sqlitedataReader.GetString(17);
								article.Sonstiges = sqlitedataReader.GetString(18);
								article.Schein = (sqlitedataReader.GetString(19) == StringTable.Get(1641618482));
								article.Einheit = sqlitedataReader.GetString(20);
								article.EP = sqlitedataReader.GetString(21);
								article.Bereich = sqlitedataReader.GetString(22);
								article.Positionsart = sqlitedataReader.GetString(23);
								article.SetDatei1Name(sqlitedataReader.GetString(24));
								article.Datei1Pfad = sqlitedataReader.GetString(25);
								article.SetDatei2Name(sqlitedataReader.GetString(26));
								article.Datei2Pfad = sqlitedataReader.GetString(27);
								article.SetDatei3Name(sqlitedataReader.GetString(28));
								article.Datei3Pfad = sqlitedataReader.GetString(29);
								article.SetDatei4Name(sqlitedataReader.GetString(30));
								article.Datei4Pfad = sqlitedataReader.GetString(31);
								article.Funktion = sqlitedataReader.GetString(32);
								article.Spannung = sqlitedataReader.GetString(33);
								article.Strom = sqlitedataReader.GetString(34);
								article.Leistung = sqlitedataReader.GetString(35);
								article.FX1 = sqlitedataReader.GetString(36);
								article.FX2 = sqlitedataReader.GetString(37);
								article.FX3 = sqlitedataReader.GetString(38);
								article.FX4 = sqlitedataReader.GetString(39);
								article.FX5 = sqlitedataReader.GetString(40);
								article.FX6 = sqlitedataReader.GetString(41);
								article.FX7 = sqlitedataReader.GetString(42);
								article.FX8 = sqlitedataReader.GetString(43);
								article.FX9 = sqlitedataReader.GetString(44);
								article.FX10 = sqlitedataReader.GetString(45);
								article.FX11 = sqlitedataReader.GetString(46);
								article.FX12 = sqlitedataReader.GetString(47);
								article.FX13 = sqlitedataReader.GetString(48);
								article.FX14 = sqlitedataReader.GetString(49);
								article.FX15 = sqlitedataReader.GetString(50);
								list.Add(article);
							}
							// The reader is closed before Commit so that no reader is still open
							// on the command when the transaction ends.
							sqlitedataReader.Close();
							sqlitetransaction.Commit();
						}
					}
					finally
					{
						((IDisposable)sqlitecommand).Dispose();
					}
					// This Close runs only when every step succeeded. The guarded Close below
					// covers the failure path as well.
					sqliteconnection.Close();
				}
				catch (Exception ex)
				{
					// This reports the failure the same way as ReloadCatalog: stack trace as text,
					// message as caption, error icon. The caller is not told.
					MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					sqliteconnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				((IDisposable)sqliteconnection).Dispose();
			}
		}

		/// <summary>
		/// Runs four statements, each built from its own fixed prefix, then versionstabelle, then
		/// the shared suffix, inside one transaction. Either all four take effect at Commit, or, if
		/// one throws, none do. The in-memory lists are not touched, so they keep their rows until
		/// a reload method runs. Failures are shown in the message box, not thrown.
		/// </summary>
		public void DeleteProjectRecords(string versionstabelle)
		{
			SQLiteConnection sqliteconnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), this.databasePath));
			try
			{
				sqliteconnection.ParseViaFramework = true;
				try
				{
					sqliteconnection.Open();
					SQLiteCommand sqlitecommand = new SQLiteCommand(sqliteconnection);
					try
					{
						using (SQLiteTransaction sqlitetransaction = sqliteconnection.BeginTransaction())
						{
							// The statements run in this fixed order. The row counts from
							// ExecuteNonQuery are ignored, so a key that matches no rows is
							// neither reported nor treated as an error.
							sqlitecommand.CommandText = StringTable.Get(1641666499) + versionstabelle + StringTable.Get(1641620514);
							sqlitecommand.ExecuteNonQuery();
							sqlitecommand.CommandText = StringTable.Get(1641666325) + versionstabelle + StringTable.Get(1641620514);
							sqlitecommand.ExecuteNonQuery();
							sqlitecommand.CommandText = StringTable.Get(1641666340) + versionstabelle + StringTable.Get(1641620514);
							sqlitecommand.ExecuteNonQuery();
							sqlitecommand.CommandText = StringTable.Get(1641666409) + versionstabelle + StringTable.Get(1641620514);
							sqlitecommand.ExecuteNonQuery();
							// Commit is reached only if all four statements completed. Otherwise
							// the using block disposes the transaction uncommitted and the
							// database is left as it was.
							sqlitetransaction.Commit();
						}
					}
					finally
					{
						((IDisposable)sqlitecommand).Dispose();
					}
					// This closes the connection on the success path. The guarded Close after the
					// catch runs as well and swallows any exception.
					sqliteconnection.Close();
				}
				catch (Exception ex)
				{
					// A failed statement is shown here with its stack trace and message, and the
					// method then returns normally after disposing the connection.
					MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				try
				{
					sqliteconnection.Close();
				}
				catch
				{
				}
			}
			finally
			{
				((IDisposable)sqliteconnection).Dispose();
			}
		}
	}
}
