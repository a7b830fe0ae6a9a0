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
        private List<ExcelExport_Artikel> articles = new List<ExcelExport_Artikel>();

        public ExportPreviewWindow(ref List<ExcelExport_Artikel> source)
        {
            InitializeComponent();
            articles = source;
            ArticleGrid.ItemsSource = articles;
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
