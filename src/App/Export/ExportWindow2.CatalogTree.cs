/*
 * Builds and edits a catalog tree of articles and writes the article list to a SQLite file.
 * RebuildTree refreshes the shared products list, collects its distinct manufacturers into
 * manufacturers, and adds one node per manufacturer under a single root. AddManufacturerNodes
 * fills each manufacturer node with product-group, product and function nodes; ExpandSelectedNode
 * builds the same levels under whichever node is selected. productGroups is a shared field that
 * each expansion clears and refills. OpenSelectedDocument and the menu handlers act on the
 * selected node's GuidItem through ProjectKey, while ExportProducts and ClearDatabase each open
 * their own connection to databasePath and run inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using MahApps.Metro.Controls;
using Point = System.Windows.Point;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MetroWindow, IComponentConnector
	{



		/// <summary>
		/// Reads an XML file under the data directory. On any failure it shows the stack trace,
		/// with the exception message as the caption, and returns null, so callers must check for
		/// null.
		/// </summary>
		private XElement LoadSettingsXml()
		{
			XElement result;
			try
			{
				result = XElement.Load(AppEnvironment.Instance().GetDataDirectory() + StringTable.Get(1641627446));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Works like LoadSettingsXml but reads a second file name from the string table; it also
		/// returns null after any load failure.
		/// </summary>
		private XElement LoadLayoutXml()
		{
			XElement result;
			try
			{
				result = XElement.Load(AppEnvironment.Instance().GetDataDirectory() + StringTable.Get(1641626641));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// OrderByDescending on a bool puts true before false. Strings without the first marker
		/// therefore come first, then strings without the second marker, then ordinal-culture
		/// alphabetical order. Example: with marker M1, the input ["b", "xM1", "a"] gives ["a",
		/// "b", "xM1"].
		/// </summary>
		public List<string> SortItems(List<string> items)
		{
			return (from x in items.OrderByDescending((string x) => !x.Contains(StringTable.Get(1631731592))).ThenByDescending((string x) => !x.Contains(StringTable.Get(1631731455))).ThenBy((string x) => x)
			select x).ToList<string>();
		}

		/// <summary>
		/// Groups without the first marker come first. The second key is not negated, so groups
		/// containing the second marker come before those that lack it. Ties end sorted by
		/// Hersteller. A null Produktgruppe throws from Contains.
		/// </summary>
		public List<Article> SortItems(List<Article> items)
		{
			return (from x in items.OrderByDescending((Article x) => !x.Produktgruppe.Contains(StringTable.Get(1641634991))).ThenByDescending((Article x) => x.Produktgruppe.Contains(StringTable.Get(1641634754))).ThenBy((Article x) => x.Hersteller)
			select x).ToList<Article>();
		}

		/// <summary>
		/// Sets the wait cursor, then SyncProducts followed by LoadProducts refresh products before
		/// anything is read from it.
		/// </summary>
		public void RebuildTree()
		{
			Mouse.OverrideCursor = Cursors.Wait;
			SyncProducts();
			LoadProducts();
			// Both the tree and the manufacturers list are emptied, so a rebuild never keeps nodes
			// or names from the previous run.
			this.CatalogTree.Items.Clear();
			manufacturers.Clear();
			foreach (Article blfromlist in products)
			{
				// Contains keeps manufacturers free of duplicates and in first-seen order until
				// the sort below reorders them.
				bool flag = !manufacturers.Contains(blfromlist.Hersteller);
				if (flag)
				{
					manufacturers.Add(blfromlist.Hersteller);
				}
			}
			manufacturers = SortItems(manufacturers);
			// The root node carries only a name, function and image. It gets no GuidItem, so it
			// keeps the default value of that property.
			DocumentTreeItem rootItem = new DocumentTreeItem();
			rootItem.NameItem = StringTable.Get(1641646978);
			rootItem.FunktionItem = StringTable.Get(1641649472);
			rootItem.ImgItem = StringTable.Get(1641647026);
			foreach (string text in manufacturers)
			{
				DocumentTreeItem manufacturerItem = new DocumentTreeItem();
				manufacturerItem.NameItem = text;
				manufacturerItem.BeschreibungItem = StringTable.Get(1641624327);
				manufacturerItem.FunktionItem = StringTable.Get(1641624327);
				manufacturerItem.ImgItem = StringTable.Get(1641666208);
				rootItem.Items.Add(manufacturerItem);
				// Each manufacturer node is filled right away. AddManufacturerNodes calls
				// LoadProducts again for every manufacturer.
				AddManufacturerNodes(manufacturerItem);
			}
			this.CatalogTree.Items.Add(rootItem);
			// Only the root is a top-level item, so only the root is expanded; manufacturer nodes
			// start collapsed.
			foreach (object obj in this.CatalogTree.Items)
			{
				((DocumentTreeItem)obj).IsExpanded = true;
			}
			this.CatalogTree.Focus();
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Adds group, product and function nodes under the given manufacturer node. Any exception
		/// ends the method silently and leaves the nodes added so far in place.
		/// </summary>
		public void AddManufacturerNodes(DocumentTreeItem manufacturerItem)
		{
			try
			{
				LoadProducts();
				bool flag = manufacturerItem == null;
				if (!flag)
				{
					List<Article> list = new List<Article>();
					// Articles are matched by exact string equality between Hersteller and the
					// node's NameItem.
					list.AddRange(products.FindAll((Article x) => x.Hersteller == manufacturerItem.NameItem));
					// productGroups is shared with ExpandSelectedNode, so it is cleared before
					// each manufacturer's groups are collected.
					productGroups.Clear();
					foreach (Article blfromlist in list)
					{
						bool flag2 = !productGroups.Contains(blfromlist.Produktgruppe);
						if (flag2)
						{
							productGroups.Add(blfromlist.Produktgruppe);
						}
					}
					productGroups = SortItems(productGroups);
					foreach (string sprodukttart in productGroups)
					{
						DocumentTreeItem groupItem = new DocumentTreeItem();
						groupItem.NameItem = sprodukttart;
						groupItem.FunktionItem = StringTable.Get(1641624551);
						groupItem.ImgItem = StringTable.Get(1641666247);
						List<Article> list2 = new List<Article>();
						list2.AddRange(list.FindAll((Article x) => x.Produktgruppe == sprodukttart));
						// Every article in list2 has the same group and the same manufacturer, so
						// the sort keys tie. Because OrderBy is stable, the articles keep their
						// order from products.
						list2 = SortItems(list2);
						foreach (Article blfromlist2 in list2)
						{
							DocumentTreeItem productItem = new DocumentTreeItem();
							productItem.NameItem = blfromlist2.Bezeichnung;
							productItem.BeschreibungItem = blfromlist2.Beschreibung;
							productItem.HinweisItem = blfromlist2.Bemerkung;
							productItem.FunktionItem = StringTable.Get(1641649527);
							productItem.ImgItem = StringTable.Get(1641647094);
							// GetXBM must return a GUID string; otherwise the constructor throws
							// and the catch ends the whole method.
							productItem.GuidItem = new Guid(blfromlist2.GetXBM());
							// Each text between the two markers in Funktion is taken as the id of
							// another article, which becomes a function node under this product.
							foreach (string sdropelement in ExtractBetween2(blfromlist2.Funktion, StringTable.Get(1641666076), StringTable.Get(1641659942)))
							{
								DocumentTreeItem functionItem = new DocumentTreeItem();
								// The id is looked up in the full products list, not only in this
								// manufacturer's articles, so a product can list articles from any
								// manufacturer.
								bool flag3 = products.Any((Article x) => x.GetXBM() == sdropelement);
								if (flag3)
								{
									functionItem.NameItem = products.First((Article x) => x.GetXBM() == sdropelement).Bezeichnung;
									functionItem.BeschreibungItem = products.First((Article x) => x.GetXBM() == sdropelement).Beschreibung;
									functionItem.HinweisItem = products.First((Article x) => x.GetXBM() == sdropelement).Bemerkung;
									functionItem.FunktionItem = StringTable.Get(1641666238);
									functionItem.ImgItem = StringTable.Get(1641666068);
									functionItem.GuidItem = new Guid(sdropelement);
								}
								else
								{
									// If no article has that id, the node gets placeholder texts
									// and a fresh random GUID, so it points to no article.
									functionItem.NameItem = StringTable.Get(1641666092);
									functionItem.BeschreibungItem = StringTable.Get(1641666092);
									functionItem.HinweisItem = StringTable.Get(1641666092);
									functionItem.FunktionItem = StringTable.Get(1641666238);
									functionItem.ImgItem = StringTable.Get(1641666137);
									functionItem.GuidItem = Guid.NewGuid();
								}
								productItem.Items.Add(functionItem);
							}
							groupItem.Items.Add(productItem);
						}
						manufacturerItem.Items.Add(groupItem);
					}
					this.CatalogTree.Focus();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Repeats AddManufacturerNodes for the selected node, treating its NameItem as a
		/// manufacturer name. If the selection is not a manufacturer node, nothing matches and no
		/// groups are added.
		/// </summary>
		public void ExpandSelectedNode()
		{
			try
			{
				Mouse.OverrideCursor = Cursors.Wait;
				LoadProducts();
				DocumentTreeItem selectedItem = this.CatalogTree.SelectedItem as DocumentTreeItem;
				bool flag = selectedItem == null;
				if (!flag)
				{
					List<Article> list = new List<Article>();
					list.AddRange(products.FindAll((Article x) => x.Hersteller == selectedItem.NameItem));
					// Existing children of the selected node are not removed, so expanding the
					// same node twice adds its groups a second time.
					productGroups.Clear();
					foreach (Article blfromlist in list)
					{
						bool flag2 = !productGroups.Contains(blfromlist.Produktgruppe);
						if (flag2)
						{
							productGroups.Add(blfromlist.Produktgruppe);
						}
					}
					productGroups = SortItems(productGroups);
					foreach (string sprodukttart in productGroups)
					{
						DocumentTreeItem groupItem = new DocumentTreeItem();
						groupItem.NameItem = sprodukttart;
						groupItem.FunktionItem = StringTable.Get(1641624551);
						groupItem.ImgItem = StringTable.Get(1641666247);
						foreach (Article blfromlist2 in SortItems(list.FindAll((Article x) => x.Produktgruppe == sprodukttart)))
						{
							DocumentTreeItem productItem = new DocumentTreeItem();
							productItem.NameItem = blfromlist2.Bezeichnung;
							productItem.BeschreibungItem = blfromlist2.Beschreibung;
							productItem.HinweisItem = blfromlist2.Bemerkung;
							productItem.FunktionItem = StringTable.Get(1641649527);
							productItem.ImgItem = StringTable.Get(1641647094);
							productItem.GuidItem = new Guid(blfromlist2.GetXBM());
							// Unlike AddManufacturerNodes, product nodes here accept drops and are
							// expanded as they are built.
							productItem.AllowDrop = true;
							foreach (string sdropelement in ExtractBetween2(blfromlist2.Funktion, StringTable.Get(1641666076), StringTable.Get(1641659942)))
							{
								DocumentTreeItem functionItem = new DocumentTreeItem();
								bool flag3 = products.Any((Article x) => x.GetXBM() == sdropelement);
								if (flag3)
								{
									functionItem.NameItem = products.First((Article x) => x.GetXBM() == sdropelement).Bezeichnung;
									functionItem.BeschreibungItem = products.First((Article x) => x.GetXBM() == sdropelement).Beschreibung;
									functionItem.HinweisItem = products.First((Article x) => x.GetXBM() == sdropelement).Bemerkung;
									functionItem.FunktionItem = StringTable.Get(1641666238);
									functionItem.ImgItem = StringTable.Get(1641666068);
									functionItem.GuidItem = new Guid(sdropelement);
								}
								else
								{
									functionItem.NameItem = StringTable.Get(1641666092);
									functionItem.BeschreibungItem = StringTable.Get(1641666092);
									functionItem.HinweisItem = StringTable.Get(1641666092);
									functionItem.FunktionItem = StringTable.Get(1641666238);
									functionItem.ImgItem = StringTable.Get(1641666137);
									functionItem.GuidItem = Guid.NewGuid();
								}
								productItem.Items.Add(functionItem);
							}
							productItem.IsExpanded = true;
							groupItem.Items.Add(productItem);
						}
						selectedItem.Items.Add(groupItem);
					}
					this.CatalogTree.Focus();
				}
			}
			catch (Exception)
			{
			}
			// The cursor is reset outside the try block, so it is restored even after a caught
			// exception.
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Opens the selected product for editing: the item opened before is stored first, then
		/// the data points, cables and additional articles of this one are read under its id and
		/// shown in their grids.
		/// </summary>
		public void OpenSelectedDocument()
		{
			DocumentTreeItem selectedItem = this.CatalogTree.SelectedItem as DocumentTreeItem;
			if (selectedItem == null)
			{
				return;
			}
			Mouse.OverrideCursor = Cursors.Wait;
			ApplyPendingChanges();
			// Guid.ToString() gives the hyphenated lowercase form, and this string becomes the key
			// for everything loaded next.
			ProjectKey = selectedItem.GuidItem.ToString();
			ReloadCatalog();
			ShowArticle();
			// Setting ItemsSource to null first forces each grid to rebind, even when the same
			// list instance is assigned again.
			FunctionGrid.ItemsSource = null;
			FunctionGrid.ItemsSource = Functions;
			CableGrid.ItemsSource = null;
			CableGrid.ItemsSource = cables2;
			AccessoryGrid.ItemsSource = null;
			AccessoryGrid.ItemsSource = OptionalProducts;
			TargetGrid.ItemsSource = null;
			TargetGrid.ItemsSource = ProjectGroups;
			// The pane Daten is hidden at the start; an opened article shows it.
			anchorableD.Show();
			anchorableD.IsActive = true;
			Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// Edits the lists of the selected product in the list editor and stores them when it
		/// closes. The editor changes the lists in place.
		/// </summary>
		private void OnCatalogMenu8Click(object sender, RoutedEventArgs e)
		{
			// With no selection, OpenSelectedDocument returns without changing ProjectKey, so the
			// check below stops only when the key is empty.
			OpenSelectedDocument();
			if (ProjectKey == string.Empty)
			{
				return;
			}
			SelectionDefaults defaults = new SelectionDefaults();
			// The lists are passed by ref, so if the editor assigns new list objects, these fields
			// refer to them after it closes.
			ListEditorWindow editor = new ListEditorWindow(ref defaults, ref Functions, ref products, ref OptionalProducts, ref cables2);
			// ShowDialog blocks until the editor closes, so the steps below see its final changes.
			editor.ShowDialog();
			// The editor may have changed the article itself, so the form takes it up again
			// before it is stored.
			ShowArticle();
			ApplyPendingChanges();
		}

		/// <summary>
		/// Deletes the selected article with its stored lists. The opened item is stored first,
		/// so the rebuild that follows does not write the deleted article back.
		/// </summary>
		private void OnCatalogMenu7Click(object sender, RoutedEventArgs e)
		{
			DocumentTreeItem selectedItem = this.CatalogTree.SelectedItem as DocumentTreeItem;
			if (selectedItem == null)
			{
				return;
			}
			ApplyPendingChanges();
			// The record key is the node's GUID string, the same form OpenSelectedDocument stores
			// in ProjectKey.
			DeleteProjectRecords(selectedItem.GuidItem.ToString());
			RebuildTree();
		}

		/// <summary>
		/// Returns the text between each start and end marker, in order of appearance and with
		/// duplicates kept. An id listed twice therefore yields two function nodes.
		/// </summary>
		private static List<string> ExtractBetween2(string text, string start, string end)
		{
			List<string> list = new List<string>();
			// Both markers are escaped, so regex metacharacters in them match literally; only the
			// middle piece from the string table acts as a pattern.
			string pattern = string.Format(StringTable.Get(1641666152), Regex.Escape(start), StringTable.Get(1641666458), Regex.Escape(end));
			foreach (object obj in Regex.Matches(text, pattern))
			{
				Match match = (Match)obj;
				// Group 1 holds the text between the markers. Matches do not overlap, and a null
				// text makes Regex.Matches throw.
				list.Add(match.Groups[1].Value);
			}
			return list;
		}

		/// <summary>
		/// Looks up the feature record whose ID equals productId and labels the fifteen fields with
		/// its FX values plus fixed suffixes.
		/// </summary>
		public void ShowProduct(string productId)
		{
			try
			{
				// First throws when no record matches, and the bare catch then sets the same
				// default texts that ResetFeatureLabels uses.
				FeatureRecord record = DataRepository.Instance().GetFeatureRecords().First((FeatureRecord x) => x.ID == productId);
				this.FeatureLabel1.Content = record.FX1 + StringTable.Get(1641650404);
				this.FeatureLabel2.Content = record.FX2 + StringTable.Get(1641650194);
				this.FeatureLabel3.Content = record.FX3 + StringTable.Get(1641650176);
				this.FeatureLabel4.Content = record.FX4 + StringTable.Get(1641650238);
				this.FeatureLabel5.Content = record.FX5 + StringTable.Get(1641650220);
				this.FeatureLabel6.Content = record.FX6 + StringTable.Get(1641650266);
				this.FeatureLabel7.Content = record.FX7 + StringTable.Get(1641650248);
				this.FeatureLabel8.Content = record.FX8 + StringTable.Get(1641650246);
				this.FeatureLabel9.Content = record.FX9 + StringTable.Get(1641650292);
				this.FeatureLabel10.Content = record.FX10 + StringTable.Get(1641650274);
				this.FeatureLabel11.Content = record.FX11 + StringTable.Get(1641650577);
				this.FeatureLabel12.Content = record.FX12 + StringTable.Get(1641650560);
				this.FeatureLabel13.Content = record.FX13 + StringTable.Get(1641650623);
				this.FeatureLabel14.Content = record.FX14 + StringTable.Get(1641650606);
				this.FeatureLabel15.Content = record.FX15 + StringTable.Get(1641650653);
			}
			catch
			{
				// These defaults must stay the same as those in ResetFeatureLabels, because both
				// paths are meant to show the same empty state.
				this.FeatureLabel1.Content = StringTable.Get(1641623954);
				this.FeatureLabel2.Content = StringTable.Get(1641623948);
				this.FeatureLabel3.Content = StringTable.Get(1641623942);
				this.FeatureLabel4.Content = StringTable.Get(1641623984);
				this.FeatureLabel5.Content = StringTable.Get(1641623978);
				this.FeatureLabel6.Content = StringTable.Get(1641623972);
				this.FeatureLabel7.Content = StringTable.Get(1641624030);
				this.FeatureLabel8.Content = StringTable.Get(1641624008);
				this.FeatureLabel9.Content = StringTable.Get(1641624002);
				this.FeatureLabel10.Content = StringTable.Get(1641650636);
				this.FeatureLabel11.Content = StringTable.Get(1641624055);
				this.FeatureLabel12.Content = StringTable.Get(1641624034);
				this.FeatureLabel13.Content = StringTable.Get(1641623837);
				this.FeatureLabel14.Content = StringTable.Get(1641623816);
				this.FeatureLabel15.Content = StringTable.Get(1641623811);
			}
		}

		/// <summary>
		/// Sets all fifteen labels to the defaults also used by ShowProduct when no record is
		/// found.
		/// </summary>
		public void ResetFeatureLabels()
		{
			this.FeatureLabel1.Content = StringTable.Get(1641623954);
			this.FeatureLabel2.Content = StringTable.Get(1641623948);
			this.FeatureLabel3.Content = StringTable.Get(1641623942);
			this.FeatureLabel4.Content = StringTable.Get(1641623984);
			this.FeatureLabel5.Content = StringTable.Get(1641623978);
			this.FeatureLabel6.Content = StringTable.Get(1641623972);
			this.FeatureLabel7.Content = StringTable.Get(1641624030);
			this.FeatureLabel8.Content = StringTable.Get(1641624008);
			this.FeatureLabel9.Content = StringTable.Get(1641624002);
			this.FeatureLabel10.Content = StringTable.Get(1641650636);
			this.FeatureLabel11.Content = StringTable.Get(1641624055);
			this.FeatureLabel12.Content = StringTable.Get(1641624034);
			this.FeatureLabel13.Content = StringTable.Get(1641623837);
			this.FeatureLabel14.Content = StringTable.Get(1641623816);
			this.FeatureLabel15.Content = StringTable.Get(1641623811);
		}

		private void OnSearchRequested(object sender, RoutedEventArgs e)
		{
			// The combo box text is used directly as the record ID, so only an exact match fills
			// the labels.
			this.ShowProduct(this.CategoryCombo.Text);
		}

		public string NormalizeSeparators(string x)
		{
			// Replaces every occurrence of one string-table value with another; a null argument
			// throws.
			return x.Replace(StringTable.Get(1641649807), StringTable.Get(1641666452));
		}

		public SQLiteConnection OpenDatabase()
		{
			// The connection string is databasePath wrapped in two string-table pieces. The caller
			// owns the returned connection and must dispose it.
			SQLiteConnection result = new SQLiteConnection(StringTable.Get(1641666445) + databasePath + StringTable.Get(1641666480));
			try
			{
				// A failed Open is ignored, so the returned connection may still be closed;
				// callers can check its State.
				result.Open();
			}
			catch (Exception)
			{
			}
			return result;
		}

		public void ExportProducts()
		{
			string arg = databasePath;
			// The connection string comes from a format string with databasePath inserted as its
			// only argument.
			using (SQLiteConnection sqliteConnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), arg)))
			{
				// ParseViaFramework makes System.Data.SQLite parse the connection string with the
				// framework's standard connection-string rules.
				sqliteConnection.ParseViaFramework = true;
				try
				{
					sqliteConnection.Open();
					Stopwatch stopwatch = new Stopwatch();
					using (SQLiteCommand sqliteCommand = new SQLiteCommand(sqliteConnection))
					{
						// All inserts share one transaction. If any insert throws, Commit is never
						// reached and disposing the transaction rolls back every row of this run.
						using (SQLiteTransaction sqliteTransaction = sqliteConnection.BeginTransaction())
						{
							foreach (Article blfromlist in products)
							{
								// The command text is rebuilt from two string-table pieces on each
								// pass. One command object is reused for every article.
								string text = StringTable.Get(1641617443);
								text += StringTable.Get(1641619144);
								sqliteCommand.CommandText = text;
								// Clearing the parameters stops the previous article's values from
								// carrying over into the next insert.
								sqliteCommand.Parameters.Clear();
								// The article id from GetXBM is bound under two parameter names.
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641615913), blfromlist.GetXBM());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641615961), blfromlist.GetXBM());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641619266), blfromlist.Produktgruppe);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641619319), blfromlist.Bezeichnung);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618586), blfromlist.Beschreibung);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618574), blfromlist.Menge);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618619), blfromlist.Hersteller);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618605), blfromlist.HerstellerKurz);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618643), blfromlist.Lieferant);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618628), blfromlist.Bestellnummer);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618665), blfromlist.EAN);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618660), blfromlist.GetFeature());
								// Booleans are stored as one of two string-table values; Schein
								// below uses the same pair.
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618454), blfromlist.Bauseits ? StringTable.Get(1641618482) : StringTable.Get(1641618438));
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618477), blfromlist.LvKurz);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618523), blfromlist.LvLang);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618505), blfromlist.ZF1);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618500), blfromlist.ZF2);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641617170), blfromlist.Bemerkung);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641617155), blfromlist.Sonstiges);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618559), blfromlist.Schein ? StringTable.Get(1641618482) : StringTable.Get(1641618438));
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618541), blfromlist.Einheit);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618844), blfromlist.EP);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618838), blfromlist.Bereich);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618821), blfromlist.Positionsart);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618857), blfromlist.GetIM1());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618911), blfromlist.Datei1Pfad);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618881), blfromlist.GetIM2());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618935), blfromlist.Datei2Pfad);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618713), blfromlist.GetIM3());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618703), blfromlist.Datei3Pfad);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618737), blfromlist.GetIM4());
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618727), blfromlist.Datei4Pfad);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641617365), blfromlist.Funktion);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618761), blfromlist.Spannung);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618809), blfromlist.Strom);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618806), blfromlist.Leistung);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641618790), blfromlist.FX1);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620113), blfromlist.FX2);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620108), blfromlist.FX3);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620103), blfromlist.FX4);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620146), blfromlist.FX5);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620141), blfromlist.FX6);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620184), blfromlist.FX7);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620179), blfromlist.FX8);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620174), blfromlist.FX9);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620217), blfromlist.FX10);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620213), blfromlist.FX11);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641620193), blfromlist.FX12);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641619997), blfromlist.FX13);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641619977), blfromlist.FX14);
								sqliteCommand.Parameters.AddWithValue(StringTable.Get(1641619973), blfromlist.FX15);
								sqliteCommand.ExecuteNonQuery();
							}
							// Rows become visible in the file only at this commit, after the whole
							// list has been written.
							sqliteTransaction.Commit();
						}
					}
					// The finally block closes the connection again; Close on a closed connection
					// does nothing.
					sqliteConnection.Close();
				}
				catch (Exception ex)
				{
					// Errors are shown with the Xceed toolkit message box, stack trace as text and
					// message as caption, and are not rethrown.
					global::Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				finally
				{
					try
					{
						sqliteConnection.Close();
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Runs the single statement held in the string table inside its own transaction on the
		/// same database file.
		/// </summary>
		public void ClearDatabase()
		{
			string arg = databasePath;
			using (SQLiteConnection sqliteConnection = new SQLiteConnection(string.Format(StringTable.Get(1641614835), arg)))
			{
				sqliteConnection.ParseViaFramework = true;
				try
				{
					sqliteConnection.Open();
					using (SQLiteCommand sqliteCommand = new SQLiteCommand(sqliteConnection))
					{
						using (SQLiteTransaction sqliteTransaction = sqliteConnection.BeginTransaction())
						{
							sqliteCommand.CommandText = StringTable.Get(1641628003);
							sqliteCommand.ExecuteNonQuery();
							// If the statement throws, Commit is skipped, the transaction is
							// rolled back on dispose, and the error is shown as in ExportProducts.
							sqliteTransaction.Commit();
						}
					}
					sqliteConnection.Close();
				}
				catch (Exception ex)
				{
					global::Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				finally
				{
					try
					{
						sqliteConnection.Close();
					}
					catch
					{
					}
				}
			}
		}
	}
}
