namespace App.Export
{
    /// <summary>
    /// Keeps one plant section, to find its group cables.
    /// The same test as AnlageKeyScope.
    /// </summary>
    public sealed class AnlageKeyGroupScope : AnlageKeyScope
    {
    }
}
