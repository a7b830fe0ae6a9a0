using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Gemeinsamer Teil der Verbindungen auf der Zeichenfläche (ColoredLine, ConnectionElement,
    /// ApparatusSymbol): zwei Anschlüsse vom Typ TPort, die gerade Linie dazwischen und die Auswahl.
    /// TLine ist die Verbindung selbst; unter diesem Typ trägt sie sich bei den Anschlüssen ein.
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
        /// Rang für die Ebenenreihenfolge der Auswahl: der Z-Index der Verbindung.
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
        /// Anfang der Verbindung.
        /// </summary>
        public TPort Source
        {
            get { return source; }
            set { SetPort(ref source, value); }
        }

        /// <summary>
        /// Ende der Verbindung.
        /// </summary>
        public TPort Sink
        {
            get { return sink; }
            set { SetPort(ref sink, value); }
        }

        /// <summary>
        /// Setzt ein Ende: die Verbindung meldet sich beim alten Anschluss ab, beim neuen an und
        /// zeichnet die Linie neu.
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
        /// Gerade Linie von Anschluss zu Anschluss. Fehlt ein Ende, bleibt die alte Linie stehen.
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
        /// Weitere Figuren an den Enden (Pfeilspitzen); die Grundform hat keine.
        /// </summary>
        protected virtual void AddEndFigures(PathGeometry geometry, Point start, Point end)
        {
        }

        /// <summary>
        /// Wird die Verbindung von der Zeichenfläche genommen, meldet sie sich bei beiden
        /// Anschlüssen ab. Erst danach, damit die Schleife, die sie gerade über die Liste eines
        /// Anschlusses entfernt (RemoveDiagramElements), weiterlaufen kann; und nur, wenn sie
        /// dann noch nicht wieder eingefügt ist.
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
        /// Auswahl per Klick wie bei den Elementen: Strg oder Umschalt schaltet um.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            DiagramElement.SelectOnClick(this, this);
            e.Handled = false;
        }
    }
}
