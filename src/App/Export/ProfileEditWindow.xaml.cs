/*
 * Dialog for editing a FileAction. The constructor copies the action's fields into the controls
 * and loads the function and file type lists from CatalogStore. On closing or Escape, the control
 * values are written back into the same action, with Name cleared. A file picked through
 * BrowseFile is offered by CopyFile for copying into a file-type subfolder of the current storage
 * folder, and the result becomes the path. OpenTarget expands placeholders in the path and starts
 * it through the shell, while AddButton_Click takes function and path from a FileBrowserWindow and
 * resets the rest.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace App.Export
{
    /// <summary>
    /// Interaktionslogik für ProfileEditWindow.xaml
    /// </summary>
    public sealed partial class ProfileEditWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region [-----private Deklarationen-----]

        /// <summary>
        /// Holds the action given to the constructor; both the closing handler and the Escape
        /// handler write the edited values into this object.
        /// </summary>
        private FileAction action = new FileAction();

        #endregion

        #region Konstruktor

        /// <summary>
        /// Startet einen neuen ProfileEditWindow-Dialog.
        /// </summary>
        /// <param name="data">Objekt vom Typ "FileAction" als ref-Parameter. Darin befinden sich alle funktionsbezogenen Daten.</param>
        public ProfileEditWindow(ref FileAction data)
        {
            InitializeComponent();
            this.action = data;
            DescriptionBox.Text = this.action.Beschreibung;
            FunctionCombo.Text = this.action.Funktion;
            // File type and subfolder flag are read through getter methods; the closing handler
            // writes them back through the matching setters.
            FolderCombo.Text = this.action.GetFileType();
            PathBox.Text = this.action.Pfad;


            ReplaceNameCheck.IsChecked = this.action.DateiNameErsetzen;
            AppendNameCheck.IsChecked = this.action.DateiNameAnfuegen;
            SubfolderCheck.IsChecked = this.action.GetCreateSubfolder();
            this.FunctionCombo.ItemsSource = CatalogStore.GetInstance().GetFunctions();
            this.FolderCombo.ItemsSource = CatalogStore.GetInstance().GetFileTypes();
        }

        #endregion 

        #region [-----Events und Ereignisroutinen-----]

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Name is cleared on every close; description, function, file type, path and the three
            // flags are taken from the controls.
            this.action.Name = string.Empty;
            this.action.Beschreibung = DescriptionBox.Text;
            this.action.Funktion = FunctionCombo.Text;
            this.action.SetFileType(FolderCombo.Text);
            this.action.Pfad = PathBox.Text;
            this.action.DateiNameErsetzen = ReplaceNameCheck.IsChecked.Value;
            this.action.DateiNameAnfuegen = AppendNameCheck.IsChecked.Value;
            this.action.SetCreateSubfolder(SubfolderCheck.IsChecked.Value); 
        }

        /// <summary>
        /// Öffnet ein Fenster, um eine Datei auszuwählen.
        /// </summary>
        public void BrowseFile(object sender, RoutedEventArgs e)
        {
            // Exceptions from the picker are swallowed, leaving the path box unchanged; CopyFile
            // handles its own errors.
            try
            {
                CommonOpenFileDialog dialog = new CommonOpenFileDialog();
                dialog.Title = global::Resources.GetString(1641650370);
                // Picker for one existing file; initial and default directory both come from the
                // same resource string.
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = global::Resources.GetString(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = global::Resources.GetString(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The copy target subfolder comes from the file type combo. On refusal the
                    // absolute source path is returned, on error an
                    // empty string, and either is shown in the path box.
                    string pfad = CopyFile(ContextHolder.GetCurrent().GetStorageFolder(), dialog.FileName, System.IO.Path.GetFileName(dialog.FileName), FolderCombo.Text);
                    PathBox.Text = pfad;
                }
            }
            catch
            { }
            // Brings this window back to the front after the modal file dialog and any message
            // boxes.
            this.Focus();
            this.Activate();
        }
         
        /// <summary>
        /// Öffnet das im Pfad hinterlegte Ziel.
        /// </summary>
        private void OpenButton_Click(object sender, RoutedEventArgs e)
        {
            // The storage folder of the current context is passed as the value for the first
            // placeholder in the path.
            OpenTarget(ContextHolder.GetCurrent().GetStorageFolder(), PathBox.Text);
        }

        

        /// <summary>
        /// Legt fest, dass der Dateiname ersetzt wird.
        /// </summary>
        private void ReplaceNameCheck_Checked(object sender, RoutedEventArgs e)
        {
            // Replacing and appending the file name exclude each other: checking one box clears
            // the other.
            this.AppendNameCheck.IsChecked = false; 
        }

        /// <summary>
        /// Legt fest, dass der Dateiname ergaenzt wird.
        /// </summary>
        private void AppendNameCheck_Checked(object sender, RoutedEventArgs e)
        {
            // Counterpart of ReplaceNameCheck_Checked, so at most one of the two boxes stays
            // checked.
            this.ReplaceNameCheck.IsChecked = false;
        }

        /// <summary>
        /// Kopiert eine ausgewählte Datei nach Rückfrage in den Keyholderordner.
        /// </summary>
        /// <param name="keyholderPfad">String. Pfad des Ordners, in welchen die ausgewählte Datei kopiert werden soll.</param>
        /// <param name="projektPfad">String. Pfad, an welchem sich die ausgewählte Datei befindet.</param>
        /// <param name="dateiname">String. Name der ausgewählten Datei.</param>
        /// <param name="dateityp">String. Unterordner, in den die Datei kopiert wird.</param>
        /// <returns>String. Relativer Pfad der kopierten Datei, der ursprüngliche Pfad bei Ablehnung oder eine leere Zeichenfolge bei einem Fehler.</returns>
        public string CopyFile(string keyholderPfad, string projektPfad, string dateiname, string dateityp)
        {
            try
            {
                // A one-character file type containing a particular resource string is mapped to
                // the default subfolder name, and an empty type also falls back to it; for
                // example, an empty combo text yields the default subfolder.
                dateityp = dateityp.Length == 1 && dateityp.Contains(global::Resources.GetString(1641629598)) ? global::Resources.GetString(1641614433) : dateityp;
                dateityp = dateityp.Length > 0 ? dateityp : global::Resources.GetString(1641614433);

                // zielPfad is the full target file path in the type subfolder of the storage
                // folder, and quellPfad is that subfolder alone, created below when missing.
                // dateinameKomplett is the prefixed relative path that is shown in the questions
                // and returned.
                string zielPfad = keyholderPfad + global::Resources.GetString(1641651754) + dateityp + global::Resources.GetString(1641615171) + dateiname;
                string quellPfad = keyholderPfad + global::Resources.GetString(1641651754) + dateityp + global::Resources.GetString(1641615171);
                string dateinameKomplett = global::Resources.GetString(1641650459) + dateityp + global::Resources.GetString(1641615171) + dateiname;
                string rueckgabe = string.Empty;
                // Style for the Xceed message boxes: button captions, white caption text, a font
                // and a background brush parsed from a resource string. A parse failure lands in
                // the catch and yields an empty result.
                var style = new Style();
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.YesButtonContentProperty, global::Resources.GetString(1641648193)));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.NoButtonContentProperty, global::Resources.GetString(1641648250)));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, global::Resources.GetString(1641648245)));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.CaptionForegroundProperty, Brushes.White));
                style.Setters.Add(new Setter(Control.FontFamilyProperty, new FontFamily(global::Resources.GetString(1641623041))));

                var brush = (SolidColorBrush)new BrushConverter().ConvertFrom(global::Resources.GetString(1641623088));
                style.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.WindowBackgroundProperty, brush));
                // The first question asks whether to copy; answering No returns the source path
                // unchanged.
                var KeyHolderResult = Xceed.Wpf.Toolkit.MessageBox.Show(global::Resources.GetString(1641651804) + dateinameKomplett, global::Resources.GetString(1641648552), MessageBoxButton.YesNo, MessageBoxImage.None, style);
                if (KeyHolderResult == MessageBoxResult.Yes)
                {
                    if (!Directory.Exists(quellPfad))
                    {
                        Directory.CreateDirectory(quellPfad);
                    }
                    // An existing target triggers a second question. Either answer returns the
                    // relative path, but only Yes replaces the file through FileCopy.Overwrite,
                    // while No keeps the existing file.
                    if (File.Exists(zielPfad))
                    {
                        var confirmationResult = Xceed.Wpf.Toolkit.MessageBox.Show(global::Resources.GetString(1641651819) + dateinameKomplett, global::Resources.GetString(1641648616), MessageBoxButton.YesNo, MessageBoxImage.None, style);
                        if (confirmationResult == MessageBoxResult.Yes)
                        {
                            FileCopy.Overwrite(projektPfad, zielPfad);
                            rueckgabe = dateinameKomplett;
                        }
                        else
                        {
                            rueckgabe = dateinameKomplett;
                        }
                    }
                    else
                    {
                        File.Copy(projektPfad, zielPfad);
                        rueckgabe = dateinameKomplett;
                    }
                }
                else
                {
                    rueckgabe = projektPfad;
                }
                this.Focus();
                this.Activate();
                return rueckgabe;
            }
            catch (Exception)
            {
                this.Focus();
                this.Activate();
                // Errors from creating the folder, copying or showing the boxes all map to an
                // empty string, which BrowseFile then writes into the path box.
                return string.Empty;
            }

        }

        /// <summary>     
        /// Startet das hinterlegte Ziel, nachdem die Platzhalter durch die zugehörigen Ordnerpfade ersetzt wurden.
        /// </summary>
        /// <param name="projektname">String. Ordnerpfad, der für den ersten Platzhalter eingesetzt wird.</param>
        /// <param name="zustellerkonfiguration">
        /// String. Pfad oder Befehl des zu startenden Ziels.
        /// </param>
        public void OpenTarget(string projektname, string zustellerkonfiguration)
        {
            try
            {
                // Two placeholders are expanded in turn: the first becomes projektname plus a
                // suffix, the second the session's download folder plus the same suffix, with
                // every occurrence replaced.
                if (zustellerkonfiguration.Contains(global::Resources.GetString(1641649891)))
                {
                    string quellpfad = projektname + global::Resources.GetString(1641649509);
                    zustellerkonfiguration = zustellerkonfiguration.Replace(global::Resources.GetString(1641649891), quellpfad);
                }
                if (zustellerkonfiguration.Contains(global::Resources.GetString(1641650539)))
                {
                    string quellpfad = AppSession.GetInstance().GetDownloadFolder() + global::Resources.GetString(1641649509);
                    zustellerkonfiguration = zustellerkonfiguration.Replace(global::Resources.GetString(1641650539), quellpfad);
                }
                // UseShellExecute lets the shell open the expanded string with its associated
                // program, so it may name a file, a folder or anything else the shell can start;
                // start failures are swallowed below.
                Process.Start(new ProcessStartInfo(zustellerkonfiguration) { UseShellExecute = true });
                this.Focus();
                this.Activate();
            }
            catch
            {
                this.Focus();
                this.Activate();
            }
        }

        /// <summary>
        /// Öffnet die Auswahl einer Funktion, übernimmt Funktion und Pfad und setzt alle übrigen Inhalte im Fenster zurück.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // The browser starts with an empty path and a preset function; both fields are read
            // back from aidata after ShowDialog returns.
            BrowseResult aidata = new BrowseResult();
            aidata.Pfad = string.Empty;
            aidata.Funktion = global::Resources.GetString(1641615105);
            FileBrowserWindow fileBrowser = new FileBrowserWindow(ref aidata);
            fileBrowser.ShowDialog();

            // Function and path are taken from aidata however the browser was closed, while
            // description, file type and the three flags are reset.
            this.DescriptionBox.Text = string.Empty;
            this.FunctionCombo.Text = aidata.Funktion;
            this.FolderCombo.Text = string.Empty;
            this.PathBox.Text = aidata.Pfad;


            this.ReplaceNameCheck.IsChecked = false;
            this.AppendNameCheck.IsChecked = false;
            this.SubfolderCheck.IsChecked = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape writes back the same values as Window_Closing and then closes, so pressing
            // Escape keeps the edits.
            if (e.Key == Key.Escape)
            {
                this.action.Name = string.Empty; 
                this.action.Beschreibung = DescriptionBox.Text;
                this.action.Funktion = FunctionCombo.Text;
                this.action.SetFileType(FolderCombo.Text);
                this.action.Pfad = PathBox.Text;
                this.action.DateiNameErsetzen = ReplaceNameCheck.IsChecked.Value;
                this.action.DateiNameAnfuegen = AppendNameCheck.IsChecked.Value;
                this.action.SetCreateSubfolder(SubfolderCheck.IsChecked.Value);
                this.Close();
            }
        }

        #endregion
    }
    
}
