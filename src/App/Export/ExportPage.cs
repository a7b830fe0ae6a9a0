/*
 * Builds an export preview for the tree item selected in the app session. It fills a cable list,
 * two data point count matrices and three merged article lists. All the work happens in one
 * mouse-down handler. The handler clears the grids, picks one of two loading paths from the
 * selected item's FunktionItem, and loads rows through exportStore from files under the session
 * data folder. It copies Anlage, description and Gewerk values from the tree onto those rows, then
 * binds the results. TemplateToken builds cable-side labels, ListCompactor post-processes lists
 * before display, and PlantGroup carries one matrix row's name and description.
 */
using DiagramDesigner;
using DiagramDesigner.Klassen;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace App.Export
{
	public sealed partial class ExportPage : System.Windows.Controls.Page
	{
		/// <summary>
		/// Used only while building cable rows, for the Anlage, description and
		/// Betriebsmittel_Vorzeichen values. It is created once per page and shared by every button
		/// press.
		/// </summary>
		private TemplateToken templateToken = new TemplateToken();

		/// <summary>
		/// Performs every load in the handler (equipment, cables, articles, article details, data
		/// points), each from a file path built from the data folder and an item Guid.
		/// </summary>
		private ExcelExportStore exportStore = new ExcelExportStore();

		/// <summary>
		/// Post-processes the cable, equipment and merged article lists. Its results replace the
		/// lists passed in, so later steps work only on what Compact returns.
		/// </summary>
		private ListCompactor listCompactor = new ListCompactor();

		public ExportPage()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Runs on PreviewMouseDown, so it fires when the mouse is pressed rather than on a
		/// completed click. Every press rebuilds all six grids from scratch, and no state from an
		/// earlier press is reused except the three helper fields.
		/// </summary>
		private void ExportButton_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// The page* lists hold one load at a time. articles, articleDetails and allArticles
			// accumulate input for the three separate merges further down, and dataPoints
			// accumulates input for both matrices.
			List<ExcelExport_Betriebsmittel> allEquipment = new List<ExcelExport_Betriebsmittel>();
			List<ExcelExport_Kabel> allCables = new List<ExcelExport_Kabel>();
			List<ExcelExport_Datenpunkt> pageDataPoints = new List<ExcelExport_Datenpunkt>();
			List<ExcelExport_Artikel> pageArticles = new List<ExcelExport_Artikel>();
			List<ExcelExport_Artikel> pageArticleDetails = new List<ExcelExport_Artikel>();
			List<ExcelExport_Kabel> cableRows = new List<ExcelExport_Kabel>();
			List<ExcelExport_Artikel> articles = new List<ExcelExport_Artikel>();
			List<ExcelExport_Artikel> articleDetails = new List<ExcelExport_Artikel>();
			List<ExcelExport_Artikel> allArticles = new List<ExcelExport_Artikel>();
			List<ExcelExport_Datenpunkt> dataPoints = new List<ExcelExport_Datenpunkt>();
			try
			{
				// ItemsSource must be null before Items can be cleared or added to directly,
				// because WPF throws InvalidOperationException when Items is changed while an
				// ItemsSource is set. The two matrix grids depend on this, since their rows are
				// later added with Items.Add.
				this.PointMatrixGrid.ItemsSource = null;
				this.PointMatrixSecondGrid.ItemsSource = null;
				this.ArticleGridOne.ItemsSource = null;
				this.ArticleGridAll.ItemsSource = null;
				this.ArticleGridUnique.ItemsSource = null;
				this.CableGrid.ItemsSource = null;
				// The matrix grids get their columns built in code on every press. Without
				// clearing, each press would append another full set of columns and rows.
				this.PointMatrixGrid.Columns.Clear();
				this.PointMatrixGrid.Items.Clear();
				this.PointMatrixGrid.Items.Refresh();
				this.PointMatrixSecondGrid.Columns.Clear();
				this.PointMatrixSecondGrid.Items.Clear();
				this.PointMatrixSecondGrid.Items.Refresh();
				DocumentTreeItem selectedItem = null;
				selectedItem = AppSession.Current().GetSelectedItem();
				// With nothing selected the handler stops here, before the wait cursor is set, so
				// there is no cursor to restore.
				if (selectedItem == null)
				{
					this.PointMatrixGrid.ItemsSource = null;
					this.PointMatrixSecondGrid.ItemsSource = null;
					this.ArticleGridOne.ItemsSource = null;
					this.ArticleGridAll.ItemsSource = null;
					this.ArticleGridUnique.ItemsSource = null;
					this.StatusLabel.Content = string.Empty;
					return;
				}
				// Only two kinds of tree item, identified by FunktionItem against two resource
				// strings, produce an export. Any other kind leaves every grid empty and the
				// status label blank.
				if (selectedItem.FunktionItem != global::Resources.GetString(1641629649) && selectedItem.FunktionItem != global::Resources.GetString(1641645836))
				{
					this.PointMatrixGrid.ItemsSource = null;
					this.PointMatrixSecondGrid.ItemsSource = null;
					this.ArticleGridOne.ItemsSource = null;
					this.ArticleGridAll.ItemsSource = null;
					this.ArticleGridUnique.ItemsSource = null;
					this.StatusLabel.Content = string.Empty;
					return;
				}
				// The wait cursor stays set until the reset after the outer try/catch, which runs
				// whether the export succeeds or the catch fires.
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				// First kind: everything is loaded from a single file named by the selected item's
				// Guid, and its children are walked as plants containing pages.
				if (selectedItem.FunktionItem == global::Resources.GetString(1641629649))
				{
					this.StatusLabel.Content = selectedItem.NameItem;
					// The path is the data folder, a resource string, the item's Guid and a second
					// resource string joined in that order. Every load in this branch uses the
					// same path.
					allEquipment = this.exportStore.LoadBetriebsmittel(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
					List<ExcelExport_Betriebsmittel> equipmentList = new List<ExcelExport_Betriebsmittel>();
					// Only children whose FunktionItem equals this resource string are treated as
					// plants. Other children contribute no equipment or data point values.
					foreach (DocumentTreeItem plantItem in selectedItem.Items)
					{
						if (plantItem.FunktionItem == global::Resources.GetString(1641613312))
						{
							List<ExcelExport_Betriebsmittel> plantEquipment = new List<ExcelExport_Betriebsmittel>();
							foreach (DocumentTreeItem pageItem in plantItem.Items)
							{
								// Equipment is kept when its GuidItem equals a page's Guid text.
								// Equipment matching no page under any plant never reaches
								// equipmentList.
								plantEquipment.AddRange(allEquipment.FindAll((ExcelExport_Betriebsmittel item) => item.GuidItem == pageItem.GuidItem.ToString()));
							}
							foreach (ExcelExport_Betriebsmittel current in plantEquipment)
							{
								// These are the same objects held in allEquipment, because FindAll
								// returns a new list holding the same references. The plant values
								// are therefore written onto the loaded objects themselves.
								current.Anlage = plantItem.BmkItem;
								current.AnlageBeschreibung = plantItem.BeschreibungItem;
								current.Gewerk = plantItem.AnlageGewerk;
							}
							equipmentList.AddRange(plantEquipment);
						}
					}
					List<ExcelExport_Kabel> cables = new List<ExcelExport_Kabel>();
					allCables = this.exportStore.LoadKabel(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
					foreach (ExcelExport_Betriebsmittel equipment in equipmentList)
					{
						List<ExcelExport_Kabel> equipmentCables = new List<ExcelExport_Kabel>();
						// A cable belongs to a piece of equipment when its
						// Betriebsmittel_Vorzeichen equals that equipment's Anlage and L_Anlage
						// concatenated. For example, Anlage "A1" and L_Anlage "X" select cables
						// whose field is "A1X".
						equipmentCables.AddRange(allCables.FindAll((ExcelExport_Kabel item) => item.Betriebsmittel_Vorzeichen == (equipment.Anlage + equipment.L_Anlage)));
						foreach (ExcelExport_Kabel current2 in equipmentCables)
						{
							current2.Anlage = this.templateToken.SelectValue(equipment.Anlage, equipment.L_Anlage);
							current2.AnlageBeschreibung = this.templateToken.SelectAlternate(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
							current2.Gewerk = equipment.Gewerk;
							// Only this first pass appends Zähler to Vorzeichen. For example, "W"
							// followed by "3" becomes "W3".
							current2.Vorzeichen = current2.Vorzeichen + current2.Zähler;
							// Typ gets a separator from resources and then Querschnitt appended.
							// The same separator joins the matrix column keys further down.
							current2.Typ = current2.Typ + global::Resources.GetString(1641629598) + current2.Querschnitt;
							// This overwrites the field the lookup above matched on. The objects
							// are shared with allCables, so any later lookup over allCables
							// compares against the rendered value instead of the loaded one.
							current2.Betriebsmittel_Vorzeichen = this.templateToken.RenderTokens(selectedItem.VorBmkItem, selectedItem.BmkItem, current2.Anlage, current2.Gewerk, equipment.Vorzeichen, equipment.Zähler, equipment.Funktionstext, equipment.TechnischeAngabe, equipment.Graviertext, equipment.Montageort);
							current2.Betriebsmittel_Funktionstext = equipment.Funktionstext;
							current2.Betriebsmittel_Graviertext = equipment.Graviertext;
							current2.Betriebsmittel_Montageort = equipment.Montageort;
							current2.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
						}
						cables.AddRange(equipmentCables);
					}
					// The compacted first-pass cables become the head of the final cable list.
					cables = this.listCompactor.Compact(cables);
					// The second pass below iterates the compacted equipment list, not the
					// uncompacted one.
					equipmentList = this.listCompactor.CompactEquipment(equipmentList);
					List<ExcelExport_Kabel> compactedCables = new List<ExcelExport_Kabel>();
					// Second pass: cables are collected again from allCables for each compacted
					// equipment entry. The same fields as before are set, plus
					// Betriebsmittel_Zähler. Each entry's group is compacted on its own before
					// being appended.
					foreach (ExcelExport_Betriebsmittel equipment in equipmentList)
					{
						List<ExcelExport_Kabel> equipmentCables = new List<ExcelExport_Kabel>();
						equipmentCables.AddRange(allCables.FindAll((ExcelExport_Kabel item) => item.Betriebsmittel_Vorzeichen == (equipment.Anlage + equipment.L_Anlage)));
						foreach (ExcelExport_Kabel current3 in equipmentCables)
						{
							current3.Anlage = this.templateToken.SelectValue(equipment.Anlage, equipment.L_Anlage);
							current3.AnlageBeschreibung = this.templateToken.SelectAlternate(equipment.Anlage, equipment.L_Anlage, equipment.AnlageBeschreibung, equipment.L_Anlagenbeschreibung);
							current3.Gewerk = equipment.Gewerk;
							current3.Typ = current3.Typ + global::Resources.GetString(1641629598) + current3.Querschnitt;
							current3.Betriebsmittel_Vorzeichen = this.templateToken.RenderTokens(selectedItem.VorBmkItem, selectedItem.BmkItem, current3.Anlage, current3.Gewerk, equipment.Vorzeichen, equipment.Zähler, equipment.Funktionstext, equipment.TechnischeAngabe, equipment.Graviertext, equipment.Montageort);
							current3.Betriebsmittel_Zähler = equipment.Zähler;
							current3.Betriebsmittel_Funktionstext = equipment.Funktionstext;
							current3.Betriebsmittel_Graviertext = equipment.Graviertext;
							current3.Betriebsmittel_Montageort = equipment.Montageort;
							current3.Betriebsmittel_TechnischeAngabe = equipment.TechnischeAngabe;
						}
						equipmentCables = this.listCompactor.Compact(equipmentCables);
						compactedCables.AddRange(equipmentCables);
					}
					// Final order is the first-pass cables followed by every second-pass group, in
					// equipment order.
					cables.AddRange(compactedCables);
					// text holds the previous row's Anlage. flag is true only before the first
					// row, so the list never starts with a blank separator.
					string text = string.Empty;
					bool flag = true;
					for (int i = 0; i < cables.Count<ExcelExport_Kabel>(); i++)
					{
						// A blank row is inserted whenever Anlage changes from the previous cable.
						// For example, Anlage values A, A, B give rows A, A, blank, B.
						if (cables[i].Anlage != text && !flag)
						{
							cableRows.Add(new ExcelExport_Kabel
							{
								SeitenID = string.Empty,
								KabelID = string.Empty,
								Vorzeichen = string.Empty,
								Zähler = string.Empty,
								Gruppe = string.Empty,
								Funktion = string.Empty,
								StartPunkt = string.Empty,
								Typ = string.Empty,
								Querschnitt = string.Empty,
								Spannung = string.Empty,
								Strom = string.Empty,
								Leistung = string.Empty,
								Länge = string.Empty,
								Bemerkung = string.Empty,
								Sonstiges = string.Empty,
								Verbraucher = false,
								Anlage = string.Empty,
								AnlageBeschreibung = string.Empty,
								Gewerk = string.Empty,
								Betriebsmittel_Vorzeichen = string.Empty,
								Betriebsmittel_Zähler = string.Empty,
								Betriebsmittel_Funktionstext = string.Empty,
								Betriebsmittel_Graviertext = string.Empty,
								Betriebsmittel_Montageort = string.Empty,
								Betriebsmittel_TechnischeAngabe = string.Empty
							});
						}
						// Each displayed row copies only a subset of the cable's fields. SeitenID,
						// KabelID, Zähler, Gruppe, Querschnitt, Gewerk and several Betriebsmittel
						// fields are deliberately left empty.
						cableRows.Add(new ExcelExport_Kabel
						{
							SeitenID = string.Empty,
							KabelID = string.Empty,
							Vorzeichen = cables[i].Vorzeichen,
							Zähler = string.Empty,
							Gruppe = string.Empty,
							Funktion = cables[i].Funktion,
							StartPunkt = cables[i].StartPunkt,
							Typ = cables[i].Typ,
							Querschnitt = string.Empty,
							Spannung = cables[i].Spannung,
							Strom = cables[i].Strom,
							Leistung = cables[i].Leistung,
							Länge = cables[i].Länge,
							Bemerkung = cables[i].Bemerkung,
							Sonstiges = string.Empty,
							Verbraucher = cables[i].Verbraucher,
							Anlage = cables[i].Anlage,
							AnlageBeschreibung = cables[i].AnlageBeschreibung,
							Gewerk = string.Empty,
							Betriebsmittel_Vorzeichen = cables[i].Betriebsmittel_Vorzeichen,
							Betriebsmittel_Zähler = string.Empty,
							Betriebsmittel_Funktionstext = cables[i].Betriebsmittel_Funktionstext,
							Betriebsmittel_Graviertext = string.Empty,
							Betriebsmittel_Montageort = cables[i].Betriebsmittel_Montageort,
							Betriebsmittel_TechnischeAngabe = string.Empty
						});
						// The comparison is against the raw Anlage value. Consecutive cables with
						// equal Anlage therefore stay in one block, while a value that reappears
						// later starts a new block.
						text = cables[i].Anlage;
						flag = false;
					}
					// CanUserAddRows false hides the editable new-item row. AutoGenerateColumns
					// false means only columns declared on the grid are shown, not one per
					// property.
					this.CableGrid.ItemsSource = null;
					this.CableGrid.CanUserAddRows = false;
					this.CableGrid.AutoGenerateColumns = false;
					this.CableGrid.ItemsSource = cableRows;
					// In this branch, articles and article details are read once from the selected
					// item's file. allArticles receives both, articles first.
					pageArticleDetails = this.exportStore.LoadArtikelDetails(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
					pageArticles = this.exportStore.LoadArtikel(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
					articles.AddRange(pageArticles);
					articleDetails.AddRange(pageArticleDetails);
					allArticles.AddRange(pageArticles);
					allArticles.AddRange(pageArticleDetails);
					// Data points come from the same single file and are matched to pages below.
					pageDataPoints = this.exportStore.LoadDatenpunkt(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
					foreach (DocumentTreeItem plantItem in selectedItem.Items)
					{
						if (plantItem.FunktionItem == global::Resources.GetString(1641613312))
						{
							foreach (DocumentTreeItem pageItem in plantItem.Items)
							{
								foreach (ExcelExport_Datenpunkt current4 in pageDataPoints)
								{
									// A point takes a plant's values when its SeitenID equals the
									// Guid text of a page under that plant. Points matching no
									// page keep whatever values were loaded. The loop scans every
									// point for every page.
									if (pageItem.GuidItem.ToString() == current4.SeitenID)
									{
										// Data points take the plant's NameItem, whereas equipment
										// above took BmkItem.
										current4.Anlage = plantItem.NameItem;
										current4.AnlageBeschreibung = plantItem.BeschreibungItem;
										current4.Gewerk = plantItem.AnlageGewerk;
									}
								}
							}
						}
					}
					dataPoints.AddRange(pageDataPoints);
				}
				// Second kind: each direct child is loaded from its own file named by the child's
				// Guid, with no FunktionItem filter on the children. No cables are loaded here, so
				// CableGrid stays empty after being cleared above.
				if (selectedItem.FunktionItem == global::Resources.GetString(1641645836))
				{
					this.StatusLabel.Content = selectedItem.NameItem;
					foreach (DocumentTreeItem plantItem in selectedItem.Items)
					{
						pageArticleDetails = this.exportStore.LoadArtikelDetails(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + plantItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
						pageArticles = this.exportStore.LoadArtikel(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + plantItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
						articles.AddRange(pageArticles);
						articleDetails.AddRange(pageArticleDetails);
						allArticles.AddRange(pageArticles);
						allArticles.AddRange(pageArticleDetails);
						pageDataPoints = this.exportStore.LoadDatenpunkt(AppSession.Current().GetDataFolder() + global::Resources.GetString(1641615171) + plantItem.GuidItem.ToString() + global::Resources.GetString(1641615227));
						// Every point from a child's file is attributed to that child, with no
						// page matching.
						foreach (ExcelExport_Datenpunkt current5 in pageDataPoints)
						{
							current5.Anlage = plantItem.NameItem;
							current5.AnlageBeschreibung = plantItem.BeschreibungItem;
							current5.Gewerk = plantItem.AnlageGewerk;
						}
						dataPoints.AddRange(pageDataPoints);
					}
				}
				// Points whose Kommunikation contains "KNX" or "RACK" (case-sensitive) are dropped
				// from both matrices. A point with null Kommunikation throws here, and the outer
				// catch takes over.
				dataPoints.RemoveAll((ExcelExport_Datenpunkt item) => item.Kommunikation.Contains("KNX") || item.Kommunikation.Contains("RACK"));
				try
				{
					// Plant groups are the distinct Anlage values in first-seen order. Each
					// group's description comes from the first point with that Anlage.
					List<string> plantNames = new List<string>();
					List<PlantGroup> plantGroups = new List<PlantGroup>();
					foreach (ExcelExport_Datenpunkt current6 in dataPoints)
					{
						if (!plantNames.Contains(current6.Anlage))
						{
							plantNames.Add(current6.Anlage);
							plantGroups.Add(new PlantGroup
							{
								Name = current6.Anlage,
								Beschreibung = current6.AnlageBeschreibung
							});
						}
					}
					// Nineteen communication types, in this order, define the column order of both
					// matrices.
					List<string> communicationTypes = new List<string>();
					communicationTypes.Add(global::Resources.GetString(1641611747));
					communicationTypes.Add(global::Resources.GetString(1641611548));
					communicationTypes.Add(global::Resources.GetString(1641611532));
					communicationTypes.Add(global::Resources.GetString(1641611583));
					communicationTypes.Add(global::Resources.GetString(1641611567));
					communicationTypes.Add(global::Resources.GetString(1641611600));
					communicationTypes.Add(global::Resources.GetString(1641611597));
					communicationTypes.Add(global::Resources.GetString(1641611641));
					communicationTypes.Add(global::Resources.GetString(1641611635));
					communicationTypes.Add(global::Resources.GetString(1641611629));
					communicationTypes.Add(global::Resources.GetString(1641612952));
					communicationTypes.Add(global::Resources.GetString(1641612946));
					communicationTypes.Add(global::Resources.GetString(1641612941));
					communicationTypes.Add(global::Resources.GetString(1641612987));
					communicationTypes.Add(global::Resources.GetString(1641645882));
					communicationTypes.Add(global::Resources.GetString(1641612967));
					communicationTypes.Add(global::Resources.GetString(1641613014));
					communicationTypes.Add(global::Resources.GetString(1641612997));
					communicationTypes.Add(global::Resources.GetString(1641613044));
					// Seven signal types. Each communication type is combined with each of them.
					List<string> signalTypes = new List<string>();
					signalTypes.Add(global::Resources.GetString(1641613072));
					signalTypes.Add(global::Resources.GetString(1641613065));
					signalTypes.Add(global::Resources.GetString(1641613287));
					signalTypes.Add(global::Resources.GetString(1641613058));
					signalTypes.Add(global::Resources.GetString(1641613115));
					signalTypes.Add(global::Resources.GetString(1641613101));
					signalTypes.Add(global::Resources.GetString(1641613044));
					// Keys are built communication-major: all seven signal types for the first
					// communication type, then for the next, giving 19 × 7 = 133 keys.
					List<string> columnKeys = new List<string>();
					foreach (string communicationType in communicationTypes)
					{
						foreach (string signalType in signalTypes)
						{
							columnKeys.Add(communicationType + global::Resources.GetString(1641629598) + signalType);
						}
					}
					// One running total per key, summed across all plants for the closing row.
					List<double> totals = new List<double>();
					for (int j = 0; j < columnKeys.Count; j++)
					{
						totals.Add(0.0);
					}
					this.PointMatrixGrid.ItemsSource = null;
					// Two fixed columns come first, with minimum widths 120 and 200. The bound
					// property names are the same resource strings later used as dictionary keys
					// on each row.
					DataGridTextColumn dataGridTextColumn = new DataGridTextColumn();
					dataGridTextColumn.Header = global::Resources.GetString(1641613312);
					dataGridTextColumn.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641613312));
					dataGridTextColumn.MinWidth = 120.0;
					this.PointMatrixGrid.Columns.Add(dataGridTextColumn);
					DataGridTextColumn dataGridTextColumn2 = new DataGridTextColumn();
					dataGridTextColumn2.Header = global::Resources.GetString(1641615134);
					dataGridTextColumn2.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641615134));
					dataGridTextColumn2.MinWidth = 200.0;
					this.PointMatrixGrid.Columns.Add(dataGridTextColumn2);
					foreach (string current7 in columnKeys)
					{
						DataGridTextColumn dataGridTextColumn3 = new DataGridTextColumn();
						dataGridTextColumn3.Header = current7;
						// Each count column's header is the key itself, and its binding path is a
						// resource prefix plus the key. The row dictionaries must use exactly the
						// same text, or the cell shows nothing.
						dataGridTextColumn3.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641645865) + current7);
						dataGridTextColumn3.MinWidth = 60.0;
						this.PointMatrixGrid.Columns.Add(dataGridTextColumn3);
					}
					foreach (PlantGroup plantGroup in plantGroups)
					{
						List<double> counts = new List<double>();
						for (int k = 0; k < columnKeys.Count; k++)
						{
							counts.Add(0.0);
						}
						// Each plant row is computed only from points whose Anlage equals the
						// group name.
						foreach (ExcelExport_Datenpunkt current8 in dataPoints.FindAll((ExcelExport_Datenpunkt item) => item.Anlage == plantGroup.Name))
						{
							// A point is counted in the first column whose key contains its
							// Kommunikation and its signal type (Art), joined as the keys are.
							// Text found in no key is counted nowhere, not even in the totals.
							int num = columnKeys.FindIndex((string item) => item.Contains(current8.Kommunikation + global::Resources.GetString(1641629598) + current8.Art));
							if (num != -1)
							{
								counts[num] = counts[num] + 1.0;
							}
							if (num != -1)
							{
								totals[num] = totals[num] + 1.0;
							}
						}
						// An ExpandoObject row lets WPF bindings resolve the dynamically added
						// members by name. The IDictionary view is used to add members whose names
						// are only known at run time.
						dynamic row = new ExpandoObject();
						IDictionary<string, object> rowValues = row;
						rowValues[global::Resources.GetString(1641613312)] = plantGroup.Name;
						rowValues[global::Resources.GetString(1641615134)] = plantGroup.Beschreibung;
						int num2 = 0;
						foreach (string current9 in columnKeys)
						{
							string value;
							// Zero counts are shown as empty cells. Non-zero counts are shown as
							// number text produced by ToString in the current culture.
							if (counts[num2] != 0.0)
							{
								value = counts[num2].ToString();
							}
							else
							{
								value = string.Empty;
							}
							rowValues[global::Resources.GetString(1641645865) + current9] = value;
							num2++;
						}
						this.PointMatrixGrid.Items.Add(row);
					}
					// The totals row is labelled from a resource and has an empty description. Its
					// values are stored as doubles rather than strings, so a column with no points
					// shows 0 here, while plant rows show empty.
					dynamic totalRow = new ExpandoObject();
					IDictionary<string, object> totalValues = totalRow;
					totalValues[global::Resources.GetString(1641613312)] = global::Resources.GetString(1641645916);
					totalValues[global::Resources.GetString(1641615134)] = string.Empty;
					int num4 = 0;
					foreach (string current10 in columnKeys)
					{
						totalValues[global::Resources.GetString(1641645865) + current10] = totals[num4];
						num4++;
					}
					this.PointMatrixGrid.Items.Add(totalRow);
				}
				catch (System.Exception ex)
				{
					// A failure while building this matrix shows the stack trace as the message
					// text and the exception message as the caption. Execution then continues with
					// the second matrix and the articles.
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
				}
				// Second matrix: same plant grouping and the same fixed columns, but with one
				// count column per communication type, ignoring signal type.
				try
				{
					List<string> plantNames = new List<string>();
					List<PlantGroup> plantGroups = new List<PlantGroup>();
					foreach (ExcelExport_Datenpunkt current6 in dataPoints)
					{
						if (!plantNames.Contains(current6.Anlage))
						{
							plantNames.Add(current6.Anlage);
							plantGroups.Add(new PlantGroup
							{
								Name = current6.Anlage,
								Beschreibung = current6.AnlageBeschreibung
							});
						}
					}
					List<string> communicationTypes = new List<string>();
					communicationTypes.Add(global::Resources.GetString(1641611747));
					communicationTypes.Add(global::Resources.GetString(1641611548));
					communicationTypes.Add(global::Resources.GetString(1641611532));
					communicationTypes.Add(global::Resources.GetString(1641611583));
					communicationTypes.Add(global::Resources.GetString(1641611567));
					communicationTypes.Add(global::Resources.GetString(1641611600));
					communicationTypes.Add(global::Resources.GetString(1641611597));
					communicationTypes.Add(global::Resources.GetString(1641611641));
					communicationTypes.Add(global::Resources.GetString(1641611635));
					communicationTypes.Add(global::Resources.GetString(1641611629));
					communicationTypes.Add(global::Resources.GetString(1641612952));
					communicationTypes.Add(global::Resources.GetString(1641612946));
					communicationTypes.Add(global::Resources.GetString(1641612941));
					communicationTypes.Add(global::Resources.GetString(1641612987));
					communicationTypes.Add(global::Resources.GetString(1641645882));
					communicationTypes.Add(global::Resources.GetString(1641612967));
					communicationTypes.Add(global::Resources.GetString(1641613014));
					communicationTypes.Add(global::Resources.GetString(1641612997));
					communicationTypes.Add(global::Resources.GetString(1641613044));
					// Totals are sized to the 19 communication types, not to the combined keys.
					List<double> totals = new List<double>();
					for (int l = 0; l < communicationTypes.Count; l++)
					{
						totals.Add(0.0);
					}
					this.PointMatrixSecondGrid.ItemsSource = null;
					DataGridTextColumn dataGridTextColumn4 = new DataGridTextColumn();
					dataGridTextColumn4.Header = global::Resources.GetString(1641613312);
					dataGridTextColumn4.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641613312));
					dataGridTextColumn4.MinWidth = 120.0;
					this.PointMatrixSecondGrid.Columns.Add(dataGridTextColumn4);
					DataGridTextColumn dataGridTextColumn5 = new DataGridTextColumn();
					dataGridTextColumn5.Header = global::Resources.GetString(1641615134);
					dataGridTextColumn5.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641615134));
					dataGridTextColumn5.MinWidth = 200.0;
					this.PointMatrixSecondGrid.Columns.Add(dataGridTextColumn5);
					foreach (string current11 in communicationTypes)
					{
						DataGridTextColumn dataGridTextColumn6 = new DataGridTextColumn();
						dataGridTextColumn6.Header = current11;
						dataGridTextColumn6.Binding = new System.Windows.Data.Binding(global::Resources.GetString(1641645865) + current11);
						dataGridTextColumn6.MinWidth = 60.0;
						this.PointMatrixSecondGrid.Columns.Add(dataGridTextColumn6);
					}
					foreach (PlantGroup plantGroup in plantGroups)
					{
						List<double> counts = new List<double>();
						for (int m = 0; m < communicationTypes.Count; m++)
						{
							counts.Add(0.0);
						}
						// As in the first matrix, only points of the current plant are counted.
						foreach (ExcelExport_Datenpunkt current12 in dataPoints.FindAll((ExcelExport_Datenpunkt item) => item.Anlage == plantGroup.Name))
						{
							// The match direction is reversed from the first matrix: a point goes
							// to the first communication type whose text contains the point's
							// Kommunikation. A Kommunikation that is a substring of an earlier
							// type's text is counted under that earlier type.
							int num5 = communicationTypes.FindIndex((string item) => item.Contains(current12.Kommunikation));
							if (num5 != -1)
							{
								counts[num5] = counts[num5] + 1.0;
							}
							if (num5 != -1)
							{
								totals[num5] = totals[num5] + 1.0;
							}
						}
						// Rows are built as in the first matrix, keyed by the resource prefix plus
						// the communication type.
						dynamic row = new ExpandoObject();
						IDictionary<string, object> rowValues = row;
						rowValues[global::Resources.GetString(1641613312)] = plantGroup.Name;
						rowValues[global::Resources.GetString(1641615134)] = plantGroup.Beschreibung;
						int num6 = 0;
						foreach (string current13 in communicationTypes)
						{
							string value;
							if (counts[num6] != 0.0)
							{
								value = counts[num6].ToString();
							}
							else
							{
								value = string.Empty;
							}
							rowValues[global::Resources.GetString(1641645865) + current13] = value;
							num6++;
						}
						this.PointMatrixSecondGrid.Items.Add(row);
					}
					// As in the first matrix, totals are stored as doubles, so zeros appear in
					// this row.
					dynamic totalRow = new ExpandoObject();
					IDictionary<string, object> totalValues = totalRow;
					totalValues[global::Resources.GetString(1641613312)] = global::Resources.GetString(1641645916);
					totalValues[global::Resources.GetString(1641615134)] = string.Empty;
					int num7 = 0;
					foreach (string current14 in communicationTypes)
					{
						totalValues[global::Resources.GetString(1641645865) + current14] = totals[num7];
						num7++;
					}
					this.PointMatrixSecondGrid.Items.Add(totalRow);
				}
				catch (System.Exception ex)
				{
					// This handler is separate, so a failure here still lets the article lists be
					// built.
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
				}
				// Three merges with identical logic follow: all articles plus details, details
				// only, and articles only. Entries count as the same article when Bezeichnung,
				// Beschreibung and Hersteller are all equal.
				List<ExcelExport_Artikel> mergedAllArticles = new List<ExcelExport_Artikel>();
				foreach (ExcelExport_Artikel article in allArticles)
				{
					if (mergedAllArticles.Exists((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller))
					{
						// The first matching entry is looked up again for the write below. The
						// lookup always finds an entry because Exists succeeded just above.
						string existingQuantity = mergedAllArticles.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge;
						string value = article.Menge;
						double num8;
						// TryParse yields 0 on failure, so an unparseable existing Menge counts as
						// 0. Parsing and the ToString below use the current culture.
						double.TryParse(existingQuantity, out num8);
						double num9;
						// Quantities are summed only when the incoming Menge parses. For example,
						// "2" plus "3" gives "5", "x" plus "3" gives "3", and "2" plus "abc"
						// leaves "2".
						if (double.TryParse(value, out num9))
						{
							mergedAllArticles.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge = (num8 + num9).ToString();
						}
					}
					else
					{
						// A new merged entry copies the article's descriptive fields but clears
						// SeitenID, ArtikelID and all Anlage and Betriebsmittel fields, so merged
						// rows carry no page or plant attribution.
						mergedAllArticles.Add(new ExcelExport_Artikel
						{
							SeitenID = string.Empty,
							ArtikelID = string.Empty,
							Produktgruppe = article.Produktgruppe,
							Bezeichnung = article.Bezeichnung,
							Beschreibung = article.Beschreibung,
							Menge = article.Menge,
							Einheit = article.Einheit,
							EP = article.EP,
							Hersteller = article.Hersteller,
							HerstellerKurz = article.HerstellerKurz,
							Lieferant = article.Lieferant,
							Bestellnummer = article.Bestellnummer,
							EAN = article.EAN,
							Datenblatt = article.Datenblatt,
							Bauseits = article.Bauseits,
							Spannung = article.Spannung,
							Strom = article.Strom,
							Leistung = article.Leistung,
							Bemerkung = article.Bemerkung,
							Sonstiges = article.Sonstiges,
							Bereich = article.Bereich,
							Positionsart = article.Positionsart,
							LvKurz = article.LvKurz,
							LvLang = article.LvLang,
							Datei1Funktion = article.Datei1Funktion,
							Datei1Pfad = article.Datei1Pfad,
							Datei2Funktion = article.Datei2Funktion,
							Datei2Pfad = article.Datei2Pfad,
							Datei3Funktion = article.Datei3Funktion,
							Datei3Pfad = article.Datei3Pfad,
							Datei4Funktion = article.Datei4Funktion,
							Datei4Pfad = article.Datei4Pfad,
							Funktion = article.Funktion,
							Schein = article.Schein,
							ZF1 = article.ZF1,
							ZF2 = article.ZF2,
							FX1 = article.FX1,
							FX2 = article.FX2,
							FX3 = article.FX3,
							FX4 = article.FX4,
							FX5 = article.FX5,
							FX6 = article.FX6,
							FX7 = article.FX7,
							FX8 = article.FX8,
							FX9 = article.FX9,
							FX10 = article.FX10,
							FX11 = article.FX11,
							FX12 = article.FX12,
							FX13 = article.FX13,
							FX14 = article.FX14,
							FX15 = article.FX15,
							Anlage = string.Empty,
							AnlageBeschreibung = string.Empty,
							Gewerk = string.Empty,
							Betriebsmittel_Vorzeichen = string.Empty,
							Betriebsmittel_Zähler = string.Empty,
							Betriebsmittel_Funktionstext = string.Empty,
							Betriebsmittel_Graviertext = string.Empty,
							Betriebsmittel_Montageort = string.Empty,
							Betriebsmittel_TechnischeAngabe = string.Empty
						});
					}
				}
				// Compaction runs only after merging, so it sees summed quantities.
				mergedAllArticles = this.listCompactor.Compact(mergedAllArticles);
				// Same merge applied to the detail rows only.
				List<ExcelExport_Artikel> mergedArticleDetails = new List<ExcelExport_Artikel>();
				foreach (ExcelExport_Artikel article in articleDetails)
				{
					if (mergedArticleDetails.Exists((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller))
					{
						string existingQuantity = mergedArticleDetails.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge;
						string value2 = article.Menge;
						double num8;
						double.TryParse(existingQuantity, out num8);
						double num9;
						if (double.TryParse(value2, out num9))
						{
							mergedArticleDetails.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge = (num8 + num9).ToString();
						}
					}
					else
					{
						mergedArticleDetails.Add(new ExcelExport_Artikel
						{
							SeitenID = string.Empty,
							ArtikelID = string.Empty,
							Produktgruppe = article.Produktgruppe,
							Bezeichnung = article.Bezeichnung,
							Beschreibung = article.Beschreibung,
							Menge = article.Menge,
							Einheit = article.Einheit,
							EP = article.EP,
							Hersteller = article.Hersteller,
							HerstellerKurz = article.HerstellerKurz,
							Lieferant = article.Lieferant,
							Bestellnummer = article.Bestellnummer,
							EAN = article.EAN,
							Datenblatt = article.Datenblatt,
							Bauseits = article.Bauseits,
							Spannung = article.Spannung,
							Strom = article.Strom,
							Leistung = article.Leistung,
							Bemerkung = article.Bemerkung,
							Sonstiges = article.Sonstiges,
							Bereich = article.Bereich,
							Positionsart = article.Positionsart,
							LvKurz = article.LvKurz,
							LvLang = article.LvLang,
							Datei1Funktion = article.Datei1Funktion,
							Datei1Pfad = article.Datei1Pfad,
							Datei2Funktion = article.Datei2Funktion,
							Datei2Pfad = article.Datei2Pfad,
							Datei3Funktion = article.Datei3Funktion,
							Datei3Pfad = article.Datei3Pfad,
							Datei4Funktion = article.Datei4Funktion,
							Datei4Pfad = article.Datei4Pfad,
							Funktion = article.Funktion,
							Schein = article.Schein,
							ZF1 = article.ZF1,
							ZF2 = article.ZF2,
							FX1 = article.FX1,
							FX2 = article.FX2,
							FX3 = article.FX3,
							FX4 = article.FX4,
							FX5 = article.FX5,
							FX6 = article.FX6,
							FX7 = article.FX7,
							FX8 = article.FX8,
							FX9 = article.FX9,
							FX10 = article.FX10,
							FX11 = article.FX11,
							FX12 = article.FX12,
							FX13 = article.FX13,
							FX14 = article.FX14,
							FX15 = article.FX15,
							Anlage = string.Empty,
							AnlageBeschreibung = string.Empty,
							Gewerk = string.Empty,
							Betriebsmittel_Vorzeichen = string.Empty,
							Betriebsmittel_Zähler = string.Empty,
							Betriebsmittel_Funktionstext = string.Empty,
							Betriebsmittel_Graviertext = string.Empty,
							Betriebsmittel_Montageort = string.Empty,
							Betriebsmittel_TechnischeAngabe = string.Empty
						});
					}
				}
				mergedArticleDetails = this.listCompactor.Compact(mergedArticleDetails);
				// Same merge applied to the plain article rows only.
				List<ExcelExport_Artikel> mergedArticles = new List<ExcelExport_Artikel>();
				foreach (ExcelExport_Artikel article in articles)
				{
					if (mergedArticles.Exists((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller))
					{
						string existingQuantity = mergedArticles.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge;
						string value3 = article.Menge;
						double num8;
						double.TryParse(existingQuantity, out num8);
						double num9;
						if (double.TryParse(value3, out num9))
						{
							mergedArticles.First((ExcelExport_Artikel item) => item.Bezeichnung == article.Bezeichnung && item.Beschreibung == article.Beschreibung && item.Hersteller == article.Hersteller).Menge = (num8 + num9).ToString();
						}
					}
					else
					{
						mergedArticles.Add(new ExcelExport_Artikel
						{
							SeitenID = string.Empty,
							ArtikelID = string.Empty,
							Produktgruppe = article.Produktgruppe,
							Bezeichnung = article.Bezeichnung,
							Beschreibung = article.Beschreibung,
							Menge = article.Menge,
							Einheit = article.Einheit,
							EP = article.EP,
							Hersteller = article.Hersteller,
							HerstellerKurz = article.HerstellerKurz,
							Lieferant = article.Lieferant,
							Bestellnummer = article.Bestellnummer,
							EAN = article.EAN,
							Datenblatt = article.Datenblatt,
							Bauseits = article.Bauseits,
							Spannung = article.Spannung,
							Strom = article.Strom,
							Leistung = article.Leistung,
							Bemerkung = article.Bemerkung,
							Sonstiges = article.Sonstiges,
							Bereich = article.Bereich,
							Positionsart = article.Positionsart,
							LvKurz = article.LvKurz,
							LvLang = article.LvLang,
							Datei1Funktion = article.Datei1Funktion,
							Datei1Pfad = article.Datei1Pfad,
							Datei2Funktion = article.Datei2Funktion,
							Datei2Pfad = article.Datei2Pfad,
							Datei3Funktion = article.Datei3Funktion,
							Datei3Pfad = article.Datei3Pfad,
							Datei4Funktion = article.Datei4Funktion,
							Datei4Pfad = article.Datei4Pfad,
							Funktion = article.Funktion,
							Schein = article.Schein,
							ZF1 = article.ZF1,
							ZF2 = article.ZF2,
							FX1 = article.FX1,
							FX2 = article.FX2,
							FX3 = article.FX3,
							FX4 = article.FX4,
							FX5 = article.FX5,
							FX6 = article.FX6,
							FX7 = article.FX7,
							FX8 = article.FX8,
							FX9 = article.FX9,
							FX10 = article.FX10,
							FX11 = article.FX11,
							FX12 = article.FX12,
							FX13 = article.FX13,
							FX14 = article.FX14,
							FX15 = article.FX15,
							Anlage = string.Empty,
							AnlageBeschreibung = string.Empty,
							Gewerk = string.Empty,
							Betriebsmittel_Vorzeichen = string.Empty,
							Betriebsmittel_Zähler = string.Empty,
							Betriebsmittel_Funktionstext = string.Empty,
							Betriebsmittel_Graviertext = string.Empty,
							Betriebsmittel_Montageort = string.Empty,
							Betriebsmittel_TechnischeAngabe = string.Empty
						});
					}
				}
				mergedArticles = this.listCompactor.Compact(mergedArticles);
				// Grid mapping: ArticleGridAll shows the merged plain articles, ArticleGridOne the
				// merged details, and ArticleGridUnique the merge of both.
				this.ArticleGridAll.ItemsSource = null;
				this.ArticleGridAll.CanUserAddRows = false;
				this.ArticleGridAll.AutoGenerateColumns = false;
				this.ArticleGridAll.ItemsSource = mergedArticles;
				this.ArticleGridOne.ItemsSource = null;
				this.ArticleGridOne.CanUserAddRows = false;
				this.ArticleGridOne.AutoGenerateColumns = false;
				this.ArticleGridOne.ItemsSource = mergedArticleDetails;
				this.ArticleGridUnique.ItemsSource = null;
				this.ArticleGridUnique.CanUserAddRows = false;
				this.ArticleGridUnique.AutoGenerateColumns = false;
				this.ArticleGridUnique.ItemsSource = mergedAllArticles;
				// Restores the normal cursor on the success path. The reset after the catch covers
				// the failure path as well.
				System.Windows.Input.Mouse.OverrideCursor = null;
			}
			catch (System.Exception)
			{
				// Any failure not caught by the two matrix handlers ends up here, for example
				// during loading, cable building or article merging. Grids keep whatever was
				// already assigned, and the label shows a resource message.
				this.StatusLabel.Content = global::Resources.GetString(1641645896);
			}
			// Runs after both the success and failure paths, so the wait cursor set earlier is
			// always cleared.
			System.Windows.Input.Mouse.OverrideCursor = null;
		}

		/// <summary>
		/// One row key for both count matrices. Name is a distinct Anlage value from the data
		/// points, and Beschreibung is the description of the first point seen with that Anlage.
		/// </summary>
		public sealed class PlantGroup
		{
			private string name;

			private string beschreibung;

			public string Name
			{
				get
				{
					return this.name;
				}
				set
				{
					this.name = value;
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
		}
	}
}
