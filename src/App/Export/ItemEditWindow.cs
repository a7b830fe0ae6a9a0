/*
 * Edit dialog that opens with fixed default texts. On closing, or on Escape, it copies the name,
 * description and function boxes into the EditItemData received in the constructor.
 */
namespace App.Export
{
    public sealed partial class ItemEditWindow : MahApps.Metro.Controls.MetroWindow
    {
        private EditItemData item = new EditItemData();

        public ItemEditWindow(ref EditItemData editItem)
        {
            InitializeComponent();
            this.NameBox.Text = StringTable.sj(1641630388);
            this.DescriptionBox.Text = string.Empty;
            this.FunctionBox.Text = StringTable.sj(1641656319);
            // The boxes keep their defaults and never show the existing values of editItem.
            this.item = editItem;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.item.Name = this.NameBox.Text;
            this.item.Beschreibung = this.DescriptionBox.Text;
            this.item.SetControlType(this.FunctionBox.Text);
        }

        private void MetroWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // Escape stores the values and then calls Close. Close raises Window_Closing,
                // which stores the same values again, so Escape does not discard edits.
                this.item.Name = this.NameBox.Text;
                this.item.Beschreibung = this.DescriptionBox.Text;
                this.item.SetControlType(this.FunctionBox.Text);
                this.Close();
            }
        }
    }
}
