// Stand-in for MahApps.Metro.Controls.MetroWindow: a plain WPF window that can carry flyouts.
using System;
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty FlyoutsProperty =
            DependencyProperty.Register("Flyouts", typeof(FlyoutsControl), typeof(MetroWindow), new PropertyMetadata(null));

        /// <summary>Flyouts laid over the window's content.</summary>
        public FlyoutsControl Flyouts
        {
            get { return (FlyoutsControl) GetValue(FlyoutsProperty); }
            set { SetValue(FlyoutsProperty, value); }
        }

        /// <summary>
        /// Once the XAML is loaded, the content and the flyouts are put into one grid, the flyouts
        /// on top.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (Flyouts == null)
            {
                return;
            }
            object content = Content;
            Content = null;
            Grid host = new Grid();
            UIElement element = content as UIElement;
            if (element == null && content != null)
            {
                element = new ContentPresenter { Content = content };
            }
            if (element != null)
            {
                host.Children.Add(element);
            }
            host.Children.Add(Flyouts);
            Content = host;
        }
    }
}
