namespace App.Export
{
    /// <summary>
    /// Keeps one piece of equipment, to find its cables outside the marked cable group: a cable row
    /// carries the ID of the block it belongs to as its KabelID.
    /// The same test as CableIdMatcher.
    /// </summary>
    public sealed class CableIdFilter : CableIdMatcher
    {
    }
}
