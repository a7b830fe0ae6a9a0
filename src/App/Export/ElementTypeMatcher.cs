namespace App.Export
{
    /// <summary>
    /// Keeps one imported article, to find what belongs to it: a stored product with the same ID,
    /// and the imported cables, data points and additional articles whose first column holds that
    /// ID.
    /// </summary>
    public class ElementTypeMatcher
    {
        public Article Record;

        public bool MatchesElementType(Article article)
        {
            return article.GetID() == Record.GetID();
        }

        public bool MatchesElementType(Cable cable)
        {
            return cable.GetNR() == Record.GetID();
        }

        public bool MatchesElementType(DataPoint dataPoint)
        {
            return dataPoint.GetID() == Record.GetID();
        }

        public bool MatchesElementType(AdditionalArticle additionalArticle)
        {
            return additionalArticle.GetGUID() == Record.GetID();
        }
    }
}
