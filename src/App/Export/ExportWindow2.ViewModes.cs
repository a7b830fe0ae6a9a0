/*
 * Partial of the export window holding toolbar handlers and tree keyboard handling. The toolbar
 * handlers flip mode flags kept in the shared AppEnvironment2.Current() object and make canvas
 * children visible, hidden or collapsed. They also move canvas children beside their blocks and
 * resize text. LoadTree fills four template token lists in that shared object from an XML file in
 * the project folder. In the tree, Ctrl+C writes the selected item to the clipboard as XML, and
 * Ctrl+V rebuilds it under a new Guid, copying its project subfolder with CopyDirectory. CopyItem
 * and PasteItem share the pasteCounter field so that repeated pastes get numbered names.
 */
namespace App.Export
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Http;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.Xml.Linq;
    using MsgBox = Xceed.Wpf.Toolkit.MessageBox;

    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
    {



        /// <summary>
        /// Turns node edit mode on or off in the shared environment. The button is colored while
        /// the mode is on. Afterwards every CanvasChild and ConnectorPath is made visible again,
        /// which undoes the collapse done by ResetView.
        /// </summary>
        private void OnToggleNodesClick(object sender, RoutedEventArgs e)
        {

            AppEnvironment2.Current().NodeEditMode();

            // The stored flag decides the direction: true switches the mode off, anything else
            // switches it on. Turning it on also clears the highlight button's color, but the link
            // toggle keeps its own state, so node and link edit modes can both be on at once.
            if (AppEnvironment2.Current().NodeEditMode() == true)
            {
                AppEnvironment2.Current().NodeEditMode(false);
                ToggleNodesButton.Background = Brushes.Transparent;
            }
            else
            {
                AppEnvironment2.Current().NodeEditMode(true);
                ToggleNodesButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.GetString(1641654864));
                ClearHighlightButton.Background = Brushes.Transparent;
            }

            // This runs after the new mode is stored, so each child's UpdateEditState call comes
            // after the flag has changed.
            foreach (CanvasChild item in Canvas.Children.OfType<CanvasChild>())
            {
                item.Visibility = Visibility.Visible;
                item.UpdateEditState();
            }
            foreach (ConnectorPath item in Canvas.Children.OfType<ConnectorPath>())
            {
                item.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Same pattern as OnToggleNodesClick, applied to the link edit flag and the
        /// ToggleLinksButton. The node edit flag is not touched here.
        /// </summary>
        private void OnToggleLinksClick(object sender, RoutedEventArgs e)
        {
            AppEnvironment2.Current().LinkEditMode();

            if (AppEnvironment2.Current().LinkEditMode() == true)
            {
                AppEnvironment2.Current().LinkEditMode(false);
                ToggleLinksButton.Background = Brushes.Transparent;
            }
            else
            {
                AppEnvironment2.Current().LinkEditMode(true);
                ToggleLinksButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.GetString(1641654864));
                ClearHighlightButton.Background = Brushes.Transparent;
            }

            // Every child is made visible and refreshed whichever direction the toggle went, so
            // after a reset both toggles bring the canvas back.
            foreach (CanvasChild item in Canvas.Children.OfType<CanvasChild>())
            {
                item.Visibility = Visibility.Visible;
                item.UpdateEditState();
            }
            foreach (ConnectorPath item in Canvas.Children.OfType<ConnectorPath>())
            {
                item.Visibility = Visibility.Visible;
            }
        }

        private void OnRefreshClick(object sender, RoutedEventArgs e)
        {

            ResetView();

        }
        /// <summary>
        /// Puts the view back to its defaults. All four mode buttons are cleared and only
        /// ClearHighlightButton is colored. The node, select, link and highlight flags are set
        /// false and the text size is set to 8. Every CanvasChild and ConnectorPath is collapsed,
        /// which removes it from layout until a mode toggle makes it visible again.
        /// </summary>
        private void ResetView()
        {
            ToggleNodesButton.Background = Brushes.Transparent;
            ShowAllButton.Background = Brushes.Transparent;
            ToggleLinksButton.Background = Brushes.Transparent;
            HideAllButton.Background = Brushes.Transparent;

            ClearHighlightButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(StringTable.GetString(1641654864));
            AppEnvironment2.Current().NodeEditMode(false);
            AppEnvironment2.Current().SelectMode(false);
            AppEnvironment2.Current().LinkEditMode(false);
            AppEnvironment2.Current().HighlightMode(false);
            // 8 is one of the five sizes OnTextSizeClick cycles through, so the next click there
            // moves to 10. Children's TextSize is not pushed here; that only happens in
            // OnTextSizeClick.
            AppEnvironment2.Current().SetTextSize(8);
            foreach (CanvasChild item in Canvas.Children.OfType<CanvasChild>())
            {
                item.Visibility = Visibility.Collapsed;
            }
            foreach (ConnectorPath item in Canvas.Children.OfType<ConnectorPath>())
            {
                item.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// For each BlockElement whose Funktion equals one table entry, this moves the CanvasChild
        /// with the same GuidItem to 40 above and 40 right of the block. It then redraws all
        /// connectors. Any exception is swallowed, so a failure partway leaves earlier children
        /// moved and later ones untouched.
        /// </summary>
        private void OnArrangeClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var blocks = Canvas.Children.OfType<BlockElement>();
                if (blocks == null)
                {
                    return;

                }
                foreach (BlockElement block in blocks)
                {
                    if (block.Funktion == StringTable.GetString(1641614848))
                    {
                        // FirstOrDefault yields null when no child shares the block's Guid.
                        // Canvas.SetTop then throws on the null element, and the catch below ends
                        // the whole arrange at that block.
                        var child = Canvas.Children.OfType<CanvasChild>().Where(m => m.GuidItem == block.GuidItem).FirstOrDefault();

                        // Example: a block at Top 300, Left 200 puts its child at Top 260, Left
                        // 240. If the block has no Top set, GetTop returns NaN and the child gets
                        // NaN too.
                        System.Windows.Controls.Canvas.SetTop(child, System.Windows.Controls.Canvas.GetTop(block) - 40);
                        System.Windows.Controls.Canvas.SetLeft(child, System.Windows.Controls.Canvas.GetLeft(block) + 40);
                    }
                }
                var connectors = Canvas.Children.OfType<ConnectorPath>();
                if (connectors == null)
                {
                    return;
                }
                // Connectors are redrawn only after every child has been placed, so each path is
                // computed from final positions.
                foreach (ConnectorPath item in connectors)
                {
                    item.RedrawConnection();
                }
                this.Canvas.InvalidateMeasure();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Lays the matching children out in a sweep instead of beside their blocks. Children are
        /// matched to blocks as in OnArrangeClick. left and top walk a path while x and y add
        /// growing offsets, and connectors are redrawn at the end. Exceptions are swallowed, as in
        /// OnArrangeClick.
        /// </summary>
        private void OnCascadeClick(object sender, RoutedEventArgs e)
        {
            {
                try
                {
                    var blocks = Canvas.Children.OfType<BlockElement>();
                    if (blocks == null)
                    {
                        return;

                    }
                    int x = 0;
                    int y = 0;
                    int left = 0;
                    int top = 1040;

                    foreach (BlockElement block in blocks)
                    {
                        if (block.Funktion == StringTable.GetString(1641614848))
                        {
                            var child = Canvas.Children.OfType<CanvasChild>().Where(m => m.GuidItem == block.GuidItem).FirstOrDefault();

                            // This first check only starts a new pass once the upward column has
                            // passed top 50. It resets the offsets to x 100, y 50 and returns to
                            // left 0, top 1040.
                            if (left > 1488)
                            {
                                if (top < 50)
                                {
                                    x = 100;
                                    y = 50;
                                    left = 0;
                                    top = 1040;
                                }
                            }
                            // Trace: while left is at most 1488, each child adds 100 to left and
                            // 10 to y. The first child lands at Top 1050, Left 100, and the 15th
                            // at Top 1190, Left 1500. From then on each child moves up 50 and
                            // right 5, so the 16th lands at Top 1140, Left 1505. When top has
                            // dropped to 40 (the 35th child), the 36th resets and lands at Top
                            // 1100, Left 200.
                            if (left > 1488)
                            {
                                top = top - 50;
                                x = x + 5;
                            }
                            else
                            {
                                left = left + 100;
                                y = y + 10;
                            }

                            System.Windows.Controls.Canvas.SetTop(child, top + y);
                            System.Windows.Controls.Canvas.SetLeft(child, left + x);

                        }
                    }

                    var connectors = Canvas.Children.OfType<ConnectorPath>();
                    if (connectors == null)
                    {
                        return;
                    }
                    foreach (ConnectorPath item in connectors)
                    {
                        item.RedrawConnection();
                    }
                    this.Canvas.InvalidateMeasure();


                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Cycles the shared text size 6, 8, 10, 12, 14 and back to 6, then copies the result to
        /// every CanvasChild. A stored size outside those five exact values, such as 9, matches no
        /// branch and is left unchanged, but it is still copied to the children.
        /// </summary>
        private void OnTextSizeClick(object sender, RoutedEventArgs e)
        {
            double size = AppEnvironment2.Current().TextSize();

            if (size == 6)
            {
                AppEnvironment2.Current().SetTextSize(8);
            }
            else if (size == 8)
            {
                AppEnvironment2.Current().SetTextSize(10);
            }
            else if (size == 10)
            {
                AppEnvironment2.Current().SetTextSize(12);
            }
            else if (size == 12)
            {
                AppEnvironment2.Current().SetTextSize(14);
            }
            else if (size == 14)
            {
                AppEnvironment2.Current().SetTextSize(6);
            }
            // Sizes are pushed to children only here, so children follow the stored size after
            // each click even if it was changed elsewhere.
            var children = Canvas.Children.OfType<CanvasChild>();


            foreach (CanvasChild item in children)
            {
                item.TextSize = AppEnvironment2.Current().TextSize();
            }
        }

        private void OnToggleDetailsClick(object sender, RoutedEventArgs e)
        {

            ToggleDetails();

        }
        /// <summary>
        /// Flips the shared DetailsVisible flag and shows or hides every LabelElement and
        /// ApparatusSymbol to match. Hidden, not Collapsed, is used, so the hidden elements keep
        /// their layout space and the canvas does not reflow.
        /// </summary>
        private void ToggleDetails()
        {
            if (AppEnvironment2.Current().DetailsVisible() == true)
            {
                AppEnvironment2.Current().DetailsVisible(false);
                var labels = Canvas.Children.OfType<LabelElement>();


                foreach (LabelElement item in labels)
                {
                    item.Visibility = Visibility.Hidden;
                }
                var symbols = Canvas.Children.OfType<ApparatusSymbol>();


                foreach (ApparatusSymbol item in symbols)
                {
                    item.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                AppEnvironment2.Current().DetailsVisible(true);
                var labels = Canvas.Children.OfType<LabelElement>();

                foreach (LabelElement item in labels)
                {
                    item.Visibility = Visibility.Visible;
                }

                var symbols = Canvas.Children.OfType<ApparatusSymbol>();
                foreach (ApparatusSymbol item in symbols)
                {
                    item.Visibility = Visibility.Visible;
                }
            }

        }

        /// <summary>
        /// Reads an XML file at the project path plus a fixed suffix and rebuilds four template
        /// token lists in the shared environment. Each list takes the root's direct child elements
        /// of one name. For each of those, a TemplateToken is filled from the same four attributes
        /// and added to the list. Any failure, such as a missing file or attribute, is caught and
        /// shown in a message box.
        /// </summary>
        public void LoadTree()
        {
            try
            {
                XElement xdoc = XElement.Load($"{AppEnvironment2.Current().ProjectPath()}{StringTable.GetString(1641655186)}");

                if (xdoc == null)
                {
                    return;
                }


                // The lists are replaced before parsing, so a reload does not append to older
                // tokens. If parsing fails midway, the lists keep only the tokens added before the
                // failure.
                AppEnvironment2.Current().Ext_Xml_Alt(new List<TemplateToken>());
                AppEnvironment2.Current().Ext_Xml_Funktion(new List<TemplateToken>());
                AppEnvironment2.Current().Ext_Xml_Schaltzeichen(new List<TemplateToken>());
                AppEnvironment2.Current().Ext_Xml_Schaltzeichen_Unter(new List<TemplateToken>());

                var oldEntries = xdoc.Elements(StringTable.GetString(1641651439));

                foreach (XElement item in oldEntries)
                {
                    // Tokens are added through whatever list the getter returns. They reach the
                    // environment only if that is the same list object set above.
                    List<TemplateToken> list = AppEnvironment2.Current().Ext_Xml_Alt();
                    TemplateToken token = new TemplateToken();
                    // Attribute returns null when the attribute is absent, so .Value throws. One
                    // incomplete entry therefore aborts the rest of the load.
                    token.Vorzeichen = item.Attribute(StringTable.GetString(1641613641)).Value;
                    token.SetText(item.Attribute(StringTable.GetString(1641655281)).Value);
                    token.Bezeichnung = item.Attribute(StringTable.GetString(1641624565)).Value;
                    token.Nachzeichen = item.Attribute(StringTable.GetString(1641655278)).Value;
                    list.Add(token);
                }

                var functionEntries = xdoc.Elements(StringTable.GetString(1641642251));

                foreach (XElement item in functionEntries)
                {
                    List<TemplateToken> list = AppEnvironment2.Current().Ext_Xml_Funktion();
                    TemplateToken token = new TemplateToken();
                    token.Vorzeichen = item.Attribute(StringTable.GetString(1641613641)).Value;
                    token.SetText(item.Attribute(StringTable.GetString(1641655281)).Value);
                    token.Bezeichnung = item.Attribute(StringTable.GetString(1641624565)).Value;
                    token.Nachzeichen = item.Attribute(StringTable.GetString(1641655278)).Value;
                    list.Add(token);
                }

                var symbolEntries = xdoc.Elements(StringTable.GetString(1641655056));

                foreach (XElement item in symbolEntries)
                {
                    List<TemplateToken> list = AppEnvironment2.Current().Ext_Xml_Schaltzeichen();
                    TemplateToken token = new TemplateToken();
                    token.Vorzeichen = item.Attribute(StringTable.GetString(1641613641)).Value;
                    token.SetText(item.Attribute(StringTable.GetString(1641655281)).Value);
                    token.Bezeichnung = item.Attribute(StringTable.GetString(1641624565)).Value;
                    token.Nachzeichen = item.Attribute(StringTable.GetString(1641655278)).Value;
                    list.Add(token);
                }

                var subSymbolEntries = xdoc.Elements(StringTable.GetString(1641655050));

                foreach (XElement item in subSymbolEntries)
                {
                    List<TemplateToken> list = AppEnvironment2.Current().Ext_Xml_Schaltzeichen_Unter();
                    TemplateToken token = new TemplateToken();
                    token.Vorzeichen = item.Attribute(StringTable.GetString(1641613641)).Value;
                    token.SetText(item.Attribute(StringTable.GetString(1641655281)).Value);
                    token.Bezeichnung = item.Attribute(StringTable.GetString(1641624565)).Value;
                    token.Nachzeichen = item.Attribute(StringTable.GetString(1641655278)).Value;
                    list.Add(token);
                }
            }
            catch (Exception ex)
            {

                // The stack trace is shown as the message body and the exception message as the
                // caption.
                MsgBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void OnInitializedHook()
        {
        }

        /// <summary>
        /// Acts only when the tree's selected item is a DocumentTreeItem, and dispatches on the key
        /// and on the item's FunktionItem string. Delete removes items of three kinds, Return opens
        /// pages or toggles expansion, and Ctrl+C and Ctrl+V copy and paste by kind. base.OnKeyDown
        /// runs first for every key that gets past the selection check.
        /// </summary>
        private void OnTreeKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {


            if (!(ItemTree.SelectedItem is DocumentTreeItem item)) return;
            base.OnKeyDown(e);

            // The Delete branch neither marks the event handled nor returns. Control falls through
            // to the later checks, none of which match Delete.
            if (e.Key == Key.Delete)
            {
                if (item.FunktionItem == StringTable.GetString(1641629649))
                    DeleteNode(item);
                if (item.FunktionItem == StringTable.GetString(1641613312))
                    DeleteItem(item);
                if (item.FunktionItem == StringTable.GetString(1641657412) ||
                    item.FunktionItem == StringTable.GetString(1641657457))
                    ConfirmAndDelete(item);

            }

            if (e.Key == Key.Return)
            {
                // Item kinds that open as a page are opened and the tree takes keyboard focus
                // back. Every other kind has its expansion toggled, and in every case Return is
                // marked handled.
                if (item.FunktionItem == StringTable.GetString(1641657412) || 
                    item.FunktionItem == StringTable.GetString(1641657454) || 
                    item.FunktionItem == StringTable.GetString(1641657457) || 
                    item.FunktionItem == StringTable.GetString(1641657755))
                {
                    OpenSelectedPage();
                    ItemTree.Focus();
                    e.Handled = true;
                    return;

                }

                if (!item.IsExpanded)
                {

                    item.IsExpanded = true;
                    e.Handled = true;
                    return;

                }
                else
                {

                    item.IsExpanded = false;
                    e.Handled = true;
                    return;
                }

            }

            // Ctrl+C is marked handled even when the item's kind matches none of the three copy
            // routines. The first kind uses the same table entry that CopyItem and PasteItem use
            // as the XML element name.
            if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (item.FunktionItem == StringTable.GetString(1641629649))
                    CopyItem(item);
                if (item.FunktionItem == StringTable.GetString(1641613312))
                    ExportToClipboard(item);
                if (item.FunktionItem == StringTable.GetString(1641657412))
                    ExportToClipboard2(item);

                e.Handled = true;
                return;
            }

            // Each paste is wrapped in its own try block, so a bad clipboard payload leaves the
            // tree unchanged.
            if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // PasteItem is called for a different kind from the one CopyItem copies. A copied
                // item is therefore pasted as a child of a selected item of that other kind.
                if (item.FunktionItem == StringTable.GetString(1641645836))
                    try
                    {
                        PasteItem(item);
                    }
                    catch
                    {

                    }

                if (item.FunktionItem == StringTable.GetString(1641629649))
                    try
                    {
                        PasteFromClipboard(item);
                    }
                    catch
                    {

                    }
                if (item.FunktionItem == StringTable.GetString(1641613312))
                    try
                    {
                        PasteFromClipboard2(item);
                    }
                    catch
                    {

                    }

                e.Handled = true;
                return;
            }


        }

        /// <summary>
        /// Serializes one tree item to the clipboard as text XML. The root holds one element with
        /// the item's source folder (project path, separator entry and Guid), name, description,
        /// Guid, the Isp metadata and KammString. The whole body is in a try with an empty catch. A
        /// null property makes the XAttribute constructor throw, so the copy then ends silently
        /// with the clipboard already cleared.
        /// </summary>
        public void CopyItem(DocumentTreeItem item)
        {
            try
            {
                Clipboard.Clear();
                // Resetting the counter means the first paste of each new copy gets suffix 1, the
                // next 2, and so on.
                pasteCounter = 1;

                XElement root = new XElement(StringTable.GetString(1641614799));
                XElement element = new XElement(StringTable.GetString(1641629649));
                // This folder path is what PasteItem copies from. If the folder is gone by paste
                // time, the paste returns without doing anything.
                element.Add(new XAttribute(StringTable.GetString(1641657751), AppEnvironment2.Current().ProjectPath() + StringTable.GetString(1641615171) + item.GuidItem));
                element.Add(new XAttribute(StringTable.GetString(1641623901), item.NameItem));
                element.Add(new XAttribute(StringTable.GetString(1641615134), item.BeschreibungItem));
                element.Add(new XAttribute(StringTable.GetString(1641614921), item.GuidItem));


                element.Add(new XAttribute(StringTable.GetString(1641645518), item.VorBmkItem));
                element.Add(new XAttribute(StringTable.GetString(1641645563), item.BmkItem));

                element.Add(new XAttribute(StringTable.GetString(1641645188), item.IspÄnderung1));
                element.Add(new XAttribute(StringTable.GetString(1641645236), item.IspÄnderungDatum1));
                element.Add(new XAttribute(StringTable.GetString(1641645273), item.IspÄnderungName1));
                element.Add(new XAttribute(StringTable.GetString(1641645261), item.IspÄnderung2));
                element.Add(new XAttribute(StringTable.GetString(1641645309), item.IspÄnderungDatum2));
                element.Add(new XAttribute(StringTable.GetString(1641645282), item.IspÄnderungName2));
                element.Add(new XAttribute(StringTable.GetString(1641645078), item.IspÄnderung3));
                element.Add(new XAttribute(StringTable.GetString(1641645062), item.IspÄnderungDatum3));
                element.Add(new XAttribute(StringTable.GetString(1641645099), item.IspÄnderungName3));

                element.Add(new XAttribute(StringTable.GetString(1641645151), item.IspErsteller));
                element.Add(new XAttribute(StringTable.GetString(1641645135), item.IspErstellerDatum));
                element.Add(new XAttribute(StringTable.GetString(1641645172), item.IspGeprüft));
                element.Add(new XAttribute(StringTable.GetString(1641645154), item.IspGeprüftDatum));
                element.Add(new XAttribute(StringTable.GetString(1641657732), item.IspErstellerFirma));

                element.Add(new XAttribute(StringTable.GetString(1641645498), item.IspKunde));
                element.Add(new XAttribute(StringTable.GetString(1641645836), item.IspProjekt));
                element.Add(new XAttribute(StringTable.GetString(1641645494), item.IspKommission));
                element.Add(new XAttribute(StringTable.GetString(1641645479), item.IspZeichnungsnummer));
                element.Add(new XAttribute(StringTable.GetString(1641645557), item.IspHinweis));

                element.Add(new XAttribute(StringTable.GetString(1641614589), item.KammString));
                root.Add(element);
                Clipboard.SetData(DataFormats.Text, root.ToString());
            }
            catch
            { }
        }

        /// <summary>
        /// Rebuilds a copied item under target. Clipboard text is parsed as XML and must contain
        /// the item element, and the source folder named in it must exist. The copy gets a new
        /// Guid, its own folder filled by CopyDirectory and a numbered name, and is then added to
        /// the tree and expanded. Parse, attribute and I/O errors are shown in a message box.
        /// </summary>
        public void PasteItem(DocumentTreeItem target)
        {
            if (Clipboard.ContainsData(DataFormats.Text))
            {

                try
                {

                    DocumentTreeItem pasted;
                    XElement root;
                    string text = Clipboard.GetData(DataFormats.Text) as string;
                    if (string.IsNullOrEmpty(text)) return;




                    root = XElement.Load(new StringReader(text));
                    if (root == null) return;
                    // Returns quietly when the clipboard holds text that is not this item format.
                    // Text that is not XML at all throws in Load and is reported by the catch.
                    if (root.Elements(StringTable.GetString(1641629649)).Any() == false) return;


                    // A missing attribute makes .Value throw. The catch below reports it, and the
                    // tree is unchanged.
                    string sourceFolder = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641657751)).Value;

                    if (!Directory.Exists(sourceFolder)) return;

                    // A fresh Guid gives the copy its own folder and identity, so the source
                    // item's files are not written to.
                    Guid newGuid = Guid.NewGuid();

                    pasted = new DocumentTreeItem();
                    // Example: copying an item named A, then pasting twice gives A plus the
                    // separator entry plus 1, then A plus the separator entry plus 2.
                    pasted.NameItem = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641623901)).Value + StringTable.GetString(1641657776) + pasteCounter.ToString();
                    pasted.BeschreibungItem = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641615134)).Value;
                    // HinweisItem is filled from the same description attribute as
                    // BeschreibungItem. The IspHinweis value is read separately below.
                    pasted.HinweisItem = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641615134)).Value;
                    pasted.FunktionItem = StringTable.GetString(1641629649);
                    pasted.GuidItem = newGuid;

                    pasted.BmkItem = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645563)).Value;
                    pasted.VorBmkItem = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645518)).Value;


                    // The image and KammString are set from fixed table entries, not from the
                    // copied values. The KammString written by CopyItem is not read back.
                    pasted.ImgItem = StringTable.GetString(1641646905);

                    pasted.IspÄnderung1 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645188)).Value;
                    pasted.IspÄnderungDatum1 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645236)).Value;
                    pasted.IspÄnderungName1 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645273)).Value;
                    pasted.IspÄnderung2 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645261)).Value;
                    pasted.IspÄnderungDatum2 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645309)).Value;
                    pasted.IspÄnderungName2 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645282)).Value;
                    pasted.IspÄnderung3 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645078)).Value;
                    pasted.IspÄnderungDatum3 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645062)).Value;
                    pasted.IspÄnderungName3 = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645099)).Value;
                    pasted.IspErsteller = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645151)).Value;
                    pasted.IspErstellerDatum = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645135)).Value;
                    pasted.IspGeprüft = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645172)).Value;
                    pasted.IspGeprüftDatum = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645154)).Value;
                    pasted.IspErstellerFirma = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641657732)).Value;
                    pasted.IspKunde = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645498)).Value;
                    pasted.IspProjekt = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645836)).Value;
                    pasted.IspKommission = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645494)).Value;
                    pasted.IspZeichnungsnummer = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645479)).Value;
                    pasted.IspHinweis = root.Element(StringTable.GetString(1641629649)).Attribute(StringTable.GetString(1641645557)).Value;
                    pasted.KammString = StringTable.GetString(1641621701);



                    // The copy's folder uses the same layout CopyItem writes for the source:
                    // project path, separator entry, Guid.
                    if (!Directory.Exists(AppEnvironment2.Current().ProjectPath() + StringTable.GetString(1641615171) + pasted.GuidItem.ToString() + StringTable.GetString(1641615171)))
                    {
                        Directory.CreateDirectory(AppEnvironment2.Current().ProjectPath() + StringTable.GetString(1641615171) + pasted.GuidItem.ToString() + StringTable.GetString(1641615171));
                    }
                    CopyDirectory(sourceFolder, AppEnvironment2.Current().ProjectPath() + StringTable.GetString(1641615171) + pasted.GuidItem.ToString());

                    // The item joins the tree only after the files are copied. A copy failure
                    // jumps to the catch before this line, so no tree entry is left without its
                    // folder.
                    target.Items.Add(pasted);

                    ShowTreeView();
                    RefreshItem(pasted);
                    pasted.IsExpanded = true;

                    // The counter grows only after a successful paste, so failed attempts do not
                    // skip numbers.
                    pasteCounter = pasteCounter + 1;

                }
                catch (Exception ex)
                {
                    MsgBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Copies a folder with all its files and subfolders; files already in the target are
        /// overwritten.
        /// </summary>
        private static void CopyDirectory(string source, string target)
        {
            // CreateDirectory does nothing if the folder already exists, so this works for both a
            // new target and the one made in PasteItem.
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
            {
                // Each file keeps its name and lands directly in target. The true argument
                // overwrites any file of the same name.
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (string folder in Directory.GetDirectories(source))
            {
                // The copy recurses depth first. Each subfolder keeps its name under target and is
                // created by its own call before its files are copied.
                CopyDirectory(folder, Path.Combine(target, Path.GetFileName(folder)));
            }
        }

    }
}
