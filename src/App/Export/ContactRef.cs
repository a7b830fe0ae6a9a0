using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Anschluss eines Blocks oder Gehäuses (Klemme), an dem Leitungen (ConnectionElement) enden.
    /// </summary>
    public sealed class ContactRef : Control, INotifyPropertyChanged
    {
        private Point position;

        private List<ConnectionElement> connections = new List<ConnectionElement>();

        public ContactRef()
        {
            // Die Lage auf der Zeichenfläche wird nach jedem Layoutdurchlauf neu bestimmt, damit
            // die angeschlossenen Verbindungen mitwandern.
            LayoutUpdated += OnLayoutUpdated;
        }

        /// <summary>
        /// Mittelpunkt des Anschlusses in Koordinaten der Zeichenfläche.
        /// </summary>
        public Point Position
        {
            get { return position; }
            set
            {
                if (position != value)
                {
                    position = value;
                    OnPropertyChanged("Position");
                }
            }
        }

        public List<ConnectionElement> Connections
        {
            get { return connections; }
        }

        /// <summary>
        /// Der Block, in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public BlockElement ParentDesignerItem
        {
            get { return FindAncestor<BlockElement>(); }
        }

        /// <summary>
        /// Das Gehäuse (Klemmleiste), in dessen Vorlage der Anschluss liegt.
        /// </summary>
        public GraphicItem ParentDataPointItem
        {
            get { return FindAncestor<GraphicItem>(); }
        }

        private T FindAncestor<T>() where T : DependencyObject
        {
            DependencyObject current = VisualTreeHelper.GetParent(this);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }
            return current as T;
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            DiagramCanvas canvas = FindAncestor<DiagramCanvas>();
            if (canvas != null)
            {
                Position = TransformToAncestor(canvas).Transform(new Point(ActualWidth / 2, ActualHeight / 2));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
