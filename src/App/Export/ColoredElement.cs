using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.Export
{
    /// <summary>
    /// Connection point for colored lines. The ports at top, bottom, left and right can
    /// be shown and hidden one by one.
    /// </summary>
    public sealed class ColoredElement : DiagramElement
    {
        private Color farbe = Colors.Gray;

        private Visibility isTop = Visibility.Visible;

        private Visibility isBottom = Visibility.Visible;

        private Visibility isLeft = Visibility.Visible;

        private Visibility isRight = Visibility.Visible;

        /// <summary>
        /// Template with the four ports at top, bottom, left and right, where colored lines
        /// end (FindConnectionPoint); each follows its visibility.
        /// </summary>
        private static readonly ControlTemplate PointTemplate = CreateTemplate(
            PortXaml("ConnectionPoint", 1641614943, " Visibility='{Binding IsTop}'") +
            PortXaml("ConnectionPoint", 1641623531, " Visibility='{Binding IsBottom}'") +
            PortXaml("ConnectionPoint", 1641627557, " Visibility='{Binding IsLeft}'") +
            PortXaml("ConnectionPoint", 1641627607, " Visibility='{Binding IsRight}'"), string.Empty, string.Empty);

        public ColoredElement(Guid id)
            : base(id)
        {
            Template = PointTemplate;
        }

        public ColoredElement()
        {
            Template = PointTemplate;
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

        public Visibility IsTop
        {
            get { return isTop; }
            set { isTop = value; }
        }

        public Visibility IsBottom
        {
            get { return isBottom; }
            set { isBottom = value; }
        }

        public Visibility IsLeft
        {
            get { return isLeft; }
            set { isLeft = value; }
        }

        public Visibility IsRight
        {
            get { return isRight; }
            set { isRight = value; }
        }

        /// <summary>
        /// The point is drawn as a filled circle in its color.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Brush brush = new SolidColorBrush(farbe);
            drawingContext.DrawEllipse(brush, IsSelected ? new Pen(Brushes.DodgerBlue, 1.0) : null, new Point(ActualWidth / 2, ActualHeight / 2), ActualWidth / 2, ActualHeight / 2);
        }
    }
}
