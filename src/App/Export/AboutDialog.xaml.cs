using System.Reflection;
using System.Windows.Input;
using MahApps.Metro.Controls;

namespace App.Export
{
    /// <summary>
    /// Shows the name and version of the program, as the assembly states them.
    /// </summary>
    public sealed partial class AboutDialog : MetroWindow
    {
        public AboutDialog()
        {
            InitializeComponent();
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            ProductText.Text = name.Name;
            VersionText.Text = name.Version.ToString();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
