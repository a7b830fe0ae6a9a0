/*
 * Loads nineteen header fields of an InspectionForm into text boxes and copies them back when the
 * window closes. The constructor and Window_Closing pair each box with the same form member, so
 * both lists must be changed together when a field is added. Escape closes the window through
 * Close, which runs the same closing step.
 */
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Edits the header fields of an inspection sheet. The caller's InspectionForm is kept and
    /// written back on close, by any route.
    /// </summary>
    public sealed partial class EntryEditorWindow : MetroWindow
    {
        /// <summary>
        /// The constructor replaces this initial instance with the caller's object, so the initial
        /// instance is never read.
        /// </summary>
        private InspectionForm form = new InspectionForm();

        public EntryEditorWindow(ref InspectionForm data)
        {
            InitializeComponent();
            // From here on, the writes in Window_Closing go to the object the caller passed in.
            // The boxes can only be filled after InitializeComponent has created them.
            form = data;
            CompanyBox.Text = form.IspErstellerFirma;
            CustomerBox.Text = form.IspKunde;
            ProjectBox.Text = form.IspProjekt;
            CommissionBox.Text = form.IspKommission;
            DrawingNumberBox.Text = form.IspZeichnungsnummer;
            NoteBox.Text = form.IspHinweis;
            CreatorBox.Text = form.IspErsteller;
            CreatedDateBox.Text = form.IspErstellerDatum;
            CheckerBox.Text = form.IspGeprüft;
            CheckedDateBox.Text = form.IspGeprüftDatum;
            Change1Box.Text = form.IspÄnderung1;
            Change1DateBox.Text = form.IspÄnderungDatum1;
            Change1NameBox.Text = form.IspÄnderungName1;
            Change2Box.Text = form.IspÄnderung2;
            Change2DateBox.Text = form.IspÄnderungDatum2;
            Change2NameBox.Text = form.IspÄnderungName2;
            Change3Box.Text = form.IspÄnderung3;
            Change3DateBox.Text = form.IspÄnderungDatum3;
            Change3NameBox.Text = form.IspÄnderungName3;
        }

        /// <summary>
        /// Copies every box back without checks and never sets Cancel. Closing cannot be refused,
        /// and edited text is kept whichever way the window is closed.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            form.IspErstellerFirma = CompanyBox.Text;
            form.IspKunde = CustomerBox.Text;
            form.IspProjekt = ProjectBox.Text;
            form.IspKommission = CommissionBox.Text;
            form.IspZeichnungsnummer = DrawingNumberBox.Text;
            form.IspHinweis = NoteBox.Text;
            form.IspErsteller = CreatorBox.Text;
            form.IspErstellerDatum = CreatedDateBox.Text;
            form.IspGeprüft = CheckerBox.Text;
            form.IspGeprüftDatum = CheckedDateBox.Text;
            form.IspÄnderung1 = Change1Box.Text;
            form.IspÄnderungDatum1 = Change1DateBox.Text;
            form.IspÄnderungName1 = Change1NameBox.Text;
            form.IspÄnderung2 = Change2Box.Text;
            form.IspÄnderungDatum2 = Change2DateBox.Text;
            form.IspÄnderungName2 = Change2NameBox.Text;
            form.IspÄnderung3 = Change3Box.Text;
            form.IspÄnderungDatum3 = Change3DateBox.Text;
            form.IspÄnderungName3 = Change3NameBox.Text;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape offers no way to discard edits: Close raises Closing, which stores the
            // current box contents.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
