/*
 * Shows one property grid next to the export canvas, chosen by the first selected element: its
 * exact runtime type picks the line, cable or terminal panel, and for a BlockElement its Funktion
 * string picks among the function, point and signal panels. A panel only becomes Visible after its
 * grid's SelectedObject is set to that element, and every other panel is collapsed, so at most one
 * panel shows per refresh. Any exception, including an empty selection, collapses all six panels.
 * The nested classes hold string and list values behind paired get and set members.
 */
namespace App.Export
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    
    
    public sealed partial class ExportWindow2 : MahApps.Metro.Controls.MetroWindow
    {
        /// <summary>
        /// Call this again after each selection change; it reads the canvas selection each time and
        /// keeps no state between calls.
        /// </summary>
        private void RefreshPropertyPanels()
        {
            try
            {
                // The as-cast keeps the list the same length as the selection: an item that is not
                // a UIElement becomes null here instead of being removed.
                var selected = this.Canvas.GetModelManager()
                    .GetSelection()
                    .Select(item => item as UIElement)
                    .ToList();

                // With an empty list First throws, which reaches the catch below and collapses
                // every panel; a null first item takes this branch and collapses them all without
                // throwing.
                if (selected.First() == null)
                {
                    FunctionPanel.Visibility = Visibility.Collapsed;
                    PointPanel.Visibility = Visibility.Collapsed;
                    SignalPanel.Visibility = Visibility.Collapsed;
                    ItemPanel.Visibility = Visibility.Collapsed;
                    CablePanel.Visibility = Visibility.Collapsed;
                    TerminalPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Exact type comparison, so a subclass of ColoredLine does not match and its
                    // panel stays collapsed. The same holds for the checks that follow.
                    if (selected.First().GetType() == typeof(ColoredLine))
                    {
                        ItemPanel.Visibility = Visibility.Visible;
                        ItemGrid.SelectedObject = selected.First();
                    }
                    else
                    {
                        ItemPanel.Visibility = Visibility.Collapsed;
                    }

                    if (selected.First().GetType() == typeof(ColoredElement))
                    {
                        CablePanel.Visibility = Visibility.Visible;
                        CableGrid2.SelectedObject = selected.First();
                    }
                    else
                    {
                        CablePanel.Visibility = Visibility.Collapsed;
                    }

                    if (selected.First().GetType() == typeof(LabelElement))
                    {
                        TerminalPanel.Visibility = Visibility.Visible;
                        TerminalGrid.SelectedObject = selected.First();
                    }
                    else
                    {
                        TerminalPanel.Visibility = Visibility.Collapsed;
                    }

                    {
                        if (selected.First().GetType() == typeof(BlockElement))
                        {
                            // Keys are compared ordinally, so the match is exact and
                            // case-sensitive: "ES-CONF" matches but "es-conf" falls to the else
                            // branch. Each action makes at most one of the three block panels
                            // Visible and binds only that panel's grid.
                            var Functions = new Dictionary<string, Action>(StringComparer.Ordinal)
                            {
                                { "ES-CONF", () => { PointPanel.Visibility = Visibility.Collapsed; SignalPanel.Visibility = Visibility.Collapsed; FunctionPanel.Visibility = Visibility.Visible; FunctionGrid2.SelectedObject = selected.First(); } },
                                { "ES-FUNC", () => { FunctionPanel.Visibility = Visibility.Collapsed; SignalPanel.Visibility = Visibility.Collapsed; PointPanel.Visibility = Visibility.Visible; PointGrid.SelectedObject = selected.First(); } },
                                { "ES-APP",  () => { FunctionPanel.Visibility = Visibility.Collapsed; PointPanel.Visibility = Visibility.Collapsed; SignalPanel.Visibility = Visibility.Visible; SignalGrid.SelectedObject = selected.First(); } },
                                { "ES-HMI",  () => { FunctionPanel.Visibility = Visibility.Collapsed; PointPanel.Visibility = Visibility.Collapsed; SignalPanel.Visibility = Visibility.Collapsed; } }
                            };


                            // The first item is known to be exactly a BlockElement here, so the
                            // first BlockElement in a fresh query of the selection is that same
                            // item.
                            var block = this.Canvas.GetModelManager().GetSelection().OfType<BlockElement>().First();
                            var key = block.Funktion;
                            // A null Funktion is checked before the lookup because a Dictionary
                            // throws on a null key. An unknown value collapses all three block
                            // panels, as does "ES-HMI", which binds no grid.
                            if (key != null && Functions.TryGetValue(key, out var action))
                            {
                                action();
                            }
                            else
                            {
                                FunctionPanel.Visibility = Visibility.Collapsed;
                                PointPanel.Visibility = Visibility.Collapsed;
                                SignalPanel.Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            FunctionPanel.Visibility = Visibility.Collapsed;
                            PointPanel.Visibility = Visibility.Collapsed;
                            SignalPanel.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Catches any exception from the selection query or the lookups and hides every
                // panel, so the window never keeps a panel bound to a stale element.
                FunctionPanel.Visibility = Visibility.Collapsed;
                PointPanel.Visibility = Visibility.Collapsed;
                SignalPanel.Visibility = Visibility.Collapsed;

                ItemPanel.Visibility = Visibility.Collapsed;

                CablePanel.Visibility = Visibility.Collapsed;

                TerminalPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Key2 and Value2 each come as a pair of overloads: the parameterless one returns the
        /// field and the one-argument one assigns it. Both fields are null until set.
        /// </summary>
        public sealed class ColumnFilter
        {
            private string Key;
            private string Value;

            public string Key2()
            {
                return Key;
            }

            public void Key2(string value)
            {
                Key = value;
            }

            public string Value2()
            {
                return Value;
            }

            public void Value2(string value)
            {
                Value = value;
            }
        }

        public sealed class BookmarkNode
        {
            /// <summary>
            /// Children is null until SetChildren is called, so callers walking the tree must check
            /// GetChildren for null. Index starts at 0.
            /// </summary>
            private string Name2;
            private int Index;
            private List<BookmarkNode> Children;

            public string Name
            {
                get
                {
                    return Name2;
                }
                set
                {
                    Name2 = value;
                }
            }

            public int Index2
            {
                get
                {
                    return Index;
                }
                set
                {
                    Index = value;
                }
            }

            /// <summary>
            /// Returns the stored list reference itself, so adding to the returned list changes
            /// this node's children.
            /// </summary>
            public List<BookmarkNode> GetChildren()
            {
                return Children;
            }

            public void SetChildren(List<BookmarkNode> value)
            {
                Children = value;
            }
        }

        /// <summary>
        /// Identifier is reached only through the Identifier2 overload pair, while Bezeichnung is
        /// an ordinary property over Bezeichnung2. Both are null until assigned.
        /// </summary>
        public sealed class CatalogGroup
        {
            private string Identifier;
            private string Bezeichnung2;

            public string Identifier2()
            {
                return Identifier;
            }

            public void Identifier2(string value)
            {
                Identifier = value;
            }

            public string Bezeichnung
            {
                get
                {
                    return Bezeichnung2;
                }
                set
                {
                    Bezeichnung2 = value;
                }
            }
        }
    }
}
