/*
 * Window for exporting a list of articles to an Excel bill of quantities, with an optional XML
 * file written next to it. The constructor keeps a reference to the caller's article list. Closing
 * the window, whether by the close button or by Escape, runs ExportToExcel. ExportToExcel copies a
 * template workbook and writes title, Bereich, Produktgruppe and position rows. When the XML box
 * is ticked, it then calls XMLExportSchein, which builds a nested tree from the same articles.
 * Both exports treat NameTextBox's text as the top-level number that prefixes every outline
 * number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using OfficeOpenXml;
using MahApps.Metro.Controls;
using System;
using System.Xml.Linq;
using ZoomAndPan;
using DiagramDesigner.Klassen;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using DocumentFormat.OpenXml.Packaging;
using SharpVectors.Converters;
using System.Drawing;
using Xceed.Wpf.Toolkit;
using System.Printing;

namespace App.Export
{
    /// <summary>
    /// Interaktionslogik für ExcelExport_Optionen.xaml
    /// </summary>
    public sealed partial class ExcelExportWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Articles to export. The constructor replaces this with the caller's list, so the export
        /// reads and changes the same article objects the caller holds.
        /// </summary>
        private List<ExcelExport_Artikel> Artikel = new List<ExcelExport_Artikel>();
        /// <summary>
        /// The list passed by ref is stored by reference and not copied. The name box is preset to
        /// "1", so numbering starts at 1 unless the user changes it.
        /// </summary>
        public ExcelExportWindow(ref List<ExcelExport_Artikel> pArtikelliste)
        {
            InitializeComponent();
            Artikel = pArtikelliste;
            NameTextBox.Text = "1";
        }
        /// <summary>
        /// Every close runs the export, including a close by Escape. If the user cancels the save
        /// dialog, nothing is written and the window still closes.
        /// </summary>
        private void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExportToExcel();
        }
        /// <summary>
        /// Orders articles by Bereich, then by Produktgruppe, using keys where digit runs are
        /// compared as numbers. Regex.Split with a capturing group keeps the digits as their own
        /// pieces. For example, "Raum 10" splits into "Raum ", "10" and "", and the lambda turns
        /// "10" into the int 10. This lets "Raum 2" and "Raum 10" be compared by 2 versus 10 rather
        /// than character by character. ExportToExcel starts a new header whenever the value
        /// differs from the previous article, so a list in this order gives one header per distinct
        /// value.
        /// </summary>
        public List<ExcelExport_Artikel> SortArticles(List<ExcelExport_Artikel> Liste)
        {
            // Turns a piece into an int when it parses as one, and otherwise leaves the string, so
            // each key is a mixed sequence of ints and strings.
            Func<string, object> Umwandeln = s => { int Zahl; return int.TryParse(s, out Zahl) ? (object)Zahl : s; };
            Liste = Liste.OrderBy(a => Regex.Split(a.Bereich, "([0-9]+)").Select(Umwandeln), new SequenceComparer<object>()).ThenBy(a => Regex.Split(a.Produktgruppe, "([0-9]+)").Select(Umwandeln), new SequenceComparer<object>()).ToList();
            return Liste;
        }
        /// <summary>
        /// Rejects typed input if it holds any character other than a digit, '.', ',' or '-'. Since
        /// the text becomes the prefix of every outline number, this keeps it to number-like
        /// characters.
        /// </summary>
        private void NameTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = new Regex("[^0-9.,-]+").IsMatch(e.Text);
        }

        /// <summary>
        /// Builds one outline-level descriptor from a type, a label and a length, and always marks
        /// it as numeric with "Ja". The length is an object, so callers can pass an int or a
        /// string.
        /// </summary>
        private static XElement Gliederung(string Typ, string Beschriftung, object Laenge)
        {
            XElement Stufe = new XElement("Gliederung");
            XElement StufeTyp = new XElement("Typ", Typ);
            XElement StufeBeschriftung = new XElement("Beschriftung", Beschriftung);
            XElement StufeLaenge = new XElement("Laenge", Laenge);
            XElement StufeNumerisch = new XElement("Numerisch", "Ja");
            Stufe.Add(StufeTyp);
            Stufe.Add(StufeBeschriftung);
            Stufe.Add(StufeLaenge);
            Stufe.Add(StufeNumerisch);
            return Stufe;
        }

        /// <summary>
        /// Builds the XML tree for the export from the current articles. Distinct Bereiche are kept
        /// in first-appearance order, and within each the distinct Produktgruppen likewise, with
        /// their positions below them. Every Schein article is included here, even those the Excel
        /// export skips. On any exception, it shows the message and stack trace and returns null.
        /// </summary>
        private XElement XMLExportSchein()
        {
            try
            {
                // Shallow copy of the list: the article objects are shared, so LvLang text added
                // by ExportToExcel earlier in the same run appears in this XML.
                List<ExcelExport_Artikel> exArtikelliste = new List<ExcelExport_Artikel>();
                exArtikelliste.AddRange(Artikel);

                XElement begin = new XElement("ArchiCAD");
                //Header
                XElement Header = new XElement("Header");
                // Fixed header values, written as they stand.
                XElement exportTool = new XElement("exportTool", "Planwerk GAEB-Exporter");
                XElement exportToolInfo = new XElement("exportToolInfo", "2.4.752");
                XElement programmInstallationID = new XElement("programmInstallationID", "Planwerk BIM Add-on 24.8.80.174");
                XElement author = new XElement("author", "Planwerk BIM Add-on: Objektmanager");
                XElement importTool = new XElement("importTool", "Planwerk BIM Add-on 24.8.80.174");
                XElement importToolVersion = new XElement("importToolVersion", "2.1.531");
                Header.Add(exportTool);
                Header.Add(exportToolInfo);
                Header.Add(programmInstallationID);
                Header.Add(author);
                Header.Add(importTool);
                Header.Add(importToolVersion);
                begin.Add(Header);
                //Projekt
                XElement Projekt = new XElement("Projekt");
                XElement ProjektName = new XElement("ProjektName", "Projekt");
                XElement ProjektBezeichnung = new XElement("ProjektBezeichnung", "Projekt");
                XElement Waehrung = new XElement("Waehrung", "EUR");
                XElement WaehrungText = new XElement("WaehrungText", "Euro");
                Projekt.Add(ProjektName);
                Projekt.Add(ProjektBezeichnung);
                Projekt.Add(Waehrung);
                Projekt.Add(WaehrungText);
                begin.Add(Projekt);
                //Vergabe
                XElement Vergabe = new XElement("Vergabe");
                XElement Phase = new XElement("Phase", "81");
                XElement VergabeInfo = new XElement("VergabeInfo");
                XElement VergabeWaehrung = new XElement("Waehrung", "EUR");
                XElement VergabeWaehrungText = new XElement("WaehrungText", "Euro");
                VergabeInfo.Add(VergabeWaehrung);
                VergabeInfo.Add(VergabeWaehrungText);
                Vergabe.Add(Phase);
                Vergabe.Add(VergabeInfo);
                //Dokument
                XElement Buchtext = new XElement("Buchtext", new XAttribute("NR", "NR1"));
                XElement LVInfo = new XElement("LVInfo");
                XElement LVName = new XElement("Name", "Projekt");
                XElement LVBezeichnung = new XElement("LVBezeichnung", "Projekt");
                XElement Datum = new XElement("Datum", "-");
                LVInfo.Add(LVName);
                LVInfo.Add(LVBezeichnung);
                LVInfo.Add(Datum);
                // The first level's length is the character count of the name box, so "12" gives
                // 2. The other levels are fixed at "1".
                LVInfo.Add(Gliederung("Stufe", "Los", NameTextBox.Text.Length));
                LVInfo.Add(Gliederung("Stufe", "Bereich", "1"));
                LVInfo.Add(Gliederung("Stufe", "Produktgruppe", "1"));
                LVInfo.Add(Gliederung("Position", "Position", "1"));
                Buchtext.Add(LVInfo);
                // Structure skeleton: Buchtext is NR1, the top Buchblatt with the name box text is
                // NR2, and the Bereich entries go into Bereichsliste under it.
                XElement Struct = new XElement("Struct");
                XElement Buchblatt = new XElement("Buchblatt", new XAttribute("NR", "NR2"), new
                XAttribute("Bezeichnung", NameTextBox.Text));
                XElement Dozeile = new XElement("Dozeile");
                XElement StdPos = new XElement("StdPos", new XAttribute("stdposID", "0"));
                XElement Bezeichnung = new XElement("Text", "Titel");
                XElement Bereichsliste = new XElement("Struct");
                StdPos.Add(Bezeichnung);
                Dozeile.Add(StdPos);
                Buchblatt.Add(Dozeile);
                // With no articles, the tree still holds the header, project and title entries,
                // but with an empty Bereichsliste.
                if (exArtikelliste.Count > 0)
                {
                    List<string> Bereiche = new List<string>();
                    foreach (ExcelExport_Artikel Artikel in exArtikelliste)
                    {
                        if (!Bereiche.Contains(Artikel.Bereich)) { Bereiche.Add(Artikel.Bereich); }
                    }
                    // NR numbers start at 3 because NR1 and NR2 are already used above. Every
                    // Bereich, Produktgruppe and position takes the next number, so NR values are
                    // unique across the whole tree. Bezeichnung, in contrast, is a counter that
                    // restarts under each parent. For example, Bereich A with group X of two
                    // articles, followed by Bereich B, gives NR3 for A, NR4 for X, NR5 and NR6 for
                    // the positions, and NR7 for B.
                    int Posnum = 3;
                    int BereichNr = 1;
                    foreach (string Bereich in Bereiche)
                    {
                        // The Produktgruppe counter restarts at 1 for each Bereich.
                        int PGNr = 1;
                        //Bereich
                        XElement Buchblatt_ = new XElement("Buchblatt", new XAttribute("NR", "NR" + Posnum.ToString()), new
                        XAttribute("Bezeichnung", BereichNr));
                        XElement Dozeile_Bereich_1 = new XElement("Dozeile");
                        XElement StdPos_Bereich_1 = new XElement("StdPos", new XAttribute("stdposID", "0"));
                        XElement LangText_Bereich_1 = new XElement("Text", Bereich);
                        XElement Produktgruppenliste = new XElement("Struct");
                        StdPos_Bereich_1.Add(LangText_Bereich_1);
                        Dozeile_Bereich_1.Add(StdPos_Bereich_1);
                        Buchblatt_.Add(Dozeile_Bereich_1);
                        Posnum++;

                        // Distinct Produktgruppen of this Bereich, in first-appearance order. Each
                        // Bereich came from some article, so this list has at least one entry.
                        List<string> Produktgruppen = new List<string>();
                        foreach (ExcelExport_Artikel Artikel2 in exArtikelliste.FindAll(x => x.Bereich == Bereich))
                        {
                            if (!Produktgruppen.Contains(Artikel2.Produktgruppe)) { Produktgruppen.Add(Artikel2.Produktgruppe); }
                        }
                        if (Produktgruppen.Count > 0)
                        {
                            foreach (string Produktgruppe in Produktgruppen)
                            {
                                //Produktgruppe
                                XElement Buchblatt_PG = new XElement("Buchblatt", new XAttribute("NR", "NR" + Posnum.ToString()), new
                                XAttribute("Bezeichnung", PGNr));
                                XElement Dozeile_PG_1 = new XElement("Dozeile");
                                XElement StdPos_PG_1 = new XElement("StdPos", new XAttribute("stdposID", "0"));
                                XElement Text_PG_1 = new XElement("Text", Produktgruppe);
                                StdPos_PG_1.Add(Text_PG_1);
                                Dozeile_PG_1.Add(StdPos_PG_1);
                                Buchblatt_PG.Add(Dozeile_PG_1);
                                Posnum++;

                                // Positions of one Produktgruppe are collected in a single LVPos
                                // inside a Struct that is attached to the group's Buchblatt.
                                XElement LVStruct = new XElement("Struct");
                                XElement LVPos = new XElement("LVPos");
                                int LVPosNr = 1;
                                // Positions are numbered 1, 2, … within their group in list order.
                                // A Bereich/Produktgruppe pair appearing in non-adjacent articles
                                // still ends up under one group here.
                                foreach (ExcelExport_Artikel Artikel2 in exArtikelliste.FindAll(x => x.Bereich == Bereich && x.Produktgruppe == Produktgruppe))
                                {
                                    //Pos
                                    XElement Position = new XElement("Position", new XAttribute("NR", "NR" + Posnum.ToString()), new
                                    XAttribute("Bezeichnung", LVPosNr));
                                    XElement Menge = new XElement("Menge", Artikel2.Menge);
                                    XElement Einheit = new XElement("EinhText", Artikel2.Einheit);
                                    XElement EP = new XElement("EP", Artikel2.EP);
                                    XElement Bemerkung = new XElement("Bemerkung");
                                    XElement Beschreibung = new XElement("Beschreibung");
                                    XElement Volltext = new XElement("Volltext");
                                    XElement Detailtext = new XElement("Detailtext");
                                    XElement LangText = new XElement("LangText");
                                    XElement Kurzbeschreibung = new XElement("Kurzbeschreibung");
                                    XElement Kurztextblock = new XElement("Kurztextblock");
                                    XElement KurzText = new XElement("KurzText");
                                    //LangText
                                    using (StringReader reader = new StringReader(Artikel2.LvLang))
                                    {
                                        string line;
                                        while ((line = reader.ReadLine()) != null)
                                        {
                                            if (line == String.Empty)
                                            {
                                                XElement LangText_ = new XElement("NL");
                                                LangText.Add(LangText_);
                                            }
                                            else
                                            {
                                                XElement LangText__ = new XElement("Text", line);
                                                LangText.Add(LangText__);
                                            }
                                        }
                                    }
                                    //KurzText
                                    using (StringReader reader = new StringReader(Artikel2.LvKurz))
                                    {
                                        string line;
                                        while ((line = reader.ReadLine()) != null)
                                        {
                                            if (line == String.Empty)
                                            {
                                                XElement KurzText_ = new XElement("NL");
                                                KurzText.Add(KurzText_);
                                            }
                                            else
                                            {
                                                XElement KurzText__ = new XElement("Text", line);
                                                KurzText.Add(KurzText__);
                                            }
                                        }
                                    }
                                    // The order of children is fixed: Menge, EinhText, EP,
                                    // Bemerkung, then Beschreibung. Inside Beschreibung, Volltext
                                    // holds the Detailtext with the long text before the
                                    // Kurzbeschreibung with the short text.
                                    Position.Add(Menge);
                                    Position.Add(Einheit);
                                    Position.Add(EP);
                                    Position.Add(Bemerkung);
                                    Detailtext.Add(LangText);
                                    Volltext.Add(Detailtext);
                                    Kurztextblock.Add(KurzText);
                                    Kurzbeschreibung.Add(Kurztextblock);
                                    Volltext.Add(Kurzbeschreibung);
                                    Beschreibung.Add(Volltext);
                                    Position.Add(Beschreibung);
                                    LVPos.Add(Position);
                                    Posnum++;
                                    LVPosNr++;
                                }
                                LVStruct.Add(LVPos);
                                Buchblatt_PG.Add(LVStruct);
                                Produktgruppenliste.Add(Buchblatt_PG);
                                PGNr++;
                            }
                        }
                        Buchblatt_.Add(Produktgruppenliste);
                        Bereichsliste.Add(Buchblatt_);
                        BereichNr++;
                    }
                }
                // The tree is closed from the inside out: Bereiche go into the top Buchblatt, then
                // Struct, then Buchtext, then Vergabe, and Vergabe is added to the root last.
                Buchblatt.Add(Bereichsliste);
                Struct.Add(Buchblatt);
                Buchtext.Add(Struct);
                Vergabe.Add(Buchtext);
                begin.Add(Vergabe);
                return begin;
            }
            catch (Exception e)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
        }

        /// <summary>
        /// Asks for a target file, copies the template there and fills the "LV" sheet with one row
        /// per header or position, starting at row 3. Any exception shows its message and stack
        /// trace instead of propagating.
        /// </summary>
        public void ExportToExcel()
        {
            try
            {
                CommonSaveFileDialog saveFileDialog = new CommonSaveFileDialog();
                saveFileDialog.Title = "Leistungsverzeichnis";
                // The start folder is the current user's Desktop, built from the user name.
                saveFileDialog.InitialDirectory = @"C:\Users\" + Environment.UserName + @"\Desktop\";
                saveFileDialog.AddToMostRecentlyUsedList = false;
                saveFileDialog.DefaultDirectory = @"C:\Users\" + Environment.UserName + @"\Desktop\";
                saveFileDialog.EnsureFileExists = false;
                saveFileDialog.EnsurePathExists = true;
                saveFileDialog.EnsureReadOnly = false;
                saveFileDialog.EnsureValidNames = true;
                saveFileDialog.ShowPlacesList = true;
                saveFileDialog.DefaultExtension = ".xlsx";
                saveFileDialog.DefaultFileName = "Leistungsverzeichnis";
                saveFileDialog.Filters.Add(new CommonFileDialogFilter("Excel Arbeitsmappe", "*.xlsx"));
                // Cancelling the dialog skips all writing. The cursor is still reset at the end of
                // the method.
                if (saveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // An existing file at the chosen path is deleted first, because File.Copy
                    // without overwrite throws when the target exists.
                    if (File.Exists(saveFileDialog.FileName)) { File.Delete(saveFileDialog.FileName); }
                    File.Copy(ContextHolder.GetCurrent().GetProgramDirectory() + @"\Resources\Anbahnung\LV_Template.xlsx", saveFileDialog.FileName);
                    List<ExcelExport_Artikel> exArtikelliste = new List<ExcelExport_Artikel>();
                    exArtikelliste.AddRange(Artikel);
                    using (var package = new ExcelPackage(new FileInfo(saveFileDialog.FileName)))
                    {
                        // The sheet is looked up by the name "LV", so the template must contain a
                        // sheet with that name.
                        ExcelWorksheet worksheet = package.Workbook.Worksheets["LV"];
                        // With no articles, nothing is written, not even the title row, and the
                        // saved file is an unchanged copy of the template.
                        if (exArtikelliste.Count > 0)
                        {
                            // Rows are at Offset + StartZeile, and Offset grows by one after each
                            // written row. The title row is therefore row 3, and the first Bereich
                            // row is row 4.
                            int StartZeile = 2;
                            int Offset = 1;
                            string LastBereich = string.Empty;
                            string LastGruppe = string.Empty;
                            int Bereichsnr = 1;
                            int PGNr = 1;
                            int LVPosNr = 1;

                            worksheet.Cells["A" + (Offset + StartZeile)].Value = NameTextBox.Text;
                            worksheet.Cells["B" + (Offset + StartZeile)].Value = "D";
                            worksheet.Cells["C" + (Offset + StartZeile)].Value = "Titel";
                            worksheet.Cells["G" + (Offset + StartZeile)].Value = "Titel";
                            Offset++;
                            // Headers are written whenever Bereich or Produktgruppe differs from
                            // the previous article, so the list must be grouped by these values.
                            // Otherwise the same header appears more than once with a new number
                            // each time.
                            for (int i = 0; i < exArtikelliste.Count; i++)
                            {
                                bool export = true;
                                double Menge;
                                // A failed parse leaves Menge at 0, so an empty or unreadable
                                // quantity counts as zero for the Schein check below. The parse
                                // uses the current culture.
                                double.TryParse(exArtikelliste[i].Menge, out Menge);
                                // A new Bereich writes a row filled dark grey across A to E,
                                // numbered name.Bereichsnr.
                                if (exArtikelliste[i].Bereich != LastBereich)
                                {
                                    //Bereich
                                    var colour = ColorTranslator.FromHtml("#9E9E9E");
                                    worksheet.Cells["A" + (Offset + StartZeile) + ":E" + (Offset + StartZeile)].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    worksheet.Cells["A" + (Offset + StartZeile) + ":E" + (Offset + StartZeile)].Style.Fill.BackgroundColor.SetColor(colour);
                                    worksheet.Cells["A" + (Offset + StartZeile)].Value = (NameTextBox.Text) + "." + Bereichsnr;
                                    worksheet.Cells["B" + (Offset + StartZeile)].Value = "D";
                                    worksheet.Cells["C" + (Offset + StartZeile)].Value = exArtikelliste[i].Bereich;
                                    worksheet.Cells["G" + (Offset + StartZeile)].Value = exArtikelliste[i].Bereich;
                                    LastBereich = exArtikelliste[i].Bereich;
                                    // Clearing LastGruppe forces a Produktgruppe header after
                                    // every new Bereich, even when the next group has the same
                                    // name as the last group of the previous Bereich.
                                    LastGruppe = string.Empty;
                                    LVPosNr = 1;
                                    PGNr = 1;
                                    Bereichsnr++;
                                    Offset++;
                                }
                                if (exArtikelliste[i].Produktgruppe != LastGruppe)
                                {
                                    //Produktgruppe
                                    var colour = ColorTranslator.FromHtml("#BDBDBD");
                                    worksheet.Cells["A" + (Offset + StartZeile) + ":E" + (Offset + StartZeile)].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                                    worksheet.Cells["A" + (Offset + StartZeile) + ":E" + (Offset + StartZeile)].Style.Fill.BackgroundColor.SetColor(colour);
                                    worksheet.Cells["A" + (Offset + StartZeile)].Value = (NameTextBox.Text) + "." + (Bereichsnr - 1) + "." + PGNr;
                                    worksheet.Cells["B" + (Offset + StartZeile)].Value = "D";
                                    worksheet.Cells["C" + (Offset + StartZeile)].Value = exArtikelliste[i].Produktgruppe;
                                    worksheet.Cells["G" + (Offset + StartZeile)].Value = exArtikelliste[i].Produktgruppe;
                                    LastGruppe = exArtikelliste[i].Produktgruppe;
                                    LVPosNr = 1;
                                    PGNr++;
                                    Offset++;
                                }
                                // Schein articles whose quantity is zero, or not parsable, get no
                                // position row. They do not use up a position number, but their
                                // group and Bereich headers have already been written.
                                if (exArtikelliste[i].Schein == true && Menge == 0)
                                {
                                    export = false;
                                }
                                if (export == true)
                                {
                                    //Pos
                                    worksheet.Cells["A" + (Offset + StartZeile)].Value = (NameTextBox.Text) + "." + (Bereichsnr - 1) + "." + (PGNr - 1) + "." + LVPosNr;
                                    worksheet.Cells["B" + (Offset + StartZeile)].Value = exArtikelliste[i].Positionsart;
                                    worksheet.Cells["C" + (Offset + StartZeile)].Value = exArtikelliste[i].LvKurz;
                                    worksheet.Cells["D" + (Offset + StartZeile)].Value = exArtikelliste[i].Menge;
                                    worksheet.Cells["E" + (Offset + StartZeile)].Value = exArtikelliste[i].Einheit;
                                    worksheet.Cells["F" + (Offset + StartZeile)].Value = exArtikelliste[i].EP;
                                    // The options add text to the article's LvLang in place, in
                                    // this order: the short text first, then the manufacturer,
                                    // then "Verwendet für:" with the Bezeichnung. Because the
                                    // articles are shared with the caller, the changed text also
                                    // goes into the XML export and stays on the objects. Each
                                    // further export adds the text again.
                                    if (ShortTextCheckBox.IsChecked == true)
                                    {
                                        exArtikelliste[i].LvLang = exArtikelliste[i].LvKurz + "\n" + exArtikelliste[i].LvLang;
                                    }
                                    if (ManufacturerCheckBox.IsChecked == true)
                                    {
                                        exArtikelliste[i].LvLang = exArtikelliste[i].LvLang + "\n" + exArtikelliste[i].Hersteller;
                                    }
                                    if (DescriptionCheckBox.IsChecked == true)
                                    {
                                        exArtikelliste[i].LvLang = exArtikelliste[i].LvLang + "\nVerwendet für: " + exArtikelliste[i].Bezeichnung;
                                    }
                                    worksheet.Cells["G" + (Offset + StartZeile)].Value = exArtikelliste[i].LvLang;
                                    // Column H gets the product of quantity D and unit price F for
                                    // this row, for example =D5*F5.
                                    worksheet.Cells["H" + (Offset + StartZeile)].Formula = "=D" + (Offset + StartZeile) + "*F" + (Offset + StartZeile);
                                    LVPosNr++;
                                    Offset++;
                                }
                            }
                        }
                        package.Save();
                    }
                    // The XML goes next to the workbook, with the same base name and the extension
                    // .X81. Any existing file there is deleted first.
                    if (XmlExportCheckBox.IsChecked == true)
                    {
                        var xmlpath = Path.GetDirectoryName(saveFileDialog.FileName) + @"\" + Path.GetFileNameWithoutExtension(saveFileDialog.FileName) + ".X81";
                        if (File.Exists(xmlpath)) { File.Delete(xmlpath); }
                        XMLExportSchein().Save(xmlpath);
                    }
                }
                // Runs a full garbage collection after the export, whether or not the dialog was
                // confirmed.
                GC.Collect();
            }
            catch (Exception e)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(e.StackTrace, e.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            // Resetting the cursor after the try/catch clears the wait cursor both after success
            // and after an error.
            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Escape closes the window, which triggers the Closing handler and therefore the export
        /// dialog.
        /// </summary>
        private void MetroWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
