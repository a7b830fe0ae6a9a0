// Stand-in for MahApps.Metro.Controls.MetroTabControl: a plain TabControl.
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroTabControl : TabControl
    {
    }
}
