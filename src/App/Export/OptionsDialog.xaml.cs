using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using Microsoft.Win32;

namespace App.Export
{
    /// <summary>
    /// Edits the program settings in the user's registry key, under the value names that
    /// LoadSettings reads. The caller reloads the settings after the dialog closes.
    /// </summary>
    public sealed partial class OptionsDialog : MetroWindow
    {
        // Value name in the registry key, per text box.
        private Dictionary<TextBox, string> valueNames = new Dictionary<TextBox, string>();

        // Text each box had when the dialog opened.
        private Dictionary<TextBox, string> loaded = new Dictionary<TextBox, string>();

        public OptionsDialog()
        {
            InitializeComponent();
            valueNames.Add(DataPathBox, StringTable.Get(1641650040));
            valueNames.Add(Option1Box, StringTable.Get(1641658364));
            valueNames.Add(Option2Box, StringTable.Get(1641658344));
            valueNames.Add(Option3Box, StringTable.Get(1641658340));
            valueNames.Add(Option4Box, StringTable.Get(1641658128));
            valueNames.Add(Option5Box, StringTable.Get(1641658124));
            valueNames.Add(Option6Box, StringTable.Get(1641650025));
            valueNames.Add(Option7Box, StringTable.Get(1641649307));
            valueNames.Add(Option8Box, StringTable.Get(1641649294));
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(StringTable.Get(1641649962)))
            {
                foreach (KeyValuePair<TextBox, string> entry in valueNames)
                {
                    object value = key == null ? null : key.GetValue(entry.Value);
                    entry.Key.Text = value == null ? string.Empty : value.ToString();
                    loaded.Add(entry.Key, entry.Key.Text);
                }
            }
        }

        /// <summary>
        /// Writes only the values that were changed, so a value that was missing stays missing
        /// and LoadSettings keeps its default for it.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StringTable.Get(1641649962)))
            {
                foreach (KeyValuePair<TextBox, string> entry in valueNames)
                {
                    if (entry.Key.Text != loaded[entry.Key])
                    {
                        key.SetValue(entry.Value, entry.Key.Text);
                    }
                }
            }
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
