/*
 * Handles the export window's section buttons, mouse-wheel scrolling, catalog search, filter
 * reset, the article form and the catalog tree's clicks and context menus. Each section handler
 * gives one button a brush converted from a string-table entry, clears the other six, then
 * switches the canvas into a mode. Search walks a four-level tree of root, group, folder and leaf
 * items, showing or collapsing leaves by name. ShowArticle and TakeArticle mirror each other: both
 * find the article in products whose id equals ProjectKey, copy the same field-to-control pairs in
 * opposite directions, and encode linked groups in the Funktion text between the same two markers.
 */
namespace App.Export {
    using global::System;
    using global::System.Linq;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Input;
    using global::System.Windows.Media;

    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {




        /// <summary>
        /// Highlights SectionSixButton, clears the other six buttons and starts the canvas's rotate
        /// mode; the three handlers below follow the same pattern with a different button and mode.
        /// </summary>
        private void OnShowAllClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SectionOneButton.Background = Brushes.Transparent;
            // A new BrushConverter parses the string-table entry on every click, and the result is
            // cast to SolidColorBrush; the same entry is used by every handler here, so all
            // highlights share one colour.
            this.SectionSixButton.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(StringTable.Get(1641654864));
            this.SectionFiveButton.Background = Brushes.Transparent;
            this.SectionThreeButton.Background = Brushes.Transparent;
            this.SectionFourButton.Background = Brushes.Transparent;
            this.SectionTwoButton.Background = Brushes.Transparent;
            this.SectionSevenButton.Background = Brushes.Transparent;
            // The mode switch comes after the highlight, so the buttons already show the new mode
            // while the canvas enters it.
            this.Canvas.BeginRotateMode();
        }

