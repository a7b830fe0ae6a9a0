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
    /// Leitung von einem Blockanschluss (ContactRef) zu einer Klemme eines Gehäuses.
    /// </summary>
    public sealed class ConnectionElement : Control, ISelectable
    {
        private ContactRef source;

        private ContactRef sink;

        private PathGeometry pathGeometry;

        private bool isSelected;

        /// <summary>
        /// Block, zu dem die Leitung gehört; sie übernimmt dessen Deckkraft als Ausgangswert.
        /// </summary>
        private readonly BlockElement block;

        private double opacityX = 1.0;

        public ConnectionElement(ContactRef source, ContactRef sink, BlockElement block)
        {
            this.block = block;
            if (block != null)
            {
                opacityX = block.Opacity;
            }
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Anfang der Verbindung; beim Wechsel meldet sie sich beim alten Anschluss ab.
        /// </summary>
        public ContactRef Source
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
        public ContactRef Sink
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

        private ArrowHeadStyle sourceArrowSymbol;

        private ArrowHeadStyle sinkArrowSymbol;

        public ArrowHeadStyle SourceArrowSymbol
        {
            get { return sourceArrowSymbol; }
            set
            {
                sourceArrowSymbol = value;
                UpdatePathGeometry();
            }
        }

        public ArrowHeadStyle SinkArrowSymbol
        {
            get { return sinkArrowSymbol; }
            set
            {
                sinkArrowSymbol = value;
                UpdatePathGeometry();
            }
        }

        /// <summary>
        /// Pfeil oder Raute an der Spitze (tip), ausgerichtet entlang der Linie von from aus.
        /// </summary>
        private static PathFigure CreateArrowHead(ArrowHeadStyle style, Point from, Point tip)
        {
            if (style == ArrowHeadStyle.None || from == tip)
            {
                return null;
            }
            Vector direction = tip - from;
            direction.Normalize();
            Vector normal = new Vector(-direction.Y, direction.X);
            PathFigure figure = new PathFigure();
            figure.IsClosed = true;
            figure.IsFilled = true;
            figure.StartPoint = tip;
            if (style == ArrowHeadStyle.Arrow)
            {
                figure.Segments.Add(new LineSegment(tip - direction * 8 + normal * 4, true));
                figure.Segments.Add(new LineSegment(tip - direction * 8 - normal * 4, true));
            }
            else
            {
                figure.Segments.Add(new LineSegment(tip - direction * 6 + normal * 4, true));
                figure.Segments.Add(new LineSegment(tip - direction * 12, true));
                figure.Segments.Add(new LineSegment(tip - direction * 6 - normal * 4, true));
            }
            return figure;
        }

        /// <summary>
        /// Deckkraft, mit der die Leitung gezeichnet wird (siehe RefreshMarkerOpacity).
        /// </summary>
        public double OpacityX
        {
            get { return opacityX; }
            set
            {
                opacityX = value;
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
        private void UpdatePathGeometry()
        {
            if (source != null && sink != null)
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = source.Position;
                figure.Segments.Add(new LineSegment(sink.Position, true));
                PathGeometry geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                PathFigure sourceHead = CreateArrowHead(sourceArrowSymbol, sink.Position, source.Position);
                PathFigure sinkHead = CreateArrowHead(sinkArrowSymbol, source.Position, sink.Position);
                if (sourceHead != null)
                {
                    geometry.Figures.Add(sourceHead);
                }
                if (sinkHead != null)
                {
                    geometry.Figures.Add(sinkHead);
                }
                pathGeometry = geometry;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (pathGeometry != null)
            {
                Brush brush = IsSelected ? Brushes.DodgerBlue : Brushes.Black;
                drawingContext.PushOpacity(opacityX);
                drawingContext.DrawGeometry(brush, new Pen(brush, 1.0), pathGeometry);
                drawingContext.Pop();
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
