/*
 * Adds new elements to the diagram canvas: copies of a selected block, labels, connection points,
 * SVG drawings and bitmap images. The copy handlers turn the selected block's Content into XAML
 * with XamlWriter and load it back with XamlReader, so each new BlockElement gets its own element
 * tree. Each copy sits 10 units right of and below its source, with a z-index equal to the current
 * child count. SVG import converts the chosen file to XAML in the temp folder, wraps it in
 * Viewboxes and passes it to AddViewboxElement. Image import re-encodes the file as PNG and passes
 * it to AddImageElement as Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.WindowsAPICodePack.Dialogs;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using DockingPosition = DiagramDesigner.DockingPosition;
namespace App.Export
{
    public sealed partial class DiagramCanvas : Canvas
    {


        #region Symbol Bereich

        /// <summary>
        /// Copies the single selected block. "Textfeld" and "Bitmap" blocks are ignored. A "Gruppe"
        /// block yields a "Gruppe_clip" copy with hidden connectors, and nothing more is added. Any
        /// other block yields a "Gruppe" copy with default label settings and connector templates.
        /// A marker and a ConnectorPath are then added, joining that copy to the marker.
        /// </summary>
        void ConnectSelected(object sender, ExecutedRoutedEventArgs e)

        {            

            try
            {

                var selection = GetModelManager().GetSelection().OfType<BlockElement>();
                // Nothing happens when no block or several blocks are selected. OfType drops
                // selected items that are not BlockElements, so they don't count toward the one.
                if (selection.Count() == 1)
                {
                    {


                        // Returning here leaves the canvas and the selection unchanged for these
                        // two block kinds.
                        if (selection.First().Funktion == "Textfeld" | selection.First().Funktion == "Bitmap")
                        {
                            return;
                        }
                        else
                        {
                            BlockElement v2;




                            // A group source gets the short path: no label defaults, no connector
                            // templates, no marker and no connector.
                            if (selection.First().Funktion == "Gruppe")
                            {
                                // The round trip through XAML makes a new element tree. A WPF
                                // element can have only one logical parent, so the source's
                                // Content object itself can't be placed into a second block.
                                var save = XamlWriter.Save(selection.First().Content);
                                v2 = new BlockElement();
                                v2.Funktion = "Gruppe_clip";
                                v2.ExportID = string.Empty;
                                v2.Width = selection.First().Width;
                                v2.Height = selection.First().Height;
                                v2.ParentID = Guid.Empty;
                                v2.IsGroup = false;
                                // The offset puts the copy down and to the right of the source.
                                // For example, a source at (200, 150) gives a copy at (210, 160).
                                SetLeft(v2, GetLeft(selection.First()) + 10);
                                SetTop(v2, GetTop(selection.First()) + 10);
                                // The z-index is read before the copy is added. With 12 children
                                // on the canvas, the copy gets 12.
                                SetZIndex(v2, Children.Count);
                                object conte = XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(save)));
                                v2.Content = conte;
                                v2.UpdateLayout();
                                v2.ConnectorVisibility = Visibility.Visible;
                                v2.ContentVisibility = Visibility.Visible;
                                v2.Roatate = 0;
                                v2.FlipX = 1;
                                v2.FlipY = 1;
                                v2.IMG = selection.First().IMG;
                                // This runs before Children.Add, so the new block is not on the
                                // canvas yet while RemoveDiagramElements works. The connectors
                                // that were made visible above end up hidden again on the next
                                // line.
                                RemoveDiagramElements();
                                v2.ConnectorVisibility = Visibility.Hidden;
                                v2.ContentVisibility = Visibility.Visible;
                                Children.Add(v2);

                                // The copy joins the model manager's selection only after it is on
                                // the canvas.
                                GetModelManager().AddToSelection(v2);

                            }
                            else
                            {
                                // This branch covers every block that is not "Gruppe", "Textfeld"
                                // or "Bitmap", and the copy it makes is tagged "Gruppe".
                                var r = XamlWriter.Save(selection.First().Content);
                                v2 = new BlockElement();
                                v2.Funktion = "Gruppe";
                                v2.ExportID = string.Empty;
                                v2.Width = selection.First().Width;
                                v2.Height = selection.First().Height;
                                v2.ParentID = Guid.Empty;
                                v2.IsGroup = false;
                                SetLeft(v2, GetLeft(selection.First()) + 10);
                                SetTop(v2, GetTop(selection.First()) + 10);
                                SetZIndex(v2, Children.Count);
                                object conte = XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(r)));


                                v2.Content = conte;
                                v2.UpdateLayout();
                                // cgi and cgh take the canvas's current NodeStyleName and
                                // LinkStyleName, so the copy follows the active styles rather than
                                // those of its source.
                                v2.cgi = NodeStyleName;
                                v2.cgh = LinkStyleName;
                                v2.ConnectorVisibility = Visibility.Visible;
                                v2.ContentVisibility = Visibility.Visible;
                                v2.Roatate = 0;
                                v2.FlipX = 1;
                                v2.FlipY = 1;



                                // New empty lists are assigned, so the copy shares no article,
                                // cable, extra-article or data-point list with its source and
                                // starts with none.
                                List<AdditionalArticle> Zus = new List<AdditionalArticle>();

                                List<Article> Artikelliste = new List<Article>();

                                List<Cable> Kabelliste = new List<Cable>();

                                List<DataPoint> Datenpunkte = new List<DataPoint>();

                                v2.Datenpunkte = Datenpunkte;

                                v2.Artikel = Artikelliste;

                                v2.Kabel = Kabelliste;

                                v2.ZusatzArtikel = Zus;

                                // Each of the five label texts starts empty in black Arial,
                                // right-aligned and docked Center_Right at X 5. Only the Y offsets
                                // separate them: BmkVorzeichen at -21, Funktionstext at -11,
                                // TechnischeAngabe at 0, Montageort at 8 and Graviertext at 16.
                                // Font sizes are 9, 7, 6, 7 and 7, and only BmkVorzeichen is bold.
                                v2.BmkVorzeichen = "";
                                v2.BmkVorzeichenSchriftgröße = 9;
                                v2.BmkVorzeichenStyle = FontStyles.Normal;
                                v2.BmkVorzeichenGröße = FontWeights.Bold;
                                v2.BmkVorzeichenFarbe = Colors.Black;
                                v2.BmkVorzeichenSchriftart = new FontFamily("Arial");
                                v2.BmkVorzeichenVertikal = DockingPosition.Center_Right;
                                v2.BmkVorzeichenHorizontal = HorizontalAlignment.Right;
                                v2.BmkVorzeichenX = 5;
                                v2.BmkVorzeichenY = -21;
                                v2.BmkZähler = "+...";
                                v2.TechnischeAngabe = "";
                                v2.TechnischeAngabeSchriftgröße = 6;
                                v2.TechnischeAngabeStyle = FontStyles.Normal;
                                v2.TechnischeAngabeGröße = FontWeights.Normal;
                                v2.TechnischeAngabeFarbe = Colors.Black;
                                v2.TechnischeAngabeSchriftart = new FontFamily("Arial");
                                v2.TechnischeAngabeVertikal = DockingPosition.Center_Right;
                                v2.TechnischeAngabeHorizontal = HorizontalAlignment.Right;
                                v2.TechnischeAngabeX = 5;
                                v2.TechnischeAngabeY = 0;
                                v2.Funktionstext = "";
                                v2.FunktionstextSchriftgröße = 7;
                                v2.FunktionstextStyle = FontStyles.Normal;
                                v2.FunktionstextGröße = FontWeights.Normal;
                                v2.FunktionstextFarbe = Colors.Black;
                                v2.FunktionstextSchriftart = new FontFamily("Arial");
                                v2.FunktionstextVertikal = DockingPosition.Center_Right;
                                v2.FunktionstextHorizontal = HorizontalAlignment.Right;
                                v2.FunktionstextX = 5;
                                v2.FunktionstextY = -11;

                                v2.Graviertext = "";
                                v2.GraviertextSchriftgröße = 7;
                                v2.GraviertextStyle = FontStyles.Normal;
                                v2.GraviertextGröße = FontWeights.Normal;
                                v2.GraviertextFarbe = Colors.Black;
                                v2.GraviertextSchriftart = new FontFamily("Arial");
                                v2.GraviertextVertikal = DockingPosition.Center_Right;
                                v2.GraviertextHorizontal = HorizontalAlignment.Right;
                                v2.GraviertextX = 5;
                                v2.GraviertextY = 16;

                                v2.Montageort = "";
                                v2.MontageortSchriftgröße = 7;
                                v2.MontageortStyle = FontStyles.Normal;
                                v2.MontageortGröße = FontWeights.Normal;
                                v2.MontageortFarbe = Colors.Black;
                                v2.MontageortSchriftart = new FontFamily("Arial");
                                v2.MontageortVertikal = DockingPosition.Center_Right;
                                v2.MontageortHorizontal = HorizontalAlignment.Right;
                                v2.MontageortX = 5;
                                v2.MontageortY = 8;

                                v2.L_Anlage = "";
                                v2.L_Anlagenbeschreibung = "";
                                // IMG is carried over from the source, so the copy keeps the same
                                // image data even though the label fields are reset.
                                v2.IMG = selection.First().IMG;
                                RemoveDiagramElements();
                                // The connector templates are applied before the block is added,
                                // so its connection points exist when AddToSelection receives it.
                                ApplyConnectorTemplates(v2);
                                Children.Add(v2);
                                GetModelManager().AddToSelection(v2);
                                // The marker is placed 100 units right of and below the copy. For
                                // example, a copy at (210, 160) gets a marker at (310, 260).
                                CanvasChild G = CreateMarker(GetLeft(v2) + 100, GetTop(v2) + 100, v2);
                                Children.Add(G);
                                // The connector's z-index is read after both the copy and the
                                // marker are added. If the canvas first held 12 children, the copy
                                // gets 12 and the connector gets 14.
                                ConnectorPath connector = new ConnectorPath(v2, G);
                                SetZIndex(connector, Children.Count);
                                Children.Add(connector);
                                // Marker visibility is refreshed only after the copy, the marker
                                // and the connector are all on the canvas.
                                UpdateMarkerVisibility();
                            }

                        }


                    }

                }

            }
            catch (Exception ex)
            {
                // ToString includes the exception type, message and stack trace. Any elements
                // added before the failure stay on the canvas.
                MessageBox.Show("Fehler: " + ex.ToString());
            }

        }



        /// <summary>
        /// Wraps a prepared Viewbox in a new "Gruppe_clip" block of size w by h, placed at (posx +
        /// 10, posy + 10) with connectors hidden. The Viewbox is used directly, not copied through
        /// XAML, so it must not already have a parent. The block is neither selected nor given
        /// templates here.
        /// </summary>
        public void AddViewboxElement(Viewbox selection, double w, double h, double posx, double posy)
        {
            BlockElement v2 = new BlockElement();

            v2.Funktion = "Gruppe_clip";
            v2.ExportID = string.Empty;
            v2.Width = w;
            v2.Height = h;
            v2.ParentID = Guid.Empty;
            v2.IsGroup = false;
            SetLeft(v2, posx + 10);
            SetTop(v2, posy + 10);
            SetZIndex(v2, Children.Count);
            // BeginInit and EndInit bracket the content assignment, so the block's Initialized
            // notification comes only after its content is set.
            v2.BeginInit();
            var conte = selection as UIElement;
            v2.Content = conte;
            v2.EndInit();
            v2.UpdateLayout();

            v2.Roatate = 0;
            v2.FlipX = 1;
            v2.FlipY = 1;

            v2.ConnectorVisibility = Visibility.Hidden;
            v2.ContentVisibility = Visibility.Visible;

            Children.Add(v2);

            // Forces a full garbage collection after every insertion through this method.
            GC.Collect();
        }



        /// <summary>
        /// Copies the single selected block as a "Gruppe_clip". Group, text and clip blocks are
        /// refused, and "Bitmap" blocks are accepted. Unlike ConnectSelected, the copy is not
        /// selected, gets no templates, and its connectors end up hidden.
        /// </summary>
        public void DuplicateSelected(object sender, ExecutedRoutedEventArgs e)
        {



            try
            {

                var selection = GetModelManager().GetSelection().OfType<BlockElement>();
                if (selection.Count() == 1)
                {
                    {


                        // Returning here leaves the canvas unchanged for these three kinds of
                        // block.
                        if (selection.First().Funktion == "Gruppe" | selection.First().Funktion == "Textfeld" | selection.First().Funktion == "Gruppe_clip")
                        {
                            return;
                        }

                        var save = XamlWriter.Save(selection.First().Content);
                        BlockElement v2 = new BlockElement();
                        v2.Funktion = "Gruppe_clip";
                        v2.ExportID = string.Empty;
                        v2.Width = selection.First().Width;
                        v2.Height = selection.First().Height;
                        v2.ParentID = Guid.Empty;
                        v2.IsGroup = false;
                        SetLeft(v2, GetLeft(selection.First()) + 10);
                        SetTop(v2, GetTop(selection.First()) + 10);
                        SetZIndex(v2, Children.Count);
                        v2.BeginInit();

                        // The source's Content is loaded back from its XAML text between BeginInit
                        // and EndInit, giving the copy its own element tree.
                        object conte = XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(save)));
                        v2.Content = conte;
                        v2.EndInit();
                        v2.UpdateLayout();
                        v2.cgi = NodeStyleName;
                        v2.cgh = LinkStyleName;
                        v2.ConnectorVisibility = Visibility.Visible;
                        v2.ContentVisibility = Visibility.Visible;
                        v2.Roatate = 0;
                        v2.FlipX = 1;
                        v2.FlipY = 1;


                        // The file-link fields are reset: F_Funktion is "Datei_link", the other
                        // text fields are empty and all three flags are false, so the copy starts
                        // with no linked file.
                        v2.F_Name = "";
                        v2.F_Beschreibung = "";
                        v2.F_Pfad = "";
                        v2.F_Funktion = "Datei_link";
                        v2.F_DateiNameErsetzen = false;
                        v2.F_DateiNameAnfuegen = false;
                        v2.F_ElementeEinsetzen = false;
                        v2.F_DateiTyp = "";
                        v2.IMG = selection.First().IMG;
                        v2.ConnectorVisibility = Visibility.Hidden;
                        v2.ContentVisibility = Visibility.Visible;

                        Children.Add(v2);


                        // This runs after Children.Add, the reverse of ConnectSelected, so the new
                        // block is already on the canvas while RemoveDiagramElements works.
                        RemoveDiagramElements();


                    }

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler: " + ex.ToString());
            }

        }



        /// <summary>
        /// Adds an empty 20 by 20 label at (100, 100) with order value 100 and empty texts. The
        /// selection is then cleared and the routed command is marked handled.
        /// </summary>
        public void InsertLabel(object sender, ExecutedRoutedEventArgs e)
        {


            LabelElement label = new LabelElement();
            label.Width = 20;
            label.Height = 20;
            SetLeft(label, 100);
            SetTop(label, 100);
            SetZIndex(label, Children.Count);

            // A transparent Canvas, unlike a null background, is hit-testable in WPF, so the empty
            // label can still receive mouse input while drawing nothing.
            var Textfeld = new Canvas();
            Textfeld.Background = Brushes.Transparent;
            Textfeld.Height = 20;
            Textfeld.Width = 20;
            label.Content = Textfeld;

            label.Reihenfolge = 100;
            label.Text = String.Empty;
            label.Funktionsgruppe = String.Empty;
            label.Beschreibung = String.Empty;



            Children.Add(label);

            // The border template is applied only after the label is a child of the canvas.
            ApplyBorderTemplate(label);

            GetModelManager().ClearSelection();

            e.Handled = true;
            // Command visibility is refreshed last, once the selection has been cleared.
            UpdateCommandVisibility();

        }



        /// <summary>
        /// Adds a 10 by 10 connection point at (100, 100) with only its top side visible. Its route
        /// template is applied once it is on the canvas, and the selection is cleared.
        /// </summary>
        public void InsertConnectionPoint(object sender, ExecutedRoutedEventArgs e)
        {


            ColoredElement point = new ColoredElement();

            point.Width = 10;
            point.Height = 10;
            point.IsGroup = false;
            point.IsTop = Visibility.Visible;
            point.IsBottom = Visibility.Hidden;
            point.IsLeft = Visibility.Hidden;
            point.IsRight = Visibility.Hidden;
            SetLeft(point, 100);
            SetTop(point, 100);
            SetZIndex(point, Children.Count);

            var Textfeld = new Canvas();
            Textfeld.Background = Brushes.Transparent;
            Textfeld.Height = 10;
            Textfeld.Width = 10;
            point.Content = Textfeld;
            // The colour is parsed from its hex string by ColorConverter and cast to Color.
            point.Farbe = (Color)ColorConverter.ConvertFromString("#FF858585");


            Children.Add(point);

            ApplyRouteTemplate(point);
            GetModelManager().ClearSelection();
            e.Handled = true;
        }


        public void OnCopyRequested(object sender, ExecutedRoutedEventArgs e)
        {


        }

        public void OnPasteRequested(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void OnDeleteRequested(object sender, ExecutedRoutedEventArgs e)
        {
        }

        #endregion



        #region Bild



        /// <summary>
        /// Runs the SVG import only when neither Ctrl nor Shift is held: the masked modifier value
        /// is zero only if both are up. With Ctrl held the handler does nothing. Failures while
        /// converting or loading are caught and nothing is added.
        /// </summary>
        public void ImportSvgFromDialog(object sender, ExecutedRoutedEventArgs e)
        {

            // With a size of 50, the drawing lands as a 50 by 50 block at (110, 110), because
            // AddViewboxElement adds 10 to both coordinates.
            double size = 50;


            if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == 0)
            {
                CommonOpenFileDialog d3 = new CommonOpenFileDialog();
                d3.Title = "SVG wählen";
                d3.IsFolderPicker = false;
                d3.InitialDirectory = @"C:";
                d3.AddToMostRecentlyUsedList = true;
                d3.AllowNonFileSystemItems = false;
                d3.DefaultDirectory = @"C:\";
                d3.EnsureFileExists = true;
                d3.EnsurePathExists = true;
                d3.EnsureReadOnly = false;
                d3.EnsureValidNames = true;
                d3.Multiselect = false;
                d3.ShowPlacesList = true;
                d3.Filters.Add(new CommonFileDialogFilter("Svg files", "*.svg"));
                if (d3.ShowDialog() == CommonFileDialogResult.Ok)

                    try

                    {



                        string tempPath = System.IO.Path.GetTempPath();
                        // TextAsGeometry makes SharpVectors write SVG text as path geometry, so
                        // the output XAML does not rely on fonts.
                        FileSvgConverter o2 = new FileSvgConverter(new WpfDrawingSettings { IncludeRuntime = false, TextAsGeometry = true, OptimizePath = true, IgnoreRootViewbox = false });
                        o2.UseFrameXamlWriter = true;


                        var sr2 = d3.FileName; ;




                        // Every import writes to the same TempSvg.xaml in the user's temp folder,
                        // so each run overwrites the previous file.
                        o2.Convert(sr2, tempPath + "TempSvg.xaml");

                        // The thread waits 50 ms before reading the converted file back.
                        Thread.Sleep(50);



                        string[] ll = File.ReadAllLines(tempPath + "TempSvg.xaml");


                        // The first line of the converter output is dropped before the rest is
                        // nested inside a new root element.
                        File.WriteAllLines(tempPath + "TempSvg.xaml", ll.Skip(1).ToArray());

                        String ss = File.ReadAllText(tempPath + "TempSvg.xaml");
                        // The Viewbox root declares the standard WPF presentation and XAML
                        // namespaces, so XamlReader can resolve the converted elements.
                        ss = @"<Viewbox xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'              xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" + ss + "</Viewbox>";

                        File.WriteAllText(tempPath + "TempSvg.xaml", ss);


                        // The loaded root is the wrapping Viewbox, which is then placed inside a
                        // second Viewbox.
                        var re = XamlReader.Load(System.Xml.XmlReader.Create(tempPath + "TempSvg.xaml")) as Viewbox;


                        Viewbox r = new Viewbox();
                        r.Child = re as UIElement;

                        r.StretchDirection = StretchDirection.Both;
                        // Stretch.Fill scales the drawing to the block's full width and height
                        // without keeping its aspect ratio. With hit testing off, mouse input
                        // passes through to the block.
                        r.Stretch = Stretch.Fill;
                        r.IsHitTestVisible = false;
                        r.HorizontalAlignment = HorizontalAlignment.Stretch;
                        r.VerticalAlignment = VerticalAlignment.Stretch;

                        AddViewboxElement(r, (int)size, (int)size, 100, 100);

                    }

                    catch (Exception)
                    {

                    }




            }






        }

        /// <summary>
        /// Runs the same SVG import as ImportSvgFromDialog without the modifier-key check, so it
        /// can be called directly rather than through a routed command. Failures are caught and
        /// nothing is added.
        /// </summary>
        public void ImportSvg()
        {

            double size = 50;




            CommonOpenFileDialog d3 = new CommonOpenFileDialog();
            d3.Title = "SVG wählen";
            d3.IsFolderPicker = false;
            d3.InitialDirectory = @"C:";
            d3.AddToMostRecentlyUsedList = true;
            d3.AllowNonFileSystemItems = false;
            d3.DefaultDirectory = @"C:\";
            d3.EnsureFileExists = true;
            d3.EnsurePathExists = true;
            d3.EnsureReadOnly = false;
            d3.EnsureValidNames = true;
            d3.Multiselect = false;
            d3.ShowPlacesList = true;
            d3.Filters.Add(new CommonFileDialogFilter("Svg files", "*.svg"));
            if (d3.ShowDialog() == CommonFileDialogResult.Ok)

                try

                {



                    string tempPath = System.IO.Path.GetTempPath();
                    FileSvgConverter o2 = new FileSvgConverter(new WpfDrawingSettings { IncludeRuntime = false, TextAsGeometry = true, OptimizePath = true, IgnoreRootViewbox = false });
                    o2.UseFrameXamlWriter = true;


                    var sr2 = d3.FileName; ;




                    o2.Convert(sr2, tempPath + "TempSvg.xaml");

                    Thread.Sleep(50);



                    string[] ll = File.ReadAllLines(tempPath + "TempSvg.xaml");


                    File.WriteAllLines(tempPath + "TempSvg.xaml", ll.Skip(1).ToArray());

                    String ss = File.ReadAllText(tempPath + "TempSvg.xaml");
                    ss = @"<Viewbox xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'              xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>" + ss + "</Viewbox>";

                    File.WriteAllText(tempPath + "TempSvg.xaml", ss);


                    var re = XamlReader.Load(System.Xml.XmlReader.Create(tempPath + "TempSvg.xaml")) as Viewbox;


                    Viewbox r = new Viewbox();
                    r.Child = re as UIElement;

                    r.StretchDirection = StretchDirection.Both;
                    r.Stretch = Stretch.Fill;
                    r.IsHitTestVisible = false;
                    r.HorizontalAlignment = HorizontalAlignment.Stretch;
                    r.VerticalAlignment = VerticalAlignment.Stretch;

                    AddViewboxElement(r, (int)size, (int)size, 100, 100);

                }

                catch (Exception)
                {

                }



        }



        /// <summary>
        /// Lets the user pick a JPG or PNG file, re-encodes it as PNG in memory and adds it as a
        /// Base64 "Bitmap" block. The arguments give a 100 by 100 block at (20, 20). Load or encode
        /// failures are caught and nothing is added.
        /// </summary>
        public void ImportImageFromDialog(object sender, ExecutedRoutedEventArgs e)

        {

            CommonOpenFileDialog d = new CommonOpenFileDialog();
            d.Title = "Bild wählen";
            d.IsFolderPicker = false;
            d.InitialDirectory = @"C:";
            d.AddToMostRecentlyUsedList = true;
            d.AllowNonFileSystemItems = false;
            d.DefaultDirectory = @"C:\";
            d.EnsureFileExists = true;
            d.EnsurePathExists = true;
            d.EnsureReadOnly = false;
            d.EnsureValidNames = true;
            d.Multiselect = false;
            d.ShowPlacesList = true;
            d.Filters.Add(new CommonFileDialogFilter("Image files (*.jpg, *.jpeg, *.png)|*.jpg;*.jpeg;*.png;", "*.jpg;*.jpeg;*.png;"));

            if (d.ShowDialog() == CommonFileDialogResult.Ok)

                try

                {

                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(d.FileName.ToString());
                    byte[] barrImg;
                    using (var ms = new MemoryStream())
                    {
                        // Saving as PNG means a JPEG source is also stored as PNG bytes, so IMG
                        // always holds PNG data from this path.
                        bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                        barrImg = ms.ToArray();
                    }

                    AddImageElement(Convert.ToBase64String(barrImg), 100, 100, 10, 10);

                }

                catch (Exception)
                {

                }



        }

        /// <summary>
        /// Builds a "Bitmap" block whose visible content is an empty Canvas. The image itself is
        /// kept only as the Base64 string in IMG. The block is placed at (posx + 10, posy + 10)
        /// with connectors hidden and is not selected.
        /// </summary>
        public void AddImageElement(string selection, double w, double h, double posx, double posy)
        {



            BlockElement v2 = new BlockElement();
            v2.Funktion = "Bitmap";
            v2.ExportID = string.Empty;
            v2.Width = w;
            v2.Height = h;
            v2.ParentID = Guid.Empty;
            v2.IsGroup = false;
            SetLeft(v2, posx + 10);
            SetTop(v2, posy + 10);
            SetZIndex(v2, Children.Count);
            var conte = new Canvas();
            v2.Content = conte;
            v2.UpdateLayout();

            v2.Roatate = 0;
            v2.FlipX = 1;
            v2.FlipY = 1;
            v2.IMG = selection;
            v2.ConnectorVisibility = Visibility.Hidden;
            v2.ContentVisibility = Visibility.Visible;
            Children.Add(v2);
        }

        #endregion




        #region ASCII encoder / decoder
        /// <summary>
        /// ASCIIEncoding replaces each character outside 7-bit ASCII with '?', so "ü" becomes the
        /// single byte 0x3F and can't be recovered.
        /// </summary>
        private byte[] EncodeAscii(String s)
        {
            return new ASCIIEncoding().GetBytes(s);
        }
        #endregion

        #region ASCII encoder / decoder
        /// <summary>
        /// Bytes above 0x7F decode to '?', so the result is always plain 7-bit text.
        /// </summary>
        private string DecodeAscii(byte[] s)
        {
            return new ASCIIEncoding().GetString(s);
        }

        #endregion


    }

}
