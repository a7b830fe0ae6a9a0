using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace App.Export
{
    /// <summary>
    /// Manages the selection on the canvas (elements and connections). Groups are
    /// always selected as a whole: selecting a member selects the group from its root.
    /// </summary>
    internal sealed class DiagramModel
    {
        private readonly DiagramCanvas canvas;

        private List<ISelectable> currentSelection = new List<ISelectable>();

        public DiagramModel(DiagramCanvas canvas)
        {
            this.canvas = canvas;
        }

        /// <summary>
        /// The current selection. GetItems, GetChildren and GetElements read
        /// the same list.
        /// </summary>
        public List<ISelectable> GetSelection()
        {
            return currentSelection;
        }

        public List<ISelectable> GetItems()
        {
            return GetSelection();
        }

        public List<ISelectable> GetChildren()
        {
            return GetSelection();
        }

        public List<ISelectable> GetElements()
        {
            return GetSelection();
        }

        /// <summary>
        /// The selected elements and connections.
        /// </summary>
        public List<ICanvasItem> GetSelectedItems()
        {
            return currentSelection.OfType<ICanvasItem>().ToList();
        }

        /// <summary>
        /// Selects only this element (with its group).
        /// </summary>
        public void SelectItem(ISelectable item)
        {
            ClearSelection();
            AddToSelection(item);
        }

        public void AddToSelection(ISelectable item)
        {
            foreach (ISelectable member in GetGroup(item))
            {
                if (!currentSelection.Contains(member))
                {
                    member.IsSelected = true;
                    currentSelection.Add(member);
                }
            }
        }

        public void RemoveFromSelection(ISelectable item)
        {
            foreach (ISelectable member in GetGroup(item))
            {
                member.IsSelected = false;
                currentSelection.Remove(member);
            }
        }

        public void ClearSelection()
        {
            foreach (ISelectable item in currentSelection)
            {
                item.IsSelected = false;
            }
            currentSelection = new List<ISelectable>();
        }

        /// <summary>
        /// Ends a tool mode: the selection is cleared.
        /// </summary>
        public void ResetMode()
        {
            ClearSelection();
        }

        /// <summary>
        /// Selects all elements and connections of the canvas (Ctrl+A).
        /// </summary>
        public void CommitLayout()
        {
            ClearSelection();
            currentSelection = canvas.Children.OfType<ISelectable>().ToList();
            foreach (ISelectable item in currentSelection)
            {
                item.IsSelected = true;
            }
        }

        private List<ISelectable> GetGroup(ISelectable item)
        {
            DiagramElement element = item as DiagramElement;
            if (element == null)
            {
                return new List<ISelectable> { item };
            }
            return GetMoveGroup(element).Cast<ISelectable>().ToList();
        }

        /// <summary>
        /// All elements that belong to the same group as the element (from the root), the
        /// element itself included.
        /// </summary>
        public List<DiagramElement> GetMoveGroup(DiagramElement item)
        {
            List<DiagramElement> elements = canvas.Children.OfType<DiagramElement>().ToList();
            List<DiagramElement> members = new List<DiagramElement>();
            List<DiagramElement> open = new List<DiagramElement>();
            open.Add((GetRootGroup(item) as DiagramElement) ?? item);
            while (open.Count > 0)
            {
                DiagramElement next = open[0];
                open.RemoveAt(0);
                if (!members.Contains(next))
                {
                    members.Add(next);
                    // Only groups have members.
                    if (next.IsGroup)
                    {
                        open.AddRange(elements.Where(element => element.ParentID == next.ID));
                    }
                }
            }
            if (!members.Contains(item))
            {
                members.Add(item);
            }
            return members;
        }

        /// <summary>
        /// The topmost group above the element, or the element itself.
        /// </summary>
        public IHierarchyItem GetRootGroup(IHierarchyItem item)
        {
            List<IHierarchyItem> elements = canvas.Children.OfType<IHierarchyItem>().ToList();
            IHierarchyItem root = item;
            // The depth is bounded by the number of elements, so a cycle ends too.
            for (int depth = 0; root.ParentID != Guid.Empty && depth < elements.Count; depth++)
            {
                IHierarchyItem parent = elements.FirstOrDefault(element => element.ID == root.ParentID);
                if (parent == null)
                {
                    break;
                }
                root = parent;
            }
            return root;
        }
    }
}
