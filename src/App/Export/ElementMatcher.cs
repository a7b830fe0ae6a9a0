namespace App.Export
{
    /// <summary>
    /// The matches of ElementTypeMatcher under the name that the catalog export uses.
    /// </summary>
    public sealed class ElementMatcher : ElementTypeMatcher
    {
        public bool MatchesElement(Cable cable)
        {
            return MatchesElementType(cable);
        }

        public bool MatchesElement(DataPoint dataPoint)
        {
            return MatchesElementType(dataPoint);
        }

        public bool MatchesElement(AdditionalArticle additionalArticle)
        {
            return MatchesElementType(additionalArticle);
        }
    }
}
