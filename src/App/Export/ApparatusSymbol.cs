using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Symbolverbindung von einer Funktionsgruppe (LabelElement) zu einem Block: zeigt, welche Betriebsmittel zur Gruppe gehören.
    /// </summary>
    public sealed class ApparatusSymbol : Control, ISelectable
    {
        private ConnectorPort source;

        private ConnectorPort sink;

        private PathGeometry pathGeometry;

        private bool isSelected;

        /// <summary>
        /// Die Funktionsgruppe, zu der die Verbindung gehört; ihre Ebene bestimmt die der
        /// Verbindung.
        /// </summary>
        private readonly LabelElement group;

        public ApparatusSymbol(ConnectorPort source, ConnectorPort sink, LabelElement group)
        {
            this.group = group;
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Anfang der Verbindung; beim Wechsel meldet sie sich beim alten Anschluss ab.
        /// </summary>
        public ConnectorPort Source
        {
            get { return source; }
            set
            {
                if (source != value)
                {
                    if (source != null)
                    {
                        source.PropertyChanged -= OnPortPropertyChanged;
                        source.Connections.Remove(this);
                    }
                    source = value;
                    if (source != null)
                    {
                        source.Connections.Add(this);
                        source.PropertyChanged += OnPortPropertyChanged;
                    }
                    UpdatePathGeometry();
                }
            }
        }

        /// <summary>
        /// Ende der Verbindung.
        /// </summary>
        public ConnectorPort Sink
        {
            get { return sink; }
            set
            {
                if (sink != value)
                {
                    if (sink != null)
                    {
                        sink.PropertyChanged -= OnPortPropertyChanged;
                        sink.Connections.Remove(this);
                    }
                    sink = value;
                    if (sink != null)
                    {
                        sink.Connections.Add(this);
                        sink.PropertyChanged += OnPortPropertyChanged;
                    }
                    UpdatePathGeometry();
                }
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

        /// <summary>
        /// Berechnet die Linie neu, etwa nach dem Laden, wenn die Anschlüsse ihre Lage kennen.
        /// </summary>
        public void eqz()
        {
            UpdatePathGeometry();
        }

        /// <summary>
        /// Übernimmt die Ebene der Funktionsgruppe, damit die Verbindung mit ihr nach vorn oder
        /// hinten wandert.
        /// </summary>
        public void UpdateZIndex()
        {
            if (group != null)
            {
                Panel.SetZIndex(this, Panel.GetZIndex(group));
            }
        }

        private void OnPortPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdatePathGeometry();
        }

        /// <summary>
        /// Gerade Linie von Anschluss zu Anschluss. Fehlt ein Ende, bleibt die alte Linie stehen.
        /// </summary>
        private void UpdatePathGeometry()
        {
            if (source != null && sink != null)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = source.Position;
                figure.Segments.Add(new LineSegment(sink.Position, true));
                PathGeometry geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                pathGeometry = geometry;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (pathGeometry != null)
            {
                Brush brush = IsSelected ? Brushes.DodgerBlue : Brushes.Gray;
                Pen pen = new Pen(brush, 1.0);
                pen.DashStyle = DashStyles.Dash;
                drawingContext.DrawGeometry(null, pen, pathGeometry);
            }
        }

        /// <summary>
        /// Wird die Verbindung von der Zeichenfläche genommen, meldet sie sich bei beiden
        /// Anschlüssen ab.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);
            if (VisualParent == null)
            {
                Source = null;
                Sink = null;
            }
        }

        /// <summary>
        /// Auswahl per Klick wie bei den Elementen: Strg oder Umschalt schaltet um.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            DiagramCanvas canvas = VisualTreeHelper.GetParent(this) as DiagramCanvas;
            if (canvas != null)
            {
                if ((Keyboard.Modifiers & (ModifierKeys.Shift | ModifierKeys.Control)) != ModifierKeys.None)
                {
                    if (IsSelected)
                    {
                        canvas.GetModelManager().RemoveFromSelection(this);
                    }
                    else
                    {
                        canvas.GetModelManager().AddToSelection(this);
                    }
                }
                else if (!IsSelected)
                {
                    canvas.GetModelManager().SelectItem(this);
                }
                Focus();
            }
            e.Handled = false;
        }
    }
}
