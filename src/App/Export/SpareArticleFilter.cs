namespace App.Export
{
    /// <summary>
    /// Keeps one column filter of a property expression and the article property it names;
    /// IsDifferentValue is true for the rows whose value differs from the filter value, which
    /// the caller then drops.
    /// The same test as ColumnValueFilter.
    /// </summary>
    public sealed class SpareArticleFilter : ColumnValueFilter
    {
    }
}
