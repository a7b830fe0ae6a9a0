/*
 * Names four dock sides plus None, which is the zero default value.
 */
namespace App.Export
{
    public enum DockSide : int
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4
    }
}
