// Stand-in for Xceed.Wpf.Toolkit.Primitives.WindowControl: the themed frame of the toolkit's
// windows (caption colour, window background).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit.Primitives
{
    public class WindowControl : ContentControl
    {
        public static readonly DependencyProperty CaptionForegroundProperty =
            DependencyProperty.Register("CaptionForeground", typeof(Brush), typeof(WindowControl), new PropertyMetadata(null));

        public static readonly DependencyProperty WindowBackgroundProperty =
            DependencyProperty.Register("WindowBackground", typeof(Brush), typeof(WindowControl), new PropertyMetadata(null));
    }
}
