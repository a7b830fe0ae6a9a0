// Stand-in for AvalonDock.Layout.LayoutAnchorable: a tool panel that can be hidden and shown
// again in its old place.
namespace AvalonDock.Layout
{
    public class LayoutAnchorable : LayoutContent
    {
        private LayoutGroup previousContainer;
        private int previousIndex;

        /// <summary>Hidden panels wait in the root's hidden list.</summary>
        public bool IsHidden
        {
            get { return Parent is LayoutRoot; }
        }

        /// <summary>In a pane of a layout, not hidden and not closed.</summary>
        public bool IsVisible
        {
            get { return Parent is LayoutGroup && Root != null; }
        }

        public void Hide()
        {
            LayoutRoot root = Root;
            if (root == null || IsHidden)
            {
                return;
            }
            previousContainer = Parent as LayoutGroup;
            previousIndex = previousContainer == null ? 0 : previousContainer.Children.IndexOf(this);
            root.AddHidden(this);
        }

        /// <summary>Back into the pane it was hidden from, or docked at the bottom when that pane is gone.</summary>
        public void Show()
        {
            LayoutRoot root = Root;
            if (root == null || !IsHidden)
            {
                return;
            }
            if (previousContainer != null && previousContainer.Root == root)
            {
                previousContainer.Children.Insert(System.Math.Min(previousIndex, previousContainer.Children.Count), this);
            }
            else
            {
                AddTo(root, AnchorableShowStrategy.Bottom | AnchorableShowStrategy.Most);
            }
        }

        public void AddToLayout(DockingManager manager, AnchorableShowStrategy strategy)
        {
            if (manager.Layout != null)
            {
                AddTo(manager.Layout, strategy);
            }
        }

        /// <summary>
        /// Puts the panel in a pane of its own below everything else (the only side the callers
        /// ask for), the root panel made vertical by wrapping it where needed.
        /// </summary>
        private void AddTo(LayoutRoot root, AnchorableShowStrategy strategy)
        {
            LayoutAnchorablePane pane = new LayoutAnchorablePane();
            pane.Children.Add(this);
            LayoutPanel panel = root.RootPanel;
            if (panel == null || panel.Orientation != System.Windows.Controls.Orientation.Vertical)
            {
                LayoutPanel outer = new LayoutPanel { Orientation = System.Windows.Controls.Orientation.Vertical };
                if (panel != null)
                {
                    root.RootPanel = null;
                    outer.Children.Add(panel);
                }
                root.RootPanel = outer;
                panel = outer;
            }
            pane.DockHeight = new System.Windows.GridLength(150.0);
            panel.Children.Add(pane);
            IsSelected = true;
        }
    }
}
