// Stand-in for MahApps.Metro.Controls.MetroTabItem: a plain TabItem.
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroTabItem : TabItem
    {
    }
}
