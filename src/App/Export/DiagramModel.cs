using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace App.Export
{
    /// <summary>
    /// Verwaltet die Auswahl auf der Zeichenfläche (Elemente und Verbindungen). Gruppen werden
    /// immer als Ganzes ausgewählt: wer ein Mitglied wählt, wählt die Gruppe ab ihrer Wurzel.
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
        /// Die aktuelle Auswahl. GetSelection, GetItems, GetChildren und GetElements lesen
        /// dieselbe Liste.
        /// </summary>
        public List<ISelectable> ajm()
        {
            return currentSelection;
        }

        public List<ISelectable> GetSelection()
        {
            return ajm();
        }

        public List<ISelectable> GetItems()
        {
            return ajm();
        }

        public List<ISelectable> GetChildren()
        {
            return ajm();
        }

        public List<ISelectable> GetElements()
        {
            return ajm();
        }

        /// <summary>
        /// Die ausgewählten Elemente und Verbindungen.
        /// </summary>
        public List<ICanvasItem> GetSelectedItems()
        {
            return currentSelection.OfType<ICanvasItem>().ToList();
        }

        /// <summary>
        /// Wählt nur dieses Element (mit seiner Gruppe) aus.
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

        public void ajn(ISelectable item)
        {
            AddToSelection(item);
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

        public void gan()
        {
            ClearSelection();
        }

        /// <summary>
        /// Beendet einen Werkzeugmodus: die Auswahl wird aufgehoben.
        /// </summary>
        public void ResetMode()
        {
            ClearSelection();
        }

        /// <summary>
        /// Wählt alle Elemente und Verbindungen der Zeichenfläche aus (Strg+A).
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
        /// Alle Elemente, die mit dem Element zur selben Gruppe gehören (ab der Wurzel), das
        /// Element selbst eingeschlossen.
        /// </summary>
        public List<DiagramElement> GetMoveGroup(DiagramElement item)
        {
            List<DiagramElement> elements = canvas.Children.OfType<DiagramElement>().ToList();
            List<DiagramElement> members = new List<DiagramElement>();
            List<DiagramElement> open = new List<DiagramElement>();
            open.Add((gao(item) as DiagramElement) ?? item);
            while (open.Count > 0)
            {
                DiagramElement next = open[0];
                open.RemoveAt(0);
                if (!members.Contains(next))
                {
                    members.Add(next);
                    // Nur Gruppen haben Mitglieder.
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
        /// Die oberste Gruppe über dem Element, oder das Element selbst.
        /// </summary>
        public IHierarchyItem gao(IHierarchyItem item)
        {
            List<IHierarchyItem> elements = canvas.Children.OfType<IHierarchyItem>().ToList();
            IHierarchyItem root = item;
            // Die Tiefe ist durch die Zahl der Elemente begrenzt, so endet auch ein Ring.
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
