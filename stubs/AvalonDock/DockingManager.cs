// Stand-in for AvalonDock.DockingManager: holds a dock layout and shows it, panels as grids with
// splitters, panes as tab controls.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using AvalonDock.Layout;

namespace AvalonDock
{
    /// <summary>
    /// Unlike AvalonDock, which draws the layout through its theme's control templates and supports
    /// floating windows and auto-hide, this stub draws the layout itself into one Border, with
    /// panels as Grids split by 5-pixel GridSplitters and panes as TabControls, and RefreshView
    /// rebuilds all of it.
    /// </summary>
    [ContentProperty("Layout")]
    public class DockingManager : Control
    {
        public static readonly DependencyProperty LayoutProperty =
            DependencyProperty.Register("Layout", typeof(LayoutRoot), typeof(DockingManager), new PropertyMetadata(null, OnLayoutChanged));

        private readonly Border host = new Border();
        private readonly List<TabItem> tabs = new List<TabItem>();

        public DockingManager()
        {
            AddVisualChild(host);
            AddLogicalChild(host);
        }

        public LayoutRoot Layout
        {
            get { return (LayoutRoot) GetValue(LayoutProperty); }
            set { SetValue(LayoutProperty, value); }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return host;
        }

        protected override System.Collections.IEnumerator LogicalChildren
        {
            get { return new List<object> { host }.GetEnumerator(); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            host.Measure(constraint);
            return host.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            host.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LayoutRoot oldLayout = e.OldValue as LayoutRoot;
            if (oldLayout != null)
            {
                oldLayout.Manager = null;
            }
            LayoutRoot newLayout = e.NewValue as LayoutRoot;
            if (newLayout != null)
            {
                newLayout.Manager = (DockingManager) d;
            }
            ((DockingManager) d).RefreshView();
        }

        /// <summary>Builds the view of the whole layout again; contents move into new tabs.</summary>
        internal void RefreshView()
        {
            foreach (TabItem tab in tabs)
            {
                tab.Content = null;
            }
            tabs.Clear();
            host.Child = Layout == null || Layout.RootPanel == null ? null : BuildView(Layout.RootPanel);
        }

        /// <summary>Brings the tab of the content to the front.</summary>
        internal void ShowSelection(LayoutContent content)
        {
            TabItem tab = tabs.FirstOrDefault(item => item.Tag == content);
            if (tab != null)
            {
                tab.IsSelected = true;
            }
        }

        /// <summary>Null for a group with nothing to show.</summary>
        private UIElement BuildView(LayoutElement element)
        {
            LayoutPanel panel = element as LayoutPanel;
            if (panel != null)
            {
                return BuildPanel(panel);
            }
            LayoutGroup pane = element as LayoutGroup;
            if (pane != null)
            {
                return BuildPane(pane);
            }
            return null;
        }

        /// <summary>The children in a row (or column), each in the size it asks for, split by GridSplitters.</summary>
        private UIElement BuildPanel(LayoutPanel panel)
        {
            bool horizontal = panel.Orientation == Orientation.Horizontal;
            Grid grid = new Grid();
            foreach (LayoutGroup child in panel.Children.OfType<LayoutGroup>())
            {
                UIElement view = BuildView(child);
                if (view == null)
                {
                    continue;
                }
                if (grid.Children.Count > 0)
                {
                    GridSplitter splitter = new GridSplitter { ResizeBehavior = GridResizeBehavior.PreviousAndNext, HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
                    AddCell(grid, splitter, horizontal, new GridLength(5.0));
                }
                AddCell(grid, view, horizontal, horizontal ? child.DockWidth : child.DockHeight);
            }
            return grid.Children.Count == 0 ? null : grid;
        }

        private static void AddCell(Grid grid, UIElement element, bool horizontal, GridLength size)
        {
            if (horizontal)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                Grid.SetColumn(element, grid.ColumnDefinitions.Count - 1);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = size });
                Grid.SetRow(element, grid.RowDefinitions.Count - 1);
            }
            grid.Children.Add(element);
        }

        /// <summary>One tab per content; the selected content's tab is in front.</summary>
        private UIElement BuildPane(LayoutGroup pane)
        {
            List<LayoutContent> contents = pane.Children.OfType<LayoutContent>().ToList();
            if (contents.Count == 0)
            {
                return null;
            }
            TabControl tabControl = new TabControl();
            if (pane is LayoutAnchorablePane)
            {
                tabControl.TabStripPlacement = Dock.Bottom;
            }
            foreach (LayoutContent content in contents)
            {
                TabItem tab = new TabItem { Header = content.Title, Content = content.Content, Tag = content };
                tabs.Add(tab);
                tabControl.Items.Add(tab);
            }
            LayoutContent selected = contents.FirstOrDefault(content => content.IsSelected) ?? contents[0];
            tabControl.SelectedIndex = contents.IndexOf(selected);
            selected.IsSelected = true;
            tabControl.SelectionChanged += delegate(object sender, SelectionChangedEventArgs e)
            {
                TabItem tab = tabControl.SelectedItem as TabItem;
                if (e.OriginalSource == tabControl && tab != null && !((LayoutContent) tab.Tag).IsSelected)
                {
                    ((LayoutContent) tab.Tag).IsSelected = true;
                }
            };
            return tabControl;
        }
    }
}
