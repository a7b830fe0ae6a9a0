using System.Windows;

namespace App.Export
{
    /// <summary>
    /// The program's start: opens the main window.
    /// </summary>
    public partial class ExportApp : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
        }
    }
}
