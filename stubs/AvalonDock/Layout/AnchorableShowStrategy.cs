// Stand-in for AvalonDock.Layout.AnchorableShowStrategy: where AddToLayout docks a panel.
using System;

namespace AvalonDock.Layout
{
    [Flags]
    public enum AnchorableShowStrategy
    {
        Most = 1,
        Bottom = 2
    }
}
