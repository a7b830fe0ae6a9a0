namespace App.Export
{
    public class ArticleSortKeys
    {
    }
}
