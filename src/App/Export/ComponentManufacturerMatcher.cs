namespace App.Export
{
    /// <summary>
    /// Keeps the selected manufacturer node of the catalog tree, to find that manufacturer's
    /// products.
    /// </summary>
    public sealed class ComponentManufacturerMatcher
    {
        public DocumentTreeItem Source;

        public bool MatchesManufacturer(Article article)
        {
            return article.Hersteller == Source.NameItem;
        }
    }
}
