// Stand-in for AvalonDock.Layout's element base: one node of the dock layout tree.
using System.Collections.Generic;
using System.Linq;

namespace AvalonDock.Layout
{
    public abstract class LayoutElement
    {
        internal LayoutElement Parent { get; set; }

        /// <summary>The root this element hangs under, or null while it is out of a layout.</summary>
        internal LayoutRoot Root
        {
            get
            {
                LayoutElement element = this;
                while (element.Parent != null)
                {
                    element = element.Parent;
                }
                return element as LayoutRoot;
            }
        }

        /// <summary>Every element below this one, depth first.</summary>
        public IEnumerable<LayoutElement> Descendents()
        {
            foreach (LayoutElement child in ChildElements.ToList())
            {
                yield return child;
                foreach (LayoutElement descendent in child.Descendents())
                {
                    yield return descendent;
                }
            }
        }

        internal virtual IEnumerable<LayoutElement> ChildElements
        {
            get { return Enumerable.Empty<LayoutElement>(); }
        }

        /// <summary>Takes a child out of this element (when it moves elsewhere).</summary>
        internal virtual void RemoveChild(LayoutElement child)
        {
        }

        /// <summary>Lets the manager showing this layout build its view anew.</summary>
        internal void NotifyChanged()
        {
            LayoutRoot root = Root;
            if (root != null && root.Manager != null)
            {
                root.Manager.RefreshView();
            }
        }
    }
}
