// Stand-in for Xceed.Wpf.Toolkit.PropertyGrid.PropertyGrid: lists the public properties of the
// selected object, each with an editor, and reports every change.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyGrid : Control
    {
        public static readonly RoutedEvent PropertyValueChangedEvent =
            EventManager.RegisterRoutedEvent("PropertyValueChanged", RoutingStrategy.Bubble, typeof(PropertyValueChangedEventHandler), typeof(PropertyGrid));

        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid), new PropertyMetadata(null, OnSelectedObjectChanged));

        private readonly ScrollViewer view = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private readonly StackPanel rows = new StackPanel();

        public PropertyGrid()
        {
            view.Content = rows;
            AddVisualChild(view);
            AddLogicalChild(view);
        }

        /// <summary>Raised after an editor has set a new value; OriginalSource is the PropertyItem.</summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add { AddHandler(PropertyValueChangedEvent, value); }
            remove { RemoveHandler(PropertyValueChangedEvent, value); }
        }

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return view;
        }

        protected override System.Collections.IEnumerator LogicalChildren
        {
            get { return new List<object> { view }.GetEnumerator(); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            view.Measure(constraint);
            return view.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            view.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static void OnSelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGrid) d).ShowProperties(e.NewValue);
        }

        /// <summary>One row per browsable property, sorted by the name shown.</summary>
        private void ShowProperties(object instance)
        {
            rows.Children.Clear();
            if (instance == null)
            {
                return;
            }
            // The rows form one flat list sorted by display name. The toolkit's grid groups
            // properties by category by default and adds a search box and header, none of which
            // this stub draws.
            IEnumerable<PropertyDescriptor> properties = TypeDescriptor.GetProperties(instance).Cast<PropertyDescriptor>()
                .Where(property => property.IsBrowsable)
                .OrderBy(property => property.DisplayName);
            foreach (PropertyDescriptor property in properties)
            {
                rows.Children.Add(new PropertyItem(instance, property));
            }
        }
    }
}
