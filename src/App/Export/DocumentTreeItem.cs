/*
 * Holds a document's metadata on a WPF tree view item as dependency properties: a Guid, many text
 * fields, numbered groups of three strings each, five bool flags and a group of Belegung strings.
 * Each public CLR property only wraps GetValue/SetValue on its static DependencyProperty, so
 * values set through XAML, bindings, styles or the wrapper all end up in the same per-instance
 * store. Plain auto-properties next to them hold further strings and a reference to another
 * DocumentTreeItem. GetPropertyValue reads any public property of either kind by its name through
 * reflection, so callers can fetch fields from a name held in data.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.WindowsAPICodePack.Dialogs.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO.Compression;

// The default styles of the types that override DefaultStyleKey lie in themes/generic.xaml of this
// assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace App.Export
{
    /// <summary>
    /// A sealed TreeViewItem subclass, so it keeps the tree's selection, expansion and child
    /// handling and adds only its own stored values; INotifyPropertyChanged is declared alongside
    /// the dependency property change tracking that WPF already provides.
    /// </summary>
    public sealed class DocumentTreeItem : TreeViewItem, INotifyPropertyChanged
    {
        static DocumentTreeItem()
        {
            // Without this override the item would keep TreeViewItem's default style key and
            // render with the base theme's template, so any template that shows these fields would
            // not be applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentTreeItem), new FrameworkPropertyMetadata(typeof(DocumentTreeItem)));
        }
        /// <summary>
        /// No PropertyMetadata is passed, so the default value is default(Guid), which is
        /// Guid.Empty, until something assigns one; unlike RasterContainer, nothing here generates
        /// a fresh Guid. Each name returned by StringTable.sj must differ from every other name
        /// registered for this owner type, because Register throws when a name is registered twice
        /// on the same owner, and that would fail the type's static initialization.
        /// </summary>
        public static DependencyProperty GuidItemProperty = DependencyProperty.Register(StringTable.sj(1641612733), typeof(Guid), typeof(DocumentTreeItem));
        /// <summary>
        /// String properties registered without metadata default to null, not to an empty string,
        /// so readers of a fresh item must handle null.
        /// </summary>
        public static DependencyProperty NameItemProperty = DependencyProperty.Register(StringTable.sj(1641612716), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty DescriptionItemProperty = DependencyProperty.Register(StringTable.sj(1641612763), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty NoteItemProperty = DependencyProperty.Register(StringTable.sj(1641612738), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty LinkItemProperty = DependencyProperty.Register(StringTable.sj(1641612788), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty FunctionItemProperty = DependencyProperty.Register(StringTable.sj(1641612771), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty BmkItemProperty = DependencyProperty.Register(StringTable.sj(1641612566), typeof(string), typeof(DocumentTreeItem));

        public static DependencyProperty PreviousBmkItemProperty = DependencyProperty.Register(StringTable.sj(1641612548), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ImageItemProperty = DependencyProperty.Register(StringTable.sj(1641612597), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty PlantTradeProperty = DependencyProperty.Register(StringTable.sj(1641612579), typeof(string), typeof(DocumentTreeItem));
        /// <summary>
        /// The registrations from here to ChamberStringProperty follow the same pattern: string
        /// type, owner DocumentTreeItem, and a default of null; the numbered triples 1 to 3 are
        /// separate properties with no link between them.
        /// </summary>
        public static DependencyProperty ChangeRevision1Property = DependencyProperty.Register(StringTable.sj(1641612630), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeDate1Property = DependencyProperty.Register(StringTable.sj(1641612665), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeName1Property = DependencyProperty.Register(StringTable.sj(1641612641), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeRevision2Property = DependencyProperty.Register(StringTable.sj(1641613960), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeDate2Property = DependencyProperty.Register(StringTable.sj(1641614011), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeName2Property = DependencyProperty.Register(StringTable.sj(1641613987), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeRevision3Property = DependencyProperty.Register(StringTable.sj(1641614026), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeDate3Property = DependencyProperty.Register(StringTable.sj(1641614077), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChangeName3Property = DependencyProperty.Register(StringTable.sj(1641614053), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CreatorProperty = DependencyProperty.Register(StringTable.sj(1641613836), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CreationDateProperty = DependencyProperty.Register(StringTable.sj(1641613887), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CheckedProperty = DependencyProperty.Register(StringTable.sj(1641613863), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CheckedDateProperty = DependencyProperty.Register(StringTable.sj(1641613896), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CreatorCompanyProperty = DependencyProperty.Register(StringTable.sj(1641613950), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CustomerProperty = DependencyProperty.Register(StringTable.sj(1641613926), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ProjectProperty = DependencyProperty.Register(StringTable.sj(1641614229), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CommissionProperty = DependencyProperty.Register(StringTable.sj(1641614214), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty DrawingNumberProperty = DependencyProperty.Register(StringTable.sj(1641614250), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty HintProperty = DependencyProperty.Register(StringTable.sj(1641614292), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty PageProperty = DependencyProperty.Register(StringTable.sj(1641614277), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty CounterProperty = DependencyProperty.Register(StringTable.sj(1641614321), typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty ChamberStringProperty = DependencyProperty.Register(StringTable.sj(1641614318), typeof(string), typeof(DocumentTreeItem));


        /// <summary>
        /// Registered as bool without metadata, so each of these five flags starts false on every
        /// new item.
        /// </summary>
        public static DependencyProperty OccupancyAAProperty = DependencyProperty.Register(StringTable.sj(1641614111),
            typeof(bool), typeof(DocumentTreeItem));



        public static DependencyProperty OccupancyAEProperty = DependencyProperty.Register(StringTable.sj(1641614081),
            typeof(bool), typeof(DocumentTreeItem));


        public static DependencyProperty OccupancyBAProperty = DependencyProperty.Register(StringTable.sj(1641614131),
            typeof(bool), typeof(DocumentTreeItem));


        public static DependencyProperty OccupancyBEProperty = DependencyProperty.Register(StringTable.sj(1641614117),
            typeof(bool), typeof(DocumentTreeItem));


        public static DependencyProperty OccupancyZEProperty = DependencyProperty.Register(StringTable.sj(1641614167),
            typeof(bool), typeof(DocumentTreeItem));



        /// <summary>
        /// These six string properties default to null like the others; the CLR wrappers below are
        /// the only code here that reads or writes them.
        /// </summary>
        public static DependencyProperty OccupancyDpNameProperty = DependencyProperty.Register(StringTable.sj(1641614201),
            typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty OccupancyDpSidProperty = DependencyProperty.Register(StringTable.sj(1641614176),
            typeof(string), typeof(DocumentTreeItem));

        public static DependencyProperty OccupancyDpEidProperty = DependencyProperty.Register(StringTable.sj(1641613462),
            typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty OccupancyDpIdProperty = DependencyProperty.Register(StringTable.sj(1641613500),
            typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty OccupancyDpTypeProperty = DependencyProperty.Register(StringTable.sj(1641613473),
            typeof(string), typeof(DocumentTreeItem));
        public static DependencyProperty OccupancyDpCommentProperty = DependencyProperty.Register(StringTable.sj(1641613527),
            typeof(string), typeof(DocumentTreeItem));

        /// <summary>
        /// The getter unboxes the stored value; since the property is registered as Guid with a
        /// non-null default, the cast cannot meet null and returns Guid.Empty until a value is set.
        /// </summary>
        public Guid GuidItem
        {
            // WPF bindings, styles and animations write through SetValue on the DependencyProperty
            // directly and skip this wrapper, so logic added to these getters and setters would
            // not run for those paths.
            get { return (Guid)GetValue(GuidItemProperty); }
            set
            {
                SetValue(GuidItemProperty, value);
            }
        }
        /// <summary>
        /// Every string wrapper from here on has the same shape: cast the stored object to string,
        /// where null stays null, and SetValue for writes, which WPF checks against the registered
        /// type string.
        /// </summary>
        public string NameItem
        {
            get { return (string)GetValue(NameItemProperty); }
            set
            {
                SetValue(NameItemProperty, value);
            }
        }

        /// <summary>
        /// The wrapper's name differs from the name of the DependencyProperty field it uses;
        /// reflection lookups in GetPropertyValue go by the wrapper name, not the field name.
        /// </summary>
        public string BeschreibungItem
        {
            get { return (string)GetValue(DescriptionItemProperty); }
            set
            {
                SetValue(DescriptionItemProperty, value);
            }
        }
        public string HinweisItem
        {
            get { return (string)GetValue(NoteItemProperty); }
            set
            {
                SetValue(NoteItemProperty, value);
            }
        }
        public string LinkItem
        {
            get { return (string)GetValue(LinkItemProperty); }
            set
            {
                SetValue(LinkItemProperty, value);
            }
        }
        public string FunktionItem
        {
            get { return (string)GetValue(FunctionItemProperty); }
            set
            {
                SetValue(FunctionItemProperty, value);
            }
        }

        public string BmkItem
        {
            get { return (string)GetValue(BmkItemProperty); }
            set
            {
                SetValue(BmkItemProperty, value);
            }
        }
        public string VorBmkItem
        {
            get { return (string)GetValue(PreviousBmkItemProperty); }
            set
            {
                SetValue(PreviousBmkItemProperty, value);
            }
        }

        public string ImgItem
        {
            get { return (string)GetValue(ImageItemProperty); }
            set
            {
                SetValue(ImageItemProperty, value);
            }
        }

        public string AnlageGewerk
        {
            get { return (string)GetValue(PlantTradeProperty); }
            set
            {
                SetValue(PlantTradeProperty, value);
            }
        }

        /// <summary>
        /// The wrapper names in this group differ from their field names, so code that looks values
        /// up by name must use the wrapper names.
        /// </summary>
        public string IspÄnderung1
        {
            get { return (string)GetValue(ChangeRevision1Property); }
            set
            {
                SetValue(ChangeRevision1Property, value);
            }
        }

        public string IspÄnderungDatum1
        {
            get { return (string)GetValue(ChangeDate1Property); }
            set
            {
                SetValue(ChangeDate1Property, value);
            }
        }
        public string IspÄnderungName1
        {
            get { return (string)GetValue(ChangeName1Property); }
            set
            {
                SetValue(ChangeName1Property, value);
            }
        }
        public string IspÄnderung2
        {
            get { return (string)GetValue(ChangeRevision2Property); }
            set
            {
                SetValue(ChangeRevision2Property, value);
            }
        }

        public string IspÄnderungDatum2
        {
            get { return (string)GetValue(ChangeDate2Property); }
            set
            {
                SetValue(ChangeDate2Property, value);
            }
        }
        public string IspÄnderungName2
        {
            get { return (string)GetValue(ChangeName2Property); }
            set
            {
                SetValue(ChangeName2Property, value);
            }
        }
        public string IspÄnderung3
        {
            get { return (string)GetValue(ChangeRevision3Property); }
            set
            {
                SetValue(ChangeRevision3Property, value);
            }
        }

        public string IspÄnderungDatum3
        {
            get { return (string)GetValue(ChangeDate3Property); }
            set
            {
                SetValue(ChangeDate3Property, value);
            }
        }
        public string IspÄnderungName3
        {
            get { return (string)GetValue(ChangeName3Property); }
            set
            {
                SetValue(ChangeName3Property, value);
            }
        }
        public string IspErsteller
        {
            get { return (string)GetValue(CreatorProperty); }
            set
            {
                SetValue(CreatorProperty, value);
            }
        }
        public string IspErstellerDatum
        {
            get { return (string)GetValue(CreationDateProperty); }
            set
            {
                SetValue(CreationDateProperty, value);
            }
        }
        public string IspGeprüft
        {
            get { return (string)GetValue(CheckedProperty); }
            set
            {
                SetValue(CheckedProperty, value);
            }
        }
        public string IspGeprüftDatum
        {
            get { return (string)GetValue(CheckedDateProperty); }
            set
            {
                SetValue(CheckedDateProperty, value);
            }
        }
        public string IspErstellerFirma
        {
            get { return (string)GetValue(CreatorCompanyProperty); }
            set
            {
                SetValue(CreatorCompanyProperty, value);
            }
        }
        public string IspKunde
        {
            get { return (string)GetValue(CustomerProperty); }
            set
            {
                SetValue(CustomerProperty, value);
            }
        }
        public string IspProjekt
        {
            get { return (string)GetValue(ProjectProperty); }
            set
            {
                SetValue(ProjectProperty, value);
            }
        }
        public string IspKommission
        {
            get { return (string)GetValue(CommissionProperty); }
            set
            {
                SetValue(CommissionProperty, value);
            }
        }
        public string IspZeichnungsnummer
        {
            get { return (string)GetValue(DrawingNumberProperty); }
            set
            {
                SetValue(DrawingNumberProperty, value);
            }
        }
        public string IspHinweis
        {
            get { return (string)GetValue(HintProperty); }
            set
            {
                SetValue(HintProperty, value);
            }
        }

        public string Seite
        {
            get { return (string)GetValue(PageProperty); }
            set
            {
                SetValue(PageProperty, value);
            }
        }
        public string Zähler
        {
            get { return (string)GetValue(CounterProperty); }
            set
            {
                SetValue(CounterProperty, value);
            }
        }
        public string KammString
        {
            get { return (string)GetValue(ChamberStringProperty); }
            set
            {
                SetValue(ChamberStringProperty, value);
            }
        }

        /// <summary>
        /// Bool wrapper: the unboxing cast is safe because the property type is bool and the
        /// default is false, so GetValue never returns null here.
        /// </summary>
        public bool Belegung_AA
        {
            get { return (bool)GetValue(OccupancyAAProperty); }
            set
            {
                SetValue(OccupancyAAProperty, value);
            }
        }
        public bool Belegung_AE
        {
            get { return (bool)GetValue(OccupancyAEProperty); }
            set
            {
                SetValue(OccupancyAEProperty, value);
            }
        }
        public bool Belegung_BA
        {
            get { return (bool)GetValue(OccupancyBAProperty); }
            set
            {
                SetValue(OccupancyBAProperty, value);
            }
        }
        public bool Belegung_BE
        {
            get { return (bool)GetValue(OccupancyBEProperty); }
            set
            {
                SetValue(OccupancyBEProperty, value);
            }
        }
        public bool Belegung_ZE
        {
            get { return (bool)GetValue(OccupancyZEProperty); }
            set
            {
                SetValue(OccupancyZEProperty, value);
            }
        }

        public string Belegung_DP_Name
        {
            get { return (string)GetValue(OccupancyDpNameProperty); }
            set
            {
                SetValue(OccupancyDpNameProperty, value);
            }
        }
        public string Belegung_DP_SID
        {
            get { return (string)GetValue(OccupancyDpSidProperty); }
            set
            {
                SetValue(OccupancyDpSidProperty, value);
            }
        }
        public string Belegung_DP_EID
        {
            get { return (string)GetValue(OccupancyDpEidProperty); }
            set
            {
                SetValue(OccupancyDpEidProperty, value);
            }
        }
        public string Belegung_DP_ID
        {
            get { return (string)GetValue(OccupancyDpIdProperty); }
            set
            {
                SetValue(OccupancyDpIdProperty, value);
            }
        }
        public string Belegung_DP_Art
        {
            get { return (string)GetValue(OccupancyDpTypeProperty); }
            set
            {
                SetValue(OccupancyDpTypeProperty, value);
            }
        }
        public string Belegung_DP_Kom
        {
            get { return (string)GetValue(OccupancyDpCommentProperty); }
            set
            {
                SetValue(OccupancyDpCommentProperty, value);
            }
        }

        /// <summary>
        /// Each instance creates its own DispatcherTimer bound to the dispatcher of the thread that
        /// constructs the item, normally the UI thread, so its Tick events run on that thread.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();


        /// <summary>
        /// Stopping the timer inside its own tick handler makes each Start produce a single tick
        /// through this handler, because a DispatcherTimer otherwise keeps firing at its Interval.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // After Stop the timer keeps its Interval, so a later Start waits the full interval
            // again before the next tick.
            timer.Stop();
        }


        // Designation of the Anlage, by which the exports assign Betriebsmittel and devices.
        public string Projektkennzeichen { get; set; }
        /// <summary>
        /// Unlike the wrappers above, these auto-properties are plain CLR fields with no change
        /// notification, so a binding that reads them does not update when they change afterwards,
        /// and none of them can be the target of a binding.
        /// </summary>
        public string BestimmungsmerkmalKennbuchstabeSelvinex { get; set; }
        public string BestimmungsmerkmalGanzeszahlSelvinex { get; set; }
        public string BestimmungsmerkmalLaufendeNummer { get; set; }
        public string BestimmungsmerkmalGenerationskennziffer { get; set; }
        public string BestimmungsmerkmalSchildKennung1 { get; set; }
        public string BestimmungsmerkmalGeraeteKennung1 { get; set; }
        public string BestimmungsmerkmalKennbuchstabeProduktion { get; set; }
        public string BestimmungsmerkmalGanzeszahlProduktion { get; set; }
        public string BestimmungsmerkmalFirmenident { get; set; }
        public string BestimmungsmerkmalBestehend { get; set; }
        public string BestimmungsmerkmalAndereKennung { get; set; }
        public string BestimmungsmerkmalBestehendVari { get; set; }
        /// <summary>
        /// Like the other auto-properties, Anlagennummer and AnlageItem start as null until
        /// assigned.
        /// </summary>
        public string Anlagennummer { get; set; }
        public string AnlageItem { get; set; }
        public string Kurzbezeichnung { get; set; }
        /// <summary>
        /// Stores a reference to another DocumentTreeItem, or null by default; it is not part of
        /// the visual tree or of Items, so setting it does not change the tree's parent and child
        /// links.
        /// </summary>
        public DocumentTreeItem AnlagenItem { get; set; }

        /// <summary>
        /// The value of the property with this name, null if there is none.
        /// </summary>
        public object GetPropertyValue(string name)
        {
            // Type.GetProperty(string) searches public instance and static properties
            // case-sensitively across the whole type chain, TreeViewItem's included, so for
            // example "IsExpanded" also resolves. It throws ArgumentNullException for a null name
            // and AmbiguousMatchException if more than one property has that name.
            System.Reflection.PropertyInfo property = GetType().GetProperty(name);
            // A missing property and a property whose value is null both give null, so callers
            // cannot tell them apart; on a fresh item, for example, "Belegung_AA" gives a boxed
            // false and "NameItem" gives null.
            return property == null ? null : property.GetValue(this, null);
        }

        /// <summary>
        /// Listeners get only the events raised through OnPropertyChanged; assigning through the
        /// wrappers above raises no event on this path.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is subscribed; otherwise calls the handlers with this item
        /// as sender and the given name, which is not checked against any real property.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
