// Stand-in for MahApps.Metro.Controls.Position: the window edge a flyout slides out from.
namespace MahApps.Metro.Controls
{
    public enum Position
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
