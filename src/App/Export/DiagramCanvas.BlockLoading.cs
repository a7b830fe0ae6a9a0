/*
 * Rebuilds one diagram block from its stored XML and runs any markup it carries through a type and
 * member check before WPF creates it. LoadElement first reads the values every block has: size,
 * parent, group flag, position, layer, content and transform. It then picks one branch by the
 * block's Funktion string, and that branch fills only the properties it needs. Every element and
 * attribute name comes from Resources.GetString by numeric key, and the same key is reused
 * wherever the same name is read. The content markup goes through LoadCheckedContent, which scans
 * it node by node and throws before anything is built if it meets a type or member outside its
 * permitted set. Apart from one optional pair, a missing or badly formatted field is not caught,
 * so a single bad field aborts the whole block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace App.Export
{
    public sealed partial class DiagramCanvas : System.Windows.Controls.Canvas
    {
        /// <summary>
        /// Loads stored item markup, or throws if it creates types from outside WPF and this
        /// program, data providers, or uses factory methods, code or external resources.
        /// </summary>
        private static object LoadCheckedContent(string markup)
        {
            // The permitted set has five entries: the assemblies holding Canvas, UIElement,
            // DependencyObject and XamlSchemaContext, and the assembly holding this program's own
            // types. An object node whose type comes from any other assembly is rejected unless it
            // is a primitive, string or decimal.
            System.Reflection.Assembly[] allowed = { typeof(System.Windows.Controls.Canvas).Assembly, typeof(System.Windows.UIElement).Assembly, typeof(System.Windows.DependencyObject).Assembly, typeof(System.Xaml.XamlSchemaContext).Assembly, typeof(DiagramCanvas).Assembly };
            // The scan uses the WPF schema context so that element names resolve to the same CLR
            // types that XamlReader.Load creates later. The assembly test below compares against
            // those CLR types.
            using (System.Xaml.XamlXmlReader reader = new System.Xaml.XamlXmlReader(System.Xml.XmlReader.Create(new System.IO.StringReader(markup)), System.Windows.Markup.XamlReader.GetWpfSchemaContext()))
            {
                // Read visits every node, nested ones included, so an object deep in the tree is
                // checked the same way as the root. The loop ends only when the markup runs out or
                // a check throws.
                while (reader.Read())
                {
                    // Only object starts, which decide what type gets created, and member starts,
                    // which decide what gets set, are checked. Value, namespace and end nodes pass
                    // without a test.
                    if (reader.NodeType == System.Xaml.XamlNodeType.StartObject)
                    {
                        // UnderlyingType is null when the XAML type could not be matched to a CLR
                        // type, for example an unknown tag or prefix. That case is rejected below,
                        // and the error reports the XAML name instead.
                        System.Type type = reader.Type.UnderlyingType;
                        // Primitives such as Int32 or Double, and also string and decimal, are
                        // defined outside the permitted assemblies but are let through anyway.
                        // This is so that markup holding plain values of those types still loads.
                        bool simple = type != null && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal));
                        // A type is refused if it is unknown, if its assembly is not in the
                        // permitted set, or if it derives from DataSourceProvider; that last test
                        // applies even though the permitted WPF assemblies contain it. For
                        // example, a Border passes, an ObjectDataProvider or XmlDataProvider fails
                        // the third test, and a type from any other library fails the second.
                        if (!simple && (type == null || !allowed.Contains(type.Assembly) || typeof(System.Windows.Data.DataSourceProvider).IsAssignableFrom(type)))
                            throw new System.InvalidOperationException(type == null ? reader.Type.Name : type.FullName);
                    }
                    else if (reader.NodeType == System.Xaml.XamlNodeType.StartMember && ((reader.Member.IsDirective && (reader.Member.Name == "FactoryMethod" || reader.Member.Name == "Code")) || (reader.Member.Name == "Source" && reader.Member.DeclaringType != null && reader.Member.DeclaringType.UnderlyingType != null && typeof(System.Windows.ResourceDictionary).IsAssignableFrom(reader.Member.DeclaringType.UnderlyingType))))
                    {
                        // A member start is refused for the FactoryMethod and Code directives, and
                        // for a Source property declared on ResourceDictionary or any subclass.
                        // The exception message carries only the member's name.
                        throw new System.InvalidOperationException(reader.Member.Name);
                    }
                }
            }
            // The first reader was consumed and disposed by the scan, so the markup is parsed
            // again from a fresh StringReader. Only markup that got through every check above
            // reaches this call, and the object tree it builds is the return value.
            return System.Windows.Markup.XamlReader.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(markup)));
        }
        /// <summary>
        /// point goes straight to the BlockElement constructor. componentWidthDefaultValue and
        /// componentHeightDefaultValue are added to the stored left and top. The two string
        /// arguments are copied onto the block only in the first Funktion branch. If an element or
        /// attribute is absent, its .Value access throws NullReferenceException, and each parse
        /// throws on bad text. The caller therefore gets either a fully read block or an exception.
        /// </summary>
        public BlockElement LoadElement(System.Xml.Linq.XElement element, System.Guid point, double componentWidthDefaultValue, double componentHeightDefaultValue, string funktionstextDefaultValue, string uIDStringForIMGFilePath)
        {
            BlockElement diagramElement = new BlockElement(point);
            // Funktion is read first because it selects the branch further down. ExportID uses the
            // same attribute key that the data point, cable, article and file action items below
            // use for their own export ids.
            diagramElement.Funktion = element.Attribute(Resources.GetString(1641613623)).Value.ToString();
            diagramElement.ExportID = element.Attribute(Resources.GetString(1641622978)).Value.ToString();
            // Width, height, left and top are parsed with the invariant culture, so a stored
            // "12.5" reads as 12.5 even where the system's decimal separator is a comma.
            diagramElement.Width = double.Parse(element.Element(Resources.GetString(1641612388)).Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramElement.Height = double.Parse(element.Element(Resources.GetString(1641612410)).Value, System.Globalization.CultureInfo.InvariantCulture);
            // The Guid constructor accepts the usual text forms, such as 32 hex digits with or
            // without hyphens or braces, and throws FormatException for anything else.
            diagramElement.ParentID = new System.Guid(element.Element(Resources.GetString(1641615326)).Value);
            // bool.Parse accepts True or False in any letter case, ignoring surrounding
            // whitespace. Any other text, such as "1", throws FormatException.
            diagramElement.IsGroup = bool.Parse(element.Element(Resources.GetString(1641615264)).Value);
            // The stored position is shifted by the two offset arguments. A stored left of 120
            // with componentWidthDefaultValue 20 places the block at 140, and a stored top of 80
            // with componentHeightDefaultValue 10 places it at 90. Passing 0 and 0 keeps the
            // stored coordinates.
            System.Windows.Controls.Canvas.SetLeft(diagramElement, double.Parse(element.Element(Resources.GetString(1641612003)).Value, System.Globalization.CultureInfo.InvariantCulture) + componentWidthDefaultValue);
            System.Windows.Controls.Canvas.SetTop(diagramElement, double.Parse(element.Element(Resources.GetString(1641614943)).Value, System.Globalization.CultureInfo.InvariantCulture) + componentHeightDefaultValue);
            // Unlike the coordinates, the layer index is parsed with the current culture, and
            // int.Parse throws on fractional or out-of-range text such as "2.0".
            System.Windows.Controls.Panel.SetZIndex(diagramElement, int.Parse(element.Element(Resources.GetString(1641614914)).Value));
            // Content is checked and built before the rotation and flips are read. If
            // LoadCheckedContent rejects the markup, it throws here and nothing after this line
            // runs.
            diagramElement.Content = LoadCheckedContent(element.Element(Resources.GetString(1641614975)).Value);
            // The rotation and both flip values are attributes on the same element whose text is
            // the content markup. That one element carries both the markup and its transform
            // values.
            diagramElement.Roatate = double.Parse(element.Element(Resources.GetString(1641614975)).Attribute(Resources.GetString(1641623025)).Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramElement.FlipX = double.Parse(element.Element(Resources.GetString(1641614975)).Attribute(Resources.GetString(1641623022)).Value, System.Globalization.CultureInfo.InvariantCulture);
            diagramElement.FlipY = double.Parse(element.Element(Resources.GetString(1641614975)).Attribute(Resources.GetString(1641622810)).Value, System.Globalization.CultureInfo.InvariantCulture);
            string text = diagramElement.Funktion;
            // The branches below are exclusive and compare Funktion by exact, case-sensitive
            // equality. A Funktion matching none of them leaves the block with only the values set
            // above, and its two visibility properties stay untouched.
            if (text == Resources.GetString(1641614848))
            {
                // This is the only branch that shows connectors. It is also the only one that
                // copies the two caller strings onto the block.
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Visible;
                diagramElement.ContentVisibility = System.Windows.Visibility.Visible;
                diagramElement.IMG = element.Element(Resources.GetString(1641622806)).Value.ToString();
                diagramElement.FunktionstextDefaultValue = funktionstextDefaultValue;
                diagramElement.UIDStringForIMGFilePath = uIDStringForIMGFilePath;
                // Each of the five labels read from here on takes its text from one element and
                // nine styling values from that element's attributes. The attribute keys are the
                // same every time: size, style, weight, color, font family, vertical docking,
                // horizontal alignment, X and Y.
                diagramElement.BmkVorzeichen = element.Element(Resources.GetString(1641611303)).Value.ToString();
                diagramElement.BmkVorzeichenSchriftgröße = double.Parse(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                // FontStyleConverter and FontWeightConverter take names such as Italic or Bold.
                // ColorConverter takes named colors or hex forms such as #FF336699. Each throws on
                // text it cannot convert.
                diagramElement.BmkVorzeichenStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.BmkVorzeichenGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.BmkVorzeichenFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                diagramElement.BmkVorzeichenSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                // Enum.Parse is called with ignoreCase set to true, so "top" and "Top" give the
                // same value. It also accepts the underlying number written as text.
                diagramElement.BmkVorzeichenVertikal = (DiagramDesigner.DockingPosition)System.Enum.Parse(typeof(DiagramDesigner.DockingPosition), element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.BmkVorzeichenHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                // The label's X and Y are parsed with the invariant culture, the same as the
                // block's own coordinates.
                diagramElement.BmkVorzeichenX = double.Parse(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.BmkVorzeichenY = double.Parse(element.Element(Resources.GetString(1641611303)).Attribute(Resources.GetString(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                // BmkZähler is read as plain text with no styling attributes, unlike the five
                // labels around it.
                diagramElement.BmkZähler = element.Element(Resources.GetString(1641611319)).Value.ToString();
                diagramElement.TechnischeAngabe = element.Element(Resources.GetString(1641611666)).Value.ToString();
                diagramElement.TechnischeAngabeSchriftgröße = double.Parse(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.TechnischeAngabeStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.TechnischeAngabeGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.TechnischeAngabeFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                diagramElement.TechnischeAngabeSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                diagramElement.TechnischeAngabeVertikal = (DiagramDesigner.DockingPosition)System.Enum.Parse(typeof(DiagramDesigner.DockingPosition), element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.TechnischeAngabeHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                diagramElement.TechnischeAngabeX = double.Parse(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.TechnischeAngabeY = double.Parse(element.Element(Resources.GetString(1641611666)).Attribute(Resources.GetString(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                // This is the stored label text. The funktionstextDefaultValue argument assigned
                // earlier is a separate property, and this line does not take its value from it.
                diagramElement.Funktionstext = element.Element(Resources.GetString(1641611374)).Value.ToString();
                diagramElement.FunktionstextSchriftgröße = double.Parse(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.FunktionstextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.FunktionstextGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.FunktionstextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                diagramElement.FunktionstextSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                diagramElement.FunktionstextVertikal = (DiagramDesigner.DockingPosition)System.Enum.Parse(typeof(DiagramDesigner.DockingPosition), element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.FunktionstextHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                diagramElement.FunktionstextX = double.Parse(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.FunktionstextY = double.Parse(element.Element(Resources.GetString(1641611374)).Attribute(Resources.GetString(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.Graviertext = element.Element(Resources.GetString(1641611388)).Value.ToString();
                diagramElement.GraviertextSchriftgröße = double.Parse(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.GraviertextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.GraviertextGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.GraviertextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                diagramElement.GraviertextSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                diagramElement.GraviertextVertikal = (DiagramDesigner.DockingPosition)System.Enum.Parse(typeof(DiagramDesigner.DockingPosition), element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.GraviertextHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                diagramElement.GraviertextX = double.Parse(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.GraviertextY = double.Parse(element.Element(Resources.GetString(1641611388)).Attribute(Resources.GetString(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.Montageort = element.Element(Resources.GetString(1641611339)).Value.ToString();
                diagramElement.MontageortSchriftgröße = double.Parse(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.MontageortStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.MontageortGröße = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.MontageortFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                diagramElement.MontageortSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                diagramElement.MontageortVertikal = (DiagramDesigner.DockingPosition)System.Enum.Parse(typeof(DiagramDesigner.DockingPosition), element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.MontageortHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                diagramElement.MontageortX = double.Parse(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641614568)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.MontageortY = double.Parse(element.Element(Resources.GetString(1641611339)).Attribute(Resources.GetString(1641614560)).Value, System.Globalization.CultureInfo.InvariantCulture);
                // Only this pair is optional. If either element is missing, the catch sets both to
                // empty, so a first value that was present is also thrown away when the second is
                // absent.
                try
                {
                    diagramElement.L_Anlage = element.Element(Resources.GetString(1641624086)).Value.ToString();
                    diagramElement.L_Anlagenbeschreibung = element.Element(Resources.GetString(1641624069)).Value.ToString();
                }
                catch
                {
                    diagramElement.L_Anlage = string.Empty;
                    diagramElement.L_Anlagenbeschreibung = string.Empty;
                }
                // Each of the four item lists below is built the same way.
                // Elements(container).Elements(item) walks the item children of every matching
                // container, so a missing container gives an empty list rather than null. A
                // missing attribute on an item, however, throws.
                List<DataPoint> list = new List<DataPoint>();
                foreach (System.Xml.Linq.XElement current in element.Elements(Resources.GetString(1641624097)).Elements(Resources.GetString(1641624154)))
                {
                    // list2 is the same list object as list, so adding to it fills the list that
                    // is assigned to Datenpunkte afterwards.
                    List<DataPoint> list2 = list;
                    DataPoint dataPoint = new DataPoint();
                    // The export id and identifier go through setter methods. Every other data
                    // point value is copied as raw attribute text, with no parsing or trimming.
                    dataPoint.SetExportId(current.Attribute(Resources.GetString(1641622978)).Value);
                    dataPoint.SetIdentifier(current.Attribute(Resources.GetString(1641613343)).Value);
                    dataPoint.Art = current.Attribute(Resources.GetString(1641613577)).Value;
                    dataPoint.Kommunikation = current.Attribute(Resources.GetString(1641613571)).Value;
                    dataPoint.Funktion = current.Attribute(Resources.GetString(1641613623)).Value;
                    dataPoint.FunktionKurz = current.Attribute(Resources.GetString(1641613606)).Value;
                    dataPoint.Signal = current.Attribute(Resources.GetString(1641614996)).Value;
                    dataPoint.Vorzeichen = current.Attribute(Resources.GetString(1641613641)).Value;
                    dataPoint.Zähler = current.Attribute(Resources.GetString(1641614321)).Value;
                    dataPoint.Typ = current.Attribute(Resources.GetString(1641613690)).Value;
                    dataPoint.Sonstiges = current.Attribute(Resources.GetString(1641613684)).Value;
                    dataPoint.Bemerkung = current.Attribute(Resources.GetString(1641613668)).Value;
                    // Funktion_Funktionsliste and Zusatzfeld use the same attribute keys that the
                    // article loops read into ZF1 and ZF2.
                    dataPoint.Funktion_Funktionsliste = current.Attribute(Resources.GetString(1641624148)).Value;
                    dataPoint.Zusatzfeld = current.Attribute(Resources.GetString(1641624142)).Value;
                    list2.Add(dataPoint);
                }
                // Items are added in document order, with none skipped or merged, so repeated
                // entries in the XML appear repeatedly in Datenpunkte.
                diagramElement.Datenpunkte = list;
                List<Cable> list3 = new List<Cable>();
                foreach (System.Xml.Linq.XElement current2 in element.Elements(Resources.GetString(1641624184)).Elements(Resources.GetString(1641624176)))
                {
                    List<Cable> list4 = list3;
                    // The object initializer sets twelve text fields straight from attributes. The
                    // export id, group and consumer flag are assigned after the object is built.
                    Cable cable = new Cable
                    {
                        Vorzeichen = current2.Attribute(Resources.GetString(1641613641)).Value,
                        Zähler = current2.Attribute(Resources.GetString(1641614321)).Value,
                        Funktion = current2.Attribute(Resources.GetString(1641613623)).Value,
                        StartPunkt = current2.Attribute(Resources.GetString(1641624169)).Value,
                        Typ = current2.Attribute(Resources.GetString(1641613690)).Value,
                        Querschnitt = current2.Attribute(Resources.GetString(1641624474)).Value,
                        Spannung = current2.Attribute(Resources.GetString(1641624460)).Value,
                        Strom = current2.Attribute(Resources.GetString(1641624507)).Value,
                        Leistung = current2.Attribute(Resources.GetString(1641624503)).Value,
                        Länge = current2.Attribute(Resources.GetString(1641624486)).Value,
                        Bemerkung = current2.Attribute(Resources.GetString(1641613668)).Value,
                        Sonstiges = current2.Attribute(Resources.GetString(1641613684)).Value
                    };
                    cable.SetExportId(current2.Attribute(Resources.GetString(1641622978)).Value);
                    cable.Gruppe = current2.Attribute(Resources.GetString(1641612688)).Value;
                    // Verbraucher must be True or False text. Anything else throws
                    // FormatException, which aborts the load of the whole block, not only this
                    // cable.
                    cable.Verbraucher = bool.Parse(current2.Attribute(Resources.GetString(1641624530)).Value);
                    list4.Add(cable);
                }
                diagramElement.Kabel = list3;
                // The article loop and the additional article loop below read identical attribute
                // keys into identically named members. Only the container and item element names
                // and the list they fill differ.
                List<Article> list5 = new List<Article>();
                foreach (System.Xml.Linq.XElement current3 in element.Elements(Resources.GetString(1641624516)).Elements(Resources.GetString(1641624572)))
                {
                    List<Article> list6 = list5;
                    Article article = new Article();
                    article.SetExportId(current3.Attribute(Resources.GetString(1641622978)).Value);
                    article.Bezeichnung = current3.Attribute(Resources.GetString(1641624565)).Value;
                    article.Beschreibung = current3.Attribute(Resources.GetString(1641615134)).Value;
                    article.Produktgruppe = current3.Attribute(Resources.GetString(1641624551)).Value;
                    article.Menge = current3.Attribute(Resources.GetString(1641624331)).Value;
                    article.Hersteller = current3.Attribute(Resources.GetString(1641624327)).Value;
                    article.HerstellerKurz = current3.Attribute(Resources.GetString(1641624360)).Value;
                    article.Lieferant = current3.Attribute(Resources.GetString(1641624413)).Value;
                    article.Bestellnummer = current3.Attribute(Resources.GetString(1641624397)).Value;
                    article.EAN = current3.Attribute(Resources.GetString(1641624433)).Value;
                    // The article number and the four file names are passed to setter methods,
                    // while the four file paths are plain properties. Each name and path pair
                    // comes from two separate attributes.
                    article.SetArticleNumber(current3.Attribute(Resources.GetString(1641624427)).Value);
                    // Bauseits and Schein are the only values that get parsed on an article.
                    // Quantity, unit, price and every other field stay exactly as stored text.
                    article.Bauseits = bool.Parse(current3.Attribute(Resources.GetString(1641623708)).Value);
                    article.LvKurz = current3.Attribute(Resources.GetString(1641623691)).Value;
                    article.LvLang = current3.Attribute(Resources.GetString(1641623736)).Value;
                    article.Bemerkung = current3.Attribute(Resources.GetString(1641613668)).Value;
                    article.Sonstiges = current3.Attribute(Resources.GetString(1641613684)).Value;
                    article.ZF1 = current3.Attribute(Resources.GetString(1641624148)).Value;
                    article.ZF2 = current3.Attribute(Resources.GetString(1641624142)).Value;
                    article.Schein = bool.Parse(current3.Attribute(Resources.GetString(1641623733)).Value);
                    article.Einheit = current3.Attribute(Resources.GetString(1641623714)).Value;
                    article.EP = current3.Attribute(Resources.GetString(1641623760)).Value;
                    article.Bereich = current3.Attribute(Resources.GetString(1641623753)).Value;
                    article.Positionsart = current3.Attribute(Resources.GetString(1641623751)).Value;
                    article.SetFile1Name(current3.Attribute(Resources.GetString(1641623786)).Value);
                    article.Datei1Pfad = current3.Attribute(Resources.GetString(1641623583)).Value;
                    article.SetFile2Name(current3.Attribute(Resources.GetString(1641623552)).Value);
                    article.Datei2Pfad = current3.Attribute(Resources.GetString(1641623605)).Value;
                    article.SetFile3Name(current3.Attribute(Resources.GetString(1641623590)).Value);
                    article.Datei3Pfad = current3.Attribute(Resources.GetString(1641623627)).Value;
                    article.SetFile4Name(current3.Attribute(Resources.GetString(1641623676)).Value);
                    article.Datei4Pfad = current3.Attribute(Resources.GetString(1641623649)).Value;
                    article.Funktion = current3.Attribute(Resources.GetString(1641613623)).Value;
                    article.Spannung = current3.Attribute(Resources.GetString(1641624460)).Value;
                    article.Strom = current3.Attribute(Resources.GetString(1641624507)).Value;
                    article.Leistung = current3.Attribute(Resources.GetString(1641624503)).Value;
                    // FX1 to FX15 are fifteen text fields, each read from its own attribute key.
                    article.FX1 = current3.Attribute(Resources.GetString(1641623954)).Value;
                    article.FX2 = current3.Attribute(Resources.GetString(1641623948)).Value;
                    article.FX3 = current3.Attribute(Resources.GetString(1641623942)).Value;
                    article.FX4 = current3.Attribute(Resources.GetString(1641623984)).Value;
                    article.FX5 = current3.Attribute(Resources.GetString(1641623978)).Value;
                    article.FX6 = current3.Attribute(Resources.GetString(1641623972)).Value;
                    article.FX7 = current3.Attribute(Resources.GetString(1641624030)).Value;
                    article.FX8 = current3.Attribute(Resources.GetString(1641624008)).Value;
                    article.FX9 = current3.Attribute(Resources.GetString(1641624002)).Value;
                    article.FX10 = current3.Attribute(Resources.GetString(1641624060)).Value;
                    article.FX11 = current3.Attribute(Resources.GetString(1641624055)).Value;
                    article.FX12 = current3.Attribute(Resources.GetString(1641624034)).Value;
                    article.FX13 = current3.Attribute(Resources.GetString(1641623837)).Value;
                    article.FX14 = current3.Attribute(Resources.GetString(1641623816)).Value;
                    article.FX15 = current3.Attribute(Resources.GetString(1641623811)).Value;
                    list6.Add(article);
                }
                // The finished list replaces Artikel as a whole, and it is empty when the XML
                // holds no article items.
                diagramElement.Artikel = list5;
                List<AdditionalArticle> list7 = new List<AdditionalArticle>();
                // The items here carry every attribute the article loop reads. Any one missing
                // throws, just as it does for articles.
                foreach (System.Xml.Linq.XElement xelement in element.Elements(Resources.GetString(1641623870)).Elements(Resources.GetString(1641623863)))
                {
                    List<AdditionalArticle> list8 = list7;
                    AdditionalArticle additionalArticle = new AdditionalArticle();
                    additionalArticle.SetExportId(xelement.Attribute(Resources.GetString(1641622978)).Value);
                    additionalArticle.Bezeichnung = xelement.Attribute(Resources.GetString(1641624565)).Value;
                    additionalArticle.Beschreibung = xelement.Attribute(Resources.GetString(1641615134)).Value;
                    additionalArticle.Produktgruppe = xelement.Attribute(Resources.GetString(1641624551)).Value;
                    additionalArticle.Menge = xelement.Attribute(Resources.GetString(1641624331)).Value;
                    additionalArticle.Hersteller = xelement.Attribute(Resources.GetString(1641624327)).Value;
                    additionalArticle.HerstellerKurz = xelement.Attribute(Resources.GetString(1641624360)).Value;
                    additionalArticle.Lieferant = xelement.Attribute(Resources.GetString(1641624413)).Value;
                    additionalArticle.Bestellnummer = xelement.Attribute(Resources.GetString(1641624397)).Value;
                    additionalArticle.EAN = xelement.Attribute(Resources.GetString(1641624433)).Value;
                    additionalArticle.SetArticleNumber(xelement.Attribute(Resources.GetString(1641624427)).Value);
                    additionalArticle.Bauseits = bool.Parse(xelement.Attribute(Resources.GetString(1641623708)).Value);
                    additionalArticle.LvKurz = xelement.Attribute(Resources.GetString(1641623691)).Value;
                    additionalArticle.LvLang = xelement.Attribute(Resources.GetString(1641623736)).Value;
                    additionalArticle.Bemerkung = xelement.Attribute(Resources.GetString(1641613668)).Value;
                    additionalArticle.Sonstiges = xelement.Attribute(Resources.GetString(1641613684)).Value;
                    additionalArticle.ZF1 = xelement.Attribute(Resources.GetString(1641624148)).Value;
                    additionalArticle.ZF2 = xelement.Attribute(Resources.GetString(1641624142)).Value;
                    additionalArticle.Schein = bool.Parse(xelement.Attribute(Resources.GetString(1641623733)).Value);
                    additionalArticle.Einheit = xelement.Attribute(Resources.GetString(1641623714)).Value;
                    additionalArticle.EP = xelement.Attribute(Resources.GetString(1641623760)).Value;
                    additionalArticle.Bereich = xelement.Attribute(Resources.GetString(1641623753)).Value;
                    additionalArticle.Positionsart = xelement.Attribute(Resources.GetString(1641623751)).Value;
                    additionalArticle.SetFile1Name(xelement.Attribute(Resources.GetString(1641623786)).Value);
                    additionalArticle.Datei1Pfad = xelement.Attribute(Resources.GetString(1641623583)).Value;
                    additionalArticle.SetFile2Name(xelement.Attribute(Resources.GetString(1641623552)).Value);
                    additionalArticle.Datei2Pfad = xelement.Attribute(Resources.GetString(1641623605)).Value;
                    additionalArticle.SetFile3Name(xelement.Attribute(Resources.GetString(1641623590)).Value);
                    additionalArticle.Datei3Pfad = xelement.Attribute(Resources.GetString(1641623627)).Value;
                    additionalArticle.SetFile4Name(xelement.Attribute(Resources.GetString(1641623676)).Value);
                    additionalArticle.Datei4Pfad = xelement.Attribute(Resources.GetString(1641623649)).Value;
                    additionalArticle.Funktion = xelement.Attribute(Resources.GetString(1641613623)).Value;
                    additionalArticle.Spannung = xelement.Attribute(Resources.GetString(1641624460)).Value;
                    additionalArticle.Strom = xelement.Attribute(Resources.GetString(1641624507)).Value;
                    additionalArticle.Leistung = xelement.Attribute(Resources.GetString(1641624503)).Value;
                    additionalArticle.FX1 = xelement.Attribute(Resources.GetString(1641623954)).Value;
                    additionalArticle.FX2 = xelement.Attribute(Resources.GetString(1641623948)).Value;
                    additionalArticle.FX3 = xelement.Attribute(Resources.GetString(1641623942)).Value;
                    additionalArticle.FX4 = xelement.Attribute(Resources.GetString(1641623984)).Value;
                    additionalArticle.FX5 = xelement.Attribute(Resources.GetString(1641623978)).Value;
                    additionalArticle.FX6 = xelement.Attribute(Resources.GetString(1641623972)).Value;
                    additionalArticle.FX7 = xelement.Attribute(Resources.GetString(1641624030)).Value;
                    additionalArticle.FX8 = xelement.Attribute(Resources.GetString(1641624008)).Value;
                    additionalArticle.FX9 = xelement.Attribute(Resources.GetString(1641624002)).Value;
                    additionalArticle.FX10 = xelement.Attribute(Resources.GetString(1641624060)).Value;
                    additionalArticle.FX11 = xelement.Attribute(Resources.GetString(1641624055)).Value;
                    additionalArticle.FX12 = xelement.Attribute(Resources.GetString(1641624034)).Value;
                    additionalArticle.FX13 = xelement.Attribute(Resources.GetString(1641623837)).Value;
                    additionalArticle.FX14 = xelement.Attribute(Resources.GetString(1641623816)).Value;
                    additionalArticle.FX15 = xelement.Attribute(Resources.GetString(1641623811)).Value;
                    list8.Add(additionalArticle);
                }
                // After this assignment, all four lists in this branch are set, each possibly
                // empty but never null.
                diagramElement.ZusatzArtikel = list7;
            }
            else if (text == Resources.GetString(1641613156))
            {
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Hidden;
                diagramElement.ContentVisibility = System.Windows.Visibility.Hidden;
                // The element read here uses the same key that Funktion was compared against for
                // this branch. The text block's content and styling therefore sit in an element
                // named like its Funktion.
                diagramElement.TextInhalt = element.Element(Resources.GetString(1641613156)).Value.ToString();
                diagramElement.TextSize = double.Parse(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622784)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.TextStyle = (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFromString(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622835)).Value);
                diagramElement.TextWeigth = (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFromString(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622831)).Value);
                diagramElement.TextFarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641615284)).Value.ToString());
                // The background and border colors come from two further attributes and use the
                // same ColorConverter rules as the foreground color.
                diagramElement.TextFarbeHintergrund = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641624212)).Value.ToString());
                diagramElement.TextFarbeRahmen = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641624251)).Value.ToString());
                diagramElement.TextSchriftart = new System.Windows.Media.FontFamily(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622875)).Value.ToString());
                // This reuses the attribute key that the labels parse as a DockingPosition, but
                // here it is parsed as a WPF VerticalAlignment. Only Top, Center, Bottom and
                // Stretch, or their numbers, are accepted.
                diagramElement.TextVertical = (System.Windows.VerticalAlignment)System.Enum.Parse(typeof(System.Windows.VerticalAlignment), element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622860)).Value.ToString(), true);
                diagramElement.TextHorizontal = (System.Windows.HorizontalAlignment)System.Enum.Parse(typeof(System.Windows.HorizontalAlignment), element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641622907)).Value.ToString(), true);
                // TextAlignment accepts Left, Right, Center or Justify in any letter case.
                diagramElement.TextAlignment = (System.Windows.TextAlignment)System.Enum.Parse(typeof(System.Windows.TextAlignment), element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641624237)).Value.ToString(), true);
                // TextRahmen is parsed as a number with the invariant culture. TextWarp on the
                // next line is parsed from a TextWrapping name such as Wrap or NoWrap.
                diagramElement.TextRahmen = double.Parse(element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641624285)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.TextWarp = (System.Windows.TextWrapping)System.Enum.Parse(typeof(System.Windows.TextWrapping), element.Element(Resources.GetString(1641613156)).Attribute(Resources.GetString(1641624266)).Value.ToString(), true);
            }
            else if (text == Resources.GetString(1641614901))
            {
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Hidden;
                diagramElement.ContentVisibility = System.Windows.Visibility.Visible;
                // Like the text branch, this branch reads its values from an element whose key
                // equals its own Funktion key. The width and opacity use the invariant culture,
                // and the colors use ColorConverter.
                diagramElement.ZeichnungRahmenbreite = double.Parse(element.Element(Resources.GetString(1641614901)).Attribute(Resources.GetString(1641624261)).Value, System.Globalization.CultureInfo.InvariantCulture);
                diagramElement.ZeichnungHintergrundfarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641614901)).Attribute(Resources.GetString(1641624212)).Value.ToString());
                diagramElement.ZeichnungRahmenfarbe = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(element.Element(Resources.GetString(1641614901)).Attribute(Resources.GetString(1641624251)).Value.ToString());
                // ZeichnungRahmenart is an integer parsed with the current culture, and no range
                // is enforced here.
                diagramElement.ZeichnungRahmenart = int.Parse(element.Element(Resources.GetString(1641614901)).Attribute(Resources.GetString(1641624296)).Value);
                diagramElement.ZeichnungOpacity = double.Parse(element.Element(Resources.GetString(1641614901)).Attribute(Resources.GetString(1641624088)).Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (text == Resources.GetString(1641623316))
            {
                // This branch sets only the two visibility values, so whatever it shows comes from
                // the content markup loaded above.
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Hidden;
                diagramElement.ContentVisibility = System.Windows.Visibility.Visible;
            }
            else if (text == Resources.GetString(1641623320))
            {
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Hidden;
                diagramElement.ContentVisibility = System.Windows.Visibility.Visible;
                // This branch matches the one above except that it also stores the image name.
                // Unlike the first branch, it does not copy the caller's two strings.
                diagramElement.IMG = element.Element(Resources.GetString(1641622806)).Value.ToString();
            }
            else if (text == Resources.GetString(1641623341))
            {
                // The file action items are parsed in full into a local list, but only the first
                // one is used afterwards.
                List<FileAction> list9 = new List<FileAction>();
                foreach (System.Xml.Linq.XElement xelement2 in element.Elements(Resources.GetString(1641623341)).Elements(Resources.GetString(1641623841)))
                {
                    List<FileAction> list10 = list9;
                    FileAction fileAction = new FileAction();
                    fileAction.SetExportId(xelement2.Attribute(Resources.GetString(1641622978)).Value);
                    fileAction.Name = xelement2.Attribute(Resources.GetString(1641623901)).Value;
                    fileAction.Beschreibung = xelement2.Attribute(Resources.GetString(1641615134)).Value;
                    fileAction.Pfad = xelement2.Attribute(Resources.GetString(1641623880)).Value;
                    fileAction.Funktion = xelement2.Attribute(Resources.GetString(1641613623)).Value;
                    // Three flags here are parsed with bool.Parse, and any text other than True or
                    // False throws.
                    fileAction.DateiNameErsetzen = bool.Parse(xelement2.Attribute(Resources.GetString(1641623875)).Value);
                    fileAction.DateiNameAnfuegen = bool.Parse(xelement2.Attribute(Resources.GetString(1641623915)).Value);
                    // The insert flag and file type go in through setter methods. They are read
                    // back through GetInsertElements and GetFileType when they are copied to the
                    // block below.
                    fileAction.SetInsertElements(bool.Parse(xelement2.Attribute(Resources.GetString(1641625235)).Value));
                    fileAction.SetFileType(xelement2.Attribute(Resources.GetString(1641625275)).Value);
                    list10.Add(fileAction);
                }
                // Only the first file action reaches the block. First throws
                // InvalidOperationException when no item element exists. Later items are still
                // parsed above, so a malformed second entry also throws, but their values are
                // dropped.
                diagramElement.F_Name = list9.First<FileAction>().Name;
                diagramElement.F_Beschreibung = list9.First<FileAction>().Beschreibung;
                diagramElement.F_Pfad = list9.First<FileAction>().Pfad;
                diagramElement.F_Funktion = list9.First<FileAction>().Funktion;
                diagramElement.F_DateiNameErsetzen = list9.First<FileAction>().DateiNameErsetzen;
                diagramElement.F_DateiNameAnfuegen = list9.First<FileAction>().DateiNameAnfuegen;
                diagramElement.F_ElementeEinsetzen = list9.First<FileAction>().GetInsertElements();
                diagramElement.F_DateiTyp = list9.First<FileAction>().GetFileType();
                // The image name is read after the file action values, and the visibility is set
                // last. An exception from First stops the branch before either is assigned.
                diagramElement.IMG = element.Element(Resources.GetString(1641622806)).Value.ToString();
                diagramElement.ConnectorVisibility = System.Windows.Visibility.Hidden;
                diagramElement.ContentVisibility = System.Windows.Visibility.Visible;
            }
            // The block is returned without being added to this canvas's children. ParentID and
            // IsGroup are only stored here and are not resolved against other blocks.
            return diagramElement;
        }
    }
}
