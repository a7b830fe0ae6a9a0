/*
 * Loads an RTF string into a rich text box for display and closes the window on Escape.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace App.Export
{
	/// <summary>
	/// Interaktionslogik für ObjektEigenschaftFensterTextInRtf.xaml
	/// </summary>
	public sealed partial class RtfViewerWindow : MetroWindow
	{
		public RtfViewerWindow(string rtf)
		{
			InitializeComponent();
			// Any failure while loading is swallowed, leaving the box with whatever content it was
			// initialised with.
			try
			{
				// The string is encoded as UTF-8 and loaded as RTF over the whole document range,
				// replacing its content.
				using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(rtf)))
				{
					TextRange textRange = new TextRange(RtfTextBox.Document.ContentStart, RtfTextBox.Document.ContentEnd);
					textRange.Load(memoryStream, DataFormats.Rtf);
				}
			}
			catch
			{
			}
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Close();
			}
		}
	}
}
