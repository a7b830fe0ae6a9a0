// Stand-in for the child lists of AvalonDock's layout groups: keeps each child's Parent.
using System.Collections.ObjectModel;

namespace AvalonDock.Layout
{
    public class LayoutElementCollection : Collection<LayoutElement>
    {
        private readonly LayoutElement owner;

        internal LayoutElementCollection(LayoutElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, LayoutElement item)
        {
            if (item.Parent != null)
            {
                item.Parent.RemoveChild(item);
            }
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.NotifyChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.NotifyChanged();
        }

        protected override void SetItem(int index, LayoutElement item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void ClearItems()
        {
            foreach (LayoutElement item in this)
            {
                item.Parent = null;
            }
            base.ClearItems();
            owner.NotifyChanged();
        }
    }
}
