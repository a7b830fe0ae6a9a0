using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Asks for the name of a label or channel. The caller's NameDialogData is kept and its
    /// Bezeichnung written back on close, by any route.
    /// </summary>
    public sealed partial class LabelEditDialog : MetroWindow
    {
        private NameDialogData data = new NameDialogData();

        public LabelEditDialog(ref NameDialogData source)
        {
            InitializeComponent();
            data = source;
            NameBox.Text = data.Bezeichnung;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            data.Bezeichnung = NameBox.Text;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
