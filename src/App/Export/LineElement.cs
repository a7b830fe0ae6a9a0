using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Common part of the connections on the canvas (ColoredLine, ConnectionElement,
    /// ApparatusSymbol): two ports of type TPort, the straight line between them and the selection.
    /// TLine is the connection itself; under this type it registers with the ports.
    /// </summary>
    public abstract class LineElement<TPort, TLine> : Control, ICanvasItem
        where TPort : PortBase<TLine>
        where TLine : LineElement<TPort, TLine>
    {
        private TPort source;

        private TPort sink;

        private PathGeometry pathGeometry;

        private bool isSelected;

        /// <summary>
        /// Rank for the layer order of the selection: the Z-index of the connection.
        /// </summary>
        public int Order
        {
            get { return Panel.GetZIndex(this); }
        }

        public UIElement UIElement
        {
            get { return this; }
        }

        /// <summary>
        /// Start of the connection.
        /// </summary>
        public TPort Source
        {
            get { return source; }
            set { SetPort(ref source, value); }
        }

        /// <summary>
        /// End of the connection.
        /// </summary>
        public TPort Sink
        {
            get { return sink; }
            set { SetPort(ref sink, value); }
        }

        /// <summary>
        /// Sets an end: the connection unregisters from the old port, registers with the new one and
        /// redraws the line.
        /// </summary>
        private void SetPort(ref TPort port, TPort value)
        {
            if (port != value)
            {
                if (port != null)
                {
                    port.PropertyChanged -= OnPortPropertyChanged;
                    port.Connections.Remove((TLine)this);
                }
                port = value;
                if (port != null)
                {
                    port.Connections.Add((TLine)this);
                    port.PropertyChanged += OnPortPropertyChanged;
                }
                UpdatePathGeometry();
            }
        }

        public PathGeometry PathGeometry
        {
            get { return pathGeometry; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                InvalidateVisual();
            }
        }

        private void OnPortPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePathGeometry();
        }

        /// <summary>
        /// Straight line from port to port. If an end is missing, the old line stays.
        /// </summary>
        protected void UpdatePathGeometry()
        {
            if (source != null && sink != null)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = source.Position;
                figure.Segments.Add(new LineSegment(sink.Position, true));
                PathGeometry geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                AddEndFigures(geometry, source.Position, sink.Position);
                pathGeometry = geometry;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Further figures at the ends (arrow heads); the base form has none.
        /// </summary>
        protected virtual void AddEndFigures(PathGeometry geometry, Point start, Point end)
        {
        }

        /// <summary>
        /// When the connection is taken off the canvas, it unregisters from both
        /// ports. Only afterwards, so that the loop that is removing it via the list of a
        /// port (RemoveDiagramElements) can go on; and only if it
        /// has not been added again by then.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (VisualParent == null)
            {
                Dispatcher.BeginInvoke(new Action(delegate
                {
                    if (VisualParent == null)
                    {
                        Source = null;
                        Sink = null;
                    }
                }));
            }
        }

        /// <summary>
        /// Selection by click as for the elements: Ctrl or Shift toggles.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            DiagramElement.SelectOnClick(this, this);
            e.Handled = false;
        }
    }
}
