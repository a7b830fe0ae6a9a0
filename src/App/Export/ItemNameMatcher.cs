namespace App.Export
{
    /// <summary>
    /// Keeps one project group name, to find the catalog article of that group: by its designation,
    /// or else by its ID.
    /// </summary>
    public sealed class ItemNameMatcher
    {
        public string Name4;

        public bool MatchesName(Article article)
        {
            return article.Bezeichnung == Name4;
        }

        public bool MatchesNameAlt(Article article)
        {
            return article.Bezeichnung == Name4;
        }

        public bool MatchesNameOther(Article article)
        {
            return article.Bezeichnung == Name4;
        }

        public bool MatchesNameExtra(Article article)
        {
            return article.GUID == Name4;
        }
    }
}
