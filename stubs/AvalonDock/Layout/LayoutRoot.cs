// Stand-in for AvalonDock.Layout.LayoutRoot: the top of a layout, its panel and its hidden panels.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace AvalonDock.Layout
{
    [ContentProperty("RootPanel")]
    public class LayoutRoot : LayoutElement
    {
        private LayoutPanel rootPanel;
        private readonly List<LayoutAnchorable> hidden = new List<LayoutAnchorable>();

        public LayoutPanel RootPanel
        {
            get { return rootPanel; }
            set
            {
                if (rootPanel != null)
                {
                    rootPanel.Parent = null;
                }
                if (value != null && value.Parent != null)
                {
                    value.Parent.RemoveChild(value);
                }
                rootPanel = value;
                if (value != null)
                {
                    value.Parent = this;
                }
                NotifyChanged();
            }
        }

        /// <summary>
        /// Internal and read-only in this stub, unlike AvalonDock, whose LayoutRoot exposes Hidden
        /// as a public collection that callers can add to.
        /// </summary>
        internal IEnumerable<LayoutAnchorable> Hidden
        {
            get { return hidden; }
        }

        /// <summary>The manager showing this layout.</summary>
        internal DockingManager Manager { get; set; }

        internal void AddHidden(LayoutAnchorable anchorable)
        {
            if (anchorable.Parent != null)
            {
                anchorable.Parent.RemoveChild(anchorable);
            }
            hidden.Add(anchorable);
            anchorable.Parent = this;
            NotifyChanged();
        }

        internal override IEnumerable<LayoutElement> ChildElements
        {
            get
            {
                IEnumerable<LayoutElement> panel = rootPanel == null ? Enumerable.Empty<LayoutElement>() : new LayoutElement[] { rootPanel };
                return panel.Concat(hidden);
            }
        }

        internal override void RemoveChild(LayoutElement child)
        {
            if (child == rootPanel)
            {
                RootPanel = null;
            }
            else if (hidden.Remove(child as LayoutAnchorable))
            {
                child.Parent = null;
                NotifyChanged();
            }
        }
    }
}
