/*
 * Edits an EditItemData owned by the caller: its values fill four text boxes, and on closing, or
 * on Escape, the box texts are written back into that same object, with the detail box going
 * through SetVorBmk.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
	public sealed partial class EditItemWindow : MetroWindow
	{
		private EditItemData item = new EditItemData();

		public EditItemWindow(ref EditItemData itemInfo)
		{
			this.InitializeComponent();
			item = itemInfo;
			nameTextBox.Text = item.Name;
			descriptionTextBox.Text = item.Beschreibung;
			bmkTextBox.Text = item.BMK;
			detailTextBox.Text = item.GetVorBmk();
		}

		private void OnWindowClosing(object sender, CancelEventArgs e)
		{
			item.Name = nameTextBox.Text;
			item.Beschreibung = descriptionTextBox.Text;
			item.BMK = bmkTextBox.Text;
			item.SetVorBmk(detailTextBox.Text);
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				item.Name = nameTextBox.Text;
				item.Beschreibung = descriptionTextBox.Text;
				item.BMK = bmkTextBox.Text;
				item.SetVorBmk(detailTextBox.Text);
				this.Close();
			}
		}
	}
}
