// Stand-in for AvalonDock's layout groups: an element holding child elements, with the size it
// takes in its panel.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

namespace AvalonDock.Layout
{
    /// <summary>
    /// Not generic in this stub, unlike AvalonDock, where panes derive from LayoutGroup&lt;T&gt;,
    /// whose Children is an ObservableCollection&lt;T&gt;.
    /// </summary>
    [ContentProperty("Children")]
    public abstract class LayoutGroup : LayoutElement
    {
        private readonly LayoutElementCollection children;

        protected LayoutGroup()
        {
            children = new LayoutElementCollection(this);
            DockWidth = new GridLength(1.0, GridUnitType.Star);
            DockHeight = new GridLength(1.0, GridUnitType.Star);
        }

        public LayoutElementCollection Children
        {
            get { return children; }
        }

        public GridLength DockWidth { get; set; }

        public GridLength DockHeight { get; set; }

        internal override IEnumerable<LayoutElement> ChildElements
        {
            get { return children; }
        }

        internal override void RemoveChild(LayoutElement child)
        {
            children.Remove(child);
        }
    }
}
