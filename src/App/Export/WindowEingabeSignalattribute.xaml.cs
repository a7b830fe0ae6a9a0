/*
 * A dialog for editing a SignalSettings object. The constructor stores the caller's settings,
 * clears nine checkboxes and fills the function text box. When the window closes, Window_Closing
 * copies each checkbox state and the text into that object. A select-all box checks or clears all
 * nine boxes at once, and Escape closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using System.ComponentModel;

namespace App.Export
{
    public sealed partial class OptionsWindow : MetroWindow
    {
     SignalSettings signalSettings = new SignalSettings();
     public OptionsWindow(ref SignalSettings settings)
     {
      InitializeComponent();
      // The field now refers to the caller's settings, so the write-back in Window_Closing targets
      // them and the placeholder from the field initializer is no longer used.
      signalSettings = settings;
      // Every box starts unchecked whatever the incoming settings hold, so closing without changes
      // stores false for all nine.
      SignCheckBox.IsChecked = false;
      Option1CheckBox.IsChecked = false;
      Option2CheckBox.IsChecked = false;
      Option4CheckBox.IsChecked = false;
      Option3CheckBox.IsChecked = false;
      Option5CheckBox.IsChecked = false;
      CableCheckBox.IsChecked = false;
      Option6CheckBox.IsChecked = false;
      Option7CheckBox.IsChecked = false;
      FunctionBox.Text = StringTable.sj(1641621757);
     }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
     {
        // Runs on every close, including Escape, so there is no cancel path that leaves the
        // settings untouched.
        signalSettings.Vorzeichen = (bool)SignCheckBox.IsChecked;
      signalSettings.SetOption1((bool)Option1CheckBox.IsChecked);
      signalSettings.SetOption2((bool)Option2CheckBox.IsChecked);
      signalSettings.SetOption4((bool)Option4CheckBox.IsChecked);
      signalSettings.SetOption3((bool)Option3CheckBox.IsChecked);
      signalSettings.SetOption5((bool)Option5CheckBox.IsChecked);
      signalSettings.Kabel = (bool)CableCheckBox.IsChecked;
      signalSettings.SetOption6((bool)Option6CheckBox.IsChecked);
      signalSettings.SetOption7((bool)Option7CheckBox.IsChecked);
      signalSettings.Funktion = FunctionBox.Text;
     }
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
     {
      // Any other key is ignored here.
      if (e.Key == System.Windows.Input.Key.Escape) Close();
     }
        private void SelectAllBox_Checked(object sender, RoutedEventArgs e)
     {
      // Checks all nine boxes, overriding any individual choices.
      SignCheckBox.IsChecked = true;
      Option1CheckBox.IsChecked = true;
      Option2CheckBox.IsChecked = true;
      Option4CheckBox.IsChecked = true;
      Option3CheckBox.IsChecked = true;
      Option5CheckBox.IsChecked = true;
      CableCheckBox.IsChecked = true;
      Option6CheckBox.IsChecked = true;
      Option7CheckBox.IsChecked = true; 
     } 
        private void SelectAllBox_Unchecked(object sender, RoutedEventArgs e) 
     {
      // Clears all nine boxes, including ones checked by hand before select-all was turned on.
      SignCheckBox.IsChecked = false; 
      Option1CheckBox.IsChecked = false; 
      Option2CheckBox.IsChecked = false; 
      Option4CheckBox.IsChecked = false; 
      Option3CheckBox.IsChecked = false; 
      Option5CheckBox.IsChecked = false; 
      CableCheckBox.IsChecked = false; 
      Option6CheckBox.IsChecked = false; 
      Option7CheckBox.IsChecked = false; 
     }
    }
}
