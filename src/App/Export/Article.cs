namespace App.Export
{
    public class Article
    {
    }
}
