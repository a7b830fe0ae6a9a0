namespace App.Export
{
    /// <summary>
    /// Keeps one sign, to find the cables of that sign: once for the highest counter, once for the
    /// cables to number.
    /// The same test as AnlageGroupScope.
    /// </summary>
    public sealed class SignGroupScope2 : AnlageGroupScope
    {
    }
}
