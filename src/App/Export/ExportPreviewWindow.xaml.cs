using System.Collections.Generic;
using System.Windows.Input;
using DiagramDesigner.Klassen;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Shows the articles of an export before it is written. FX1 to FX4 hold the state of the
    /// four attached files that the caller worked out (found, missing or none).
    /// </summary>
    public sealed partial class ExportPreviewWindow : MetroWindow
    {
        public ExportPreviewWindow(ref List<ExcelExport_Artikel> source)
        {
            InitializeComponent();
            ArticleGrid.ItemsSource = source;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            CableReviewDialog.CloseOnEscape(this, e);
        }
    }
}
