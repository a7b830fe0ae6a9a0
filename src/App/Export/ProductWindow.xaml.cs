/*
 * Edits one DeviceData record in a window. The constructor copies the record's fields into the
 * controls and fills the combo boxes' choice lists from the shared CatalogStore instance, and the
 * closing handler copies every control value back into the object held in the component field.
 * Four file slots each pair a browse handler with an open handler. The browse handler lets the
 * user pick a file and passes it through CopyFileToRepository to get the text for its path box,
 * and the open handler hands that text to OpenTarget. The FX captions come from the product group
 * whose code matches the product group box, and they are reloaded when that box loses focus.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Rhetos.Utilities;
using MahApps.Metro;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Data;
using System.Text.RegularExpressions;
using Xceed.Wpf.Toolkit;
using Xceed.Wpf.Toolkit.Primitives;
using Microsoft.WindowsAPICodePack.Dialogs;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace App.Export
{
    public sealed partial class ProductWindow : MetroWindow
    {
        /// <summary>
        /// Record being edited. The constructor replaces this initial empty instance with the draft
        /// passed in, and the closing handler writes the edited values into whatever object is
        /// stored here.
        /// </summary>
        private DeviceData component = new DeviceData();
        public ProductWindow(ref DeviceData draft)
        {
            // This must run before the assignments below, because the named controls are only
            // created by InitializeComponent.
            InitializeComponent();
            component = draft;
            IsOwnedCheckBox.IsChecked = component.Bauseits;
            ProductGroupBox.Text = component.Produktgruppe;
            ManufacturerBox.Text = component.Hersteller;
            ManufacturerShortBox.Text = component.HerstellerKurz;
            SupplierBox.Text = component.Lieferant;
            QuantityBox.Text = component.Menge;
            MiscBox.Text = component.Sonstiges;
            RemarkBox.Text = component.Bemerkung;
            OrderNumberBox.Text = component.Bestellnummer;
            EanBox.Text = component.EAN;
            NameBox.Text = component.Bezeichnung;
            DescriptionBox.Text = component.Beschreibung;
            Reference1Box.Text = component.ZF1;
            Reference2Box.Text = component.ZF2;
            LvShortBox.Text = component.LvKurz;
            LvLongBox.Text = component.LvLang;
            PowerBox.Text = component.Leistung;
            VoltageBox.Text = component.Spannung;
            CurrentBox.Text = component.Strom;
            PositionTypeBox.Text = component.Positionsart;
            PriceBox.Text = component.EP;
            UnitBox.Text = component.Einheit;
            AreaBox.Text = component.Bereich;
            // The four category boxes show the record's Datei URL values through its getter
            // methods, and the closing handler stores them back through the matching setters.
            Category1Box.Text = component.GetDatei1URL();
            Category2Box.Text = component.GetDatei2URL();
            Category3Box.Text = component.GetDatei3URL();
            Category4Box.Text = component.GetDatei4URL();
            File1PathBox.Text = component.Datei1Pfad;
            File2PathBox.Text = component.Datei2Pfad;
            File3PathBox.Text = component.Datei3Pfad;
            File4PathBox.Text = component.Datei4Pfad;
            FX1Box.Text = component.FX1;
            FX2Box.Text = component.FX2;
            FX3Box.Text = component.FX3;
            FX4Box.Text = component.FX4;
            FX5Box.Text = component.FX5;
            FX6Box.Text = component.FX6;
            FX7Box.Text = component.FX7;
            FX8Box.Text = component.FX8;
            FX9Box.Text = component.FX9;
            FX10Box.Text = component.FX10;
            FX11Box.Text = component.FX11;
            FX12Box.Text = component.FX12;
            FX13Box.Text = component.FX13;
            FX14Box.Text = component.FX14;
            FX15Box.Text = component.FX15;
            // Choice lists are assigned after the texts. Each line fetches the CatalogStore
            // singleton again rather than keeping it in a local.
            ProductGroupBox.ItemsSource = (CatalogStore.GetInstance()).GetFiles();
            ManufacturerBox.ItemsSource = (CatalogStore.GetInstance()).GetHealth();
            ManufacturerShortBox.ItemsSource = (CatalogStore.GetInstance()).GetPsole();
            SupplierBox.ItemsSource = (CatalogStore.GetInstance()).GetLrStatus();
            MiscBox.ItemsSource = (CatalogStore.GetInstance()).GetRLogX();
            RemarkBox.ItemsSource = (CatalogStore.GetInstance()).GetRLog();
            Reference1Box.ItemsSource = (CatalogStore.GetInstance()).GetNis();
            Reference2Box.ItemsSource = (CatalogStore.GetInstance()).GetOffen();
            UnitBox.ItemsSource = (CatalogStore.GetInstance()).GetUnknown();
            AreaBox.ItemsSource = (CatalogStore.GetInstance()).GetRpex();
            PositionTypeBox.ItemsSource = (CatalogStore.GetInstance()).GetKasse();
            // All four category boxes get the same list, so each file slot offers the same
            // category choices.
            Category1Box.ItemsSource = (CatalogStore.GetInstance()).GetRdsAudit();
            Category2Box.ItemsSource = (CatalogStore.GetInstance()).GetRdsAudit();
            Category3Box.ItemsSource = (CatalogStore.GetInstance()).GetRdsAudit();
            Category4Box.ItemsSource = (CatalogStore.GetInstance()).GetRdsAudit();
            VoltageBox.ItemsSource = (CatalogStore.GetInstance()).GetLastZuweisung();
            // Captions the FX labels for the product group code just placed in ProductGroupBox on
            // the line that fills that box; an unknown code falls back to the default captions.
            LoadFxLabels(ProductGroupBox.Text);
        }
        private void OnWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Copies back in the same field pairs the constructor used, so a field edited here
            // reaches the record only if both places handle it.
            component.Bauseits = IsOwnedCheckBox.IsChecked.Value;
            component.Produktgruppe = ProductGroupBox.Text;
            component.Hersteller = ManufacturerBox.Text;
            component.HerstellerKurz = ManufacturerShortBox.Text;
            component.Lieferant = SupplierBox.Text;
            component.Menge = QuantityBox.Text;
            component.Sonstiges = MiscBox.Text;
            component.Bemerkung = RemarkBox.Text;
            component.Bestellnummer = OrderNumberBox.Text;
            component.EAN = EanBox.Text;
            component.Bezeichnung = NameBox.Text;
            component.Beschreibung = DescriptionBox.Text;
            component.ZF1 = Reference1Box.Text;
            component.ZF2 = Reference2Box.Text;
            component.LvKurz = LvShortBox.Text;
            component.LvLang = LvLongBox.Text;
            // The number, Schein and Funktion are not shown in this window. Every close resets
            // them to empty or false, whatever the record held before.
            component.SetNummer(string.Empty);
            component.Spannung = VoltageBox.Text;
            component.Strom = CurrentBox.Text;
            component.Leistung = PowerBox.Text;
            component.Schein = false;
            component.Einheit = UnitBox.Text;
            component.EP = PriceBox.Text;
            component.Bereich = AreaBox.Text;
            component.Positionsart = PositionTypeBox.Text;
            component.SetDatei1URL(Category1Box.Text);
            component.SetDatei2URL(Category2Box.Text);
            component.SetDatei3URL(Category3Box.Text);
            component.SetDatei4URL(Category4Box.Text);
            component.Datei1Pfad = File1PathBox.Text;
            component.Datei2Pfad = File2PathBox.Text;
            component.Datei3Pfad = File3PathBox.Text;
            component.Datei4Pfad = File4PathBox.Text;
            component.Funktion = string.Empty;
            component.FX1 = FX1Box.Text;
            component.FX2 = FX2Box.Text;
            component.FX3 = FX3Box.Text;
            component.FX4 = FX4Box.Text;
            component.FX5 = FX5Box.Text;
            component.FX6 = FX6Box.Text;
            component.FX7 = FX7Box.Text;
            component.FX8 = FX8Box.Text;
            component.FX9 = FX9Box.Text;
            component.FX10 = FX10Box.Text;
            component.FX11 = FX11Box.Text;
            component.FX12 = FX12Box.Text;
            component.FX13 = FX13Box.Text;
            component.FX14 = FX14Box.Text;
            component.FX15 = FX15Box.Text;
            // Writes a fixed resource text to the console after the record has been updated.
            Console.WriteLine(global::Resources.sj(1641650390));
        }
        /// <summary>
        /// Slot 1 browse: shows a single-file picker that only accepts existing files and paths. On
        /// OK the chosen file goes through CopyFileToRepository, with the manufacturer box and the
        /// first category box naming the repository subfolders. The returned text, which may be a
        /// repository-relative path, the original path or empty, replaces File1PathBox.
        /// </summary>
        public void OnBrowseFile1Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = global::Resources.sj(1641650370);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = global::Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = global::Resources.sj(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    File1PathBox.Text = CopyFileToRepository(ContextHolder.GetCurrent().GetDataPath(), dialog.FileName, Path.GetFileName(dialog.FileName), ManufacturerBox.Text, Category1Box.Text);
                }
            }
            catch
            {
            }
            // Brings this window back to the front after the picker and any message boxes close.
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens whatever File1PathBox holds, expanding a repository-relative path against the
        /// current data path.
        /// </summary>
        private void OnOpenFile1Click(object sender, RoutedEventArgs e)
        {
            OpenTarget(ContextHolder.GetCurrent().GetDataPath(), File1PathBox.Text);
        }
        /// <summary>
        /// Same as slot 1, but the result goes to File2PathBox and Category2Box supplies the
        /// category folder.
        /// </summary>
        private void OnBrowseFile2Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = global::Resources.sj(1641650370);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = global::Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = global::Resources.sj(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    File2PathBox.Text = CopyFileToRepository(ContextHolder.GetCurrent().GetDataPath(), dialog.FileName, Path.GetFileName(dialog.FileName), ManufacturerBox.Text, Category2Box.Text);
                }
            }
            catch
            {
            }
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the slot 2 path through OpenTarget.
        /// </summary>
        private void OnOpenFile2Click(object sender, RoutedEventArgs e)
        {
            OpenTarget(ContextHolder.GetCurrent().GetDataPath(), File2PathBox.Text);
        }
        /// <summary>
        /// Same as slot 1, but the result goes to File3PathBox and Category3Box supplies the
        /// category folder.
        /// </summary>
        private void OnBrowseFile3Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = global::Resources.sj(1641650370);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = global::Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = global::Resources.sj(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    File3PathBox.Text = CopyFileToRepository(ContextHolder.GetCurrent().GetDataPath(), dialog.FileName, Path.GetFileName(dialog.FileName), ManufacturerBox.Text, Category3Box.Text);
                }
            }
            catch
            {
            }
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the slot 3 path through OpenTarget.
        /// </summary>
        private void OnOpenFile3Click(object sender, RoutedEventArgs e)
        {
            OpenTarget(ContextHolder.GetCurrent().GetDataPath(), File3PathBox.Text);
        }
        /// <summary>
        /// Same as slot 1, but the result goes to File4PathBox and Category4Box supplies the
        /// category folder.
        /// </summary>
        private void OnBrowseFile4Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = global::Resources.sj(1641650370);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = global::Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = global::Resources.sj(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    File4PathBox.Text = CopyFileToRepository(ContextHolder.GetCurrent().GetDataPath(), dialog.FileName, Path.GetFileName(dialog.FileName), ManufacturerBox.Text, Category4Box.Text);
                }
            }
            catch
            {
            }
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the slot 4 path through OpenTarget.
        /// </summary>
        private void OnOpenFile4Click(object sender, RoutedEventArgs e)
        {
            OpenTarget(ContextHolder.GetCurrent().GetDataPath(), File4PathBox.Text);
        }
        /// <summary>
        /// Looks up the product group whose Code equals the given text and captions each FX label
        /// with that group's FX text plus a fixed suffix. If no group matches, First throws
        /// InvalidOperationException. The catch then sets the same default captions ClearFxLabels
        /// uses. For example, an empty or mistyped code such as "XY" leaves all fifteen labels on
        /// their defaults.
        /// </summary>
        public void LoadFxLabels(string code)
        {
            try
            {
                // If several groups share the code, only the first in the list is used.
                FeatureRecord group = CatalogStore.GetInstance().GetProduktgruppen().Where(item => item.Code == code).First();
                FX1Label.Content = group.FX1 + global::Resources.sj(1641650404);
                FX2Label.Content = group.FX2 + global::Resources.sj(1641650194);
                FX3Label.Content = group.FX3 + global::Resources.sj(1641650176);
                FX4Label.Content = group.FX4 + global::Resources.sj(1641650238);
                FX5Label.Content = group.FX5 + global::Resources.sj(1641650220);
                FX6Label.Content = group.FX6 + global::Resources.sj(1641650266);
                FX7Label.Content = group.FX7 + global::Resources.sj(1641650248);
                FX8Label.Content = group.FX8 + global::Resources.sj(1641650246);
                FX9Label.Content = group.FX9 + global::Resources.sj(1641650292);
                FX10Label.Content = group.FX10 + global::Resources.sj(1641650274);
                FX11Label.Content = group.FX11 + global::Resources.sj(1641650577);
                FX12Label.Content = group.FX12 + global::Resources.sj(1641650560);
                FX13Label.Content = group.FX13 + global::Resources.sj(1641650623);
                FX14Label.Content = group.FX14 + global::Resources.sj(1641650606);
                FX15Label.Content = group.FX15 + global::Resources.sj(1641650653);
            }
            catch
            {
                // Reached on a failed lookup or any exception while setting the captions above. It
                // can overwrite labels that were already captioned from the group.
                FX1Label.Content = global::Resources.sj(1641623954);
                FX2Label.Content = global::Resources.sj(1641623948);
                FX3Label.Content = global::Resources.sj(1641623942);
                FX4Label.Content = global::Resources.sj(1641623984);
                FX5Label.Content = global::Resources.sj(1641623978);
                FX6Label.Content = global::Resources.sj(1641623972);
                FX7Label.Content = global::Resources.sj(1641624030);
                FX8Label.Content = global::Resources.sj(1641624008);
                FX9Label.Content = global::Resources.sj(1641624002);
                FX10Label.Content = global::Resources.sj(1641650636);
                FX11Label.Content = global::Resources.sj(1641624055);
                FX12Label.Content = global::Resources.sj(1641624034);
                FX13Label.Content = global::Resources.sj(1641623837);
                FX14Label.Content = global::Resources.sj(1641623816);
                FX15Label.Content = global::Resources.sj(1641623811);
            }
        }
        /// <summary>
        /// Puts all fifteen FX labels back to the default captions, the same values LoadFxLabels
        /// uses when no group matches.
        /// </summary>
        public void ClearFxLabels()
        {
            FX1Label.Content = global::Resources.sj(1641623954);
            FX2Label.Content = global::Resources.sj(1641623948);
            FX3Label.Content = global::Resources.sj(1641623942);
            FX4Label.Content = global::Resources.sj(1641623984);
            FX5Label.Content = global::Resources.sj(1641623978);
            FX6Label.Content = global::Resources.sj(1641623972);
            FX7Label.Content = global::Resources.sj(1641624030);
            FX8Label.Content = global::Resources.sj(1641624008);
            FX9Label.Content = global::Resources.sj(1641624002);
            FX10Label.Content = global::Resources.sj(1641650636);
            FX11Label.Content = global::Resources.sj(1641624055);
            FX12Label.Content = global::Resources.sj(1641624034);
            FX13Label.Content = global::Resources.sj(1641623837);
            FX14Label.Content = global::Resources.sj(1641623816);
            FX15Label.Content = global::Resources.sj(1641623811);
        }
        /// <summary>
        /// Captions refresh only when focus leaves the product group box, not on each keystroke or
        /// selection change.
        /// </summary>
        private void OnProductGroupLostFocus(object sender, RoutedEventArgs e)
        {
            LoadFxLabels(ProductGroupBox.Text);
        }
        /// <summary>
        /// Asks whether to store the picked file in the repository. With Yes, the file is copied to
        /// repositoryPath, then the manufacturer folder, then the category folder, then fileName,
        /// and the returned path leaves out repositoryPath. With No, the absolute sourcePath is
        /// returned unchanged. Any exception, including a failed copy, returns an empty string,
        /// which the browse handlers then write into the path box.
        /// </summary>
        public string CopyFileToRepository(string repositoryPath, string sourcePath, string fileName, string manufacturer, string category)
        {
            try
            {
                // A one-character manufacturer equal to the given resource text is replaced by a
                // default folder name, and an empty one gets the same default on the next line.
                // For example, an empty ManufacturerBox puts the file under the default
                // manufacturer folder.
                manufacturer = manufacturer.Length == 1 && manufacturer.Contains(global::Resources.sj(1641629598)) ? global::Resources.sj(1641628641) : manufacturer;
                manufacturer = manufacturer.Length > 0 ? manufacturer : global::Resources.sj(1641628641);
                // Category gets the same treatment as manufacturer, but with its own default
                // folder name.
                category = category.Length == 1 && category.Contains(global::Resources.sj(1641629598)) ? global::Resources.sj(1641614433) : category;
                category = category.Length > 0 ? category : global::Resources.sj(1641614433);
                // targetFile is targetDirectory with fileName appended, since both are built from
                // the same pieces in the same order.
                string targetFile = repositoryPath + global::Resources.sj(1641650667) + manufacturer + global::Resources.sj(1641615171) + category + global::Resources.sj(1641615171) + fileName;
                string targetDirectory = repositoryPath + global::Resources.sj(1641650667) + manufacturer + global::Resources.sj(1641615171) + category + global::Resources.sj(1641615171);
                // The returned path has a different leading piece where repositoryPath and its
                // separator stood, and OpenTarget later expands such paths against the data path.
                string relativePath = global::Resources.sj(1641650459) + manufacturer + global::Resources.sj(1641615171) + category + global::Resources.sj(1641615171) + fileName;
                string result = string.Empty;
                Style messageBoxStyle;
                // One style sets the button captions, a white caption, the font and the
                // background, and it is reused for both prompts below.
                messageBoxStyle = new Style();
                messageBoxStyle.Setters.Add(new Setter(MessageBox.YesButtonContentProperty, global::Resources.sj(1641648193)));
                messageBoxStyle.Setters.Add(new Setter(MessageBox.NoButtonContentProperty, global::Resources.sj(1641648250)));
                messageBoxStyle.Setters.Add(new Setter(MessageBox.OkButtonContentProperty, global::Resources.sj(1641648245)));
                messageBoxStyle.Setters.Add(new Setter(WindowControl.CaptionForegroundProperty, Brushes.White));
                messageBoxStyle.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(global::Resources.sj(1641623041))));
                messageBoxStyle.Setters.Add(new Setter(WindowControl.WindowBackgroundProperty, (SolidColorBrush)new BrushConverter().ConvertFrom(global::Resources.sj(1641623088))));
                // The first prompt shows the relative path the file would get; only Yes leads to
                // any copying.
                MessageBoxResult answer = MessageBox.Show(global::Resources.sj(1641650455) + relativePath, global::Resources.sj(1641648552), MessageBoxButton.YesNo, MessageBoxImage.None, messageBoxStyle);
                if (answer == MessageBoxResult.Yes)
                {
                    // CreateDirectory also creates missing parent folders, so new manufacturer and
                    // category folders appear in one step.
                    if (!Directory.Exists(targetDirectory))
                    {
                        Directory.CreateDirectory(targetDirectory);
                    }
                    // For an existing target, Yes overwrites it in place (unless it is the source). No
                    // keeps the file already in the repository but still returns the relative
                    // path, so the field points to the older copy, not the file just picked.
                    if (File.Exists(targetFile))
                    {
                        // Second prompt, shown only when a file with this name already exists in
                        // the target folder.
                        answer = MessageBox.Show(global::Resources.sj(1641650468) + relativePath, global::Resources.sj(1641648616), MessageBoxButton.YesNo, MessageBoxImage.None, messageBoxStyle);
                        if (answer == MessageBoxResult.Yes)
                        {
                            FileCopy.Overwrite(sourcePath, targetFile);
                            result = relativePath;
                        }
                        else
                        {
                            result = relativePath;
                        }
                    }
                    else
                    {
                        // The target is known not to exist at this point, so File.Copy's default
                        // of refusing to overwrite does not apply.
                        File.Copy(sourcePath, targetFile);
                        result = relativePath;
                    }
                }
                else
                {
                    // Declining the first prompt keeps the file where it is, and the path box gets
                    // its full original path.
                    result = sourcePath;
                }
                Focus();
                Activate();
                return result;
            }
            catch (Exception)
            {
                Focus();
                Activate();
                return string.Empty;
            }
        }
        /// <summary>
        /// Checks the target for two repository markers in turn. The first marker found is
        /// replaced, every occurrence of it, by repositoryPath plus a separator, and the result is
        /// opened. Text without either marker is opened as it stands. UseShellExecute lets the
        /// operating system pick the handler, so documents open in their associated program. Any
        /// failure, such as an empty or missing path, is caught, and focus returns to this window
        /// either way.
        /// </summary>
        public void OpenTarget(string repositoryPath, string target)
        {
            try
            {
                if (target.Contains(global::Resources.sj(1641649891)))
                {
                    string prefix = repositoryPath + global::Resources.sj(1641650556);
                    target = target.Replace(global::Resources.sj(1641649891), prefix);
                    Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                }
                else if (target.Contains(global::Resources.sj(1641650539)))
                {
                    string prefix = repositoryPath + global::Resources.sj(1641650556);
                    target = target.Replace(global::Resources.sj(1641650539), prefix);
                    Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                }
                else
                {
                    Process.Start(new ProcessStartInfo(target) { UseShellExecute = true });
                }
                // Restores focus after the started program may have taken it.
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
        /// Setting Handled to true drops the typed text before it reaches the box. Input that
        /// matches the pattern is therefore rejected, and everything else goes through.
        /// </summary>
        private void OnCurrentPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(global::Resources.sj(1641650535)).IsMatch(e.Text);
        }
        /// <summary>
        /// Power uses the same pattern and rule as the current box.
        /// </summary>
        private void OnPowerPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(global::Resources.sj(1641650535)).IsMatch(e.Text);
        }
        /// <summary>
        /// Quantity uses the same pattern and rule as the current box.
        /// </summary>
        private void OnQuantityPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(global::Resources.sj(1641650535)).IsMatch(e.Text);
        }
        /// <summary>
        /// Price uses the same pattern and rule as the current box.
        /// </summary>
        private void OnPricePreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex(global::Resources.sj(1641650535)).IsMatch(e.Text);
        }
        /// <summary>
        /// Escape anywhere in the window closes it through Close, which raises the Closing event
        /// just like the title bar button does.
        /// </summary>
        private void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
