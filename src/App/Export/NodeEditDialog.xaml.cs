using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Edits the name of a function node and which signal kinds (AA, AE, BA, BE, ZE) it
    /// carries. The caller's NameDialogData is kept and written back on close, by any route.
    /// </summary>
    public sealed partial class NodeEditDialog : MetroWindow
    {
        private NameDialogData data = new NameDialogData();

        public NodeEditDialog(ref NameDialogData source)
        {
            InitializeComponent();
            data = source;
            NameBox.Text = data.Bezeichnung;
            AnalogOutputCheck.IsChecked = data.AnalogOutput();
            AnalogInputCheck.IsChecked = data.AnalogInput();
            BinaryOutputCheck.IsChecked = data.BinaryOutput();
            BinaryInputCheck.IsChecked = data.BinaryInput();
            CounterInputCheck.IsChecked = data.CounterInput();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            data.Bezeichnung = NameBox.Text;
            data.AnalogOutput(AnalogOutputCheck.IsChecked == true);
            data.AnalogInput(AnalogInputCheck.IsChecked == true);
            data.BinaryOutput(BinaryOutputCheck.IsChecked == true);
            data.BinaryInput(BinaryInputCheck.IsChecked == true);
            data.CounterInput(CounterInputCheck.IsChecked == true);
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
