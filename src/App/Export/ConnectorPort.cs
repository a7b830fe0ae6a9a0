using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Anschluss einer Funktionsgruppe oder eines Blocks, an dem Symbolverbindungen (ApparatusSymbol) enden.
    /// </summary>
    public sealed class ConnectorPort : Control, INotifyPropertyChanged
    {
        private Point position;

        private List<ApparatusSymbol> connections = new List<ApparatusSymbol>();

        public ConnectorPort()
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

        public List<ApparatusSymbol> Connections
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
        /// Die Funktionsgruppe, in deren Vorlage der Anschluss liegt.
        /// </summary>
        public LabelElement ParentFunkItem
        {
            get { return FindAncestor<LabelElement>(); }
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
