/*
 * Turns marker-encoded expressions into totals over the export's row lists, sorts article rows,
 * and saves the document selected in the tree. CalculateTotal reads a category name, two numeric
 * factors and property filters from the expression. It keeps the rows of one of five lists (chosen
 * by category) that no filter rejects, then either sums their Mass values or counts them. The
 * result is returned as a string, and any exception yields "0". SortItems orders article rows by a
 * per-row key sequence, and SaveExport asks for a target path before calling ExportWorkbook and
 * recording a recent-file entry.
 */
namespace App.Export {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Microsoft.WindowsAPICodePack.Dialogs;

    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector {
        

        
        /// <summary>
        /// Returns the total as a culture-formatted string. It returns "0" when the markers don't
        /// fit the expected counts, when no usable filter block is found, when the category matches
        /// none of the five lists, or when anything throws.
        /// </summary>
        public string CalculateTotal(string expression) {
                string result = string.Empty;

                // This 0.0 only survives when the marker check fails, and in that case result
                // stays empty and nothing is computed. A present but unparsable pc1 value becomes
                // 1.0 instead.
                var factor = 0.0;
                // -1.0 is the sentinel that selects summing Mass instead of counting rows. It is
                // kept when pc2 can't be parsed, and also when pc2 literally contains -1.
                var countFactor = -1.0;
                string res = "0";

                List<ColumnFilter> filters = new List<ColumnFilter>();
                try {
                    int operatorMarkers = 2;
                    int markerPair = 2;
                    int factorMarkers = 2;
                    // The expression must carry exactly two opz markers, two pc1 markers and two
                    // pc2 markers. Any other count skips parsing entirely and leads to "0".
                    if (CountOccurrences(expression, "opz") == operatorMarkers && CountOccurrences(expression, "pc1") == markerPair && CountOccurrences(expression, "pc2") == factorMarkers) {
                        int paramMarkerCount = CountOccurrences(expression, "par");
                        int lengthMarkerCount = CountOccurrences(expression, "len");
                        // par markers must come in pairs, with at least one pair. len markers must
                        // be even across the whole expression, even though each block is checked
                        // again on its own.
                        if (paramMarkerCount >= operatorMarkers && paramMarkerCount % 2 == 0 && lengthMarkerCount % 2 == 0) {
                            // The text between the opz markers names the row category tested
                            // below, such as "Kabel" or "DT_Artikel".
                            result = ExtractBetween(expression, "opz", "opz");
                            if (!double.TryParse(ExtractBetween(expression, "pc1", "pc1"), out factor))
                                factor = 1.0;
                            if (!double.TryParse(ExtractBetween(expression, "pc2", "pc2"), out countFactor))
                                countFactor = -1.0;

                            // Runs once per par pair. Each pass reads the first remaining block
                            // and then strips it, so the next pass finds the following block.
                            for (int i = 0; i < paramMarkerCount / 2; i++) {
                                var paramBlock = ExtractBetween(expression, "par", "par");
                                // Replace removes every identical copy of the block at once. Two
                                // identical filter blocks therefore consume only one pass's worth
                                // of text, and only one filter is added for them.
                                expression = expression.Replace("par" + paramBlock + "par",string.Empty);

                                // A block whose len markers don't number exactly two is dropped
                                // without a filter or an error.
                                if (CountOccurrences(paramBlock, "len") == markerPair) {
                                var filterValue = ExtractBetween(paramBlock, "len", "len");
                                // The property name is whatever remains after removing len + value
                                // + len. For example, block "Farbelenrotlen" with value "rot"
                                // leaves "Farbe".
                                var propertyName = paramBlock.Replace("len" + filterValue + "len",string.Empty);

                                    var filter = new ColumnFilter();
                                    filter.Key2(propertyName);
                                    filter.Value2(filterValue);
                                    filters.Add(filter);
                                }
                            }
                        }
                    }

                    // Without a category or at least one filter, res stays "0". An expression with
                    // no filter blocks can therefore never produce a sum or a count.
                    if (result.Length > 0 && filters.Count > 0) {
            #region Kabel
            // Only one of the five category tests can match, because result is compared to a
            // different literal in each. An unknown category leaves res at "0".
            if (result == "Kabel") {
                var selItem = ItemTree.SelectedItem;
                List<DiagramDesigner.Klassen.ExcelExport_Kabel> matches = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();
                List<DiagramDesigner.Klassen.ExcelExport_Kabel> remaining = new List<DiagramDesigner.Klassen.ExcelExport_Kabel>();
                remaining.AddRange(cableRows);


                            // Each filter adds the rows that its IsDifferentValue rejects. A row
                            // rejected by several filters is added several times, which is
                            // harmless for the removal step below.
                            foreach (var filter in filters) {
                var matcher = new CableFilter {
                        Holder = filter,
                        Property = typeof(DiagramDesigner.Klassen.ExcelExport_Kabel).GetProperty(filter.Key2())
                    };

                    // The value returned by Key2() is used as the name for the reflection lookup
                    // on the row type.
                    matches.AddRange(cableRows.FindAll(matcher.IsDifferentValue));
                }


                                // Afterwards, remaining holds only the rows that every filter
                                // accepted, so the filters combine as a logical AND.
                                foreach (var row in matches) {
                    remaining.Remove(row);
                }

                if (countFactor == -1.0) {
                    var valueProperty = typeof(DiagramDesigner.Klassen.ExcelExport_Kabel).GetProperty("Mass");

                    foreach (var row in remaining) {
                        double value = 0;
                        // A Mass value that fails to parse adds 0, because TryParse sets value to
                        // 0 on failure. If Mass is not a string, the cast throws and the catch
                        // below returns "0".
                        double.TryParse((string)valueProperty.GetValue(row), out value);

                        double previous = 0;
                        // The running total is kept as a string and re-parsed on every pass. An
                        // empty remaining list therefore leaves res at "0".
                        double.TryParse(res, out previous);

                        // countFactor only selects this branch, so each value is scaled by factor
                        // alone. For example, Mass "2.5" with factor 2 adds 5 to the total.
                        value = value * factor;

                        var tot = value + previous;

                        res = tot.ToString();
                    }
                }
                else {
                    // Counting mode. For example, 4 remaining rows with pc2 = 2 and pc1 = 1.5 give
                    // 4 × 2 × 1.5 = 12.
                    var count = remaining.Count() * countFactor * factor;
                    res = count.ToString();
                }
            }
            #endregion

            #region Datenpunkte
            // Same filter, sum and count steps as the cable block, applied to dataPoints2.
            if (result == "Datenpunkt") {
                var selItem = ItemTree.SelectedItem;
                List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> matches = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
                List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt> remaining = new List<DiagramDesigner.Klassen.ExcelExport_Datenpunkt>();
                remaining.AddRange(dataPoints2);

                foreach (var filter in filters) {
                    var matcher = new DataPointFilter {
                        Holder = filter,
                        Property = typeof(DiagramDesigner.Klassen.ExcelExport_Datenpunkt).GetProperty(filter.Key2())
                    };

                    matches.AddRange(dataPoints2.FindAll(matcher.IsDifferentValue));
                }

                foreach (var row in matches) {
                    remaining.Remove(row);
                }

                if (countFactor == -1.0) {
                    var valueProperty = typeof(DiagramDesigner.Klassen.ExcelExport_Datenpunkt).GetProperty("Mass");

                    foreach (var row in remaining) {
                        double value = 0;
                        double.TryParse((string)valueProperty.GetValue(row), out value);

                        double previous = 0;
                        double.TryParse(res, out previous);

                        value = value * factor;

                        var tot = value + previous;

                        res = tot.ToString();
                    }
                }
                else {
                    var _ansprNumber = remaining.Count() * countFactor * factor;
                    res = _ansprNumber.ToString();
                }
            }
            #endregion

            #region Betriebsmittel
            // Same steps applied to equipmentItems.
            if (result == "DT_Betriebsmittel") {
                var selItem = ItemTree.SelectedItem;
                List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> matches = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel> remaining = new List<DiagramDesigner.Klassen.ExcelExport_Betriebsmittel>();
                remaining.AddRange(equipmentItems);

                foreach (var filter in filters) {
                    var matcher = new EquipmentFilter {
                        Holder = filter,
                        Property = typeof(DiagramDesigner.Klassen.ExcelExport_Betriebsmittel).GetProperty(filter.Key2())
                    };

                    matches.AddRange(equipmentItems.FindAll(matcher.IsDifferentValue));
                }

                foreach (var row in matches) {
                    remaining.Remove(row);
                }

                if (countFactor == -1.0) {
                    var valueProperty = typeof(DiagramDesigner.Klassen.ExcelExport_Betriebsmittel).GetProperty("Mass");

                    foreach (var row in remaining) {
                        double value = 0;
                        double.TryParse((string)valueProperty.GetValue(row), out value);

                        double previous = 0;
                        double.TryParse(res, out previous);

                        value = value * factor;

                        var tot = value + previous;

                        res = tot.ToString();
                    }
                }
                else {
                    var count = remaining.Count() * countFactor * factor;
                    res = count.ToString();
                }
            }
            #endregion

            #region Artikel
            // Same steps applied to articleRows.
            if (result == "DT_Artikel") {
                var selItem = ItemTree.SelectedItem;
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> matches = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> remaining = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                remaining.AddRange(articleRows);

                foreach (var filter in filters) {
                    var matcher = new ColumnValueFilter {
                        Holder = filter,
                        Property = typeof(DiagramDesigner.Klassen.ExcelExport_Artikel).GetProperty(filter.Key2())
                    };

                    matches.AddRange(articleRows.FindAll(matcher.IsDifferentValue));
                }

                foreach (var row in matches) {
                    remaining.Remove(row);
                }

                if (countFactor == -1.0) {
                    var valueProperty = typeof(DiagramDesigner.Klassen.ExcelExport_Artikel).GetProperty("Mass");

                    foreach (var row in remaining) {
                        double value = 0;
                        double.TryParse((string)valueProperty.GetValue(row), out value);

                        double previous = 0;
                        double.TryParse(res, out previous);

                        value = value * factor;

                        var tot = value + previous;

                        res = tot.ToString();
                    }
                }
                else {
                    var count = remaining.Count() * countFactor * factor;
                    res = count.ToString();
                }
            }
            #endregion

            #region Reihenklemmen
            // Uses the article row type, but reads articles2 and filters with SpareArticleFilter.
            if (result == "DT_Reihenklemme") {
                var selItem = ItemTree.SelectedItem;
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> matches = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                List<DiagramDesigner.Klassen.ExcelExport_Artikel> remaining = new List<DiagramDesigner.Klassen.ExcelExport_Artikel>();
                remaining.AddRange(articles2);

                foreach (var filter in filters) {
                    var matcher = new SpareArticleFilter {
                        Holder = filter,
                        Property = typeof(DiagramDesigner.Klassen.ExcelExport_Artikel).GetProperty(filter.Key2())
                    };

                    matches.AddRange(articles2.FindAll(matcher.IsDifferentValue));
                }

                foreach (var row in matches) {
                    remaining.Remove(row);
                }

                if (countFactor == -1.0) {
                    var valueProperty = typeof(DiagramDesigner.Klassen.ExcelExport_Artikel).GetProperty("Mass");

                    foreach (var row in remaining) {
                        double value = 0;
                        double.TryParse((string)valueProperty.GetValue(row), out value);

                        double previous = 0;
                        double.TryParse(res, out previous);

                        value = value * factor;

                        var tot = value + previous;

                        res = tot.ToString();
                    }
                }
                else {
                    var count = remaining.Count() * countFactor * factor;
                    res = count.ToString();
                }
            }
            #endregion
                    }



                      // Reached on every non-throwing path, so the category text in result is
                      // always replaced by the computed or default total.
                      result  = res;
                } catch (System.Exception ex) {
                    // The stack trace is shown as the message body and the exception message as
                    // the caption, and the total falls back to "0".
                    Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    result  = "0";
                }
            return result;
        }

        /// <summary>
        /// Returns a newly sorted list. Assigning to articles only changes the local reference, so
        /// the caller's list keeps its order.
        /// </summary>
        public List<DiagramDesigner.Klassen.ExcelExport_Artikel> SortItems(List<DiagramDesigner.Klassen.ExcelExport_Artikel>  articles) {

            // Each row's key is a sequence of the present values: TagVerabeitung, Firma only for
            // ArtikelID "_5", Bestellnummer, Bezeichnung1 only for "_3", Winkel, and Bestellnummer
            // again only for "_4". Any null is dropped, so a null TagVerabeitung shifts
            // Bestellnummer into the first position compared by SequenceComparer.
            articles = articles.OrderBy(x => new[] {
                x.TagVerabeitung,
                x.ArtikelID == "_5" ? x.Firma : null,
                x.Bestellnummer,
                x.ArtikelID == "_3" ? x.Bezeichnung1 : null,
                x.Winkel,
                x.ArtikelID == "_4" ? x.Bestellnummer : null,
            }.Where(value => !object.ReferenceEquals(null, value)), new SequenceComparer<object>()).ThenBy(x => new[] {
                x.TagVerabeitung,
                x.ArtikelID == "_5" ? x.Firma : null,
                x.Bestellnummer,
                x.ArtikelID == "_3" ? x.Bezeichnung1 : null,
                x.Winkel,
                x.ArtikelID == "_4" ? x.Bestellnummer : null,
            }.Where(value => !object.ReferenceEquals(null, value)),new SequenceComparer<object>()).ToList();
            
            return articles;
        }

        #region Speicher
        /// <summary>
        /// Click handler for saving. It does nothing unless the tree selection is a
        /// DocumentTreeItem.
        /// </summary>
        private void SaveExport(object sender, System.Windows.RoutedEventArgs e) {
            try {
                #region Overhead
                DocumentTreeItem selItem = ItemTree.SelectedItem as DocumentTreeItem;
                // Leaving here skips the cursor reset at the end, but the cursor has not been
                // changed yet at this point.
                if (selItem == null)
                    return;

                var picker = new CommonSaveFileDialog();
                picker.Title = "Dokumente ausgeben";
                // The working directory plus a trailing backslash is used both as the initial
                // folder and as the default folder.
                picker.InitialDirectory = AppEnvironment2.Instance().GetWorkingDirectory() + "\\";
                picker.AddToMostRecentlyUsedList = false;
                picker.DefaultDirectory = AppEnvironment2.Instance().GetWorkingDirectory() + "\\";
                // EnsureFileExists is off, so a new file name can be entered.
                picker.EnsureFileExists = false;
                picker.EnsurePathExists = true;
                picker.EnsureReadOnly = false;
                picker.EnsureValidNames = true;
                picker.ShowPlacesList = true;
                picker.DefaultExtension = ".xlsx";
                picker.DefaultFileName = selItem.NameItem + ".xlsx";
                picker.AlwaysAppendDefaultExtension = false;
                picker.Filters.Add(new CommonFileDialogFilter("Excel-Datei", "*.xlsx"));
                // The second filter keeps the Excel-Datei label but selects *.pdf. Its position
                // determines the index checked in the switch below.
                picker.Filters.Add(new CommonFileDialogFilter("Excel-Datei", "*.pdf"));
                #endregion
                // Cancelling the dialog goes straight to the cursor reset, with no export and no
                // recent-file entry.
                if (picker.ShowDialog() == CommonFileDialogResult.Ok) {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    string fileName = new FileInfo(picker.FileName).Name;
                    // Everything from the last dot on is cut, so "Plan.v2.xlsx" becomes "Plan.v2".
                    // If the returned name has no dot, LastIndexOf gives -1, Substring throws, and
                    // the catch shows the error.
                    fileName = fileName.Substring(0, fileName.LastIndexOf("."));
                    // The extension comes from the chosen filter, not from what was typed. Index 1
                    // (the first filter) gives .xlsx, index 2 gives .pdf, and any other value
                    // falls back to .xlsx. So "Plan.xlsx" with the pdf filter becomes "Plan.pdf".
                    switch (picker.SelectedFileTypeIndex) {
                        case 1:
                            fileName += ".xlsx";
                            break;
                        case 2:
                            fileName += ".pdf";
                            break;
                        default:
                            fileName += ".xlsx";
                            break;
                    }

                    // Rebuilds the full path from the dialog's folder and the adjusted file name.
                    string filePath = System.IO.Path.GetDirectoryName(picker.FileName) + "\\" + fileName ;
                    // The filter index is passed along as well, so ExportWorkbook receives both
                    // the path and the chosen format.
                    ExportWorkbook(selItem, filePath, picker.SelectedFileTypeIndex);

                    // The entry is added only after ExportWorkbook returns. An export that throws
                    // adds no entry.
                    List<RecentFileEntry> recentFiles = AppEnvironment2.Instance().GetRecentFiles();
                    var entry = new RecentFileEntry {
                       Pfad = filePath,
                    };
                    entry.SetDate(System.DateTime.Now);
                    recentFiles.Add(entry);
                }
            }
            catch (System.Exception ex) {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // Runs after both success and a caught exception, so the wait cursor set above is
            // always cleared.
            System.Windows.Input.Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
