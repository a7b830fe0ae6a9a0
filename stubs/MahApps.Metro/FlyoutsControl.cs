// Stand-in for MahApps.Metro.Controls.FlyoutsControl: holds a window's flyouts on one grid cell.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class FlyoutsControl : ItemsControl
    {
        public FlyoutsControl()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));
        }
    }
}
