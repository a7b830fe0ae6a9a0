// Stand-in for MahApps.Metro.Controls.Flyout: a panel at one window edge, shown while IsOpen.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(Flyout),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLayoutChanged));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register("Position", typeof(Position), typeof(Flyout),
                new PropertyMetadata(Position.Left, OnLayoutChanged));

        public Flyout()
        {
            Background = SystemColors.WindowBrush;
            UpdateLayoutState();
        }

        public bool IsOpen
        {
            get { return (bool) GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public Position Position
        {
            get { return (Position) GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Flyout) d).UpdateLayoutState();
        }

        /// <summary>Shown or collapsed by IsOpen, stretched along the edge given by Position.</summary>
        private void UpdateLayoutState()
        {
            // The flyout shows or hides at once in this stub, unlike MahApps.Metro, where it
            // slides in and out from its edge.
            Visibility = IsOpen ? Visibility.Visible : Visibility.Collapsed;
            HorizontalAlignment = Position == Position.Left ? HorizontalAlignment.Left
                : Position == Position.Right ? HorizontalAlignment.Right : HorizontalAlignment.Stretch;
            VerticalAlignment = Position == Position.Top ? VerticalAlignment.Top
                : Position == Position.Bottom ? VerticalAlignment.Bottom : VerticalAlignment.Stretch;
        }
    }
}
