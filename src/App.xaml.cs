using System.Windows;

namespace App.Export
{
    /// <summary>
    /// The program's start: opens the main window and loads the catalogue into it.
    /// </summary>
    public partial class ExportApp : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            // The constructor sets up the session and reads the settings; LoadData then fills the
            // catalogue (CatalogStore) from Daten\files.
            ExportWindow2 window = new ExportWindow2();
            window.LoadData();
            MainWindow = window;
            window.Show();
        }
    }
}
