using System.Collections.Generic;
using System.Windows;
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
        public CableReviewDialog(ref List<ExcelExport_Kabel> source)
        {
            InitializeComponent();
            CableGrid.ItemsSource = source;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            CloseOnEscape(this, e);
        }

        /// <summary>The list windows close on Escape.</summary>
        internal static void CloseOnEscape(Window window, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                window.Close();
            }
        }
    }
}
