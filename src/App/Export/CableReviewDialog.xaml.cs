using System.Collections.Generic;
using System.Windows.Input;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Lists every cable of the selected document, in the order the caller sorted them, for
    /// review.
    /// </summary>
    public sealed partial class CableReviewDialog : MetroWindow
    {
        private List<ExcelExport_Kabel> cables = new List<ExcelExport_Kabel>();

        public CableReviewDialog(ref List<ExcelExport_Kabel> source)
        {
            InitializeComponent();
            cables = source;
            CableGrid.ItemsSource = cables;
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
