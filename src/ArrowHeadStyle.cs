/// <summary>
/// Picks an arrow head shape; None, with value zero, is the default.
/// </summary>
public enum ArrowHeadStyle : int
{
    None = 0,
    Arrow = 1,
    Diamond = 2
}
