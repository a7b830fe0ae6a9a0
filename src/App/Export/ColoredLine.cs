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
    /// Farbige Linie zwischen zwei Verbindungspunkten (ColoredElement), mit Breite, Linienart und Beschriftung.
    /// </summary>
    public sealed class ColoredLine : Control, ISelectable
    {
        private ConnectionPoint source;

        private ConnectionPoint sink;

        private PathGeometry pathGeometry;

        private bool isSelected;

        private Color farbe = Colors.Black;

        private double breite = 1.0;

        private int artInt;

        private string text = string.Empty;

        public ColoredLine(ConnectionPoint source, ConnectionPoint sink)
        {
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Anfang der Verbindung; beim Wechsel meldet sie sich beim alten Anschluss ab.
        /// </summary>
        public ConnectionPoint Source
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
        public ConnectionPoint Sink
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

        public Color Farbe
        {
            get { return farbe; }
            set
            {
                farbe = value;
                InvalidateVisual();
            }
        }

        public double Breite
        {
            get { return breite; }
            set
            {
                breite = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Linienart: 0 durchgezogen, 1 gestrichelt, 2 gepunktet, 3 Strich-Punkt.
        /// </summary>
        public int ArtInt
        {
            get { return artInt; }
            set
            {
                artInt = value;
                InvalidateVisual();
            }
        }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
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
                Brush brush = new SolidColorBrush(IsSelected ? Colors.DodgerBlue : farbe);
                Pen pen = new Pen(brush, breite);
                if (artInt == 1)
                {
                    pen.DashStyle = DashStyles.Dash;
                }
                else if (artInt == 2)
                {
                    pen.DashStyle = DashStyles.Dot;
                }
                else if (artInt == 3)
                {
                    pen.DashStyle = DashStyles.DashDot;
                }
                drawingContext.DrawGeometry(brush, pen, pathGeometry);
                // Die Beschriftung steht in der Mitte der Linie.
                if (!string.IsNullOrEmpty(text) && source != null && sink != null)
                {
                    FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 10, brush, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                    Point middle = new Point((source.Position.X + sink.Position.X) / 2, (source.Position.Y + sink.Position.Y) / 2);
                    drawingContext.DrawText(formattedText, new Point(middle.X + 2, middle.Y - formattedText.Height - 2));
                }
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
