/*
 * Builds a page showing five data grids stacked vertically, created in code rather than markup.
 */
using System.Windows.Controls;

namespace App.Export
{
	public sealed partial class DataGridPage : Page
	{
		internal DataGrid FirstGrid;
		internal DataGrid SecondGrid;
		internal DataGrid ThirdGrid;
		internal DataGrid FourthGrid;
		internal DataGrid FifthGrid;

		private bool isReady;

		public DataGridPage()
		{
			// Runs first, so the grid fields are set before BuildListings.
			InitializeComponent();
			BuildListings();
		}

		private void InitializeComponent()
		{
			var panel = new StackPanel();

			FirstGrid = new DataGrid();
			SecondGrid = new DataGrid();
			ThirdGrid = new DataGrid();
			FourthGrid = new DataGrid();
			FifthGrid = new DataGrid();

			panel.Children.Add(FirstGrid);
			panel.Children.Add(SecondGrid);
			panel.Children.Add(ThirdGrid);
			panel.Children.Add(FourthGrid);
			panel.Children.Add(FifthGrid);

			Content = panel;
		}
	}
}
