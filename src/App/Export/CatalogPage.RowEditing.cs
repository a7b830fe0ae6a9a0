/*
 * Loads two XML documents from the application's base directory and handles clicks that add or
 * remove rows in the page's data grids. Each grid is tied to one collection field. An Add handler
 * appends a blank row to that collection. A Remove handler deletes the grid's selected item. Both
 * then detach the collection from the grid and attach it again as its ItemsSource, so the grid
 * shows the change. Thirty-seven handler pairs edit GridRow lists that hold only a Name, one pair
 * edits ProductGroupRecord rows and one edits DescriptionRow rows; the numbers in handler,
 * collection and grid names do not line up, so each pairing must be read from the method body.
 */
using Microsoft.Win32;
using Rhetos.Utilities;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;

namespace App.Export
{
	public sealed partial class CatalogPage : Page, IComponentConnector
	{
		/// <summary>
		/// Parses the attributes file into an XElement tree held entirely in memory. Any failure,
		/// such as a missing file, unreadable path or malformed XML, is reported to the user, and
		/// null is returned instead of an exception.
		/// </summary>
		private XElement LoadPrimaryDocument()
		{
			try
			{
				// The directory string is joined to the file name without adding a separator, so
				// GetBaseDirectory() must return a path that already ends with one. Otherwise the load looks
				// for a file beside the intended folder and fails.
				return XElement.Load(ContextHolder.GetCurrent().GetBaseDirectory() + "reach_checkliste_attributes.xml");
			}
			catch (Exception ex)
			{
				// The stack trace becomes the message body and the exception message becomes the
				// caption. The Hand icon shows the box as an error, and the only button is OK.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Reached only after the catch block has shown its message, so a caller must treat
			// null as a failed load and not dereference the result.
			return null;
		}

		/// <summary>
		/// Works the same way as LoadPrimaryDocument but reads the devices file: it returns the
		/// parsed root element, or null after showing an error box.
		/// </summary>
		private XElement LoadSecondaryDocument()
		{
			try
			{
				// This uses the same directory rule as the attributes file: GetBaseDirectory() must end with a
				// path separator, because none is inserted here.
				return XElement.Load(ContextHolder.GetCurrent().GetBaseDirectory() + "reach_checkliste_geraete.xml");
			}
			catch (Exception ex)
			{
				// Body and caption are the same as in the primary loader, so the two failures can
				// only be told apart by the file name inside the exception text.
				MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
			// Null reaches the caller whenever loading or parsing threw, so callers need the same
			// null check as for the primary document.
			return null;
		}

		/// <summary>
		/// Deletes the row selected in DataGrid01 from Rows23, then rebinds the grid. If nothing is
		/// selected, the handler does nothing.
		/// </summary>
		private void RemoveNameRow01(object A_0, RoutedEventArgs A_1)
		{
			// With no selection there is nothing to remove. This check keeps the cast below from
			// running on a null SelectedItem.
			if (DataGrid01.SelectedItem != null)
			{
				try
				{
					// The cast throws if the selected item is not a GridRow. The empty catch below
					// then swallows it, and the collection and the grid stay as they were. Remove
					// takes out the first entry that compares equal to the selection.
					Rows23.Remove((GridRow)DataGrid01.SelectedItem);
					// Setting ItemsSource to null first makes the next line a real change of the
					// property. Reassigning the same instance alone would not, so the grid would
					// not rebuild its rows and could keep showing the deleted row.
					DataGrid01.ItemsSource = null;
					DataGrid01.ItemsSource = Rows23;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Appends a blank GridRow to Rows23 and rebinds DataGrid01 so the new row appears at the
		/// end of the grid, ready to edit.
		/// </summary>
		private void AddNameRow01(object A_0, RoutedEventArgs A_1)
		{
			// The new row's Name starts as an empty string rather than null, so anything that
			// reads or writes the name gets a real string.
			Rows23.Add(new GridRow
			{
				Name = string.Empty
			});
			// Same detach and reattach as in the Remove handler; without it the grid would not
			// list the appended row.
			DataGrid01.ItemsSource = null;
			DataGrid01.ItemsSource = Rows23;
		}

		/// <summary>
		/// Same steps as RemoveNameRow01, for the selection in DataGrid02 and the list Rows24.
		/// </summary>
		private void RemoveNameRow02(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid02.SelectedItem != null)
			{
				try
				{
					Rows24.Remove((GridRow)DataGrid02.SelectedItem);
					DataGrid02.ItemsSource = null;
					DataGrid02.ItemsSource = Rows24;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Adds a blank row to Rows24 and refreshes DataGrid02.
		/// </summary>
		private void AddNameRow02(object A_0, RoutedEventArgs A_1)
		{
			Rows24.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid02.ItemsSource = null;
			DataGrid02.ItemsSource = Rows24;
		}

		/// <summary>
		/// From this pair on, the Add handler comes first in the file. The grid-to-list offset
		/// stays the same: DataGrid03 uses Rows25.
		/// </summary>
		private void AddNameRow03(object A_0, RoutedEventArgs A_1)
		{
			Rows25.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid03.ItemsSource = null;
			DataGrid03.ItemsSource = Rows25;
		}

		private void RemoveNameRow03(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid03.SelectedItem != null)
			{
				try
				{
					Rows25.Remove((GridRow)DataGrid03.SelectedItem);
					DataGrid03.ItemsSource = null;
					DataGrid03.ItemsSource = Rows25;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow04(object A_0, RoutedEventArgs A_1)
		{
			Rows26.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid04.ItemsSource = null;
			DataGrid04.ItemsSource = Rows26;
		}

		private void RemoveNameRow04(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid04.SelectedItem != null)
			{
				try
				{
					Rows26.Remove((GridRow)DataGrid04.SelectedItem);
					DataGrid04.ItemsSource = null;
					DataGrid04.ItemsSource = Rows26;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid05 is bound to Rows27, keeping the offset of twenty-two between grid and list
		/// numbers that holds for grids 01 to 15.
		/// </summary>
		private void AddNameRow05(object A_0, RoutedEventArgs A_1)
		{
			Rows27.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid05.ItemsSource = null;
			DataGrid05.ItemsSource = Rows27;
		}

		private void RemoveNameRow05(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid05.SelectedItem != null)
			{
				try
				{
					Rows27.Remove((GridRow)DataGrid05.SelectedItem);
					DataGrid05.ItemsSource = null;
					DataGrid05.ItemsSource = Rows27;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow06(object A_0, RoutedEventArgs A_1)
		{
			Rows28.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid06.ItemsSource = null;
			DataGrid06.ItemsSource = Rows28;
		}

		private void RemoveNameRow06(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid06.SelectedItem != null)
			{
				try
				{
					Rows28.Remove((GridRow)DataGrid06.SelectedItem);
					DataGrid06.ItemsSource = null;
					DataGrid06.ItemsSource = Rows28;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid07 pairs with Rows29; the handlers are the same as the earlier pairs except for
		/// these two names.
		/// </summary>
		private void AddNameRow07(object A_0, RoutedEventArgs A_1)
		{
			Rows29.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid07.ItemsSource = null;
			DataGrid07.ItemsSource = Rows29;
		}

		private void RemoveNameRow07(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid07.SelectedItem != null)
			{
				try
				{
					Rows29.Remove((GridRow)DataGrid07.SelectedItem);
					DataGrid07.ItemsSource = null;
					DataGrid07.ItemsSource = Rows29;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow08(object A_0, RoutedEventArgs A_1)
		{
			Rows30.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid08.ItemsSource = null;
			DataGrid08.ItemsSource = Rows30;
		}

		private void RemoveNameRow08(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid08.SelectedItem != null)
			{
				try
				{
					Rows30.Remove((GridRow)DataGrid08.SelectedItem);
					DataGrid08.ItemsSource = null;
					DataGrid08.ItemsSource = Rows30;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid09 pairs with Rows31.
		/// </summary>
		private void AddNameRow09(object A_0, RoutedEventArgs A_1)
		{
			Rows31.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid09.ItemsSource = null;
			DataGrid09.ItemsSource = Rows31;
		}

		private void RemoveNameRow09(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid09.SelectedItem != null)
			{
				try
				{
					Rows31.Remove((GridRow)DataGrid09.SelectedItem);
					DataGrid09.ItemsSource = null;
					DataGrid09.ItemsSource = Rows31;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow10(object A_0, RoutedEventArgs A_1)
		{
			Rows32.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid10.ItemsSource = null;
			DataGrid10.ItemsSource = Rows32;
		}

		private void RemoveNameRow10(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid10.SelectedItem != null)
			{
				try
				{
					Rows32.Remove((GridRow)DataGrid10.SelectedItem);
					DataGrid10.ItemsSource = null;
					DataGrid10.ItemsSource = Rows32;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid11 pairs with Rows33.
		/// </summary>
		private void AddNameRow11(object A_0, RoutedEventArgs A_1)
		{
			Rows33.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid11.ItemsSource = null;
			DataGrid11.ItemsSource = Rows33;
		}

		private void RemoveNameRow11(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid11.SelectedItem != null)
			{
				try
				{
					Rows33.Remove((GridRow)DataGrid11.SelectedItem);
					DataGrid11.ItemsSource = null;
					DataGrid11.ItemsSource = Rows33;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow12(object A_0, RoutedEventArgs A_1)
		{
			Rows34.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid12.ItemsSource = null;
			DataGrid12.ItemsSource = Rows34;
		}

		private void RemoveNameRow12(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid12.SelectedItem != null)
			{
				try
				{
					Rows34.Remove((GridRow)DataGrid12.SelectedItem);
					DataGrid12.ItemsSource = null;
					DataGrid12.ItemsSource = Rows34;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid13 pairs with Rows35.
		/// </summary>
		private void AddNameRow13(object A_0, RoutedEventArgs A_1)
		{
			Rows35.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid13.ItemsSource = null;
			DataGrid13.ItemsSource = Rows35;
		}

		private void RemoveNameRow13(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid13.SelectedItem != null)
			{
				try
				{
					Rows35.Remove((GridRow)DataGrid13.SelectedItem);
					DataGrid13.ItemsSource = null;
					DataGrid13.ItemsSource = Rows35;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow14(object A_0, RoutedEventArgs A_1)
		{
			Rows36.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid14.ItemsSource = null;
			DataGrid14.ItemsSource = Rows36;
		}

		private void RemoveNameRow14(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid14.SelectedItem != null)
			{
				try
				{
					Rows36.Remove((GridRow)DataGrid14.SelectedItem);
					DataGrid14.ItemsSource = null;
					DataGrid14.ItemsSource = Rows36;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Last pair of the first run: DataGrid15 uses Rows37, the highest-numbered GridRow list.
		/// </summary>
		private void AddNameRow15(object A_0, RoutedEventArgs A_1)
		{
			Rows37.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid15.ItemsSource = null;
			DataGrid15.ItemsSource = Rows37;
		}

		private void RemoveNameRow15(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid15.SelectedItem != null)
			{
				try
				{
					Rows37.Remove((GridRow)DataGrid15.SelectedItem);
					DataGrid15.ItemsSource = null;
					DataGrid15.ItemsSource = Rows37;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Appends a ProductGroupRecord to ProductGroupRows and rebinds DataGrid16, the one grid in
		/// this range whose rows are not GridRow.
		/// </summary>
		private void AddProductGroupRow(object A_0, RoutedEventArgs A_1)
		{
			// All sixteen text properties, Produktgruppe plus ExtraField1 to ExtraField15, start
			// as empty strings, so none of the new row's cells holds null.
			ProductGroupRows.Add(new ProductGroupRecord
			{
				Produktgruppe = string.Empty,
				ExtraField1 = string.Empty,
				ExtraField2 = string.Empty,
				ExtraField3 = string.Empty,
				ExtraField4 = string.Empty,
				ExtraField5 = string.Empty,
				ExtraField6 = string.Empty,
				ExtraField7 = string.Empty,
				ExtraField8 = string.Empty,
				ExtraField9 = string.Empty,
				ExtraField10 = string.Empty,
				ExtraField11 = string.Empty,
				ExtraField12 = string.Empty,
				ExtraField13 = string.Empty,
				ExtraField14 = string.Empty,
				ExtraField15 = string.Empty
			});
			// Detach and reattach so the grid picks up the appended record, as in the GridRow
			// handlers.
			DataGrid16.ItemsSource = null;
			DataGrid16.ItemsSource = ProductGroupRows;
		}

		/// <summary>
		/// Removes the record selected in DataGrid16 from ProductGroupRows. As in the other Remove
		/// handlers, an empty selection does nothing and a failed cast or removal is swallowed.
		/// </summary>
		private void RemoveProductGroupRow(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid16.SelectedItem != null)
			{
				try
				{
					// The selection is cast to ProductGroupRecord, not GridRow. If the grid holds
					// a different item type, the cast throws and the catch leaves the list
					// unchanged.
					ProductGroupRows.Remove((ProductGroupRecord)DataGrid16.SelectedItem);
					DataGrid16.ItemsSource = null;
					DataGrid16.ItemsSource = ProductGroupRows;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The numbering restarts here. Handler 16 works on DataGrid17 and Rows01, so from now on
		/// the grid number is one above the list number and one above the handler number.
		/// </summary>
		private void AddNameRow16(object A_0, RoutedEventArgs A_1)
		{
			Rows01.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid17.ItemsSource = null;
			DataGrid17.ItemsSource = Rows01;
		}

		/// <summary>
		/// Removes the selection in DataGrid17 from Rows01 and then rebinds the grid.
		/// </summary>
		private void RemoveNameRow16(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid17.SelectedItem != null)
			{
				try
				{
					Rows01.Remove((GridRow)DataGrid17.SelectedItem);
					DataGrid17.ItemsSource = null;
					DataGrid17.ItemsSource = Rows01;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow17(object A_0, RoutedEventArgs A_1)
		{
			Rows02.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid18.ItemsSource = null;
			DataGrid18.ItemsSource = Rows02;
		}

		private void RemoveNameRow17(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid18.SelectedItem != null)
			{
				try
				{
					Rows02.Remove((GridRow)DataGrid18.SelectedItem);
					DataGrid18.ItemsSource = null;
					DataGrid18.ItemsSource = Rows02;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow18(object A_0, RoutedEventArgs A_1)
		{
			Rows03.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid19.ItemsSource = null;
			DataGrid19.ItemsSource = Rows03;
		}

		private void RemoveNameRow18(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid19.SelectedItem != null)
			{
				try
				{
					Rows03.Remove((GridRow)DataGrid19.SelectedItem);
					DataGrid19.ItemsSource = null;
					DataGrid19.ItemsSource = Rows03;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid20 pairs with Rows04.
		/// </summary>
		private void AddNameRow19(object A_0, RoutedEventArgs A_1)
		{
			Rows04.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid20.ItemsSource = null;
			DataGrid20.ItemsSource = Rows04;
		}

		private void RemoveNameRow19(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid20.SelectedItem != null)
			{
				try
				{
					Rows04.Remove((GridRow)DataGrid20.SelectedItem);
					DataGrid20.ItemsSource = null;
					DataGrid20.ItemsSource = Rows04;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow20(object A_0, RoutedEventArgs A_1)
		{
			Rows05.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid21.ItemsSource = null;
			DataGrid21.ItemsSource = Rows05;
		}

		private void RemoveNameRow20(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid21.SelectedItem != null)
			{
				try
				{
					Rows05.Remove((GridRow)DataGrid21.SelectedItem);
					DataGrid21.ItemsSource = null;
					DataGrid21.ItemsSource = Rows05;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow21(object A_0, RoutedEventArgs A_1)
		{
			Rows06.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid22.ItemsSource = null;
			DataGrid22.ItemsSource = Rows06;
		}

		private void RemoveNameRow21(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid22.SelectedItem != null)
			{
				try
				{
					Rows06.Remove((GridRow)DataGrid22.SelectedItem);
					DataGrid22.ItemsSource = null;
					DataGrid22.ItemsSource = Rows06;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid23 pairs with Rows07.
		/// </summary>
		private void AddNameRow22(object A_0, RoutedEventArgs A_1)
		{
			Rows07.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid23.ItemsSource = null;
			DataGrid23.ItemsSource = Rows07;
		}

		private void RemoveNameRow22(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid23.SelectedItem != null)
			{
				try
				{
					Rows07.Remove((GridRow)DataGrid23.SelectedItem);
					DataGrid23.ItemsSource = null;
					DataGrid23.ItemsSource = Rows07;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow23(object A_0, RoutedEventArgs A_1)
		{
			Rows08.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid24.ItemsSource = null;
			DataGrid24.ItemsSource = Rows08;
		}

		private void RemoveNameRow23(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid24.SelectedItem != null)
			{
				try
				{
					Rows08.Remove((GridRow)DataGrid24.SelectedItem);
					DataGrid24.ItemsSource = null;
					DataGrid24.ItemsSource = Rows08;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow24(object A_0, RoutedEventArgs A_1)
		{
			Rows09.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid25.ItemsSource = null;
			DataGrid25.ItemsSource = Rows09;
		}

		private void RemoveNameRow24(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid25.SelectedItem != null)
			{
				try
				{
					Rows09.Remove((GridRow)DataGrid25.SelectedItem);
					DataGrid25.ItemsSource = null;
					DataGrid25.ItemsSource = Rows09;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid26 pairs with Rows10.
		/// </summary>
		private void AddNameRow25(object A_0, RoutedEventArgs A_1)
		{
			Rows10.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid26.ItemsSource = null;
			DataGrid26.ItemsSource = Rows10;
		}

		private void RemoveNameRow25(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid26.SelectedItem != null)
			{
				try
				{
					Rows10.Remove((GridRow)DataGrid26.SelectedItem);
					DataGrid26.ItemsSource = null;
					DataGrid26.ItemsSource = Rows10;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow26(object A_0, RoutedEventArgs A_1)
		{
			Rows11.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid27.ItemsSource = null;
			DataGrid27.ItemsSource = Rows11;
		}

		private void RemoveNameRow26(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid27.SelectedItem != null)
			{
				try
				{
					Rows11.Remove((GridRow)DataGrid27.SelectedItem);
					DataGrid27.ItemsSource = null;
					DataGrid27.ItemsSource = Rows11;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow27(object A_0, RoutedEventArgs A_1)
		{
			Rows12.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid28.ItemsSource = null;
			DataGrid28.ItemsSource = Rows12;
		}

		private void RemoveNameRow27(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid28.SelectedItem != null)
			{
				try
				{
					Rows12.Remove((GridRow)DataGrid28.SelectedItem);
					DataGrid28.ItemsSource = null;
					DataGrid28.ItemsSource = Rows12;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid29 pairs with Rows13.
		/// </summary>
		private void AddNameRow28(object A_0, RoutedEventArgs A_1)
		{
			Rows13.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid29.ItemsSource = null;
			DataGrid29.ItemsSource = Rows13;
		}

		private void RemoveNameRow28(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid29.SelectedItem != null)
			{
				try
				{
					Rows13.Remove((GridRow)DataGrid29.SelectedItem);
					DataGrid29.ItemsSource = null;
					DataGrid29.ItemsSource = Rows13;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow29(object A_0, RoutedEventArgs A_1)
		{
			Rows14.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid30.ItemsSource = null;
			DataGrid30.ItemsSource = Rows14;
		}

		private void RemoveNameRow29(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid30.SelectedItem != null)
			{
				try
				{
					Rows14.Remove((GridRow)DataGrid30.SelectedItem);
					DataGrid30.ItemsSource = null;
					DataGrid30.ItemsSource = Rows14;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow30(object A_0, RoutedEventArgs A_1)
		{
			Rows15.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid31.ItemsSource = null;
			DataGrid31.ItemsSource = Rows15;
		}

		private void RemoveNameRow30(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid31.SelectedItem != null)
			{
				try
				{
					Rows15.Remove((GridRow)DataGrid31.SelectedItem);
					DataGrid31.ItemsSource = null;
					DataGrid31.ItemsSource = Rows15;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid32 pairs with Rows16, the end of the run that started at DataGrid17.
		/// </summary>
		private void AddNameRow31(object A_0, RoutedEventArgs A_1)
		{
			Rows16.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid32.ItemsSource = null;
			DataGrid32.ItemsSource = Rows16;
		}

		private void RemoveNameRow31(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid32.SelectedItem != null)
			{
				try
				{
					Rows16.Remove((GridRow)DataGrid32.SelectedItem);
					DataGrid32.ItemsSource = null;
					DataGrid32.ItemsSource = Rows16;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The grid numbers jump here: Rows17 to Rows22 are bound to DataGrid101, 104, 107, 110,
		/// 113 and 116, so each step in the list number moves the grid number up by three.
		/// </summary>
		private void AddNameRow32(object A_0, RoutedEventArgs A_1)
		{
			Rows17.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid101.ItemsSource = null;
			DataGrid101.ItemsSource = Rows17;
		}

		/// <summary>
		/// Removes the selection in DataGrid101 from Rows17, with the same null check and swallowed
		/// exceptions as the other GridRow handlers.
		/// </summary>
		private void RemoveNameRow32(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid101.SelectedItem != null)
			{
				try
				{
					Rows17.Remove((GridRow)DataGrid101.SelectedItem);
					DataGrid101.ItemsSource = null;
					DataGrid101.ItemsSource = Rows17;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow33(object A_0, RoutedEventArgs A_1)
		{
			Rows18.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid104.ItemsSource = null;
			DataGrid104.ItemsSource = Rows18;
		}

		private void RemoveNameRow33(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid104.SelectedItem != null)
			{
				try
				{
					Rows18.Remove((GridRow)DataGrid104.SelectedItem);
					DataGrid104.ItemsSource = null;
					DataGrid104.ItemsSource = Rows18;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// DataGrid107 pairs with Rows19.
		/// </summary>
		private void AddNameRow34(object A_0, RoutedEventArgs A_1)
		{
			Rows19.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid107.ItemsSource = null;
			DataGrid107.ItemsSource = Rows19;
		}

		private void RemoveNameRow34(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid107.SelectedItem != null)
			{
				try
				{
					Rows19.Remove((GridRow)DataGrid107.SelectedItem);
					DataGrid107.ItemsSource = null;
					DataGrid107.ItemsSource = Rows19;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow35(object A_0, RoutedEventArgs A_1)
		{
			Rows20.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid110.ItemsSource = null;
			DataGrid110.ItemsSource = Rows20;
		}

		private void RemoveNameRow35(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid110.SelectedItem != null)
			{
				try
				{
					Rows20.Remove((GridRow)DataGrid110.SelectedItem);
					DataGrid110.ItemsSource = null;
					DataGrid110.ItemsSource = Rows20;
				}
				catch
				{
				}
			}
		}

		private void AddNameRow36(object A_0, RoutedEventArgs A_1)
		{
			Rows21.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid113.ItemsSource = null;
			DataGrid113.ItemsSource = Rows21;
		}

		private void RemoveNameRow36(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid113.SelectedItem != null)
			{
				try
				{
					Rows21.Remove((GridRow)DataGrid113.SelectedItem);
					DataGrid113.ItemsSource = null;
					DataGrid113.ItemsSource = Rows21;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Last GridRow pair: DataGrid116 uses Rows22.
		/// </summary>
		private void AddNameRow37(object A_0, RoutedEventArgs A_1)
		{
			Rows22.Add(new GridRow
			{
				Name = string.Empty
			});
			DataGrid116.ItemsSource = null;
			DataGrid116.ItemsSource = Rows22;
		}

		/// <summary>
		/// Removes the selection in DataGrid116 from Rows22 and rebinds the grid.
		/// </summary>
		private void RemoveNameRow37(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid116.SelectedItem != null)
			{
				try
				{
					Rows22.Remove((GridRow)DataGrid116.SelectedItem);
					DataGrid116.ItemsSource = null;
					DataGrid116.ItemsSource = Rows22;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Appends a DescriptionRow to DetailRows and rebinds DataGrid121.
		/// </summary>
		private void AddDescriptionRow(object A_0, RoutedEventArgs A_1)
		{
			// The forty-two string properties, Bezeichnung, Bemerkung and VdiValue11 to
			// VdiValue50, all start empty, so the new row has no null cells.
			DetailRows.Add(new DescriptionRow
			{
				Bezeichnung = string.Empty,
				Bemerkung = string.Empty,
				VdiValue11 = string.Empty,
				VdiValue12 = string.Empty,
				VdiValue13 = string.Empty,
				VdiValue14 = string.Empty,
				VdiValue15 = string.Empty,
				VdiValue16 = string.Empty,
				VdiValue17 = string.Empty,
				VdiValue18 = string.Empty,
				VdiValue19 = string.Empty,
				VdiValue20 = string.Empty,
				VdiValue21 = string.Empty,
				VdiValue22 = string.Empty,
				VdiValue23 = string.Empty,
				VdiValue24 = string.Empty,
				VdiValue25 = string.Empty,
				VdiValue26 = string.Empty,
				VdiValue27 = string.Empty,
				VdiValue28 = string.Empty,
				VdiValue29 = string.Empty,
				VdiValue30 = string.Empty,
				VdiValue31 = string.Empty,
				VdiValue32 = string.Empty,
				VdiValue33 = string.Empty,
				VdiValue34 = string.Empty,
				VdiValue35 = string.Empty,
				VdiValue36 = string.Empty,
				VdiValue37 = string.Empty,
				VdiValue38 = string.Empty,
				VdiValue39 = string.Empty,
				VdiValue40 = string.Empty,
				VdiValue41 = string.Empty,
				VdiValue42 = string.Empty,
				VdiValue43 = string.Empty,
				VdiValue44 = string.Empty,
				VdiValue45 = string.Empty,
				VdiValue46 = string.Empty,
				VdiValue47 = string.Empty,
				VdiValue48 = string.Empty,
				VdiValue49 = string.Empty,
				VdiValue50 = string.Empty
			});
			// Rebinding with null first forces DataGrid121 to rebuild its rows and show the
			// appended entry.
			DataGrid121.ItemsSource = null;
			DataGrid121.ItemsSource = DetailRows;
		}

		/// <summary>
		/// Removes the row selected in DataGrid121 from DetailRows. Nothing happens when there is
		/// no selection, and a failed cast or removal is discarded.
		/// </summary>
		private void RemoveDescriptionRow(object A_0, RoutedEventArgs A_1)
		{
			if (DataGrid121.SelectedItem != null)
			{
				try
				{
					// The cast to DescriptionRow throws for any other item type. The exception is
					// swallowed before the rebinding lines run, so the grid keeps its current
					// rows.
					DetailRows.Remove((DescriptionRow)DataGrid121.SelectedItem);
					DataGrid121.ItemsSource = null;
					DataGrid121.ItemsSource = DetailRows;
				}
				catch
				{
				}
			}
		}
	}
}
