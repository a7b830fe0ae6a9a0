/*
 * Handles the article part of the export window: four file rows, plus editors for functions,
 * cables and optional products. Each browse handler passes the picked file to CopyDataFile and
 * shows the text it returns. Each open handler passes that text back to OpenLink. The three grids
 * are bound to the list fields Functions, cables2 and OptionalProducts. Every add, edit, remove or
 * import changes the list first and then rebinds the grid. The editor windows receive a draft
 * object by ref, and its fields are copied back after the modal dialog returns. A selected cable
 * or function can also be appended to an XML file in the data folder.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Lets the user pick one existing file and calls CopyDataFile with the project folder, the
        /// full picked path, its bare file name and the current texts of ModeCombo and FileCombo1.
        /// FilePathBox1 then shows CopyDataFile's return value, which need not be the picked path.
        /// </summary>
        public void OnBrowseFile1Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Configured for single existing files only. Folders and non-file-system items are
                // excluded, and the path must exist with valid names before Ok is accepted. The
                // initial and default directories both come from the same string table entry.
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                {
                    Title = StringTable.GetString(1641650370),
                    IsFolderPicker = false,
                    InitialDirectory = StringTable.GetString(1641622296),
                    AddToMostRecentlyUsedList = true,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = StringTable.GetString(1641622296),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };
                // Only an Ok result leads to a copy; when the dialog is cancelled, FilePathBox1
                // keeps whatever it held before.
                if (commonOpenFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    // Path.GetFileName drops the directory part, so a pick of C:\in\plan.pdf
                    // passes "plan.pdf" as the name argument, while the full path is still passed
                    // as the source to read from.
                    FilePathBox1.Text = CopyDataFile(ContextHolder.GetCurrent().GetProjectFolder(), commonOpenFileDialog.FileName, System.IO.Path.GetFileName(commonOpenFileDialog.FileName), ModeCombo.Text, FileCombo1.Text);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from building or showing the dialog or from the copy is reported
                // with the exception message as the caption and the stack trace as the body.
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // After the modal file dialog closes, this window requests focus and activation so it
            // comes back to the front. This runs whether or not an exception occurred above.
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the value stored in FilePathBox1, resolved against the project folder by OpenLink.
        /// It is the same text that the first browse handler wrote there from CopyDataFile's
        /// result.
        /// </summary>
        private void OnOpenFile1Click(object sender, RoutedEventArgs e)
        {
            OpenLink(ContextHolder.GetCurrent().GetProjectFolder(), FilePathBox1.Text);
        }
        /// <summary>
        /// Follows the first browse handler step by step, with two differences: the result goes to
        /// ChannelText, and ChannelCombo's text is the last argument. An exception here ends the
        /// handler without a message box.
        /// </summary>
        private void OnBrowseFile2Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                {
                    Title = StringTable.GetString(1641650370),
                    IsFolderPicker = false,
                    InitialDirectory = StringTable.GetString(1641622296),
                    AddToMostRecentlyUsedList = true,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = StringTable.GetString(1641622296),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };
                // As in the first row, only an Ok result continues to the copy; otherwise
                // ChannelText is left unchanged.
                if (commonOpenFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    // ChannelCombo rather than a FileCombo selects the last argument for this row,
                    // so the second row pairs with the channel controls.
                    ChannelText.Text = CopyDataFile(ContextHolder.GetCurrent().GetProjectFolder(), commonOpenFileDialog.FileName, System.IO.Path.GetFileName(commonOpenFileDialog.FileName), ModeCombo.Text, ChannelCombo.Text);
                }
            }
            catch
            {
            }
            // The window is brought back to the front after the dialog, as in the first row.
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens what ChannelText currently holds, which is the value written by the second browse
        /// handler or typed in by hand.
        /// </summary>
        private void OnOpenFile2Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenLink(ContextHolder.GetCurrent().GetProjectFolder(), ChannelText.Text);
        }
        /// <summary>
        /// Third file row: same dialog settings, with the result stored in FilePathBox3 and
        /// FileCombo3's text as the last CopyDataFile argument.
        /// </summary>
        private void OnBrowseFile3Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                {
                    Title = StringTable.GetString(1641650370),
                    IsFolderPicker = false,
                    InitialDirectory = StringTable.GetString(1641622296),
                    AddToMostRecentlyUsedList = true,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = StringTable.GetString(1641622296),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };
                if (commonOpenFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    // The mode argument is always ModeCombo's text, shared by all four rows; only
                    // the last argument and the target box differ per row.
                    FilePathBox3.Text = CopyDataFile(ContextHolder.GetCurrent().GetProjectFolder(), commonOpenFileDialog.FileName, System.IO.Path.GetFileName(commonOpenFileDialog.FileName), ModeCombo.Text, FileCombo3.Text);
                }
            }
            catch
            {
            }
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the value held in FilePathBox3 relative to the project folder.
        /// </summary>
        private void OnOpenFile3Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenLink(ContextHolder.GetCurrent().GetProjectFolder(), FilePathBox3.Text);
        }
        /// <summary>
        /// Fourth file row, with the same flow as the third but bound to FilePathBox4 and
        /// FileCombo4.
        /// </summary>
        private void OnBrowseFile4Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog
                {
                    Title = StringTable.GetString(1641650370),
                    IsFolderPicker = false,
                    InitialDirectory = StringTable.GetString(1641622296),
                    AddToMostRecentlyUsedList = true,
                    AllowNonFileSystemItems = false,
                    DefaultDirectory = StringTable.GetString(1641622296),
                    EnsureFileExists = true,
                    EnsurePathExists = true,
                    EnsureReadOnly = false,
                    EnsureValidNames = true,
                    Multiselect = false,
                    ShowPlacesList = true
                };
                if (commonOpenFileDialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    FilePathBox4.Text = CopyDataFile(ContextHolder.GetCurrent().GetProjectFolder(), commonOpenFileDialog.FileName, System.IO.Path.GetFileName(commonOpenFileDialog.FileName), ModeCombo.Text, FileCombo4.Text);
                }
            }
            catch
            {
            }
            Focus();
            Activate();
        }
        /// <summary>
        /// Opens the value held in FilePathBox4 relative to the project folder.
        /// </summary>
        private void OnOpenFile4Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OpenLink(ContextHolder.GetCurrent().GetProjectFolder(), FilePathBox4.Text);
        }
        private void OnEditFunctionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The same EditFunction is reached from the grid double-click handler, so both paths
            // share one selection check.
            EditFunction();
        }
        private void OnAddFunctionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddFunction();
        }
        /// <summary>
        /// Removes the selected data point from Functions; without a selection nothing changes.
        /// </summary>
        private void OnRemoveFunctionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (FunctionGrid.SelectedItem != null)
            {
                // The cast assumes every grid row is a DataPoint, which holds because the grid's
                // ItemsSource is always the Functions list.
                Functions.Remove((DataPoint)FunctionGrid.SelectedItem);
                // Functions is a plain List, which raises no change notifications. Setting
                // ItemsSource to null and then back forces the grid to re-read it; assigning the
                // same reference again without the null step would not refresh the rows.
                FunctionGrid.ItemsSource = null;
                FunctionGrid.ItemsSource = Functions;
            }
        }
        private void OnClearFunctionsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Empties the whole list without asking; the rebind that follows leaves the grid
            // showing no rows.
            Functions.Clear();
            FunctionGrid.ItemsSource = null;
            FunctionGrid.ItemsSource = Functions;
        }
        /// <summary>
        /// Builds a draft with default values and lets SignalEditorWindow edit it. The draft is
        /// then copied field by field into a new DataPoint, which is appended to Functions.
        /// </summary>
        public void AddFunction()
        {
            // Zähler, Art, Kommunikation and Typ start from string table entries; every other
            // field starts as an empty string.
            FunctionData draft = new FunctionData()
            {
                Vorzeichen = string.Empty,
                Zähler = StringTable.GetString(1641615105),
                Art = StringTable.GetString(1641613044),
                Kommunikation = StringTable.GetString(1641611747),
                Funktion = string.Empty,
                FunktionKurz = string.Empty,
                Typ = StringTable.GetString(1641645848),
                Bemerkung = string.Empty,
                Sonstiges = string.Empty,
                Funktion_Funktionsliste = string.Empty,
                Zusatzfeld = string.Empty,
                Signal = string.Empty
            };
            // draft is passed by ref, so the fields read below are whatever the editor left in it.
            // ShowDialog's return value is not read, so the copy and the add run however the
            // dialog was closed.
            new SignalEditorWindow(ref draft).ShowDialog();
            DataPoint dataPoint = new DataPoint();
            // Each new point gets an empty key and a freshly generated GUID string. Two points
            // with identical field values therefore still differ by GUID.
            dataPoint.SetKey(string.Empty);
            dataPoint.SetGuid(System.Guid.NewGuid().ToString());
            dataPoint.Art = draft.Art;
            dataPoint.Kommunikation = draft.Kommunikation;
            dataPoint.Funktion = draft.Funktion;
            dataPoint.FunktionKurz = draft.FunktionKurz;
            dataPoint.Vorzeichen = draft.Vorzeichen;
            dataPoint.Zähler = draft.Zähler;
            dataPoint.Typ = draft.Typ;
            dataPoint.Bemerkung = draft.Bemerkung;
            dataPoint.Sonstiges = draft.Sonstiges;
            dataPoint.Funktion_Funktionsliste = draft.Funktion_Funktionsliste;
            dataPoint.Zusatzfeld = draft.Zusatzfeld;
            dataPoint.Signal = draft.Signal;
            // The point is appended at the end of the list, and the grid is rebound so it appears
            // as the last row.
            Functions.Add(dataPoint);
            FunctionGrid.ItemsSource = null;
            FunctionGrid.ItemsSource = Functions;
        }
        /// <summary>
        /// Edits the selected data point through SignalEditorWindow and writes the results back
        /// into the same list entry.
        /// </summary>
        public void EditFunction()
        {
            if (FunctionGrid.SelectedItem != null)
            {
                // The index is taken from Functions itself; the grid is bound to that list, so the
                // selected object is found there. All write-backs below go through this index.
                int index = Functions.IndexOf((DataPoint)FunctionGrid.SelectedItem);
                DataPoint dataPoint = FunctionGrid.SelectedItem as DataPoint;
                // The draft copies every field of the point except Zähler, which is reset to the
                // same string table entry that AddFunction uses.
                FunctionData draft = new FunctionData()
                {
                    Vorzeichen = dataPoint.Vorzeichen,
                    Zähler = StringTable.GetString(1641615105),
                    Art = dataPoint.Art,
                    Kommunikation = dataPoint.Kommunikation,
                    Funktion = dataPoint.Funktion,
                    FunktionKurz = dataPoint.FunktionKurz,
                    Typ = dataPoint.Typ,
                    Bemerkung = dataPoint.Bemerkung,
                    Sonstiges = dataPoint.Sonstiges,
                    Funktion_Funktionsliste = dataPoint.Funktion_Funktionsliste,
                    Zusatzfeld = dataPoint.Zusatzfeld,
                    Signal = dataPoint.Signal
                };
                // As in AddFunction, the draft is edited by ref, and the write-back below runs
                // regardless of how the dialog was closed.
                new SignalEditorWindow(ref draft).ShowDialog();
                Functions[index].Vorzeichen = draft.Vorzeichen;
                // Zähler is set to the fixed entry again instead of being taken from the draft, so
                // any value entered for it in the editor is not kept.
                Functions[index].Zähler = StringTable.GetString(1641615105);
                Functions[index].Art = draft.Art;
                Functions[index].Kommunikation = draft.Kommunikation;
                Functions[index].Funktion = draft.Funktion;
                Functions[index].FunktionKurz = draft.FunktionKurz;
                Functions[index].Typ = draft.Typ;
                Functions[index].Bemerkung = draft.Bemerkung;
                Functions[index].Sonstiges = draft.Sonstiges;
                Functions[index].Funktion_Funktionsliste = draft.Funktion_Funktionsliste;
                Functions[index].Zusatzfeld = draft.Zusatzfeld;
                Functions[index].Signal = draft.Signal;
                // The rebind makes the grid show the changed fields, since the list itself raises
                // no notification when an element's fields change.
                FunctionGrid.ItemsSource = null;
                FunctionGrid.ItemsSource = Functions;
            }
        }
        /// <summary>
        /// A double-click edits the selected row. With no selection, for example a double-click on
        /// empty grid space, it returns without opening the editor.
        /// </summary>
        private void OnFunctionGridDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (FunctionGrid.SelectedItem == null)
            {
                return;
            }
            EditFunction();
        }
        private void OnImportFunctionsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Delegates to ImportFunctions, which lets SignalListWindow change the Functions list.
            ImportFunctions();
        }
        private void OnExportFunctionClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Delegates to ExportSelectedFunction, which appends the selected function to the
            // function XML file.
            ExportSelectedFunction();
        }
        private void OnImportCableItemsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Delegates to ImportCableItems, which lets CableEditorWindow change cables2.
            ImportCableItems();
        }
        private void OnSaveCableItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Delegates to SaveCableItem, which appends the selected cable to the cable XML file.
            SaveCableItem();
        }
        /// <summary>
        /// Appends the selected cable as one new element under the root of the cable XML file in
        /// the data folder. Without a selection it does nothing.
        /// </summary>
        public void SaveCableItem()
        {
            if (CableGrid.SelectedItem != null)
            {
                try
                {
                    Cable cable = CableGrid.SelectedItem as Cable;
                    // XAttribute rejects a null value, so each string field used below is replaced
                    // by an empty string first. This also changes the Cable object shown in the
                    // grid, not just a copy.
                    if (cable.Vorzeichen == null)
                    {
                        cable.Vorzeichen = string.Empty;
                    }
                    if (cable.Funktion == null)
                    {
                        cable.Funktion = string.Empty;
                    }
                    if (cable.StartPunkt == null)
                    {
                        cable.StartPunkt = string.Empty;
                    }
                    if (cable.Typ == null)
                    {
                        cable.Typ = string.Empty;
                    }
                    if (cable.Querschnitt == null)
                    {
                        cable.Querschnitt = string.Empty;
                    }
                    if (cable.Spannung == null)
                    {
                        cable.Spannung = string.Empty;
                    }
                    if (cable.Strom == null)
                    {
                        cable.Strom = string.Empty;
                    }
                    if (cable.Leistung == null)
                    {
                        cable.Leistung = string.Empty;
                    }
                    if (cable.Länge == null)
                    {
                        cable.Länge = string.Empty;
                    }
                    if (cable.Sonstiges == null)
                    {
                        cable.Sonstiges = string.Empty;
                    }
                    if (cable.Bemerkung == null)
                    {
                        cable.Bemerkung = string.Empty;
                    }
                    if (cable.Gruppe == null)
                    {
                        cable.Gruppe = string.Empty;
                    }
                    // The leading string.Empty adds empty text content, so the element is written
                    // with separate open and close tags rather than self-closed. The counter
                    // attribute gets the fixed string table entry, not the cable's own Zähler.
                    // Verbraucher is written as true or false by LINQ to XML.
                    XElement xelement1 = new XElement(StringTable.GetString(1641624176), new object[]
                    {
                        string.Empty,
                        new XAttribute(StringTable.GetString(1641613641), cable.Vorzeichen),
                        new XAttribute(StringTable.GetString(1641614321), StringTable.GetString(1641615105)),
                        new XAttribute(StringTable.GetString(1641613623), cable.Funktion),
                        new XAttribute(StringTable.GetString(1641624169), cable.StartPunkt),
                        new XAttribute(StringTable.GetString(1641613690), cable.Typ),
                        new XAttribute(StringTable.GetString(1641624474), cable.Querschnitt),
                        new XAttribute(StringTable.GetString(1641624460), cable.Spannung),
                        new XAttribute(StringTable.GetString(1641624507), cable.Strom),
                        new XAttribute(StringTable.GetString(1641624503), cable.Leistung),
                        new XAttribute(StringTable.GetString(1641624486), cable.Länge),
                        new XAttribute(StringTable.GetString(1641613668), cable.Bemerkung),
                        new XAttribute(StringTable.GetString(1641613684), cable.Sonstiges),
                        new XAttribute(StringTable.GetString(1641612688), cable.Gruppe),
                        new XAttribute(StringTable.GetString(1641624530), cable.Verbraucher)
                    });
                    // The whole file is loaded, the new element is added after the existing
                    // children of its root, and the file is rewritten at the same path. If loading
                    // fails, LoadCableDocument has already shown a message and nothing is saved.
                    XElement xelement2 = LoadCableDocument();
                    if (xelement2 == null)
                    {
                        return;
                    }
                    xelement2.Add(xelement1);
                    // The save path is built from the same data folder and file name entry that
                    // LoadCableDocument reads, so the element goes back into the file it was
                    // loaded from.
                    xelement2.Save(ContextHolder.GetCurrent().GetDataFolder() + StringTable.GetString(1641651181));
                }
                catch (System.Exception)
                {
                }
            }
        }
        public void ImportCableItems()
        {
            // cables2 is passed by ref, so CableEditorWindow may add to the list or replace it
            // entirely. The grid is rebound afterwards to whatever cables2 refers to at that
            // point.
            new CableEditorWindow(ref cables2).ShowDialog();
            CableGrid.ItemsSource = null;
            CableGrid.ItemsSource = cables2;
        }
        /// <summary>
        /// Appends the selected function as one element to the function XML file in the data
        /// folder, in the same way SaveCableItem handles cables.
        /// </summary>
        public void ExportSelectedFunction()
        {
            if (FunctionGrid.SelectedItem != null)
            {
                try
                {
                    // The data point is looked up in Functions through the selected object's
                    // index, so the values written are the list entry's current ones.
                    int index = Functions.IndexOf((DataPoint)FunctionGrid.SelectedItem);
                    DataPoint dataPoint = Functions[index];
                    // The first two attributes are always written empty, and Zähler is taken from
                    // the data point itself. Funktion, Vorzeichen, Zähler, Typ, Sonstiges and
                    // Bemerkung use the same attribute name entries as SaveCableItem.
                    XElement xelement1 = new XElement(StringTable.GetString(1641624154), new object[]
                    {
                        string.Empty,
                        new XAttribute(StringTable.GetString(1641622978), string.Empty),
                        new XAttribute(StringTable.GetString(1641613343), string.Empty),
                        new XAttribute(StringTable.GetString(1641613577), dataPoint.Art),
                        new XAttribute(StringTable.GetString(1641613571), dataPoint.Kommunikation),
                        new XAttribute(StringTable.GetString(1641613623), dataPoint.Funktion),
                        new XAttribute(StringTable.GetString(1641613606), dataPoint.FunktionKurz),
                        new XAttribute(StringTable.GetString(1641613641), dataPoint.Vorzeichen),
                        new XAttribute(StringTable.GetString(1641614321), dataPoint.Zähler),
                        new XAttribute(StringTable.GetString(1641614996), dataPoint.Signal),
                        new XAttribute(StringTable.GetString(1641613690), dataPoint.Typ),
                        new XAttribute(StringTable.GetString(1641613684), dataPoint.Sonstiges),
                        new XAttribute(StringTable.GetString(1641613668), dataPoint.Bemerkung),
                        new XAttribute(StringTable.GetString(1641624148), dataPoint.Funktion_Funktionsliste),
                        new XAttribute(StringTable.GetString(1641624142), dataPoint.Zusatzfeld)
                    });
                    // A null root means loading failed and a message was already shown; the method
                    // then returns without writing.
                    XElement xelement2 = LoadFunctionDocument();
                    if (xelement2 == null)
                    {
                        return;
                    }
                    xelement2.Add(xelement1);
                    // The function file is rewritten in full at the same path it was loaded from,
                    // with the new element as the last child of the root.
                    xelement2.Save(ContextHolder.GetCurrent().GetDataFolder() + StringTable.GetString(1641650766));
                }
                catch (System.Exception)
                {
                }
            }
        }
        public void ImportFunctions()
        {
            // Functions is passed by ref, so SignalListWindow can fill or replace the list; the
            // grid is rebound to the resulting list.
            new SignalListWindow(ref Functions).ShowDialog();
            FunctionGrid.ItemsSource = null;
            FunctionGrid.ItemsSource = Functions;
        }
        /// <summary>
        /// Reads the cable file's root element. The path is the data folder string concatenated
        /// directly with a file name entry, so the separator between them must come from one of
        /// those two values.
        /// </summary>
        private XElement LoadCableDocument()
        {
            try
            {
                return XElement.Load(ContextHolder.GetCurrent().GetDataFolder() + StringTable.GetString(1641651181));
            }
            catch (System.Exception ex)
            {
                // On any load error, the message and stack trace are shown and the method falls
                // through to return null, which its callers test for.
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            return null;
        }
        /// <summary>
        /// Same loader for the function file; the two loaders differ only in the file name entry,
        /// which ExportSelectedFunction reuses when saving.
        /// </summary>
        private XElement LoadFunctionDocument()
        {
            try
            {
                return XElement.Load(ContextHolder.GetCurrent().GetDataFolder() + StringTable.GetString(1641650766));
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            return null;
        }
        private void OnEditCableItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            EditCableItem();
        }
        private void OnAddCableItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddCableItem();
        }
        /// <summary>
        /// Removes the selected cable from cables2 and rebinds the grid so the row disappears;
        /// without a selection nothing changes.
        /// </summary>
        private void OnRemoveCableItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CableGrid.SelectedItem != null)
            {
                cables2.Remove((Cable)CableGrid.SelectedItem);
                CableGrid.ItemsSource = null;
                CableGrid.ItemsSource = cables2;
            }
        }
        private void OnClearCableItemsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Empties cables2 without asking, and the rebind shows an empty cable grid.
            cables2.Clear();
            CableGrid.ItemsSource = null;
            CableGrid.ItemsSource = cables2;
        }
        /// <summary>
        /// Builds a cable draft with default values and lets CableEditorWindow2 edit it. A new
        /// Cable is then created from the draft and appended to cables2.
        /// </summary>
        public void AddCableItem()
        {
            // Vorzeichen, Zähler and Gruppe start from string table entries, Verbraucher starts
            // false, and the remaining text fields start empty.
            CableData cableDraft = new CableData()
            {
                Vorzeichen = StringTable.GetString(1641624184),
                Zähler = StringTable.GetString(1641615105),
                Funktion = string.Empty,
                Typ = string.Empty,
                Querschnitt = string.Empty,
                Spannung = string.Empty,
                Strom = string.Empty,
                Leistung = string.Empty,
                Länge = string.Empty,
                Bemerkung = string.Empty,
                Sonstiges = string.Empty,
                Gruppe = StringTable.GetString(1641645848),
                Verbraucher = false
            };
            // The start point is held behind a method pair rather than a property. This overload
            // sets it, here to the same entry as Zähler, and the parameterless overload below
            // reads it back.
            cableDraft.StartPoint(StringTable.GetString(1641615105));
            // cableDraft is passed by ref, and the new Cable is built from it and added however
            // the dialog was closed.
            new CableEditorWindow2(ref cableDraft).ShowDialog();
            // cableList refers to the same list object as cables2, so adding to it adds to
            // cables2.
            List<Cable> cableList = cables2;
            Cable item = new Cable
            {
                Vorzeichen = cableDraft.Vorzeichen,
                Zähler = StringTable.GetString(1641615105),
                Funktion = cableDraft.Funktion,
                StartPunkt = cableDraft.StartPoint(),
                Typ = cableDraft.Typ,
                Querschnitt = cableDraft.Querschnitt,
                Spannung = cableDraft.Spannung,
                Strom = cableDraft.Strom,
                Leistung = cableDraft.Leistung,
                Länge = cableDraft.Länge,
                Bemerkung = cableDraft.Bemerkung,
                Sonstiges = cableDraft.Sonstiges,
                Gruppe = cableDraft.Gruppe,
                Verbraucher = cableDraft.Verbraucher
            };
            // New cables get an empty key; unlike new data points, no GUID is assigned here.
            item.SetKey(string.Empty);
            cableList.Add(item);
            CableGrid.ItemsSource = null;
            CableGrid.ItemsSource = cables2;
        }
        /// <summary>
        /// Edits the selected cable through CableEditorWindow2 and writes every field back into the
        /// cables2 entry at the same index.
        /// </summary>
        public void EditCableItem()
        {
            if (CableGrid.SelectedItem != null)
            {
                // The index comes from cables2, which is the grid's ItemsSource, so the selected
                // Cable is located in that list.
                int index = cables2.IndexOf((Cable)CableGrid.SelectedItem);
                Cable cable = CableGrid.SelectedItem as Cable;
                CableData cableDraft = new CableData()
                {
                    Vorzeichen = cable.Vorzeichen,
                    Zähler = StringTable.GetString(1641615105),
                    Funktion = cable.Funktion,
                    Typ = cable.Typ,
                    Querschnitt = cable.Querschnitt,
                    Spannung = cable.Spannung,
                    Strom = cable.Strom,
                    Leistung = cable.Leistung,
                    Länge = cable.Länge,
                    Bemerkung = cable.Bemerkung,
                    Sonstiges = cable.Sonstiges,
                    Gruppe = cable.Gruppe,
                    Verbraucher = cable.Verbraucher
                };
                // The cable's StartPunkt is handed to the draft through the setter overload,
                // because the draft holds no StartPunkt property.
                cableDraft.StartPoint(cable.StartPunkt);
                new CableEditorWindow2(ref cableDraft).ShowDialog();
                cables2[index].Vorzeichen = cableDraft.Vorzeichen;
                // Zähler is reset to the fixed entry on every edit rather than being copied from
                // the draft.
                cables2[index].Zähler = StringTable.GetString(1641615105);
                cables2[index].Funktion = cableDraft.Funktion;
                // The edited start point is read back with the parameterless StartPoint overload
                // and stored as StartPunkt.
                cables2[index].StartPunkt = cableDraft.StartPoint();
                cables2[index].Typ = cableDraft.Typ;
                cables2[index].Querschnitt = cableDraft.Querschnitt;
                cables2[index].Spannung = cableDraft.Spannung;
                cables2[index].Strom = cableDraft.Strom;
                cables2[index].Leistung = cableDraft.Leistung;
                cables2[index].Länge = cableDraft.Länge;
                cables2[index].Bemerkung = cableDraft.Bemerkung;
                cables2[index].Sonstiges = cableDraft.Sonstiges;
                cables2[index].Gruppe = cableDraft.Gruppe;
                cables2[index].Verbraucher = cableDraft.Verbraucher;
                CableGrid.ItemsSource = null;
                // The rebind makes the grid show the updated fields of the changed entry.
                CableGrid.ItemsSource = cables2;
            }
        }
        /// <summary>
        /// A double-click edits the selected cable; without a selection it returns without opening
        /// the editor.
        /// </summary>
        private void OnCableGridDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (CableGrid.SelectedItem == null)
            {
                return;
            }
            EditCableItem();
        }
        private void OnAddProductClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddProduct();
        }
        /// <summary>
        /// Removes the selected article from OptionalProducts and rebinds AccessoryGrid; without a
        /// selection nothing changes.
        /// </summary>
        private void OnRemoveProductClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AccessoryGrid.SelectedItem != null)
            {
                OptionalProducts.Remove((AdditionalArticle)AccessoryGrid.SelectedItem);
                AccessoryGrid.ItemsSource = null;
                AccessoryGrid.ItemsSource = OptionalProducts;
            }
        }
        private void OnClearProductsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Empties OptionalProducts without asking, leaving the accessory grid empty after the
            // rebind.
            OptionalProducts.Clear();
            AccessoryGrid.ItemsSource = null;
            AccessoryGrid.ItemsSource = OptionalProducts;
        }
        private void OnEditProductClick(object sender, System.Windows.RoutedEventArgs e)
        {
            EditSelectedExtra();
        }
        /// <summary>
        /// Builds a product draft with default values and lets ProductWindow edit it. The draft is
        /// then copied field by field into a new AdditionalArticle, which is appended to
        /// OptionalProducts.
        /// </summary>
        public void AddProduct()
        {
            // Menge, Strom, Leistung and EP start from string table entries, with Strom and
            // Leistung sharing one entry. Bauseits and Schein start false, and all other fields
            // start empty.
            DeviceData componentDraft = new DeviceData()
            {
                Bauseits = false,
                Produktgruppe = string.Empty,
                Hersteller = string.Empty,
                HerstellerKurz = string.Empty,
                Lieferant = string.Empty,
                Menge = StringTable.GetString(1641621701),
                Sonstiges = string.Empty,
                Bemerkung = string.Empty,
                Bestellnummer = string.Empty,
                EAN = string.Empty,
                Bezeichnung = string.Empty,
                Beschreibung = string.Empty,
                ZF1 = string.Empty,
                ZF2 = string.Empty,
                LvKurz = string.Empty,
                LvLang = string.Empty,
                Spannung = string.Empty,
                Strom = StringTable.GetString(1641657309),
                Leistung = StringTable.GetString(1641657309),
                Schein = false,
                Einheit = string.Empty,
                EP = StringTable.GetString(1641657303),
                Bereich = string.Empty,
                Positionsart = string.Empty,
                Datei1Pfad = string.Empty,
                Datei2Pfad = string.Empty,
                Datei3Pfad = string.Empty,
                Datei4Pfad = string.Empty,
                Funktion = string.Empty,
                FX1 = string.Empty,
                FX2 = string.Empty,
                FX3 = string.Empty,
                FX4 = string.Empty,
                FX5 = string.Empty,
                FX6 = string.Empty,
                FX7 = string.Empty,
                FX8 = string.Empty,
                FX9 = string.Empty,
                FX10 = string.Empty,
                FX11 = string.Empty,
                FX12 = string.Empty,
                FX13 = string.Empty,
                FX14 = string.Empty,
                FX15 = string.Empty
            };
            // These six values sit behind method pairs instead of properties. They are set empty
            // here through the one-argument overloads and read back below through the
            // parameterless ones.
            componentDraft.Avd01(string.Empty);
            componentDraft.Avd02(string.Empty);
            componentDraft.FileText1(string.Empty);
            componentDraft.FileText2(string.Empty);
            componentDraft.FileText3(string.Empty);
            componentDraft.FileText4(string.Empty);
            // componentDraft is passed by ref, and the article below is built from the draft after
            // ProductWindow closes.
            new ProductWindow(ref componentDraft).ShowDialog();
            // productList is the same list object as OptionalProducts, so the Add at the end
            // changes OptionalProducts.
            List<AdditionalArticle> productList = OptionalProducts;
            AdditionalArticle item = new AdditionalArticle();
            item.SetAvd01(componentDraft.Avd01());
            item.Bezeichnung = componentDraft.Bezeichnung;
            item.Beschreibung = componentDraft.Beschreibung;
            item.Produktgruppe = componentDraft.Produktgruppe;
            item.Menge = componentDraft.Menge;
            item.Hersteller = componentDraft.Hersteller;
            item.HerstellerKurz = componentDraft.HerstellerKurz;
            item.Lieferant = componentDraft.Lieferant;
            item.Bestellnummer = componentDraft.Bestellnummer;
            item.EAN = componentDraft.EAN;
            item.SetAvd02(componentDraft.Avd02());
            item.Bemerkung = componentDraft.Bemerkung;
            item.Sonstiges = componentDraft.Sonstiges;
            item.LvKurz = componentDraft.LvKurz;
            item.LvLang = componentDraft.LvLang;
            item.ZF1 = componentDraft.ZF1;
            item.ZF2 = componentDraft.ZF2;
            item.Bauseits = componentDraft.Bauseits;
            item.Spannung = componentDraft.Spannung;
            item.Strom = componentDraft.Strom;
            item.Leistung = componentDraft.Leistung;
            // Schein is always false on a new article, whatever the draft holds after editing.
            item.Schein = false;
            item.Einheit = componentDraft.Einheit;
            item.EP = componentDraft.EP;
            item.Bereich = componentDraft.Bereich;
            item.Positionsart = componentDraft.Positionsart;
            // Each file text is stored next to its matching Datei path, so text and path stay
            // paired by number from 1 to 4.
            item.SetFileText1(componentDraft.FileText1());
            item.Datei1Pfad = componentDraft.Datei1Pfad;
            item.SetFileText2(componentDraft.FileText2());
            item.Datei2Pfad = componentDraft.Datei2Pfad;
            item.SetFileText3(componentDraft.FileText3());
            item.Datei3Pfad = componentDraft.Datei3Pfad;
            item.SetFileText4(componentDraft.FileText4());
            item.Datei4Pfad = componentDraft.Datei4Pfad;
            // Funktion is always set empty on a new article rather than copied from the draft.
            item.Funktion = string.Empty;
            item.FX1 = componentDraft.FX1;
            item.FX2 = componentDraft.FX2;
            item.FX3 = componentDraft.FX3;
            item.FX4 = componentDraft.FX4;
            item.FX5 = componentDraft.FX5;
            item.FX6 = componentDraft.FX6;
            item.FX7 = componentDraft.FX7;
            item.FX8 = componentDraft.FX8;
            item.FX9 = componentDraft.FX9;
            item.FX10 = componentDraft.FX10;
            item.FX11 = componentDraft.FX11;
            item.FX12 = componentDraft.FX12;
            item.FX13 = componentDraft.FX13;
            item.FX14 = componentDraft.FX14;
            item.FX15 = componentDraft.FX15;
            // The article is appended at the end, and AccessoryGrid is rebound so the new row
            // appears.
            productList.Add(item);
            AccessoryGrid.ItemsSource = null;
            AccessoryGrid.ItemsSource = OptionalProducts;
        }
    }
}
