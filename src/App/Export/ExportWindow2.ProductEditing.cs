/*
 * Partial code of an export window that edits optional products, attaches data files, opens or
 * deletes linked files, pushes catalog data into canvas block elements and takes catalog tree
 * items by drag and drop. Optional product edits run through a modal ProductWindow on a DeviceData
 * copy, and the edited values are written back into OptionalProducts. Export handlers load the
 * catalog of the selected tree item through GetItemWerte and LoadCatalog2, then copy the lists
 * products, cables2, Functions and OptionalProducts into each BlockElement through an ItemCopier.
 * Drag and drop shares anchorPoint between the mouse-down and mouse-move handlers and adds
 * CatalogGroup entries to ProjectGroups, which TargetGrid shows. Most file and process work is
 * wrapped in try blocks that swallow exceptions and give focus back to the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Microsoft.WindowsAPICodePack.Shell;
using Xceed.Wpf.Toolkit;
using System.Runtime.InteropServices;
using System.Security;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Windows.Threading;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {




        /// <summary>
        /// Edits the selected optional product through a modal ProductWindow, using a DeviceData
        /// copy so the dialog never touches the grid item directly; with no selection the method
        /// does nothing.
        /// </summary>
        public void EditSelectedExtra()
        {
            if (AccessoryGrid.SelectedItem != null)
            {
                // The selected item must be in OptionalProducts; otherwise IndexOf gives -1 and
                // the write-back below throws ArgumentOutOfRangeException.
                int IndexPos = OptionalProducts.IndexOf((AdditionalArticle)AccessoryGrid.SelectedItem);
                AdditionalArticle mFeld_Artikel = AccessoryGrid.SelectedItem as AdditionalArticle;
                // A fresh DeviceData is filled field by field, so only the fields copied here
                // reach the dialog.
                DeviceData FeArt = new DeviceData();

                FeArt.Bauseits = mFeld_Artikel.Bauseits;
                FeArt.Produktgruppe = mFeld_Artikel.Produktgruppe;
                FeArt.Hersteller = mFeld_Artikel.Hersteller;
                FeArt.HerstellerKurz = mFeld_Artikel.HerstellerKurz;
                FeArt.Lieferant = mFeld_Artikel.Lieferant;
                FeArt.Menge = mFeld_Artikel.Menge;
                FeArt.Sonstiges = mFeld_Artikel.Sonstiges;
                FeArt.Bemerkung = mFeld_Artikel.Bemerkung;
                FeArt.Bestellnummer = mFeld_Artikel.Bestellnummer;
                FeArt.EAN = mFeld_Artikel.EAN;
                FeArt.Bezeichnung = mFeld_Artikel.Bezeichnung;
                FeArt.Beschreibung = mFeld_Artikel.Beschreibung;
                FeArt.ZF1 = mFeld_Artikel.ZF1;
                FeArt.ZF2 = mFeld_Artikel.ZF2;
                FeArt.LvKurz = mFeld_Artikel.LvKurz;
                FeArt.LvLang = mFeld_Artikel.LvLang;
                FeArt.ExtraValue1 = mFeld_Artikel.ExtraValue1;
                FeArt.ExtraValue2 = mFeld_Artikel.ExtraValue2;
                FeArt.Spannung = mFeld_Artikel.Spannung;
                FeArt.Strom = mFeld_Artikel.Strom;
                FeArt.Leistung = mFeld_Artikel.Leistung;
                FeArt.Schein = mFeld_Artikel.Schein;
                FeArt.Einheit = mFeld_Artikel.Einheit;
                FeArt.EP = mFeld_Artikel.EP;
                FeArt.Bereich = mFeld_Artikel.Bereich;
                FeArt.Positionsart = mFeld_Artikel.Positionsart;
                FeArt.Datei1Info = mFeld_Artikel.Datei1Info;
                FeArt.Datei1Pfad = mFeld_Artikel.Datei1Pfad;
                FeArt.Datei2Info = mFeld_Artikel.Datei2Info;
                FeArt.Datei2Pfad = mFeld_Artikel.Datei2Pfad;
                FeArt.Datei3Info = mFeld_Artikel.Datei3Info;
                FeArt.Datei3Pfad = mFeld_Artikel.Datei3Pfad;
                FeArt.Datei4Info = mFeld_Artikel.Datei4Info;
                FeArt.Datei4Pfad = mFeld_Artikel.Datei4Pfad;
                FeArt.Funktion = mFeld_Artikel.Funktion;
                FeArt.FX1 = mFeld_Artikel.FX1;
                FeArt.FX2 = mFeld_Artikel.FX2;
                FeArt.FX3 = mFeld_Artikel.FX3;
                FeArt.FX4 = mFeld_Artikel.FX4;
                FeArt.FX5 = mFeld_Artikel.FX5;
                FeArt.FX6 = mFeld_Artikel.FX6;
                FeArt.FX7 = mFeld_Artikel.FX7;
                FeArt.FX8 = mFeld_Artikel.FX8;
                FeArt.FX9 = mFeld_Artikel.FX9;
                FeArt.FX10 = mFeld_Artikel.FX10;
                FeArt.FX11 = mFeld_Artikel.FX11;
                FeArt.FX12 = mFeld_Artikel.FX12;
                FeArt.FX13 = mFeld_Artikel.FX13;
                FeArt.FX14 = mFeld_Artikel.FX14;
                FeArt.FX15 = mFeld_Artikel.FX15;

                // FeArt is passed by ref, so the dialog may replace the instance; the write-back
                // reads FeArt after ShowDialog and so takes values from whatever instance it holds
                // then.
                Window mWindow = new ProductWindow(ref FeArt);
                mWindow.ShowDialog();

                // Values are copied back whatever way the dialog was closed, since no dialog
                // result is checked.
                OptionalProducts[IndexPos].Bauseits = FeArt.Bauseits;
                OptionalProducts[IndexPos].Produktgruppe = FeArt.Produktgruppe;
                OptionalProducts[IndexPos].Hersteller = FeArt.Hersteller;
                OptionalProducts[IndexPos].HerstellerKurz = FeArt.HerstellerKurz;
                OptionalProducts[IndexPos].Lieferant = FeArt.Lieferant;
                OptionalProducts[IndexPos].Menge = FeArt.Menge;
                OptionalProducts[IndexPos].Sonstiges = FeArt.Sonstiges;
                OptionalProducts[IndexPos].Bemerkung = FeArt.Bemerkung;
                OptionalProducts[IndexPos].Bestellnummer = FeArt.Bestellnummer;
                OptionalProducts[IndexPos].EAN = FeArt.EAN;
                OptionalProducts[IndexPos].Bezeichnung = FeArt.Bezeichnung;
                OptionalProducts[IndexPos].Beschreibung = FeArt.Beschreibung;
                OptionalProducts[IndexPos].ZF1 = FeArt.ZF1;
                OptionalProducts[IndexPos].ZF2 = FeArt.ZF2;
                OptionalProducts[IndexPos].LvKurz = FeArt.LvKurz;
                OptionalProducts[IndexPos].LvLang = FeArt.LvLang;
                OptionalProducts[IndexPos].ExtraValue1 = FeArt.ExtraValue1;
                OptionalProducts[IndexPos].ExtraValue2 = FeArt.ExtraValue2;
                OptionalProducts[IndexPos].Spannung = FeArt.Spannung;
                OptionalProducts[IndexPos].Strom = FeArt.Strom;
                OptionalProducts[IndexPos].Leistung = FeArt.Leistung;
                // Schein is set to false here rather than taken from the dialog, unlike the other
                // fields.
                OptionalProducts[IndexPos].Schein = false;
                OptionalProducts[IndexPos].Einheit = FeArt.Einheit;
                OptionalProducts[IndexPos].EP = FeArt.EP;
                OptionalProducts[IndexPos].Bereich = FeArt.Bereich;
                OptionalProducts[IndexPos].Positionsart = FeArt.Positionsart;
                OptionalProducts[IndexPos].Datei1Info = FeArt.Datei1Info;
                OptionalProducts[IndexPos].Datei1Pfad = FeArt.Datei1Pfad;
                OptionalProducts[IndexPos].Datei2Info = FeArt.Datei2Info;
                OptionalProducts[IndexPos].Datei2Pfad = FeArt.Datei2Pfad;
                OptionalProducts[IndexPos].Datei3Info = FeArt.Datei3Info;
                OptionalProducts[IndexPos].Datei3Pfad = FeArt.Datei3Pfad;
                OptionalProducts[IndexPos].Datei4Info = FeArt.Datei4Info;
                OptionalProducts[IndexPos].Datei4Pfad = FeArt.Datei4Pfad;
                // Funktion is cleared here rather than taken from the dialog.
                OptionalProducts[IndexPos].Funktion = string.Empty;
                OptionalProducts[IndexPos].FX1 = FeArt.FX1;
                OptionalProducts[IndexPos].FX2 = FeArt.FX2;
                OptionalProducts[IndexPos].FX3 = FeArt.FX3;
                OptionalProducts[IndexPos].FX4 = FeArt.FX4;
                OptionalProducts[IndexPos].FX5 = FeArt.FX5;
                OptionalProducts[IndexPos].FX6 = FeArt.FX6;
                OptionalProducts[IndexPos].FX7 = FeArt.FX7;
                OptionalProducts[IndexPos].FX8 = FeArt.FX8;
                OptionalProducts[IndexPos].FX9 = FeArt.FX9;
                OptionalProducts[IndexPos].FX10 = FeArt.FX10;
                OptionalProducts[IndexPos].FX11 = FeArt.FX11;
                OptionalProducts[IndexPos].FX12 = FeArt.FX12;
                OptionalProducts[IndexPos].FX13 = FeArt.FX13;
                OptionalProducts[IndexPos].FX14 = FeArt.FX14;
                OptionalProducts[IndexPos].FX15 = FeArt.FX15;

                // Setting the same list again would not change the property, so it is cleared
                // first to make the grid rebuild its rows and show the edited values.
                AccessoryGrid.ItemsSource = null;
                AccessoryGrid.ItemsSource = OptionalProducts;

            }

        }

        private void OnAccessoryMouseUp(object sender, MouseButtonEventArgs e)
        {

            // Mouse-up on an empty grid area has no selection, so nothing is opened.
            if (AccessoryGrid.SelectedItem == null)
            {
                return;
            }
            EditSelectedExtra();
        }


        /// <summary>
        /// Asks whether the file od should be stored under Pfad in a subfolder built from e and r;
        /// returns the relative path on Yes, od unchanged on No, and an empty string if anything
        /// throws, including a null e or r.
        /// </summary>
        public string CopyDataFile(string Pfad, string od, string Datei, string e, string r)
        {
            try
            {
                // A single "~" or an empty value is replaced by a default separator, e.g. e "~"
                // and r "" become "/" and "\\"; any other value is used as given.
                e = e.Length == 1 && e.Contains("~") ? "/" : e;
                e = e.Length > 0 ? e : "/";
                r = r.Length == 1 && r.Contains("~") ? "\\" : r;
                r = r.Length > 0 ? r : "\\";

                // mPfad is the full target file, mPordner its folder and mRelPfad the same
                // location relative to the base, which is what the caller gets back and stores.
                string mPfad = Pfad + StringTable.Get(1641650667) + e + StringTable.Get(1641615171) + r + StringTable.Get(1641615171) + Datei;
                string mPordner = Pfad + StringTable.Get(1641650667) + e + StringTable.Get(1641615171) + r + StringTable.Get(1641615171);
                string mRelPfad = StringTable.Get(1641650459) + e + StringTable.Get(1641615171) + r + StringTable.Get(1641615171) + Datei;
                string mOutPut = String.Empty;

                // The style sets the button captions, caption colour, font and background of both
                // confirmation boxes below.
                Style style = new Style();
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.YesButtonContentProperty, "JA"));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.NoButtonContentProperty, "NEIN"));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, "OK"));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.CaptionForegroundProperty, Brushes.White));
                style.Setters.Add(new Setter(Control.FontFamilyProperty, new System.Windows.Media.FontFamily("Segoe UI")));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom("#304150")));                   // Farbbänder seitl. Messagebox

                // The prompt shows the relative path the file would get.
                System.Windows.MessageBoxResult messageBoxResult = Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.Get(1641650455) + mRelPfad, "Datei hinterlegen?", MessageBoxButton.YesNo, MessageBoxImage.None, style);

                if (messageBoxResult == System.Windows.MessageBoxResult.Yes)
                {
                    // The target folder is created on demand, so the copy below has a folder to
                    // write into.
                    if (!Directory.Exists(mPordner))
                    {
                        Directory.CreateDirectory(mPordner);
                    }

                    // An existing file needs a second confirmation before it is replaced.
                    if (File.Exists(mPfad))
                    {
                        System.Windows.MessageBoxResult messageBoxResult2 = Xceed.Wpf.Toolkit.MessageBox.Show(StringTable.Get(1641650468) + mRelPfad, "Datei überschreiben?", MessageBoxButton.YesNo, MessageBoxImage.None, style);
                        if (messageBoxResult2 == System.Windows.MessageBoxResult.Yes)
                        {
                            FileCopy.Overwrite(od, mPfad);
                            mOutPut = mRelPfad;
                        }
                        else
                        {
                            // Declining the overwrite keeps the existing file but still returns
                            // the relative path, so the caller links to the file already there.
                            mOutPut = mRelPfad;
                        }
                    }
                    else
                    {
                        // Reached only when no file exists at mPfad, so a copy without overwrite
                        // is enough.
                        System.IO.File.Copy(od, mPfad);
                        mOutPut = mRelPfad;
                    }
                }
                else
                {
                    // On No nothing is copied and the caller keeps the original source path.
                    mOutPut = od;
                }
                // The message boxes can leave another window active, so focus is returned to this
                // window on both the normal and the failing path.
                Focus();
                Activate();
                return mOutPut;

            }
            catch (Exception)
            {
                Focus();
                Activate();
                return String.Empty;
            }
        }

        /// <summary>
        /// Opens a linked file with the shell; every "temp" in the value is replaced by Pfad plus a
        /// backslash and every "DB" by the application folder plus a backslash before starting.
        /// </summary>
        public void OpenLink(string Pfad, string File)
        {
            try
            {
                // The original value is kept because File is rewritten below, and the last check
                // must see the unrewritten text.
                string mOriginal = File;
                // A value containing both "temp" and "DB" goes through both blocks and can start a
                // process in each.
                if (File.Contains("temp"))
                {
                    string tempPfad = Pfad + "\\";
                    File = File.Replace("temp", tempPfad);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(File) { UseShellExecute = true });
                }

                if (File.Contains("DB"))
                {
                    string tempPfad = AppEnvironment2.GetInstance().GetFolder() + "\\";
                    File = File.Replace("DB", tempPfad);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(File) { UseShellExecute = true });
                }

                // Tested on the value before the replacements above. Paths that contained "DB"
                // or "temp" before rewriting are not started here.
                if (!mOriginal.Contains("DB") && !mOriginal.Contains("temp"))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(File) { UseShellExecute = true });
                }


                // Focus goes back to this window after the shell has started the file or after any
                // failure, which is swallowed.
                Focus();
                Activate();

            }
            catch
            {
                Focus();
                Activate();
            }
        }

        /// <summary>
        /// Each export handler calls ExportSelected with a fixed set of flags in the order Artikel,
        /// ZusatzArtikel, Datenpunkte, Kabel, ArtikelEinfach; this one copies only products through
        /// AddArticle.
        /// </summary>
        private void OnExportBasicClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, false, false, false, false);
        }

        private void OnExportWithHeaderClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, false, false, true, false);
        }

        private void OnExportWithArticlesClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, false, true, false, false);
        }


        private void OnExportWithCablesClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, true, false, false, false);
        }

        private void OnExportArticlesAndHeaderClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, false, true, true, false);
        }

        private void OnExportEverythingClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(true, true, true, true, false);
        }

        private void OnExportCompactClick(object sender, RoutedEventArgs e)
        {
            // The compact variants set ArtikelEinfach instead of Artikel, so products go in
            // through copier.Add rather than AddArticle; no handler here sets both, so products
            // are never added by both methods.
            ExportSelected(false, false, false, false, true);
        }

        private void OnExportCompactHeaderClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(false, false, false, true, true);
        }

        private void OnExportCompactArticlesClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(false, false, true, false, true);
        }

        private void OnExportCompactEverythingClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(false, false, true, true, true);
        }

        private void OnExportCablesOnlyClick(object sender, RoutedEventArgs e)
        {
            // This handler sets only the ZusatzArtikel flag, so it copies OptionalProducts and
            // nothing else.
            ExportSelected(false, true, false, false, false);
        }

        /// <summary>
        /// Only the Kabel flag is set here, so only cables2 is copied.
        /// </summary>
        private void OnExportCablesHeaderClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(false, false, false, true, false);
        }

        /// <summary>
        /// Only the Datenpunkte flag is set here, so only Functions is copied.
        /// </summary>
        private void OnExportCablesArticlesClick(object sender, RoutedEventArgs e)
        {
            ExportSelected(false, false, true, false, false);
        }

        /// <summary>
        /// Loads the catalog of the selected tree item and copies the chosen lists into every
        /// BlockElement on the canvas; Artikel and ArtikelEinfach both read products, Kabel reads
        /// cables2, Datenpunkte reads Functions and ZusatzArtikel reads OptionalProducts.
        /// </summary>
        private void ExportSelected(bool Artikel, bool ZusatzArtikel, bool Datenpunkte, bool Kabel, bool ArtikelEinfach)
        {
            try
            {
                DocumentTreeItem mItem = CatalogTree.SelectedItem as DocumentTreeItem;
                if (mItem == null)
                {
                    return;
                }

                // GetItemWerte runs before ProjectKey is set and the catalog reloaded, so it works
                // on the state before this item's catalog is loaded.
                GetItemWerte();

                ProjectKey = mItem.GuidItem.ToString();
                LoadCatalog2();
                // The lists now merge the item with its groups; they are no opened item to store.
                ProjectKey = string.Empty;

                // Any exception ends the loop and is swallowed, so elements handled before it keep
                // their added items and later elements get none.
                foreach (BlockElement element in Canvas.GetModelManager().GetElements().OfType<BlockElement>())
                {
                    ItemCopier copier = new ItemCopier();
                    copier.Element = element;

                    // Null lists are replaced with empty ones first, so the copier's add methods
                    // always have a list to add to.
                    if (copier.Element.Datenpunkte == null)
                    {
                        copier.Element.Datenpunkte = new List<DataPoint>();
                    }

                    if (copier.Element.Kabel == null)
                    {
                        copier.Element.Kabel = new List<Cable>();
                    }

                    if (copier.Element.Artikel == null)
                    {
                        copier.Element.Artikel = new List<Article>();
                    }

                    if (copier.Element.ZusatzArtikel == null)
                    {
                        copier.Element.ZusatzArtikel = new List<AdditionalArticle>();
                    }

                    // With no flag set for a list, that list is not touched on the element.
                    if (ArtikelEinfach)
                    {
                        products.ForEach(copier.Add);
                    }

                    if (Artikel)
                    {
                        products.ForEach(copier.AddArticle);
                    }

                    if (Kabel)
                    {
                        cables2.ForEach(copier.Add);
                    }

                    if (Datenpunkte)
                    {
                        Functions.ForEach(copier.Add);
                    }

                    if (ZusatzArtikel)
                    {
                        OptionalProducts.ForEach(copier.Add);
                    }

                    // Refresh runs per element after all chosen lists are added.
                    copier.Element.Refresh();
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Setting Handled to true cancels the typed text, so input matching the pattern is
        /// rejected and everything else passes; the four input handlers use the same pattern and a
        /// new Regex per keystroke.
        /// </summary>
        private void OnNumericPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(StringTable.Get(1641650535)).IsMatch(e.Text);
        }

        private void OnDecimalPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(StringTable.Get(1641650535)).IsMatch(e.Text);
        }

        private void OnIntegerPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(StringTable.Get(1641650535)).IsMatch(e.Text);
        }

        private void OnCodePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(StringTable.Get(1641650535)).IsMatch(e.Text);
        }

        /// <summary>
        /// Deletes a linked file only when its value contains "temp", after replacing every "temp"
        /// by Pfad plus a backslash; other values, missing files and any exception leave everything
        /// as it was.
        /// </summary>
        public void DeleteLinkedFile(string Pfad, string Datei)
        {
            try
            {
                if (Datei.Contains("temp"))
                {
                    string tempPfad = Pfad + "\\";
                    Datei = Datei.Replace("temp", tempPfad);
                    if (File.Exists(Datei))
                    {
                        File.Delete(Datei);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores the press point in window coordinates, the same frame StartTreeDrag measures in.
        /// </summary>
        private void RecordDragStart(object sender, MouseButtonEventArgs e)
        {
            anchorPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a drag of the selected tree item once the mouse moves, with either button held,
        /// farther than the system minimum drag distance from anchorPoint.
        /// </summary>
        private void StartTreeDrag(object sender, MouseEventArgs e)
        {
            DocumentTreeItem mItem = CatalogTree.SelectedItem as DocumentTreeItem;
            if (mItem == null)
            {
                return;
            }

            if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                // Only tree items with this FunktionItem value can be dragged.
                if (mItem.FunktionItem == StringTable.Get(1641649527))
                {
                    Point position = e.GetPosition(null);
                    if (Math.Abs(position.X - anchorPoint.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(position.Y - anchorPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        object selected = CatalogTree.SelectedItem;
                        // The data format key set here is the one both drag-over handlers and both
                        // drop handlers test for.
                        DataObject dragData = new DataObject(StringTable.Get(1641665729), selected);
                        // DoDragDrop blocks until the drop ends or is cancelled.
                        DragDrop.DoDragDrop(CatalogTree, dragData, DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// Refuses drags without the tree data format and drags whose sender is also their source.
        /// </summary>
        private void ValidateTreeDragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(StringTable.Get(1641665729)) || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The dropped item is read from the tree's current selection, not from the drag data, and
        /// it is added as a new CatalogGroup whose identifier is its GUID.
        /// </summary>
        private void AcceptTreeDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(StringTable.Get(1641665729)))
            {
                DocumentTreeItem mItem = CatalogTree.SelectedItem as DocumentTreeItem;
                if (mItem == null)
                {
                    return;
                }

                if (mItem.FunktionItem == StringTable.Get(1641649527))
                {
                    // groups refers to the same list as ProjectGroups, so adding to it changes
                    // ProjectGroups; no check stops the same item being added twice.
                    List<CatalogGroup> groups = ProjectGroups;
                    CatalogGroup group = new CatalogGroup();
                    group.Identifier2(mItem.GuidItem.ToString());
                    group.Bezeichnung = mItem.NameItem;
                    groups.Add(group);
                    TargetGrid.ItemsSource = null;
                    TargetGrid.ItemsSource = ProjectGroups;
                }
            }
        }

        /// <summary>
        /// List.Remove drops the first entry equal to the selected group.
        /// </summary>
        private void RemoveChosenItem(object sender, RoutedEventArgs e)
        {
            if (TargetGrid.SelectedItem != null)
            {
                ProjectGroups.Remove((CatalogGroup)TargetGrid.SelectedItem);
                TargetGrid.ItemsSource = null;
                TargetGrid.ItemsSource = ProjectGroups;
            }
        }

        /// <summary>
        /// Same rule as ValidateTreeDragOver, applied to the target.
        /// </summary>
        private void ValidateTargetDragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(StringTable.Get(1641665729)) || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// On a drop of an item that can be dragged, opens a context menu from the window resources
        /// placed at the sender button, but only when the canvas holds at least one BlockElement.
        /// </summary>
        private void ShowTargetContextMenu(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(StringTable.Get(1641665729)))
            {
                DocumentTreeItem mItem = CatalogTree.SelectedItem as DocumentTreeItem;
                if (mItem == null)
                {
                    return;
                }

                if (mItem.FunktionItem == StringTable.Get(1641649527) && Canvas.GetModelManager().GetElements().OfType<BlockElement>().Count() > 0)
                {
                    ContextMenu menu = FindResource(StringTable.Get(1641665790)) as ContextMenu;
                    menu.PlacementTarget = sender as Button;
                    menu.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Returns a new list, leaving the caller's list in its order, sorted descending by the
        /// IsEnabled key, then descending by IsChecked, then ascending by GetCode.
        /// </summary>
        public List<Article> SortArticles(List<Article> articles)
        {
            // OrderBy is a stable sort, so articles equal on all three keys keep their input
            // order.
            articles = articles
                .OrderByDescending(DelegateCache.Instance.IsEnabled)
                .ThenByDescending(DelegateCache.Instance.IsChecked)
                .ThenBy(DelegateCache.Instance.GetCode)
                .ToList()
                .ToList();
            return articles;
        }
    }
}
