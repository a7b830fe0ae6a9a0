using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Common part of the ports (ConnectorPort, ContactRef, ConnectionPoint): position on the
    /// canvas and the list of connections of type TConnection that end there.
    /// </summary>
    public abstract class PortBase<TConnection> : Control, INotifyPropertyChanged
    {
        private Point position;

        private List<TConnection> connections = new List<TConnection>();

        protected PortBase()
        {
            // The position on the canvas is recomputed after each layout pass, so that
            // the attached connections move along.
            LayoutUpdated += OnLayoutUpdated;
        }

        /// <summary>
        /// Center of the port in canvas coordinates.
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
        /// Nearest ancestor of type T in the visual tree, otherwise null.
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
