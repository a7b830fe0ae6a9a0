/*
 * Shows a list of cables as grid rows, one per distinct Sonstiges value, and writes the rows the
 * user ticks as free-text annotations onto the first page of a PDF the user picks. The constructor
 * fills the grid through LoadCables, which merges the incoming cables into CableRow objects held
 * in rows. The user ticks rows or uses select-all, and may switch callout mode with the highlight
 * button. The export handler then reads rows and calloutEnabled to build one annotation per ticked
 * row, and saves the PDF back to the same path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;
using Spire.Pdf;
using System.Drawing;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using Spire.Pdf.Annotations;
using Spire.Pdf.Graphics;
using DiagramDesigner.Klassen;

namespace App.Export
{
	public sealed partial class CableListWindow : MetroWindow
	{
		/// <summary>
		/// Grid row for one distinct BMK value. Kabel holds the text of every cable merged into it,
		/// and LineCount holds how many there are; the export uses that count to size the
		/// annotation box.
		/// </summary>
		public sealed class CableRow
		{
			private bool select;

			private string bmk;

			private string funktion;

			private string kabel;

			private int lineCount;

			public bool Select
			{
				get
				{
					return select;
				}
				set
				{
					select = value;
				}
			}

			public string BMK
			{
				get
				{
					return bmk;
				}
				set
				{
					bmk = value;
				}
			}

			public string Funktion
			{
				get
				{
					return funktion;
				}
				set
				{
					funktion = value;
				}
			}

			public string Kabel
			{
				get
				{
					return kabel;
				}
				set
				{
					kabel = value;
				}
			}

			public int LineCount
			{
				get
				{
					return lineCount;
				}
				set
				{
					lineCount = value;
				}
			}
		}

		/// <summary>
		/// OnExportClick reads this for each annotation. Only OnHighlightClick changes it, and it
		/// starts false, so exports are plain boxes until the button is pressed.
		/// </summary>
		private bool calloutEnabled;

		private List<ExcelExport_Kabel> cables = new List<ExcelExport_Kabel>();

		/// <summary>
		/// Backing list of the grid. It raises no change events, so code that changes it resets
		/// ItemsSource afterwards.
		/// </summary>
		private List<CableRow> rows = new List<CableRow>();

		public CableListWindow(ref List<ExcelExport_Kabel> cableList)
		{
			this.InitializeComponent();
			// Sets the Spire license from a resource string before this window creates any PDF
			// object.
			Spire.License.LicenseProvider.SetLicenseKey(global::Resources.sj(1641652229));
			// Keeps the caller's list instance; nothing here writes back through the ref
			// parameter.
			cables = cableList;
			cableGrid.ItemsSource = null;
			cableGrid.CanUserAddRows = false;
			cableGrid.AutoGenerateColumns = false;
			LoadCables();
		}

		public void OnWindowClosing(object sender, CancelEventArgs e)
		{
		}

		private void OnWindowClosed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Groups cables by Sonstiges in input order. For example, three cables with the same
		/// Sonstiges give one row with LineCount 3, and its Kabel holds three entries joined by the
		/// separator resource. rows is not cleared first, so a second call adds onto the rows
		/// already there.
		/// </summary>
		public void LoadCables()
		{
			try
			{
				foreach (ExcelExport_Kabel item in cables)
				{
					string bmk = item.Sonstiges;
					if (!rows.Exists((CableRow x) => x.BMK == bmk))
					{
						rows.Add(new CableRow
						{
							Select = false,
							BMK = bmk,
							Funktion = item.Betriebsmittel_Funktionstext,
							Kabel = item.Vorzeichen + item.Zähler + global::Resources.sj(1641654788) + item.Typ + global::Resources.sj(1641629598) + item.Querschnitt,
							LineCount = 1
						});
					}
					else
					{
						// Appends this cable, after a separator, to the first row with the same
						// BMK. The Exists check above guarantees that row is present, so First
						// cannot throw here.
						rows.First((CableRow x) => x.BMK == bmk).Kabel = rows.First((CableRow x) => x.BMK == bmk).Kabel + global::Resources.sj(1641629590) + item.Vorzeichen + item.Zähler + global::Resources.sj(1641654788) + item.Typ + global::Resources.sj(1641629598) + item.Querschnitt;
						rows.First((CableRow x) => x.BMK == bmk).LineCount++;
					}
				}
				// Setting null first makes the grid drop the list and read it again, since the
				// list itself gives no change notice.
				cableGrid.ItemsSource = null;
				cableGrid.ItemsSource = rows;
			}
			catch (Exception ex)
			{
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void OnWindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
			}
		}

		private void OnExportClick(object sender, RoutedEventArgs e)
		{
			// Commits a pending checkbox edit so that Select holds the latest ticks before rows is
			// read.
			cableGrid.CommitEdit();
			cableGrid.BeginEdit();
			try
			{
				Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog commonOpenFileDialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
				commonOpenFileDialog.Title = global::Resources.sj(1641654845);
				commonOpenFileDialog.IsFolderPicker = false;
				commonOpenFileDialog.InitialDirectory = global::Resources.sj(1641622296);
				commonOpenFileDialog.AddToMostRecentlyUsedList = true;
				commonOpenFileDialog.AllowNonFileSystemItems = false;
				commonOpenFileDialog.DefaultDirectory = global::Resources.sj(1641622296);
				commonOpenFileDialog.EnsureFileExists = true;
				commonOpenFileDialog.EnsurePathExists = true;
				commonOpenFileDialog.EnsureReadOnly = false;
				commonOpenFileDialog.EnsureValidNames = true;
				commonOpenFileDialog.Multiselect = false;
				commonOpenFileDialog.ShowPlacesList = true;
				commonOpenFileDialog.Filters.Add(new CommonFileDialogFilter(global::Resources.sj(1641622319), global::Resources.sj(1641654819)));
				if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					PdfFreeTextAnnotation pdfFreeTextAnnotation = null;
					int num = 0;
					// The file chosen here is opened, and SaveToFile later overwrites it in place.
					string text = new FileInfo(commonOpenFileDialog.FileName).ToString();
					PdfDocument pdfDocument = new PdfDocument(text);
					// Only the first page receives annotations. A file with no pages throws here,
					// and the error ends in the message box below.
					PdfPageBase pdfPageBase = pdfDocument.Pages[0];
					num = 0;
					foreach (CableRow item in rows)
					{
						// The x offset grows by 10 for every row, ticked or not, so each box keeps
						// its grid position. For example, ticked third and fifth rows land at x 30
						// and x 50.
						num += 10;
						if (item.Select)
						{
							// The height is 25 plus 13 for each merged cable. With LineCount 2 the
							// box is 150 by 51, placed at (x, 40).
							pdfFreeTextAnnotation = new PdfFreeTextAnnotation(new RectangleF(num, 40f, 150f, 25 + item.LineCount * 13));
							pdfFreeTextAnnotation.Text = item.BMK + global::Resources.sj(1641629590) + item.Funktion + global::Resources.sj(1641629590) + item.Kabel;
							PdfFont font = new PdfFont(PdfFontFamily.TimesRoman, 10f);
							PdfAnnotationBorder border = new PdfAnnotationBorder(2f);
							if (calloutEnabled)
							{
								// The callout runs from the origin through (50, 25) to (x, 40),
								// the corner of the box.
								pdfFreeTextAnnotation.CalloutLines = new PointF[3]
								{
							new PointF(0f, 0f),
							new PointF(50f, 25f),
							new PointF(num, 40f)
								};
								pdfFreeTextAnnotation.AnnotationIntent = PdfAnnotationIntent.FreeTextCallout;
							}
							pdfFreeTextAnnotation.Font = font;
							pdfFreeTextAnnotation.Border = border;
							pdfFreeTextAnnotation.BorderColor = System.Drawing.Color.Red;
							pdfFreeTextAnnotation.LineEndingStyle = PdfLineEndingStyle.ROpenArrow;
							pdfFreeTextAnnotation.Color = System.Drawing.Color.Yellow;
							pdfFreeTextAnnotation.TextMarkupColor = System.Drawing.Color.Black;
							pdfFreeTextAnnotation.Opacity = 0.8f;
							pdfPageBase.AnnotationsWidget.Add(pdfFreeTextAnnotation);
						}
					}
					pdfDocument.SaveToFile(text, FileFormat.PDF);
					// Records the exported path, with the current time, in the session's recent
					// files list.
					List<RecentFileEntry> recentFiles = AppSession.Instance().GetRecentFiles();
					RecentFile recentFile = new RecentFile
					{
						Pfad = text
					};
					recentFile.SetTimestamp(DateTime.Now);
					recentFiles.Add(recentFile);
					GC.Collect();
				}
			}
			catch (Exception ex)
			{
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Runs after the try/catch, so the wait cursor is cleared on success, on cancel and on
			// failure alike.
			Mouse.OverrideCursor = null;
			this.Activate();
		}

		private void OnSelectAllClick(object sender, RoutedEventArgs e)
		{
			foreach (CableRow item in rows)
			{
				item.Select = true;
			}
			cableGrid.ItemsSource = null;
			cableGrid.ItemsSource = rows;
		}

		private void OnRowEditEnding(object sender, System.Windows.Controls.DataGridRowEditEndingEventArgs e)
		{
		}

		/// <summary>
		/// Toggles callout mode and shows the state on the button background, which is transparent
		/// when the mode is off.
		/// </summary>
		private void OnHighlightClick(object sender, RoutedEventArgs e)
		{
			if (calloutEnabled)
			{
				highlightButton.Background = System.Windows.Media.Brushes.Transparent;
				calloutEnabled = false;
			}
			else
			{
				highlightButton.Background = (SolidColorBrush)new BrushConverter().ConvertFrom(global::Resources.sj(1641654864));
				calloutEnabled = true;
			}
		}
	}
}
