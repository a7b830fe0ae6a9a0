/*
 * Edits one FunctionData record through twelve combo boxes. The constructor first shows each of
 * the record's twelve text fields in its combo. It then fills the pick lists of eight combos from
 * the DataRepository singleton; the counter, kind, communication and type combos get no list.
 * Closing the window copies every combo's text back into the record, and Escape only closes, so
 * edits are kept either way.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Export
{
    public partial class SignalEditorWindow : MetroWindow
    {
        FunctionData data = new FunctionData();
        public SignalEditorWindow(ref FunctionData source)
        {
            InitializeComponent();
            data = source;
            SignCombo.Text = data.Vorzeichen;
            CounterCombo.Text = data.Zähler;
            KindCombo.Text = data.Art;
            CommunicationCombo.Text = data.Kommunikation;
            TypeCombo.Text = data.Typ;
            FunctionCombo.Text = data.Funktion;
            ShortFunctionCombo.Text = data.FunktionKurz;
            RemarkCombo.Text = data.Bemerkung;
            MiscCombo.Text = data.Sonstiges;
            FunctionListCombo.Text = data.Funktion_Funktionsliste;
            ExtraFieldCombo.Text = data.Zusatzfeld;
            SignalCombo.Text = data.Signal;
            // Pick lists are assigned after the texts. FunctionListCombo takes its entries from
            // GetVersions, while the other seven use the GetVdi lists.
            SignCombo.ItemsSource = DataRepository.Instance().GetVdiNis();
            FunctionCombo.ItemsSource = DataRepository.Instance().GetVdi11();
            ShortFunctionCombo.ItemsSource = DataRepository.Instance().GetVdi12();
            RemarkCombo.ItemsSource = DataRepository.Instance().GetVdi13();
            MiscCombo.ItemsSource= DataRepository.Instance().GetVdi14();
            FunctionListCombo.ItemsSource = DataRepository.Instance().GetVersions();
            ExtraFieldCombo.ItemsSource = DataRepository.Instance().GetVdi16();
            SignalCombo.ItemsSource = DataRepository.Instance().GetVdi17();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            data.Vorzeichen = SignCombo.Text;
            data.Zähler = CounterCombo.Text;
            data.Art = KindCombo.Text;
            data.Kommunikation = CommunicationCombo.Text;
            data.Funktion = FunctionCombo.Text;
            data.FunktionKurz = ShortFunctionCombo.Text;
            data.Typ = TypeCombo.Text;
            data.Bemerkung = RemarkCombo.Text;
            data.Sonstiges= MiscCombo.Text;
            data.Funktion_Funktionsliste = FunctionListCombo.Text;
            data.Zusatzfeld = ExtraFieldCombo.Text;
            data.Signal = SignalCombo.Text;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape does not discard edits: Close raises Closing, which writes all twelve
                // combo texts back to data.
                this.Close();
            }
        }
    }
}
