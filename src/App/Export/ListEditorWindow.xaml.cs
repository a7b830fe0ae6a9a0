/*
 * Runs a four-tab editor over lists of functions (DataPoint), cables, devices (Article) and
 * materials (AdditionalArticle). The window keeps the list objects the caller passes in, so
 * adding, removing, reordering and editing rows changes the caller's lists directly. To add or
 * edit a row, its fields are copied into a separate data object, a modal editor window works on
 * that object, and after the dialog closes the fields are copied back or into a new row. List<T>
 * sends no change notifications, so after every change the code resets the grid's ItemsSource or
 * calls Items.Refresh. Six combo box texts are loaded from SelectionDefaults and written back when
 * the window closes. A selected cable or function can also be appended as a row to an XML file
 * under the work path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace App.Export
{
    /// <summary>
    /// Interaktionslogik für ListEditorWindow.xaml
    /// </summary>
    public sealed partial class ListEditorWindow : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Private delegate behind AddPropertyChangedHandler and RemovePropertyChangedHandler; it
        /// stays null until the first handler is added, which is why RaisePropertyChanged checks
        /// for null.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Starts as a fresh instance but is replaced by the constructor argument. The constructor
        /// reads the combo box texts from it, and the closing and Escape paths write them back.
        /// </summary>
        public SelectionDefaults Defaults = new SelectionDefaults();
        /// <summary>
        /// These four lists start empty only until the constructor replaces them with the caller's
        /// lists. From then on the grids, the editors and the caller all work on the same list
        /// objects.
        /// </summary>
        List<DataPoint> dataPoints = new List<DataPoint>();
        List<Article> articles = new List<Article>();
        List<AdditionalArticle> additionalArticles = new List<AdditionalArticle>();
        List<Cable> cables = new List<Cable>();


        /// <summary>
        /// The list arguments are reference types, so storing them shares the caller's lists rather
        /// than copying them. Removing, clearing or adding rows here is therefore visible to the
        /// caller once the window closes.
        /// </summary>
        public ListEditorWindow(ref SelectionDefaults defaults, ref List<DataPoint> dataPoints, ref List<Article> articles, ref List<AdditionalArticle> additionalArticles, ref List<Cable> cables)
        {
            InitializeComponent();

            this.Defaults = defaults;

            this.dataPoints = dataPoints;
            this.articles = articles;
            this.additionalArticles = additionalArticles;
            this.cables = cables;

            // Seeds the six selection combo boxes from the defaults before their item lists are
            // loaded further down, so a typed or earlier value shows even if it is not in the
            // list.
            SignComboBox.Text = Defaults.Sign;
            CounterComboBox.Text = Defaults.Counter;

            KindComboBox.Text = Defaults.Kind;
            ProtocolComboBox.Text = Defaults.Protocol;
            TypeComboBox.Text = Defaults.Type;
            GroupComboBox.Text = Defaults.Group;


            // ItemsSource is cleared first and then set again. This pattern repeats throughout the
            // file, because List<T> raises no collection events and the grid only re-reads the
            // list when its source is reset.
            FunctionsGrid.ItemsSource = null;
            // Hides the DataGrid's blank placeholder row for new items. Rows are only created
            // through the Add methods, which fill every field through an editor dialog.
            FunctionsGrid.CanUserAddRows = false;
            FunctionsGrid.ItemsSource = this.dataPoints;

            CablesGrid.ItemsSource = null;
            CablesGrid.CanUserAddRows = false;
            CablesGrid.ItemsSource = this.cables;

            DevicesGrid.ItemsSource = null;
            DevicesGrid.CanUserAddRows = false;
            DevicesGrid.ItemsSource = this.articles;


            MaterialsGrid.ItemsSource = null;
            MaterialsGrid.CanUserAddRows = false;
            MaterialsGrid.ItemsSource = this.additionalArticles;




            // Fills the choices of five combo boxes from the repository returned by
            // DataRepository.GetInstance(). CounterComboBox gets no item list here and only keeps
            // its text.
            SignComboBox.ItemsSource = DataRepository.GetInstance().GetSigns();
            ProtocolComboBox.ItemsSource = DataRepository.GetInstance().GetProtocols();
            KindComboBox.ItemsSource = DataRepository.GetInstance().GetKinds();
            TypeComboBox.ItemsSource = DataRepository.GetInstance().GetTypes();
            GroupComboBox.ItemsSource = DataRepository.GetInstance().GetGroups();
        }


        /// <summary>
        /// Copies the six combo box texts back into Defaults. The signature matches a
        /// Window.Closing handler. e.Cancel is never set, so the close goes on.
        /// </summary>
        public void SaveDefaultsOnClosing(object sender, CancelEventArgs e)
        {
            Defaults.Sign = SignComboBox.Text;
            Defaults.Counter = CounterComboBox.Text;
            Defaults.Kind = KindComboBox.Text;
            Defaults.Protocol = ProtocolComboBox.Text;
            Defaults.Type = TypeComboBox.Text;
            Defaults.Group = GroupComboBox.Text;
        }

        /// <summary>
        /// Closes the window without copying the combo box texts here. Those values reach Defaults
        /// only through SaveDefaultsOnClosing or the Escape path in Window_KeyDown.
        /// </summary>
        private void UIButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Preview text-input filter. Setting e.Handled to true blocks the typed text from reaching
        /// the text box.
        /// </summary>
        private void TB_NumericValidation(object sender, TextCompositionEventArgs e)
        {
            // The negated character class matches any character other than a digit, '.' or ','.
            // The repeated commas in the class only list ',' again.
            Regex regex = new Regex(@"[^0,.,1,2,3,4,5,6,7,8,9]+");

            // Example: typing "7" or "," gives no match, so Handled is false and the text is
            // accepted. Typing "a" matches, so Handled is true and the input is dropped.
            e.Handled = regex.IsMatch(e.Text);
        }


        /// <summary>
        /// Combines the handler into the private delegate with +=. Adding the same handler twice
        /// makes it run twice when the event is raised.
        /// </summary>
        public void AddPropertyChangedHandler(PropertyChangedEventHandler handler)
        {
            propertyChanged += handler;
        }

        public void RemovePropertyChangedHandler(PropertyChangedEventHandler handler)
        {
            propertyChanged -= handler;
        }

        /// <summary>
        /// Raises the private delegate for the named property, with this window as sender. It does
        /// nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copies the delegate into a local first, so a handler removed between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        /// <summary>
        /// Empties all four lists and blanks the six defaults. Because the lists are shared, the
        /// caller's data is cleared as well. The combo boxes keep their texts, so a later close or
        /// Escape writes those texts back into Defaults.
        /// </summary>
        private void Tab1_Funktion_Neuladen(object sender, RoutedEventArgs e)
        {
            dataPoints.Clear();
            FunctionsGrid.ItemsSource = null;
            FunctionsGrid.ItemsSource = dataPoints;


            articles.Clear();
            DevicesGrid.ItemsSource = null;
            DevicesGrid.ItemsSource = articles;


            additionalArticles.Clear();
            MaterialsGrid.ItemsSource = null;
            MaterialsGrid.ItemsSource = additionalArticles;

            cables.Clear();
            CablesGrid.ItemsSource = null;
            CablesGrid.ItemsSource = cables;



            Defaults.Sign = String.Empty;
            // Counter is set to "" rather than String.Empty; both are the same empty string.
            Defaults.Counter = "";
            Defaults.Kind = String.Empty;
            Defaults.Protocol = String.Empty;
            Defaults.Type = String.Empty;
            Defaults.Group = String.Empty;
        }

        private void Tab3_Funktion_Hinzufügen(object sender, RoutedEventArgs e)
        {
            AddDevice();
        }

        /// <summary>
        /// Does nothing without a selection. Otherwise it removes the selected Article from the
        /// shared list and rebinds the grid.
        /// </summary>
        private void Tab3_Funktion_Entfernen(object sender, RoutedEventArgs e)
        {
            if (DevicesGrid.SelectedItem != null)
            {
                // List.Remove drops the first element equal to the selection and returns false if
                // none is found. No error is raised either way.
                articles.Remove((Article)DevicesGrid.SelectedItem);

                DevicesGrid.ItemsSource = null;
                DevicesGrid.ItemsSource = articles;
            }
        }

        /// <summary>
        /// Clears every device row from the shared list in one step, with no selection needed and
        /// no confirmation.
        /// </summary>
        private void Tab3_Funktion_AlleEntfernen(object sender, RoutedEventArgs e)
        {
            articles.Clear();
            DevicesGrid.ItemsSource = null;
            DevicesGrid.ItemsSource = articles;
        }

        private void Tab3_Funktion_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditDevice();
        }

        private void Tab2_Funktion_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditCable();
        }

        private void Tab2_Funktion_Hinzufügen(object sender, RoutedEventArgs e)
        {
            AddCable();
        }

        private void Tab2_Funktion_Entfernen(object sender, RoutedEventArgs e)
        {
            if (CablesGrid.SelectedItem != null)
            {
                cables.Remove((Cable)CablesGrid.SelectedItem);

                CablesGrid.ItemsSource = null;
                CablesGrid.ItemsSource = cables;
            }
        }

        private void Tab2_Funktion_AlleEntfernen(object sender, RoutedEventArgs e)
        {
            cables.Clear();
            CablesGrid.ItemsSource = null;
            CablesGrid.ItemsSource = cables;
        }

        /// <summary>
        /// Moves the selected cable one place down, within the bounds of the list. For the last row
        /// the list stays unchanged but the grid is still refreshed.
        /// </summary>
        private void Tab2_Funktion_NachUnter(object sender, RoutedEventArgs e)
        {
            if (CablesGrid.SelectedItem != null)
            {
                Cable a = (Cable)CablesGrid.SelectedItem;
                // IndexOf finds the selected cable's current position, which becomes the anchor
                // for the reinsert below.
                int currentPos = cables.IndexOf(a);

                // Only rows above the last one can move down. For the last row, currentPos equals
                // Count - 1 and the block is skipped.
                if (currentPos < cables.Count - 1)
                {
                    // Remove then Insert at currentPos + 1 swaps the row with its lower neighbour.
                    // For [A,B,C] with A at 0: removing gives [B,C], and inserting at 1 gives
                    // [B,A,C].
                    cables.Remove(a);
                    cables.Insert(currentPos + 1, a);
                    // Selects the moved cable again, so repeated clicks keep moving the same row.
                    CablesGrid.SelectedItem = a;
                }

                // Items.Refresh makes the grid re-read the list. This is needed because the
                // in-place reorder of a List<T> sends no notification.
                CablesGrid.Items.Refresh();
            }
        }

        /// <summary>
        /// Moves the selected cable one place up. For [A,B,C] with C at 2: removing gives [A,B],
        /// and inserting at 1 gives [A,C,B]. The first row is left where it is.
        /// </summary>
        private void Tab2_Funktion_NachOben(object sender, RoutedEventArgs e)
        {
            if (CablesGrid.SelectedItem != null)
            {
                Cable a = (Cable)CablesGrid.SelectedItem;
                int currentPos = cables.IndexOf(a);

                // Position 0 cannot move up, so the block is skipped for the first row. The
                // refresh below still runs.
                if (currentPos > 0)
                {
                    cables.Remove(a);
                    cables.Insert(currentPos - 1, a);
                    CablesGrid.SelectedItem = a;
                }
                CablesGrid.Items.Refresh();
            }
        }

        private void Tab1_Funktion_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditFunction();
        }

        private void Tab1_Funktion_Hinzufügen(object sender, RoutedEventArgs e)
        {
            AddFunction();
        }

        /// <summary>
        /// Removes the selected function row from the shared list and rebinds the grid. Without a
        /// selection nothing happens.
        /// </summary>
        private void Tab1_EntfernenFunktion(object sender, RoutedEventArgs e)
        {
            if (FunctionsGrid.SelectedItem != null)
            {
                dataPoints.Remove((DataPoint)FunctionsGrid.SelectedItem);

                FunctionsGrid.ItemsSource = null;
                FunctionsGrid.ItemsSource = dataPoints;
            }
        }

        private void Tab1_Funktion_AlleEntfernen(object sender, RoutedEventArgs e)
        {
            dataPoints.Clear();
            FunctionsGrid.ItemsSource = null;
            FunctionsGrid.ItemsSource = dataPoints;
        }

        /// <summary>
        /// Moves the selected function one place down with the same Remove and Insert steps as the
        /// cable version. The last row stays in place.
        /// </summary>
        private void Tab1_Funktion_NachUnter(object sender, RoutedEventArgs e)
        {

            if (FunctionsGrid.SelectedItem != null)
            {
                DataPoint a = (DataPoint)FunctionsGrid.SelectedItem;
                int currentPos = dataPoints.IndexOf(a);

                if (currentPos < dataPoints.Count - 1)
                {
                    dataPoints.Remove(a);
                    dataPoints.Insert(currentPos + 1, a);
                    FunctionsGrid.SelectedItem = a;
                }

                FunctionsGrid.Items.Refresh();
            }
        }

        /// <summary>
        /// Moves the selected function one place up. The first row stays in place, and the grid is
        /// refreshed either way.
        /// </summary>
        private void Tab1_Funktion_NachOben(object sender, RoutedEventArgs e)
        {
            if (FunctionsGrid.SelectedItem != null)
            {
                DataPoint a = (DataPoint)FunctionsGrid.SelectedItem;
                int currentPos = dataPoints.IndexOf(a);

                if (currentPos > 0)
                {
                    dataPoints.Remove(a);
                    dataPoints.Insert(currentPos - 1, a);
                    FunctionsGrid.SelectedItem = a;
                }
                FunctionsGrid.Items.Refresh();
            }
        }

        private void Tab4_Funktion_Hinzufügen(object sender, RoutedEventArgs e)
        {
            AddMaterial();
        }

        /// <summary>
        /// Removes the selected material from the shared list and rebinds the grid. An empty
        /// selection is ignored.
        /// </summary>
        private void Tab4_Funktion_Entfernen(object sender, RoutedEventArgs e)
        {
            if (MaterialsGrid.SelectedItem != null)
            {
                additionalArticles.Remove((AdditionalArticle)MaterialsGrid.SelectedItem);

                MaterialsGrid.ItemsSource = null;
                MaterialsGrid.ItemsSource = additionalArticles;
            }
        }

        private void Tab4_Funktion_AlleEntfernen(object sender, RoutedEventArgs e)
        {
            additionalArticles.Clear();
            MaterialsGrid.ItemsSource = null;
            MaterialsGrid.ItemsSource = additionalArticles;
        }

        private void Tab4_Funktion_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditMaterial();
        }

        /// <summary>
        /// Builds a FunctionData with start values, lets SignalEditorWindow edit it modally, and
        /// then appends a new DataPoint built from whatever the object holds once the dialog
        /// closes.
        /// </summary>
        public void AddFunction()
        {
            FunctionData pxyCheckWnd = new FunctionData();
            pxyCheckWnd.Vorzeichen = String.Empty;
            pxyCheckWnd.Zähler = "";

            // Art and Kommunikation start as "?" and Typ as "-". The remaining text fields start
            // empty, so none of them is null when the row is created.
            pxyCheckWnd.Art = "?";
            pxyCheckWnd.Kommunikation = "?";

            pxyCheckWnd.Funktion = "";
            pxyCheckWnd.FunktionKurz = "";

            pxyCheckWnd.Typ = "-";
            pxyCheckWnd.Bemerkung = "";
            pxyCheckWnd.Sonstiges = "";

            pxyCheckWnd.Funktion_Funktionsliste = "";
            pxyCheckWnd.Zusatzfeld = "";
            pxyCheckWnd.Signal = "";
            // The FunctionData is passed by ref to the editor. ShowDialog blocks until that window
            // closes, and only then are the fields read back.
            SignalEditorWindow l1 = new SignalEditorWindow(ref pxyCheckWnd);
            l1.ShowDialog();

            // GridBaseCollection is another name for the same list object, so adding to it adds to
            // dataPoints and to the caller's list.
            List<DataPoint> GridBaseCollection = dataPoints;
            // Every new row gets a fresh GUID string as ID and an empty Bezeichnung. All other
            // fields come straight from the edited FunctionData.
            GridBaseCollection.Add(new DataPoint
            {
                Bezeichnung = "",
                ID = Guid.NewGuid().ToString(),
                Art = pxyCheckWnd.Art,
                Kommunikation = pxyCheckWnd.Kommunikation,
                Funktion = pxyCheckWnd.Funktion,
                FunktionKurz = pxyCheckWnd.FunktionKurz,

                Vorzeichen = pxyCheckWnd.Vorzeichen,
                Zähler = pxyCheckWnd.Zähler,
                Typ = pxyCheckWnd.Typ,
                Bemerkung = pxyCheckWnd.Bemerkung,
                Sonstiges = pxyCheckWnd.Sonstiges,
                Funktion_Funktionsliste = pxyCheckWnd.Funktion_Funktionsliste,
                Zusatzfeld = pxyCheckWnd.Zusatzfeld,
                Signal = pxyCheckWnd.Signal
            });

            // Rebinds the grid so the appended row appears. The list raises no add event on its
            // own.
            FunctionsGrid.ItemsSource = null;
            FunctionsGrid.ItemsSource = dataPoints;
        }

        /// <summary>
        /// Edits the selected function through a detached FunctionData copy. The row itself changes
        /// only when the fields are written back after the dialog.
        /// </summary>
        public void EditFunction()
        {
            if (FunctionsGrid.SelectedItem != null)
            {
                // Looks up the row's position so the edited values can be written back through
                // dataPoints[index] once the dialog has closed.
                int index = dataPoints.IndexOf((DataPoint)FunctionsGrid.SelectedItem);
                DataPoint a = (DataPoint)FunctionsGrid.SelectedItem;
                // A separate FunctionData holds the twelve editable fields. The editor works on
                // this object, not on the DataPoint shown in the grid.
                FunctionData iCheckWnd = new FunctionData();
                iCheckWnd.Vorzeichen = a.Vorzeichen;
                iCheckWnd.Zähler = a.Zähler;
                iCheckWnd.Art = a.Art;
                iCheckWnd.Kommunikation = a.Kommunikation;
                iCheckWnd.Funktion = a.Funktion;
                iCheckWnd.FunktionKurz = a.FunktionKurz;
                iCheckWnd.Typ = a.Typ;
                iCheckWnd.Bemerkung = a.Bemerkung;
                iCheckWnd.Sonstiges = a.Sonstiges;
                iCheckWnd.Funktion_Funktionsliste = a.Funktion_Funktionsliste;
                iCheckWnd.Zusatzfeld = a.Zusatzfeld;
                iCheckWnd.Signal = a.Signal;

                SignalEditorWindow l = new SignalEditorWindow(ref iCheckWnd);
                l.ShowDialog();
                // Writes all twelve fields back after ShowDialog returns. ID and Bezeichnung are
                // not part of the editor and stay unchanged.
                dataPoints[index].Vorzeichen = iCheckWnd.Vorzeichen;
                dataPoints[index].Zähler = iCheckWnd.Zähler;
                dataPoints[index].Art = iCheckWnd.Art;
                dataPoints[index].Kommunikation = iCheckWnd.Kommunikation;
                dataPoints[index].Funktion = iCheckWnd.Funktion;
                dataPoints[index].FunktionKurz = iCheckWnd.FunktionKurz;
                dataPoints[index].Typ = iCheckWnd.Typ;
                dataPoints[index].Bemerkung = iCheckWnd.Bemerkung;
                dataPoints[index].Sonstiges = iCheckWnd.Sonstiges;
                dataPoints[index].Funktion_Funktionsliste = iCheckWnd.Funktion_Funktionsliste;
                dataPoints[index].Zusatzfeld = iCheckWnd.Zusatzfeld;
                dataPoints[index].Signal = iCheckWnd.Signal;

                // Rebinds so the grid shows the new field values. A DataPoint in a List<T> gives
                // the grid no update by itself.
                FunctionsGrid.ItemsSource = null;
                FunctionsGrid.ItemsSource = dataPoints;
            }
        }

        /// <summary>
        /// Creates a cable the same way AddFunction creates a function: CableData gets start
        /// values, CableEditorWindow2 edits it modally, and a new Cable is appended from the
        /// result.
        /// </summary>
        public void AddCable()
        {
            CableData cbCheckWnd = new CableData();
            // A new cable starts with Vorzeichen "+", Gruppe "-" and Verbraucher false. Every
            // other text field starts empty.
            cbCheckWnd.Vorzeichen = "+";
            cbCheckWnd.Zähler = "";


            cbCheckWnd.Funktion = "";
            cbCheckWnd.Id = "";

            cbCheckWnd.Typ = "";
            cbCheckWnd.Querschnitt = "";
            cbCheckWnd.Spannung = "";
            cbCheckWnd.Strom = "";
            cbCheckWnd.Leistung = "";
            cbCheckWnd.Länge = "";
            cbCheckWnd.Bemerkung = "";
            cbCheckWnd.Sonstiges = "";
            cbCheckWnd.Gruppe = "-";
            cbCheckWnd.Verbraucher = false;



            // The CableData goes by ref to CableEditorWindow2. ShowDialog returns only after that
            // editor closes.
            CableEditorWindow2 l = new CableEditorWindow2(ref cbCheckWnd);
            l.ShowDialog();

            List<Cable> GridBaseCollection = cables;
            // The editor's Id field maps to the cable's StartPunkt. Nr is always created empty.
            GridBaseCollection.Add(new Cable
            {
                Nr = String.Empty,
                Vorzeichen = cbCheckWnd.Vorzeichen,
                Zähler = cbCheckWnd.Zähler,
                Funktion = cbCheckWnd.Funktion,
                StartPunkt = cbCheckWnd.Id,
                Typ = cbCheckWnd.Typ,
                Querschnitt = cbCheckWnd.Querschnitt,
                Spannung = cbCheckWnd.Spannung,
                Strom = cbCheckWnd.Strom,
                Leistung = cbCheckWnd.Leistung,
                Länge = cbCheckWnd.Länge,
                Bemerkung = cbCheckWnd.Bemerkung,
                Sonstiges = cbCheckWnd.Sonstiges,
                Gruppe = cbCheckWnd.Gruppe,
                Verbraucher = cbCheckWnd.Verbraucher

            });

            CablesGrid.ItemsSource = null;
            CablesGrid.ItemsSource = cables;
        }

        public void EditCable()
        {
            if (CablesGrid.SelectedItem != null)
            {
                // The index found here is used below to write the edited fields back into the same
                // list slot.
                int index = cables.IndexOf((Cable)CablesGrid.SelectedItem);
                Cable a = (Cable)CablesGrid.SelectedItem;
                CableData iCheckWnd = new CableData();
                iCheckWnd.Vorzeichen = a.Vorzeichen;
                iCheckWnd.Zähler = a.Zähler;
                iCheckWnd.Funktion = a.Funktion;
                // StartPunkt travels to the editor as CableData.Id and comes back the same way at
                // the write-back below.
                iCheckWnd.Id = a.StartPunkt;
                iCheckWnd.Typ = a.Typ;
                iCheckWnd.Querschnitt = a.Querschnitt;
                iCheckWnd.Spannung = a.Spannung;
                iCheckWnd.Strom = a.Strom;
                iCheckWnd.Leistung = a.Leistung;
                iCheckWnd.Länge = a.Länge;
                iCheckWnd.Bemerkung = a.Bemerkung;
                iCheckWnd.Sonstiges = a.Sonstiges;
                iCheckWnd.Gruppe = a.Gruppe;
                iCheckWnd.Verbraucher = a.Verbraucher;
                // Opens the modal cable editor on the copy. The Cable in the grid stays unchanged
                // until the assignments that follow.
                CableEditorWindow2 l = new CableEditorWindow2(ref iCheckWnd);
                l.ShowDialog();
                // Copies all fourteen edited fields back into the cable. Nr is not edited here and
                // keeps its value.
                cables[index].Vorzeichen = iCheckWnd.Vorzeichen;
                cables[index].Zähler = iCheckWnd.Zähler;
                cables[index].Funktion = iCheckWnd.Funktion;
                cables[index].StartPunkt = iCheckWnd.Id;
                cables[index].Typ = iCheckWnd.Typ;
                cables[index].Querschnitt = iCheckWnd.Querschnitt;
                cables[index].Spannung = iCheckWnd.Spannung;
                cables[index].Strom = iCheckWnd.Strom;
                cables[index].Leistung = iCheckWnd.Leistung;
                cables[index].Länge = iCheckWnd.Länge;
                cables[index].Bemerkung = iCheckWnd.Bemerkung;
                cables[index].Sonstiges = iCheckWnd.Sonstiges;
                cables[index].Gruppe = iCheckWnd.Gruppe;
                cables[index].Verbraucher = iCheckWnd.Verbraucher;
                CablesGrid.ItemsSource = null;
                CablesGrid.ItemsSource = cables;
            }
        }

        /// <summary>
        /// Creates a device by filling a DeviceData with start values, editing it in ProductWindow
        /// and appending an Article built from it. AddMaterial follows the same steps for
        /// materials.
        /// </summary>
        public void AddDevice()
        {
            DeviceData cdCheckWnd = new DeviceData();
            cdCheckWnd.Bauseits = false;

            cdCheckWnd.Produktgruppe = "";
            cdCheckWnd.Hersteller = "";
            cdCheckWnd.HerstellerKurz = "";
            cdCheckWnd.Lieferant = "";

            // Menge starts at "1" and the two flags Bauseits and Schein start false. Every other
            // string starts empty rather than null.
            cdCheckWnd.Menge = "1";
            cdCheckWnd.Sonstiges = "";
            cdCheckWnd.Bemerkung = "";
            cdCheckWnd.Bestellnummer = "";
            cdCheckWnd.EAN = "";
            cdCheckWnd.Bezeichnung = "";
            cdCheckWnd.Beschreibung = "";
            cdCheckWnd.ZF1 = "";
            cdCheckWnd.ZF2 = "";

            cdCheckWnd.LvKurz = "";
            cdCheckWnd.LvLang = "";
            cdCheckWnd.EralId = "";
            cdCheckWnd.BmkId = "";

            cdCheckWnd.Spannung = "";
            cdCheckWnd.Strom = "";
            cdCheckWnd.Leistung = "";

            cdCheckWnd.Schein = false;
            cdCheckWnd.Einheit = "";
            cdCheckWnd.EP = "";

            cdCheckWnd.Bereich = "";
            cdCheckWnd.Positionsart = "";
            cdCheckWnd.Datenart = "";


            cdCheckWnd.Datei1Pfad = "";
            cdCheckWnd.Datei1_Byte = "";
            cdCheckWnd.Datei2Pfad = "";
            cdCheckWnd.Datei2_Byte = "";
            cdCheckWnd.Datei3Pfad = "";
            cdCheckWnd.Datei3_Byte = "";
            cdCheckWnd.Datei4Pfad = "";

            cdCheckWnd.Funktion = "";
            cdCheckWnd.FX1 = "";
            cdCheckWnd.FX2 = "";
            cdCheckWnd.FX3 = "";
            cdCheckWnd.FX4 = "";
            cdCheckWnd.FX5 = "";
            cdCheckWnd.FX6 = "";
            cdCheckWnd.FX7 = "";
            cdCheckWnd.FX8 = "";
            cdCheckWnd.FX9 = "";
            cdCheckWnd.FX10 = "";
            cdCheckWnd.FX11 = "";
            cdCheckWnd.FX12 = "";
            cdCheckWnd.FX13 = "";
            cdCheckWnd.FX14 = "";
            cdCheckWnd.FX15 = "";


            // The same ProductWindow edits both devices and materials. The only difference lies in
            // which list the result is added to.
            ProductWindow l = new ProductWindow(ref cdCheckWnd);
            l.ShowDialog();

            List<Article> GridBaseCollection = articles;
            // DeviceData.EralId becomes Article.Id and BmkId becomes BMK. All other properties
            // carry over under the same names.
            GridBaseCollection.Add(new Article
            {
                Id = cdCheckWnd.EralId,
                Bezeichnung = cdCheckWnd.Bezeichnung,
                Beschreibung = cdCheckWnd.Beschreibung,
                Produktgruppe = cdCheckWnd.Produktgruppe,
                Menge = cdCheckWnd.Menge,
                Hersteller = cdCheckWnd.Hersteller,
                HerstellerKurz = cdCheckWnd.HerstellerKurz,
                Lieferant = cdCheckWnd.Lieferant,
                Bestellnummer = cdCheckWnd.Bestellnummer,
                EAN = cdCheckWnd.EAN,
                BMK = cdCheckWnd.BmkId,
                Bemerkung = cdCheckWnd.Bemerkung,
                Sonstiges = cdCheckWnd.Sonstiges,
                LvKurz = cdCheckWnd.LvKurz,
                LvLang = cdCheckWnd.LvLang,
                ZF1 = cdCheckWnd.ZF1,
                ZF2 = cdCheckWnd.ZF2,
                Bauseits = cdCheckWnd.Bauseits,
                Spannung = cdCheckWnd.Spannung,
                Strom = cdCheckWnd.Strom,
                Leistung = cdCheckWnd.Leistung,
                Schein = cdCheckWnd.Schein,
                Einheit = cdCheckWnd.Einheit,
                EP = cdCheckWnd.EP,
                Bereich = cdCheckWnd.Bereich,
                Positionsart = cdCheckWnd.Positionsart,
                Datenart = cdCheckWnd.Datenart,
                Datei1Pfad = cdCheckWnd.Datei1Pfad,
                Datei1_Byte = cdCheckWnd.Datei1_Byte,
                Datei2Pfad = cdCheckWnd.Datei2Pfad,
                Datei2_Byte = cdCheckWnd.Datei2_Byte,
                Datei3Pfad = cdCheckWnd.Datei3Pfad,
                Datei3_Byte = cdCheckWnd.Datei3_Byte,
                Datei4Pfad = cdCheckWnd.Datei4Pfad,
                Funktion = cdCheckWnd.Funktion,
                FX1 = cdCheckWnd.FX1,
                FX2 = cdCheckWnd.FX2,
                FX3 = cdCheckWnd.FX3,
                FX4 = cdCheckWnd.FX4,
                FX5 = cdCheckWnd.FX5,
                FX6 = cdCheckWnd.FX6,
                FX7 = cdCheckWnd.FX7,
                FX8 = cdCheckWnd.FX8,
                FX9 = cdCheckWnd.FX9,
                FX10 = cdCheckWnd.FX10,
                FX11 = cdCheckWnd.FX11,
                FX12 = cdCheckWnd.FX12,
                FX13 = cdCheckWnd.FX13,
                FX14 = cdCheckWnd.FX14,
                FX15 = cdCheckWnd.FX15,
            });

            DevicesGrid.ItemsSource = null;
            DevicesGrid.ItemsSource = articles;
        }

        /// <summary>
        /// Edits the selected device through a DeviceData copy and ProductWindow, then writes every
        /// field back into the same Article by its index.
        /// </summary>
        public void EditDevice()
        {
            if (DevicesGrid.SelectedItem != null)
            {
                // Both the index and the cast come from the current grid selection, which is known
                // to be non-null inside this block.
                int index = articles.IndexOf((Article)DevicesGrid.SelectedItem);
                Article a = (Article)DevicesGrid.SelectedItem;
                DeviceData iCheckWnd = new DeviceData();
                iCheckWnd.Bauseits = a.Bauseits;
                iCheckWnd.Produktgruppe = a.Produktgruppe;
                iCheckWnd.Hersteller = a.Hersteller;
                iCheckWnd.HerstellerKurz = a.HerstellerKurz;
                iCheckWnd.Lieferant = a.Lieferant;
                iCheckWnd.Menge = a.Menge;
                iCheckWnd.Sonstiges = a.Sonstiges;
                iCheckWnd.Bemerkung = a.Bemerkung;
                iCheckWnd.Bestellnummer = a.Bestellnummer;
                iCheckWnd.EAN = a.EAN;
                iCheckWnd.Bezeichnung = a.Bezeichnung;
                iCheckWnd.Beschreibung = a.Beschreibung;
                iCheckWnd.ZF1 = a.ZF1;
                iCheckWnd.ZF2 = a.ZF2;
                iCheckWnd.LvKurz = a.LvKurz;
                iCheckWnd.LvLang = a.LvLang;

                // Article.Id is passed as EralId and BMK as BmkId. The write-back below reverses
                // this mapping.
                iCheckWnd.EralId = a.Id;
                iCheckWnd.BmkId = a.BMK;
                iCheckWnd.Spannung = a.Spannung;
                iCheckWnd.Strom = a.Strom;
                iCheckWnd.Leistung = a.Leistung;
                iCheckWnd.Schein = a.Schein;
                iCheckWnd.Einheit = a.Einheit;
                iCheckWnd.EP = a.EP;
                iCheckWnd.Bereich = a.Bereich;
                iCheckWnd.Positionsart = a.Positionsart;
                iCheckWnd.Datenart = a.Datenart;
                iCheckWnd.Datei1Pfad = a.Datei1Pfad;
                iCheckWnd.Datei1_Byte = a.Datei1_Byte;
                iCheckWnd.Datei2Pfad = a.Datei2Pfad;
                iCheckWnd.Datei2_Byte = a.Datei2_Byte;
                iCheckWnd.Datei3Pfad = a.Datei3Pfad;
                iCheckWnd.Datei3_Byte = a.Datei3_Byte;
                iCheckWnd.Datei4Pfad = a.Datei4Pfad;
                iCheckWnd.Funktion = a.Funktion;
                iCheckWnd.FX1 = a.FX1;
                iCheckWnd.FX2 = a.FX2;
                iCheckWnd.FX3 = a.FX3;
                iCheckWnd.FX4 = a.FX4;
                iCheckWnd.FX5 = a.FX5;
                iCheckWnd.FX6 = a.FX6;
                iCheckWnd.FX7 = a.FX7;
                iCheckWnd.FX8 = a.FX8;
                iCheckWnd.FX9 = a.FX9;
                iCheckWnd.FX10 = a.FX10;
                iCheckWnd.FX11 = a.FX11;
                iCheckWnd.FX12 = a.FX12;
                iCheckWnd.FX13 = a.FX13;
                iCheckWnd.FX14 = a.FX14;
                iCheckWnd.FX15 = a.FX15;

                // ProductWindow receives the copy by ref and runs modally. The write-back starts
                // only after it closes.
                ProductWindow l = new ProductWindow(ref iCheckWnd);
                l.ShowDialog();

                // Copies every DeviceData field back into the Article, including the file path and
                // _Byte fields and FX1 to FX15.
                articles[index].Bauseits = iCheckWnd.Bauseits;
                articles[index].Produktgruppe = iCheckWnd.Produktgruppe;
                articles[index].Hersteller = iCheckWnd.Hersteller;
                articles[index].HerstellerKurz = iCheckWnd.HerstellerKurz;
                articles[index].Lieferant = iCheckWnd.Lieferant;
                articles[index].Menge = iCheckWnd.Menge;
                articles[index].Sonstiges = iCheckWnd.Sonstiges;
                articles[index].Bemerkung = iCheckWnd.Bemerkung;
                articles[index].Bestellnummer = iCheckWnd.Bestellnummer;
                articles[index].EAN = iCheckWnd.EAN;
                articles[index].Bezeichnung = iCheckWnd.Bezeichnung;
                articles[index].Beschreibung = iCheckWnd.Beschreibung;
                articles[index].ZF1 = iCheckWnd.ZF1;
                articles[index].ZF2 = iCheckWnd.ZF2;
                articles[index].LvKurz = iCheckWnd.LvKurz;
                articles[index].LvLang = iCheckWnd.LvLang;
                articles[index].Id = iCheckWnd.EralId;
                articles[index].BMK = iCheckWnd.BmkId;
                articles[index].Spannung = iCheckWnd.Spannung;
                articles[index].Strom = iCheckWnd.Strom;
                articles[index].Leistung = iCheckWnd.Leistung;
                articles[index].Schein = iCheckWnd.Schein;
                articles[index].Einheit = iCheckWnd.Einheit;
                articles[index].EP = iCheckWnd.EP;
                articles[index].Bereich = iCheckWnd.Bereich;
                articles[index].Positionsart = iCheckWnd.Positionsart;
                articles[index].Datenart = iCheckWnd.Datenart;
                articles[index].Datei1Pfad = iCheckWnd.Datei1Pfad;
                articles[index].Datei1_Byte = iCheckWnd.Datei1_Byte;
                articles[index].Datei2Pfad = iCheckWnd.Datei2Pfad;
                articles[index].Datei2_Byte = iCheckWnd.Datei2_Byte;
                articles[index].Datei3Pfad = iCheckWnd.Datei3Pfad;
                articles[index].Datei3_Byte = iCheckWnd.Datei3_Byte;
                articles[index].Datei4Pfad = iCheckWnd.Datei4Pfad;
                articles[index].Funktion = iCheckWnd.Funktion;
                articles[index].FX1 = iCheckWnd.FX1;
                articles[index].FX2 = iCheckWnd.FX2;
                articles[index].FX3 = iCheckWnd.FX3;
                articles[index].FX4 = iCheckWnd.FX4;
                articles[index].FX5 = iCheckWnd.FX5;
                articles[index].FX6 = iCheckWnd.FX6;
                articles[index].FX7 = iCheckWnd.FX7;
                articles[index].FX8 = iCheckWnd.FX8;
                articles[index].FX9 = iCheckWnd.FX9;
                articles[index].FX10 = iCheckWnd.FX10;
                articles[index].FX11 = iCheckWnd.FX11;
                articles[index].FX12 = iCheckWnd.FX12;
                articles[index].FX13 = iCheckWnd.FX13;
                articles[index].FX14 = iCheckWnd.FX14;
                articles[index].FX15 = iCheckWnd.FX15;

                DevicesGrid.ItemsSource = null;
                DevicesGrid.ItemsSource = articles;
            }
        }

        /// <summary>
        /// Same flow as AddDevice, but the result becomes an AdditionalArticle in the materials
        /// list and materials grid.
        /// </summary>
        public void AddMaterial()
        {
            DeviceData cdCheckWnd = new DeviceData();
            cdCheckWnd.Bauseits = false;

            cdCheckWnd.Produktgruppe = "";
            cdCheckWnd.Hersteller = "";
            cdCheckWnd.HerstellerKurz = "";
            cdCheckWnd.Lieferant = "";

            // Same start values as for a device: Menge "1", both flags false, and all other
            // strings empty.
            cdCheckWnd.Menge = "1";
            cdCheckWnd.Sonstiges = "";
            cdCheckWnd.Bemerkung = "";
            cdCheckWnd.Bestellnummer = "";
            cdCheckWnd.EAN = "";
            cdCheckWnd.Bezeichnung = "";
            cdCheckWnd.Beschreibung = "";
            cdCheckWnd.ZF1 = "";
            cdCheckWnd.ZF2 = "";

            cdCheckWnd.LvKurz = "";
            cdCheckWnd.LvLang = "";
            cdCheckWnd.EralId = "";
            cdCheckWnd.BmkId = "";

            cdCheckWnd.Spannung = "";
            cdCheckWnd.Strom = "";
            cdCheckWnd.Leistung = "";

            cdCheckWnd.Schein = false;
            cdCheckWnd.Einheit = "";
            cdCheckWnd.EP = "";

            cdCheckWnd.Bereich = "";
            cdCheckWnd.Positionsart = "";
            cdCheckWnd.Datenart = "";


            cdCheckWnd.Datei1Pfad = "";
            cdCheckWnd.Datei1_Byte = "";
            cdCheckWnd.Datei2Pfad = "";
            cdCheckWnd.Datei2_Byte = "";
            cdCheckWnd.Datei3Pfad = "";
            cdCheckWnd.Datei3_Byte = "";
            cdCheckWnd.Datei4Pfad = "";

            cdCheckWnd.Funktion = "";
            cdCheckWnd.FX1 = "";
            cdCheckWnd.FX2 = "";
            cdCheckWnd.FX3 = "";
            cdCheckWnd.FX4 = "";
            cdCheckWnd.FX5 = "";
            cdCheckWnd.FX6 = "";
            cdCheckWnd.FX7 = "";
            cdCheckWnd.FX8 = "";
            cdCheckWnd.FX9 = "";
            cdCheckWnd.FX10 = "";
            cdCheckWnd.FX11 = "";
            cdCheckWnd.FX12 = "";
            cdCheckWnd.FX13 = "";
            cdCheckWnd.FX14 = "";
            cdCheckWnd.FX15 = "";

            // Materials reuse the device editor, so a material has the same set of fields as a
            // device.
            ProductWindow l = new ProductWindow(ref cdCheckWnd);
            l.ShowDialog();

            // Appends to additionalArticles, which is the caller's list. The new material is
            // therefore visible to the caller as well.
            List<AdditionalArticle> GridBaseCollection = additionalArticles;
            GridBaseCollection.Add(new AdditionalArticle
            {
                Id = cdCheckWnd.EralId,
                Bezeichnung = cdCheckWnd.Bezeichnung,
                Beschreibung = cdCheckWnd.Beschreibung,
                Produktgruppe = cdCheckWnd.Produktgruppe,
                Menge = cdCheckWnd.Menge,
                Hersteller = cdCheckWnd.Hersteller,
                HerstellerKurz = cdCheckWnd.HerstellerKurz,
                Lieferant = cdCheckWnd.Lieferant,
                Bestellnummer = cdCheckWnd.Bestellnummer,
                EAN = cdCheckWnd.EAN,
                BMK = cdCheckWnd.BmkId,
                Bemerkung = cdCheckWnd.Bemerkung,
                Sonstiges = cdCheckWnd.Sonstiges,
                LvKurz = cdCheckWnd.LvKurz,
                LvLang = cdCheckWnd.LvLang,
                ZF1 = cdCheckWnd.ZF1,
                ZF2 = cdCheckWnd.ZF2,
                Bauseits = cdCheckWnd.Bauseits,
                Spannung = cdCheckWnd.Spannung,
                Strom = cdCheckWnd.Strom,
                Leistung = cdCheckWnd.Leistung,
                Schein = cdCheckWnd.Schein,
                Einheit = cdCheckWnd.Einheit,
                EP = cdCheckWnd.EP,
                Bereich = cdCheckWnd.Bereich,
                Positionsart = cdCheckWnd.Positionsart,
                Datenart = cdCheckWnd.Datenart,
                Datei1Pfad = cdCheckWnd.Datei1Pfad,
                Datei1_Byte = cdCheckWnd.Datei1_Byte,
                Datei2Pfad = cdCheckWnd.Datei2Pfad,
                Datei2_Byte = cdCheckWnd.Datei2_Byte,
                Datei3Pfad = cdCheckWnd.Datei3Pfad,
                Datei3_Byte = cdCheckWnd.Datei3_Byte,
                Datei4Pfad = cdCheckWnd.Datei4Pfad,
                Funktion = cdCheckWnd.Funktion,
                FX1 = cdCheckWnd.FX1,
                FX2 = cdCheckWnd.FX2,
                FX3 = cdCheckWnd.FX3,
                FX4 = cdCheckWnd.FX4,
                FX5 = cdCheckWnd.FX5,
                FX6 = cdCheckWnd.FX6,
                FX7 = cdCheckWnd.FX7,
                FX8 = cdCheckWnd.FX8,
                FX9 = cdCheckWnd.FX9,
                FX10 = cdCheckWnd.FX10,
                FX11 = cdCheckWnd.FX11,
                FX12 = cdCheckWnd.FX12,
                FX13 = cdCheckWnd.FX13,
                FX14 = cdCheckWnd.FX14,
                FX15 = cdCheckWnd.FX15,
            });

            MaterialsGrid.ItemsSource = null;
            MaterialsGrid.ItemsSource = additionalArticles;
        }

        /// <summary>
        /// Mirror of EditDevice for the materials grid. It copies the fields out to DeviceData,
        /// edits them modally and writes them back by index.
        /// </summary>
        public void EditMaterial()
        {
            if (MaterialsGrid.SelectedItem != null)
            {
                int index = additionalArticles.IndexOf((AdditionalArticle)MaterialsGrid.SelectedItem);
                AdditionalArticle a = (AdditionalArticle)MaterialsGrid.SelectedItem;
                DeviceData iCheckWnd = new DeviceData();
                iCheckWnd.Bauseits = a.Bauseits;
                iCheckWnd.Produktgruppe = a.Produktgruppe;
                iCheckWnd.Hersteller = a.Hersteller;
                iCheckWnd.HerstellerKurz = a.HerstellerKurz;
                iCheckWnd.Lieferant = a.Lieferant;
                iCheckWnd.Menge = a.Menge;
                iCheckWnd.Sonstiges = a.Sonstiges;
                iCheckWnd.Bemerkung = a.Bemerkung;
                iCheckWnd.Bestellnummer = a.Bestellnummer;
                iCheckWnd.EAN = a.EAN;
                iCheckWnd.Bezeichnung = a.Bezeichnung;
                iCheckWnd.Beschreibung = a.Beschreibung;
                iCheckWnd.ZF1 = a.ZF1;
                iCheckWnd.ZF2 = a.ZF2;
                iCheckWnd.LvKurz = a.LvKurz;
                iCheckWnd.LvLang = a.LvLang;

                iCheckWnd.EralId = a.Id;
                iCheckWnd.BmkId = a.BMK;
                iCheckWnd.Spannung = a.Spannung;
                iCheckWnd.Strom = a.Strom;
                iCheckWnd.Leistung = a.Leistung;
                iCheckWnd.Schein = a.Schein;
                iCheckWnd.Einheit = a.Einheit;
                iCheckWnd.EP = a.EP;
                iCheckWnd.Bereich = a.Bereich;
                iCheckWnd.Positionsart = a.Positionsart;
                iCheckWnd.Datenart = a.Datenart;
                iCheckWnd.Datei1Pfad = a.Datei1Pfad;
                iCheckWnd.Datei1_Byte = a.Datei1_Byte;
                iCheckWnd.Datei2Pfad = a.Datei2Pfad;
                iCheckWnd.Datei2_Byte = a.Datei2_Byte;
                iCheckWnd.Datei3Pfad = a.Datei3Pfad;
                iCheckWnd.Datei3_Byte = a.Datei3_Byte;
                iCheckWnd.Datei4Pfad = a.Datei4Pfad;
                iCheckWnd.Funktion = a.Funktion;
                iCheckWnd.FX1 = a.FX1;
                iCheckWnd.FX2 = a.FX2;
                iCheckWnd.FX3 = a.FX3;
                iCheckWnd.FX4 = a.FX4;
                iCheckWnd.FX5 = a.FX5;
                iCheckWnd.FX6 = a.FX6;
                iCheckWnd.FX7 = a.FX7;
                iCheckWnd.FX8 = a.FX8;
                iCheckWnd.FX9 = a.FX9;
                iCheckWnd.FX10 = a.FX10;
                iCheckWnd.FX11 = a.FX11;
                iCheckWnd.FX12 = a.FX12;
                iCheckWnd.FX13 = a.FX13;
                iCheckWnd.FX14 = a.FX14;
                iCheckWnd.FX15 = a.FX15;


                // Opens the shared product editor on the copied fields and blocks until it closes.
                ProductWindow l = new ProductWindow(ref iCheckWnd);
                l.ShowDialog();

                // Writes every field back into the selected AdditionalArticle, with the same Id
                // and BMK mapping as for devices.
                additionalArticles[index].Bauseits = iCheckWnd.Bauseits;
                additionalArticles[index].Produktgruppe = iCheckWnd.Produktgruppe;
                additionalArticles[index].Hersteller = iCheckWnd.Hersteller;
                additionalArticles[index].HerstellerKurz = iCheckWnd.HerstellerKurz;
                additionalArticles[index].Lieferant = iCheckWnd.Lieferant;
                additionalArticles[index].Menge = iCheckWnd.Menge;
                additionalArticles[index].Sonstiges = iCheckWnd.Sonstiges;
                additionalArticles[index].Bemerkung = iCheckWnd.Bemerkung;
                additionalArticles[index].Bestellnummer = iCheckWnd.Bestellnummer;
                additionalArticles[index].EAN = iCheckWnd.EAN;
                additionalArticles[index].Bezeichnung = iCheckWnd.Bezeichnung;
                additionalArticles[index].Beschreibung = iCheckWnd.Beschreibung;
                additionalArticles[index].ZF1 = iCheckWnd.ZF1;
                additionalArticles[index].ZF2 = iCheckWnd.ZF2;
                additionalArticles[index].LvKurz = iCheckWnd.LvKurz;
                additionalArticles[index].LvLang = iCheckWnd.LvLang;
                additionalArticles[index].Id = iCheckWnd.EralId;
                additionalArticles[index].BMK = iCheckWnd.BmkId;
                additionalArticles[index].Spannung = iCheckWnd.Spannung;
                additionalArticles[index].Strom = iCheckWnd.Strom;
                additionalArticles[index].Leistung = iCheckWnd.Leistung;
                additionalArticles[index].Schein = iCheckWnd.Schein;
                additionalArticles[index].Einheit = iCheckWnd.Einheit;
                additionalArticles[index].EP = iCheckWnd.EP;
                additionalArticles[index].Bereich = iCheckWnd.Bereich;
                additionalArticles[index].Positionsart = iCheckWnd.Positionsart;
                additionalArticles[index].Datenart = iCheckWnd.Datenart;
                additionalArticles[index].Datei1Pfad = iCheckWnd.Datei1Pfad;
                additionalArticles[index].Datei1_Byte = iCheckWnd.Datei1_Byte;
                additionalArticles[index].Datei2Pfad = iCheckWnd.Datei2Pfad;
                additionalArticles[index].Datei2_Byte = iCheckWnd.Datei2_Byte;
                additionalArticles[index].Datei3Pfad = iCheckWnd.Datei3Pfad;
                additionalArticles[index].Datei3_Byte = iCheckWnd.Datei3_Byte;
                additionalArticles[index].Datei4Pfad = iCheckWnd.Datei4Pfad;
                additionalArticles[index].Funktion = iCheckWnd.Funktion;
                additionalArticles[index].FX1 = iCheckWnd.FX1;
                additionalArticles[index].FX2 = iCheckWnd.FX2;
                additionalArticles[index].FX3 = iCheckWnd.FX3;
                additionalArticles[index].FX4 = iCheckWnd.FX4;
                additionalArticles[index].FX5 = iCheckWnd.FX5;
                additionalArticles[index].FX6 = iCheckWnd.FX6;
                additionalArticles[index].FX7 = iCheckWnd.FX7;
                additionalArticles[index].FX8 = iCheckWnd.FX8;
                additionalArticles[index].FX9 = iCheckWnd.FX9;
                additionalArticles[index].FX10 = iCheckWnd.FX10;
                additionalArticles[index].FX11 = iCheckWnd.FX11;
                additionalArticles[index].FX12 = iCheckWnd.FX12;
                additionalArticles[index].FX13 = iCheckWnd.FX13;
                additionalArticles[index].FX14 = iCheckWnd.FX14;
                additionalArticles[index].FX15 = iCheckWnd.FX15;



                MaterialsGrid.ItemsSource = null;
                MaterialsGrid.ItemsSource = additionalArticles;
            }
        }

        private void Tab1_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditFunctionList();
        }

        private void Tab1_Export(object sender, RoutedEventArgs e)
        {
            ExportFunction();
        }

        private void Tab2_Bearbeiten(object sender, RoutedEventArgs e)
        {
            EditCableList();
        }

        private void Tab2_Funktion_Speichern(object sender, RoutedEventArgs e)
        {
            SaveCable();
        }

        /// <summary>
        /// Appends the selected cable as a "Row" element to the project XML file. Null text fields
        /// are set to "" first, because XAttribute does not accept a null value.
        /// </summary>
        public void SaveCable()
        {
            if (CablesGrid.SelectedItem != null)
            {
                try
                {
                    // The normalisation below works on the cable object in the list itself, so
                    // null fields stay empty strings in the grid afterwards too.
                    Cable iCheckWnd = CablesGrid.SelectedItem as Cable;

                    // Each check replaces one null field with "". Only the twelve string fields
                    // written as attributes are checked. Verbraucher is a bool and cannot be null.
                    if (iCheckWnd.Vorzeichen == null)
                    {
                        iCheckWnd.Vorzeichen = "";
                    }

                    if (iCheckWnd.Funktion == null)
                    {
                        iCheckWnd.Funktion = "";
                    }

                    if (iCheckWnd.StartPunkt == null)
                    {
                        iCheckWnd.StartPunkt = "";
                    }

                    if (iCheckWnd.Typ == null)
                    {
                        iCheckWnd.Typ = "";
                    }

                    if (iCheckWnd.Querschnitt == null)
                    {
                        iCheckWnd.Querschnitt = "";
                    }

                    if (iCheckWnd.Spannung == null)
                    {
                        iCheckWnd.Spannung = "";
                    }

                    if (iCheckWnd.Strom == null)
                    {
                        iCheckWnd.Strom = "";
                    }

                    if (iCheckWnd.Leistung == null)
                    {
                        iCheckWnd.Leistung = "";
                    }

                    if (iCheckWnd.Länge == null)
                    {
                        iCheckWnd.Länge = "";
                    }

                    if (iCheckWnd.Sonstiges == null)
                    {
                        iCheckWnd.Sonstiges = "";
                    }

                    if (iCheckWnd.Bemerkung == null)
                    {
                        iCheckWnd.Bemerkung = "";
                    }

                    if (iCheckWnd.Gruppe == null)
                    {
                        iCheckWnd.Gruppe = "";
                    }


                    // Zähler is written as an empty string rather than taken from the cable.
                    // Verbraucher is a bool, so XAttribute writes it as "true" or "false".
                    XElement child1 =
                                new XElement("Row", string.Empty,
                                new XAttribute("Vorzeichen", iCheckWnd.Vorzeichen),
                                new XAttribute("Zähler", ""),
                                new XAttribute("Funktion", iCheckWnd.Funktion),
                                new XAttribute("StartPunkt", iCheckWnd.StartPunkt),
                                new XAttribute("Typ", iCheckWnd.Typ),
                                new XAttribute("Querschnitt", iCheckWnd.Querschnitt),
                                new XAttribute("Spannung", iCheckWnd.Spannung),
                                new XAttribute("Strom", iCheckWnd.Strom),
                                new XAttribute("Leistung", iCheckWnd.Leistung),
                                new XAttribute("Länge", iCheckWnd.Länge),
                                new XAttribute("Bemerkung", iCheckWnd.Bemerkung),
                                new XAttribute("Sonstiges", iCheckWnd.Sonstiges),
                                new XAttribute("Gruppe", iCheckWnd.Gruppe),
                                new XAttribute("Verbraucher", iCheckWnd.Verbraucher)
                                );


                    // Loads the existing file first so the new row is added to what is already
                    // there. A failed load returns null after showing a message, and nothing is
                    // written.
                    XElement xml2 = ProjektRead();
                    if (xml2 == null)
                        return;


                    // The row goes at the end of the root's children. Saving the same cable twice
                    // therefore adds two identical rows.
                    xml2.Add(child1);
                    // Saves to the same path ProjektRead loaded from. The plain string
                    // concatenation relies on Workpath ending in a path separator. Any exception
                    // in this try block is caught and discarded without a message.
                    xml2.Save(AppEnvironment.GetCurrent().Workpath + "TCO_BV\\DB_TCO_BV.xml");
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Hands the cables field by ref to CableEditorWindow for list-wide editing, then rebinds
        /// the grid to whatever list the field holds afterwards.
        /// </summary>
        public void EditCableList()
        {
            CableEditorWindow l = new CableEditorWindow(ref cables);
            l.ShowDialog();

            CablesGrid.ItemsSource = null;
            CablesGrid.ItemsSource = cables;
        }

        /// <summary>
        /// Appends the selected function to the function-list XML file. The element name and
        /// several attribute names come from StringTable lookups.
        /// </summary>
        public void ExportFunction()
        {
            if (FunctionsGrid.SelectedItem != null)
            {
                try
                {
                    // Reads the row through its index in dataPoints, so the exported values are
                    // those of the list entry.
                    int index = dataPoints.IndexOf((DataPoint)FunctionsGrid.SelectedItem);
                    DataPoint a = dataPoints[index];

                    // The first two attributes are always written empty. None of these fields is
                    // normalised for null first, so a null value makes XAttribute throw, and the
                    // catch below ends the export with nothing saved.
                    XElement child1 =
                                new XElement(StringTable.GetString(1641624154), string.Empty,
                                new XAttribute(StringTable.GetString(1641622978), string.Empty),
                                new XAttribute(StringTable.GetString(1641613343), string.Empty),
                                new XAttribute(StringTable.GetString(1641613577), a.Art),
                                new XAttribute(StringTable.GetString(1641613571), a.Kommunikation),
                                new XAttribute("Funktion", a.Funktion),
                                new XAttribute(StringTable.GetString(1641613606), a.FunktionKurz),
                                new XAttribute("Vorzeichen", a.Vorzeichen),
                                new XAttribute("Zähler", a.Zähler),
                                new XAttribute(StringTable.GetString(1641614996), a.Signal),
                                new XAttribute("Typ", a.Typ),
                                new XAttribute("Sonstiges", a.Sonstiges),
                                new XAttribute("Bemerkung", a.Bemerkung),
                                new XAttribute(StringTable.GetString(1641624148), a.Funktion_Funktionsliste),
                                new XAttribute(StringTable.GetString(1641624142), a.Zusatzfeld)
                                );

                    // Loads the current function-list file. A null result means the load failed
                    // and was already reported, so the export stops.
                    XElement xml2 = FunktionslisteRead();
                    if (xml2 == null)
                        return;

                    xml2.Add(child1);
                    // Saves to the same StringTable-derived path that FunktionslisteRead loaded
                    // from, with the new element appended last.
                    xml2.Save(AppEnvironment.GetCurrent().Workpath + StringTable.GetString(1641650766));
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Passes the dataPoints field by ref to SignalListWindow for list-wide editing, then
        /// rebinds the functions grid to the field.
        /// </summary>
        public void EditFunctionList()
        {
            SignalListWindow l = new SignalListWindow(ref dataPoints);
            l.ShowDialog();

            FunctionsGrid.ItemsSource = null;
            FunctionsGrid.ItemsSource = dataPoints;
        }

        /// <summary>
        /// Loads the project XML file as an XElement. On any exception it shows a message box with
        /// the message as caption and the stack trace as text, then returns null. Callers must
        /// check for null.
        /// </summary>
        private XElement ProjektRead()
        {
            try
            {
                return XElement.Load(AppEnvironment.GetCurrent().Workpath + "TCO_BV\\DB_TCO_BV.xml");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.StackTrace, exc.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;
        }

        /// <summary>
        /// Same load-or-null pattern as ProjektRead, for the function-list file whose relative path
        /// comes from StringTable.
        /// </summary>
        private XElement FunktionslisteRead()
        {
            try
            {
                return XElement.Load(AppEnvironment.GetCurrent().Workpath + StringTable.GetString(1641650766));
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.StackTrace, exc.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;
        }



        /// <summary>
        /// With nothing selected a double-click does nothing. Otherwise it opens the function
        /// editor for the selected row.
        /// </summary>
        private void Window_DG_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (FunctionsGrid.SelectedItem == null)
                return;

            EditFunction();
        }



        /// <summary>
        /// Double-click on the cables grid opens EditCable when a cable is selected.
        /// </summary>
        private void Window_DG_MouseDoubleClick2(object sender, MouseButtonEventArgs e)
        {

            if (CablesGrid.SelectedItem == null)
                return;

            EditCable();
        }

        /// <summary>
        /// Double-click on the devices grid opens EditDevice when a device is selected.
        /// </summary>
        private void Window_DG_MouseDoubleClick3(object sender, MouseButtonEventArgs e)
        {
            if (DevicesGrid.SelectedItem == null)
                return;

            EditDevice();
        }

        /// <summary>
        /// Double-click on the materials grid opens EditMaterial when a material is selected.
        /// </summary>
        private void Window_DG_MouseDoubleClick4(object sender, MouseButtonEventArgs e)
        {
            if (MaterialsGrid.SelectedItem == null)
                return;

            EditMaterial();
        }

        /// <summary>
        /// Rebinds all four grids to their lists without clearing anything, unlike
        /// Tab1_Funktion_Neuladen. It makes the grids show changes made to the lists elsewhere.
        /// </summary>
        private void Tab3_Neuladen(object sender, RoutedEventArgs e)
        {
            FunctionsGrid.ItemsSource = null;
            FunctionsGrid.CanUserAddRows = false;
            FunctionsGrid.ItemsSource = dataPoints;

            CablesGrid.ItemsSource = null;
            CablesGrid.CanUserAddRows = false;
            CablesGrid.ItemsSource = cables;

            DevicesGrid.ItemsSource = null;
            DevicesGrid.CanUserAddRows = false;
            DevicesGrid.ItemsSource = articles;

            MaterialsGrid.ItemsSource = null;
            MaterialsGrid.CanUserAddRows = false;
            MaterialsGrid.ItemsSource = additionalArticles;
        }

        /// <summary>
        /// Delegates to Tab3_Neuladen, so both buttons rebind all four grids.
        /// </summary>
        private void Tab4_Neuladen(object sender, RoutedEventArgs e)
        {
            Tab3_Neuladen(sender, e);
        }

        /// <summary>
        /// Escape copies the six combo box texts into Defaults and then closes the window. Other
        /// keys are ignored.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Escape)
            {
                Defaults.Sign = SignComboBox.Text;
                Defaults.Counter = CounterComboBox.Text;
                Defaults.Kind = KindComboBox.Text;
                Defaults.Protocol = ProtocolComboBox.Text;
                Defaults.Type = TypeComboBox.Text;
                Defaults.Group = GroupComboBox.Text;

                // Close raises the window's Closing event, so a Closing handler such as
                // SaveDefaultsOnClosing still runs after the copy above.
                this.Close();
            }
        }
    }
}
