/*
 * Keeps an editable list of DataPoint rows in one window. The constructor loads the rows from an
 * XML file under the base directory into _signals, which is the grid's ItemsSource. Buttons remove
 * rows, move them up or down, replace the whole list with rows read from an Excel workbook, or
 * write the list into a copy of a template workbook. List<T> raises no change events, so every
 * edit is followed by rebinding or refreshing the grid. Closing the window, by Escape,
 * double-click or otherwise, first writes _signals back to the same XML file and then appends the
 * selected rows to the caller's list held in _targetSignals.
 */
namespace App.Export
{
    public sealed partial class SignalListWindow : MahApps.Metro.Controls.MetroWindow
    {
        //==============================================================================================================

        private System.Collections.Generic.List<DataPoint> _signals = new System.Collections.Generic.List<DataPoint>();
        /// <summary>
        /// The constructor replaces this initial empty list with the caller's list object, so rows
        /// added by DuplicateSelected land in the caller's list; reassigning the caller's variable
        /// afterwards would not redirect them.
        /// </summary>
        private System.Collections.Generic.List<DataPoint> _targetSignals = new System.Collections.Generic.List<DataPoint>();
        /// <summary>
        /// Constructor
        /// </summary>
        public SignalListWindow(ref System.Collections.Generic.List<DataPoint> signals)
        {
            // InitializeComponent must run before LoadSignals, because LoadSignals binds
            // SignalGrid, which the markup creates.
            InitializeComponent();
            _targetSignals = signals;
            LoadSignals();
        }
        /// <summary>
        /// Appends the selected rows to the caller's list. The same objects are added, not copies,
        /// and each gets a new GUID through SetZugehoerigeId first. Nothing is added when no row is selected.
        /// </summary>
        public void DuplicateSelected()
        {
            if (SignalGrid.SelectedItem != null)
            {
                foreach (object e in SignalGrid.SelectedItems)
                {
                    int i;
                    DataPoint signal = e as DataPoint;
                    // IndexOf searches _signals, which is also the grid's ItemsSource, so each
                    // selected item is expected to be found there; the element is changed in
                    // place, so the new id shows through both lists.
                    i = _signals.IndexOf(signal);
                    _signals[i].SetZugehoerigeId(System.Guid.NewGuid().ToString());
                    _targetSignals.Add(_signals[i]);
                }
            }
        }
        /// <summary>
        /// Turns each matching element of the saved XML file into a DataPoint with an empty ID and
        /// binds the grid to the resulting list.
        /// </summary>
        public void LoadSignals()
        {
            // A null document means ReadSignalDocument has already shown the error; _signals then
            // stays as it was, but the grid is still bound below.
            System.Xml.Linq.XElement document = ReadSignalDocument();
            if (document != null)
            {
                // Only child elements with this name are read, and each must carry every attribute
                // used below: Attribute returns null for a missing one, and reading Value then
                // throws out of the constructor.
                foreach (var item in document.Elements(Resources.sj(1641624154)))
                {
                    // Zähler is not read from the element: every loaded row gets the same fixed
                    // resource string, even though SaveSignals writes each row's Zähler as an
                    // attribute.
                    DataPoint signal = new DataPoint()
                    {
                        Art = item.Attribute(Resources.sj(1641613577)).Value,
                        Kommunikation = item.Attribute(Resources.sj(1641613571)).Value,
                        Funktion = item.Attribute(Resources.sj(1641613623)).Value,
                        FunktionKurz = item.Attribute(Resources.sj(1641613606)).Value,
                        Vorzeichen = item.Attribute(Resources.sj(1641613641)).Value,
                        Zähler = Resources.sj(1641615105),
                        Typ = item.Attribute(Resources.sj(1641613690)).Value,
                        Sonstiges = item.Attribute(Resources.sj(1641613684)).Value,
                        Bemerkung = item.Attribute(Resources.sj(1641613668)).Value,
                        Funktion_Funktionsliste = item.Attribute(Resources.sj(1641624148)).Value,
                        Zusatzfeld = item.Attribute(Resources.sj(1641624142)).Value,
                        Signal = item.Attribute(Resources.sj(1641614996)).Value
                    };
                    // Each loaded row gets a new GUID through SetZugehoerigeId, so ids from earlier sessions are
                    // not kept.
                    signal.SetID(string.Empty);
                    signal.SetZugehoerigeId(System.Guid.NewGuid().ToString());
                    // Rows are appended and _signals is not cleared here, so calling LoadSignals a
                    // second time adds the file's rows again.
                    _signals.Add(signal);
                }
            }
            // Setting ItemsSource to null first makes the grid drop its view and read _signals
            // again, which a plain List<T> would not announce; CanUserAddRows is off so no
            // placeholder row appears among the DataPoint items.
            SignalGrid.ItemsSource = null;
            SignalGrid.CanUserAddRows = false;
            SignalGrid.ItemsSource = _signals;
        }

