// Stand-in for AvalonDock.Layout.LayoutContent: one tab of the layout, with the element it shows.
using System.Windows;
using System.Windows.Markup;

namespace AvalonDock.Layout
{
    [ContentProperty("Content")]
    public abstract class LayoutContent : LayoutElement
    {
        private bool isSelected;

        public string Title { get; set; }

        /// <summary>Names the content in a saved layout.</summary>
        public string ContentId { get; set; }

        public object Content { get; set; }

        /// <summary>The tab shown in its pane; selecting one unselects its neighbours.</summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                LayoutGroup pane = Parent as LayoutGroup;
                if (value && pane != null)
                {
                    foreach (LayoutElement sibling in pane.Children)
                    {
                        LayoutContent content = sibling as LayoutContent;
                        if (content != null && content != this)
                        {
                            content.isSelected = false;
                        }
                    }
                }
                LayoutRoot root = Root;
                if (value && root != null && root.Manager != null)
                {
                    root.Manager.ShowSelection(this);
                }
            }
        }

        /// <summary>Setting it selects the tab and gives its element the focus.</summary>
        public bool IsActive
        {
            get
            {
                UIElement element = Content as UIElement;
                return isSelected && element != null && element.IsKeyboardFocusWithin;
            }
            set
            {
                if (!value)
                {
                    return;
                }
                IsSelected = true;
                UIElement element = Content as UIElement;
                if (element != null)
                {
                    element.Focus();
                }
            }
        }
    }
}
