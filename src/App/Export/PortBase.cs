using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Gemeinsamer Teil der Anschlüsse (ConnectorPort, ContactRef, ConnectionPoint): Lage auf der
    /// Zeichenfläche und die Liste der dort endenden Verbindungen vom Typ TConnection.
    /// </summary>
    public abstract class PortBase<TConnection> : Control, INotifyPropertyChanged
    {
        private Point position;

        private List<TConnection> connections = new List<TConnection>();

        protected PortBase()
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

        public List<TConnection> Connections
        {
            get { return connections; }
        }

        /// <summary>
        /// Nächster Vorfahr vom Typ T im visuellen Baum, sonst null.
        /// </summary>
        protected T FindAncestor<T>() where T : DependencyObject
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