        public void RemoveSelected()
        {
            if (SignalGrid.SelectedItem != null)
            {
                try
                {
                    // Only SelectedItem, the first selected row, is removed even when several rows
                    // are selected; any exception from the removal or the rebinding is swallowed.
                    _signals.Remove((DataPoint)SignalGrid.SelectedItem);
                    SignalGrid.ItemsSource = null;
                    SignalGrid.ItemsSource = _signals;
                }
                catch
                { }
            }
        }
        /// <summary>
        /// Writes _signals to the XML file that LoadSignals reads; any failure, including a failing
        /// write, is swallowed and leaves no message.
        /// </summary>
        public void SaveSignals()
        {
            try
            {
                // The root and one child per row are built in memory and saved only at the end, so
                // an exception while building any row leaves the file on disk unchanged.
                System.Xml.Linq.XElement r = new System.Xml.Linq.XElement(Resources.sj(1641614799));
                if (_signals != null)
                {
                    foreach (var item in _signals)
                    {
                        // XAttribute does not accept a null value, so a row with a null field
                        // throws here and the empty catch skips the whole save. The first two
                        // attributes and the element's text content are always empty strings.
                        System.Xml.Linq.XElement e = new System.Xml.Linq.XElement(Resources.sj(1641624154), string.Empty,
                            new System.Xml.Linq.XAttribute(Resources.sj(1641622978), string.Empty),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613343), string.Empty),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613577), item.Art),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613571), item.Kommunikation),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613623), item.Funktion),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613606), item.FunktionKurz),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613641), item.Vorzeichen),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641614321), item.Zähler),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641614996), item.Signal),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613690), item.Typ),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613684), item.Sonstiges),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641613668), item.Bemerkung),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641624148), item.Funktion_Funktionsliste),
                            new System.Xml.Linq.XAttribute(Resources.sj(1641624142), item.Zusatzfeld)
                            );
                        r.Add(e);
                    }
                }
                // Save overwrites the same path that ReadSignalDocument loads, so the next window
                // opens with this order and content.
                r.Save(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641650766));
            }
            catch
            {
            }
        }
        private System.Xml.Linq.XElement ReadSignalDocument()
        {
            try
            {
                // Any failure, such as a missing file or malformed XML, is shown with the stack
                // trace as the text and the message as the caption, and null is returned.
                var r = System.Xml.Linq.XElement.Load(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641650766));
                return r;
            }
            catch(System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace,ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            return null;
        }
        //==============================================================================================================
        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.RemoveSelected();
        }
        private void SignalGrid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click closes the window only when a row is selected, and Window_Closing
            // then appends the selected rows to the caller's list; a double-click with nothing
            // selected keeps the window open.
            if (SignalGrid.SelectedItem == null)
            {
                return;
            }
            this.Close();
        }
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Escape closes through the same Window_Closing path, so it also saves and appends any
            // selected rows.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }
        private void MoveUpButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With no selection, signal is null, IndexOf returns -1 and nothing moves. For
            // example, the row at index 3 is removed and reinserted at 2, ahead of its former
            // predecessor; the row at index 0 is already first and stays.
            DataPoint signal = SignalGrid.SelectedItem as DataPoint;
            int index = _signals.IndexOf(signal);
            if (index > 0)
            {
                _signals.Remove(signal);
                _signals.Insert(index - 1, signal);
                // Reselecting the moved row keeps it selected, so repeated clicks keep moving the
                // same row.
                SignalGrid.SelectedItem = signal;
            }
            // Refresh makes the grid read the list again, because List<T> does not report the
            // move.
            SignalGrid.Items.Refresh();
        }
        private void MoveDownButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            DataPoint signal = SignalGrid.SelectedItem as DataPoint;
            int index = _signals.IndexOf(signal);
            // The row must exist and must not be last. For example, with 4 rows, index 2 is
            // removed, leaving 3, and is reinserted at 3, the end; index 3 fails the guard.
            if (index >= 0 && index < _signals.Count - 1)
            {

                _signals.Remove(signal);
                _signals.Insert(index + 1, signal);
                SignalGrid.SelectedItem = signal;
            }
            SignalGrid.Items.Refresh();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // SaveSignals runs before DuplicateSelected, so the file is written before the
            // selected rows get their new ids; save errors are swallowed and never cancel the
            // close.
            SaveSignals();
            DuplicateSelected();
        }
        private void ExportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The export copies a template workbook from the base directory to the chosen path
                // and fills one named sheet, so everything except the written row cells comes from
                // the template.
                Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog();
                dialog.Title = Resources.sj(1641622764);
                dialog.InitialDirectory = Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = false;
                dialog.DefaultDirectory = Resources.sj(1641622296);
                dialog.EnsureFileExists = false;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.ShowPlacesList = true;
                dialog.DefaultExtension = Resources.sj(1641628249);
                dialog.DefaultFileName = Resources.sj(1641650784);
                dialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641628287), Resources.sj(1641628562)));
                if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // File.Copy without the overwrite flag throws when the target exists, so an
                    // existing file at that path is deleted first.
                    if (System.IO.File.Exists(dialog.FileName))
                    {
                        System.IO.File.Delete(dialog.FileName);
                    }
                    System.IO.File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641651085), dialog.FileName);
                    using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(dialog.FileName)))
                    {
                        OfficeOpenXml.ExcelWorksheet worksheet = package.Workbook.Worksheets[Resources.sj(1641647767)];
                        if (_signals.Count > 0)
                        {
                            // Data starts at sheet row 5, and _signals[i] goes to row i + 5, so
                            // the first row lands on 5 and the third on 7. Each cell address is a
                            // resource column string followed by the row number.
                            int firstRow = 5;
                            for (int i = 0; i < _signals.Count; i++)
                            {
                                // The first column gets a new GUID on every export;
                                // ImportButton_Click keeps only rows whose cell in this column
                                // parses as a GUID.
                                worksheet.Cells[Resources.sj(1641624516) + (i + firstRow).ToString()].Value = System.Guid.NewGuid().ToString();
                                worksheet.Cells[Resources.sj(1641628609) + (i + firstRow).ToString()].Value = _signals[i].Vorzeichen;
                                worksheet.Cells[Resources.sj(1641628665) + (i + firstRow).ToString()].Value = _signals[i].Zähler;
                                worksheet.Cells[Resources.sj(1641614540) + (i + firstRow).ToString()].Value = _signals[i].Art;
                                worksheet.Cells[Resources.sj(1641628657) + (i + firstRow).ToString()].Value = _signals[i].Kommunikation;
                                worksheet.Cells[Resources.sj(1641614433) + (i + firstRow).ToString()].Value = _signals[i].Funktion;
                                worksheet.Cells[Resources.sj(1641628649) + (i + firstRow).ToString()].Value = _signals[i].FunktionKurz;
                                worksheet.Cells[Resources.sj(1641628641) + (i + firstRow).ToString()].Value = _signals[i].Signal;
                                worksheet.Cells[Resources.sj(1641628441) + (i + firstRow).ToString()].Value = _signals[i].Typ;
                                worksheet.Cells[Resources.sj(1641628433) + (i + firstRow).ToString()].Value = _signals[i].Bemerkung;
                                worksheet.Cells[Resources.sj(1641628425) + (i + firstRow).ToString()].Value = _signals[i].Sonstiges;
                                worksheet.Cells[Resources.sj(1641628417) + (i + firstRow).ToString()].Value = _signals[i].Funktion_Funktionsliste;
                                worksheet.Cells[Resources.sj(1641628473) + (i + firstRow).ToString()].Value = _signals[i].Zusatzfeld;
                            }
                        }
                        package.Save();
                    }
                    // The exported path and the current time are appended in place to the
                    // session's recent files list.
                    System.Collections.Generic.List<RecentFileEntry> recentFiles = AppSession.Instance().GetRecentFiles();
                    RecentFile entry = new RecentFile() { Pfad = dialog.FileName };
                    entry.SetTimestamp(System.DateTime.Now);
                    recentFiles.Add(entry);
                    System.GC.Collect();
                }
            }
            catch (System.Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            // The cursor reset and Activate run after the try/catch, so the wait cursor is cleared
            // after success, cancel or error, and the window takes focus back from the dialog or
            // message box.
            System.Windows.Input.Mouse.OverrideCursor = null;
            Activate();
        }
        private void ImportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                int rowOffset, firstRow;
                OfficeOpenXml.ExcelWorksheet worksheet;
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
                dialog.Title = Resources.sj(1641627903);
                dialog.IsFolderPicker = false;
                dialog.InitialDirectory = Resources.sj(1641622296);
                dialog.AddToMostRecentlyUsedList = true;
                dialog.AllowNonFileSystemItems = false;
                dialog.DefaultDirectory = Resources.sj(1641622296);
                dialog.EnsureFileExists = true;
                dialog.EnsurePathExists = true;
                dialog.EnsureReadOnly = false;
                dialog.EnsureValidNames = true;
                dialog.Multiselect = false;
                dialog.ShowPlacesList = true;
                dialog.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641628287), Resources.sj(1641628562)));
                if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    // Rows are collected into a new list, which replaces _signals only after the
                    // whole workbook is read; if reading throws, _signals and the grid keep the old list.
                    System.Collections.Generic.List<DataPoint> imported = new System.Collections.Generic.List<DataPoint>();
                    // The sheet name and column strings match those used by the export, so an
                    // exported workbook reads back into the same fields.
                    using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(dialog.FileName)))
                    {
                        rowOffset = 0;
                        firstRow = 5;
                        int misses = 0;
                        // Reading stops after 5 consecutive rows without a GUID in the first
                        // column, and any valid row resets the count, so short gaps are skipped.
                        // Example: valid rows 5 to 7, blank row 8, valid row 9, blank rows 10 to
                        // 14; the count goes to 1, back to 0, then 1 to 5, and the loop ends after
                        // row 14 with 4 rows read.
                        while (misses < 5)
                        {
                            worksheet = package.Workbook.Worksheets[Resources.sj(1641647767)];
                            string id = string.Empty;
                            string sign = string.Empty;
                            string counter = string.Empty;
                            string kind = string.Empty;
                            string communication = string.Empty;
                            string function = string.Empty;
                            string functionShort = string.Empty;
                            string signal = string.Empty;
                            string type = string.Empty;
                            string remark = string.Empty;
                            string other = string.Empty;
                            string functionList = string.Empty;
                            string extraField = string.Empty;
                            // An empty cell leaves its field as an empty string; any other cell
                            // value is kept as its ToString text.
                            if (worksheet.Cells[Resources.sj(1641624516) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                id = worksheet.Cells[Resources.sj(1641624516) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628609) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                sign = worksheet.Cells[Resources.sj(1641628609) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628665) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                counter = worksheet.Cells[Resources.sj(1641628665) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641614540) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                kind = worksheet.Cells[Resources.sj(1641614540) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628657) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                communication = worksheet.Cells[Resources.sj(1641628657) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641614433) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                function = worksheet.Cells[Resources.sj(1641614433) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628649) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                functionShort = worksheet.Cells[Resources.sj(1641628649) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628641) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                signal = worksheet.Cells[Resources.sj(1641628641) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628441) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                type = worksheet.Cells[Resources.sj(1641628441) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628433) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                remark = worksheet.Cells[Resources.sj(1641628433) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628425) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                other = worksheet.Cells[Resources.sj(1641628425) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628417) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                functionList = worksheet.Cells[Resources.sj(1641628417) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            if (worksheet.Cells[Resources.sj(1641628473) + (firstRow + rowOffset).ToString()].Value != null)
                            {
                                extraField = worksheet.Cells[Resources.sj(1641628473) + (firstRow + rowOffset).ToString()].Value.ToString();
                            }
                            // The id read from the sheet is only a row marker: it is not kept, and
                            // each imported row gets an empty string through SetZugehoerigeId instead.
                            if (System.Guid.TryParse(id, out System.Guid parsedId))
                            {
                                DataPoint item = new DataPoint()
                                {
                                    Vorzeichen = sign,
                                    Zähler = counter,
                                    Art = kind,
                                    Kommunikation = communication,
                                    Funktion = function,
                                    FunktionKurz = functionShort,
                                    Signal = signal,
                                    Typ = type,
                                    Bemerkung = remark,
                                    Sonstiges = other,
                                    Funktion_Funktionsliste = functionList,
                                    Zusatzfeld = extraField
                                };
                                item.SetZugehoerigeId(string.Empty);
                                imported.Add(item);
                                misses = 0;
                            }
                            else
                            {
                                misses++;
                            }
                            rowOffset++;
                        }
                    }
                    // A workbook with no valid row replaces the list with an empty one.
                    _signals = imported;
                }
                // The grid is rebound even when the dialog is cancelled, and then simply shows the
                // unchanged _signals.
                SignalGrid.ItemsSource = null;
                SignalGrid.CanUserAddRows = false;
                SignalGrid.ItemsSource = _signals;
            }
            catch (System.Exception ex)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
            System.Windows.Input.Mouse.OverrideCursor = null;
            Activate();
        }
        //============================================================================================================
    }
}
