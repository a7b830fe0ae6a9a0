namespace App.Export
{
    /// <summary>
    /// Keeps one catalog article, to find the cables, data points and optional products whose first
    /// column holds its ID.
    /// </summary>
    public sealed class ElementMatcher
    {
        public Article Record;

        public bool MatchesElement(Cable cable)
        {
            return cable.nr() == Record.aaf();
        }

        public bool MatchesElement(DataPoint dataPoint)
        {
            return dataPoint.mi() == Record.aaf();
        }

        public bool MatchesElement(AdditionalArticle additionalArticle)
        {
            return additionalArticle.aoc() == Record.aaf();
        }
    }
}
