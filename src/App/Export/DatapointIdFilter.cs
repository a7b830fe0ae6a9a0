namespace App.Export
{
    /// <summary>
    /// Keeps one piece of equipment, to find its data points: a data point row carries the ID of
    /// the block it belongs to as its DatenpunktID.
    /// The same test as DatapointMatcher.
    /// </summary>
    public sealed class DatapointIdFilter : DatapointMatcher
    {
    }
}
