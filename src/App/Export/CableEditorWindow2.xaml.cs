/*
 * Window that edits one CableData: the constructor copies each field into a text box or the
 * consumer check box, and the Closing handler copies every control back into the same object held
 * in data. The edits therefore land in whatever the constructor was given, and no other step
 * writes them.
 */
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Edits one cable. The caller's CableData is kept and written back on close, by any route;
    /// the caller then copies it into its cable list.
    /// </summary>
    public sealed partial class CableEditorWindow2 : MetroWindow
    {
        /// <summary>
        /// The constructor replaces this initial instance with the one passed in, and every read
        /// and write below goes to that one.
        /// </summary>
        private CableData data = new CableData();

        public CableEditorWindow2(ref CableData source)
        {
            // This must run first, because it creates the boxes from the XAML and they are null
            // before it.
            InitializeComponent();
            data = source;
            SignBox.Text = data.Vorzeichen;
            CounterBox.Text = data.Zähler;
            FunctionBox.Text = data.Funktion;
            StartPointBox.Text = data.Id;
            TypeBox.Text = data.Typ;
            CrossSectionBox.Text = data.Querschnitt;
            VoltageBox.Text = data.Spannung;
            CurrentBox.Text = data.Strom;
            PowerBox.Text = data.Leistung;
            LengthBox.Text = data.Länge;
            RemarkBox.Text = data.Bemerkung;
            MiscBox.Text = data.Sonstiges;
            CableGroupBox.Text = data.Gruppe;
            ConsumerCheck.IsChecked = data.Verbraucher;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            data.Vorzeichen = SignBox.Text;
            data.Zähler = CounterBox.Text;
            data.Funktion = FunctionBox.Text;
            data.Id = StartPointBox.Text;
            data.Typ = TypeBox.Text;
            data.Querschnitt = CrossSectionBox.Text;
            data.Spannung = VoltageBox.Text;
            data.Strom = CurrentBox.Text;
            data.Leistung = PowerBox.Text;
            data.Länge = LengthBox.Text;
            data.Bemerkung = RemarkBox.Text;
            data.Sonstiges = MiscBox.Text;
            data.Gruppe = CableGroupBox.Text;
            // IsChecked is a bool?, so an indeterminate (null) state is stored as false.
            data.Verbraucher = ConsumerCheck.IsChecked == true;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Close raises Closing, so Escape keeps the edits rather than dropping them.
                this.Close();
            }
        }
    }
}
