/*
 * A dialog with two text boxes that accept only integers, writing their values into an
 * EditItemData when it closes. Typed text matching the pattern is swallowed. On closing, or on
 * Escape, each box is parsed as an Int32 and stored back as text, with a preset default when
 * parsing fails.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace App.Export
{
	/// <summary>
	/// Interaktionslogik für ObjektEigenschaftFensterRrTie_UDT.xaml
	/// </summary>
	public sealed partial class NumericInputWindow : MetroWindow
	{
		private EditItemData itemData = new EditItemData();

		public NumericInputWindow(ref EditItemData data)
		{
			InitializeComponent();
			NameTextBox.Text = StringTable.sj(1641621515);
			DescriptionTextBox.Text = StringTable.sj(1641629022);
			itemData = data;
		}

		private void NumberInput_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			Regex regex = new Regex(StringTable.sj(1641652169));
			// Setting Handled to true discards the typed text, so input matching this pattern
			// never reaches the text box.
			e.Handled = regex.IsMatch(e.Text);
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// Parsing round-trips the text, so "007" is stored as "7". Empty, non-numeric or
				// out-of-range input throws and falls back to the default.
				itemData.Name = Convert.ToInt32(this.NameTextBox.Text).ToString();
			}
			catch
			{
				itemData.Name = StringTable.sj(1641621515);
			}
			try
			{
				itemData.Beschreibung = Convert.ToInt32(this.DescriptionTextBox.Text).ToString();
			}
			catch
			{
				itemData.Beschreibung = StringTable.sj(1641621515);
			}
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				try
				{
					itemData.Name = Convert.ToInt32(this.NameTextBox.Text).ToString();
				}
				catch
				{
					itemData.Name = StringTable.sj(1641621515);
				}
				try
				{
					itemData.Beschreibung = Convert.ToInt32(this.DescriptionTextBox.Text).ToString();
				}
				catch
				{
					itemData.Beschreibung = StringTable.sj(1641621515);
				}
				Close();
			}
		}
	}
}
