/*
 * Edits one EditItemData in a dialog. The constructor copies the item's name, description, BMK and
 * the GetAnlageGewerk value into four text boxes, and Window_Closing writes the box texts back,
 * the last one through SetAnlageGewerk. Escape also writes them back before closing.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Export
{
    public partial class ItemEditorWindow2 : MetroWindow
    {
        EditItemData item = new EditItemData();
        public ItemEditorWindow2(ref EditItemData source)
        {
            InitializeComponent();
            item = source;
            NameBox.Text = item.Name;
            DescriptionBox.Text = item.Beschreibung;
            BmkBox.Text = item.BMK;
            ValueBox.Text = item.GetAnlageGewerk();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            item.Name = NameBox.Text;
            item.Beschreibung = DescriptionBox.Text;
            item.BMK = BmkBox.Text;
            item.SetAnlageGewerk(ValueBox.Text);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Escape)
            {
                item.Name = NameBox.Text;
                item.Beschreibung = DescriptionBox.Text;
                item.BMK = BmkBox.Text;
                item.SetAnlageGewerk(ValueBox.Text);
                // Close raises Closing, so Window_Closing writes the same four values a second
                // time.
                this.Close();
            }
        }
    }
}
