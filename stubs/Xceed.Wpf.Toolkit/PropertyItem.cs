// Stand-in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyItem: one row of the grid, the property's
// name beside an editor for its value.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyItem : ContentControl
    {
        private readonly object instance;
        private readonly TextBox textBox;
        private readonly CheckBox checkBox;
        private readonly ComboBox comboBox;

        public PropertyItem(object instance, PropertyDescriptor propertyDescriptor)
        {
            this.instance = instance;
            PropertyDescriptor = propertyDescriptor;

            Grid row = new Grid();
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            row.Children.Add(new TextBlock { Text = propertyDescriptor.DisplayName, Margin = new Thickness(4, 2, 4, 2), VerticalAlignment = VerticalAlignment.Center, ToolTip = propertyDescriptor.Description });

            Type type = Nullable.GetUnderlyingType(propertyDescriptor.PropertyType) ?? propertyDescriptor.PropertyType;
            FrameworkElement editor;
            // Only three editors exist here: bool gets a check box, an enum gets a combo box, and
            // every other type gets a text box converted through the property's TypeConverter. The
            // toolkit's grid also chooses typed editors, such as numeric up-downs and colour
            // pickers.
            if (type == typeof(bool))
            {
                checkBox = new CheckBox { IsChecked = Value as bool?, IsEnabled = !propertyDescriptor.IsReadOnly, VerticalAlignment = VerticalAlignment.Center };
                checkBox.Click += delegate { Commit(checkBox.IsChecked == true); };
                editor = checkBox;
            }
            else if (type.IsEnum)
            {
                comboBox = new ComboBox { ItemsSource = Enum.GetValues(type), SelectedItem = Value, IsEnabled = !propertyDescriptor.IsReadOnly };
                comboBox.SelectionChanged += delegate { Commit(comboBox.SelectedItem); };
                editor = comboBox;
            }
            else
            {
                textBox = new TextBox { Text = ValueText(), IsReadOnly = propertyDescriptor.IsReadOnly };
                textBox.LostKeyboardFocus += delegate { CommitText(); };
                textBox.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.Key == Key.Enter) CommitText(); };
                editor = textBox;
            }
            editor.Margin = new Thickness(2);
            Grid.SetColumn(editor, 1);
            row.Children.Add(editor);
            Content = row;
        }

        public PropertyDescriptor PropertyDescriptor { get; private set; }

        private object Value
        {
            get { return PropertyDescriptor.GetValue(instance); }
        }

        private string ValueText()
        {
            object value = Value;
            return value == null ? string.Empty : PropertyDescriptor.Converter.ConvertToString(value);
        }

        /// <summary>Text that does not convert to the property's type puts the old value back.</summary>
        private void CommitText()
        {
            if (PropertyDescriptor.IsReadOnly || textBox.Text == ValueText())
            {
                return;
            }
            object value;
            try
            {
                value = PropertyDescriptor.Converter.ConvertFromString(textBox.Text);
            }
            catch (Exception)
            {
                textBox.Text = ValueText();
                return;
            }
            Commit(value);
        }

        /// <summary>Sets the value on the object and tells the grid, with the value before.</summary>
        private void Commit(object newValue)
        {
            object oldValue = Value;
            if (Equals(oldValue, newValue))
            {
                return;
            }
            PropertyDescriptor.SetValue(instance, newValue);
            RaiseEvent(new PropertyValueChangedEventArgs(PropertyGrid.PropertyValueChangedEvent, this, oldValue, newValue));
        }
    }
}
