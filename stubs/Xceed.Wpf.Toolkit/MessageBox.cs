// Stand-in for Xceed.Wpf.Toolkit.MessageBox: shows the text through WPF's own MessageBox and
// returns the button pressed. The style's button texts and colours are kept on the properties
// but the system box draws its own.
using System.Windows;
using Xceed.Wpf.Toolkit.Primitives;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// The static Show overloads ignore any instance of this class, so the OK, Cancel, Yes and No
    /// button-content properties change nothing on screen.
    /// </summary>
    public class MessageBox : WindowControl
    {
        public static readonly DependencyProperty OkButtonContentProperty =
            DependencyProperty.Register("OkButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("OK"));

        public static readonly DependencyProperty CancelButtonContentProperty =
            DependencyProperty.Register("CancelButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("Cancel"));

        public static readonly DependencyProperty YesButtonContentProperty =
            DependencyProperty.Register("YesButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("Yes"));

        public static readonly DependencyProperty NoButtonContentProperty =
            DependencyProperty.Register("NoButtonContent", typeof(object), typeof(MessageBox), new PropertyMetadata("No"));

        public static MessageBoxResult Show(string messageText)
        {
            return Show(messageText, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageText, string caption)
        {
            return Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button)
        {
            return Show(messageText, caption, button, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText ?? string.Empty, caption ?? string.Empty, button, icon);
        }

        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, Style messageBoxStyle)
        {
            // The style argument is dropped here, while the toolkit's MessageBox applies it to the
            // themed window it shows.
            return Show(messageText, caption, button, icon);
        }
    }
}
