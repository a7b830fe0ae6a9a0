// Stand-in for ZoomAndPan.ZoomAndPanControl: shows its content scaled and offset.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZoomAndPan
{
    /// <summary>
    /// ContentScale and ContentOffsetX/Y (in content coordinates) are put on the content as a
    /// ScaleTransform followed by a TranslateTransform. The "animated" zooms jump straight to
    /// their target.
    /// </summary>
    public class ZoomAndPanControl : ContentControl
    {
        public static readonly DependencyProperty ContentScaleProperty =
            DependencyProperty.Register("ContentScale", typeof(double), typeof(ZoomAndPanControl),
                new FrameworkPropertyMetadata(1.0, OnViewChanged, CoerceContentScale));

        public static readonly DependencyProperty MinContentScaleProperty =
            DependencyProperty.Register("MinContentScale", typeof(double), typeof(ZoomAndPanControl),
                new FrameworkPropertyMetadata(0.01, OnScaleLimitChanged));

        public static readonly DependencyProperty MaxContentScaleProperty =
            DependencyProperty.Register("MaxContentScale", typeof(double), typeof(ZoomAndPanControl),
                new FrameworkPropertyMetadata(10.0, OnScaleLimitChanged));

        /// <summary>
        /// ContentOffsetX and ContentOffsetY have no coerce callback, so the view can be panned
        /// past the content's edges. The ZoomAndPan control clamps both offsets to the content's
        /// extent.
        /// </summary>
        public static readonly DependencyProperty ContentOffsetXProperty =
            DependencyProperty.Register("ContentOffsetX", typeof(double), typeof(ZoomAndPanControl),
                new FrameworkPropertyMetadata(0.0, OnViewChanged));

        public static readonly DependencyProperty ContentOffsetYProperty =
            DependencyProperty.Register("ContentOffsetY", typeof(double), typeof(ZoomAndPanControl),
                new FrameworkPropertyMetadata(0.0, OnViewChanged));

        private readonly ScaleTransform scaleTransform = new ScaleTransform();
        private readonly TranslateTransform translateTransform = new TranslateTransform();

        /// <summary>
        /// This control does not implement IScrollInfo, unlike the ZoomAndPan control, so a
        /// surrounding ScrollViewer cannot drive ContentOffsetX and ContentOffsetY through scroll
        /// bars.
        /// </summary>
        public ZoomAndPanControl()
        {
            ClipToBounds = true;
        }

        public double ContentScale
        {
            get { return (double) GetValue(ContentScaleProperty); }
            set { SetValue(ContentScaleProperty, value); }
        }

        public double ContentOffsetX
        {
            get { return (double) GetValue(ContentOffsetXProperty); }
            set { SetValue(ContentOffsetXProperty, value); }
        }

        public double ContentOffsetY
        {
            get { return (double) GetValue(ContentOffsetYProperty); }
            set { SetValue(ContentOffsetYProperty, value); }
        }

        /// <summary>Width of the visible part, in content coordinates.</summary>
        public double ContentViewportWidth
        {
            get { return ActualWidth / ContentScale; }
        }

        public double ContentViewportHeight
        {
            get { return ActualHeight / ContentScale; }
        }

        /// <summary>The middle of the visible part, in content coordinates.</summary>
        public double ContentZoomFocusX
        {
            get { return ContentOffsetX + ContentViewportWidth / 2.0; }
        }

        public double ContentZoomFocusY
        {
            get { return ContentOffsetY + ContentViewportHeight / 2.0; }
        }

        /// <summary>Scales so that the content point stays where it is on screen.</summary>
        public void ZoomAboutPoint(double newContentScale, Point contentZoomFocus)
        {
            double screenX = (contentZoomFocus.X - ContentOffsetX) * ContentScale;
            double screenY = (contentZoomFocus.Y - ContentOffsetY) * ContentScale;
            ContentScale = newContentScale;
            ContentOffsetX = contentZoomFocus.X - screenX / ContentScale;
            ContentOffsetY = contentZoomFocus.Y - screenY / ContentScale;
        }

        /// <summary>Scales about the middle of the visible part.</summary>
        public void AnimatedZoomTo(double newContentScale)
        {
            ZoomAboutPoint(newContentScale, new Point(ContentZoomFocusX, ContentZoomFocusY));
        }

        /// <summary>Fits the content rectangle into the view and centres it.</summary>
        public void AnimatedZoomTo(Rect contentRect)
        {
            if (contentRect.Width <= 0.0 || contentRect.Height <= 0.0 || ActualWidth <= 0.0 || ActualHeight <= 0.0)
            {
                return;
            }
            ContentScale = Math.Min(ActualWidth / contentRect.Width, ActualHeight / contentRect.Height);
            ContentOffsetX = contentRect.X + (contentRect.Width - ContentViewportWidth) / 2.0;
            ContentOffsetY = contentRect.Y + (contentRect.Height - ContentViewportHeight) / 2.0;
        }

        /// <summary>Goes back to a scale and a view whose top-left corner is the rectangle's.</summary>
        public void AnimatedZoomTo(double newContentScale, Rect contentRect)
        {
            ContentScale = newContentScale;
            ContentOffsetX = contentRect.X;
            ContentOffsetY = contentRect.Y;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UIElement oldElement = oldContent as UIElement;
            if (oldElement != null)
            {
                oldElement.RenderTransform = Transform.Identity;
            }
            UIElement element = newContent as UIElement;
            if (element != null)
            {
                TransformGroup transform = new TransformGroup();
                transform.Children.Add(scaleTransform);
                transform.Children.Add(translateTransform);
                element.RenderTransform = transform;
                element.RenderTransformOrigin = new Point(0.0, 0.0);
            }
            UpdateTransforms();
        }

        /// <summary>The content gets all the room it wants; the control takes what it is given.</summary>
        protected override Size MeasureOverride(Size constraint)
        {
            UIElement child = VisualChildrenCount > 0 ? GetVisualChild(0) as UIElement : null;
            Size wanted = new Size();
            if (child != null)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                wanted = child.DesiredSize;
            }
            return new Size(double.IsInfinity(constraint.Width) ? wanted.Width : constraint.Width,
                double.IsInfinity(constraint.Height) ? wanted.Height : constraint.Height);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            UIElement child = VisualChildrenCount > 0 ? GetVisualChild(0) as UIElement : null;
            if (child != null)
            {
                child.Arrange(new Rect(child.DesiredSize));
            }
            return arrangeBounds;
        }

        private void UpdateTransforms()
        {
            scaleTransform.ScaleX = ContentScale;
            scaleTransform.ScaleY = ContentScale;
            translateTransform.X = -ContentOffsetX * ContentScale;
            translateTransform.Y = -ContentOffsetY * ContentScale;
        }

        private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ZoomAndPanControl) d).UpdateTransforms();
        }

        private static void OnScaleLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ContentScaleProperty);
        }

        private static object CoerceContentScale(DependencyObject d, object value)
        {
            return Math.Min(Math.Max((double) value, (double) d.GetValue(MinContentScaleProperty)),
                (double) d.GetValue(MaxContentScaleProperty));
        }
    }
}
