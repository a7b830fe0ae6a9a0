/*
 * Holds every setting of one canvas block and draws it. Each property setter stores its field and
 * calls InvalidateVisual, so WPF runs OnRender again. OnRender picks a branch by the exact,
 * case-sensitive Funktion string: "Text" draws a framed box with wrapped text, "Bitmap" decodes
 * IMG and stretches it over the block, and "Hardware" draws five labels through DrawLabel. Any
 * other kind adds nothing to what the base element draws. Each label has its own text, size,
 * style, weight, colour, font, dock position, alignment and X/Y offset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DiagramDesigner;

namespace App.Export
{
    /// <summary>
    /// A block on the canvas: Betriebsmittel (hardware) with designation and data,
    /// text box, drawing, image, file link or group. The five labels are drawn around
    /// the block.
    /// </summary>
    public sealed class BlockElement : DiagramElement
    {
        /// <summary>
        /// _funktion starts empty, so a new block draws nothing of its own until Funktion is set to
        /// a kind that OnRender handles.
        /// </summary>
        private string _funktion = string.Empty;
        private string _exportID = string.Empty;
        private string _iMG = string.Empty;
        /// <summary>
        /// Ports start hidden and content starts visible.
        /// </summary>
        private Visibility _connectorVisibility = Visibility.Hidden;
        private Visibility _contentVisibility = Visibility.Visible;
        private double _roatate = 0;
        private double _flipX = 1;
        private double _flipY = 1;
        /// <summary>
        /// Each of the five labels starts empty, at 7 points, Arial, black, docked at Center_Right
        /// and aligned Right with no offset. With these defaults DrawLabel places the text just
        /// outside the right edge, with its top at half the block height.
        /// </summary>
        private string _bmkVorzeichen = string.Empty;
        private double _bmkVorzeichenSchriftgröße = 7;
        private FontStyle _bmkVorzeichenStyle = FontStyles.Normal;
        private FontWeight _bmkVorzeichenGröße = FontWeights.Normal;
        private Color _bmkVorzeichenFarbe = Colors.Black;
        private FontFamily _bmkVorzeichenSchriftart = new FontFamily("Arial");
        private DockingPosition _bmkVorzeichenVertikal = DockingPosition.Center_Right;
        private HorizontalAlignment _bmkVorzeichenHorizontal = HorizontalAlignment.Right;
        private double _bmkVorzeichenX = 0;
        private double _bmkVorzeichenY = 0;
        private string _technischeAngabe = string.Empty;
        private double _technischeAngabeSchriftgröße = 7;
        private FontStyle _technischeAngabeStyle = FontStyles.Normal;
        private FontWeight _technischeAngabeGröße = FontWeights.Normal;
        private Color _technischeAngabeFarbe = Colors.Black;
        private FontFamily _technischeAngabeSchriftart = new FontFamily("Arial");
        private DockingPosition _technischeAngabeVertikal = DockingPosition.Center_Right;
        private HorizontalAlignment _technischeAngabeHorizontal = HorizontalAlignment.Right;
        private double _technischeAngabeX = 0;
        private double _technischeAngabeY = 0;
        private string _funktionstext = string.Empty;
        private double _funktionstextSchriftgröße = 7;
        private FontStyle _funktionstextStyle = FontStyles.Normal;
        private FontWeight _funktionstextGröße = FontWeights.Normal;
        private Color _funktionstextFarbe = Colors.Black;
        private FontFamily _funktionstextSchriftart = new FontFamily("Arial");
        private DockingPosition _funktionstextVertikal = DockingPosition.Center_Right;
        private HorizontalAlignment _funktionstextHorizontal = HorizontalAlignment.Right;
        private double _funktionstextX = 0;
        private double _funktionstextY = 0;
        private string _graviertext = string.Empty;
        private double _graviertextSchriftgröße = 7;
        private FontStyle _graviertextStyle = FontStyles.Normal;
        private FontWeight _graviertextGröße = FontWeights.Normal;
        private Color _graviertextFarbe = Colors.Black;
        private FontFamily _graviertextSchriftart = new FontFamily("Arial");
        private DockingPosition _graviertextVertikal = DockingPosition.Center_Right;
        private HorizontalAlignment _graviertextHorizontal = HorizontalAlignment.Right;
        private double _graviertextX = 0;
        private double _graviertextY = 0;
        private string _montageort = string.Empty;
        private double _montageortSchriftgröße = 7;
        private FontStyle _montageortStyle = FontStyles.Normal;
        private FontWeight _montageortGröße = FontWeights.Normal;
        private Color _montageortFarbe = Colors.Black;
        private FontFamily _montageortSchriftart = new FontFamily("Arial");
        private DockingPosition _montageortVertikal = DockingPosition.Center_Right;
        private HorizontalAlignment _montageortHorizontal = HorizontalAlignment.Right;
        private double _montageortX = 0;
        private double _montageortY = 0;
        /// <summary>
        /// _bmkZähler is never drawn on its own; it is appended to _bmkVorzeichen when the first
        /// label is drawn.
        /// </summary>
        private string _bmkZähler = string.Empty;
        private string _l_Anlage = string.Empty;
        private string _l_Anlagenbeschreibung = string.Empty;
        /// <summary>
        /// The four lists start null, not empty, so code that reads them must handle null.
        /// </summary>
        private List<DataPoint> _datenpunkte;
        private List<Cable> _kabel;
        private List<Article> _artikel;
        private List<AdditionalArticle> _zusatzArtikel;
        /// <summary>
        /// The text box starts at 9 points, black on a transparent background, with no border
        /// (_textRahmen 0) and with wrapping on.
        /// </summary>
        private string _textInhalt = string.Empty;
        private double _textSize = 9;
        private FontStyle _textStyle = FontStyles.Normal;
        private FontWeight _textWeigth = FontWeights.Normal;
        private Color _textFarbe = Colors.Black;
        private Color _textFarbeHintergrund = Colors.Transparent;
        private Color _textFarbeRahmen = Colors.Transparent;
        private FontFamily _textSchriftart = new FontFamily("Arial");
        private VerticalAlignment _textVertical = VerticalAlignment.Top;
        private HorizontalAlignment _textHorizontal = HorizontalAlignment.Left;
        private TextAlignment _textAlignment = TextAlignment.Left;
        private double _textRahmen = 0;
        private TextWrapping _textWarp = TextWrapping.Wrap;
        private double _zeichnungRahmenbreite = 1;
        private Color _zeichnungHintergrundfarbe = Colors.Transparent;
        private Color _zeichnungRahmenfarbe = Colors.Black;
        private int _zeichnungRahmenart = 0;
        private double _zeichnungOpacity = 1;
        private string _f_Name = string.Empty;
        private string _f_Beschreibung = string.Empty;
        private string _f_Pfad = string.Empty;
        private string _f_Funktion = string.Empty;
        private bool _f_DateiNameErsetzen = false;
        private bool _f_DateiNameAnfuegen = false;
        private bool _f_ElementeEinsetzen = false;
        private string _f_DateiTyp = string.Empty;
        private string _funktionstextDefaultValue = string.Empty;
        private string _uIDStringForIMGFilePath = string.Empty;
        private bool _beschriftungMitte = false;
        private bool _beschriftungLinksAussenRechtsInnen = false;
        private bool _beschriftungLinksInnenRechtsAussenOben = false;
        private bool _beschriftungRechtsInnenLinksAussenOben = false;

        /// <summary>
        /// Template with the port where ConfirmAndArrangeMarkers starts the wire to the Klemme,
        /// on the right the port for the connection from the function group (FindConnectorPortOnBlock);
        /// the content follows ContentVisibility.
        /// </summary>
        private static readonly ControlTemplate ContactTemplate = CreateTemplate(PortXaml("ContactRef", 1641623531, string.Empty), PortXaml("ConnectorPort", 1641611806, string.Empty), " Visibility='{Binding ContentVisibility, RelativeSource={RelativeSource TemplatedParent}}'");

        public BlockElement(Guid id)
            : base(id)
        {
            // Template is a static readonly field, built once for the type, so every block uses
            // the same ControlTemplate instance.
            Template = ContactTemplate;
        }

        /// <summary>
        /// This constructor leaves the id to the base element's parameterless constructor and
        /// installs the same shared template.
        /// </summary>
        public BlockElement()
        {
            Template = ContactTemplate;
        }

        /// <summary>
        /// Kind of block (e.g. Hardware, Text, Drawing, Bitmap, Gruppe); decides what is saved and shown.
        /// </summary>
        public string Funktion
        {
            get { return _funktion; }
            // Changing Funktion changes which branch of OnRender runs, so the block is redrawn at
            // once.
            set { _funktion = value; InvalidateVisual(); }
        }

        public string ExportID
        {
            get { return _exportID; }
            set { _exportID = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Image path or image as Base64 text.
        /// </summary>
        public string IMG
        {
            get { return _iMG; }
            // OnRender keeps no decoded image, so each redraw of a Bitmap block converts this text
            // again.
            set { _iMG = value; InvalidateVisual(); }
        }

        public Visibility ConnectorVisibility
        {
            get { return _connectorVisibility; }
            set { _connectorVisibility = value; InvalidateVisual(); }
        }

        public Visibility ContentVisibility
        {
            get { return _contentVisibility; }
            // Only this setter raises PropertyChanged. The shared template binds its content's
            // Visibility to ContentVisibility, and without the event the bound content would not
            // follow a change.
            set { _contentVisibility = value; InvalidateVisual(); OnPropertyChanged("ContentVisibility"); }
        }

        public double Roatate
        {
            get { return _roatate; }
            set { _roatate = value; InvalidateVisual(); }
        }

        public double FlipX
        {
            get { return _flipX; }
            set { _flipX = value; InvalidateVisual(); }
        }

        public double FlipY
        {
            get { return _flipY; }
            set { _flipY = value; InvalidateVisual(); }
        }

        public string BmkVorzeichen
        {
            get { return _bmkVorzeichen; }
            // BmkVorzeichen is drawn with BmkZähler directly after it as one label, in the
            // BmkVorzeichen style; for example "-M" and "3" are drawn as "-M3".
            set { _bmkVorzeichen = value; InvalidateVisual(); }
        }

        public double BmkVorzeichenSchriftgröße
        {
            get { return _bmkVorzeichenSchriftgröße; }
            // A size of zero or less makes DrawLabel skip the label, which hides it without
            // clearing its text.
            set { _bmkVorzeichenSchriftgröße = value; InvalidateVisual(); }
        }

        public FontStyle BmkVorzeichenStyle
        {
            get { return _bmkVorzeichenStyle; }
            set { _bmkVorzeichenStyle = value; InvalidateVisual(); }
        }

        public FontWeight BmkVorzeichenGröße
        {
            get { return _bmkVorzeichenGröße; }
            // BmkVorzeichenGröße holds a FontWeight, not a size; DrawLabel passes it to the
            // Typeface as the weight.
            set { _bmkVorzeichenGröße = value; InvalidateVisual(); }
        }

        public Color BmkVorzeichenFarbe
        {
            get { return _bmkVorzeichenFarbe; }
            set { _bmkVorzeichenFarbe = value; InvalidateVisual(); }
        }

        public FontFamily BmkVorzeichenSchriftart
        {
            get { return _bmkVorzeichenSchriftart; }
            set { _bmkVorzeichenSchriftart = value; InvalidateVisual(); }
        }

        public DockingPosition BmkVorzeichenVertikal
        {
            get { return _bmkVorzeichenVertikal; }
            // The dock position picks the anchor point on the block's edge. DrawLabel maps Top,
            // Center and Bottom to the horizontal middle, the three _Right docks to the right
            // edge, and every other value to the left edge.
            set { _bmkVorzeichenVertikal = value; InvalidateVisual(); }
        }

        public HorizontalAlignment BmkVorzeichenHorizontal
        {
            get { return _bmkVorzeichenHorizontal; }
            // Only Left and Center shift the text. Right, and any other alignment such as Stretch,
            // leave the text's left side at the anchor.
            set { _bmkVorzeichenHorizontal = value; InvalidateVisual(); }
        }

        public double BmkVorzeichenX
        {
            get { return _bmkVorzeichenX; }
            // X and Y are added to the anchor after alignment, in the block's own units; a
            // positive Y moves the text down.
            set { _bmkVorzeichenX = value; InvalidateVisual(); }
        }

        public double BmkVorzeichenY
        {
            get { return _bmkVorzeichenY; }
            set { _bmkVorzeichenY = value; InvalidateVisual(); }
        }

        public string TechnischeAngabe
        {
            get { return _technischeAngabe; }
            // TechnischeAngabe is the second label drawn, and its settings follow the same rules
            // as those of BmkVorzeichen.
            set { _technischeAngabe = value; InvalidateVisual(); }
        }

        public double TechnischeAngabeSchriftgröße
        {
            get { return _technischeAngabeSchriftgröße; }
            set { _technischeAngabeSchriftgröße = value; InvalidateVisual(); }
        }

        public FontStyle TechnischeAngabeStyle
        {
            get { return _technischeAngabeStyle; }
            set { _technischeAngabeStyle = value; InvalidateVisual(); }
        }

        public FontWeight TechnischeAngabeGröße
        {
            get { return _technischeAngabeGröße; }
            set { _technischeAngabeGröße = value; InvalidateVisual(); }
        }

        public Color TechnischeAngabeFarbe
        {
            get { return _technischeAngabeFarbe; }
            set { _technischeAngabeFarbe = value; InvalidateVisual(); }
        }

        public FontFamily TechnischeAngabeSchriftart
        {
            get { return _technischeAngabeSchriftart; }
            set { _technischeAngabeSchriftart = value; InvalidateVisual(); }
        }

        public DockingPosition TechnischeAngabeVertikal
        {
            get { return _technischeAngabeVertikal; }
            set { _technischeAngabeVertikal = value; InvalidateVisual(); }
        }

        public HorizontalAlignment TechnischeAngabeHorizontal
        {
            get { return _technischeAngabeHorizontal; }
            set { _technischeAngabeHorizontal = value; InvalidateVisual(); }
        }

        public double TechnischeAngabeX
        {
            get { return _technischeAngabeX; }
            set { _technischeAngabeX = value; InvalidateVisual(); }
        }

        public double TechnischeAngabeY
        {
            get { return _technischeAngabeY; }
            set { _technischeAngabeY = value; InvalidateVisual(); }
        }

        public string Funktionstext
        {
            get { return _funktionstext; }
            // Funktionstext is drawn after the technical data, so where the two overlap it lies on
            // top.
            set { _funktionstext = value; InvalidateVisual(); }
        }

        public double FunktionstextSchriftgröße
        {
            get { return _funktionstextSchriftgröße; }
            set { _funktionstextSchriftgröße = value; InvalidateVisual(); }
        }

        public FontStyle FunktionstextStyle
        {
            get { return _funktionstextStyle; }
            set { _funktionstextStyle = value; InvalidateVisual(); }
        }

        public FontWeight FunktionstextGröße
        {
            get { return _funktionstextGröße; }
            set { _funktionstextGröße = value; InvalidateVisual(); }
        }

        public Color FunktionstextFarbe
        {
            get { return _funktionstextFarbe; }
            set { _funktionstextFarbe = value; InvalidateVisual(); }
        }

        public FontFamily FunktionstextSchriftart
        {
            get { return _funktionstextSchriftart; }
            set { _funktionstextSchriftart = value; InvalidateVisual(); }
        }

        public DockingPosition FunktionstextVertikal
        {
            get { return _funktionstextVertikal; }
            set { _funktionstextVertikal = value; InvalidateVisual(); }
        }

        public HorizontalAlignment FunktionstextHorizontal
        {
            get { return _funktionstextHorizontal; }
            set { _funktionstextHorizontal = value; InvalidateVisual(); }
        }

        public double FunktionstextX
        {
            get { return _funktionstextX; }
            set { _funktionstextX = value; InvalidateVisual(); }
        }

        public double FunktionstextY
        {
            get { return _funktionstextY; }
            set { _funktionstextY = value; InvalidateVisual(); }
        }

        public string Graviertext
        {
            get { return _graviertext; }
            // Graviertext, the fourth label, uses the same anchor, alignment and offset rules.
            set { _graviertext = value; InvalidateVisual(); }
        }

        public double GraviertextSchriftgröße
        {
            get { return _graviertextSchriftgröße; }
            set { _graviertextSchriftgröße = value; InvalidateVisual(); }
        }

        public FontStyle GraviertextStyle
        {
            get { return _graviertextStyle; }
            set { _graviertextStyle = value; InvalidateVisual(); }
        }

        public FontWeight GraviertextGröße
        {
            get { return _graviertextGröße; }
            set { _graviertextGröße = value; InvalidateVisual(); }
        }

        public Color GraviertextFarbe
        {
            get { return _graviertextFarbe; }
            set { _graviertextFarbe = value; InvalidateVisual(); }
        }

        public FontFamily GraviertextSchriftart
        {
            get { return _graviertextSchriftart; }
            set { _graviertextSchriftart = value; InvalidateVisual(); }
        }

        public DockingPosition GraviertextVertikal
        {
            get { return _graviertextVertikal; }
            set { _graviertextVertikal = value; InvalidateVisual(); }
        }

        public HorizontalAlignment GraviertextHorizontal
        {
            get { return _graviertextHorizontal; }
            set { _graviertextHorizontal = value; InvalidateVisual(); }
        }

        public double GraviertextX
        {
            get { return _graviertextX; }
            set { _graviertextX = value; InvalidateVisual(); }
        }

        public double GraviertextY
        {
            get { return _graviertextY; }
            set { _graviertextY = value; InvalidateVisual(); }
        }

        public string Montageort
        {
            get { return _montageort; }
            // Montageort is drawn last of the five labels, so it lies on top of any of the others
            // it overlaps.
            set { _montageort = value; InvalidateVisual(); }
        }

        public double MontageortSchriftgröße
        {
            get { return _montageortSchriftgröße; }
            set { _montageortSchriftgröße = value; InvalidateVisual(); }
        }

        public FontStyle MontageortStyle
        {
            get { return _montageortStyle; }
            set { _montageortStyle = value; InvalidateVisual(); }
        }

        public FontWeight MontageortGröße
        {
            get { return _montageortGröße; }
            set { _montageortGröße = value; InvalidateVisual(); }
        }

        public Color MontageortFarbe
        {
            get { return _montageortFarbe; }
            set { _montageortFarbe = value; InvalidateVisual(); }
        }

        public FontFamily MontageortSchriftart
        {
            get { return _montageortSchriftart; }
            set { _montageortSchriftart = value; InvalidateVisual(); }
        }

        public DockingPosition MontageortVertikal
        {
            get { return _montageortVertikal; }
            set { _montageortVertikal = value; InvalidateVisual(); }
        }

        public HorizontalAlignment MontageortHorizontal
        {
            get { return _montageortHorizontal; }
            set { _montageortHorizontal = value; InvalidateVisual(); }
        }

        public double MontageortX
        {
            get { return _montageortX; }
            set { _montageortX = value; InvalidateVisual(); }
        }

        public double MontageortY
        {
            get { return _montageortY; }
            set { _montageortY = value; InvalidateVisual(); }
        }

        public string BmkZähler
        {
            get { return _bmkZähler; }
            set { _bmkZähler = value; InvalidateVisual(); }
        }

        public string L_Anlage
        {
            get { return _l_Anlage; }
            set { _l_Anlage = value; InvalidateVisual(); }
        }

        public string L_Anlagenbeschreibung
        {
            get { return _l_Anlagenbeschreibung; }
            set { _l_Anlagenbeschreibung = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Datenpunkte, Kabel and articles of the Betriebsmittel (hardware only).
        /// </summary>
        public List<DataPoint> Datenpunkte
        {
            get { return _datenpunkte; }
            // The setter redraws only when a different list is assigned; filling or clearing the
            // current list needs Refresh.
            set { _datenpunkte = value; InvalidateVisual(); }
        }

        public List<Cable> Kabel
        {
            get { return _kabel; }
            set { _kabel = value; InvalidateVisual(); }
        }

        public List<Article> Artikel
        {
            get { return _artikel; }
            // Artikel takes Article items; additional articles have their own list in
            // ZusatzArtikel.
            set { _artikel = value; InvalidateVisual(); }
        }

        public List<AdditionalArticle> ZusatzArtikel
        {
            get { return _zusatzArtikel; }
            set { _zusatzArtikel = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Text box: content and appearance.
        /// </summary>
        public string TextInhalt
        {
            get { return _textInhalt; }
            // An empty TextInhalt still draws the box background and border, only without text.
            set { _textInhalt = value; InvalidateVisual(); }
        }

        public double TextSize
        {
            get { return _textSize; }
            // With a TextSize of zero or less the text is left out, because OnRender checks the
            // size before building the FormattedText.
            set { _textSize = value; InvalidateVisual(); }
        }

        public FontStyle TextStyle
        {
            get { return _textStyle; }
            set { _textStyle = value; InvalidateVisual(); }
        }

        public FontWeight TextWeigth
        {
            get { return _textWeigth; }
            set { _textWeigth = value; InvalidateVisual(); }
        }

        public Color TextFarbe
        {
            get { return _textFarbe; }
            set { _textFarbe = value; InvalidateVisual(); }
        }

        public Color TextFarbeHintergrund
        {
            get { return _textFarbeHintergrund; }
            set { _textFarbeHintergrund = value; InvalidateVisual(); }
        }

        public Color TextFarbeRahmen
        {
            get { return _textFarbeRahmen; }
            set { _textFarbeRahmen = value; InvalidateVisual(); }
        }

        public FontFamily TextSchriftart
        {
            get { return _textSchriftart; }
            set { _textSchriftart = value; InvalidateVisual(); }
        }

        public VerticalAlignment TextVertical
        {
            get { return _textVertical; }
            set { _textVertical = value; InvalidateVisual(); }
        }

        public HorizontalAlignment TextHorizontal
        {
            get { return _textHorizontal; }
            set { _textHorizontal = value; InvalidateVisual(); }
        }

        public TextAlignment TextAlignment
        {
            get { return _textAlignment; }
            // Each line is aligned within the block width less 6, the 3-pixel margin on either
            // side, not within the full width.
            set { _textAlignment = value; InvalidateVisual(); }
        }

        public double TextRahmen
        {
            get { return _textRahmen; }
            // TextRahmen is the thickness of the border pen; a value of 0 or less draws the box
            // without a border.
            set { _textRahmen = value; InvalidateVisual(); }
        }

        public TextWrapping TextWarp
        {
            get { return _textWarp; }
            // Only NoWrap changes the drawing, by limiting the text to one line; every other value
            // wraps within the width.
            set { _textWarp = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Drawing: border, fill and opacity.
        /// </summary>
        public double ZeichnungRahmenbreite
        {
            get { return _zeichnungRahmenbreite; }
            set { _zeichnungRahmenbreite = value; InvalidateVisual(); }
        }

        public Color ZeichnungHintergrundfarbe
        {
            get { return _zeichnungHintergrundfarbe; }
            set { _zeichnungHintergrundfarbe = value; InvalidateVisual(); }
        }

        public Color ZeichnungRahmenfarbe
        {
            get { return _zeichnungRahmenfarbe; }
            set { _zeichnungRahmenfarbe = value; InvalidateVisual(); }
        }

        public int ZeichnungRahmenart
        {
            get { return _zeichnungRahmenart; }
            set { _zeichnungRahmenart = value; InvalidateVisual(); }
        }

        public double ZeichnungOpacity
        {
            get { return _zeichnungOpacity; }
            set { _zeichnungOpacity = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Linked file (function "Funktion"): name, path and insert options.
        /// </summary>
        public string F_Name
        {
            get { return _f_Name; }
            set { _f_Name = value; InvalidateVisual(); }
        }

        public string F_Beschreibung
        {
            get { return _f_Beschreibung; }
            set { _f_Beschreibung = value; InvalidateVisual(); }
        }

        public string F_Pfad
        {
            get { return _f_Pfad; }
            set { _f_Pfad = value; InvalidateVisual(); }
        }

        public string F_Funktion
        {
            get { return _f_Funktion; }
            set { _f_Funktion = value; InvalidateVisual(); }
        }

        public bool F_DateiNameErsetzen
        {
            get { return _f_DateiNameErsetzen; }
            set { _f_DateiNameErsetzen = value; InvalidateVisual(); }
        }

        public bool F_DateiNameAnfuegen
        {
            get { return _f_DateiNameAnfuegen; }
            set { _f_DateiNameAnfuegen = value; InvalidateVisual(); }
        }

        public bool F_ElementeEinsetzen
        {
            get { return _f_ElementeEinsetzen; }
            set { _f_ElementeEinsetzen = value; InvalidateVisual(); }
        }

        public string F_DateiTyp
        {
            get { return _f_DateiTyp; }
            set { _f_DateiTyp = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Vor-BMK and BMK of the Anlage, from which the designation is built.
        /// </summary>
        public string FunktionstextDefaultValue
        {
            get { return _funktionstextDefaultValue; }
            set { _funktionstextDefaultValue = value; InvalidateVisual(); }
        }

        public string UIDStringForIMGFilePath
        {
            get { return _uIDStringForIMGFilePath; }
            set { _uIDStringForIMGFilePath = value; InvalidateVisual(); }
        }

        /// <summary>
        /// Settings for where the five labels sit on the block.
        /// </summary>
        public bool BeschriftungMitte
        {
            get { return _beschriftungMitte; }
            set { _beschriftungMitte = value; InvalidateVisual(); }
        }

        public bool BeschriftungLinksAussenRechtsInnen
        {
            get { return _beschriftungLinksAussenRechtsInnen; }
            set { _beschriftungLinksAussenRechtsInnen = value; InvalidateVisual(); }
        }

        public bool BeschriftungLinksInnenRechtsAussenOben
        {
            get { return _beschriftungLinksInnenRechtsAussenOben; }
            set { _beschriftungLinksInnenRechtsAussenOben = value; InvalidateVisual(); }
        }

        public bool BeschriftungRechtsInnenLinksAussenOben
        {
            get { return _beschriftungRechtsInnenLinksAussenOben; }
            set { _beschriftungRechtsInnenLinksAussenOben = value; InvalidateVisual(); }
        }

        public Guid GuidItem
        {
            // Read-only; gives the block's ID from the base element.
            get { return ID; }
        }

        public string cgi
        {
            // Goes through the FunktionstextDefaultValue property rather than its field, so a
            // write here also redraws the block.
            get { return FunktionstextDefaultValue; }
            set { FunktionstextDefaultValue = value; }
        }

        public string cgh
        {
            // Likewise passes through the UIDStringForIMGFilePath property, so a write also
            // triggers a redraw.
            get { return UIDStringForIMGFilePath; }
            set { UIDStringForIMGFilePath = value; }
        }

        /// <summary>
        /// Redraws the block after its lists or texts were changed from outside.
        /// </summary>
        public void Refresh()
        {
            // Changes made inside the lists or in other referenced objects pass through no setter
            // of this class, so nothing redraws the block until this is called.
            InvalidateVisual();
        }

        /// <summary>
        /// Draws the labels of the Betriebsmittel at their anchor points.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // The base element draws first, so everything drawn below lies on top of it.
            base.OnRender(drawingContext);
            // This branch returns at its end, so a text box never shows the five labels, even when
            // they hold text.
            if (_funktion == "Text")
            {
                // Text box: background, border and text wrapped to the block width.
                drawingContext.DrawRectangle(new SolidColorBrush(_textFarbeHintergrund), _textRahmen > 0 ? new Pen(new SolidColorBrush(_textFarbeRahmen), _textRahmen) : null, new Rect(0, 0, ActualWidth, ActualHeight));
                // The width check keeps MaxTextWidth above zero, because FormattedText rejects a
                // negative maximum width; a block 6 wide or less shows only its box.
                if (!string.IsNullOrEmpty(_textInhalt) && _textSize > 0 && ActualWidth > 6)
                {
                    FormattedText text = new FormattedText(_textInhalt, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(_textSchriftart, _textStyle, _textWeigth, FontStretches.Normal), _textSize, new SolidColorBrush(_textFarbe), 1.0);
                    // For a block 120 wide the text wraps at 114 and starts at (3, 3), leaving a
                    // 3-pixel margin on the left and at the top.
                    text.MaxTextWidth = ActualWidth - 6;
                    text.TextAlignment = _textAlignment;
                    if (_textWarp == TextWrapping.NoWrap)
                    {
                        // Lines still break at MaxTextWidth, but with this limit only the first
                        // line is drawn.
                        text.MaxLineCount = 1;
                    }
                    drawingContext.DrawText(text, new Point(3, 3));
                }
                return;
            }
            // With an empty IMG this branch is skipped; since "Bitmap" is not "Hardware", the next
            // check then ends the method, and the block shows only what the base draws.
            if (_funktion == "Bitmap" && !string.IsNullOrEmpty(_iMG))
            {
                // The image is held as Base64 text in IMG.
                ImageSource image = new Base64ImageConverter().Convert(_iMG, typeof(ImageSource), null, CultureInfo.CurrentCulture) as ImageSource;
                // The result is taken with as, so if the converter returns anything other than an
                // ImageSource, nothing is drawn.
                if (image != null)
                {
                    // The image is stretched to the full block size, regardless of its own aspect
                    // ratio.
                    drawingContext.DrawImage(image, new Rect(0, 0, ActualWidth, ActualHeight));
                }
                // The return comes after the null check too, so a Bitmap block never reaches the
                // labels.
                return;
            }
            // Kinds such as Drawing or Gruppe get nothing from this method beyond the base
            // element.
            if (_funktion != "Hardware")
            {
                return;
            }
            // The labels are drawn in this order, so a later one covers an earlier one where they
            // overlap; the first joins sign and counter into one text.
            DrawLabel(drawingContext, _bmkVorzeichen + _bmkZähler, _bmkVorzeichenSchriftgröße, _bmkVorzeichenStyle, _bmkVorzeichenGröße, _bmkVorzeichenFarbe, _bmkVorzeichenSchriftart, _bmkVorzeichenVertikal, _bmkVorzeichenHorizontal, _bmkVorzeichenX, _bmkVorzeichenY);
            DrawLabel(drawingContext, _technischeAngabe, _technischeAngabeSchriftgröße, _technischeAngabeStyle, _technischeAngabeGröße, _technischeAngabeFarbe, _technischeAngabeSchriftart, _technischeAngabeVertikal, _technischeAngabeHorizontal, _technischeAngabeX, _technischeAngabeY);
            DrawLabel(drawingContext, _funktionstext, _funktionstextSchriftgröße, _funktionstextStyle, _funktionstextGröße, _funktionstextFarbe, _funktionstextSchriftart, _funktionstextVertikal, _funktionstextHorizontal, _funktionstextX, _funktionstextY);
            DrawLabel(drawingContext, _graviertext, _graviertextSchriftgröße, _graviertextStyle, _graviertextGröße, _graviertextFarbe, _graviertextSchriftart, _graviertextVertikal, _graviertextHorizontal, _graviertextX, _graviertextY);
            DrawLabel(drawingContext, _montageort, _montageortSchriftgröße, _montageortStyle, _montageortGröße, _montageortFarbe, _montageortSchriftart, _montageortVertikal, _montageortHorizontal, _montageortX, _montageortY);
        }

        /// <summary>
        /// The anchor point lies on the edge of the block (top, middle, bottom; left, middle,
        /// right), X and Y move the text from there. Right-aligned texts lie
        /// to the right of the point, otherwise they end there.
        /// </summary>
        private void DrawLabel(DrawingContext drawingContext, string text, double size, FontStyle style, FontWeight weight, Color color, FontFamily family, DockingPosition dock, HorizontalAlignment alignment, double x, double y)
        {
            // Empty text or a non-positive size draws nothing, so a label can be hidden by either.
            if (string.IsNullOrEmpty(text) || size <= 0)
            {
                return;
            }
            // The text is formatted with the current culture, left to right, at 1.0 pixels per
            // unit.
            FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(family, style, weight, FontStretches.Normal), size, new SolidColorBrush(color), 1.0);
            double left = 0;
            double top = 0;
            // Horizontal anchor: the middle for Top, Center and Bottom, the right edge for the
            // _Right docks, and 0 (the left edge) for all other docks.
            if (dock == DockingPosition.Top || dock == DockingPosition.Center || dock == DockingPosition.Bottom)
            {
                left = ActualWidth / 2;
            }
            else if (dock == DockingPosition.Top_Right || dock == DockingPosition.Center_Right || dock == DockingPosition.Bottom_Right)
            {
                left = ActualWidth;
            }
            // Vertical anchor: the middle for the Center docks, the bottom edge for the Bottom
            // docks, the top edge otherwise. The text's top-left corner goes there, so a centred
            // dock does not centre the text vertically.
            if (dock == DockingPosition.Center || dock == DockingPosition.Center_Left || dock == DockingPosition.Center_Right)
            {
                top = ActualHeight / 2;
            }
            else if (dock == DockingPosition.Bottom || dock == DockingPosition.Bottom_Left || dock == DockingPosition.Bottom_Right)
            {
                top = ActualHeight;
            }
            // Left makes the text end at the anchor and Center centres it on the anchor. For
            // example, a block 100 by 40 with dock Center_Right, alignment Left, text 30 wide, X 2
            // and Y -5 gives left 100 - 30 = 70, top 20, drawn at (72, 15).
            if (alignment == HorizontalAlignment.Left)
            {
                left -= formattedText.Width;
            }
            else if (alignment == HorizontalAlignment.Center)
            {
                left -= formattedText.Width / 2;
            }
            // The offsets come last and are not scaled by the block size, so a label keeps the
            // same distance from its anchor when the block is resized.
            drawingContext.DrawText(formattedText, new Point(left + x, top + y));
        }
    }
}
