/*
 * Lets the user pick a folder, then copies the files attached to the article rows of the selected
 * tree entry into that folder, sorted into subfolders per manufacturer and file function. Two
 * article lists are loaded from the same project file. Each row is tagged with the data of the
 * parent entry that owns its page, and placeholder tokens in its four file paths are resolved to
 * real folders. The two lists are then merged and each path is copied. Failures while loading or
 * copying are swallowed step by step, so the export goes on with whatever rows and files still
 * work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using DiagramDesigner.Klassen;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Xceed.Wpf.Toolkit;

namespace App.Export
{
	public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Click handler that runs the whole export in one pass on the UI thread, with a wait
		/// cursor while it works; nothing happens if the dialog is cancelled.
		/// </summary>
		private void ChooseFolderAndExport(object sender, RoutedEventArgs e)
		{
			// Configured as a single-folder picker, with the same resource path used as both the
			// initial and the default directory.
			CommonOpenFileDialog dialog = new CommonOpenFileDialog();
			dialog.Title = Resources.GetString(1641664983);
			dialog.IsFolderPicker = true;
			dialog.InitialDirectory = Resources.GetString(1641622296);
			dialog.AddToMostRecentlyUsedList = false;
			dialog.AllowNonFileSystemItems = false;
			dialog.DefaultDirectory = Resources.GetString(1641622296);
			dialog.EnsureFileExists = true;
			dialog.EnsurePathExists = true;
			dialog.EnsureReadOnly = false;
			dialog.EnsureValidNames = true;
			dialog.Multiselect = false;
			dialog.ShowPlacesList = true;
			// Only an Ok result starts the export, so cancelling leaves the cursor and the files
			// untouched.
			if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
			{
				// The wait cursor is cleared after the outer try/catch, so it is reset both on
				// success and after the error box has been shown.
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				try
				{
					// If the selection is not a DocumentTreeItem this is null; the first access to
					// GuidItem then throws inside the load blocks below, both lists stay out of
					// allArticles, and nothing is copied.
					DocumentTreeItem selectedItem = ItemTree.SelectedItem as DocumentTreeItem;
					// Every target path below is built by plain string concatenation on this
					// prefix, so it must end in a form that can be joined directly to a
					// manufacturer name.
					string exportFolder = dialog.FileName + Resources.GetString(1641650667);
					if (!File.Exists(exportFolder))
					{
						// Directory.CreateDirectory does nothing when the folder already exists,
						// so running the export again into the same place is harmless here.
						Directory.CreateDirectory(Path.GetDirectoryName(exportFolder));
					}
					// Collects the rows of both loaders; only rows whose load block finished
					// without an exception are added.
					List<ExcelExport_Artikel> allArticles = new List<ExcelExport_Artikel>();
					try
					{
						// The article file is located in the project folder by the GUID of the
						// selected tree entry. LoadArticles is expected to fill articleRows, which the
						// following loops read.
						LoadArticles(AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + Resources.GetString(1641615227));
						// Walks the direct children of the selected entry; only children whose
						// FunktionItem equals the resource value are treated as owners of pages.
						foreach (DocumentTreeItem anlageItem in selectedItem.Items)
						{
							if (anlageItem.FunktionItem == Resources.GetString(1641613312))
							{
								foreach (DocumentTreeItem pageItem in anlageItem.Items)
								{
									// Every row is compared against every page, so the cost grows
									// with pages times rows, and a row whose SeitenID matches no
									// page keeps the values it was loaded with.
									foreach (ExcelExport_Artikel article in articleRows)
									{
										// The match is by the page GUID's string form, so SeitenID
										// must hold the GUID in the same format that Guid.ToString
										// produces.
										if (pageItem.GuidItem.ToString() == article.SeitenID)
										{
											article.Anlage = anlageItem.NameItem;
											article.AnlageBeschreibung = anlageItem.BeschreibungItem;
											article.Gewerk = anlageItem.AnlageGewerk;
										}
									}
								}
							}
						}
						// Resolves placeholder tokens in the four attachment paths to absolute
						// paths before anything is copied; each path is handled independently.
						foreach (ExcelExport_Artikel article in articleRows)
						{
							// Paths of two characters or fewer, including empty ones, count as no
							// attachment and are left as they are; a null path would throw here
							// and drop the whole list.
							if (article.Datei1Pfad.Length > 2)
							{
								// The data-folder token is replaced first and the project-folder
								// token second, so a path that holds both tokens gets both
								// replaced.
								if (article.Datei1Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei1Pfad = article.Datei1Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei1Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei1Pfad = article.Datei1Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							// Same two replacements as for the first path, applied to the second
							// attachment path.
							if (article.Datei2Pfad.Length > 2)
							{
								if (article.Datei2Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei2Pfad = article.Datei2Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei2Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei2Pfad = article.Datei2Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							// Same two replacements, applied to the third attachment path.
							if (article.Datei3Pfad.Length > 2)
							{
								if (article.Datei3Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei3Pfad = article.Datei3Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei3Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei3Pfad = article.Datei3Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							// Same two replacements, applied to the fourth attachment path.
							if (article.Datei4Pfad.Length > 2)
							{
								if (article.Datei4Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei4Pfad = article.Datei4Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei4Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei4Pfad = article.Datei4Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
						}
						// Reached only if loading, tagging and path resolution all succeeded; any
						// exception before this point leaves this list out of the export.
						allArticles.AddRange(articleRows);
					}
					catch
					{
					}
					try
					{
						// Second list, loaded from the same path as the first; its rows then go
						// through the same tagging and path resolution, this time on articles2.
						LoadArticles2(AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641615171) + selectedItem.GuidItem.ToString() + Resources.GetString(1641615227));
						// Same parent-entry tagging as for articleRows, matching each row's
						// SeitenID against the page GUIDs.
						foreach (DocumentTreeItem anlageItem in selectedItem.Items)
						{
							if (anlageItem.FunktionItem == Resources.GetString(1641613312))
							{
								foreach (DocumentTreeItem pageItem in anlageItem.Items)
								{
									foreach (ExcelExport_Artikel article in articles2)
									{
										if (pageItem.GuidItem.ToString() == article.SeitenID)
										{
											article.Anlage = anlageItem.NameItem;
											article.AnlageBeschreibung = anlageItem.BeschreibungItem;
											article.Gewerk = anlageItem.AnlageGewerk;
										}
									}
								}
							}
						}
						// Same placeholder resolution for all four paths of each row in articles2.
						foreach (ExcelExport_Artikel article in articles2)
						{
							if (article.Datei1Pfad.Length > 2)
							{
								if (article.Datei1Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei1Pfad = article.Datei1Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei1Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei1Pfad = article.Datei1Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							if (article.Datei2Pfad.Length > 2)
							{
								if (article.Datei2Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei2Pfad = article.Datei2Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei2Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei2Pfad = article.Datei2Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							if (article.Datei3Pfad.Length > 2)
							{
								if (article.Datei3Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei3Pfad = article.Datei3Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei3Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei3Pfad = article.Datei3Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
							if (article.Datei4Pfad.Length > 2)
							{
								if (article.Datei4Pfad.Contains(Resources.GetString(1641649891)))
								{
									string dataPath = ContextHolder.GetCurrent().GetDataFolder() + Resources.GetString(1641650556);
									article.Datei4Pfad = article.Datei4Pfad.Replace(Resources.GetString(1641649891), dataPath);
								}
								if (article.Datei4Pfad.Contains(Resources.GetString(1641650539)))
								{
									string projectPath = AppSession.GetInstance().GetProjectFolder() + Resources.GetString(1641650556);
									article.Datei4Pfad = article.Datei4Pfad.Replace(Resources.GetString(1641650539), projectPath);
								}
							}
						}
						// Added after the first list's rows, so when two rows point to the same
						// target file, a row from the first list is copied first.
						allArticles.AddRange(articles2);
					}
					catch
					{
					}
					// Copies up to four attachments per row, each in its own try block, so one
					// missing or locked source file skips only that copy.
					foreach (ExcelExport_Artikel article in allArticles)
					{
						// Uses the same two-character threshold as the path resolution to decide
						// whether this attachment exists.
						if (article.Datei1Pfad.Length > 2)
						{
							try
							{
								string manufacturer = string.Empty;
								string fileFunction = string.Empty;
								// A one-character manufacturer that contains the resource value is
								// swapped for a fallback name; the next line also maps an empty
								// name to that fallback, so the folder name is never empty.
								manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641628641) : article.Hersteller);
								manufacturer = ((manufacturer.Length > 0) ? manufacturer : Resources.GetString(1641628641));
								// The file function follows the same rule, with its own fallback
								// name: a single matching character or an empty value both become
								// that fallback.
								fileFunction = ((article.Datei1Funktion.Length == 1 && article.Datei1Funktion.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641614433) : article.Datei1Funktion);
								fileFunction = ((fileFunction.Length > 0) ? fileFunction : Resources.GetString(1641614433));
								// Target layout is exportFolder, then the manufacturer, then the
								// file function, each followed by the same separator resource, and
								// finally the source file name.
								string targetFolder = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171);
								string targetFile = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171) + Path.GetFileName(article.Datei1Pfad);
								// CreateDirectory is called on the parent of targetFolder and has
								// no effect when that folder already exists.
								if (!File.Exists(targetFolder))
								{
									Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
								}
								// An existing target is never overwritten, so of several
								// attachments with the same file name under the same manufacturer
								// and function, only the first one reached is copied.
								if (!File.Exists(targetFile))
								{
									File.Copy(article.Datei1Pfad, targetFile);
								}
							}
							catch
							{
							}
						}
						// Second attachment, using the row's manufacturer with the second file
						// function.
						if (article.Datei2Pfad.Length > 2)
						{
							try
							{
								string manufacturer = string.Empty;
								string fileFunction = string.Empty;
								manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641628641) : article.Hersteller);
								manufacturer = ((manufacturer.Length > 0) ? manufacturer : Resources.GetString(1641628641));
								fileFunction = ((article.Datei2Funktion.Length == 1 && article.Datei2Funktion.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641614433) : article.Datei2Funktion);
								fileFunction = ((fileFunction.Length > 0) ? fileFunction : Resources.GetString(1641614433));
								string targetFolder = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171);
								string targetFile = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171) + Path.GetFileName(article.Datei2Pfad);
								if (!File.Exists(targetFolder))
								{
									Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
								}
								if (!File.Exists(targetFile))
								{
									File.Copy(article.Datei2Pfad, targetFile);
								}
							}
							catch
							{
							}
						}
						// Third attachment, handled the same way with the third file function.
						if (article.Datei3Pfad.Length > 2)
						{
							try
							{
								string manufacturer = string.Empty;
								string fileFunction = string.Empty;
								manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641628641) : article.Hersteller);
								manufacturer = ((manufacturer.Length > 0) ? manufacturer : Resources.GetString(1641628641));
								fileFunction = ((article.Datei3Funktion.Length == 1 && article.Datei3Funktion.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641614433) : article.Datei3Funktion);
								fileFunction = ((fileFunction.Length > 0) ? fileFunction : Resources.GetString(1641614433));
								string targetFolder = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171);
								string targetFile = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171) + Path.GetFileName(article.Datei3Pfad);
								if (!File.Exists(targetFolder))
								{
									Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
								}
								if (!File.Exists(targetFile))
								{
									File.Copy(article.Datei3Pfad, targetFile);
								}
							}
							catch
							{
							}
						}
						// The fourth attachment is the last step for a row, so an absent path
						// simply moves on to the next row.
						if (!(article.Datei4Pfad.Length > 2))
						{
							continue;
						}
						// Fourth attachment, handled the same way with the fourth file function.
						try
						{
							string manufacturer = string.Empty;
							string fileFunction = string.Empty;
							manufacturer = ((article.Hersteller.Length == 1 && article.Hersteller.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641628641) : article.Hersteller);
							manufacturer = ((manufacturer.Length > 0) ? manufacturer : Resources.GetString(1641628641));
							fileFunction = ((article.Datei4Funktion.Length == 1 && article.Datei4Funktion.Contains(Resources.GetString(1641629598))) ? Resources.GetString(1641614433) : article.Datei4Funktion);
							fileFunction = ((fileFunction.Length > 0) ? fileFunction : Resources.GetString(1641614433));
							string targetFolder = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171);
							string targetFile = exportFolder + manufacturer + Resources.GetString(1641615171) + fileFunction + Resources.GetString(1641615171) + Path.GetFileName(article.Datei4Pfad);
							if (!File.Exists(targetFolder))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(targetFolder));
							}
							if (!File.Exists(targetFile))
							{
								File.Copy(article.Datei4Pfad, targetFile);
							}
						}
						catch
						{
						}
					}
				}
				catch (Exception ex)
				{
					// Errors not caught by the inner blocks are shown with the exception message
					// as the caption and the stack trace as the text; no partial copies are
					// undone.
					Xceed.Wpf.Toolkit.MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				System.Windows.Input.Mouse.OverrideCursor = null;
			}
		}
	}
}
