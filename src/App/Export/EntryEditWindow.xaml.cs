/*
 * Edit dialog for an EditItemData object. The constructor fills the name, description and BMK
 * boxes with preset resource texts and leaves the extra box empty, without reading values from the
 * passed object. It keeps that object in itemData. On closing, or when Escape is pressed, the box
 * contents are written back into it, with the extra text going through SetRemark.
 */
using System.Data.SQLite;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Export
{
    /// <summary>
    /// Interaktionslogik für EntryEditWindow.xaml
    /// </summary>
    public sealed partial class EntryEditWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region [-----private Deklarationen-----]

        private EditItemData itemData = new EditItemData();

        #endregion

        #region Konstruktor

        /// <summary>
        /// Startet einen neuen EntryEditWindow-Dialog.
        /// </summary>
        /// <param name="data">Objekt vom Typ "EditItemData" als ref-Parameter. Darin befinden sich alle projektbezogenen Daten.</param>
        public EntryEditWindow(ref EditItemData data)
        {
            InitializeComponent();
            this.NameBox.Text = global::Resources.GetString(1641656201);
            this.DescriptionBox.Text = global::Resources.GetString(1641656197);
            this.BmkBox.Text = global::Resources.GetString(1641656201);
            this.ExtraBox.Text = string.Empty;
            // The object is only stored here, not read; its fields are overwritten with the box
            // contents when the window closes.
            this.itemData = data;
        }

        #endregion

        #region [-----Events und Ereignisroutinen-----]

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.itemData.Name = NameBox.Text;
            this.itemData.Beschreibung = DescriptionBox.Text;
            this.itemData.BMK = BmkBox.Text;
            this.itemData.SetRemark(ExtraBox.Text);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape saves the current box contents into itemData before closing, so it keeps the
            // edits rather than discarding them.
            if (e.Key == Key.Escape)
            {
                this.itemData.Name = NameBox.Text;
                this.itemData.Beschreibung = DescriptionBox.Text;
                this.itemData.BMK = BmkBox.Text;
                this.itemData.SetRemark(ExtraBox.Text);
                this.Close();
            }
        }

        #endregion
    }
}