        private void OnShowActiveClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SectionOneButton.Background = Brushes.Transparent;
            this.SectionSixButton.Background = Brushes.Transparent;
            this.SectionFiveButton.Background = Brushes.Transparent;
            this.SectionThreeButton.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(StringTable.Get(1641654864));
            this.SectionFourButton.Background = Brushes.Transparent;
            this.SectionTwoButton.Background = Brushes.Transparent;
            this.SectionSevenButton.Background = Brushes.Transparent;
            this.Canvas.BeginMeasureMode();
        }

        private void OnShowClosedClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SectionOneButton.Background = Brushes.Transparent;
            this.SectionSixButton.Background = Brushes.Transparent;
            this.SectionFiveButton.Background = Brushes.Transparent;
            this.SectionThreeButton.Background = Brushes.Transparent;
            this.SectionFourButton.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(StringTable.Get(1641654864));
            this.SectionTwoButton.Background = Brushes.Transparent;
            this.SectionSevenButton.Background = Brushes.Transparent;
            this.Canvas.BeginAlignMode();
        }

        private void OnShowPendingClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.SectionOneButton.Background = Brushes.Transparent;
            this.SectionSixButton.Background = Brushes.Transparent;
            this.SectionFiveButton.Background = Brushes.Transparent;
            this.SectionThreeButton.Background = Brushes.Transparent;
            this.SectionFourButton.Background = Brushes.Transparent;
            this.SectionTwoButton.Background = Brushes.Transparent;
            this.SectionSevenButton.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(StringTable.Get(1641654864));
            this.Canvas.BeginLabelMode();
        }

        /// <summary>
        /// Highlights SectionOneButton and clears the rest, but unlike the click handlers it does
        /// not change the canvas mode.
        /// </summary>
        private void ResetButtonHighlights()
        {
            this.SectionOneButton.Background = (System.Windows.Media.SolidColorBrush)new System.Windows.Media.BrushConverter().ConvertFrom(StringTable.Get(1641654864));
            this.SectionSixButton.Background = Brushes.Transparent;
            this.SectionFiveButton.Background = Brushes.Transparent;
            this.SectionThreeButton.Background = Brushes.Transparent;
            this.SectionFourButton.Background = Brushes.Transparent;
            this.SectionTwoButton.Background = Brushes.Transparent;
            this.SectionSevenButton.Background = Brushes.Transparent;
        }

        /// <summary>
        /// Passes the key event to the window's inherited OnKeyDown and adds no handling of its
        /// own.
        /// </summary>
        private void OnWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void OnItemTreeMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Delta is an int, so the division truncates; one standard notch of 120 moves 40
            // units, e.g. offset 200 and Delta 120 give 160, Delta -120 gives 240. Subtracting
            // makes a positive delta scroll up. e.Handled is left false, so the event keeps
            // routing.
            this.MainScrollViewer.ScrollToVerticalOffset(this.MainScrollViewer.VerticalOffset - e.Delta / 3);
        }

        private void OnPreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            this.PreviewScrollViewer.ScrollToVerticalOffset(this.PreviewScrollViewer.VerticalOffset - e.Delta / 3);
        }

        private void OnParameterMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            this.ParameterScrollViewer.ScrollToVerticalOffset(this.ParameterScrollViewer.VerticalOffset - e.Delta / 3);
        }

        private void OnEditorMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Moves keyboard focus to the canvas so key input reaches it after a click in the
            // editor area.
            Canvas.Focus();
        }

        private void OnSearchTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                // Length is taken from the untrimmed text, so "ab" returns with the previous
                // filter left in place, while "  a" has length 3 and goes on to the search branch.
                if (this.SearchBox.Text.Trim() == string.Empty || this.SearchBox.Text.Length < 3)
                {
                    // Only an empty or blank box restores the tree; any text of one or two
                    // characters leaves it untouched.
                    if (this.SearchBox.Text.Trim() == string.Empty)
                    {
                        // Every level is cast to DocumentTreeItem; a different item type throws
                        // and the empty catch below stops the walk partway.
                        foreach (var root in this.CatalogTree.Items)
                        {
                            foreach (var group in ((DocumentTreeItem)root).Items)
                            {
                                foreach (DocumentTreeItem folder in ((DocumentTreeItem)group).Items)
                                {
                                    foreach (var item in folder.Items)
                                    {
                                        ((DocumentTreeItem)item).Visibility = Visibility.Visible;
                                    }

                                    // Only folders are collapsed; groups keep whatever expansion
                                    // an earlier search gave them.
                                    folder.IsExpanded = false;
                                }
                            }
                        }
                    }

                    // Returning here also skips the UpdateLayout call at the end.
                    return;
                }
                else
                {
                    var searchText = string.Empty;
                    // The search text is lowercased but not trimmed, so leading or trailing spaces
                    // must appear in the item name, e.g. " ab" does not match "xab".
                    searchText = this.SearchBox.Text.ToLower();
                    foreach (var root in this.CatalogTree.Items)
                    {
                        foreach (DocumentTreeItem group in ((DocumentTreeItem)root).Items)
                        {
                            foreach (DocumentTreeItem folder in group.Items)
                            {
                                foreach (DocumentTreeItem item in folder.Items)
                                {
                                    // Both sides are lowercased, making the match
                                    // case-insensitive: "Cab" matches a search for "ab".
                                    if (item.NameItem.ToLower().Contains(searchText))
                                    {
                                        item.Visibility = Visibility.Visible;
                                        // A match expands its folder and group but not the root;
                                        // non-matching leaves never collapse a folder an earlier
                                        // match opened.
                                        folder.IsExpanded = true;
                                        group.IsExpanded = true;
                                    }
                                    else
                                    {
                                        item.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // Runs after a completed search or after an exception swallowed above, so a partly
            // filtered tree is still laid out.
            this.CatalogTree.UpdateLayout();
        }

        private void OnClearClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // ResetFilters first stores pending form changes, so LoadData runs only after the
            // opened article has been updated.
            this.ResetFilters();
            this.LoadData();
        }

        public void ResetFilters() {
            // The opened article is stored with its form before the form is cleared.
            this.ApplyPendingChanges();
            // StatusCombo's text, textBoxC to textBoxE and the FX text boxes are not among the
            // controls cleared here; StatusCombo only gets its item list reloaded below.
            this.ExactMatchCheck.IsChecked = new bool?(false);
            this.CategoryCombo.Text = string.Empty;
            this.ModeCombo.Text = string.Empty;
            this.SubtypeCombo.Text = string.Empty;
            this.RegionCombo.Text = string.Empty;
            this.NameText.Text = string.Empty;
            this.PlatformCombo.Text = string.Empty;
            this.VersionCombo.Text = string.Empty;
            this.RegionText.Text = string.Empty;
            this.SourceText.Text = string.Empty;
            this.CategoryText.Text = string.Empty;
            this.LanguageCombo.Text = string.Empty;
            this.ModeCombo2.Text = string.Empty;
            this.KindText.Text = string.Empty;
            this.TagText.Text = string.Empty;
            this.KindCombo.Text = string.Empty;
            this.GroupText.Text = string.Empty;
            this.GroupCombo.Text = string.Empty;
            this.dot.Text = string.Empty;
            this.FileCombo1.Text = string.Empty;
            this.ChannelCombo.Text = string.Empty;
            this.FileCombo3.Text = string.Empty;
            this.FileCombo4.Text = string.Empty;
            this.FilePathBox1.Text = string.Empty;
            this.ChannelText.Text = string.Empty;
            this.FilePathBox3.Text = string.Empty;
            this.FilePathBox4.Text = string.Empty;
            // Every list is fetched anew from the DataRepository singleton; GetFiles is called
            // once for each of the four file combos.
            this.CategoryCombo.ItemsSource = DataRepository.GetInstance().GetCategories();
            this.ModeCombo.ItemsSource = DataRepository.GetInstance().GetModes();
            this.SubtypeCombo.ItemsSource = DataRepository.GetInstance().GetSubtypes();
            this.RegionCombo.ItemsSource = DataRepository.GetInstance().GetRegions();
            this.PlatformCombo.ItemsSource = DataRepository.GetInstance().GetPlatforms();
            this.VersionCombo.ItemsSource = DataRepository.GetInstance().GetVersions();
            this.LanguageCombo.ItemsSource = DataRepository.GetInstance().GetLanguages();
            this.ModeCombo2.ItemsSource = DataRepository.GetInstance().GetSecondaryModes();
            this.GroupCombo.ItemsSource = DataRepository.GetInstance().GetGroups();
            this.dot.ItemsSource = DataRepository.GetInstance().GetTags();
            this.KindCombo.ItemsSource = DataRepository.GetInstance().GetKinds();
            this.FileCombo1.ItemsSource = DataRepository.GetInstance().GetFiles();
            this.ChannelCombo.ItemsSource = DataRepository.GetInstance().GetFiles();
            this.FileCombo3.ItemsSource = DataRepository.GetInstance().GetFiles();
            this.FileCombo4.ItemsSource = DataRepository.GetInstance().GetFiles();
            this.StatusCombo.ItemsSource = DataRepository.GetInstance().GetStatuses();
            // The tree is rebuilt last, after the form is empty and every list is reloaded.
            this.RebuildTree();
        }

        /// <summary>
        /// Fills the article form from the opened article (its row in products), the fields that
        /// ProductWindow edits, and ProjectGroups from the links in its Funktion text, read with
        /// the markers of LoadCatalog2 and named as in AddManufacturerNodes.
        /// </summary>
        public void ShowArticle() {
            // List.Find returns the first article whose id equals ProjectKey, or null, in which
            // case the form and ProjectGroups are left as they were.
            Article article = this.products.Find((Article x) => x.GetId() == this.ProjectKey);
            if (article == null) {
                return;
            }

            // The field-to-control pairs do not follow the control names, e.g. Bezeichnung goes to
            // CategoryText and Hersteller to ModeCombo; TakeArticle uses the same pairs in
            // reverse, and any change must be made in both or values move between fields on save.
            this.ExactMatchCheck.IsChecked = article.Bauseits;
            this.CategoryCombo.Text = article.Produktgruppe;
            this.CategoryText.Text = article.Bezeichnung;
            this.textBoxC.Text = article.Beschreibung;
            this.StatusCombo.Text = article.Spannung;
            this.textBoxD.Text = article.Strom;
            this.textBoxE.Text = article.Leistung;
            this.NameText.Text = article.Menge;
            this.GroupCombo.Text = article.Einheit;
            this.GroupText.Text = article.EP;
            this.ModeCombo.Text = article.Hersteller;
            this.SubtypeCombo.Text = article.HerstellerKurz;
            this.RegionCombo.Text = article.Lieferant;
            this.RegionText.Text = article.Bestellnummer;
            this.SourceText.Text = article.EAN;
            this.VersionCombo.Text = article.Bemerkung;
            this.LanguageCombo.Text = article.ZF1;
            this.PlatformCombo.Text = article.Sonstiges;
            this.ModeCombo2.Text = article.ZF2;
            // File names are read through GetIM1 to GetIM4 and written back in TakeArticle through
            // Datei1Name to Datei4Name, while the paths are plain properties.
            this.FileCombo1.Text = article.GetIM1();
            this.FilePathBox1.Text = article.Datei1Pfad;
            this.ChannelCombo.Text = article.GetIM2();
            this.ChannelText.Text = article.Datei2Pfad;
            this.FileCombo3.Text = article.GetIM3();
            this.FilePathBox3.Text = article.Datei3Pfad;
            this.FileCombo4.Text = article.GetIM4();
            this.FilePathBox4.Text = article.Datei4Pfad;
            this.textBoxN.Text = article.FX1;
            this.textBoxO.Text = article.FX2;
            this.textBoxP.Text = article.FX3;
            this.textBoxQ.Text = article.FX4;
            this.textBoxR.Text = article.FX5;
            this.textBoxS.Text = article.FX6;
            this.textBoxT.Text = article.FX7;
            this.textBoxU.Text = article.FX8;
            this.textBoxV.Text = article.FX9;
            this.textBoxW.Text = article.FX10;
            this.textBoxX.Text = article.FX11;
            this.textBoxY.Text = article.FX12;
            this.textBoxZ.Text = article.FX13;
            this.textBoxAa.Text = article.FX14;
            this.textBoxAb.Text = article.FX15;
            this.dot.Text = article.Bereich;
            this.KindCombo.Text = article.Positionsart;
            this.KindText.Text = article.LvKurz;
            this.TagText.Text = article.LvLang;
            // Called after the form is filled and before the linked groups are rebuilt.
            this.ShowProduct(article.Produktgruppe);
            // The list is cleared and refilled, so groups left from a previously opened article do
            // not carry over.
            this.ProjectGroups.Clear();
            // Each string between the start and end markers becomes one group id; these are the
            // markers TakeArticle writes.
            foreach (string id in ExtractBetween2(article.Funktion, StringTable.Get(1641666076), StringTable.Get(1641659942))) {
                CatalogGroup group = new CatalogGroup();
                group.Identifier2(id);
                // The name comes from the matching entry in Accessories; an id with no match gets
                // a fixed label from the string table instead.
                Article linked = this.Accessories.FirstOrDefault((Article x) => x.GetId() == id);
                group.Bezeichnung = linked != null ? linked.Bezeichnung : StringTable.Get(1641666092);
                this.ProjectGroups.Add(group);
            }
        }

        /// <summary>
        /// Writes the article form back to the opened article, and its linked groups into its
        /// Funktion text in the form ShowArticle and LoadCatalog2 read.
        /// </summary>
        public void TakeArticle() {
            // With no article for ProjectKey the method returns, and the form's contents are not
            // stored anywhere.
            Article article = this.products.Find((Article x) => x.GetId() == this.ProjectKey);
            if (article == null) {
                return;
            }

            // Comparing with true maps an unset (null) check state to false.
            article.Bauseits = this.ExactMatchCheck.IsChecked == true;
            article.Produktgruppe = this.CategoryCombo.Text;
            article.Bezeichnung = this.CategoryText.Text;
            article.Beschreibung = this.textBoxC.Text;
            article.Spannung = this.StatusCombo.Text;
            article.Strom = this.textBoxD.Text;
            article.Leistung = this.textBoxE.Text;
            article.Menge = this.NameText.Text;
            article.Einheit = this.GroupCombo.Text;
            article.EP = this.GroupText.Text;
            article.Hersteller = this.ModeCombo.Text;
            article.HerstellerKurz = this.SubtypeCombo.Text;
            article.Lieferant = this.RegionCombo.Text;
            article.Bestellnummer = this.RegionText.Text;
            article.EAN = this.SourceText.Text;
            article.Bemerkung = this.VersionCombo.Text;
            article.ZF1 = this.LanguageCombo.Text;
            article.Sonstiges = this.PlatformCombo.Text;
            article.ZF2 = this.ModeCombo2.Text;
            article.Datei1Name(this.FileCombo1.Text);
            article.Datei1Pfad = this.FilePathBox1.Text;
            article.Datei2Name(this.ChannelCombo.Text);
            article.Datei2Pfad = this.ChannelText.Text;
            article.Datei3Name(this.FileCombo3.Text);
            article.Datei3Pfad = this.FilePathBox3.Text;
            article.Datei4Name(this.FileCombo4.Text);
            article.Datei4Pfad = this.FilePathBox4.Text;
            article.FX1 = this.textBoxN.Text;
            article.FX2 = this.textBoxO.Text;
            article.FX3 = this.textBoxP.Text;
            article.FX4 = this.textBoxQ.Text;
            article.FX5 = this.textBoxR.Text;
            article.FX6 = this.textBoxS.Text;
            article.FX7 = this.textBoxT.Text;
            article.FX8 = this.textBoxU.Text;
            article.FX9 = this.textBoxV.Text;
            article.FX10 = this.textBoxW.Text;
            article.FX11 = this.textBoxX.Text;
            article.FX12 = this.textBoxY.Text;
            article.FX13 = this.textBoxZ.Text;
            article.FX14 = this.textBoxAa.Text;
            article.FX15 = this.textBoxAb.Text;
            article.Bereich = this.dot.Text;
            article.Positionsart = this.KindCombo.Text;
            article.LvKurz = this.KindText.Text;
            article.LvLang = this.TagText.Text;
            // Funktion is rebuilt from scratch, so any text it held outside the markers is
            // dropped. Two groups with ids A and B give start+A+end+start+B+end; no groups give an
            // empty string.
            article.Funktion = string.Empty;
            foreach (CatalogGroup group in this.ProjectGroups) {
                article.Funktion += StringTable.Get(1641666076) + group.Identifier2() + StringTable.Get(1641659942);
            }
        }

        /// <summary>
        /// Reacts only to clicks that land on a tree item; clicks on empty tree space return before
        /// e.Handled is set and route on normally.
        /// </summary>
        private void OnItemTreeMouseDown(object sender, MouseButtonEventArgs e) {
            if (null == this.GetClickedItem(this.CatalogTree, e)) {
                return;
            }

            // Marking the event handled stops later handlers on its route that do not ask for
            // handled events.
            e.Handled = true;
            // Acts on the tree's current SelectedItem; the clicked container is used only to check
            // that an item was hit.
            if (!((this.CatalogTree.SelectedItem as DocumentTreeItem) is { } file)) {
                return;
            }

            // The two function checks are independent ifs, not else-if, each compared with its own
            // string-table entry.
            if (file.FunktionItem == StringTable.Get(1641649527)) {
                this.OpenSelectedDocument();
            }

            // Expansion is requested only for items that have no children yet.
            if (!file.HasItems && file.FunktionItem == StringTable.Get(1641624327)) {
                this.ExpandSelectedNode();
            }
        }

        /// <summary>
        /// Keeps the selected drawing-tree item in the session, where the data pages read it.
        /// </summary>
        private void OnDocumentTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            // The as cast yields null when the selection is cleared or is not a DocumentTreeItem,
            // and that null is stored too. This reads ItemTree, not CatalogTree.
            AppEnvironment2.Instance().SetSelectedItem(this.ItemTree.SelectedItem as DocumentTreeItem);
        }

        /// <summary>
        /// The tree item under the mouse, or null when the click hit no item.
        /// </summary>
        private TreeViewItem GetClickedItem(TreeView tree, MouseButtonEventArgs e) {
            DependencyObject element = e.OriginalSource as DependencyObject;
            // Climbs from the element that received the click until it reaches a TreeViewItem, the
            // tree itself, or no parent. Reaching the tree gives null because the tree is not a
            // TreeViewItem, e.g. a click on blank tree space.
            while (element != null && element != tree && !(element is TreeViewItem)) {
                // VisualTreeHelper.GetParent accepts only visual elements, so elements that are
                // not Visuals, such as text runs inside a header, are climbed through
                // LogicalTreeHelper instead.
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as TreeViewItem;
        }

        private void OnPlaceholderMouseWheel(object sender, MouseWheelEventArgs e) { }

        private void OnDetailScrollWheel(object sender, MouseWheelEventArgs e) {
            // Same one-third scrolling as the other wheel handlers: a notch of 120 moves the
            // detail view by 40 units.
            this.DetailScrollViewer.ScrollToVerticalOffset(this.DetailScrollViewer.VerticalOffset - e.Delta / 3);
        }

        private void OnItemTreeSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            if (!((this.CatalogTree.SelectedItem as DocumentTreeItem) is { } selectedItem)) {
                return;
            }

            // The function text selects the menu, and the same string is the resource key, so each
            // recognized function needs a ContextMenu of that key in the tree's resources; a
            // missing key or another resource type sets the menu to null.
            var function = selectedItem.FunktionItem.ToString();
            if (function == StringTable.Get(1641649472)) {
                this.CatalogTree.ContextMenu = this.CatalogTree.Resources[StringTable.Get(1641649472)] as ContextMenu;
            }
            else if (function == StringTable.Get(1641624327)) {
                this.CatalogTree.ContextMenu = this.CatalogTree.Resources[StringTable.Get(1641624327)] as ContextMenu;
            }
            else if (function == StringTable.Get(1641624551)) {
                this.CatalogTree.ContextMenu = this.CatalogTree.Resources[StringTable.Get(1641624551)] as ContextMenu;
            }
            else if (function == StringTable.Get(1641649527)) {
                this.CatalogTree.ContextMenu = this.CatalogTree.Resources[StringTable.Get(1641649527)] as ContextMenu;
            }
            else if (function == StringTable.Get(1641666238)) {
                this.CatalogTree.ContextMenu = null;
            }
        }
    }
}
