/*
 * Writes the child devices and channels of the tree item selected in ExportTree into a worksheet
 * of a workbook file. The click handler asks for a target path and replaces any file already there
 * with a copy of a workbook from the application's base directory. It then opens the copy with
 * EPPlus and writes one nine-row block per child device. Each block gets a filled first row and a
 * running number, plus either fixed labels or a header with one row per channel. Any exception
 * ends up in a message box, and the window is then reactivated and the cursor reset.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using MahApps.Metro.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace App.Export
{
	public sealed partial class ExportWindow : MetroWindow, System.Windows.Markup.IComponentConnector
	{
		private void ExportIoAssignment_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				CommonSaveFileDialog commonSaveFileDialog = new CommonSaveFileDialog();
				commonSaveFileDialog.Title = global::Resources.sj(1641622764);
				commonSaveFileDialog.InitialDirectory = AppSession.Instance().GetProjectFolder() + global::Resources.sj(1641615171);
				commonSaveFileDialog.AddToMostRecentlyUsedList = false;
				commonSaveFileDialog.DefaultDirectory = AppSession.Instance().GetProjectFolder() + global::Resources.sj(1641615171);
				commonSaveFileDialog.EnsureFileExists = false;
				commonSaveFileDialog.EnsurePathExists = true;
				commonSaveFileDialog.EnsureReadOnly = false;
				commonSaveFileDialog.EnsureValidNames = true;
				commonSaveFileDialog.ShowPlacesList = true;
				commonSaveFileDialog.DefaultExtension = global::Resources.sj(1641628249);
				commonSaveFileDialog.DefaultFileName = global::Resources.sj(1641648866);
				commonSaveFileDialog.Filters.Add(new CommonFileDialogFilter(global::Resources.sj(1641628287), global::Resources.sj(1641628562)));
				// Cancelling skips all file work and goes straight to GC.Collect, Activate and the
				// cursor reset.
				if (commonSaveFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
				{
					Mouse.OverrideCursor = Cursors.Wait;
					// File.Copy without the overwrite flag throws when the destination exists, so
					// an existing file is deleted first.
					if (File.Exists(commonSaveFileDialog.FileName))
					{
						File.Delete(commonSaveFileDialog.FileName);
					}
					File.Copy(ContextHolder.GetCurrent().GetBaseDirectory() + global::Resources.sj(1641648661), commonSaveFileDialog.FileName);
					// The package wraps the copied file, and Save below writes the filled
					// worksheet back to that same path.
					ExcelPackage excelPackage = new ExcelPackage(new FileInfo(commonSaveFileDialog.FileName));
					try
					{
						DeviceTreeItem selectedItem = ExportTree.SelectedItem as DeviceTreeItem;
						ExcelWorksheet excelWorksheet = excelPackage.Workbook.Worksheets[global::Resources.sj(1641647767)];
						// Each array holds ten resource keys that resolve to column names. They
						// line up by index with the ten channel values built below, so left and
						// right channels share one layout in separate column sets.
						int[] leftColumns = { 1641628609, 1641628665, 1641614540, 1641628657, 1641614433, 1641628649, 1641628641, 1641628441, 1641628433, 1641628425 };
						int[] rightColumns = { 1641628473, 1641628465, 1641628457, 1641628449, 1641628505, 1641628497, 1641628489, 1641628481, 1641628537, 1641613101 };
						// num is the running device number starting at 1. num2 is the first row of
						// the current block, starting at row 5 and advancing by 9 per device, so
						// blocks start at rows 5, 14, 23 and so on.
						int num = 1;
						int num2 = 5;
						foreach (DeviceTreeItem item in selectedItem.Items)
						{
							System.Drawing.Color color = System.Drawing.ColorTranslator.FromHtml(global::Resources.sj(1641647751));
							// Fills the range between the two resolved column names on the block's
							// first row.
							excelWorksheet.Cells[global::Resources.sj(1641624516) + num2 + global::Resources.sj(1641647797) + num2].Style.Fill.PatternType = ExcelFillStyle.Solid;
							excelWorksheet.Cells[global::Resources.sj(1641624516) + num2 + global::Resources.sj(1641647797) + num2].Style.Fill.BackgroundColor.SetColor(color);
							// The running number goes one row below the block's first row.
							excelWorksheet.Cells[global::Resources.sj(1641624516) + (num2 + 1)].Value = num.ToString();

							string art = item.Art;
							string header = null;
							int leftCount = 0;
							int rightCount = 0;
							// The first two types write their title and fixed labels directly and
							// leave header null, so no channel rows are written for them. A type
							// that matches no branch gets only the fill and the number.
							if (art == global::Resources.sj(1641648678))
							{
								excelWorksheet.Cells[global::Resources.sj(1641624516) + num2].Value = global::Resources.sj(1641648766);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 1)].Value = global::Resources.sj(1641648747);
							}
							else if (art == global::Resources.sj(1641648714))
							{
								excelWorksheet.Cells[global::Resources.sj(1641624516) + num2].Value = global::Resources.sj(1641649044);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 1)].Value = global::Resources.sj(1641649039);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 2)].Value = global::Resources.sj(1641649078);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 3)].Value = global::Resources.sj(1641649114);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 4)].Value = global::Resources.sj(1641649092);
								excelWorksheet.Cells[global::Resources.sj(1641628665) + (num2 + 5)].Value = global::Resources.sj(1641649134);
							}
							else if (art == global::Resources.sj(1641648037))
							{
								header = global::Resources.sj(1641648919);
								leftCount = 6;
								rightCount = 6;
							}
							else if (art == global::Resources.sj(1641648077))
							{
								header = global::Resources.sj(1641648902);
								leftCount = 4;
								rightCount = 4;
							}
							else if (art == global::Resources.sj(1641648116))
							{
								header = global::Resources.sj(1641648948);
								leftCount = 4;
								rightCount = 4;
							}
							else if (art == global::Resources.sj(1641647898))
							{
								header = global::Resources.sj(1641648929);
								leftCount = 4;
								rightCount = 4;
							}
							else if (art == global::Resources.sj(1641647886))
							{
								header = global::Resources.sj(1641648988);
								leftCount = 8;
								rightCount = 8;
							}
							else if (art == global::Resources.sj(1641647923))
							{
								header = global::Resources.sj(1641648968);
								leftCount = 8;
								rightCount = 8;
							}
							else if (art == global::Resources.sj(1641647964))
							{
								header = global::Resources.sj(1641649016);
								leftCount = 8;
								rightCount = 8;
							}
							else if (art == global::Resources.sj(1641647937))
							{
								header = global::Resources.sj(1641649012);
								// Unequal sides read twelve channels, eight on the left and four
								// on the right.
								leftCount = 8;
								rightCount = 4;
							}
							else if (art == global::Resources.sj(1641647978))
							{
								header = global::Resources.sj(1641649012);
								leftCount = 8;
								rightCount = 4;
							}
							else if (art == global::Resources.sj(1641647253))
							{
								header = global::Resources.sj(1641648996);
								leftCount = 8;
								rightCount = 4;
							}

							// Only the branches that set header reach the per-channel loop.
							if (header != null)
							{
								excelWorksheet.Cells[global::Resources.sj(1641624516) + num2].Value = header;
								for (int side = 0; side < 2; side++)
								{
									int count = side == 0 ? leftCount : rightCount;
									int[] columns = side == 0 ? leftColumns : rightColumns;
									for (int m = 0; m < count; m++)
									{
										// Right-side channels follow the left ones in item.Items.
										// With leftCount 8 and rightCount 4, side 1 reads indexes
										// 8 to 11, so the item needs at least leftCount plus
										// rightCount children.
										DeviceTreeItem channel = item.Items[side * leftCount + m] as DeviceTreeItem;
										object[] values = new object[]
										{
											channel.IO,
											channel.AnlageBeschreibung,
											channel.Anlage,
											channel.Betriebsmittel_Vorzeichen + channel.Betriebsmittel_Zähler,
											channel.Betriebsmittel_Funktionstext,
											BmkBuilder.RenderTokensFull(BmkConstants.VorBmkItem, BmkConstants.BmkItem, channel.Anlage, channel.Gewerk, channel.Betriebsmittel_Vorzeichen, channel.Betriebsmittel_Zähler, channel.Betriebsmittel_Funktionstext, channel.Betriebsmittel_TechnischeAngabe, channel.Betriebsmittel_Graviertext, channel.Betriebsmittel_Montageort, channel.Vorzeichen, channel.Zähler, channel.Kommunikation, channel.Art, channel.Typ, channel.Funktion, channel.FunktionKurz, channel.Signal, channel.Bemerkung, channel.Sonstiges, channel.ZF_1, channel.ZF_2),
											channel.Vorzeichen,
											channel.Zähler,
											channel.Funktion,
											channel.FunktionKurz
										};
										for (int c = 0; c < columns.Length; c++)
										{
											// Both sides write to rows num2+1 to num2+count. With
											// num2 5 and count 8 that is rows 6 to 13, ending just
											// before the next block at row 14.
											excelWorksheet.Cells[global::Resources.sj(columns[c]) + (num2 + m + 1)].Value = values[c];
										}
									}
								}
							}
							num2 += 9;
							num++;
						}
						excelPackage.Save();
					}
					finally
					{
						// Disposal runs even when writing throws, and the exception then reaches
						// the outer catch.
						excelPackage.Dispose();
					}
				}
				GC.Collect();
			}
			catch (Exception ex)
			{
				// The stack trace is shown as the message text and the exception message as the
				// caption.
				Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Runs after success, cancel and error alike, so the wait cursor set after the dialog
			// is always cleared.
			Activate();
			Mouse.OverrideCursor = null;
		}
	}
}
