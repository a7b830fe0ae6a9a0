/*
 * A WPF window keeps a list of Word templates in a grid and fills them with address records read
 * from a spreadsheet. The list lives in the fileItems field. The constructor loads it from an XML
 * settings file under the base directory, and it is written back when the window closes or Escape
 * is pressed. The Add button can copy a chosen template into a folder under the base directory
 * before adding a row for it. The Merge button reads records from one named worksheet and copies
 * the selected template to an output file, adding one more copy of the template body for each
 * further page. It then replaces placeholders in the main document XML one occurrence at a time,
 * so that each record fills the next free slot. Because fileItems is a plain List, the grid gets
 * no change events, so every change is followed by clearing and reassigning the grid's
 * ItemsSource.
 */
using System.Xml.Linq;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Input;
namespace App.Export
{
    
    public sealed partial class MergeWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Backing list for the grid and the only in-memory copy of the template list. SaveFileList
        /// writes it in list order, and LoadFileList appends to it.
        /// </summary>
        private List<FileItem> fileItems = new List<FileItem>();
        /// <summary>
        /// Loads the saved list before binding. Without that order, the grid would first show an
        /// empty list and need another rebind.
        /// </summary>
        public MergeWindow()
        {
            this.InitializeComponent();
            this.LoadFileList();
            // Setting ItemsSource to null first makes the grid rebuild from the same list
            // instance, because assigning the same reference again would not count as a change.
            this.FileGrid.ItemsSource = null;
            this.FileGrid.ItemsSource = this.fileItems;

            // No blank new-item row, columns are not generated from FileItem's properties, and
            // sorting is off, so the row order on screen matches the order that SaveFileList
            // writes.
            this.FileGrid.CanUserAddRows = false;
            this.FileGrid.AutoGenerateColumns = false;
            this.FileGrid.CanUserSortColumns = false;

        }
        /// <summary>
        /// Persists the current list whenever this handler runs on closing, so grid edits and
        /// removals survive without a separate save action.
        /// </summary>
        public void WindowClosing(object sender, CancelEventArgs e)
        {
            this.SaveFileList();
        }
        private void Window_Closed(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Lets the user pick one template file and adds a row for it. A first prompt decides
        /// whether the file is copied under the base directory (Yes) or referenced where it is
        /// (No). If a copy of the same name already exists, a second prompt decides whether to
        /// overwrite it. Every path that reaches an Add call adds exactly one row, and each new row
        /// starts with RowsPerPage and OptionNumber at 0.
        /// </summary>
        private void AddButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Single-file picker that requires an existing file and path, filtered by the one
                // filter added below.
                Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog Adlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
                Adlg.Title = Resources.sj(1641648376);
                Adlg.IsFolderPicker = false;
                Adlg.InitialDirectory = Resources.sj(1641622296);
                Adlg.AddToMostRecentlyUsedList = true;
                Adlg.AllowNonFileSystemItems = false;
                Adlg.DefaultDirectory = Resources.sj(1641622296);
                Adlg.EnsureFileExists = true;
                Adlg.EnsurePathExists = true;
                Adlg.EnsureReadOnly = false;
                Adlg.EnsureValidNames = true;
                Adlg.Multiselect = false;
                Adlg.ShowPlacesList = true;
                Adlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641648158), Resources.sj(1641648188)));
                // Cancelling the dialog adds nothing, but the focus and rebind steps after the try
                // still run.
                if (Adlg.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                {
                    // LstrDesPp is the full target path: base directory, then a fixed segment,
                    // then the chosen file's name. LstrDesFo is the folder part of that path.
                    // LstrDesFi is the form stored in the row's Pfad; it is built from a different
                    // resource prefix and the file name, not the base directory. MergeButton_Click
                    // later replaces a resource token in Pfad with the base directory when Pfad
                    // contains it.
                    string LstrDesPp = ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641648169) + System.IO.Path.GetFileName(Adlg.FileName);
                    string LstrDesFo = ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641648169);
                    string LstrDesFi = (Resources.sj(1641648219) + System.IO.Path.GetFileName(Adlg.FileName));
                    // One style reused for both Xceed message boxes in this handler. It sets the
                    // captions of the Yes, No and OK buttons, the caption colour, the font and the
                    // window background.
                    Style als = new Style();
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.YesButtonContentProperty, Resources.sj(1641648193)));
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.NoButtonContentProperty, Resources.sj(1641648250)));
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.OkButtonContentProperty, Resources.sj(1641648245)));
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.CaptionForegroundProperty, System.Windows.Media.Brushes.White));
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.FontFamilyProperty, new System.Windows.Media.FontFamily(Resources.sj(1641623041))));
                    als.Setters.Add(new Setter(Xceed.Wpf.Toolkit.Primitives.WindowControl.WindowBackgroundProperty, (System.Windows.Media.SolidColorBrush)(new System.Windows.Media.BrushConverter().ConvertFrom(Resources.sj(1641623088)))));
                    // Yes takes the copy branch; any other result keeps the original path in the
                    // row.
                    MessageBoxResult result = Xceed.Wpf.Toolkit.MessageBox.Show(Resources.sj(1641648231) + LstrDesFi, Resources.sj(1641648552), MessageBoxButton.YesNo, MessageBoxImage.None, als);
                    if (result == MessageBoxResult.Yes)
                    {
                        // The target folder is created on demand, so the copy below has a place to
                        // land on first use.
                        if (!System.IO.Directory.Exists(LstrDesFo))
                        {
                            System.IO.Directory.CreateDirectory(LstrDesFo);
                        }
                        // A same-named copy already exists. Either answer to the second prompt
                        // adds a row pointing at the stored form LstrDesFi. No keeps and
                        // references the existing copy unchanged.
                        if (System.IO.File.Exists(LstrDesPp))
                        {
                            result = Xceed.Wpf.Toolkit.MessageBox.Show(Resources.sj(1641648604) + LstrDesFi, Resources.sj(1641648616), MessageBoxButton.YesNo, MessageBoxImage.None, als);
                            if (result == MessageBoxResult.Yes)
                            {
                                FileCopy.Overwrite(Adlg.FileName, LstrDesPp);
                                this.fileItems.Add(new FileItem
                                {
                                    Name = Resources.sj(1641648615),
                                    Pfad = LstrDesFi,
                                    RowsPerPage = 0,
                                    OptionNumber = 0
                                });
                            }
                            else
                            {
                                this.fileItems.Add(new FileItem
                                {
                                    Name = Resources.sj(1641648615),
                                    Pfad = LstrDesFi,
                                    RowsPerPage = 0,
                                    OptionNumber = 0
                                });
                            }
                        }
                        else
                        {
                            // File.Copy without an overwrite flag would throw on an existing
                            // target, so this call is only reached after the Exists check above
                            // has ruled that out.
                            System.IO.File.Copy(Adlg.FileName, LstrDesPp);
                            this.fileItems.Add(new FileItem
                            {
                                Name = Resources.sj(1641648615),
                                Pfad = LstrDesFi,
                                RowsPerPage = 0,
                                OptionNumber = 0
                            });
                        }
                    }
                    else
                    {
                        // No copy is made here, so Pfad holds the chosen file's absolute path. The
                        // token substitution in MergeButton_Click leaves such a path as it is
                        // unless it contains the token.
                        this.fileItems.Add(new FileItem
                        {
                            Name = Resources.sj(1641648615),
                            Pfad = Adlg.FileName,
                            RowsPerPage = 0,
                            OptionNumber = 0
                        });
                    }
                }
            }
            catch
            {
            }
            // Brings this window back to the front after the modal dialogs and rebinds the grid.
            // Both steps run even when the empty catch above has swallowed a failed copy.
            this.Focus();
            this.Activate();
            this.FileGrid.ItemsSource = null;
            this.FileGrid.ItemsSource = this.fileItems;

        }
        /// <summary>
        /// Removes only the selected row from the list. The change reaches the settings file the
        /// next time SaveFileList runs.
        /// </summary>
        private void RemoveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.FileGrid.SelectedItem != null)
            {
                this.fileItems.Remove((FileItem)this.FileGrid.SelectedItem);
                this.FileGrid.ItemsSource = null;
                this.FileGrid.ItemsSource = this.fileItems;

            }
        }
        /// <summary>
        /// Appends one FileItem per matching child element of the settings root, reading four
        /// attributes. If an attribute is missing, .Value throws a NullReferenceException; a
        /// non-numeric count makes Convert.ToInt32 throw a FormatException. In either case the
        /// empty catch stops the loop, and rows added before that element stay in the list. The
        /// list is not cleared first, so a second call would append duplicates.
        /// </summary>
        public void LoadFileList()
        {
            try
            {
                // Null means the settings file could not be loaded; LoadSettings has already shown
                // the error, so this method just leaves the list as it is.
                System.Xml.Linq.XElement lxlSetting = LoadSettings();
                if (lxlSetting == null)
                {
                    return;
                }
                foreach (System.Xml.Linq.XElement lloXElement in lxlSetting.Elements(Resources.sj(1641648401)))
                {
                    this.fileItems.Add(new FileItem
                    {
                        Name = lloXElement.Attribute(Resources.sj(1641623901)).Value,
                        RowsPerPage = Convert.ToInt32(lloXElement.Attribute(Resources.sj(1641648385)).Value),
                        OptionNumber = Convert.ToInt32(lloXElement.Attribute(Resources.sj(1641648446)).Value),
                        Pfad = lloXElement.Attribute(Resources.sj(1641623880)).Value
                    });
                }
                this.FileGrid.ItemsSource = null;
                this.FileGrid.ItemsSource = this.fileItems;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the parsed root element of the settings file, or null after showing the
        /// exception's stack trace and message. A missing file, such as before the first save, also
        /// takes the message path because XElement.Load throws for it.
        /// </summary>
        private System.Xml.Linq.XElement LoadSettings()
        {
            try
            {
                return System.Xml.Linq.XElement.Load(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641648427));
            }
            catch (Exception lExc)
            {
                MessageBox.Show(lExc.StackTrace, lExc.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            return null;
        }
        public void SaveFileList()
        {
            // Commits any pending grid edit so that values typed into a cell reach the FileItem
            // objects before they are written.
            this.FileGrid.CommitEdit();
            this.FileGrid.BeginEdit();
            // Builds the root and one child per item, using the same element and attribute names
            // that LoadFileList reads, so a save followed by a load gives back the same rows. A
            // null Name or Pfad makes ToString throw here, outside the try, so that exception
            // reaches the caller.
            XElement lXElement = new XElement(Resources.sj(1641614799));
            foreach (FileItem LEingabe in fileItems)
            {
                XElement lloXElement = new XElement(
                    Resources.sj(1641648401),
                    new XAttribute(Resources.sj(1641623901), LEingabe.Name.ToString()),
                    new XAttribute(Resources.sj(1641648385), LEingabe.RowsPerPage.ToString()),
                    new XAttribute(Resources.sj(1641648446), LEingabe.OptionNumber.ToString()),
                    new XAttribute(Resources.sj(1641623880), LEingabe.Pfad.ToString()));
                lXElement.Add(lloXElement);
            }
            try
            {
                // Rewrites the whole settings file each time. On failure only a message box is
                // shown, and the file on disk keeps its previous content.
                lXElement.Save(ContextHolder.GetCurrent().GetBaseDirectory() + Resources.sj(1641648427));
            }
            catch (Exception lExc)
            {
                MessageBox.Show(lExc.StackTrace, lExc.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
      
        private void FileGrid_RowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
        {
        }

        /// <summary>
        /// Returns the display text of a spreadsheet cell. A null cell gives the empty string. A
        /// cell without a DataType gives its InnerText. For a shared-string cell, the text is an
        /// index into the shared string table. For example, a value of "3" selects the fourth item,
        /// whose InnerText joins all its text runs. If the table is null, the raw index text is
        /// returned instead.
        /// </summary>
        public string GetCellText(Cell cell, SharedStringTable sharedStrings)
        {
            string Cstr = string.Empty;
            if (cell != null)
            {
                Cstr = cell.InnerText;
                if (cell.DataType != null)
                {
                    if (cell.DataType.Value == CellValues.SharedString)
                    {
                        if (sharedStrings != null)
                        {
                            //es ist ein sharedstringpadress, sonst handelt es sich um einen Wert
                            Cstr = sharedStrings.ElementAt(int.Parse(Cstr)).InnerText;
                        }
                    }
                    else
                    {
                        // Other typed cells return the text of their CellValue child, or null when
                        // there is none; callers turn that null into an empty string. A
                        // non-numeric shared-string index makes int.Parse throw, which the
                        // callers' per-cell catch blocks absorb.
                        Cstr = cell.GetFirstChild<CellValue>()?.Text;
                    }
                }
                return Cstr;
            }
            return string.Empty;
        }

        /// <summary>
        /// Holds the ten text fields of one spreadsheet record, in the order in which
        /// MergeButton_Click reads the cells. Each field has a getter and a setter written as a
        /// pair of method overloads rather than a property, and each stays null until its setter is
        /// called.
        /// </summary>
        public sealed class RowData
        {
            private string value1;
            private string value2;
            private string value3;
            private string value4;
            private string value5;
            private string value6;
            private string value7;
            private string value8;
            private string value9;
            private string value10;

            public string Value1()
            {
                return value1;
            }

            public void Value1(string value)
            {
                value1 = value;
            }

            public string Value2()
            {
                return value2;
            }

            public void Value2(string value)
            {
                value2 = value;
            }

            public string Value3()
            {
                return value3;
            }

            public void Value3(string value)
            {
                value3 = value;
            }

            public string Value4()
            {
                return value4;
            }

            public void Value4(string value)
            {
                value4 = value;
            }

            public string Value5()
            {
                return value5;
            }

            public void Value5(string value)
            {
                value5 = value;
            }

            public string Value6()
            {
                return value6;
            }

            public void Value6(string value)
            {
                value6 = value;
            }

            public string Value7()
            {
                return value7;
            }

            public void Value7(string value)
            {
                value7 = value;
            }

            public string Value8()
            {
                return value8;
            }

            public void Value8(string value)
            {
                value8 = value;
            }

            public string Value9()
            {
                return value9;
            }

            public void Value9(string value)
            {
                value9 = value;
            }

            public string Value10()
            {
                return value10;
            }

            public void Value10(string value)
            {
                value10 = value;
            }
        }

        /// <summary>
        /// One template in the list: its name and path, the number of records that fill one page
        /// (RowsPerPage) and the option number saved with it (OptionNumber).
        /// </summary>
        public sealed class FileItem
        {
            public string Name { get; set; }
            public string Pfad { get; set; }
            public int RowsPerPage { get; set; }
            public int OptionNumber { get; set; }
        }

        /// <summary>
        /// Merges the spreadsheet records into the selected template and writes the result to a
        /// file chosen by the user. It does nothing except reset the cursor and focus when no row
        /// is selected. The work runs in four steps in order: read every record into LData, compute
        /// the page count, build the output one page at a time, and register the output as a recent
        /// file. Any exception along the way goes to the single catch.
        /// </summary>
        private void MergeButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FileItem LItemRow = this.FileGrid.SelectedItem as FileItem;
            if (LItemRow != null)
            {
                try
                {
                    // First dialog: the spreadsheet that supplies the records.
                    Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog LAdlg = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
                    LAdlg.Title = Resources.sj(1641648458);
                    LAdlg.IsFolderPicker = false;
                    LAdlg.InitialDirectory = Resources.sj(1641622296);
                    LAdlg.AddToMostRecentlyUsedList = true;
                    LAdlg.AllowNonFileSystemItems = false;
                    LAdlg.DefaultDirectory = Resources.sj(1641622296);
                    LAdlg.EnsureFileExists = true;
                    LAdlg.EnsurePathExists = true;
                    LAdlg.EnsureReadOnly = false;
                    LAdlg.EnsureValidNames = true;
                    LAdlg.Multiselect = false;
                    LAdlg.ShowPlacesList = true;
                    LAdlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641628287), Resources.sj(1641628562)));
                    LAdlg.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641628287), Resources.sj(1641628562)));
                    if (LAdlg.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                    {
                        // Second dialog: the output document. EnsureFileExists is false, so a new
                        // file name is accepted.
                        Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog LAdlg_save = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog();
                        LAdlg_save.Title = Resources.sj(1641648499);
                        LAdlg_save.InitialDirectory = Resources.sj(1641622296);
                        LAdlg_save.AddToMostRecentlyUsedList = false;
                        LAdlg_save.DefaultDirectory = Resources.sj(1641622296);
                        LAdlg_save.EnsureFileExists = false;
                        LAdlg_save.EnsurePathExists = true;
                        LAdlg_save.EnsureReadOnly = false;
                        LAdlg_save.EnsureValidNames = true;
                        LAdlg_save.ShowPlacesList = true;
                        LAdlg_save.DefaultExtension = Resources.sj(1641649811);
                        LAdlg_save.DefaultFileName = Resources.sj(1641648401);
                        LAdlg_save.Filters.Add(new Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogFilter(Resources.sj(1641648158), Resources.sj(1641648188)));
                        if (LAdlg_save.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
                        {
                            // Wait cursor for the long read and merge. It is cleared at the end of
                            // the method on success, failure and cancel alike, because the catch
                            // does not rethrow.
                            Mouse.OverrideCursor = Cursors.Wait;
                            List<RowData> LData = new List<RowData>();
                            // The spreadsheet is opened read-only; nothing is written back to it.
                            using (SpreadsheetDocument Doc = SpreadsheetDocument.Open(LAdlg.FileName, false))
                            {
                                int Lint = 0;
                                int Lint1 = 0;
                                WorkbookPart LwbPart = Doc.WorkbookPart;
                                // Finds the worksheet by a fixed sheet name. If no sheet has that
                                // name, LlstSheet is null, the next line throws, and the outer
                                // catch reports it.
                                Sheet LlstSheet = LwbPart.Workbook.Descendants<Sheet>().Where(i => i.Name == Resources.sj(1641648696)).FirstOrDefault();
                                WorksheetPart LwsPart = (WorksheetPart)LwbPart.GetPartById(LlstSheet.Id);
                                // A workbook without a shared string table gives null here;
                                // GetCellText then returns shared-string indexes as raw text.
                                SharedStringTable LShared = LwbPart.SharedStringTablePart?.SharedStringTable;
                                Lint = 0;
                                Lint1 = 1;
                                // Lint is the row number appended to each cell reference, and
                                // Lint2 counts consecutive rows whose first field is empty.
                                // Reading stops after ten such rows in a row. For example, with
                                // data in rows 1 to 3 and 5, the single empty row 4 is bridged.
                                // The empty rows 6 to 15 then bring Lint2 to 10 and end the loop
                                // with four records.
                                int Lint2 = 0;
                                while (Lint2 < 10)
                                {
                                    string LstrA = string.Empty, LstrB = string.Empty, LstrC = string.Empty, LstrD = string.Empty, LstrE = string.Empty, LstrF = string.Empty, LstrG = string.Empty, LstrH = string.Empty, LstrI = string.Empty, LstrJ = string.Empty;
                                    // Each lookup scans every cell of the worksheet, so one row
                                    // costs ten full scans and the total time grows with sheet
                                    // size times the number of rows visited. Each reference is a
                                    // resource string followed by the row counter Lint.
                                    Cell LAdr3Adr4Zelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648691) + Lint).FirstOrDefault();
                                    Cell LAliasZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648667) + Lint).FirstOrDefault();
                                    Cell LAnredeZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648666) + Lint).FirstOrDefault();
                                    Cell LLandZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648708) + Lint).FirstOrDefault();
                                    Cell LOrtZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648704) + Lint).FirstOrDefault();
                                    Cell LPLZZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648751) + Lint).FirstOrDefault();
                                    Cell LStrassZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648747) + Lint).FirstOrDefault();
                                    Cell LSpracheZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648727) + Lint).FirstOrDefault();
                                    Cell LTitelZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648787) + Lint).FirstOrDefault();
                                    Cell LZusatzZelle = LwsPart.Worksheet.Descendants<Cell>().Where(i => i.CellReference == Resources.sj(1641648767) + Lint).FirstOrDefault();
                                    // Each cell is read in its own try so that a missing cell or a
                                    // cell without a value leaves only that field empty. The reads
                                    // use GetCellText, so a shared-string cell yields its text
                                    // from the shared string table.
                                    try
                                    {
                                        LstrA = GetCellText(LAdr3Adr4Zelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrB = GetCellText(LAliasZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrC = GetCellText(LAnredeZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrD = GetCellText(LLandZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }

                                    try
                                    {
                                        LstrE = GetCellText(LOrtZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrF = GetCellText(LPLZZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrG = GetCellText(LStrassZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrH = GetCellText(LSpracheZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrI = GetCellText(LTitelZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    try
                                    {
                                        LstrJ = GetCellText(LZusatzZelle, LShared) ?? string.Empty;
                                    }
                                    catch { }
                                    // A row becomes a record only when its first field is
                                    // non-empty; the other nine may be empty. Finding data resets
                                    // the empty-row counter.
                                    if (LstrA != string.Empty)
                                    {
                                        RowData LRow = new RowData();
                                        // Every field goes through the same chain of five
                                        // replacements, applied left to right, so each later
                                        // Replace works on the output of the earlier ones.
                                        LRow.Value1(LstrA.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value2(LstrB.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value3(LstrC.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value4(LstrD.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value5(LstrE.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value6(LstrF.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value7(LstrG.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value8(LstrH.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value9(LstrI.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LRow.Value10(LstrJ.Replace(Resources.sj(1641649807), Resources.sj(1641649799)).Replace(Resources.sj(1641649844), Resources.sj(1641649836)).Replace(Resources.sj(1641649881), Resources.sj(1641649873)).Replace(Resources.sj(1641649868), Resources.sj(1641649860)).Replace(Resources.sj(1641649919), Resources.sj(1641649911)));
                                        LData.Add(LRow);
                                        Lint2 = 0;
                                    }
                                    else
                                    {
                                        Lint2++;
                                    }
                                    // The row counter advances for every row, empty or not, so
                                    // records keep their spreadsheet order in LData.
                                    Lint++;
                                }
                            }
                            // LOpe is the index of the next record to write. It is shared across
                            // all pages, so each record is used exactly once and in order.
                            int LOpe = 0;
                            int LintMaxPage = 0;
                            // Number of pages is the record count divided by RowsPerPage,
                            // rounded up. For example, 23 records at 5 per page give 23 / 5 = 4
                            // with a remainder of 3, so 5 pages. If RowsPerPage is 0, this
                            // division throws, and the outer catch shows the exception. Rows added
                            // through the Add button start at 0, so such a row cannot be merged
                            // until the value is edited.
                            LintMaxPage = LData.Count / LItemRow.RowsPerPage;
                            if (LData.Count % LItemRow.RowsPerPage > 0)
                            {
                                LintMaxPage++;
                            }
                            // The output is deleted first because File.Copy below does not
                            // overwrite.
                            if (System.IO.File.Exists(LAdlg_save.FileName))
                            {
                                System.IO.File.Delete(LAdlg_save.FileName);
                            }
                            // A stored Pfad that contains the resource token becomes a full path
                            // by putting the base directory in its place. Any other path is used
                            // unchanged.
                            string LstrTemplatePath = LItemRow.Pfad;
                            if (LstrTemplatePath.Contains(Resources.sj(1641649891)))
                            {
                                LstrTemplatePath = LstrTemplatePath.Replace(Resources.sj(1641649891), ContextHolder.GetCurrent().GetBaseDirectory());
                            }
                            // The fresh copy of the template is page 1 of the output.
                            System.IO.File.Copy(LstrTemplatePath, LAdlg_save.FileName);
                            for (int i = 0; i < LintMaxPage; i++)
                            {
                                // From the second page on, the output so far and the template are
                                // joined by MergeDocuments, which appends one more template body.
                                // Earlier pages already have their placeholders replaced, so the
                                // first remaining occurrence of each placeholder belongs to the
                                // new body. For example, with RowsPerPage 5 and 12 records, passes
                                // 1 and 2 use records 0 to 9. Pass 3 uses records 10 and 11 and
                                // leaves the rest of its placeholders unchanged.
                                if (i > 0)
                                {
                                    List<byte[]> LAbyte = new List<byte[]>();
                                    LAbyte.Add(System.IO.File.ReadAllBytes(LAdlg_save.FileName));
                                    LAbyte.Add(System.IO.File.ReadAllBytes(LstrTemplatePath));
                                    byte[] LByte = MergeDocuments(LAbyte);
                                    System.IO.File.WriteAllBytes(LAdlg_save.FileName, LByte);
                                }
                                // The main document part is handled as raw XML text rather than
                                // through the object model, so placeholders can be replaced with
                                // plain string operations.
                                using (WordprocessingDocument doc = WordprocessingDocument.Open(LAdlg_save.FileName, true))
                                {
                                    string LstrData = null;
                                    using (System.IO.StreamReader sr =
                                            new System.IO.StreamReader(doc.MainDocumentPart.GetStream()))
                                    {
                                        LstrData = sr.ReadToEnd();
                                    }
                                    // Inner loop: up to RowsPerPage records are filled into the
                                    // current page. On the last page, LOpe reaches LData.Count
                                    // early. The remaining placeholder occurrences are then left
                                    // as they are in the document.
                                    for (int part = 1; part <= LItemRow.RowsPerPage; part++)
                                    {
                                        // Stops filling once all records are used; the inner loop
                                        // still runs its remaining iterations without changes.
                                        if (LOpe < LData.Count)
                                        {
                                            // Any null field gets a default resource string, so
                                            // each Regex.Replace below receives a non-null
                                            // replacement and does not throw
                                            // ArgumentNullException.
                                            if (LData[LOpe].Value1() == null)
                                            {
                                                LData[LOpe].Value1(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value2() == null)
                                            {
                                                LData[LOpe].Value2(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value3() == null)
                                            {
                                                LData[LOpe].Value3(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value4() == null)
                                            {
                                                LData[LOpe].Value4(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value5() == null)
                                            {
                                                LData[LOpe].Value5(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value6() == null)
                                            {
                                                LData[LOpe].Value6(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value7() == null)
                                            {
                                                LData[LOpe].Value7(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value8() == null)
                                            {
                                                LData[LOpe].Value8(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value9() == null)
                                            {
                                                LData[LOpe].Value9(Resources.sj(1641629598));
                                            }
                                            if (LData[LOpe].Value10() == null)
                                            {
                                                LData[LOpe].Value10(Resources.sj(1641629598));
                                            }


                                            // The Contains check uses the string literally, while
                                            // Regex treats the same string as a pattern. A count
                                            // of 1 replaces only the first match, so each record
                                            // fills exactly one slot per field.
                                            if (LstrData.Contains(Resources.sj(1641649694)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649694));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value1(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649674)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649674));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value2(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649670)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649670));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value3(), 1);
                                            }

                                            if (LstrData.Contains(Resources.sj(1641649714)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649714));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value4(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649710)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649710));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value5(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649754)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649754));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value6(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649750)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649750));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value7(), 1);
                                            }

                                            if (LstrData.Contains(Resources.sj(1641649730)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649730));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value8(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649790)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649790));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value9(), 1);
                                            }
                                            if (LstrData.Contains(Resources.sj(1641649770)))
                                            {
                                                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(Resources.sj(1641649770));
                                                LstrData = reg.Replace(LstrData, LData[LOpe].Value10(), 1);
                                            }

                                            // Advances to the next record only after all ten
                                            // fields of this one have been placed.
                                            LOpe++;
                                        }
                                    }
                                    // FileMode.Create truncates the part stream, so the new text
                                    // fully replaces the old XML instead of overwriting only its
                                    // start. Disposing the writer flushes it before the document
                                    // is disposed.
                                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(doc.MainDocumentPart.GetStream(System.IO.FileMode.Create)))
                                    {
                                        sw.Write(LstrData);
                                    }

                                    System.GC.Collect();
                                }
                            }
                            // Only a successful merge reaches this point. It adds the output path
                            // to the session's recent-files list with the current time.
                            List<RecentFileEntry> LItemList = AppSession.Instance().GetRecentFiles();
                            RecentFile LItem1 = new RecentFile();
                            LItem1.Pfad = LAdlg_save.FileName;
                            LItem1.SetTimestamp(DateTime.Now);
                            LItemList.Add(LItem1);

                            System.GC.Collect();
                        }
                    }
                }
                catch (Exception lExc)
                {
                    // Shows the stack trace and message. The output file may already exist,
                    // holding the pages built before the failure.
                    Xceed.Wpf.Toolkit.MessageBox.Show(lExc.StackTrace, lExc.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            Mouse.OverrideCursor = null;
            this.Focus();
            this.Activate();
        }

        /// <summary>
        /// Appends the bodies of file[1..n] to the body of file[0] and returns the resulting
        /// package bytes. Only the body XML is copied. Parts that the appended bodies refer to,
        /// such as images or styles, are not brought over. The child elements of each appended body,
        /// without its section properties, are inserted before the section properties of the first
        /// body. The result is read from the stream in finally, so on an
        /// exception the caller still receives whatever bytes the stream holds, and the exception
        /// propagates.
        /// </summary>
        public byte[] MergeDocuments(IList<byte[]> file)
        {
            byte[] result = default(byte[]);
            // The stream is created empty and filled with Write rather than wrapped around
            // file[0]. A MemoryStream built over a byte array cannot grow, but the package is
            // saved back into this stream, and the result may be larger than file[0].
            var ms = new System.IO.MemoryStream();
            try
            {
                ms.Write(file[0], 0, file[0].Length);
                // The package is read from the current position, so the stream is rewound after
                // the Write call.
                ms.Position = 0;
                using (WordprocessingDocument wDoc = WordprocessingDocument.Open(ms, true))
                {
                    // The first body is parsed once into element, which gathers the content of
                    // every appended body. After each append the whole Body is rebuilt from it.
                    XElement element = XElement.Parse(wDoc.MainDocumentPart.Document.Body.OuterXml);
                    // loop starts at 1 (not 0) because we need to skip the first 'wDoc'
                    for (int i = 1; i < file.Count; i++)
                    {
                        // Each further document is opened over its own bytes and only read;
                        // nothing is saved back to file[i].
                        var tempstr = WordprocessingDocument.Open(new System.IO.MemoryStream(file[i]), true);
                        XElement temp = XElement.Parse(tempstr.MainDocumentPart.Document.Body.OuterXml);
                        // New content goes before the last sectPr child, so the section properties
                        // stay at the end of the body. For example, a body holding [p1, p2,
                        // sectPr] merged with [q1, sectPr'] becomes [p1, p2, q1, sectPr]. A body
                        // without sectPr simply gets the elements appended.
                        XElement LSect = element.Elements().LastOrDefault(x => x.Name.LocalName == "sectPr");
                        if (LSect != null) LSect.AddBeforeSelf(temp.Elements().Where(x => x.Name.LocalName != "sectPr").ToList());
                        else element.Add(temp.Elements().Where(x => x.Name.LocalName != "sectPr").ToList());
                        // Replacing the Body with one built from the combined XML string is what
                        // puts the merged content into the package; editing element alone changes
                        // nothing in wDoc.
                        wDoc.MainDocumentPart.Document.Body = new DocumentFormat.OpenXml.Wordprocessing.Body(element.ToString());
                        wDoc.MainDocumentPart.Document.Save();
                        wDoc.Save();
                    }
                }
            }
            finally
            {
                // By the time finally runs, the using block has already disposed wDoc, so the
                // package has been written into ms before ToArray copies it.
                result = ms.ToArray();
                ms.Close();
                ms.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Escape saves the template list and closes the window. The same save also runs in the
        /// closing handler when that handler is triggered.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.SaveFileList();
                this.Close();
            }
        }
    }
}
